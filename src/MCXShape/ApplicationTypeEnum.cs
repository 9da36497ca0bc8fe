namespace MCXShape
{
    /// <summary>
    /// Application families compared with the project's ConversionTypeEnum: from MCX16 on, the
    /// level column packs the read and write levels and the R/W column is hidden.
    /// </summary>
    public static class ApplicationTypeEnum
    {
        public const ConversionTypeEnum MCX16 = ConversionTypeEnum.EKC;
        public const ConversionTypeEnum CondensedTemplate = ConversionTypeEnum.EKC;
        public const ConversionTypeEnum ObsavoCKVent = ConversionTypeEnum.EKC;
        public const ConversionTypeEnum NSProject = ConversionTypeEnum.EKC;
    }
}
