namespace MCXShape
{
    /// <summary>
    /// Layouts of the XLS import (MCXShapeAppCfg.DecodeXlsType).
    /// </summary>
    public enum DecodeXlsTypeEnum
    {
        GenericApplication = 2,
    }
}
