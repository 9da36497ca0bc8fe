/*
 * Builds a BACnet data array name by joining DA_B_IO_W, the category and the device name's text
 * with underscores. For example, category PA with device 01 yields DA_B_IO_W_PA_01.
 */
using FieldServerDataType;
using static Providers.CSV;

namespace BACnetDriver
{
	public class DataArrayName
	{
		private const            string prefix = "DA_B_IO_W";
		private DeviceName       deviceName;
        private string           category;
		private const char       fieldSeparator = '_';
        

        public DataArrayName(string category, DeviceName deviceName)
		{
            this.category   = category;
			this.deviceName = deviceName;
		}


		public override string ToString()
		{
			Row row = new Row(fieldSeparator);
			return row.Get(new string[] { prefix, category, deviceName.ToString() });
		}
	}
}
