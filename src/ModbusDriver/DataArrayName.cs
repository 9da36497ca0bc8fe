/*
 * Builds a Modbus data array name from the constant prefix, the category and the device name. The
 * three parts are joined by a Row whose field separator is an underscore.
 */
using FieldServerDataType;
using static Providers.CSV;

namespace ModbusDriver
{
    public class DataArrayName
    {
        private const string prefix = "DA_M_IO_W";
        private readonly char fieldSeparator = '_';
        private DeviceName deviceName;
        private string category;

        public DataArrayName(string category, DeviceName deviceName)
        {
            this.deviceName = deviceName;
            this.category = category;
        }

        public override string ToString()
        {
            var row = new Row(fieldSeparator);
            return row.Get(new[] { prefix, category, deviceName.ToString() });
        }
    }
}
