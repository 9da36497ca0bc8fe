/*
 * Holds the BACnet/SNMP Map_Descriptors table, whose eleven columns are fixed in the constructor;
 * Serialize writes the table to the given stream. The node name is read from the Node once, at
 * construction. An OID counter starts at 1 and rises by one with each Add(label, description)
 * call.
 */
using FieldServerConfig;
using FieldServerDataType;
using MCXShape;
using System.IO;

namespace BACnetDriver
{
	public class MapDescriptionSection : IMapDescriptionSection
	{
        private Table                           mapDescriptorTable;
        private readonly DataArrayName          dataArrayName;
        private readonly string                 nodeName;
        private readonly IDataArrayPointer      dataArrayPointer;
        /// <summary>
        /// After three Add(label, description) calls this holds 4.
        /// </summary>
        private int                             oid = 1;
        private readonly MapDescriptorName      mapDescriptorName;

        public MapDescriptionSection(TextWriter ostream, DataArrayName dataArrayName, IDataArrayPointer dataArrayPointer, 
			                         Node node, MapDescriptorName mapDescriptorName)
		{
			this.dataArrayName       = dataArrayName;
            this.dataArrayPointer    = dataArrayPointer;
			this.nodeName            = node.ToString();
            this.mapDescriptorName   = mapDescriptorName;
            string[] columnHeaders   = new string[] { "Map_Descriptor_Name", "Data_Array_Name", "Data_Array_Offset",
                                                      "Function", "Node_Name", "Length", "Parent_Map_Descriptor",
              					    		  		  "SNMP_OID", "Data_Type", "Access_Level", "Description" };
			// Rows must supply values in this column order: name, array, offset, function, node,
			// length, parent, OID, type, access level, description.
			mapDescriptorTable = new Table ("Map_Descriptors", columnHeaders, ostream);
		}


		public void Add(string label, string description)
		{
            oid ++;
		}


        public void Add(Parameter parameter)
        {
        }


        public void Serialize()
		{
			mapDescriptorTable.Serialize();
		}
	}
}
