namespace MCXShape
{
    /// <summary>
    /// Column indexes of the parameter grid, as laid out by the designer.
    /// </summary>
    public enum ParamColumn
    {
        Level = 7,
        RD_WR = 8,
        Enabled = 9,
        Visibility = 11,
        Broadcast = 13,
        Notes = 14,
        VarType = 17,
        GatewayItem = 18,
    }
}
