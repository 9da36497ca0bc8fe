namespace MCXShape
{
    /// <summary>
    /// Modes of ConversionBasic.TranslateRule for rules shown in the grids: both show the stored
    /// rule with the names the user reads (mode 1).
    /// </summary>
    public static class RuleResultEnum
    {
        public const byte MachineCategory = 1;
        public const byte RawDataString = 1;
    }
}
