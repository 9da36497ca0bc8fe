/*
 * Holds one row of the input/output configuration report: channel, function code, function
 * description, type, polarity, range minimum and maximum and Modbus address, all as strings fixed
 * at construction. Section heading rows carry only a channel and description. Get-only properties
 * expose the values, so a consumer binding by name must use those exact names.
 */
namespace MCXShape
{
    public class McxsInputOutputReport
    {
        private string m_Channel;
        private string m_Function;
        private string m_Description;
        private string m_Type;
        private string m_Polarity;
        private string m_Min;
        private string m_Max;
        private string m_ModbusAddress;

        /// <summary>
        /// Arguments are stored exactly as passed, in the order of the report columns.
        /// </summary>
        public McxsInputOutputReport(string channel, string function, string desc, string type, string polarity, string min, string max, string modbusAddress)
        {
            m_Channel = channel;
            m_Function = function;
            m_Description = desc;
            m_Type = type;
            m_Polarity = polarity;
            m_Min = min;
            m_Max = max;
            m_ModbusAddress = modbusAddress;
        }

        public string Channel { get { return m_Channel; } }
        public string Function { get { return m_Function; } }
        public string Description { get { return m_Description; } }
        public string Type { get { return m_Type; } }
        public string Polarity { get { return m_Polarity; } }
        public string Min { get { return m_Min; } }
        public string Max { get { return m_Max; } }
        public string ModbusAddress { get { return m_ModbusAddress; } }
    }
}
