/*
 * Collects parameters with Insert and, on Flush, lays them out as contiguous Modbus register
 * blocks in address order. Flush sorts the queue and walks it, extending the current block while
 * addresses follow on. A block is written with AddBulk when a gap appears and again after the last
 * item, giving its start, register count and the data array offset where it began. For each item
 * flagged addToServer, it first stores that item's address in the OID provider and then adds the
 * server descriptor. The Modbus pointer advances once per register; the server pointer advances
 * once per item.
 */
using System;
using System.Collections.Generic;
using FieldServerConfig;
using FieldServerDataType;
using SNMPdriver;

namespace ModbusDriver
{
    public class ModbusMapDescriptionSplitter
    {
        private MapDescriptionSection mapDescriptionSection;
        private readonly IMapDescriptionSection serverMapDescriptionSection;
        private readonly IDataArrayPointer modbusDataArrayPointer;
        private readonly IDataArrayPointer serverDataArrayPointer;
        private List<Parameter> parameterList = new List<Parameter>();
        private readonly ModbusAddressToOidProvider modbusAddressToOidProvider;

        public ModbusMapDescriptionSplitter(MapDescriptionSection mapDescriptionSection,
            IMapDescriptionSection serverMapDescriptionSection,
            IDataArrayPointer modbusDataArrayPointer,
            IDataArrayPointer serverDataArrayPointer,
            ModbusAddressToOidProvider modbusAddressToOidProvider)
        {
            this.mapDescriptionSection = mapDescriptionSection;
            this.serverMapDescriptionSection = serverMapDescriptionSection;
            this.modbusDataArrayPointer = modbusDataArrayPointer;
            this.serverDataArrayPointer = serverDataArrayPointer;
            this.modbusAddressToOidProvider = modbusAddressToOidProvider;
        }

        /// <summary>
        /// One queued entry; sorting is ascending by modbusAddress only.
        /// </summary>
        private struct Parameter : IComparable<Parameter>
        {
            public int modbusAddress;
            public string label;
            public string description;
            public bool addToServer;
            public bool doubleRegistry;

            public Parameter(int modbusAddress, string label, string description, bool addToServer, bool doubleRegistry)
            {
                this.modbusAddress = modbusAddress;
                this.label = label;
                this.description = description;
                this.addToServer = addToServer;
                this.doubleRegistry = doubleRegistry;
            }

            /// <summary>
            /// Entries with equal addresses compare as 0, and List.Sort is not stable, so their
            /// relative order after sorting is not guaranteed.
            /// </summary>
            public int CompareTo(Parameter parameter)
            {
                if (parameter.modbusAddress == modbusAddress)
                    return 0;
                return parameter.modbusAddress < modbusAddress ? 1 : -1;
            }
        }

        public void Insert(string parameterLabel, string parameterDescription, int modbusAddress, bool addToServer, bool doubleRegistry = false)
        {
            parameterList.Add(new Parameter(modbusAddress, parameterLabel, parameterDescription, addToServer, doubleRegistry));
        }

        public void Flush()
        {
            parameterList.Sort();

            // The first item only sets the start, so no zero-length block is written before it.
            var isFirst = true;
            var modbusStartAddress = 0;
            var lastModbusAddress = 0;
            var regCounter = 0;
            // Read before any increment, so the first block's offset is the pointer position when
            // Flush began.
            var dataArrayOffset = modbusDataArrayPointer.Offset();

            foreach (var item in parameterList)
            {
                if (isFirst)
                {
                    isFirst = false;
                    modbusStartAddress = item.modbusAddress;
                    lastModbusAddress = modbusStartAddress;
                }

                // A gap, or a repeated address, closes the block. Example with offset 0 and
                // addresses 10, 11, 13: this writes (10, 2, 0), and after the loop (13, 1, 2). Two
                // items both at 5 give two separate one-register blocks at 5.
                if (lastModbusAddress != item.modbusAddress)
                {
                    mapDescriptionSection.AddBulk( modbusStartAddress, regCounter, dataArrayOffset);
                    regCounter = 0;
                    modbusStartAddress = item.modbusAddress;
                    lastModbusAddress = item.modbusAddress;
                    // Read after the previous items advanced the pointer, so the new block's
                    // offset is its first register's slot.
                    dataArrayOffset = modbusDataArrayPointer.Offset();
                }

                if (item.addToServer)
                {
                    // lastModbusAddress equals item.modbusAddress here. The provider therefore
                    // holds this item's address when the server section asks for an OID.
                    modbusAddressToOidProvider.Set(lastModbusAddress);
                    serverMapDescriptionSection.Add(item.label, item.description);
                }

                lastModbusAddress++;
                modbusDataArrayPointer.Increment();
                regCounter++;
                // A double-register item takes two addresses. An item at 20 followed by one at 22
                // therefore stays in one block of 3 registers.
                if (item.doubleRegistry)
                {
                    modbusDataArrayPointer.Increment();
                    lastModbusAddress++;
                    regCounter++;
                }
                serverDataArrayPointer.Increment();
            }

            // Writes the last open block. An empty queue writes nothing.
            if (regCounter > 0)
            {
                mapDescriptionSection.AddBulk(modbusStartAddress, regCounter, dataArrayOffset);
            }
        }
    }
}
