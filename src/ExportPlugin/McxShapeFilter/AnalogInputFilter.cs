/*
 * Queues every analog input config on the splitter at consecutive Modbus addresses, then flushes
 * it so the queued entries are grouped and written. Inputs named "AI_Not_Used" or with TypeCode
 * "NO" are still queued, but with addToServer false. They keep their register and data array slot
 * but get no server descriptor.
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
	public class AnalogInputFilter : IMcxParameterFilter
	{
		private readonly MCXShapeData mcxShapeData;
		private readonly ModbusMapDescriptionSplitter modbusMapDescriptionSplitter;

		public AnalogInputFilter(MCXShapeData mcxShapeData, ModbusMapDescriptionSplitter modbusMapDescriptionSplitter)
		{
			this.mcxShapeData = mcxShapeData;
			this.modbusMapDescriptionSplitter = modbusMapDescriptionSplitter;
		}

		public string Type()
		{
			return "AI";
		}

		public void Filter()
		{
            // Addresses start one past the base: with BaseAIIndex 100 the first config gets 101
            // and the third gets 103.
            var modbusIndex = mcxShapeData.BaseAIIndex + 1;

            foreach (var aiConfig in mcxShapeData.AnalogInputInstance.AIConfigList)
            {
                var description = Utils1.GetIODescr(mcxShapeData.AnalogInputInstance.AIFunctionList, aiConfig.VariableName);
                var enabled = aiConfig.VariableName != "AI_Not_Used" && aiConfig.TypeCode != "NO";
                modbusMapDescriptionSplitter.Insert(aiConfig.VariableName, description, modbusIndex, enabled);
				modbusIndex ++;
            }

			// Nothing reaches either section until Flush runs, so it must follow the last Insert.
			modbusMapDescriptionSplitter.Flush();
		}

		public ITransformFunction TransformFunction()
		{
			return new Move();
		}
	}
}
