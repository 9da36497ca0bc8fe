/*
 * Holds one row of the alarm report as strings taken from a 17-element record, in the slot order
 * that AlarmManagerReport fills. Each value is exposed through a get-only property, so consumers
 * can read the row but nothing changes it after construction.
 */
namespace MCXShape
{
    public class McxsReportAlarm
    {
        private string m_Label;
        private string m_Description;
        private string m_Enable;
        private string m_ResetType;
        private string m_ResetPeriod;
        private string m_StartUp;        
        private string m_Steady;
        private string m_ActiveInOff;
        private string m_AlarmRele;
        private string m_WarningRele;
        private string m_Buzzer;
        private string m_CircuitSystem;
        private string m_Compressors;
        private string m_FanPumpEvap;
        private string m_FanPumpCond;
        private string m_Heaters;
        private string m_ModbusAddress;

        /// <summary>
        /// Needs at least 17 elements: a shorter array throws IndexOutOfRangeException, and any
        /// extra elements are ignored. Slots 0 to 10 carry the label, description, enable, reset
        /// type, reset period, startup and steady delays, then four X flags: active in off, alarm
        /// relay, warning relay and buzzer.
        /// </summary>
        public McxsReportAlarm(string[] setAlarmRecord)
        {
            m_Label = setAlarmRecord[0];
            m_Description = setAlarmRecord[1];
            m_Enable = setAlarmRecord[2];
            m_ResetType = setAlarmRecord[3];
            m_ResetPeriod = setAlarmRecord[4];
            m_StartUp = setAlarmRecord[5];
            m_Steady = setAlarmRecord[6];
            m_ActiveInOff = setAlarmRecord[7];
            m_AlarmRele = setAlarmRecord[8];
            m_WarningRele = setAlarmRecord[9];
            m_Buzzer = setAlarmRecord[10];

            // Slots 11 to 16 carry the circuit or system text, the compressor field, the
            // evaporator and condenser fan or pump fields, the heater field and the Modbus address
            // text.
            m_CircuitSystem = setAlarmRecord[11];
            m_Compressors = setAlarmRecord[12];
            m_FanPumpEvap = setAlarmRecord[13];
            m_FanPumpCond = setAlarmRecord[14];
            m_Heaters = setAlarmRecord[15];
            m_ModbusAddress = setAlarmRecord[16];
        }







        /// <summary>
        /// Code that binds to these rows by property name depends on these exact names, so renaming
        /// one breaks that binding.
        /// </summary>
        public string Label { get { return m_Label; } }
        public string Description { get { return m_Description; } }
        public string Enable { get { return m_Enable; } }
        public string ResetType { get { return m_ResetType; } }
        public string ResetPeriod { get { return m_ResetPeriod; } }
        public string StartUp { get { return m_StartUp; } }
        public string Steady { get { return m_Steady; } }
        public string ActiveInOff { get { return m_ActiveInOff; } }
        public string AlarmRele { get { return m_AlarmRele; } }
        public string WarningRele { get { return m_WarningRele; } }
        public string Buzzer { get { return m_Buzzer; } }
        public string CircuitSystem { get { return m_CircuitSystem; } }
        public string Compressors { get { return m_Compressors; } }
        public string FanPumpEvap { get { return m_FanPumpEvap; } }
        public string FanPumpCond { get { return m_FanPumpCond; } }
        public string Heaters { get { return m_Heaters; } }
        public string ModbusAddress { get { return m_ModbusAddress; } }

    }
}
