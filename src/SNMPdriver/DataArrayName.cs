/*
 * Builds an SNMP data array name from the "SNMP" prefix, the category and the device name. The
 * parts are joined by a Row whose field separator is an underscore.
 */
using FieldServerConfig;
using FieldServerDataType;
using static Providers.CSV;

namespace SNMPdriver
{
    public class DataArrayName
    {
        private readonly char fieldSeparator = '_';
        private const string prefix = "SNMP";
        private DeviceName deviceName;
        private string category;

        public DataArrayName(string category, DeviceName deviceName)
        {
            this.category = category;
            this.deviceName = deviceName;
        }

        public override string ToString()
        {
            var row = new Row(fieldSeparator);
            return row.Get(new[] { prefix, category, deviceName.ToString() });
        }
    }
}
