/*
 * Queues each named analog output on the splitter at its positional Modbus address, starting one
 * past BaseAOIndex, then flushes. Only outputs with a real name are queued, and each is queued
 * with a server descriptor. The description comes from AOFunctionList by variable name.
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
	public class AnalogOutputFilter : IMcxParameterFilter
	{
		private readonly MCXShapeData mcxShapeData;
		private readonly ModbusMapDescriptionSplitter modbusMapDescriptionSplitter;

		public AnalogOutputFilter(MCXShapeData mcxShapeData, ModbusMapDescriptionSplitter modbusMapDescriptionSplitter)
		{
            this.mcxShapeData = mcxShapeData;
            this.modbusMapDescriptionSplitter = modbusMapDescriptionSplitter;
		}

		public string Type()
		{
			return "AO";
		}

		public void Filter()
		{
            var modbusIndex = mcxShapeData.BaseAOIndex + 1;

            foreach (var aoConfig in mcxShapeData.AnalogOutputInstance.AOConfigList)
            {
                // Unused outputs get no descriptor but keep their register, so every output
                // keeps its positional address.
                if (aoConfig.VariableName != "" && aoConfig.VariableName != "AO_Not_Used")
                {
                    var description = Utils1.GetIODescr(mcxShapeData.AnalogOutputInstance.AOFunctionList, aoConfig.VariableName);
                    modbusMapDescriptionSplitter.Insert (aoConfig.VariableName, description, modbusIndex, true);
                }
                // A skipped output still consumes an address, which leaves a gap the splitter
                // treats as a block break. For example, with base 0 and output 3 unused, addresses
                // 1, 2 and 4 become two blocks: start 1 with two registers, and start 4 with one.
                modbusIndex++;
            }

			modbusMapDescriptionSplitter.Flush();
		}

		public ITransformFunction TransformFunction()
		{
			return new Move();
		}
	}
}
