namespace MCXShape
{
    /// <summary>
    /// Board generations compared with the project's ConversionTypeEnum.
    /// </summary>
    public static class ApplicationType
    {
        public const ConversionTypeEnum BOARD_V1 = ConversionTypeEnum.UserInterface_v4;
    }
}
