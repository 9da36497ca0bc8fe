/*
 * Collects label and description pairs through Add, then writes them out through Serialize.
 */
namespace FieldServerConfig
{
    public interface IMapDescriptionSection
    {
        void Add(string label, string description);

        void Serialize();
    }
}
