/*
 * Exposes an Alarm record as a menu item, with every property reading and writing straight through
 * to the wrapped Alr object, so edits made here change that record. A few properties translate
 * between forms: the enabled flag is stored as "0" or "1" text, and the bit index is written into
 * VarMask as text. VarType and AccLevelW return fixed values and ignore writes.
 */
using System.Xml.Serialization;

using TPAC8 = MCXShape;

namespace MCXShape
{
    public class TUIMenuItemAlarm : TUIMenuItem
    {
        /// <summary>
        /// Wrapped alarm record, set by the constructor; most accessors dereference it, so it must
        /// not be null.
        /// </summary>
        internal TPAC8.Alarm Alr;

        public TUIMenuItemAlarm(TPAC8.Alarm x)
        {
            Alr = x;
        }

        /// <summary>
        /// The item's identity comes from the alarm's AlarmID, and with no setter it cannot be
        /// changed through this wrapper.
        /// </summary>
        public override int ItemID
        {
            // override identifinente ID
            get
            {
                return Alr.AlarmID;
            }
        }

        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing this value with the menu item; the value
        /// itself lives on the alarm record as ModbusIndex.
        /// </summary>
        [XmlIgnore]
        public override int ModbusAddress
        {
            get
            {
                return Alr.ModbusIndex;
            }
            set
            {
                Alr.ModbusIndex = value;
            }
        }

        [XmlIgnore]
        public override int ModbusAddressBit
        {
            get
            {
                return Alr.ModbusBit;
            }
            // Writes go to the alarm's VarMask as text; ModbusBit reads the number back from it.
            set
            {
                Alr.VarMask = value.ToString();
            }
        }
        /// <summary>
        /// Read-only 32-bit addressing pair, taken from ModbusIndex32 and ModbusBit32 of the alarm;
        /// neither can be set here.
        /// </summary>
        public int ModbusAddress32
        {
            get
            {
                return Alr.ModbusIndex32;
            }
        }
        public int ModbusAddressBit32
        {
            get
            {
                return Alr.ModbusBit32;
            }
        }

        public override string Description
        {
            get
            {
                return Alr.Description;
            }
            set
            {
                Alr.Description = value;
            }
        }

        public override string Label
        {
            get
            {
                return Alr.Label;
            }
            set
            {
                Alr.Label = value;
            }
        }
        public override string VariableName
        {
            get
            {
                return Alr.VariableName;
            }
            set
            {
                Alr.VariableName = value;
            }
        }
        /// <summary>
        /// Any AlarmEnabled text other than "0" counts as enabled, including null or an empty
        /// string. Writing stores "1" or "0", so a value set to true reads back as "1".
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return Alr.AlarmEnabled != "0";
            }
            set
            {
                Alr.AlarmEnabled = value ? "1" : "0";
            }
        }

        public override string Dependency
        {
            get
            {
                return Alr.Dependence;
            }
            set
            {
                Alr.Dependence = value;
            }
        }
        /// <summary>
        /// Alarms always report type U1; the empty setter discards any assigned value, so reading
        /// after a write still gives U1.
        /// </summary>
        public override string VarType
        {
            get
            {
                return "U1";
            }
            set { }
        }
        /// <summary>
        /// Write access level is fixed at 4, and an assignment is accepted and discarded.
        /// </summary>
        public override int AccLevelW
        {
            get
            {
                return 4;
            }
            set { }
        }


        // NORMALIZED VAR INFO
        public override int NormalizedVarID
        {
            get
            {
                return Alr.NormalizedVarID;
            }
            set
            {
                Alr.NormalizedVarID = value;
            }
        }

        public override string NormalizedVarPath
        {
            get
            {
                return Alr.NormalizedVarPath;
            }
            set
            {
                Alr.NormalizedVarPath = value;
            }
        }

        /// <summary>
        /// Raw text of the enable flag, unlike IsEnabled, which maps it to a bool; writing here
        /// stores the text as given, without the "1"/"0" normalization.
        /// </summary>
        public string AlarmEnabled
        {
            get
            {
                return Alr.AlarmEnabled;
            }
            set
            {
                Alr.AlarmEnabled = value;
            }
        }
        public string ResetType
        {
            get
            {
                return Alr.ResetType;
            }
            set
            {
                Alr.ResetType = value;
            }
        }
        /// <summary>
        /// Exposed as ResetTime but backed by the alarm's SemiAutoPeriod field.
        /// </summary>
        public string ResetTime
        {
            get
            {
                return Alr.SemiAutoPeriod;
            }
            set
            {
                Alr.SemiAutoPeriod = value;
            }
        }
        public string StartupDelay
        {
            get
            {
                return Alr.StartupDelay;
            }
            set
            {
                Alr.StartupDelay = value;
            }
        }
        public string SteadyDelay
        {
            get
            {
                return Alr.SteadyDelay;
            }
            set
            {
                Alr.SteadyDelay = value;
            }
        }
        public bool ActiveWithUnitOff
        {
            get
            {
                return Alr.ActiveWithUnitOff;
            }
            set
            {
                Alr.ActiveWithUnitOff = value;
            }
        }
        /// <summary>
        /// The three output flags map to AlarmRele, WarningRele and Buzzer on the record.
        /// </summary>
        public bool ActivateAlarmRelay
        {
            get
            {
                return Alr.AlarmRele;
            }
            set
            {
                Alr.AlarmRele = value;
            }
        }
        public bool ActivateWarningRelay
        {
            get
            {
                return Alr.WarningRele;
            }
            set
            {
                Alr.WarningRele = value;
            }
        }
        public bool ActivateBuzzer
        {
            get
            {
                return Alr.Buzzer;
            }
            set
            {
                Alr.Buzzer = value;
            }
        }
        /// <summary>
        /// Priority is the fixed number, while DynamicPriority is a separate text field,
        /// DynAlarmPriority, held alongside it.
        /// </summary>
        public int Priority
        {
            get
            {
                return Alr.AlarmPriority;
            }
            set
            {
                Alr.AlarmPriority = value;
            }
        }
        public string DynamicPriority
        {
            get
            {
                return Alr.DynAlarmPriority;
            }
            set
            {
                Alr.DynAlarmPriority = value;
            }
        }
        public string VarList
        {
            get
            {
                return Alr.VarList;
            }
            set
            {
                Alr.VarList = value;
            }
        }
    }
}
