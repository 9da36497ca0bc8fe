/*
 * Describes a connection section whose only behaviour is serializing itself, with no arguments or
 * result.
 */
namespace FieldServerConfig
{
    public interface IConnectionSection
    {
        void Serialize();
    }
}
