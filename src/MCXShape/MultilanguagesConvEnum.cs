namespace MCXShape
{
    /// <summary>
    /// Values of MCXShapeData.MultilanguagesConversionType: 0 writes one menu table per language.
    /// </summary>
    public static class MultilanguagesConvEnum
    {
        public const byte UseShapeMethod = 1;
    }
}
