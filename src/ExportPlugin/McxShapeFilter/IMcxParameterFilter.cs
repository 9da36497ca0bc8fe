/*
 * Pairs a parameterless Filter step with an accessor for its matching transform function.
 */
namespace ExportPlugin.McxShapeFilter
{
    public interface IMcxParameterFilter
    {
        void Filter();

        TransformFunction.ITransformFunction TransformFunction();
    }
}
