/*
 * Turns the alarm list into one packed block of Modbus registers plus a server descriptor for each
 * enabled alarm. Filter walks AlarmList once and keeps only alarms whose Dependence passes
 * IsValidForDependence. While walking, it tracks the lowest ModbusIndex among kept alarms and
 * counts them. Afterwards the count becomes a register count, which is added to the Modbus section
 * as a single bulk entry at that lowest index, and the Modbus pointer moves past those registers.
 * The filter is paired with the "AA" code and a BitExtract transform.
 */
using System;
using ExportPlugin.McxShapeFilter;
using FieldServerConfig;
using FieldServerDataType;
using MCXShape;
using ModbusDriver;
using TransformFunction;

namespace ExportPlugin.McxShapeFilter
{
	public class AlarmFilter : IMcxParameterFilter
	{
		private readonly MCXShapeData mcxShapeData;
		private readonly MapDescriptionSection modbusDescriptionSection;
		private readonly IMapDescriptionSection serverMapDescriptionSection;
		private readonly IDataArrayPointer modbusDataArrayPointer;
		private readonly IDataArrayPointer serverDataArrayPointer;

		public AlarmFilter(
		    MCXShapeData mcxShapeData,
		    MapDescriptionSection modbusDescriptionSection,
		    IMapDescriptionSection serverMapDescriptionSection, 
		    IDataArrayPointer modbusDataArrayPointer,
		    IDataArrayPointer serverDataArrayPointer)
		{
		    this.mcxShapeData = mcxShapeData;
		    this.modbusDescriptionSection = modbusDescriptionSection;
		    this.serverMapDescriptionSection = serverMapDescriptionSection;
            this.modbusDataArrayPointer = modbusDataArrayPointer;
		    this.serverDataArrayPointer = serverDataArrayPointer;
		}

		public string Type()
		{
			return "AA";
		}

		public void Filter()
		{
		    // Stays 0 when no alarm passes the dependence check, so the bulk entry then starts at
		    // 0 with one register.
		    var minimumModbusIndex = 0;
            var isFirst = true;
            var picsCounter = 0;
		    bool enabled = false;

		    foreach (var alarm in mcxShapeData.AlarmList)
            {
                if (UsefulFunctions.IsValidForDependence (mcxShapeData, alarm.Dependence))
                {
                    // Seeds the minimum with the first kept alarm, so later comparisons start from
                    // a real index instead of the initial 0.
                    if (isFirst)
                    {
                        isFirst = false;
                        minimumModbusIndex = alarm.ModbusIndex;
                    }

                    if (alarm.ModbusIndex < minimumModbusIndex)
                        minimumModbusIndex = alarm.ModbusIndex;

                    enabled = alarm.AlarmEnabled == "1";
                    if (enabled)
                    {
                        serverMapDescriptionSection.Add(alarm.VariableName, alarm.Description);
                    }

                    // Advanced for every kept alarm, enabled or not, so each alarm's server slot
                    // matches its position among the kept alarms.
                    serverDataArrayPointer.Increment ();
                    picsCounter++;
                }
            }

            // Integer division by 16 plus one: 20 kept alarms give 20 / 16 + 1 = 2 registers, and
            // 0 kept alarms give 1.
            var regCount = picsCounter / 16 + 1;
            modbusDescriptionSection.AddBulk(minimumModbusIndex, regCount);

            // Moves the Modbus pointer past the registers just described, so whatever is added
            // next lands after this block.
            for (var e = 0; e < regCount; e++) modbusDataArrayPointer.Increment();
             
		}

		public ITransformFunction TransformFunction()
		{
			return new BitExtract();
		}
	}
}
