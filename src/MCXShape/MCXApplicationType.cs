namespace MCXShape
{
    /// <summary>
    /// Application families as the EDF menu editor compares them with ConversionTypeEnum.
    /// </summary>
    public static class MCXApplicationType
    {
        public const ConversionTypeEnum kmSwsSecondGeneration = ConversionTypeEnum.PC550Family;
    }
}
