/*
 * Packs the digital outputs into 16-per-register Modbus storage and adds a server descriptor for
 * each named output. Every output, named or not, takes one server data array slot in list order.
 * The register count is derived from the full list length, so it does not depend on which outputs
 * are named. After the loop, one bulk entry at one past BaseDOIndex is added, and the Modbus
 * pointer moves past it.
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
    public class DigitalOutputFilter : IMcxParameterFilter
    {
        private readonly MCXShapeData mcxShapeData;
        private readonly MapDescriptionSection modbusDescriptionSection;
        private readonly IMapDescriptionSection serverMapDescriptionSection;
        private readonly IDataArrayPointer modbusDataArrayPointer;
        private readonly IDataArrayPointer serverDataArrayPointer;

        public DigitalOutputFilter(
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
            return "DO";
        }

        public void Filter()
        {
            var modbusAddress = mcxShapeData.BaseDOIndex + 1;
            // Counts all configs, including unused ones: 10 outputs give 10 / 16 + 1 = 1 register,
            // and 40 give 3.
            var doCount = mcxShapeData.DigitalOutputInstance.DOConfigList.Count / 16 + 1;

            foreach (var doConfig in mcxShapeData.DigitalOutputInstance.DOConfigList)
            {
                // True when the output has a real name, that is, neither empty nor "DO_Not_Used".
                // Only then is a descriptor added.
                var notUsed = doConfig.VariableName != "" && doConfig.VariableName != "DO_Not_Used";
                if (notUsed)
                {
                    var description = Utils1.GetIODescr(mcxShapeData.DigitalOutputInstance.DOFunctionList, doConfig.VariableName);
                    serverMapDescriptionSection.Add(doConfig.VariableName, description);
                }
                // Runs for every output, so server slots stay in step with list positions even
                // when no descriptor was added.
                serverDataArrayPointer.Increment();
            }

            modbusDescriptionSection.AddBulk(modbusAddress, doCount);

            // Advances the Modbus pointer once per register, so anything added next follows this
            // block.
            for (var e = 0; e < doCount; e++) modbusDataArrayPointer.Increment();
        }

        public ITransformFunction TransformFunction()
        {
            return new BitExtract();
        }
    }
}
