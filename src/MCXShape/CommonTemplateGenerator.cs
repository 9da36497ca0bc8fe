/*
 * Gathers the parts of an MCXShapeData model that a gateway template needs and derives array sizes
 * and default, min and max texts from them. Config must be filled before CollectAllVar, because
 * hidden variables are filtered through Config.HideVars. CollectAllVar must run before
 * CollectAllTextValues, which reads ParamList. CollectAllVirtualIO must run before GetArraySize or
 * FormatDefaultMinMaxValue, which read the active virtual I/O lists. Each Collect method builds a
 * new list, so calling it again replaces the old result instead of appending. The static
 * GetGatewayTemplateClass builds a configuration from the model's own indexes, flags and hide
 * list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;

namespace MCXShape
{
    internal class CommonTemplateGenerator : ConversionBasic
    {
        /// <summary>
        /// Passes the model to the base class's ConversionA overload that takes data; the
        /// parameterless override below does nothing.
        /// </summary>
        public virtual void Init(MCXShapeData mcxdata)
        {
            ConversionA(mcxdata);
        }
        /// <summary>
        /// Supplies the hide list read by isHiddenVar; it can be replaced with the result of
        /// GetGatewayTemplateClass.
        /// </summary>
        public NetBiterTemplate.NetBiterTemplateConfig Config = new NetBiterTemplate.NetBiterTemplateConfig();

        /// <summary>
        /// These lists stay null until their Collect method runs.
        /// </summary>
        protected List<Parameter> ParamList;
        protected List<Alarm> AlarmList;
        protected List<MenuElement> MenuList;
        protected List<ParamTextValue> TextValueList;
        protected List<IOFunction> ActiveVirtualDIList;
        protected List<IOFunction> ActiveVirtualDOList;
        protected List<IOFunction> ActiveVirtualAIList;
        protected List<IOFunction> ActiveVirtualAOList;
        /// <summary>
        /// Highest FunctionID in each I/O list, taken over every function even when its dependence
        /// fails, so it can exceed the matching active count.
        /// </summary>
        protected int MaxDIFnNumber;
        protected int MaxAIFnNumber;
        protected int MaxDOFnNumber;
        protected int MaxAOFnNumber;

        protected override void ConversionA()
        {
        }

        /// <summary>
        /// A parameter is kept only when its dependence holds for the model, it is enabled, it is
        /// not hidden and Link is -1. With bIncludeGateway, the gateway-only status variables are
        /// filtered the same way and appended after the regular ones; a null gateway list is
        /// skipped.
        /// </summary>
        protected void CollectAllVar(bool bIncludeGateway = true)
        {
            ParamList = new List<Parameter>();
            foreach (Parameter p in mcxData.ParamList)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, p.Dependence))
                {
                    if (p.Enabled &&
                        !isHiddenVar(p) &&
                        p.Link == -1)
                        ParamList.Add(p);
                }
            }
            if (bIncludeGateway)
            {
                if (mcxData.GatewayOnlyStatusVar != null)
                {
                    foreach (Parameter p in mcxData.GatewayOnlyStatusVar)
                    {
                        // Cleared on every gateway-only variable before filtering, including the
                        // ones that are then excluded.
                        p.GatewaySelected = false;
                        if (UsefulFunctions.IsValidForDependence(mcxData, p.Dependence))
                        {
                            if (p.Enabled &&
                                !isHiddenVar(p) &&
                                p.Link == -1)
                                ParamList.Add(p);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the distinct text-value strings used by ParamList. When TextValues names an enum
        /// menu item, the text from GetEnumDescr replaces the name before comparison, so two
        /// parameters that resolve to the same text share one entry.
        /// </summary>
        protected virtual void CollectAllTextValues()
        {
            bool bFound = false;
            TextValueList = new List<ParamTextValue>();
            foreach (Parameter p in ParamList)
            {
                string cVal = String.Empty;
                if (!String.IsNullOrEmpty(p.TextValues))
                {
                    bFound = false;
                    cVal = p.TextValues;
                    TUIMenuItem ti = mcxs_v2.GetItemByName(cVal);
                    if (ti is TUIMenuItemEnum)
                        cVal = mcxs_v2.GetEnumDescr(ti, null, true);
                    // Linear search by exact, case-sensitive equality, which keeps the list in
                    // first-seen order.
                    foreach (ParamTextValue ptv in TextValueList)
                    {
                        if (cVal == ptv.TextValue)
                        {
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        ParamTextValue x = new ParamTextValue();
                        x.TextValue = cVal;
                        x.StartIndex = 0;
                        x.EndIndex = 0;
                        TextValueList.Add(x);
                    }
                }
            }
        }

        /// <summary>
        /// A function is active when its dependence holds and its FunctionID is positive. Example:
        /// AI IDs 3 (dependence met), 0 and 7 (dependence not met) give one active AI function and
        /// MaxAIFnNumber 7.
        /// </summary>
        protected void CollectAllVirtualIO()
        {
            ActiveVirtualDIList = new List<IOFunction>();
            ActiveVirtualDOList = new List<IOFunction>();
            ActiveVirtualAIList = new List<IOFunction>();
            ActiveVirtualAOList = new List<IOFunction>();
            MaxDIFnNumber = 0;
            MaxAIFnNumber = 0;
            MaxDOFnNumber = 0;
            MaxAOFnNumber = 0;
            foreach (IOFunction fn in mcxData.AnalogInputInstance.AIFunctionList)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, fn.Dependence))
                    if (fn.FunctionID > 0) ActiveVirtualAIList.Add(fn);
                if (fn.FunctionID > MaxAIFnNumber)
                    MaxAIFnNumber = fn.FunctionID;
            }

            foreach (IOFunction fn in mcxData.AnalogOutputInstance.AOFunctionList)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, fn.Dependence))
                    if (fn.FunctionID > 0) ActiveVirtualAOList.Add(fn);
                if (fn.FunctionID > MaxAOFnNumber)
                    MaxAOFnNumber = fn.FunctionID;
            }

            foreach (IOFunction fn in mcxData.DigitalInputInstance.DIFunctionList)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, fn.Dependence))
                    if (fn.FunctionID > 0) ActiveVirtualDIList.Add(fn);
                if (fn.FunctionID > MaxDIFnNumber)
                    MaxDIFnNumber = fn.FunctionID;
            }

            foreach (IOFunction fn in mcxData.DigitalOutputInstance.DOFunctionList)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, fn.Dependence))
                    if (fn.FunctionID > 0) ActiveVirtualDOList.Add(fn);
                if (fn.FunctionID > MaxDOFnNumber)
                    MaxDOFnNumber = fn.FunctionID;
            }
        }

        protected virtual void CollectAllMenus()
        {
            MenuList = new List<MenuElement>();
            foreach (MenuElement m in mcxData.MenuList)
            {
                if (!isMenuActive(m))
                {
                }
                else
                    MenuList.Add(m);
            }
        }

        /// <summary>
        /// Alarms with a ModbusIndex of 0 or below are dropped even when their dependence holds.
        /// </summary>
        protected void CollectAllAlarms()
        {
            AlarmList = new List<Alarm>();
            foreach (Alarm x in mcxData.AlarmList)
            {
                if (UsefulFunctions.IsValidForDependence(mcxData, x.Dependence) && x.ModbusIndex > 0)
                {
                    AlarmList.Add(x);
                }
            }
        }

        /// <summary>
        /// Returns -1 when no size is set, a count for the symbolic names, the parsed integer for
        /// numeric text and 0 otherwise. Example: "12" gives 12 and "abc" gives 0. The
        /// *_FUNCTION_NUMBER names need CollectAllVirtualIO to have run.
        /// </summary>
        protected int GetArraySize(Parameter p)
        {
            if (String.IsNullOrEmpty(p.ArraySize)) return -1;
            switch (p.ArraySize as string)
            {
                case "AI_FUNCTION_NUMBER":
                    return ActiveVirtualAIList.Count;
                case "AO_FUNCTION_NUMBER":
                    return ActiveVirtualAOList.Count;
                case "DI_FUNCTION_NUMBER":
                    return ActiveVirtualDIList.Count;
                case "DO_FUNCTION_NUMBER":
                    return ActiveVirtualDOList.Count;
                case "NUMBER_AI":
                    return mcxData.AnalogInputInstance.AvailableAnalogInputNumber;
                case "NUMBER_AO":
                    return mcxData.AnalogOutputInstance.AvailableAnalogOutputNumber;
                case "NUMBER_DI":
                    return mcxData.DigitalInputInstance.AvailableDigitalInputNumber;
                case "NUMBER_DO":
                    return mcxData.DigitalOutputInstance.AvailableDigitalOutputNumber;
            }
            int x;
            if (int.TryParse(p.ArraySize, out x))
                return x;
            return 0;

        }

        /// <summary>
        /// A numeric HideVars address hides the half-open Modbus range [address, address+count),
        /// and any other address is matched exactly against the variable name. Example: address
        /// "100" with count 5 hides ModbusIndex 100 to 104.
        /// </summary>
        protected bool isHiddenVar(Parameter a)
        {
            int iAddress = -1;
            for (int i = 0; i < Config.HideVars.Count; i++)
            {
                string hVar = Config.HideVars[i].address;
                if (int.TryParse(hVar, out iAddress))
                {
                    if (a.ModbusIndex >= iAddress && a.ModbusIndex < iAddress + Config.HideVars[i].count)
                        return true;
                }
                else
                {
                    if (hVar == a.VariableName)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Helper function to avoid duplicated code. mode are 0=default 1=min 2=max
        /// </summary>
        protected double GetDefaultMinMaxValue(Parameter p, string sVal, byte mode)
        {
            // An empty string gives 0 in every mode. The four function-count names then take
            // priority over mode, so "AI_FUNCTION_NUMBER" returns the active AI count even when
            // min or max is requested.
            if (String.IsNullOrEmpty(sVal)) return 0;
            int iDefaultMinMaxValue = 0;
            switch (sVal)
            {
                case "AI_FUNCTION_NUMBER":
                    iDefaultMinMaxValue = ActiveVirtualAIList.Count;
                    break;
                case "AO_FUNCTION_NUMBER":
                    iDefaultMinMaxValue = ActiveVirtualAOList.Count;
                    break;
                case "DI_FUNCTION_NUMBER":
                    iDefaultMinMaxValue = ActiveVirtualDIList.Count;
                    break;
                case "DO_FUNCTION_NUMBER":
                    iDefaultMinMaxValue = ActiveVirtualDOList.Count;
                    break;
                default:
                    return GetDefaultMinMaxValue(mcxData, p, sVal, mode);
            }
            return iDefaultMinMaxValue;
        }

        /// <summary>
        /// In default mode, commas become dots before parsing, so "1,5" gives 1.5 but "1,000" gives
        /// 1; text that does not parse gives 0. In min and max modes the string is ignored and
        /// GetParamAbsoluteMinMax supplies the limits. Any other mode gives 0.
        /// </summary>
        private double GetDefaultMinMaxValue(MCXShapeData mcxData, Parameter p, string sInput, byte mode)
        {
            double conversion = Math.Pow(10, p.Decimals);
            if (mode == 0)
            {
                sInput = sInput.Replace(",", ".");
                NumberStyles ns = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
              NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign |
              NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowCurrencySymbol;
                CultureInfo ci = CultureInfo.CreateSpecificCulture("en-GB");
                double res;
                if (Double.TryParse(sInput, ns, ci, out res))
                {
                    return res;
                }
            }
            else
            {
                double min, max;
                ConversionBasic.GetParamAbsoluteMinMax(mcxData, p, out min, out max);
                if (mode == 1)
                    return min;
                else if (mode == 2)
                    return max;
            }
            return 0;
        }

        /// <summary>
        /// Three output forms. With ExplicitDecimalDigit and zero decimals, the value is divided by
        /// ten, so 25 becomes "2.5". With ExplicitDecimalDigit and two decimals, 3.5 becomes
        /// "3.50". Otherwise the value is scaled by 10^Decimals and rounded, so 3.5 with one
        /// decimal becomes "35".
        /// </summary>
        protected string FormatDefaultMinMaxValue(Parameter p, string sVal, byte mode, bool ExplicitDecimalDigit)
        {
            double val = GetDefaultMinMaxValue(p, sVal, mode);
            double conversion = Math.Pow(10, p.Decimals);
            if (ExplicitDecimalDigit && p.Decimals == 0)
                return ((double)val / 10).ToString("F1", CultureInfo.InvariantCulture);
            else if (ExplicitDecimalDigit)
                return val.ToString("F" + p.Decimals, CultureInfo.InvariantCulture);
            else
                return ((long)Math.Round(val * conversion)).ToString();
        }
        /// <summary>
        /// Builds a new configuration from the model. It copies the six base indexes and the alarm
        /// export flags, and creates a new entry for each hide entry and each LonWorks variable
        /// name. The parameter timeout is fixed at 10.
        /// </summary>
        public static NetBiterTemplate.NetBiterTemplateConfig GetGatewayTemplateClass(MCXShapeData mcxData)
        {
            NetBiterTemplate.NetBiterTemplateConfig Config = new NetBiterTemplate.NetBiterTemplateConfig();
            Config.BaseDIIndex = mcxData.BaseDIIndex;
            Config.BaseDOIndex = mcxData.BaseDOIndex;
            Config.BaseAIIndex = mcxData.BaseAIIndex;
            Config.BaseAOIndex = mcxData.BaseAOIndex;
            Config.BaseAlarmIndex = mcxData.BaseAlarmIndex;
            Config.BaseParamIndex = mcxData.BaseParamIndex;
            Config.iParamTimeout = 10;

            Config.DecimalsOnAO = mcxData.DecimalsOnAO;
            Config.ExportAlarmsAsCoil = mcxData.ExportAlarmsAsPackedArrayRBit;
            Config.ExportAlarmsAsPackedArray = mcxData.ExportAlarmsAsPackedArray;
            Config.ExportAlarmsAsPackedArrayRBit = mcxData.ExportAlarmsAsPackedArrayRBit;
            Config.HideVars.Clear();
            foreach (THideVar h in mcxData.HideVars)
            {
                NetBiterTemplate.THideVar x2 = new NetBiterTemplate.THideVar();
                x2.address = h.address;
                x2.count = h.count;
                Config.HideVars.Add(x2);
            }
            Config.LonWorksExport.Clear();
            foreach (TExportedVar x in mcxData.LonWorksExport)
            {
                NetBiterTemplate.TExportedVar x2 = new NetBiterTemplate.TExportedVar();
                x2.VariableName = x.VariableName;
                Config.LonWorksExport.Add(x2);
            }
            return Config;
        }

    }
}
