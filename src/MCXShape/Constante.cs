/*
 * Defines the numeric codes for I/O signal types, conversion families, I/O categories, copy modes
 * and history sampling modes.
 */
namespace MCXShape
{
    public enum BiosIOTypeEnum
    {
        ioTypeNone,
        ioTypeNTC,
        ioType0_5V,
        ioType4_20mA,
        ioTypePPM,
        ioTypePWM,
        ioTypePT1000,
        ioType0_1V,
        ioType0_10V,
        ioType0_20mA,
        ioTypeDIGIN,
        ioTypeFREQ,
        ioTypeCNT,
        ioTypeRES,
        ioType0_5V_NOP,
        ioTypePTC,
        ioTypeSH_PRES,
        ioTypeSH_TEMP,
        ioTypePT1000m,
        ioTypeRATIOM,
        /// <summary>
        /// Input types count up from 0, so ioTypeRATIOM is 19; output types start at 0x20 with
        /// explicit values and gaps.
        /// </summary>
        ioTypeOUT_None = 0x20,
        ioTypeOUT_EXV = 0x21,
        ioTypeOUT_0_5V = 0x22,
        ioTypeOUT_PPM = 0x24,
        ioTypeOUT_PWM = 0x25,
        ioTypeOUT_DIG = 0x2A,
        ioTypeOUT_0_10V = 0x28,
        ioTypeOUT_0_20mA = 0x29,
        ioTypeOUT_FREQ = 0x2B,
        ioTypeOUT_SSR = 0x2C,
        ioTypeOUT_DIDO = 0x34,
    }

    public enum ConversionTypeEnum
    {
        Standard,
        PartialStandard,
        CloseControlFamily,
        PC550Family,
        UserInterface_v4,
        // Names of the same families used by the code; the values stored in the files stay 0..4.
        MCXType = Standard,
        RC102 = PC550Family,
        GateWay = PC550Family,
        EKC = UserInterface_v4,
        AK2PC = UserInterface_v4,
    }

    public enum IOCategoryEnum
    {
        /// <summary>
        /// Undefined is 0, so a default-initialized category reads as Undefined.
        /// </summary>
        Undefined,
        AI,
        AO,
        DI,
        DO,
    }

    public enum TCopyType
    {
        NoCopy,
        /// <summary>
        /// Ignore equals NoCopy (0), so Clone is 1 and CopySettings 2.
        /// </summary>
        Ignore = NoCopy,
        Clone,
        CopySettings,
    }

    public enum THistoryMode
    {
        /// <summary>
        /// At -1, this value lies below the zero-based modes, so history being off is
        /// distinguishable from being inactive by default.
        /// </summary>
        DontAllowHistory = -1,
        InactiveByDefault = 0x0,
        SampleAtDefaultFreq = 0x1,
        SampleAtHighFreq = 0x2,
        SampleAtMediumFreq = 0x3,
        SampleAtLowFreq = 0x4,
    }
}
