namespace MCXShape.Shape
{
    /// <summary>
    /// Controller pictures shown by the main window, in the order the timer cycles them.
    /// </summary>
    public enum TShapeModel
    {
        smMCX06C,
        smMCX06D,
        smMCX08M,
        smMCX15B,
        smMCX20B,
        smLCX06C,
        smMCX061V,
    }
}
