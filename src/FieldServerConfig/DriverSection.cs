/*
 * Bundles a driver's connection, node and map-description parts into one value-type record.
 */
namespace FieldServerConfig
{
    public struct DriverSection
    {
        public IConnectionSection ConnectionSection;

        public INodeSection NodeSection;

        public MapDescriptionSectionComposer MapDescriptionSection;
    }
}
