namespace MCXShape
{
    /// <summary>
    /// Write access levels: from Disabled on a parameter cannot be written.
    /// </summary>
    public enum EditLevel
    {
        Disabled = 4,
    }
}
