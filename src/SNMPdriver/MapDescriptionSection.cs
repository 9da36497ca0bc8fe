/*
 * Collects one SNMP map descriptor row per server parameter into a Map_Descriptors table and
 * writes it on Serialize. The constructor fixes the eleven-column header. Add fills a row with the
 * descriptor name for the label, the data array name and the pointer's current offset. The row
 * also gets this section's hierarchy object as parent, an OID from the provider and an Integer32
 * type.
 */
using System.IO;
using FieldServerConfig;
using FieldServerDataType;
using static Providers.CSV;

namespace SNMPdriver
{
	public class MapDescriptionSection: IMapDescriptionSection
	{
	    private Table mapDescriptorTable;
	    private readonly DataArrayName dataArrayName;
		private readonly string nodeName;
	    private readonly IDataArrayPointer dataArrayPointer;
		private readonly HierarchyObject hierarchyObject;
        private readonly MapDescriptorName mapDescriptorName;
		private readonly IOidProvider oidProvider;
		
		public MapDescriptionSection(TextWriter ostream, 
			DataArrayName dataArrayName, 
			IDataArrayPointer dataArrayPointer, 
			string node, 
			HierarchyObject hierarchyObject,
            MapDescriptorName mapDescriptorName,
			IOidProvider oidProvider)
		{
            this.dataArrayName = dataArrayName;
		    this.dataArrayPointer = dataArrayPointer;
			nodeName = node;
			this.hierarchyObject = hierarchyObject;
            this.mapDescriptorName = mapDescriptorName;
		    this.oidProvider = oidProvider;
            var fields = new string[] {"Map_Descriptor_Name", "Data_Array_Name", "Data_Array_Offset", "Function",
                "Node_Name", "Length", "Parent_Map_Descriptor", "SNMP_OID", "Data_Type", "Access_Level", "Description"};
            mapDescriptorTable = new Table("Map_Descriptors", fields, ostream);
		}
		
		public void Add(string label, string description)
		{
		    // Add reads the pointer offset without moving it. Callers such as the filters and the
		    // splitter advance the server pointer after adding, so each row gets its own slot.
		    var descriptionName = mapDescriptorName.Get(label);
		    // oidProvider.Get runs once per row. With an AutoOidProvider each row gets the next
		    // number. With a ModbusAddressToOidProvider it gets the address last passed to Set.
		    mapDescriptorTable.Add(new[]{descriptionName, dataArrayName.ToString(), dataArrayPointer.Offset().ToString(),
                "passive", nodeName, "1", hierarchyObject.ToString(), oidProvider.Get().ToString(), "Integer32", "-",
                description});
		}

		public void Serialize()
		{
            mapDescriptorTable.Serialize();
		}
	}
}
