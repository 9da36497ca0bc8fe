/*
 * Writes the fixed SNMP Connections table with one row on adapter N1 using SNMP v2c. The SNMP Node
 * row uses the same adapter.
 */
using System.IO;
using FieldServerConfig;
using FieldServerDataType;

namespace SNMPdriver
{
	public class Connection: IConnectionSection
	{
		private readonly TextWriter ostream;
		
		public Connection(TextWriter ostream)
		{
		    this.ostream = ostream;
		}
		
		public void Serialize()
		{
			var t = new Table("Connections", new string[]{"Adapter", "Protocol", "Application", "SNMP_Protocol_Version"}, ostream);
			t.Add (new string[]{"N1", "SNMP-STD", "custom", "v2c"});
			t.Serialize ();
		}
	}
}
