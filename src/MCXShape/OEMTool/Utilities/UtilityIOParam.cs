/*
 * Reads per-channel IO settings out of an MCXShapeData model and turns each into a string for a
 * named parameter. Callers pass one of the string constants below plus a channel index to
 * getIOConfigValue. It routes by the two-letter prefix to a handler for digital outputs, digital
 * inputs, analog outputs or analog inputs. Each handler returns an empty string when the index is
 * not below that kind's available-channel count, or when the parameter has no case there. Function
 * parameters become the matching function's ID and type parameters become a type ID; the polarity
 * and override parameters pack entries from a whole config list into one integer through
 * UtilityBit.setBitValue.
 */
using System;
using System.Collections.Generic;

namespace MCXShape.OEMTool.Utilities
{
    class UtilityIOParam
    {
        /// <summary>
        /// Lists the configuration parameters of all four IO kinds; the *_VALUE names are not in it
        /// and appear only in the per-kind arrays further down. This static field can name const
        /// fields declared after it because constants are resolved at compile time.
        /// </summary>
        public static string[] IOConfigParamString = { DI_CONFIG_FN, DI_CONFIG_POL, DO_CONFIG_FN, DO_CONFIG_POL, DO_OVERRIDE, DO_OVERRIDE_VALUE, 
                                                          AI_CONFIG_FN, AI_CONFIG_MIN, AI_CONFIG_MAX, AI_CONFIG_TYPE, AI_CALIBRATION,
                                                          AO_CONFIG_FN, AO_CONFIG_TYPE, AO_OVERRIDE,AO_OVERRIDE_VALUE };
       /// <summary>
       /// A subset of IOConfigParamString holding the two polarity parameters and the analog-input
       /// calibration.
       /// </summary>
       public static string[] LockedIOConfigParamString = { DI_CONFIG_POL, DO_CONFIG_POL, AI_CALIBRATION };

        public const string DI_CONFIG_FN = "DIConfigFn";        
        public const string DI_CONFIG_POL = "DIConfigPol";

        public const string DO_CONFIG_FN = "DOConfigFn";
        public const string DO_CONFIG_POL = "DOConfigPol";
        public const string DO_OVERRIDE_VALUE = "DOOverrideVal";
        public const string DO_OVERRIDE = "DOOverride";

        public const string AI_CONFIG_FN = "AIConfigFn";
        public const string AI_CONFIG_MIN = "AIConfigMin";
        public const string AI_CONFIG_MAX = "AIConfigMax";
        public const string AI_CONFIG_TYPE = "AIConfigType";
        public const string AI_CALIBRATION = "AICalibration";

        public const string AO_CONFIG_FN = "AOConfigFn";        
        public const string AO_CONFIG_TYPE = "AOConfigType";
        public const string AO_OVERRIDE = "AOOverride";
        public const string AO_OVERRIDE_VALUE = "AOOverrideVal";

        public const string DI_VALUE = "DIValue";
        public const string DO_VALUE = "DOValue";
        public const string AI_VALUE = "AIValue";
        public const string AO_VALUE = "AOValue";

        /// <summary>
        /// Per-kind parameter lists. Each starts with the kind's function parameter and ends with
        /// its *_VALUE name, which no handler has a case for, so getIOConfigValue returns an empty
        /// string for it.
        /// </summary>
        public static string[] DIParamString = { DI_CONFIG_FN, DI_CONFIG_POL, DI_VALUE };
        public static string[] DOParamString = { DO_CONFIG_FN, DO_CONFIG_POL, DO_OVERRIDE,DO_OVERRIDE_VALUE, DO_VALUE };
        public static string[] AIParamString = { AI_CONFIG_FN, AI_CONFIG_MIN, AI_CONFIG_MAX, AI_CONFIG_TYPE, AI_CALIBRATION, AI_VALUE };
        public static string[] AOParamString = { AO_CONFIG_FN, AO_CONFIG_TYPE, AO_OVERRIDE,AO_OVERRIDE_VALUE, AO_VALUE };

        /// <summary>
        /// Returns the TypeID of the first entry whose TypeCode matches, or 0 when none does, so
        /// callers see 0 for an unknown type code.
        /// </summary>
        private static int getIOTypeID(string IOTypeCode, List<MCXShape.IOType> iIOTypeList)
        {
            MCXShape.IOType ioType = iIOTypeList.Find(x => x.TypeCode == IOTypeCode);
            if (ioType != null)
            {
                return ioType.TypeID;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Reverse of getIOTypeID: parses the ID text with Convert.ToInt64, which throws
        /// FormatException for non-numeric text, and returns the first matching TypeCode, or null
        /// when none matches.
        /// </summary>
        private static string getIOCode(string IOTypeID, List<MCXShape.IOType> iIOTypeList)
        {
            MCXShape.IOType ioType = iIOTypeList.Find(x => x.TypeID == Convert.ToInt64(IOTypeID));
            if (ioType != null)
            {
                return ioType.TypeCode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Parses a numeric string and formats it with no decimals: "12.4" gives "12", and text
        /// that does not parse, such as "abc", gives "0". Parsing follows the current culture.
        /// </summary>
        private static string convertValue2String(string value)
        {
            double dMinValue = 0;
            if (!Double.TryParse(value, out dMinValue))
            {
                dMinValue = 0;            
            }
            return dMinValue.ToString("0");
        }

        /// <summary>
        /// Returns true only for the seven names in the case list and false for any other name,
        /// unknown ones included. AO_OVERRIDE is listed but AO_OVERRIDE_VALUE is not, matching
        /// getAOIOConfigValue, which builds a mask for the first and returns a single channel's
        /// value for the second.
        /// </summary>
        public static bool IsBitWise(string iStrParamType)
        {
            bool bResult = false;
            switch (iStrParamType)
            {
                case DI_CONFIG_POL:
                case DO_CONFIG_POL:
                case AO_OVERRIDE:
                case DO_OVERRIDE:
                case DO_OVERRIDE_VALUE:
                case DI_VALUE:
                case DO_VALUE:
                    bResult = true;
                    break;
                default:
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// The first two letters pick the handler, so "DOConfigFn" goes to getDOIOConfigValue and
        /// "AIConfigMin" to getAIIOConfigValue. A name with none of the four prefixes returns an
        /// empty string, as does a name the chosen handler has no case for.
        /// </summary>
        public static string getIOConfigValue(string iStrParam, int index, MCXShapeData mcxData)
        {
            string sResult = "";
            if (iStrParam.StartsWith("DO"))
            {
                sResult = getDOIOConfigValue(iStrParam, index, mcxData);
            }
            else if (iStrParam.StartsWith("DI"))
            {
                sResult = getDIIOConfigValue(iStrParam, index, mcxData);
            }
            else if (iStrParam.StartsWith("AO"))
            {
                sResult = getAOIOConfigValue(iStrParam, index, mcxData);
            }
            else if (iStrParam.StartsWith("AI"))
            {
                sResult = getAIIOConfigValue(iStrParam, index, mcxData);
            }
            return sResult;
        }

        /// <summary>
        /// The range check uses AvailableDigitalOutputNumber, and DOConfigList[index] is read
        /// before the switch, so the list must hold at least that many entries.
        /// </summary>
        private static string getDOIOConfigValue(string iStrParam, int index, MCXShapeData mcxData)
        {
            string sResult = "";
            int iValue = 1;
            if (index < mcxData.DigitalOutputInstance.AvailableDigitalOutputNumber)
            {
                DigitalIOConfig d = mcxData.DigitalOutputInstance.DOConfigList[index];
                switch (iStrParam)
                {
                    // Returns the ID of the first DO function whose FunctionDefine equals this
                    // channel's VariableName; with no match the result stays empty.
                    case UtilityIOParam.DO_CONFIG_FN:
                        foreach (MCXShape.IOFunction ioFn in mcxData.DigitalOutputInstance.DOFunctionList)
                        {
                            if (d.VariableName == ioFn.FunctionDefine)
                            {
                                sResult = ioFn.FunctionID.ToString("0");
                                break;
                            }
                        }
                        break;

                    // Uses index only for the range check. It walks the whole DOConfigList and
                    // passes each Polarity to setBitValue with a 1-based position (1 for the first
                    // entry, 2 for the second, and so on), giving one integer for all outputs.
                    case UtilityIOParam.DO_CONFIG_POL:
                        int iConfigDOPOLValue = 0;
                        iValue = 1;
                        foreach (DigitalIOConfig ioConfigDO in mcxData.DigitalOutputInstance.DOConfigList)
                        {
                            UtilityBit.setBitValue(ref iConfigDOPOLValue, iValue, ioConfigDO.Polarity);
                            iValue++;
                        }
                        sResult = iConfigDOPOLValue.ToString();
                        break;

                    // Same walk as the polarity case, but over OverrideEnable, so one value covers
                    // the override setting of every output.
                    case UtilityIOParam.DO_OVERRIDE:
                        int iConfigDOOverMaskValue = 0;
                        iValue = 1;
                        foreach (DigitalIOConfig ioConfigDO in mcxData.DigitalOutputInstance.DOConfigList)
                        {
                            UtilityBit.setBitValue(ref iConfigDOOverMaskValue, iValue, ioConfigDO.OverrideEnable);
                            iValue++;
                        }
                        sResult = iConfigDOOverMaskValue.ToString();
                        break;

                    // Same walk over OverrideValue; iValue is shared across cases, which is why
                    // each case resets it to 1 first.
                    case UtilityIOParam.DO_OVERRIDE_VALUE:
                        int iConfigDOOverValue = 0;
                        iValue = 1;
                        foreach (DigitalIOConfig ioConfigDO in mcxData.DigitalOutputInstance.DOConfigList)
                        {
                            UtilityBit.setBitValue(ref iConfigDOOverValue, iValue, ioConfigDO.OverrideValue);
                            iValue++;
                        }
                        sResult = iConfigDOOverValue.ToString();
                        break;
                    default:
                        break;
                }
            }
            return sResult;
        }

        /// <summary>
        /// Digital-input handler limited to the function and polarity parameters; any other DI
        /// name, DI_VALUE included, returns an empty string.
        /// </summary>
        private static string getDIIOConfigValue(string iStrParam, int index, MCXShapeData mcxData)
        {
            string sResult = "";
            int iValue = 1;
            if (index < mcxData.DigitalInputInstance.AvailableDigitalInputNumber)
            {
                DigitalIOConfig d = mcxData.DigitalInputInstance.DIConfigList[index];
                switch (iStrParam)
                {
                    case UtilityIOParam.DI_CONFIG_FN:
                        foreach (MCXShape.IOFunction ioFn in mcxData.DigitalInputInstance.DIFunctionList)
                        {
                            if (d.VariableName == ioFn.FunctionDefine)
                            {
                                sResult = ioFn.FunctionID.ToString("0");
                                break;
                            }
                        }
                        break;

                    // Packs the Polarity of every DIConfigList entry into one integer, positions
                    // starting at 1, whatever index was passed.
                    case UtilityIOParam.DI_CONFIG_POL:
                        int iConfigDIPOLValue = 0;
                        iValue = 1;
                        foreach (DigitalIOConfig ioConfigDI in mcxData.DigitalInputInstance.DIConfigList)
                        {
                            UtilityBit.setBitValue(ref iConfigDIPOLValue, iValue, ioConfigDI.Polarity);
                            iValue++;
                        }
                        sResult = iConfigDIPOLValue.ToString();
                        break;
                    default:
                        break;
                }
            }
            return sResult;
        }

        /// <summary>
        /// Unlike the digital handlers, AO_OVERRIDE_VALUE is per channel: it returns only this
        /// channel's OverrideValue. AO_OVERRIDE still packs every channel's OverrideEnable into one
        /// mask.
        /// </summary>
        private static string getAOIOConfigValue(string iStrParam, int index, MCXShapeData mcxData)
        {
            string sResult = "";
            int iValue = 1;
            int iMask = 0;
            if (index < mcxData.AnalogOutputInstance.AvailableAnalogOutputNumber)
            {
                AnalogOutputConfig a = mcxData.AnalogOutputInstance.AOConfigList[index];
                switch (iStrParam)
                {
                    case UtilityIOParam.AO_CONFIG_FN:
                        foreach (MCXShape.IOFunction ioFn in mcxData.AnalogOutputInstance.AOFunctionList)
                        {
                            if (a.VariableName == ioFn.FunctionDefine)
                            {
                                sResult = ioFn.FunctionID.ToString("0");
                                break;
                            }
                        }
                        break;

                    // Maps the channel's TypeCode to an ID through AvailableAOTypeList; an unknown
                    // code yields "0" rather than an empty string.
                    case UtilityIOParam.AO_CONFIG_TYPE:
                        int iValueType = getIOTypeID(a.TypeCode, mcxData.AvailableAOTypeList);
                        sResult = iValueType.ToString();
                        break;
                    case UtilityIOParam.AO_OVERRIDE:
                        iMask = 0;
                        iValue = 1;
                        foreach (AnalogOutputConfig ioConfigAO in mcxData.AnalogOutputInstance.AOConfigList)
                        {
                            UtilityBit.setBitValue(ref iMask, iValue, ioConfigAO.OverrideEnable);
                            iValue++;
                        }
                        sResult = iMask.ToString();
                        break;
                    case UtilityIOParam.AO_OVERRIDE_VALUE:
                        sResult = a.OverrideValue.ToString();
                        break;
                    default:
                        break;
                }
            }
            return sResult;
        }

        /// <summary>
        /// Checks index against AvailableAnalogInputNumber, then hands the selected entry to
        /// getValueFromAIConfigStruct, which holds the per-parameter logic.
        /// </summary>
        private static string getAIIOConfigValue(string iStrParam, int index, MCXShapeData mcxData)
        {
            string sResult = "";
            if (index < mcxData.AnalogInputInstance.AvailableAnalogInputNumber)
            {
                AnalogInputConfig a = mcxData.AnalogInputInstance.AIConfigList[index];
                sResult = getValueFromAIConfigStruct(iStrParam, a, mcxData);                
            }
            return sResult;
        }

        private static string getValueFromAIConfigStruct(string iStrParam, AnalogInputConfig configData, MCXShapeData mcxData)
        {
            string sResult = "";
            switch (iStrParam)
            {
                case UtilityIOParam.AI_CONFIG_FN:
                    foreach (MCXShape.IOFunction ioFn in mcxData.AnalogInputInstance.AIFunctionList)
                    {
                        if (configData.VariableName == ioFn.FunctionDefine)
                        {
                            sResult = ioFn.FunctionID.ToString("0");
                            break;
                        }
                    }
                    break;
                // Min and max are reported only when the channel's VariableName matches some AI
                // function. A channel with no match gets an empty string even if MinValue or
                // MaxValue is set; otherwise the value is rounded to a whole number, so "19.8"
                // becomes "20".
                case UtilityIOParam.AI_CONFIG_MIN:
                    foreach (MCXShape.IOFunction ioFn in mcxData.AnalogInputInstance.AIFunctionList)
                    {
                        if (configData.VariableName == ioFn.FunctionDefine)
                        {
                            sResult = convertValue2String(configData.MinValue);
                            break;
                        }
                    }
                    break;
                case UtilityIOParam.AI_CONFIG_MAX:
                    foreach (MCXShape.IOFunction ioFn in mcxData.AnalogInputInstance.AIFunctionList)
                    {
                        if (configData.VariableName == ioFn.FunctionDefine)
                        {
                            sResult = convertValue2String(configData.MaxValue);
                            break;
                        }
                    }
                    break;
                case UtilityIOParam.AI_CONFIG_TYPE:
                    int iValueType = getIOTypeID(configData.TypeCode, mcxData.AvailableAITypeList);
                    sResult = iValueType.ToString();
                    break;
                // Calibration needs no function match; a non-numeric CalibrationValue becomes "0".
                case UtilityIOParam.AI_CALIBRATION:
                    sResult = convertValue2String(configData.CalibrationValue);                    
                    break;
                default:
                    break;
            }
            return sResult;
        }
    }
}
