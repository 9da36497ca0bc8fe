/*
 * Turns the digital input list of the shape data into one SNMP map entry per usable input and a
 * single Modbus bulk entry. Filter walks DIConfigList, skipping blank and DI_Not_Used names, but
 * it advances the server pointer for every entry so that each server position matches the config
 * index. It then adds the bulk entry and advances the Modbus pointer once per bulk position; the
 * caller reads that offset back to size its client array.
 */
using System;
using FieldServerConfig;
using FieldServerDataType;
using MCXShape;
using ModbusDriver;
using TransformFunction;

namespace ExportPlugin.McxShapeFilter
{
    public class DigitalInputFilter : IMcxParameterFilter
    {
        public DigitalInputFilter(MCXShape.MCXShapeData mcxShapeData, MapDescriptionSection modbusDescriptionSection, IMapDescriptionSection serverMapDescriptionSection, IDataArrayPointer modbusDataArrayPointer, IDataArrayPointer serverDataArrayPointer)
        {
            this.mcxShapeData = mcxShapeData;
            this.modbusDescriptionSection = modbusDescriptionSection;
            this.serverMapDescriptionSection = serverMapDescriptionSection;
            this.modbusDataArrayPointer = modbusDataArrayPointer;
            this.serverDataArrayPointer = serverDataArrayPointer;
        }

        public String Type()
		{
			return "DI";
		}

        public void Filter()
        {
			var initialValue = mcxShapeData.BaseDIIndex + 1;
			// This is integer division plus one, so 20 inputs give 2 and exactly 16 inputs also
			// give 2.
			var bulkCount = mcxShapeData.DigitalInputInstance.DIConfigList.Count / 16 + 1;

			foreach (DigitalIOConfig digitalInputConfig in mcxShapeData.DigitalInputInstance.DIConfigList)
			{
				bool validParameter = digitalInputConfig.VariableName != "" && digitalInputConfig.VariableName != "DI_Not_Used";
			
				if (validParameter) {
					string iodesc = Utils1.GetIODescr(mcxShapeData.DigitalInputInstance.DIFunctionList, digitalInputConfig.VariableName);
					serverMapDescriptionSection.Add(digitalInputConfig.VariableName, iodesc);
				} 

				serverDataArrayPointer.Increment();
			}
		       
            modbusDescriptionSection.AddBulk(initialValue, bulkCount, 0);

			for(int i=0; i<bulkCount; i++) modbusDataArrayPointer.Increment();
        }
        
		public ITransformFunction TransformFunction()
        {
            return new BitExtract();
        }

        private readonly MCXShape.MCXShapeData mcxShapeData;

        private readonly MapDescriptionSection modbusDescriptionSection;
        private readonly IMapDescriptionSection serverMapDescriptionSection;

        private readonly IDataArrayPointer modbusDataArrayPointer;
        private readonly IDataArrayPointer serverDataArrayPointer;
    }
}
