/*
 * Emits the Modbus Map_Descriptors table. The constructor fixes the columns and the naming parts.
 * AddBulk splits a run of holding registers into rows of at most 30 registers each, and Serialize
 * writes the collected table to the stream given at construction. Row names take a counter that
 * all AddBulk calls on one instance share, so names stay distinct across calls only while the same
 * instance is used.
 */
using FieldServerConfig;
using FieldServerDataType;
using static Providers.CSV;
using System;
using System.IO;

namespace ModbusDriver
{
	public class MapDescriptionSection : IMapDescriptionSection
	{
		private const string                prefix = "CMD";
		private const char                  fieldSeparator = '_';
		private readonly string             mapDescriptionCategory;
        private readonly string             deviceCount;
		private DataArrayName               dataArrayName;
		private IDataArrayPointer           dataArrayPointer;
		private const int                   scanInterval = 30;
		private Table                       mapDescriptorTable;
        private string                      nodeName;
        private const int                   blockSize = 30;

		/// <summary>
		/// Counts the rows added so far. Name reads it before it is incremented, so the first row's
		/// name ends in 00.
		/// </summary>
		private int counter = 0;


        /// <param name="mapDescriptionCategory">Identify the section in the file. Could be Data Points, Information Points, Method Points, Advisory Points, Command Points or Configuration Points.</param>
        public MapDescriptionSection(string mapDescriptionCategory, string deviceCount, DataArrayName dataArrayName, 
			                         IDataArrayPointer dataArrayPointer, TextWriter ostream, string nodeName)
		{
			this.mapDescriptionCategory = mapDescriptionCategory;
            this.deviceCount            = deviceCount;
            this.dataArrayName      = dataArrayName;
			this.dataArrayPointer     = dataArrayPointer;
            this.nodeName           = nodeName;
			string[] columnHeaders    = new string[] { "Map_Descriptor_Name", "Data_Array_Name", "Data_Array_Offset",
				                                       "Function", "Node_Name", "Data_Type", "Address", "Length", "Scan_Interval"};
			mapDescriptorTable = new Table ("Map_Descriptors", columnHeaders, ostream);
		}


		public void Add(string  label, string description)
		{
		}


        /// <summary>
        /// Add one or more holding registers.
        /// </summary>
        /// <param name="modbusBaseAddress"></param>
        /// <param name="registerToRead">Total number of registers to read.</param>
        /// <param name="offset"></param>
        public void AddBulk(int modbusBaseAddress, int registerToRead, int offset = 0)
		{
            // A zero or negative count adds no rows. Example: base 100, 70 registers and offset 0
            // give three rows: address 100 at offset 0 with length 30, address 130 at offset 30
            // with length 30, and address 160 at offset 60 with length 10.
            while (registerToRead > 0) 
            {
                int len = Math.Min(blockSize, registerToRead);
                string[] row   = new string[] { Name(), dataArrayName.ToString(), offset.ToString(),  "RDBC", nodeName.ToString(), 
                                                "Holding_Register", modbusBaseAddress.ToString(), len.ToString(), blockSize.ToString() };
                mapDescriptorTable.Add(row);
                // Address and offset advance by the same length, so each row's data array slot
                // lines up with its first register.
                modbusBaseAddress += len;
                counter++;
                registerToRead -= len;
                offset         += len;
            }
		}
		

		public void Serialize()
		{
			mapDescriptorTable.Serialize();
		}


		/// <summary>
		/// Joins CMD, the category, the device count and the two-digit counter with underscores,
		/// giving names that end in _00, _01 and so on. Past 99 the counter prints three digits.
		/// </summary>
		private string Name()
		{
            Row  row = new Row(fieldSeparator);
            return row.Get(new string[] { prefix, mapDescriptionCategory, deviceCount, counter.ToString("00") });
		}
	}
}
