/*
 * Holds one row of the parameter report: label, description, minimum, maximum, default, unit,
 * read/write, level and Modbus address, all as strings fixed at construction. Menu heading rows
 * carry only a label and description. Get-only properties expose the values, so a consumer binding
 * by name must use those exact names.
 */
namespace MCXShape
{
    public class McxsReportParam
    {
        private string m_Label;
        private string m_Description;
        private string m_Min;
        private string m_Max;
        private string m_Default;
        private string m_Unit;
        private string m_RW;
        private string m_Level;
        private string m_ModbusAddress;

        /// <summary>
        /// Arguments are stored exactly as passed, in the order of the report columns.
        /// </summary>
        public McxsReportParam(string label, string desc, string min, string max, string def, string unit, string rw, string level, string modbusAddress)
        {
            m_Label = label;
            m_Description = desc;
            m_Min = min;
            m_Max = max;
            m_Default = def;
            m_Unit = unit;
            m_RW = rw;
            m_Level = level;
            m_ModbusAddress = modbusAddress;
        }

        public string Label { get { return m_Label; } }
        public string Description { get { return m_Description; } }
        public string Min { get { return m_Min; } }
        public string Max { get { return m_Max; } }
        public string Default { get { return m_Default; } }
        public string Unit { get { return m_Unit; } }
        public string RW { get { return m_RW; } }
        public string Level { get { return m_Level; } }
        public string ModbusAddress { get { return m_ModbusAddress; } }
    }
}
