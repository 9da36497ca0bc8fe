/*
 * Queues status-variable parameters on the splitter, keeping either the 32-bit integer ones or all
 * the others, depending on statusVarType. Two instances, one of each type, together cover every
 * kept status variable. A parameter is kept when it is a status variable, has a negative Link and
 * passes its dependence check. Each instance reports its own code and transform.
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
	public class StatusVarFilter : IMcxParameterFilter
	{
		private readonly MCXShapeData mcxShapeData;
		private readonly StatusVarType statusVarType;
		private readonly int selectedLanguage;
		private readonly ModbusMapDescriptionSplitter modbusMapDescriptionSplitter;

		public StatusVarFilter(MCXShapeData mcxShapeData, int selectedLanguage, StatusVarType statusVarType, ModbusMapDescriptionSplitter modbusMapDescriptionSplitter )
		{
			this.mcxShapeData = mcxShapeData;
			this.statusVarType = statusVarType;
			this.selectedLanguage = selectedLanguage;
			this.modbusMapDescriptionSplitter = modbusMapDescriptionSplitter;
		}

		public string Type()
		{
			// SV16 reports "SA"; SV32, the only other value, reports "SB".
			return statusVarType == StatusVarType.SV16 ? "SA" : "SB";
		}

		public void Filter()
		{
			foreach (var parameter in mcxShapeData.ParamList)
			{
				if (parameter.StatusVarSelected && parameter.Link < 0 && UsefulFunctions.IsValidForDependence(mcxShapeData, parameter.Dependence))
				{
					var description = parameter.LanguageDescriptionList[selectedLanguage].Description;
					switch (statusVarType)
					{
						// 32-bit entries are queued with doubleRegistry true, so each takes two
						// Modbus registers and two data array slots. Their server descriptor flag
						// comes from parameter.Enabled.
						case StatusVarType.SV32:
							if (ConversionBasic.Is32bitIntVarType(parameter))
								modbusMapDescriptionSplitter.Insert(parameter.Label, description, parameter.ModbusIndex, parameter.Enabled, true);
							break;
						case StatusVarType.SV16:
							if (!ConversionBasic.Is32bitIntVarType(parameter))
								modbusMapDescriptionSplitter.Insert(parameter.Label, description, parameter.ModbusIndex, parameter.Enabled, false);
							break;
					}
				}
			}

			modbusMapDescriptionSplitter.Flush();
		}

		public ITransformFunction TransformFunction()
		{
			// SV32 pairs with JoinInt32; SV16 falls through to Move.
			if (statusVarType == StatusVarType.SV32)return new JoinInt32();
			return new Move();
		}

		public enum StatusVarType
		{
			SV16=0,
			SV32=1
		}
	}
}
