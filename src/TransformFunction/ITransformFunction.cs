/*
 * Names a transform and maps a source data array to a returned array.
 */
namespace TransformFunction
{
    public interface ITransformFunction
    {
        string Name();
        FieldServerDataType.DataArray Apply(FieldServerDataType.DataArray source);
    }
}
