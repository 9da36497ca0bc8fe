/*
 * Writes the fixed serial Connections table with a single row for port S1 at 19200 baud using
 * Modbus_RTU. The Modbus Node row refers to port S1 as well.
 */
using System.IO;
using FieldServerConfig;
using FieldServerDataType;

namespace ModbusDriver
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
			var t = new Table("Connections", new string[]{"Port", "Baud", "Parity", "Data_Bits", "Stop_Bits", "Protocol", "Poll_Delay"}, ostream);
			t.Add(new string[]{"S1", "19200", "None", "8", "1", "Modbus_RTU", "0.200s"});
			t.Serialize();
		}
	}
}
