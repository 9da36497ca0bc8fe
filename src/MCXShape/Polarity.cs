namespace MCXShape
{
    /// <summary>
    /// Default polarity of a digital I/O (0 = N.C., 1 = N.O.).
    /// </summary>
    public enum Polarity
    {
        PolNormalClosed = 0,
        PolNormalOpen = 1,
    }
}
