/*
 * Collects HierarchyObjects and writes them as rows of a nine-column Map_Descriptors table. Each
 * object writes its own row, in the order the objects were added. The node name is taken once,
 * when the section is constructed.
 */
using System.IO;
using System.Collections.Generic;
using FieldServerConfig;
using FieldServerDataType;
using MCXShape;

namespace SNMPdriver
{
	public class OidHierarchyMapDescriptionSection : IMapDescriptionSection
	{
	    private Table hierarchyTable;
		private readonly string nodeName;
		private readonly TextWriter ostream;
	    private List<HierarchyObject> oidStructureList = new List<HierarchyObject>();

		public OidHierarchyMapDescriptionSection(TextWriter ostream, Node node)
		{
			this.ostream = ostream;
			nodeName = node.ToString ();
		}

		public void Add (HierarchyObject hierarchyObject)
		{
            oidStructureList.Add(hierarchyObject);
		}

	    public void Add(string label, string description)
	    {
	    }

		/// <summary>
		/// The table is created here rather than in the constructor, so it contains whatever
		/// objects were added before this call. Each call writes a complete new table.
		/// </summary>
		public void Serialize()
		{
			var fields = new string[]{"Map_Descriptor_Name", "Data_Array_Name", "Data_Array_Offset", "Function", 
			"Node_Name", "Length", "SNMP_OID", "Parent_Map_Descriptor", "Data_Type"};
			hierarchyTable = new Table("Map_Descriptors", fields, ostream);
		    foreach (var hierarchyObject in oidStructureList)
		    {
                hierarchyObject.AddToMapDescription(hierarchyTable, nodeName);
            }
		    hierarchyTable.Serialize();
		}
	}
}
