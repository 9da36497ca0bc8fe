/*
 * Queues the plain parameters on the splitter at their own ModbusIndex and flushes them as
 * contiguous register blocks. A parameter is kept only if it is not a status variable, has a
 * negative Link and passes its dependence check. Each kept parameter gets a server descriptor in
 * the selected language.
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
	public class ParameterFilter : IMcxParameterFilter
	{
		private readonly MCXShapeData mcxShapeData;
		private readonly int selectedLanguage;
		private readonly ModbusMapDescriptionSplitter modbusMapDescriptionSplitter;

		public ParameterFilter(MCXShapeData mcxShapeData, int selectedLanguage, ModbusMapDescriptionSplitter modbusMapDescriptionSplitter)
		{
			this.mcxShapeData = mcxShapeData;
			this.selectedLanguage = selectedLanguage;
			this.modbusMapDescriptionSplitter = modbusMapDescriptionSplitter;
		}

		public string Type()
		{
			return "PA";
		}

		public void Filter()
		{
			foreach (var parameter in mcxShapeData.ParamList)
			{
				if (!parameter.StatusVarSelected && parameter.Link < 0 && UsefulFunctions.IsValidForDependence(mcxShapeData, parameter.Dependence))
				{
					// selectedLanguage must be a valid index into every kept parameter's
					// LanguageDescriptionList.
					var description = parameter.LanguageDescriptionList[selectedLanguage].Description;
					modbusMapDescriptionSplitter.Insert(parameter.Label, description, parameter.ModbusIndex, true);
				}
			}

			// Parameters are queued in list order. Flush sorts them by address before grouping, so
			// the list order does not matter here.
			modbusMapDescriptionSplitter.Flush();
		}

		public ITransformFunction TransformFunction()
		{
			return new Move();
		}
	}
}
