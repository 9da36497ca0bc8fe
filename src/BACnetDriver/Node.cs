/*
 * Writes the Nodes table with one fixed node named SNMPServer, with node ID 1 on port S1, timeout
 * 2, 3 retries and recovery interval 10. ToString reports that same name.
 */
using FieldServerConfig;
using System.IO;

namespace BACnetDriver
{
	public class Node : INodeSection
	{
        private const string     name = "SNMPServer";
		private readonly TextWriter ostream;


        public Node(TextWriter ostream)
        {
            this.ostream = ostream;
        }


        public void Serialize()
        {
            Table table = new Table("Nodes", new string[] { "Node_Name", "Node_ID", "Protocol", "Port", "Address_Type", 
                                                            "Timeout", "Retries", "Recovery_Interval" }, ostream);
			table.Add(new string[] { name, "1", "Modbus_RTU", "S1", "ADU", "2", "3", "10" });
			table.Serialize();
		}


		/// <summary>
		/// The BACnet MapDescriptionSection reads this value once to fill its Node_Name.
		/// </summary>
		public override string ToString()
		{
            return name;
		}
	}
}
