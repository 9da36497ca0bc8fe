namespace MCXShape
{
    /// <summary>
    /// User permission levels of the main window; Developer unlocks every editing option.
    /// </summary>
    public static class PermissionLevelEnum
    {
        public const int Developer = 4;
    }
}
