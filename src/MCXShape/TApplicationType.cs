namespace MCXShape
{
    /// <summary>
    /// Application families as the parameter dialog compares them with ConversionTypeEnum.
    /// </summary>
    public static class TApplicationType
    {
        public const ConversionTypeEnum RX2 = ConversionTypeEnum.PC550Family;
        public const ConversionTypeEnum RX3 = ConversionTypeEnum.UserInterface_v4;
    }
}
