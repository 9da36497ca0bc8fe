/*
 * Holds one row of the all-variables report: label, description, minimum, maximum, read/write,
 * unit and address, all as strings fixed at construction. Get-only properties with the AV_ prefix
 * expose them, so a consumer binding by name must use those exact names.
 */
namespace MCXShape
{
    public class McxsReportAllVar
    {
        private string m_Label;
        private string m_Description;
        private string m_Min;
        private string m_Max;
        private string m_RW;
        private string m_Unit;
        private string m_Address;

        /// <summary>
        /// Arguments are stored exactly as passed, in this order: minimum before maximum, and
        /// read/write before unit.
        /// </summary>
        public McxsReportAllVar(string label, string desc, string min, string max, string rw, string unit, string address)
        {
            m_Label = label;
            m_Description = desc;
            m_Min = min;
            m_Max = max;
            m_RW = rw;
            m_Unit = unit;
            m_Address = address;
        }




        public string AV_Label { get { return m_Label; } }
        public string AV_Description { get { return m_Description; } }
        public string AV_MinValue { get { return m_Min; } }
        public string AV_MaxValue { get { return m_Max; } }
        public string AV_RW { get { return m_RW; } }
        public string AV_Unit { get { return m_Unit; } }
        public string AV_Address { get { return m_Address; } }
    }
}
