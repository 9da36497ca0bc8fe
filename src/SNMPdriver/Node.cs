/*
 * Writes the SNMP Nodes table with a single row for the "SNMPServer" node on adapter N1, with a
 * fixed IP address and MIB creation on. ToString returns the same name, which the map descriptor
 * sections use as their Node_Name.
 */
using System.IO;
using FieldServerConfig;
using FieldServerDataType;

namespace SNMPdriver
{
	public class Node: INodeSection
	{
		private readonly string name = "SNMPServer";
		private readonly TextWriter ostream;
		
		public Node(TextWriter ostream)
		{
		    this.ostream = ostream;
		}
		
		public void Serialize()
		{
			var t = new Table("Nodes", new []{"Node_Name", "Node_ID", "Protocol", "Adapter", "IP_Address", "Create_MIB"}, ostream);
			t.Add(new string[]{ name, "1", "SNMP-STD", "N1", "10.16.176.86", "Yes"});
			t.Serialize();
		}
		
		public override string ToString()
		{
			return name;
		}
	}
}
