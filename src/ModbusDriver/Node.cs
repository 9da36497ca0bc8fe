/*
 * Writes the Modbus Nodes table with a single row for this device. The node name is built from the
 * node number and is also what ToString returns. The row uses port S1, the same port as the Modbus
 * Connection table.
 */
using System.IO;
using FieldServerConfig;

namespace ModbusDriver
{
	public class Node: INodeSection
	{
		private readonly TextWriter ostream;
        private readonly int nodeNumber;
				
		public Node(int nodeNumber, TextWriter ostream)
		{
		    this.nodeNumber = nodeNumber;
            this.ostream = ostream;
		}

	    public override string ToString()
	    {
	        // The "00" format pads to at least two digits: 3 gives "MOD_DEV_03", and 123 gives
	        // "MOD_DEV_123".
	        return "MOD_DEV_" + nodeNumber.ToString("00");
	    }
	    
		public void Serialize()
		{
			var t = new Table("Nodes", new []{"Node_Name", "Node_ID", "Protocol", "Port", "Address_Type", "Timeout", "Retries", "Recovery_Interval"}, ostream);
			t.Add(new [] {ToString (), "1", "Modbus_RTU", "S1", "ADU", "1", "3", "10"});
			t.Serialize();
		}
	}
}
