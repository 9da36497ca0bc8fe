/*
 * Turns each enabled alarm into an SNMP trap, writing one trap trigger row per Add to its own
 * Map_Descriptors table. Each Add also queues a matching "TRAP" HierarchyObject under
 * trapParentObject on the shared hierarchy section. That hierarchy row is written only when the
 * hierarchy section itself is serialized.
 */
using System.IO;
using FieldServerConfig;
using FieldServerDataType;

namespace SNMPdriver
{
    public class TrapMapDescriptionSection : IMapDescriptionSection
    {
        private Table mapDescriptorTable;
        private readonly DataArrayName dataArrayName;
        private readonly string nodeName;
        private readonly IDataArrayPointer dataArrayPointer;
        private readonly HierarchyObject trapParentObject;
        private readonly MapDescriptorName mapDescriptorName;
        private readonly OidHierarchyMapDescriptionSection hierarchyMapDescriptionSection;
        /// <summary>
        /// Per-instance trap numbering that starts at 1 and advances only on Add; it is not tied to
        /// the data array offset.
        /// </summary>
        private int oid = 1;

        public TrapMapDescriptionSection(
            TextWriter ostream,
            DataArrayName dataArrayName,
            IDataArrayPointer dataArrayPointer,
            string nodeName,
            HierarchyObject trapParentObject,
            MapDescriptorName mapDescriptorName,
            OidHierarchyMapDescriptionSection hierarchyMapDescriptionSection)
        {
            this.dataArrayName = dataArrayName;
            this.dataArrayPointer = dataArrayPointer;
            this.nodeName = nodeName;
            this.trapParentObject = trapParentObject;
            this.hierarchyMapDescriptionSection = hierarchyMapDescriptionSection;
            this.mapDescriptorName = mapDescriptorName;
            var fields = new[]
            {
                "Map_Descriptor_Name", "Data_Array_Name", "Data_Array_Offset", "Function",
                "Node_Name", "Trap_Type", "Length", "SNMP_TRAP_MD"
            };
            mapDescriptorTable = new Table("Map_Descriptors", fields, ostream);
        }

        public void Add(string label, string description)
        {
            var descriptionName = mapDescriptorName.Get(label);
            // Uses oid before the increment at the end of Add, so the first trap is 1 and the
            // second is 2.
            var hierarchyObject = new HierarchyObject(descriptionName, "DUMMY", oid, trapParentObject, "TRAP");
            hierarchyMapDescriptionSection.Add(hierarchyObject);
            // The _Trigger row points at the pointer's current offset without moving it. In
            // AlarmFilter the server pointer advances after every kept alarm, so each trap reads
            // its own alarm's slot. Its last column names the hierarchy object just queued.
            mapDescriptorTable.Add(new[]
            {
                descriptionName+"_Trigger", dataArrayName.ToString(), dataArrayPointer.Offset().ToString(),
                "SNMP_Trap", nodeName, "Alarm", "1", hierarchyObject.ToString()
            });
            oid++;
        }

        public void Serialize()
        {
            mapDescriptorTable.Serialize();
        }
    }
}
