/*
 * Writes the Connections table with one fixed row for serial port S1 at 19200 baud, no parity, 8
 * data bits and 1 stop bit. Each Serialize call builds a fresh table on the stored stream.
 */
using FieldServerConfig;
using System.IO;

namespace BACnetDriver
{
	public class Connection : IConnectionSection
	{
        private readonly TextWriter ostream;


        public Connection(TextWriter ostream)
        {
            this.ostream = ostream;
        }


        public void Serialize()
		{
			Table table = new Table("Connections", new string[] { "Port", "Baud", "Parity", "Data_Bits", "Stop_Bits", "Protocol", "Poll_Delay" }, ostream);
            table.Add(new string[] { "S1", "19200", "None", "8", "1", "Modbus_RTU", "0.200s" });
            table.Serialize();
        }
	}
}
