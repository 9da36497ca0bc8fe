namespace MCXShape
{
    /// <summary>
    /// Application families as the CDF generator compares them with ConversionTypeEnum.
    /// </summary>
    public static class eApplicationType
    {
        public const ConversionTypeEnum AppType_Lon = ConversionTypeEnum.UserInterface_v4;
    }
}
