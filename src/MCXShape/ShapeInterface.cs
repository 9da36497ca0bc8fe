using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Reflection;

namespace MCXShape
{
    /// <summary>
    /// Interface class to access available information in gateway shape definition file.
    /// This part is predictable for all applications 
    /// where some specific method (ad hoc) have been created for each particular application
    /// </summary>
    public class ShapeInterface
    {
        protected MCXShapeData mcxData = null;

        private TMCXDevicesInfo DevicesInfo = null;
        private TMCXDevicesInfo.TDeviceInfo _DeviceInfo = null;

        public static int GetMCXShapeFullVersion()
        {
            Version assemblyVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            // Packs Major.Minor.Build into one integer as (Major*100+Minor)*10000+Build. For
            // example, 2.5.123 gives (200+5)*10000+123 = 2050123. Minor must stay below 100 and
            // Build below 10000, or the fields overlap.
            int Code = (assemblyVersion.Major * 100 + assemblyVersion.Minor) * 10000 + assemblyVersion.Build;
            return Code;
        }
        public TMCXDevicesInfo.TDeviceInfo DeviceInfo
        {
            get
            {
                // Device info is resolved lazily and cached. Both LoadFile overloads and
                // LoadDevicesIni(string) reset the cache, so the next read matches the new model
                // or the new ini.
                if (_DeviceInfo == null)
                {
                    // With no file loaded, an empty info object is returned and nothing is cached,
                    // so a later load still resolves the model properly.
                    if (mcxData == null) return new TMCXDevicesInfo.TDeviceInfo();
                    // If no ini was loaded explicitly, devices.ini is read from the folder that
                    // holds this assembly.
                    if (DevicesInfo == null) LoadDevicesIni();
                    _DeviceInfo = DevicesInfo.GetDeviceInfoByName(mcxData.MCXModel);
                    // An unknown model never yields null; callers always get an empty info object.
                    if (_DeviceInfo == null)
                    {
                        _DeviceInfo = new TMCXDevicesInfo.TDeviceInfo();
                    }
                }
                return _DeviceInfo; 
            }
        }
        /// <summary>
        /// app name
        /// </summary>
        public string AppName { get { return mcxData.AppName; } }
        /// <summary>
        /// app description
        /// </summary>
        public string AppDescr { get { return mcxData.AppDescription; } }
        /// <summary>
        /// app version
        /// </summary>
        public int AppVersion { get { return gen.GetAppVersionAsInteger(); } }
        /// <summary>
        /// app id
        /// </summary>
        public int AppID { get { return gen.GetAppIDAsInteger(); } }
        /// <summary>
        /// app category
        /// </summary>
        public int AppCategory
        {
            get
            {
                int res;
                string SCat = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "CATEGORY", "8");
                // A CATEGORY tag that is missing or not numeric falls back to 8, the same value
                // passed as the tag default.
                if (!int.TryParse(SCat,out res)) res = 8;
                return res;
            }
        }
        public int AppSubCategory
        {
            get
            {
                int res;
                string SCat = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "SUBCATEGORY", "0");
                // A SUBCATEGORY tag that is missing or not numeric falls back to 0.
                if (!int.TryParse(SCat, out res)) res = 0;
                return res;
            }
        }
        /// <summary>
        /// custom solution's rule list (for visibility and for menu dependence)
        /// </summary>
        public string CustomVR { get { return mcxData.CustomVRFunctions; } }
        public List<LanguageElement> LanguageList { get { return mcxData.LanguageList; } }

        /// <summary>
        /// load mcx shape definition file to an internal object
        /// </summary>
        /// <param name="cFile"></param>
        /// <returns></returns>
        public bool LoadFile(string cFile)
        {
            // The device-info cache is cleared first, so a failed load does not leave info from
            // the previous model.
            _DeviceInfo = null;
            if (File.Exists(cFile))
            {
                using (StreamReader ifile = new StreamReader(cFile))
                {
                    try
                    {
                        // Any exception in deserialization or generator setup is swallowed. The
                        // method then returns false and mcxData is cleared.
                        XmlSerializer serializer = new XmlSerializer(typeof(MCXShapeData));
                        mcxData = (MCXShapeData)serializer.Deserialize(ifile);
                        // The generator's Config must be set before Init, because Init collects
                        // variables and virtual I/O from mcxData.
                        gen.Config = CommonTemplateGenerator.GetGatewayTemplateClass(mcxData);
                        gen.Init(mcxData);
                        return true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Reached when the file is missing or loading threw. The interface then holds no data,
            // and members that read mcxData directly will fail until a later load succeeds.
            mcxData = null;
            return false;
        }
        /// <summary>
        /// load mcx shape definition file from MCXShapeData object (Es. 
        /// mcxshape m_shape = shapemanager.GetShapeType(i);
        /// data_manager_class data_manager = new data_manager_class();
        /// data_manager.Init(m_shape);
        /// applayer.Shape.LoadFile(data_manager.GetMCXShapeTree());
        /// )
        /// </summary>
        /// <param name="mcxs"></param>
        /// <returns></returns>
        public bool LoadFile(MCXShapeData mcxs)
        {
            _DeviceInfo = null;
            try
            {
                // The caller's object is used as is, so later changes to it show through this
                // interface.
                mcxData = mcxs;
                gen.Config = CommonTemplateGenerator.GetGatewayTemplateClass(mcxData);
                gen.Init(mcxData);
                return true;
            }
            catch (Exception)
            {
            }
            // On failure the caller's object is dropped, not kept.
            mcxData = null;
            return false;
        }
        public bool LoadDevicesIni(string cDevicesIni)
        {
            _DeviceInfo = null;
            DevicesInfo = new TMCXDevicesInfo();
            return DevicesInfo.LoadDevicesIni(cDevicesIni);
        }
        private bool LoadDevicesIni()
        {

            DevicesInfo = new TMCXDevicesInfo();
            string cPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            return DevicesInfo.LoadDevicesIni(cPath + "\\devices.ini");
        }

        /// <summary>
        /// return mcx menu tree
        /// </summary>
        /// <returns></returns>
        public TUIMenuItem GetMenuHierarchy(bool IncludeInactiveMenu = false)
        {
            if (mcxData == null) return null;
            // The menu tree is rebuilt from mcxData on every call, so filtering the returned tree
            // does not change the data for later calls.
            ShapeInterface_v2 x = ShapeInterface_v2.LoadData(mcxData);
            TUIMenuItem root = x.RootMenu;
            if (!IncludeInactiveMenu) gen.RemoveInactiveMenu(root);
            // AllMenus is replaced on every call. Visibility rules and texts collected afterwards
            // use the menus of the most recent call, inactive ones included or not.
            gen.AllMenus = new List<TUIMenuItem>();
            gen.AddAllSubMenu(root);

            return root;
        }

        /// <summary>
        /// return mcx variables list
        /// use this list for tag export
        /// </summary>
        /// <returns></returns>
        public List<Parameter> GetVariables()
        {
            return gen.GetVariables();
        }
        /// <summary>
        /// Obtain a functional variable list, using a selectors to filter unwanted variables
        /// Use this list for register map creation
        /// </summary>
        /// <param name="IncludeDisabled">Must be TRUE for uniform all app version</param>
        /// <param name="IncludeIO">Contain IO used for multiinstance</param>
        /// <param name="SortAsUI">Sort FncVar as UI pattern : variable first, monitor after</param>
        /// <param name="IncludeAlias">Contain alias variable</param>
        /// <param name="IncludeParameters">Expose parameters</param>
        /// <param name="IncludeStatusVar">Expose statusvars</param>
        /// <returns></returns>
        public List<Parameter> GetVariablesEx(bool IncludeDisabled = false, bool IncludeIO = false, bool SortAsUI = true, bool IncludeAlias = false, bool IncludeParameters = true, bool IncludeStatusVar = true)
        {
            List<Parameter> AllItems = GetVariables();
            List<Parameter> FncVar = new List<Parameter>();
            //get all fnc variable and apply filter
            for (int i = 0; i < AllItems.Count; i++)
            {
                // A variable is kept only if it passes every enabled filter: dependence, Enabled
                // flag, not an alias (Link == -1), then the status-var/parameter split.
                // IncludeDisabled bypasses both the dependence check and the Enabled check.
                if (IncludeDisabled || UsefulFunctions.IsValidForDependence(mcxData,AllItems[i].Dependence))
                    if (IncludeDisabled || AllItems[i].Enabled)
                        if (IncludeAlias || AllItems[i].Link == -1)
                            if ((IncludeStatusVar || !AllItems[i].StatusVarSelected) && (IncludeParameters || AllItems[i].StatusVarSelected))
                                FncVar.Add(AllItems[i]);
            }

            // Filtering keeps the relative order from GetVariables.
            AllItems = FncVar;

            // A stable two-pass partition: parameters first, then status vars, each group keeping
            // its own order.
            if (SortAsUI)
            {
                FncVar = new List<Parameter>();
                for (int i = 0; i < AllItems.Count; i++)
                {
                    if (!AllItems[i].StatusVarSelected) FncVar.Add(AllItems[i]);
                }
                for (int i = 0; i < AllItems.Count; i++)
                {
                    if (AllItems[i].StatusVarSelected) FncVar.Add(AllItems[i]);
                }
                AllItems = FncVar;
            }
            // The filtered list replaces the generator's ParamList. Enum indexes, visibility rules
            // and texts collected later cover only these variables, and any later GetVariables
            // call expands this filtered list instead of the full one.
            gen.SetParamList(AllItems);

            return AllItems;

        }
        /// <summary>
        /// use the TextValue string of Parameter p to extract 
        /// the list of possible value in a variable
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public List<ParamTextValue> GetEnumListForVariable(Parameter p)
        {
            // Returns null, not an empty list, when the variable has no text values.
            if (!String.IsNullOrEmpty(p.TextValues))
            {
                List<ParamTextValue> res = Conversion.SplitEnumList(p.TextValues);
                return res;
            }
            else return null;
        }
        /// <summary>
        /// for parameter p, get default value on a integer foramt. 
        /// For AO, DEFVAL = 10 mV come 10, AI 0-5000mV come 5000
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public long GetVariableDefaultValueI(Parameter p)
        {
            // Scales the default to an integer in units of the last decimal. For example, "12.5"
            // with Decimals = 2 gives Math.Round(1250.0) = 1250.
            double dDecPow = Math.Pow(10, p.Decimals);
            // Unlike GetVariableDefaultValue, exponent notation is not allowed here, so "1E3"
            // fails to parse and yields 0.
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowCurrencySymbol;
            // A fixed culture makes '.' the decimal point and ',' the thousands separator whatever
            // the machine settings are.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
            double dValue;
            if (double.TryParse(p.DefaultValue, styles, culture, out dValue))
            {
                // Math.Round uses banker's rounding, so 0.125 with Decimals = 2 becomes 12, not
                // 13.
                return (long)(Math.Round(dValue * dDecPow));
            }
            // An unparsable or empty default yields 0, indistinguishable from a real default of 0.
            return 0;
        }
        public double GetVariableDefaultValue(Parameter p)
        {
            // Exponent notation is accepted here, for example "1.5E2" gives 150.
            System.Globalization.NumberStyles styles = System.Globalization.NumberStyles.AllowLeadingWhite | System.Globalization.NumberStyles.AllowTrailingWhite | System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowTrailingSign | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.AllowCurrencySymbol;
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
            double dValue;
            if (double.TryParse(p.DefaultValue, styles, culture, out dValue))
            {
                return (dValue);
            }
            // An unparsable or empty default yields 0.
            return 0;
        }
        /// <summary>
        /// Return in in iMin e iMax values the absolute variable limits min and max
        /// (as ConversionBasic.GetParamAbsoluteMinMax )
        /// If for example the o variable has Decimals = 2 then xMin is equal -99.99 and xMax equal 99.99
        /// This function substitutes ConversionBasic.GetVariableAbsoluteMinMax for generic purpose, and
        /// get Min an Max in format for use int the execution function .
        /// Important for external logic executor driver
        /// 
        /// For dynamic limits use ConversionBasic.GetParamDynamicMinMax
        /// 
        /// </summary>
        /// <param name="p"></param>
        /// <param name="iMin"></param>
        /// <param name="iMax"></param>
        public void GetVariableAbsoluteMinMaxI(Parameter p, out long iMin, out long iMax)
        {
            double Min, Max;
            GetVariableAbsoluteMinMax(p, out Min, out Max);
            // For example, Min = -100.5 with Decimals = 2 gives -10050.
            double dDecPow = Math.Pow(10, p.Decimals);
            iMin = (long)(Math.Round(Min * dDecPow));
            iMax = (long)(Math.Round(Max * dDecPow));
        }
        /// <summary>
        /// Return in the output variable the actual limit of the input variable in DOUBLE format (es. -100.50 e 100.00)
        /// </summary>
        /// <param name="p"></param>
        /// <param name="Min"></param>
        /// <param name="Max"></param>
        public void GetVariableAbsoluteMinMax(Parameter p, out double Min, out double Max)
        {
            ConversionBasic.GetParamAbsoluteMinMax(mcxData, p, out Min, out Max);
        }
        /// <summary>
        /// Return in the output variable the actual limit of the input variable in DOUBLE format (es. -100.50 e 100.00)
        /// It considers also dynamic limits
        /// </summary>
        /// <param name="p"></param>
        /// <param name="Min"></param>
        /// <param name="Max"></param>
        public void GetVariableDynamicMinMax(Parameter p, out Parameter Min, out Parameter Max)
        {
            ConversionBasic.GetParamDynamicMinMax(mcxData, p, out Min, out Max);
        }
        /// <summary>
        /// for parameter p, get a boolean that indicate backup flag.
        /// Backup variable are included in backup copy (table 2678 )
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public bool GetVariableBackupFlag(Parameter p)
        {
            // Variables excluded by dependence, alias variables and disabled variables are never
            // in the backup copy, whatever CopyType says.
            if (!UsefulFunctions.IsValidForDependence(mcxData,p.Dependence)) return false;
            if (p.Link != -1 || !p.Enabled) return false;
            else return p.CopyType != 0;
        }
        /// <summary>
        /// for parameter p, return 0,1,2,3 value for read level
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public int GetVariableReadLevel(Parameter p)
        {
            int nRead, nWrite;
            LevelEnum.GetReadAndWriteLevelFromCode(mcxData.ApplicationTypeE, p.Level, out nRead, out nWrite);
            return nRead;
        }
        /// <summary>
        /// return write level index for variable p. Read only variable has -1
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public int GetVariableWriteLevel(Parameter p)
        {
            // 4 is returned for variables that are excluded by dependence, aliased or disabled. It
            // is never passed through the level decoding.
            if (!UsefulFunctions.IsValidForDependence(mcxData,p.Dependence)) return 4;
            if (p.Link != -1 || !p.Enabled) return 4 ;
            int nRead, nWrite;
            LevelEnum.GetReadAndWriteLevelFromCode(mcxData.ApplicationTypeE, p.Level, out nRead, out nWrite);
            return nWrite;
        }

        /// <summary>
        /// get visibility rule for variable
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public TVisibilityRule GetVariableVisibilityRule(Parameter p)
        {
            // Called only to make sure the rule list is built. Index 0 is always the empty rule
            // "VR_0".
            GetVisibilityRules();
            // An empty or unmatched expression falls back to rule 0.
            if (String.IsNullOrEmpty(p.Visibility)) return gen.VisibilityRules[0];
            foreach (TVisibilityRule vr in gen.VisibilityRules)
            {
                // Matching is exact string comparison on the expression text.
                if (vr.VRExpression == p.Visibility) return vr;
            }
            return gen.VisibilityRules[0];
        }
        /// <summary>
        /// get visibility rule for menu
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public TVisibilityRule GetMenuVisibilityRule(TUIMenuItem m)
        {
            GetVisibilityRules();
            // An empty or unmatched menu rule falls back to rule 0.
            if (String.IsNullOrEmpty(m.VisibilityRule)) return gen.VisibilityRules[0];
            foreach (TVisibilityRule vr in gen.VisibilityRules)
            {
                if (vr.VRExpression == m.VisibilityRule) return vr;
            }
            return gen.VisibilityRules[0];
        }
        /// <summary>
        /// get enum index for variable. Return -1 if variable has not enum 
        /// in other case the index in enum array
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        public int GetVariableEnumIndex(Parameter p)
        {
            return gen.GetVariableEnumIndex(p);
        }
        /// <summary>
        /// get I/O function list
        /// Virtual I/O doesn't enclude OFF function , I/O with correct model and modality
        /// and enabled (rismoteOnly FALSE)
        /// </summary>
        /// <param name="IOCategory"></param>
        /// <returns></returns>
        public List<IOFunction> GetIOFunctionList(IOCategoryEnum IOCategory)
        {
            return gen.GetIOFunctionList(IOCategory);
        }
        /// <summary>
        /// get alarm list, with all params
        /// </summary>
        /// <returns></returns>
        public List<Alarm> GetAlarms()
        {
            List<Alarm> Result = new List<Alarm>();
            // Returns an empty list, never null, when there is no data or no alarm list.
            if (mcxData == null || mcxData.AlarmList == null) return Result;
            foreach (Alarm x in mcxData.AlarmList)
            {
                if (!UsefulFunctions.IsValidForDependence(mcxData, x.Dependence)) continue;//TARGET_4064_214: skip object according to dependence
                // Only the literal "0" disables an alarm; any other value, including null, keeps
                // it.
                if (x.AlarmEnabled == "0") continue;//TARGET_4791_399: Skip alarm according to old .mcx flag
                Result.Add(x);
            }
            // This list becomes the alarm set used by text collection; texts gathered before
            // any GetAlarms call have no alarms.
            gen.AllAlarms = Result;
            return Result;
        }
        /// <summary>
        /// calculate CANopen Address for alarm reading
        /// </summary>
        /// <param name="x"></param>
        /// <param name="CANopenODE"></param>
        /// <param name="CANopenODEBit"></param>
        public void GetAlarmCANopenAddress(Alarm x, out int CANopenODE, out int CANopenODEBit)
        {
            // ModbusIndex is one-based; the CANopen register is zero-based.
            int cANopenPdo = x.ModbusIndex - 1;
            String name16Bit = cANopenPdo.ToString() + ";-1";
            if (mcxData.ExportAlarmsAsPackedArray)
            {
                int bitModbus = x.ModbusBit;
                // XOR with 8 swaps the two bytes of the 16-bit word. For example, Modbus bit 3 in
                // register 5 gives 4*16 + 11 = 75.
                int bit = cANopenPdo * 16 + (bitModbus ^ 8);
                // With 16-bit alarm registers the Modbus register and bit are used directly.
                if (mcxData.Use16bitAlarmRegisters)
                {
                    CANopenODE = cANopenPdo;
                    CANopenODEBit = x.ModbusBit;
                }
                else
                {
                    // In 32-bit mode the register is rounded down to an even index: bit 75 gives
                    // 75/16 = 4, and 4 & ~1 = 4.
                    CANopenODE = (bit / 16) & 0xFFFFFE;
                    // XOR with 24 reverses byte order across the 32-bit word. For example, bit 75
                    // gives 75 % 32 = 11, and 11 ^ 24 = 19.
                    CANopenODEBit = (bit % 32) ^ 24;
                }
            }
            else
            {
                // Without packed alarms, each alarm has its own register and always uses bit 0.
                CANopenODE = cANopenPdo;
                CANopenODEBit = 0;
            }

        }

        /// <summary>
        /// get dictionary of all functionality, with value (index) and unsupported functionality (translate to OFF)
        /// </summary>
        /// <returns></returns>
        public List<DefineElement> GetFunctionalities(bool bIncludeDisabled = false)
        {
            List<DefineElement> result = new List<DefineElement>();
            // Returns an empty list, never null, when there is no define list.
            if (mcxData == null || mcxData.DefineList == null) return result;
            foreach (DefineElement x in mcxData.DefineList)
            {
                // The dependence filter always applies; bIncludeDisabled relaxes only the Enabled
                // check.
                if (!UsefulFunctions.IsValidForDependence(mcxData,x.Dependence)) continue;
                if (!x.Enabled && !bIncludeDisabled) continue;
                result.Add(x);
            }
            return result;
        }

        /// <summary>
        /// Obtain a list of available type for specified modality
        /// </summary>
        /// <param name="IOCategory"></param>
        /// <param name="iPin"></param>
        /// <returns></returns>
        private List<IOFunction> GetSupportedFnForIO(IOCategoryEnum IOCategory, int iPin)
        {
            List<IOType> iOTypes = GetSupportedTypeForIO(IOCategory, iPin);
            List<IOFunction> AllFunction = GetIOFunctionList(IOCategory);
            List<IOFunction> active = new List<IOFunction>();
            foreach (IOFunction x in AllFunction)
            {
                active.Add(x);
            }
            return active;
        }
        /// <summary>
        /// Obtain a list of available type for specified modality
        /// </summary>
        /// <param name="IOCategory"></param>
        /// <param name="iPin"></param>
        /// <returns></returns>
        public List<IOType> GetSupportedTypeForIO(IOCategoryEnum IOCategory, int iPin)
        {
            TMCXDevicesInfo.TDeviceInfo _DeviceInfo = DeviceInfo;
            // Uses the DeviceInfo property, so the devices ini is loaded on first use if needed.
            List<IOType> iOTypes = UsefulFunctions.GetValidIOTypeForIO(mcxData, _DeviceInfo, IOCategory, iPin);
            return iOTypes;
        }
        /// <summary>
        /// get Measurement units dictionary String-int for all devices
        /// </summary>
        /// <returns></returns>
        public List<MeasurementUnit> GetMUnits()
        {
            return gen.GetMUnitList();
        }

        /// <summary>
        /// get Measurement units from TplApp
        /// </summary>
        /// <param name="cUnit"></param>
        /// <returns>corresponding list element</returns>
        public MeasurementUnit GetMUnit(string cUnit)
        {
            List<MeasurementUnit> UList = gen.GetMUnitList();
            // A null unit maps to the first entry. The list is never empty, because GetMUnitList
            // adds a blank unit when none are collected.
            if (cUnit == null) return UList[0];
            // Case-insensitive match on the description; an unknown unit falls back to the first
            // entry.
            MeasurementUnit result = UList.Find(x => x.Descr.ToUpper() == cUnit.ToUpper());
            if (result == null) result = UList[0];
            return result;
        }

        public List<TVisibilityRule> GetVisibilityRules()
        {
            // Rules, enums and texts are built together on first request. A later change to the
            // parameter list does not rebuild them unless CollectIndexes is called again.
            if (gen.VisibilityRules == null) CollectIndexes();
            return gen.VisibilityRules;

        }

        protected internal MCXShapeData GetMCXSData()
        {
            return mcxData;
        }

        /// <summary>
        /// internal rule for option and enum solution
        /// </summary>
        private MyGen gen = new MyGen();

        public void CollectIndexes()
        {
            gen.CollectIndexes();
        }

        /// <summary>
        /// get enum list (collected together with visibility rules)
        /// </summary>
        /// <returns></returns>
        public List<TEnum> GetEnumList()
        {
            if (gen.AllEnums == null) CollectIndexes();
            return gen.AllEnums;
        }

        /// <summary>
        /// get all text strings for the language index
        /// </summary>
        /// <param name="lang"></param>
        /// <returns></returns>
        public List<string> GetText4Language(int lang)
        {
            // Throws if texts were never collected or lang is out of range. A language that is not
            // Checked returns an empty list.
            if (gen.AllTextString[lang] != null) return gen.AllTextString[lang];
            return new List<string>();
        }

        /// <summary>
        /// get text index of an object (menu, parameter, enum item or alarm). -1 if texts are not collected
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public int GetTextID(object x)
        {
            // The index is the position in AllTextItem. For a given object it is the same in every
            // checked language, because each language appends items in the same order.
            if (gen.AllTextString != null && gen.AllTextString[0] != null)
            {
                // IndexOf finds the first entry. With several checked languages, AllTextItem holds
                // the items once per language, so the first language's position is returned.
                int index = gen.AllTextItem.IndexOf(x);
                return index;
            }
            return -1;
        }

        public int GetArraySize(Parameter p)
        {
            return gen.GetVariableArraySize(p);
        }

        public int GetBasicDataSize(Parameter p)
        {
            return TypeEnum.GetTypeByteSize(p.VarType);
        }

        private class MyGen : CommonTemplateGenerator
        {

            public List<object> AllTextItem = new List<object>();
            public List<TUIMenuItem> AllMenus;
            public List<TEnum> AllEnums;
            public List<Alarm> AllAlarms;
            private Dictionary<Parameter, int> EnumParamMatch;
            public List<String>[] AllTextString; // string array for each language
            public List<TVisibilityRule> VisibilityRules;

            /// <summary>
            /// Variables are collected before virtual I/O, but the *_FUNCTION_NUMBER limits are
            /// resolved later, in GetVariables, from the active virtual lists.
            /// </summary>
            public override void Init(MCXShapeData mcxdata)
            {
                base.Init(mcxdata);
                CollectAllVar(true);
                CollectAllVirtualIO();
            }

            //custom function to extract only variable
            public List<Parameter> GetVariables()
            {
                List<Parameter> RetLst = new List<Parameter>();
                if (ParamList == null) return RetLst;
                foreach (Parameter px in ParamList)
                {
                    int iSize = GetVariableArraySize(px);
                    int BitW = GetBasicDataSize(px);
                    int Index = px.ModbusIndex;
                    // A size of -1 marks a plain, non-array variable; it is added unchanged.
                    if (iSize == -1)
                    {
                        RetLst.Add(px);
                        continue;
                    }
                    if (BitW == 1)
                    {
                        // One-byte signed and unsigned types are marked -8, so they skip the extra
                        // register steps taken by wider types.
                        if (px.VarType == "S1" || px.VarType == "U1") BitW = -8;
                    }
                    for (int i = 0; i < iSize; i++)
                    {
                        // Each array element is a clone, so editing its index, description or
                        // limits leaves the source variable unchanged.
                        Parameter p = (Parameter)px.Clone();//Get new instance of variable
                        p.ModbusIndex = Index;
                        // '#' in the description becomes the one-based element number: "Temp #"
                        // gives "Temp 1", "Temp 2", and so on.
                        p.Description = px.Description.Replace("#", (i + 1).ToString());
                        p.ArraySize = null;
                        //substitute Max ad Min value
                        if (p.Max == "DI_FUNCTION_NUMBER")
                            p.Max = ActiveVirtualDIList.Count.ToString();
                        else if (p.Max == "DO_FUNCTION_NUMBER")
                            p.Max = ActiveVirtualDOList.Count.ToString();
                        else if (p.Max == "AI_FUNCTION_NUMBER")
                            p.Max = ActiveVirtualAIList.Count.ToString();
                        else if (p.Max == "AO_FUNCTION_NUMBER")
                            p.Max = ActiveVirtualAOList.Count.ToString();
                        //Calculate new index
                        if (BitW > 0)// Bit don't use index
                            Index++;
                        // Register step per element: none for bits; one when BitW is 1 or 2; two
                        // when BitW is above 2. For example, with BitW = 4 an array starting at
                        // 100 uses 100, 102, 104.
                        if (BitW > 2)// byte occupy 1 word
                            Index++;
                        RetLst.Add(p);
                    }
                }
                return RetLst;
            }
            //apply filter to param list
            public void SetParamList(List<Parameter> p)
            {
                ParamList = p;
            }
            public List<IOFunction> GetIOFunctionList(IOCategoryEnum IOCategory)
            {
                int Base = 0;
                List<IOFunction> fncs = null;
                List<IOFunction> res = new List<IOFunction>();

                if (mcxData == null) return res;
                switch (IOCategory)
                {
                    case IOCategoryEnum.AI:
                        Base = mcxData.BaseVirtualAIIndex;
                        fncs = ActiveVirtualAIList;
                        break;
                    case IOCategoryEnum.AO:
                        Base = mcxData.BaseVirtualAOIndex;
                        fncs = ActiveVirtualAOList;
                        break;
                    case IOCategoryEnum.DI:
                        Base = mcxData.BaseVirtualDIIndex;
                        fncs = ActiveVirtualDIList;
                        break;
                    case IOCategoryEnum.DO:
                        Base = mcxData.BaseVirtualDOIndex;
                        fncs = ActiveVirtualDOList;
                        break;
                    default:
                        break;
                }
                // An unknown category returns null, whereas missing mcxData returns an empty list.
                if (fncs == null) return null;
                for (int i = 0; i < fncs.Count; i++)
                {
                    IOFunction fun = fncs[i];
                    // Sets one-based addresses on the shared list objects themselves. For example,
                    // with Base 200 the functions get 201, 202, and so on.
                    fun.ModbusIndex = Base + i + 1;
                    res.Add(fun);


                }
                // The returned list is the active list itself, not the copy built in res, so
                // callers that change it change the generator's state.
                return fncs;
            }
            /// <summary>
            /// remove form list all menus that don't have visibility true
            /// </summary>
            /// <param name="menu"></param>
            public void RemoveInactiveMenu(TUIMenuItem menu)
            {
                if (menu.SubItems == null) return;
                // Runs backwards so that RemoveAt does not shift items that are still to be
                // visited.
                for (int iSub = menu.SubItems.Count - 1; iSub >= 0; iSub--)
                {
                    if (menu.SubItems[iSub].IsMenu)
                    {
                        if (!isMenuActive(menu.SubItems[iSub].Menu))
                            menu.SubItems.RemoveAt(iSub);
                        else RemoveInactiveMenu(menu.SubItems[iSub]);
                    }
                    else if (menu.SubItems[iSub].IsParam)
                    {
                        // Parameters are dropped when excluded by dependence or disabled; submenus
                        // still active are pruned recursively.
                        if (!UsefulFunctions.IsValidForDependence(mcxData, menu.SubItems[iSub].Param.Dependence) || !menu.SubItems[iSub].Param.Enabled)
                            menu.SubItems.RemoveAt(iSub);
                    }
                }

                return;
            }

            protected override void CollectAllTextValues()
            {
                EnumParamMatch = new Dictionary<Parameter, int>();
                AllEnums = new List<TEnum>();
                int Index = 0;
                TextValueList = new List<ParamTextValue>();
                foreach (Parameter p in ParamList)
                {
                    // Index 0 means no enum yet. Enum indexes are one-based positions in
                    // TextValueList.
                    Index = 0;
                    if (!String.IsNullOrEmpty(p.TextValues))
                    {
                        string Pattern = p.TextValues; // for unique identification
                        // Variables with identical TextValues strings share one enum, so enum
                        // identity is by exact text.
                        for (int iM = 0; iM < TextValueList.Count; iM++)
                        {
                            if (Pattern == TextValueList[iM].TextValue)
                            {
                                Index = iM + 1;
                                break;
                            }
                        }
                        if (Index == 0)
                        {
                            ParamTextValue _pv = new ParamTextValue();
                            _pv.TextValue = p.TextValues;
                            _pv.StartIndex = 0;
                            _pv.EndIndex = 0;
                            TextValueList.Add(_pv);
                            Index = TextValueList.Count;
                            //new part for enum array
                            TEnum tenum = new TEnum();
                            tenum.Name = "enum_" + Index;
                            tenum.Index = Index;
                            tenum.EnumItems = new List<TEnumItem>();
                            List<ParamTextValue> ivallist = Conversion.SplitEnumList(p.TextValues);
                            List<List<ParamTextValue>> ivallistL = new List<List<ParamTextValue>>();
                            // Translations are matched to enum items by position; a language with
                            // fewer items gets empty descriptions.
                            foreach (LanguageDescription ldesc in p.LanguageTextValueList)
                            {
                                ivallistL.Add(Conversion.SplitEnumList(ldesc.Description));
                            }
                            for (int i = 0; i < ivallist.Count; i++)
                            {
                                ParamTextValue item = ivallist[i];
                                TEnumItem en = new TEnumItem();
                                en.Description = item.TextValue;
                                en.Value = item.StartIndex;
                                en.LanguageDescriptionList = new List<LanguageDescription>();
                                //add language description
                                for (int iLan = 0; iLan < mcxData.LanguageList.Count; iLan++)
                                {
                                    en.LanguageDescriptionList.Add(new LanguageDescription());
                                    en.LanguageDescriptionList[iLan].LanguageID = mcxData.LanguageList[iLan].Code;
                                    if (iLan < ivallistL.Count && i < ivallistL[iLan].Count)
                                        en.LanguageDescriptionList[iLan].Description = ivallistL[iLan][i].TextValue;
                                    else
                                        en.LanguageDescriptionList[iLan].Description = "";
                                }
                                tenum.EnumItems.Add(en);
                            }
                            AllEnums.Add(tenum);
                        }
                        // Throws if the same Parameter instance appears twice in ParamList.
                        EnumParamMatch.Add(p, Index);
                    }
                }
            }


            protected override void CollectAllVisibilityRules()
            {
                // Menus first, then variables, then enum items. RuleList order sets the rule
                // indexes built in CollectIndexes.
                RuleList.Clear();
                if (AllMenus != null)
                {
                    foreach (TUIMenuItem x in AllMenus)
                    {
                        GetVisibilityIndex(x.Menu.Visibility, x.VariableName);
                    }
                }

                foreach (Parameter x in ParamList)
                {
                    GetVisibilityIndex(x.Visibility, x.VariableName);
                }

                foreach (TEnum te in AllEnums)
                {
                    foreach (TEnumItem en in te.EnumItems)
                    {
                        GetVisibilityIndex(en.VisibilityRule, te.Name);
                    }
                }
            }

            public List<MeasurementUnit> GetMUnitList()
            {
                // Units are collected on first use only.
                if (MUnits.Count == 0) CollectAllUnits();
                if (MUnits.Count == 0) MUnits.Add(new MeasurementUnit(0, "", "UNITS_BLANK"));
                return MUnits;
            }
            public void CollectIndexes()
            {
                CollectAllTextValues();
                CollectAllVisibilityRules();
                CollectAllVIOVisibilityRules();
                VisibilityRules = new List<TVisibilityRule>();

                TVisibilityRule x = new TVisibilityRule();
                x.VRIndex = 0;
                x.VRName = "VR_0";
                x.VRExpression = "";
                VisibilityRules.Add(x);
                // Collected rules start at index 1, after the empty rule 0.
                int i = 1;
                foreach (string c in RuleList)
                {
                    x = new TVisibilityRule();
                    x.VRIndex = i++;
                    x.VRName = "VR_" + x.VRIndex;
                    x.VRExpression = c;
                    VisibilityRules.Add(x);
                }
                // Texts are collected last, because they need the enums built above.
                CollectAllText();
            }
            private void CollectAllText()
            {
                AllTextItem = new List<object>();
                //create new list that can receive each language
                AllTextString = new List<String>[mcxData.LanguageList.Count];
                for (int iL = 0; iL < mcxData.LanguageList.Count; iL++)
                {
                    if (mcxData.LanguageList[iL].Checked)
                    {
                        // Within a language, items are appended in the order menus, variables,
                        // enum items, alarms. This order is what GetTextID depends on.
                        if (AllTextString[iL] == null) AllTextString[iL] = new List<string>();
                        // Menus and alarms are left out until GetMenuHierarchy and GetAlarms have
                        // collected them.
                        if (AllMenus != null)
                            foreach (TUIMenuItem x in AllMenus)
                            {
                                AllTextItem.Add(x);
                                AllTextString[iL].Add(x.Menu.LanguageDescriptionList[iL].Description);
                            }
                        foreach (Parameter x in ParamList)
                        {
                            AllTextItem.Add(x);
                            // A variable with fewer translations than languages falls back to its
                            // base description.
                            if (iL >= x.LanguageDescriptionList.Count)
                                AllTextString[iL].Add(x.Description);
                            else
                                AllTextString[iL].Add(x.LanguageDescriptionList[iL].Description);
                        }

                        foreach (TEnum te in AllEnums)
                        {
                            foreach (TEnumItem en in te.EnumItems)
                            {
                                AllTextItem.Add(en);
                                AllTextString[iL].Add(en.LanguageDescriptionList[iL].Description);
                            }
                        }

                        if (AllAlarms != null)
                            foreach (Alarm x in AllAlarms)
                            {
                                AllTextItem.Add(x);
                                AllTextString[iL].Add(x.LanguageDescriptionList[iL].Description);
                            }

                        //empty sub items become string from primary language
                        for (int i = 0; i < AllTextString[iL].Count; i++)
                        {
                            if (String.IsNullOrEmpty(AllTextString[iL][i]) && AllTextString[0] != null) AllTextString[iL][i] = AllTextString[0][i];
                        }
                    }
                }
            }

            internal void AddAllSubMenu(TUIMenuItem menu)
            {
                AllMenus.Add(menu);
                if (menu.SubItems != null)
                {
                    foreach (TUIMenuItem x in menu.SubItems)
                    {
                        // Depth-first pre-order: each menu is added before its submenus. Parameter
                        // items are skipped.
                        if (x.IsMenu) AddAllSubMenu(x);
                    }
                }
            }

            public int GetVariableEnumIndex(Parameter p)
            {
                int res;
                // Returns -1 for variables without text values. It throws if CollectIndexes has
                // never run, because EnumParamMatch is still null.
                if (!EnumParamMatch.TryGetValue(p, out res)) return -1;
                return res;
            }

            public int GetVariableArraySize(Parameter p)
            {
                return GetArraySize(p);
            }
        }
    }
}
