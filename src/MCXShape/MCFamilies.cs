namespace MCXShape
{
    /// <summary>
    /// Controller families as the byte ApplicationType of a project imported from Excel: MCX24V
    /// has the circuit columns layout, MCX08 the multi-model layout.
    /// </summary>
    public static class MCFamilies
    {
        public const byte MCX24V = 0;
        public const byte MCX05D = 1;
        public const byte MCX08 = 2;
    }
}
