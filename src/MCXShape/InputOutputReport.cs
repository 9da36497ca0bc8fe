/*
 * Turns the project's I/O configuration into McxsInputOutputReport rows for the input/output
 * report. The constructor adds a heading row and then one row per available channel for the
 * analog inputs, digital inputs, analog outputs and digital outputs, in that order. Each channel
 * shows its assigned function (code and description from the matching function list), its type
 * code, the polarity for digital channels, the range for analog inputs and its Modbus address,
 * computed as in the variable report. GetInputOutputList then hands out the list.
 */
using System.Collections.Generic;

namespace MCXShape
{
    public class InputOutputReport
    {
        private List<McxsInputOutputReport> m_inputOutputList;

        public InputOutputReport(MCXShapeData mcxDataReport)
        {
            m_inputOutputList = new List<McxsInputOutputReport>();

            // Only the first Available...Number entries of each config list are reported.
            m_inputOutputList.Add(new McxsInputOutputReport("AI", "", "ANALOG INPUTS", "", "", "", "", ""));
            for (int numAI = 0; numAI < mcxDataReport.AnalogInputInstance.AvailableAnalogInputNumber; numAI++)
            {
                AnalogInputConfig ch = mcxDataReport.AnalogInputInstance.AIConfigList[numAI];
                IOFunction f = FindFunction(mcxDataReport.AnalogInputInstance.AIFunctionList, ch.VariableName);
                m_inputOutputList.Add(new McxsInputOutputReport(ch.Index.ToString(),
                    f != null ? f.FunctionCode : "", f != null ? f.FunctionDescription : "",
                    ch.TypeCode, "", ch.MinValue, ch.MaxValue,
                    (mcxDataReport.BaseAIIndex + ch.Index).ToString()));
            }

            m_inputOutputList.Add(new McxsInputOutputReport("DI", "", "DIGITAL INPUTS", "", "", "", "", ""));
            for (int numDI = 0; numDI < mcxDataReport.DigitalInputInstance.AvailableDigitalInputNumber; numDI++)
            {
                DigitalIOConfig ch = mcxDataReport.DigitalInputInstance.DIConfigList[numDI];
                IOFunction f = FindFunction(mcxDataReport.DigitalInputInstance.DIFunctionList, ch.VariableName);
                // Input polarity 0 is normally closed, anything else normally open.
                m_inputOutputList.Add(new McxsInputOutputReport(ch.Index.ToString(),
                    f != null ? f.FunctionCode : "", f != null ? f.FunctionDescription : "",
                    ch.TypeCode, ch.Polarity == 0 ? "N.C." : "N.O.", "", "",
                    GetBitAddress(mcxDataReport.BaseDIIndex, ch.Index)));
            }

            m_inputOutputList.Add(new McxsInputOutputReport("AO", "", "ANALOG OUTPUTS", "", "", "", "", ""));
            for (int numAO = 0; numAO < mcxDataReport.AnalogOutputInstance.AvailableAnalogOutputNumber; numAO++)
            {
                AnalogOutputConfig ch = mcxDataReport.AnalogOutputInstance.AOConfigList[numAO];
                IOFunction f = FindFunction(mcxDataReport.AnalogOutputInstance.AOFunctionList, ch.VariableName);
                m_inputOutputList.Add(new McxsInputOutputReport(ch.Index.ToString(),
                    f != null ? f.FunctionCode : "", f != null ? f.FunctionDescription : "",
                    ch.TypeCode, "", "", "",
                    (mcxDataReport.BaseAOIndex + ch.Index).ToString()));
            }

            m_inputOutputList.Add(new McxsInputOutputReport("DO", "", "DIGITAL OUTPUTS", "", "", "", "", ""));
            for (int numDO = 0; numDO < mcxDataReport.DigitalOutputInstance.AvailableDigitalOutputNumber; numDO++)
            {
                DigitalIOConfig ch = mcxDataReport.DigitalOutputInstance.DOConfigList[numDO];
                IOFunction f = FindFunction(mcxDataReport.DigitalOutputInstance.DOFunctionList, ch.VariableName);
                // Output polarity is the inverse: 0 is normally open, anything else normally closed.
                m_inputOutputList.Add(new McxsInputOutputReport(ch.Index.ToString(),
                    f != null ? f.FunctionCode : "", f != null ? f.FunctionDescription : "",
                    ch.TypeCode, ch.Polarity == 0 ? "N.O." : "N.C.", "", "",
                    GetBitAddress(mcxDataReport.BaseDOIndex, ch.Index)));
            }
        }

        /// <summary>
        /// The first function whose define equals variableName, or null when none matches.
        /// </summary>
        private IOFunction FindFunction(List<IOFunction> functionList, string variableName)
        {
            return functionList.Find(f => f.FunctionDefine == variableName);
        }

        /// <summary>
        /// Digital channels are packed 16 to a register: channel 1 is bit 08 of register
        /// baseIndex + 1, channel 9 bit 00, channel 17 bit 08 of the next register.
        /// </summary>
        private string GetBitAddress(int baseIndex, int channel)
        {
            int register = baseIndex + (channel - 1) / 16 + 1;
            int bit = ((channel - 1) % 16 + 8) % 16;
            return register.ToString() + "." + bit.ToString("00");
        }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<McxsInputOutputReport> GetInputOutputList()
        {
            return m_inputOutputList;
        }
    }
}
