/*
 * Represents one I/O type as a single enum value and keeps two records in step: the IOType held in
 * iot and the TEnumItem created for the base class. Setters for the value, label, description and
 * name write both records, while the getters read from iot. The bios type number decides whether
 * the type counts as input, output or digital. It also selects the engineering unit and the
 * normalized data type name.
 */
using System;

using TPAC8 = MCXShape;

namespace MCXShape
{
    public class TUIMenuItemIOType : TUIMenuItemEnum
    {
        /// <summary>
        /// I/O type record that the getters read; the setters also copy their values to EnumItem.
        /// </summary>
        internal TPAC8.IOType iot;

        /// <summary>
        /// Reads the numeric BiosTypeID as a BiosIOTypeEnum value.
        /// </summary>
        public TPAC8.BiosIOTypeEnum BiosType
        {
            get
            {
                return (TPAC8.BiosIOTypeEnum)iot.BiosTypeID;
            }
            set
            {
                iot.BasicTypeID = (int)value;
            }
        }
        /// <summary>
        /// Bios type numbers from 32 up count as outputs, as does ioTypeOUT_DIDO; for example, 35
        /// is an output and 3 is not.
        /// </summary>
        public bool IsOutput
        {
            get
            {
                return iot.BiosTypeID >= 32 || BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_DIDO;
            }
        }
        /// <summary>
        /// Any type other than none that is not an output is an input, and ioTypeOUT_DIDO counts as
        /// both input and output.
        /// </summary>
        public bool IsInput
        {
            get
            {
                return !(BiosType == TPAC8.BiosIOTypeEnum.ioTypeNone || IsOutput) || BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_DIDO;
            }
        }
        /// <summary>
        /// Only the DIGIN, OUT_DIG, OUT_SSR and OUT_DIDO types are digital; every other type,
        /// including none, is not.
        /// </summary>
        public bool IsDigital
        {
            get
            {
                return 
                    (BiosType == TPAC8.BiosIOTypeEnum.ioTypeDIGIN||
                    BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_DIG||
                    BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_SSR
                    ) || 
                    BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_DIDO;
            }
        }




        /// <summary>
        /// The value is the record's TypeID; a write truncates to int and updates both iot.TypeID
        /// and EnumItem.Value.
        /// </summary>
        public override double Default
        {
            get
            {
                return iot.TypeID;
            }
            set
            {
                iot.TypeID = (int) value;
                EnumItem.Value = (int)value;
            }
        }
        /// <summary>
        /// Label of the enum item (internal name)
        /// </summary>
        public override string Label
        {
            get
            {
                return iot.TypeCode;
            }
            set
            {
                iot.TypeCode = value;
                EnumItem.Label = value;
            }
        }
        /// <summary>
        /// Description label of the enum: for backward compatibility reason it is the label of the enum
        /// </summary>
        public override string Description
        {
            // Reading returns Label, that is iot.TypeCode. Writing sets Label, which covers
            // TypeCode and EnumItem.Label, and also EnumItem.Description, so all three hold the
            // same text.
            get
            {
                return this.Label;
            }
            set
            {
                Label = value;
                EnumItem.Description = value;
            }
        }


        public override string VariableName
        {
            get
            {
                return iot.DefineName;
            }
            set
            {
                iot.DefineName = value;
                EnumItem.Name = value;
            }
        }

        /// <summary>
        /// The base item is seeded from the record, so EnumItem is set and Enum is null, making
        /// this a value node. Output types are numbered from 32 up, so for an output whose bios
        /// type is below 32, the value plus 32 is passed to the BiosType setter.
        /// </summary>
        internal TUIMenuItemIOType(TPAC8.IOType x, bool Output) : base(new TPAC8.TEnumItem()
            {
                Label = x.TypeCode,
                Description = x.TypeCode,
                Value = x.TypeID,
                Name = x.DefineName
            })
        {
            iot = x;
            if (Output && x.BiosTypeID < 32)
                this.BiosType = (TPAC8.BiosIOTypeEnum)((int)this.BiosType + 32);

            // An empty type code falls back to the define name, written through Label so that
            // iot.TypeCode changes too; an empty description then takes that label.
            if (string.IsNullOrEmpty(EnumItem.Label))
                Label = this.VariableName;
            if (string.IsNullOrEmpty(EnumItem.Description))
                Description = Label;

            
        }

        /// <summary>
        /// Unit of the raw reading for each bios type. Voltage types give mV, current types give
        /// µA, FREQ gives Hz, and NTC, PT1000, RES and PTC give Ω. RATIOM gives %, PT1000m gives
        /// mΩ, and none or any unlisted type gives an empty string.
        /// </summary>
        public override string EngUnit
        {
            get
            {
                if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeNone)
                    return "";
                else if (
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_10V ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_1V ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_5V ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_5V_NOP
                )
                    return "mV";
                else if (
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType4_20mA ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_0_20mA ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_20mA)
                    return "µA";
                else if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeFREQ)
                    return "Hz";
                else if (
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeNTC ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypePT1000 ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeRES ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypePTC
                )
                    return "Ω";
                else if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeRATIOM)
                    return "%";
                else if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypePT1000m)
                    return "mΩ";
                else return "";
            }
        }

        /// <summary>
        /// Return some predefined body for creation of BIOS list according to the currently selected BiosType of this enum
        /// </summary>
        public override string NormalizedDataType
        {
            // Uses the same grouping of bios types as EngUnit and returns the matching data type
            // name, e.g. ioType4_20mA gives DataType_current_uA; none or unlisted types give an
            // empty string.
            get
            {
                if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeNone)
                    return "";
                else if (
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_10V ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_1V ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_5V ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_5V_NOP
                )
                    return "DataType_Voltage_mV";
                else if (
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType4_20mA ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeOUT_0_20mA ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioType0_20mA)
                    return "DataType_current_uA";
                else if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeFREQ)
                    return "DataType_frequency";
                else if (
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeNTC ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypePT1000 ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeRES ||
                    this.BiosType == TPAC8.BiosIOTypeEnum.ioTypePTC
                )
                    return "DataType_resistance_OHM";
                else if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypeRATIOM)
                    return "DataType_percentage";
                else if (this.BiosType == TPAC8.BiosIOTypeEnum.ioTypePT1000m)
                    return "DataType_resistance_mOHM";
                else return "";
            }

        }
        /// <summary>
        /// Delegates to the base parser, which assigns through the overridden Default. So "5" sets
        /// both iot.TypeID and EnumItem.Value to 5, and unparsable text sets both to 0.
        /// </summary>
        public override string DefaultStr
        {
            get => base.DefaultStr;
            set => base.DefaultStr = value;
        }

        /// <summary>
        /// For example, TypeID 3 with define name X prints "3 = X (bios type " followed by the enum
        /// member name and a closing parenthesis.
        /// </summary>
        public override string ToString()
        {
            return this.Default.ToString() + " = " + this.VariableName + " (bios type " + this.BiosType.ToString() + ")";
        }
    }
}
