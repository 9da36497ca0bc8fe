/*
 * Describes a node section that can only serialize itself, taking no arguments.
 */
namespace FieldServerConfig
{
    public interface INodeSection
    {
        void Serialize();
    }
}
