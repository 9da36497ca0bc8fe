/*
 * Builds the device description model in the cdf field from a ShapeInterface_v2, then saves it
 * with per-language phrase tables, a visibility-rule script, a quick-settings script and product
 * images. Generate first runs collectors that fill index lists (parameters, menus, alarms, enums,
 * units, texts) without writing any output. It then runs generators that emit records whose
 * cross-references are positions in those lists. Lookups through GetItemIdx can still append
 * entries, so enum, unit, rule and language output comes after the records that register them.
 * OtherItems is one name-to-index map shared by IO types, pins, menus and virtual IO, and
 * SaveOutputFiles reads what Generate built.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;

using System.Xml.XPath;  
using System.Globalization;  


namespace MCXShape
{
    public class GenerateCDF
    {
        public List<String> VisibilityRules = new List<String>();
        /// <summary>
        /// Filled by GenerateVR with the visibility-rule script that SaveOutputFiles writes to
        /// visib.js; it is empty until then.
        /// </summary>
        public String CustomVRFunctions = "";
        /// <summary>
        /// Filled by GenerateQuickSettings; it stays empty when there are no quick settings, and
        /// SaveOutputFiles then writes no quicksettings.js.
        /// </summary>
        public String QuickSettings = "";
        /// <summary>
        /// Created fresh in each Generate run; every Generate* method writes into it.
        /// </summary>
        public TCDF cdf;

        /// <summary>
        /// Enabled, active menus reached from the root and quick-setup menus; GenerateMenus emits a
        /// group only for menus in this list.
        /// </summary>
        protected List<TUIMenuItem> AllMenus = new List<TUIMenuItem>();
        /// <summary>
        /// Final parameter order: a parameter's position here is its Idx in the output and the
        /// number used by GetVar and SetVar in the generated scripts.
        /// </summary>
        protected List<TUIMenuItem> AllParameters = new List<TUIMenuItem>();
        /// <summary>
        /// Enum tables in registration order; a position here equals the emitted enumeration Idx
        /// and the EnumIdx stored on parameters.
        /// </summary>
        protected List<TUIMenuItemEnum> AllEnums = new List<TUIMenuItemEnum>();
        /// <summary>
        /// Items that own a translatable text; position p maps to phrase slot p+1 in each language
        /// table, because slot 0 is an empty phrase.
        /// </summary>
        protected List<TUIMenuItem> AllTextIdx = new List<TUIMenuItem>();

        /// <summary>
        /// Distinct visibility expressions; a position here is both the VisibilityIdx and the
        /// RuleId tested in the generated script. Entry 0 is "1", registered at the start of
        /// Generate.
        /// </summary>
        protected List<String> AllVisibilityRules = new List<String>();
        protected List<TUIMenuItemAlarm> AllAlarms = new List<TUIMenuItemAlarm>();
        protected List<TUIMenuItemIO> AllVirtualIO = new List<TUIMenuItemIO>();
        /// <summary>
        /// Engineering units: the fixed entries from CollectAllUnits come first, with dimensionless
        /// at 0, and GetEngUnitIdx appends others on demand.
        /// </summary>
        protected List<TUIMenuItemUnit> AllEngUnits = new List<TUIMenuItemUnit>();

        protected List<TUIMenuItemString> AllStrings = new List<TUIMenuItemString>();
        /// <summary>
        /// Items with English help text; they follow the same slot rule as AllTextIdx, but for the
        /// help tables.
        /// </summary>
        protected List<TUIMenuItem> AllHelpTextIdx = new List<TUIMenuItem>();

        /// <summary>
        /// Keyed by the enum's item text, so parameters with identical enum text share one table.
        /// </summary>
        private Dictionary<String, TUIMenuItemEnum> AllEnumsByItems = new Dictionary<String, TUIMenuItemEnum>();


        /// <summary>
        /// Checked languages except EDF, in source order; index i here matches AllTextString[i] and
        /// AllHelpTextString[i].
        /// </summary>
        public List<LanguageElement> LanguageList;
        /// <summary>
        /// Per-language phrase tables built by GenerateAllLanguages: slot 0 is "", followed by one
        /// phrase per AllTextIdx entry.
        /// </summary>
        public List<String>[] AllTextString;
        public List<String>[] AllHelpTextString;

        /// <summary>
        /// Copied from the gateway settings; when true, every text gets a slot even if no language
        /// differs from the default description.
        /// </summary>
        public bool ForceTraslationInCDF;

        #region Infos for Main Generate method

        /// <summary>
        /// Source interface for the current Generate run; every collector and generator reads from
        /// it.
        /// </summary>
        protected ShapeInterface_v2 mcxs;
        protected TUIMenuItem RootMenu;
        /// <summary>
        /// May be null; CollectAllMenus and GenerateMenus then skip it, and the quick-setup index
        /// stays -1.
        /// </summary>
        protected TUIMenuItem QSMenu;

        /// <summary>
        /// The steps must stay in this order: languages before anything that calls GetTextIdx,
        /// since GetTextIdx loops over LanguageList; IO types and pins before units and virtual IO;
        /// parameters before the enum, unit and text passes that walk AllParameters; and menu
        /// collection before GenerateMenus.
        /// </summary>
        public void Generate(ShapeInterface_v2 mcxs)
        {
            this.mcxs = mcxs;

            ForceTraslationInCDF = mcxs.mcxData.GatewayData.ForceTraslationInCDF;

            // Falls back to the interface's root menu when no item is named CDFMenuName.
            RootMenu = mcxs.GetItemByName(mcxs.mcxData.CDFMenuName);
            if (RootMenu == null)
                RootMenu = mcxs.RootMenu;

            QSMenu = mcxs.GetItemByName(mcxs.mcxData.GatewayData.QSMenu);

            // Registering "1" first gives it rule index 0, which GetVRIdx returns for any empty
            // rule and which the generated script tests first.
            GetVRIdx("1");

            // First collecting everything that we need to refer to, but without writing into the final data
            CollectAllLanguages();
            CollectAllIOTypes();
            // Pin keys go into OtherItems with 1-based numbers; the second pass also copies
            // decimals and analog limits onto the IO function items before parameters are read.
            CollectAllIOPins();
            // Parameters must be fixed before CollectAllUnits and CollectAllEnums, which walk
            // AllParameters in this order.
            CollectAllParams();
            CollectAllMenus(RootMenu);
            CollectAllMenus(QSMenu);
            CollectAllAlarms();
            CollectAllUnits();
            CollectAllEnums();
            // Hands out text slots in a fixed order (menus, parameters, enum entries, alarms,
            // strings, virtual IO), so phrase numbering follows that order; later GetTextIdx calls
            // only append.
            AssignAllTextIndex();


            // Then writing everything in the correct order in the final data
            cdf = new TCDF();
            cdf.Header.Description = mcxs.Description;
            cdf.Header.Name = mcxs.AppName;
            cdf.Header.SWID = mcxs.AppID;
            cdf.Header.SWVersion = mcxs.SWVersion;

            // A reference variable that is not in AllParameters gives -1.
            if (mcxs.MainSwitchVariable != null)
                cdf.Header.MainSwitchVarIdx = GetVarIdx(mcxs.MainSwitchVariable);

            if (mcxs.ConfigLockVariable != null)
                cdf.Header.ConfigLockVarIdx = GetVarIdx(mcxs.ConfigLockVariable);

            if (mcxs.RestoreModeVariable != null)
                cdf.Header.RestoreModeVarIdx = GetVarIdx(mcxs.RestoreModeVariable);


            GenerateCodeNumbers();

            cdf.Groups = new List<TCDF.TGroup>();
            // Groups are emitted depth-first and a group index is its position in cdf.Groups. The
            // root group is never pruned, because it is the only group when all its children fail,
            // so a collected root is group 0.
            cdf.Header.RootMenuIdx = GenerateMenus(RootMenu);
            // Generated after the root tree, so its group indices follow the root's; -1 when
            // QSMenu is null or was not collected.
            cdf.Header.QuickSetupMenuIdx = GenerateMenus(QSMenu);

            // Alarm storage code: 2 or 3 for the packed layout, chosen by the 16-bit register
            // setting, otherwise 1; GenerateAlarms picks the matching address fields.
            if (mcxs.mcxData.ExportAlarmsAsPackedArray)
                cdf.AppConfig.AlarmStorageMode = mcxs.mcxData.Use16bitAlarmRegisters ? 3 : 2;
            else
                cdf.AppConfig.AlarmStorageMode = 1;

            // The record generators come before the enum, unit, rule and language output, because
            // GenerateParams and GeneratePIO may still append enums, units and rules.
            GenerateParams();
            GenerateAlarms();
            GenerateVIO();
            // GeneratePIO emits the IO type table from SupportedIO, whose positions are the type
            // indices GenerateVIO has already stored.
            GeneratePIO();
            GenerateEnums();
            GenerateEngUnits();
            GenerateVR();
            // Runs after every generator that calls GetTextIdx or GetHelpTextIdx, so the phrase
            // tables cover all slots handed out.
            GenerateAllLanguages();
            GenerateQuickSettings();
            // Views come last: menu references resolve through OtherItems, which GenerateMenus and
            // GenerateVIO fill.
            GenerateFeatures();
            
         }

        /// <summary>
        /// Writes device.jso, lang-&lt;code&gt;.jso for each language, help-&lt;code&gt;.jso when
        /// there is help text, visib.js, quicksettings.js when present, and product images into
        /// cOutputPath; it needs a prior Generate.
        /// </summary>
        public void SaveOutputFiles(String cOutputPath)
        {
            // An empty logging list is set to null before the model is serialised.
            if (cdf.LoggingPoints.Count == 0)
                cdf.LoggingPoints = null;


            LandeTec.JsonSerializer jsonSerializer = new LandeTec.JsonSerializer();
   
            jsonSerializer.SaveParams(Path.Combine(cOutputPath, "device.jso"), cdf);

            for (int i = 0; i < LanguageList.Count; i++)
            {
                String cLangCode = LanguageList[i].ISOLanguageCode;
                // Same fallback as GenerateAllLanguages, so file names use the code under which
                // the phrases were gathered.
                if (String.IsNullOrEmpty(cLangCode))
                    cLangCode = LanguageList[i].Code;

                TCDF.TLanguageFile lingua = new TCDF.TLanguageFile();
                lingua.Language = cLangCode;
                lingua.LangNameEng = LanguageList[i].Name;
                lingua.Phrases = AllTextString[i];
                LandeTec.JsonSerializer.SaveJsonParams(Path.Combine(cOutputPath, "lang-" + cLangCode + ".jso"), lingua);

                // A count of 1 means the table holds only the placeholder slot 0, i.e. no item has
                // help text, so no help file is written.
                if (AllHelpTextString[i].Count > 1)
                {
                    // The same language object is reused; only its phrase list is swapped.
                    lingua.Phrases = AllHelpTextString[i];
                    LandeTec.JsonSerializer.SaveJsonParams(Path.Combine(cOutputPath, "help-" + cLangCode + ".jso"), lingua);
                }
            }

            File.WriteAllText(Path.Combine(cOutputPath, "visib.js"), CustomVRFunctions);
            if (!String.IsNullOrEmpty(QuickSettings))
                File.WriteAllText(Path.Combine(cOutputPath, "quicksettings.js"), QuickSettings);
            
            if (mcxs.mcxData.ProductCodes != null)
            {
                foreach (TProductCodeInfo pc in mcxs.mcxData.ProductCodes)
                {
                    // Missing image files are skipped, and existing copies in the output folder
                    // are overwritten; GenerateCodeNumbers records only the file name, which
                    // matches the copied name.
                    if (File.Exists(pc.ProductImage))
                        File.Copy(pc.ProductImage, Path.Combine(cOutputPath, Path.GetFileName(pc.ProductImage)), true);
                }
            }
        }

        
        #endregion

        #region Infos for Collecting all elements for GenerateCDF


        /// <summary>
        /// Depth-first, parent before children; a disabled or inactive menu prunes its whole
        /// subtree, and non-menu sub-items are ignored here.
        /// </summary>
        protected void CollectAllMenus(TUIMenuItem mnu)
        {
            //If the menu is not enabled or not active, avoid insert it and 
            // all the submenu in the list
            if (mnu == null || !mnu.IsEnabled || !mcxs.IsActive(mnu))
                return;

            AllMenus.Add(mnu);

            if (mnu.SubItems != null)
            {
                foreach (TUIMenuItem p in mnu.SubItems)
                {
                    if (p.IsMenu)
                        CollectAllMenus(p);
                }
            }
        }

        /// <summary>
        /// Key-to-index map shared by four kinds of entry: IO type names (position in SupportedIO),
        /// pin keys (1-based pin number), menu names (group index) and virtual IO names (VirtualIO
        /// index). Dictionary.Add throws on a repeated key, so a key registered twice, by one kind
        /// or by two, stops generation.
        /// </summary>
        private Dictionary<Object, int> OtherItems = new Dictionary<Object, int>();

        /// <summary>
        /// Container whose SubItems list the supported IO types in source order; that order defines
        /// the IO type indices.
        /// </summary>
        TUIMenuItemEnum SupportedIO = new TUIMenuItemEnum("");

        protected void CollectAllIOTypes()
        {
            foreach (TUIMenuItemIOType tt in mcxs.SupportedIOTypes.SubItems)
            {
                SupportedIO.AddSubItem(tt);
                // The index is the type's position right after adding it, so the first type gets
                // 0.
                OtherItems.Add(tt.VariableName, SupportedIO.SubItems.Count - 1);
            }
        }

        protected void CollectAllIOPins()
        {
            // Pin numbers start at 1, so a PreferredPinIdx of 0 in GenerateVIO means no pin
            // matched.
            int nIdx = 1;

            List<ShapeInterface_v2.TIOConfig> allIO = mcxs.IOConfiguration;

            foreach(ShapeInterface_v2.TIOConfig tIO in allIO)
            {
                // The key is the category text plus the pin, prefixed with the module index and a
                // dot when ModuleIdx > 0. For example, module 2, category text AI and pin 3 give
                // "2.AI3", while module 0 gives "AI3".
                OtherItems.Add(tIO.ModuleIdx > 0 ? ( tIO.ModuleIdx.ToString() + "." ) + tIO.IOCategory.ToString()+tIO.Pin : tIO.IOCategory.ToString()+tIO.Pin, 
                               nIdx);
                nIdx++;
            }


            // Only for application types ordered below AppType_Lon: pushes each pin's settings
            // onto the IO function item named by its DynamicFunction.
            if (mcxs.ApplicationType < eApplicationType.AppType_Lon) // Only 8R6UI / 16UI are currently supported !!
            {
                foreach (ShapeInterface_v2.TIOConfig tIO in allIO)
                {
                    TUIMenuItem it = mcxs.GetItemByName(tIO.DynamicFunction);
                    if (it is TUIMenuItemIO)
                    {
                        it.Decimals = tIO.Decimals;
                        double d;
                        // Limits are parsed with the invariant culture, so "1.5" is accepted,
                        // while "1,5" fails and leaves Min unchanged.
                        if (tIO.ai != null && double.TryParse(tIO.ai.MinValue, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        {
                            it.Min = d;
                        }
                        if (tIO.ai != null && double.TryParse(tIO.ai.MaxValue, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                        {
                            it.Max = d;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the final parameter order in four passes: filter to active items, keep only items
        /// with a Modbus address above 0, drop later items that repeat a VariableName, then order
        /// by the database order and append the rest.
        /// </summary>
        protected void CollectAllParams()
        {
            AllParameters = mcxs.GetAllVars();

            /// FILTER TO ACTIVE PRODUCT BASED ON "Feature All" IN EXCEL
            AllParameters = mcxs.FilterActiveItems<TUIMenuItem>(AllParameters, true);

            List<TUIMenuItem> unordered = AllParameters;
            AllParameters = new List<TUIMenuItem>();
            foreach (TUIMenuItem v in unordered)
                if (v.ModbusAddress > 0)
                    AllParameters.Add(v);


            //************************************************
            // Skip wrong duplicated variables
            Dictionary<string, TUIMenuItem> allvariables = new Dictionary<string, TUIMenuItem>();
            foreach (TUIMenuItem v in AllParameters)
            {
                // The first occurrence wins; a later item with the same name is dropped, and
                // GetVarIdx on that item returns -1.
                if (!allvariables.ContainsKey(v.VariableName))
                    allvariables.Add(v.VariableName, v);
            }
            //************************************************
            // We want to make sure the Database is in the order as in the Excel.
            List<string> SortedDatabaseItems = mcxs.GetDatabaseItemOrder();
            AllParameters = new List<TUIMenuItem>();

            // Names in the database order that are not kept parameters are skipped.
            for (int i = 0; i < SortedDatabaseItems.Count; i++)
            {
                TUIMenuItem it;
                if (allvariables.TryGetValue(SortedDatabaseItems[i], out it))
                {
                    AllParameters.Add(it);
                }
            }
       
            //************************************************
            // Add everything else in the list.
            foreach (TUIMenuItem v in allvariables.Values)
            {
                if (!AllParameters.Contains(v))
                    AllParameters.Add(v);
            }

        }

        protected void CollectAllAlarms()
        {
            AllAlarms = mcxs.GetAllAlarms();

            /// FILTER TO ACTIVE PRODUCT BASED ON "Feature All" IN EXCEL
            AllAlarms = mcxs.FilterActiveItems<TUIMenuItemAlarm>(AllAlarms, true);
        }

        /// <summary>
        /// Seeds AllEngUnits with a fixed list so those units get stable low indices, with
        /// dimensionless at 0 as GetEngUnitIdx assumes. It then registers the units of parameters,
        /// virtual IO and IO types, in that order.
        /// </summary>
        protected void CollectAllUnits()
        {
            List<TUIMenuItemUnit> ut = mcxs.GetAllNamedUnits();

            AllEngUnits.Clear();

            AllEngUnits.Add(CreateUM("DataType_None"));
            AllEngUnits.Add(CreateUM("DataType_temperature_Celsius"));
            AllEngUnits.Add(CreateUM("DataType_tempDiff_Kelvin"));
            AllEngUnits.Add(CreateUM("DataType_temperature_Fahrenheit"));

            // Example: no item or table entry is named DataType_DateTime_ms, so CreateUM takes the
            // ID of DataType_DateTime (-10 from the table unless an item of that name exists) and
            // builds a unit "ms" with factor 1000.
            AllEngUnits.Add(CreateUM("DataType_DateTime_ms", "ms", "DataType_DateTime", 1000.0));
            AllEngUnits.Add(CreateUM("DataType_DateTime_sec", "sec", "DataType_DateTime", 1.0));
            AllEngUnits.Add(CreateUM("DataType_DateTime_min", "min", "DataType_DateTime", 1.0 / 60));
            AllEngUnits.Add(CreateUM("DataType_DateTime_hours", "h", "DataType_DateTime", 1.0 / 3600));
            
            AllEngUnits.Add(CreateUM("DataType_pressure_PsiGauge"));
            AllEngUnits.Add(CreateUM("DataType_pressure_BarGauge"));
            AllEngUnits.Add(CreateUM("DataType_relativeHumidity", "%"));
            AllEngUnits.Add(CreateUM("DataType_power_kW", "kW", "DataType_power", 1.0/1000));
            AllEngUnits.Add(CreateUM("DataType_power_HP", "HP", "DataType_power", 0.00134102));

            AllEngUnits.Add(CreateUM("DataType_frequency"));
            AllEngUnits.Add(CreateUM("DataType_current"));
            AllEngUnits.Add(CreateUM("DataType_voltage"));
            AllEngUnits.Add(CreateUM("DataType_DateTime", "s"));


            AllEngUnits.Add(CreateUM("DataType_Voltage_mV", "mV", "DataType_voltage", 1000.0));
            AllEngUnits.Add(CreateUM("DataType_current_uA", "µA", "DataType_current", 1e6));
            AllEngUnits.Add(CreateUM("DataType_resistance_OHM", "Ω", "DataType_resistance"));
            AllEngUnits.Add(CreateUM("DataType_resistance_mOHM", "mΩ", "DataType_resistance", 1000));

            // Called only for the side effect of appending units that are not yet listed.
            foreach(TUIMenuItem tx in AllParameters)
            {
                GetEngUnitIdx(tx);
            }

            foreach (TUIMenuItemIO tx in AllVirtualIO)
            {
                GetEngUnitIdx(tx);
            }

            foreach (TUIMenuItem tx in SupportedIO.SubItems)
            {
                GetEngUnitIdx(tx);
            }
        }

        /// <summary>
        /// Looks up cDataType as an item or table entry. If neither exists, it builds a unit named
        /// cDataType that borrows the ID of cBasicType, or 0 when that is unknown too. If one
        /// exists but cUnit is given and differs from its EngUnit, it builds a new unit with that
        /// text, factor and offset that keeps the found ID but has no Name.
        /// </summary>
        private TUIMenuItemUnit CreateUM(string cDataType, string cUnit="", string cBasicType="", double nFactor=1.0, double nOffset=0.0)
        {
            int nBaseVarID = 0;

            TUIMenuItem t = GetNormalizedDataType(cDataType);
            if (t == null)
            {
                TUIMenuItem t2 = GetNormalizedDataType(cBasicType);
                if (t2 != null)
                    nBaseVarID = t2.NormalizedVarID;
            }

            if (t == null)
                t = new TUIMenuItemUnit(new MeasurementUnit { NormalizedVarID = nBaseVarID, Descr = cUnit, Factor = nFactor, Offset = nOffset, Name = cDataType });
            else if (!String.IsNullOrEmpty(cUnit) && t.EngUnit != cUnit)
            {
                TUIMenuItem z = t;
                 t = new TUIMenuItemUnit(new MeasurementUnit { Descr = cUnit, Factor = nFactor, Offset = nOffset, NormalizedVarID =  z.NormalizedVarID });
            }

            // If the item found by name is not a TUIMenuItemUnit, this cast throws an
            // InvalidCastException.
            return (TUIMenuItemUnit)t;
        }

        /// <summary>
        /// Registers enums in parameter order, so their indices follow AllParameters; enums added
        /// later, such as the IO fallbacks in GenerateParams, come after them.
        /// </summary>
        protected void CollectAllEnums()
        {
            for (int i = 0; i < AllParameters.Count; i++)
            {
                GetEnumIdx(AllParameters[i]);
            }
        }

        protected void CollectAllLanguages()
        {
            LanguageList = new List<LanguageElement>();
            foreach (LanguageElement le in mcxs.LanguageList)
            {
                if (le.Checked)
                    if (le.Code != "EDF") // EDF is not a language but just a booolean-like property.
                        LanguageList.Add(le);
            }
        }


        #endregion

        #region Methods for writing the CDF

        /// <summary>
        /// Emits one enumeration per AllEnums entry, with Idx equal to its position. Each pair's
        /// Value is its sub-item's Default cast to int, and a null label becomes "". Text slots may
        /// still be appended here, which is why the languages are generated later.
        /// </summary>
        private void GenerateEnums()
        {
          
            int nEnumIdx =0;
            foreach (TUIMenuItemEnum e in AllEnums)
            {
                TCDF.TEnumeration cEnum = new TCDF.TEnumeration();
                cEnum.Idx = nEnumIdx++;

                cEnum.UniqueID = (uint) e.NormalizedVarID;

                cEnum.Values = new List<TCDF.TEnumeration.TEnumPair>();
                for (int i = 0; i < e.SubItems.Count; i++)
                {
                    TCDF.TEnumeration.TEnumPair pair = new TCDF.TEnumeration.TEnumPair();
                    pair.Value = (int) e.SubItems[i].Default;
                    pair.Label = e.SubItems[i].Label;
                    if (pair.Label == null)
                        pair.Label = "";
                    pair.Text = e.SubItems[i].Description;
                    pair.TextIdx = GetTextIdx(e.SubItems[i]);
                    
                    pair.VisibilityIdx = GetVRIdx(e.SubItems[i].VisibilityRule);

                    cEnum.Values.Add(pair);
                }

                cdf.Enumerations.Add(cEnum);
            }
        }


        /// <summary>
        /// An alarm's Idx is its position in AllAlarms, the same number GenerateMenus uses for 'A'
        /// references.
        /// </summary>
        private void GenerateAlarms()
        {
            for (int i = 0; i < AllAlarms.Count; i++)
            {
                TUIMenuItemAlarm m = AllAlarms[i];

                TCDF.TAlarm cAlarm = new TCDF.TAlarm();
                cAlarm.Idx = i;

                if (mcxs.mcxData.IncludeNameInCDF)
                    cAlarm.Name = m.VariableName;

                cAlarm.UniqueID = (uint) m.NormalizedVarID;


                cAlarm.Cid = 0;
                // The address fields follow the storage mode set in Generate: the 32-bit address
                // and bit for the packed layout, otherwise the plain Modbus address and bit.
                if (mcxs.mcxData.ExportAlarmsAsPackedArray)
                {
                    cAlarm.Vid = m.ModbusAddress32;
                    cAlarm.Bit = m.ModbusAddressBit32;
                }
                else
                {
                    cAlarm.Vid = m.ModbusAddress;
                    cAlarm.Bit = m.ModbusAddressBit;
                }

                cAlarm.Label = m.Label;

               cAlarm.Text = m.Description;
                cAlarm.TextIdx = GetTextIdx(m);
                // A non-negative value is the index of the parameter holding the priority; the
                // branches below store fixed priorities negated so they cannot collide with an
                // index.
                cAlarm.PriorityIdx = GetVarIdx(m.DynamicPriority );

                // Example: with no priority variable and Priority 3, the stored value is -3.
                if (cAlarm.PriorityIdx < 0 && m.Priority > 0)
                    cAlarm.PriorityIdx = -m.Priority;
                else if (cAlarm.PriorityIdx < 0 && mcxs.ApplicationType < eApplicationType.AppType_Lon) // Only 8R6UI / 16UI are currently supported !!
                {
                    int nDefaultPriority = (int) EventPriority.Warning;

                    if ( m.ActivateWarningRelay )
                        nDefaultPriority |= (int) EventAction.RelayWarning;
                    if ( m.ActivateAlarmRelay )
                        nDefaultPriority |= (int) EventAction.RelayAlarm;
                     if ( m.ActivateBuzzer )
                        nDefaultPriority |= (int) EventAction.Beep;                
                    
                    cAlarm.PriorityIdx = -nDefaultPriority;
                }

                cAlarm.HelpTextIdx = GetHelpTextIdx(m);

                // VarList holds ';'-separated names; empty entries and names that are not
                // parameters are dropped.
                if (!String.IsNullOrEmpty(m.Alr.VarList))
                {
                    String[] var = m.Alr.VarList.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (String v in var)
                    {
                        TCDF.TItemReference r = new TCDF.TItemReference('P', GetVarIdx(v));
                        if (r.Index >= 0)
                            cAlarm.AlarmValuesItemIdx.Add(r);
                    }
                }

                cdf.Alarms.Add(cAlarm);
            }
        }

        /// <summary>
        /// Entry 0 is a template with ParamIdx -1 that lists every supported IO type. Each IO
        /// function that is also a kept parameter adds an entry, in ascending FunctionID order. If
        /// no function qualifies, the list is emptied entirely.
        /// </summary>
        private void GenerateVIO()
        {
            List<TUIMenuItemIO> allIO = mcxs.GetAllIOFunctions();

            allIO.Sort(delegate(TUIMenuItemIO a, TUIMenuItemIO b) { return a.FunctionID.CompareTo(b.FunctionID); });

            TCDF.TVirtualIO vio = new TCDF.TVirtualIO();
            vio.ParamIdx = -1;

            vio.SupportedTypes = new List<int>();
            foreach (TUIMenuItem sp in mcxs.SupportedIOTypes.SubItems)
            {
                // IO type names resolve through OtherItems to their position in SupportedIO.
                int n = GetItemIdx(sp.VariableName);
                if (n >= 0)
                    vio.SupportedTypes.Add( n );
            }
            cdf.VirtualIO.Add(vio);

            foreach (TUIMenuItemIO p in allIO)
            {
                // IO functions that were filtered out of AllParameters get no entry.
                int n = AllParameters.IndexOf(p);
                if (n >= 0)
                {
                    vio = new TCDF.TVirtualIO();
                    vio.ParamIdx = n;
                    // Falls back to 0 when the default type name is unknown.
                    vio.DefIOTypeIdx = GetItemIdx(p.DefaultIOType );
                    if (vio.DefIOTypeIdx < 0)
                        vio.DefIOTypeIdx = 0;

                    vio.DefMin = p.DefaultMin;
                    vio.DefMax = p.DefaultMax;
                    // The key has no module prefix, so only pins with ModuleIdx 0 or less can
                    // match; the stored value is the 1-based pin number, or 0 when nothing
                    // matches.
                    vio.PreferredPinIdx = GetItemIdx(p.IOCategory.ToString() + p.PreferredPin);
                    if (vio.PreferredPinIdx < 0)
                        vio.PreferredPinIdx = 0;

                    vio.Priority = p.Priority;

                    vio.OverrideVarIdx = GetVarIdx(p.OverrideVar);
                    vio.CalibrateVarIdx = GetVarIdx(p.CalibrationVar);

                    vio.IOCategory = (int)p.IOCategory;
                    vio.FunctionID = p.FunctionID;

                    if (!String.IsNullOrEmpty(p.SupportedIOTypes))
                    {
                        vio.SupportedTypes = new List<int>();
                        // A per-function list replaces the template's list: names are split on ','
                        // or ';', and only items that are IO types and known to OtherItems are
                        // kept.
                        String[] allIOTypes = p.SupportedIOTypes.Split(new char[] { ',', ';' },StringSplitOptions.RemoveEmptyEntries);
                        foreach (String t in allIOTypes)
                        {
                            TUIMenuItem it = mcxs.GetItemByName(t);
                            if (it is TUIMenuItemIOType)
                            {
                                int n1 = GetItemIdx(it.VariableName);
                                if (n1 >= 0)
                                    vio.SupportedTypes.Add(n1);
                            }
                        }
                    }

                    cdf.VirtualIO.Add(vio);
                    vio.Idx = cdf.VirtualIO.Count - 1;

                    // From here on, GetItemIdx on the function's name yields its VirtualIO index.
                    OtherItems.Add(p.VariableName, cdf.VirtualIO.Count - 1);
                }
            }
            // A count of 1 means only the template was added.
            if (cdf.VirtualIO.Count == 1)
                cdf.VirtualIO.Clear();

        }

        /// <summary>
        /// Emits one pin record per IOConfiguration entry, in the same order CollectAllIOPins
        /// numbered them, so a record's Idx is its pin number minus 1. It then emits the IO type
        /// table in SupportedIO order.
        /// </summary>
        private void GeneratePIO()
        {
            List<ShapeInterface_v2.TIOConfig> allIO = mcxs.IOConfiguration;
            foreach (ShapeInterface_v2.TIOConfig p in allIO)
            {
                TCDF.TIOConfig pio = new TCDF.TIOConfig();
                pio.PinName = p.PinDescr;

                pio.IOTypeVarIdx = GetVarIdx(p.DynamicIOTypeConfig);
                pio.DynMinVarIdx = GetVarIdx(p.MinValueVar);
                pio.DynMaxVarIdx = GetVarIdx(p.MaxValueVar);
                pio.OverrideVarIdx = GetVarIdx(p.OverrideVar);
                pio.CalibrateVarIdx = GetVarIdx(p.CalibrationVar);
                pio.StatusVarIdx = GetVarIdx(p.StatusVar);
                pio.SupportedINVarIdx = GetVarIdx(p.SupportedINVar);
                pio.SupportedOUTVarIdx = GetVarIdx(p.SupportedOUTVar);

                pio.IOCategory = (int) p.IOCategory;

                TUIMenuItem s = mcxs.GetItemByName(p.DynamicFunction);
                // When DynamicFunction names a fixed IO function item, that item's parameter index
                // is stored as a static function; otherwise DynamicFunction is looked up as the
                // variable that selects the function.
                if (s is TUIMenuItemIO)
                {
                    pio.StaticIOFunctionVarIdx = GetVarIdx(s.VariableName);
                    pio.IOFunctionVarIdx = -1; // no dynamic IOFunction (just a static one)!                  
                }
                else
                {
                    pio.StaticIOFunctionVarIdx = -1;
                    pio.IOFunctionVarIdx = GetVarIdx(p.DynamicFunction);                    
                }
                
                cdf.IOConfig.Add(pio);
                pio.Idx = cdf.IOConfig.Count - 1;
            }

            foreach (TUIMenuItem s in SupportedIO.SubItems)
            {
                TUIMenuItemIOType tt = (TUIMenuItemIOType) s;

                TCDF.TIOType t = new TCDF.TIOType();
                t.Value = tt.Value;
                t.Label = tt.Label;
                t.Text = tt.Description;
                t.BiosTypeID = (int) tt.BiosType;              
                // May append a unit; GenerateEngUnits runs after this.
                t.EngUnitIdx = GetEngUnitIdx(s);
            
                cdf.IOTypes.Values.Add(t);  
            }
        }

        private void GenerateEngUnits()
        {
            List<TUIMenuItem> KelvinTypes = new List<TUIMenuItem>();

            KelvinTypes.Add(GetNormalizedDataType("DataType_temperature_Kelvin"));
            KelvinTypes.Add(GetNormalizedDataType("DataType_tempDiff_Kelvin"));
            KelvinTypes.Add(GetNormalizedDataType("DataType_pressure_Pascal"));
            KelvinTypes.Add(GetNormalizedDataType("DataType_pressDiff_Pascal"));

            
            // One unit record per AllEngUnits entry; Idx is the position that GetEngUnitIdx
            // returned for the items using that unit.
            for (int i = 0; i < AllEngUnits.Count; i++)
            {
                TCDF.TEngUnitTypes g = new TCDF.TEngUnitTypes();
                g.Idx = i;
                g.Text = AllEngUnits[i].EngUnit;
                g.UniqueID = AllEngUnits[i].NormalizedVarID;
                g.TextIdx = GetTextIdx(AllEngUnits[i]);
                g.Factor = AllEngUnits[i].Factor;
                g.Offset = AllEngUnits[i].Offset;



                cdf.EngUnitTypes.Add(g);

            }
            
        }

        /// <summary>
        /// Rebuilds the header's product code list. Entries with an empty code are skipped, the
        /// text falls back to the application description, and TextIdx is -1, the value GetTextIdx
        /// uses for inline text.
        /// </summary>
        private void GenerateCodeNumbers()
        {
            cdf.Header.CodeNumbers.Clear();
            if ((mcxs.mcxData.ProductCodes == null) || (mcxs.mcxData.ProductCodes.Count == 0))
                return;

            foreach (TProductCodeInfo pc in mcxs.mcxData.ProductCodes)
            {
                if (!String.IsNullOrEmpty(pc.ProductCode))
                {
                    TCDF.TCodeNumber cn = new TCDF.TCodeNumber();
                    cn.CodeNumber = pc.ProductCode;
                    if (String.IsNullOrEmpty(pc.ProductDescription))
                        cn.Text = mcxs.Description;
                    else
                        cn.Text = pc.ProductDescription;
                    cn.TextIdx = -1;
                    // Only the file name is kept; SaveOutputFiles copies the file under that name.
                    if ((!String.IsNullOrEmpty(pc.ProductImage)) && File.Exists(pc.ProductImage))
                        cn.Picture = Path.GetFileName(pc.ProductImage);
                    cdf.Header.CodeNumbers.Add(cn);
                }
            }
        }

        /// <summary>
        /// Emits one record per AllParameters entry, with Idx equal to its position, resolving
        /// storage type, access, scale, limits, address, texts, unit, enum and categories. It also
        /// adds a logging point for items with automatic history.
        /// </summary>
        protected void GenerateParams()
        {
            for (int i = 0; i < AllParameters.Count; i++)
            {
                TUIMenuItem z = AllParameters[i];

                TCDF.TParam param = new TCDF.TParam();
                param.Idx = i;

                if (mcxs.mcxData.IncludeNameInCDF)
                    param.Name = z.VariableName;
                param.StorageType = GetVariableCDFStorageType(z);

                // A string with Max above 64 maps to "String", which the table does not list, so
                // it gets 0 here and is stored as String64 (ID 11).
                if (param.StorageType == 0 && z.VarType == "STR")
                    param.StorageType = GetNormalizedDataTypeIDFromUM_InInternalList("String64");
                // 13 is bool in the NormalizedUM table; IO items use uint16 (ID 2) instead.
                if (param.StorageType == 13 &&  z is TUIMenuItemIO)
                    param.StorageType = 2;
                
                // From AppType_Lon on, access levels come from the item; below it, they are
                // derived from the parameter's level code, and RW 1 disables writing.
                if (mcxs.ApplicationType >= eApplicationType.AppType_Lon)
                {
                    param.AccLevelR = z.AccLevelR;
                    param.AccLevelW = z.AccLevelW;
                }
                else
                {
                    LevelEnum.GetReadAndWriteLevelFromCode(mcxs.mcxData.ApplicationTypeE, z.Param.Level, out param.AccLevelR, out param.AccLevelW);
                    if (z.Param.RW == 1)
                        param.AccLevelW = (int)EditLevel.Disabled;
                }

                param.Decimals = z.Decimals;
                // Integer types carry their decimals as a power-of-ten scale, so Decimals 2 gives
                // Scale10E -2; float types get 0.
                if (z.VarType != "F32" && z.VarType != "F64")
                    param.Scale10E = -z.Decimals;
                else
                    param.Scale10E = 0;

                mcxs.GetVariableAbsoluteMinMax(z, out param.Min, out param.Max);

                TUIMenuItem cmin, cmax;
                mcxs.GetVariableDynamicMinMax(z, out cmin, out cmax);

                // Dynamic limits are set only when limit variables exist; a limit variable that is
                // not in AllParameters gives -1.
                if (cmin != null)
                    param.DynMinIdx = GetVarIdx(cmin);
                if (cmax != null)
                    param.DynMaxIdx = GetVarIdx(cmax);


                if (z.VarType == "STR")
                {
                    param.DefaultS = z.DefaultStr;
                    param.Default = 0;
                }
                else
                    param.Default = z.Default;


                // Items with a nonzero parameter Cid keep their Cid/Vid pair, and no Bit is
                // written; all others use Cid 0 with the Modbus address and bit.
                if (z.IsParam && z.Param.Cid != 0)
                {
                    param.Cid = (int)z.Param.Cid;
                    param.Vid = (int)z.Param.Vid;
                }
                else
                {
                    param.Cid = 0;
                    param.Vid = (int)z.ModbusAddress;
                    param.Bit = z.ModbusAddressBit;
                }
                param.UniqueID = (uint) z.NormalizedVarID;

                String cLbl = z.Label;

                // When a label menu is configured and found, a label is kept only if IsParamInMenu
                // finds the parameter anywhere beneath that menu by VariableName; otherwise the
                // label is empty.
                if (!String.IsNullOrEmpty(mcxs.mcxData.GatewayData.CDFLabelMenu))
                {
                    TUIMenuItem labelmenu = mcxs.GetItemByName(mcxs.mcxData.GatewayData.CDFLabelMenu);
                    if (labelmenu != null)
                    {
                        if (!IsParamInMenu(labelmenu, z))
                            cLbl = "";
                    }
                }
                    param.Label = cLbl;


                param.Text = z.Description;
                param.TextIdx = GetTextIdx(z);

                param.EngUnitIdx = GetEngUnitIdx(z);

                param.EnumIdx = GetEnumIdx(z);
                // IO items with no enum and unit index 0 (dimensionless or enum-typed) get a
                // two-value enum chosen by category. These texts create enums after
                // CollectAllEnums has run, so they get higher indices.
                if ((z is TUIMenuItemIO) && param.EnumIdx < 0 && param.EngUnitIdx < 1)
                {
                    TUIMenuItemIO io = (TUIMenuItemIO)z;
                    if (io.IOCategory == IOCategoryEnum.DO)
                        param.EnumIdx = GetEnumIdx("0=OFF;1=ON");
                    else if (io.IOCategory == IOCategoryEnum.DI)
                        param.EnumIdx = GetEnumIdx("0=INACTIVE;1=ACTIVE");
                }

         
                // Checks run in priority order: read-only or write-disabled beats command, command
                // beats config lock, then copy type, then persistence. For example, a writable
                // persistent item with CopyType 0 and no command or lock gets 'W', while a
                // writable non-persistent one gets 'R'.
                if ( z.IsReadOnly || param.AccLevelW >= (int)EditLevel.Disabled )
                    param.ItemCategory = 'R';     // ReadOnly
                else if (z.IsCommand)
                    param.ItemCategory = 'F';     // Command
                else if ( z.ConfigLock )
                    param.ItemCategory = 'C';     // Command 
                else if ( z.CopyType != 0 )
                    param.ItemCategory = 'S';
                else if ( z.IsPersistent )          // Setting : naming it 'W' was an error :-( 
                    param.ItemCategory = 'W';
                else
                    param.ItemCategory = 'R';


                // Only writable persistent items can be copied: Clone gives 'C', any other nonzero
                // copy type gives 'S', and otherwise 'N'.
                if ((!z.IsReadOnly && param.AccLevelW < (int)EditLevel.Disabled) && z.IsPersistent )
                {
                    if (z.CopyType ==  TCopyType.Clone)
                        param.CopyType = 'C';  
                    else if (z.CopyType != 0)
                        param.CopyType = 'S';  // subnet copy
                    else
                        param.CopyType = 'N';
                }
                else
                    param.CopyType = 'N';       // none!


                // Unlike ItemCategory, a command that is also config-locked gets 'P', and any
                // other writable item gets 'S' whatever its persistence.
                if ( z.IsReadOnly || param.AccLevelW >= (int)EditLevel.Disabled )
                    param.ItemType = 'R';     // ReadOnly
                else if ( z.IsCommand && z.ConfigLock)
                    param.ItemType = 'P';     // ProtectedCommand - for phaseout of Command/ConfigLock
                else if ( z.IsCommand )
                    param.ItemType = 'F';     // Command
                else if ( z.ConfigLock )
                    param.ItemType = 'C';     // Command (was before ConfigLock)
                else if ( !z.IsReadOnly && (param.AccLevelW < (int)EditLevel.Disabled)) 
                    param.ItemType = 'S';     // Settings Editable, but not Command
                else      
                    param.ItemType = 'R';     // ReadOnly


                param.VisibilityIdx = GetVRIdx(z.VisibilityRule);
                param.HelpTextIdx = GetHelpTextIdx(z);


                // DataType stays at its default when NormalizedDataType names nothing known.
                TUIMenuItem tn = GetNormalizedDataType(z.NormalizedDataType);
                if (tn != null)
                    param.DataType = tn.NormalizedVarID;

                cdf.Parameters.Add(param);

                // Modes of 1 and above log the parameter; the default-frequency mode is written as
                // medium frequency, and other modes as their own value.
                if ((int)z.AutoHistoryMode >= 1)
                {
                    TCDF.TLoggingPoint lp = new TCDF.TLoggingPoint();
                    lp.LogVarIdx = param.Idx;
                    lp.SampleMode = (int)(z.AutoHistoryMode == THistoryMode.SampleAtDefaultFreq ? THistoryMode.SampleAtMediumFreq : z.AutoHistoryMode);
                    cdf.LoggingPoints.Add(lp);
                }

            }

        }

        /// <summary>
        /// Reports whether the quick setting assigns cVarName one identical expression for every
        /// entry of its parameter's enum. It is true when there are no assignments or the parameter
        /// has no enum. Otherwise every assignment to cVarName must match the first one's Expr, and
        /// their count must equal the number of enum entries. Example: a three-entry enum with
        /// three assignments of "5" gives true; two assignments, or one differing Expr, gives
        /// false.
        /// </summary>
        private static bool QS_AllAssignmentEqual(ShapeInterface_v2 mcxs, TQuickSettingsDef qs, String cVarName)
        {
            if (qs.Assignments == null)
                return true;
            TUIMenuItem item = mcxs.GetItemByName(qs.ParamName);

            if (!item.HasEnum)
                return true;

            // The enum text is parsed into a temporary enum only to count its entries.
            String cEnums = mcxs.GetEnumDescr(item, null, true);
            TUIMenuItemEnum enItem = new TUIMenuItemEnum(cEnums);

            int nIdx = 0;
            String cExpr = null;
            foreach (TQuickSettingsDef.TQSAssignment a in qs.Assignments)
            {
                if (a.VarName == cVarName)
                {
                    if (nIdx == 0)
                    {
                        cExpr = a.Expr;
                    }
                    else if (cExpr != a.Expr)
                        return false;
                    nIdx++;
                }
            }

            if (nIdx != enItem.SubItems.Count)
                return false;

            return true;

        }

        /// <summary>
        /// Depth-first search by VariableName, so a different object with the same name counts as
        /// found.
        /// </summary>
        private bool IsParamInMenu(TUIMenuItem mnu, TUIMenuItem p)
        {
            if (mnu.SubItems == null)
                return false;

            foreach (TUIMenuItem pp in mnu.SubItems)
            {
                if (pp.VariableName == p.VariableName)
                    return true;
                if (pp.IsMenu && IsParamInMenu(pp, p))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Items defined in the interface take precedence over the built-in table; a table hit is
        /// wrapped in a new TUIMenuItemUnit on every call, so two calls never return the same
        /// object.
        /// </summary>
        protected TUIMenuItem GetNormalizedDataType(String cDataType)
        {
            if (String.IsNullOrEmpty(cDataType))
                return null;

            TUIMenuItem m = mcxs.GetItemByName(cDataType);
            if (m != null)
                return m;

            MeasurementUnit um = GetNormalizedDataTypeFromUM_InInternalList(cDataType);
            if (um != null)
                return new TUIMenuItemUnit(um);
            
            return null;
        }

        /// <summary>
        /// Built-in types: the first entries give storage IDs for primitive and string types, and
        /// the rest are units whose variants of one quantity share a negative ID and differ in
        /// Descr, Factor and Offset. Lookups return the first match, so order matters: "Bar" finds
        /// DataType_pressure_BarAbs before the pressDiff and plain pressure entries, and String3
        /// shares ID 9 with String20.
        /// </summary>
        protected static List<MeasurementUnit> NormalizedUM = new List<MeasurementUnit>()
        {
            new MeasurementUnit {NormalizedVarID = 13, Descr = "bool", Name = "bool"} ,
            new MeasurementUnit {NormalizedVarID = 1, Descr = "uint8", Name = "uint8"} ,
            new MeasurementUnit {NormalizedVarID = 2, Descr = "uint16", Name = "uint16"} ,
            new MeasurementUnit {NormalizedVarID = 3, Descr = "uint32", Name = "uint32"} ,
            new MeasurementUnit {NormalizedVarID = 12, Descr = "int8", Name = "int8"} ,
            new MeasurementUnit {NormalizedVarID = 4, Descr = "int16", Name = "int16"} ,
            new MeasurementUnit {NormalizedVarID = 5, Descr = "int32", Name = "int32"} ,
            new MeasurementUnit {NormalizedVarID = 6, Descr = "int64", Name = "int64"} ,
            new MeasurementUnit {NormalizedVarID = 7, Descr = "real32", Name = "real32"} ,
            new MeasurementUnit {NormalizedVarID = 8, Descr = "real64", Name = "real64"} ,
            new MeasurementUnit {NormalizedVarID = 9, Descr = "String20", Name = "String20"} ,
            new MeasurementUnit {NormalizedVarID = 10, Descr = "String32", Name = "String32"} ,
            new MeasurementUnit {NormalizedVarID = 11, Descr = "String64", Name = "String64"} ,
            new MeasurementUnit {NormalizedVarID = 9, Descr = "String3", Name = "String3"} ,

            new MeasurementUnit {NormalizedVarPath = "pressure_BarAbs", NormalizedVarID = -32, Descr = "Bar", Name = "DataType_pressure_BarAbs", Factor = 1e-5,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressure_BarGauge", NormalizedVarID = -32, Descr = "Bar-g", Name = "DataType_pressure_BarGauge", Factor = 1e-5,  Offset = -1.01325 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressure_PsiAbs", NormalizedVarID = -32, Descr = "psi", Name = "DataType_pressure_PsiAbs", Factor =  1.45037738e-4,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressure_PsiGauge", NormalizedVarID = -32, Descr = "psi-g", Name = "DataType_pressure_PsiGauge", Factor = 1.45037738e-4,  Offset = -14.695949 , DefaultDecimals = 1},


            new MeasurementUnit {NormalizedVarPath = "pressure_Pascal", NormalizedVarID = -32, Descr = "pas", Name = "DataType_pressure_Pascal", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressDiff_BarAbs", NormalizedVarID = -33, Descr = "Bar", Name = "DataType_pressDiff_BarAbs", Factor = 1e-5,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressDiff_BarGauge", NormalizedVarID = -33, Descr = "Bar-g", Name = "DataType_pressDiff_BarGauge", Factor = 1e-5,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressDiff_PsiAbs", NormalizedVarID = -33, Descr = "psi", Name = "DataType_pressDiff_PsiAbs", Factor =  1.45037738e-4,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressDiff_PsiGauge", NormalizedVarID = -33, Descr = "psi-g", Name = "DataType_pressDiff_PsiGauge", Factor = 1.45037738e-4,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "pressDiff_Pascal", NormalizedVarID = -33, Descr = "pas", Name = "DataType_pressDiff_Pascal", Factor = 1,  Offset = 0 , DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarPath = "temperature_Celsius", NormalizedVarID = -37, Descr = "°C", Name = "DataType_temperature_Celsius", Factor = 1, Offset = -273.15 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "temperature_Fahrenheit", NormalizedVarID = -37, Descr = "°F", Name = "DataType_temperature_Fahrenheit", Factor = 1.8,  Offset = -459.67 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "temperature_Kelvin", NormalizedVarID = -37, Descr = "K", Name = "DataType_temperature_Kelvin", Factor = 1,  Offset = 0 , DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarPath = "tempDiff_Celsius", NormalizedVarID = -38, Descr = "°C", Name = "DataType_tempDiff_Celsius", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "tempDiff_Fahrenheit", NormalizedVarID = -38, Descr = "°F", Name = "DataType_tempDiff_Fahrenheit", Factor = 1.8,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarPath = "tempDiff_Kelvin", NormalizedVarID = -38, Descr = "K", Name = "DataType_tempDiff_Kelvin", Factor = 1,  Offset = 0 , DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarID = -17, Descr = "m/sec2", Name = "DataType_acceleration", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -18, Descr = "degree", Name = "DataType_angle", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -19, Descr = "m2", Name = "DataType_area", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -21, Descr = "A", Name = "DataType_current", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -22, Descr = "m", Name = "DataType_length", Factor = 1,  Offset = 0 , DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarID = -23, Descr = "m", Name = "DataType_distance", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -24, Descr = "??", Name = "DataType_electricField", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -25, Descr = "kWh", Name = "DataType_energy", Factor = 2.7777777778e-7,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -26, Descr = "Hz", Name = "DataType_frequency", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -27, Descr = "lux", Name = "DataType_illuminance", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -28, Descr = "kg", Name = "DataType_mass", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -29, Descr = "kg/sec", Name = "DataType_massFlow", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -30, Descr = "%", Name = "DataType_percentage", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -31, Descr = "W", Name = "DataType_power", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -32, Descr = "Bar", Name = "DataType_pressure", Factor = 1e-5,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -33, Descr = "Bar", Name = "DataType_pressDiff", Factor = 1e-5,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -34, Descr = "RH%", Name = "DataType_relativeHumidity", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -35, Descr = "Ohm", Name = "DataType_resistance", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -36, Descr = "m/s", Name = "DataType_speed", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -37, Descr = "°C", Name = "DataType_temperature", Factor = 1,  Offset = -273.15, DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarID = -38, Descr = "°C", Name = "DataType_tempDiff", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            
            new MeasurementUnit {NormalizedVarID = -39, Descr = "V", Name = "DataType_voltage", Factor = 1,  Offset = 0 , DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarID = -40, Descr = "m3", Name = "DataType_volume", Factor = 1,  Offset = 0 , DefaultDecimals = 1},
            new MeasurementUnit {NormalizedVarID = -41, Descr = "m3/sec", Name = "DataType_volumetricFlow", Factor = 1,  Offset = 0 , DefaultDecimals = 1},

            new MeasurementUnit {NormalizedVarID = -10, Descr = "DT", Name = "DataType_DateTime", Factor = 1,  Offset = 0 , DefaultDecimals = 0},
        };

        /// <summary>
        /// Finds the named unit for an item's unit text. Text is compared without dashes and
        /// ignoring case. A unit-typed NormalizedDataType prefers a named unit with the same ID and
        /// text, else the type item itself; an enum or any other type falls back to a match by text
        /// alone. Returns null when nothing matches.
        /// </summary>
        public static TUIMenuItemUnit GetNamedEngUnit(ShapeInterface_v2 mcxs, TUIMenuItem item)
        {
            TUIMenuItem unit = null;
            List<TUIMenuItemUnit> allUnits = mcxs.GetAllNamedUnits();
            String eng_unit;
            if (String.IsNullOrEmpty(item.EngUnit))
                eng_unit = "";
            else
                eng_unit = item.EngUnit.Replace("-", "").ToLower();
            // Plain bar and psi are read as gauge units: "Bar" becomes "barg", which matches a
            // unit written "Bar-g" once its dash is removed.
            if (eng_unit == "bar")
                eng_unit = "barg";
            else if (eng_unit == "psi")
                eng_unit = "psig";
            if (!String.IsNullOrEmpty(item.NormalizedDataType))
            {
                unit = mcxs.GetItemByName(item.NormalizedDataType);
                if (unit is TUIMenuItemEnum)
                    unit = null;
                else if (unit is TUIMenuItemUnit)
                {
                    TUIMenuItemUnit u1 = allUnits.Find(u => u.NormalizedVarID == unit.NormalizedVarID && String.Compare(u.EngUnit.Replace("-", ""), eng_unit, true) == 0);
                    if (u1 != null)
                        unit = u1;
                }
                else
                    unit = null;
            }
            if (unit == null)
                unit = allUnits.Find(u => String.Compare(u.EngUnit.Replace("-", ""), eng_unit, true) == 0);
    
            return unit as TUIMenuItemUnit;
        }

        /// <summary>
        /// Matches either the exact Name or, ignoring case and dashes, the Descr; "psig" therefore
        /// finds DataType_pressure_PsiGauge through "psi-g".
        /// </summary>
        internal static MeasurementUnit GetNormalizedDataTypeFromUM_InInternalList(String cEngUnit)
        {
            if (String.IsNullOrEmpty(cEngUnit))
                return null;
            foreach (MeasurementUnit um in NormalizedUM)
            {
                if (cEngUnit == um.Name || String.Compare(cEngUnit.Replace("-", ""), um.Descr.Replace("-", ""), true) == 0)
                    return um;
            }

            return null;
        }

        /// <summary>
        /// Returns 0 when the name is not in the table.
        /// </summary>
        protected static int GetNormalizedDataTypeIDFromUM_InInternalList(String cEngUnit)
        {
            MeasurementUnit um = GetNormalizedDataTypeFromUM_InInternalList(cEngUnit);
            
            if (um != null)
                return um.NormalizedVarID;

            return 0;
        }

        /// <summary>
        /// Emits a group for a collected menu and, recursively, for its submenus, adding each group
        /// before its children so a parent's index is lower than theirs. Sub-items become 'G'
        /// group, 'A' alarm or 'P' parameter references, and unresolvable ones are left out.
        /// Returns the group index, or -1 when the menu is null, was not collected, or is pruned as
        /// empty.
        /// </summary>
        protected int GenerateMenus(TUIMenuItem mnu)
        {
            if (mnu == null || !AllMenus.Contains(mnu))
                return -1;
                                                  
            TCDF.TGroup g = new TCDF.TGroup();
            g.Text = mnu.Description;
            g.TextIdx = GetTextIdx(mnu);
            g.Label = mnu.Label;
            g.AccLevelR = mnu.AccLevelR;
            g.VisibilityIdx = GetVRIdx(mnu.VisibilityRule); 

            cdf.Groups.Add(g);

            int nGroupIdx = cdf.Groups.Count - 1;
            g.Idx = nGroupIdx;
            // Registered before the children, so a SingleMenuRef view can later resolve this menu
            // to its group index.
            OtherItems.Add(mnu.VariableName, nGroupIdx);

            if (mnu.SubItems != null) 
            {

                foreach (TUIMenuItem tt in mnu.SubItems)
                {
                    if (tt.IsMenu)
                    {
                        int n = GenerateMenus(tt);
                        if (n >= 0)
                        g.Items.Add(new TCDF.TItemReference('G', n));
                    }
                    else if (tt is TUIMenuItemAlarm)
                    {
                        // The alarm index is the position in AllAlarms, which matches the Idx that
                        // GenerateAlarms assigns.
                        int n = GetItemIdx<TUIMenuItemAlarm>(AllAlarms, (TUIMenuItemAlarm) tt, false, false);
                        if (n >= 0)
                        g.Items.Add(new TCDF.TItemReference('A', n));
                    }
                    else
                    {
                        // Looks up by name first, falling back to the item object itself when the
                        // name gives no parameter.
                        int n = GetVarIdx(tt.VariableName);
                        if (n < 0)
                            n = GetVarIdx(tt);
                        if (n >= 0)
                            g.Items.Add(new TCDF.TItemReference('P', n));
                    }
                }
             }

           // A menu with sub-items, none of which resolved, is removed unless it is the only
           // group; a menu with no sub-items at all is kept as an empty group.
           if (mnu.SubItems != null && mnu.SubItems.Count != 0 &&  g.Items.Count == 0 && cdf.Groups.Count > 1)
           {
               // Safe to remove by index only because every group added under this one by the
               // recursion was added after nGroupIdx and, with Items empty, none was added. Its
               // OtherItems entry is removed as well.
               cdf.Groups.RemoveAt(nGroupIdx);
               OtherItems.Remove(mnu.VariableName);
               return -1;
           }
                    
            return nGroupIdx;
        }

        /// <summary>
        /// Turns the custom C-style rule helpers into JavaScript by text substitution and prepends
        /// a dispatcher that returns the expression for RuleId. It then replaces parameter names
        /// with GetVar(index) and other variable names with their default text.
        /// </summary>
        private void GenerateVR()
        {
            CustomVRFunctions = mcxs.CustomVRFunctions;
            if (String.IsNullOrEmpty(CustomVRFunctions))
                CustomVRFunctions = "";
            // Example: "static BOOL f(int a, int b)" after a newline becomes "function f(a, b)",
            // and a tab-indented "int n = 0;" becomes "var n = 0;".
            CustomVRFunctions = CustomVRFunctions.Replace("\nstatic BOOL ", "\nfunction ");
            CustomVRFunctions = CustomVRFunctions.Replace("\tint ", "\tvar ");
            CustomVRFunctions = CustomVRFunctions.Replace("\tBOOL ", "\tvar ");
            CustomVRFunctions = CustomVRFunctions.Replace("(int ", "(");
            CustomVRFunctions = CustomVRFunctions.Replace(", int ", ", ");
            CustomVRFunctions = CustomVRFunctions.Replace(" FALSE", " false");
            CustomVRFunctions = CustomVRFunctions.Replace(" TRUE", " true");


            // Array declarations of size 1 to 19 become empty arrays: a tab-indented "int buf[5];"
            // first turns into "var buf[5];" and then into "var buf= [];". Larger sizes are not
            // rewritten.
            for (int i = 1; i < 20; i++)
                CustomVRFunctions = CustomVRFunctions.Replace("[" + i + "];", "= [];");

            String x = "";
            for (int i = 0; i < AllVisibilityRules.Count; i++)
            {
                // Rule i returns the i-th registered expression, and any RuleId not listed returns
                // 1.
                x += "\tif (RuleId == " + i + ") return " + AllVisibilityRules[i] + ";\n"; ;
            }
            x += "\treturn 1;\n";
            x += "\n";


            // GetVar is bound to the calling object's p function, so every parameter read in the
            // rules goes through it.
            CustomVRFunctions = "var custom_vr = { \"CheckVisibilityRules\" : function(RuleId)  {\n"+
                                "var GetVar = function(x){ return this.p(x); }.bind(this);\n\n" +
                                x +
                                CustomVRFunctions +
                                "}}";



            for (int i = 0; i < AllParameters.Count; i++)
            {
                if (!String.IsNullOrEmpty(AllParameters[i].VariableName)) 
                {
                    // Whole-word match: if parameter 4 is named T, "T > 0" becomes "GetVar(4) >
                    // 0", but Temp is left alone.
                    Regex rgx = new Regex(@"\b" + AllParameters[i].VariableName + @"\b");
                    CustomVRFunctions = rgx.Replace(CustomVRFunctions, "GetVar(" + i + ")");
                }
            }


            // Now we check all remaining variables: if they are not parameters, maybe they are non-persistent variables, so they can
            // be replaced with their fixed value by the DefaultStr
            List<TUIMenuItem> allvars = mcxs.GetAllVars();
            // Runs after the parameter pass, so only names not already replaced remain; their
            // default text is inserted literally.
            foreach (TUIMenuItem v in allvars)
            {
                if (!AllParameters.Contains(v) && !String.IsNullOrEmpty(v.VariableName))
                {
                    Regex rgx = new Regex(@"\b" + v.VariableName + @"\b");
                    CustomVRFunctions = rgx.Replace(CustomVRFunctions, v.DefaultStr);
                }
            }

            // Line endings are first collapsed to LF, so existing CRLF pairs do not become CR CR
            // LF.
            CustomVRFunctions = CustomVRFunctions.Replace("\r\n", "\n").Replace("\n", "\r\n");            
            return;

        }


        /// <summary>
        /// For each language, sets phrase slot 0 to "" and then adds one phrase per AllTextIdx and
        /// AllHelpTextIdx entry in order, so slot p+1 holds the text of list position p, the number
        /// GetTextIdx and GetHelpTextIdx returned.
        /// </summary>
        private void GenerateAllLanguages()
        {
            AllTextString = new List<string>[LanguageList.Count];
            AllHelpTextString = new List<string>[LanguageList.Count];

            for (int i = 0; i < LanguageList.Count; i++)
            {
                // The ISO code is preferred for lookups and falls back to the internal code.
                String cLang = LanguageList[i].ISOLanguageCode;
                if (String.IsNullOrEmpty(cLang))
                    cLang = LanguageList[i].Code;

                AllTextString[i] = new List<string>();
                AllTextString[i].Add("");

                AllHelpTextString[i] = new List<string>();
                AllHelpTextString[i].Add("");

                foreach (TUIMenuItem m in AllTextIdx)
                {
                    AllTextString[i].Add(mcxs.GetDescr(m, cLang, true));
                }

                foreach (TUIMenuItem m in AllHelpTextIdx)
                {
                    AllHelpTextString[i].Add(mcxs.GetHelpDescr(m, cLang, true));
                }
            }
        }

        /// <summary>
        /// Emits a JavaScript switch on ParamIdx with one case per quick setting, keyed by that
        /// setting's parameter index. Assignments are grouped by trigger value, and unless the only
        /// value is int.MaxValue, an inner switch on the parameter's current value picks the group.
        /// Names in the finished text are then replaced with GetVar(index).
        /// </summary>
        private void GenerateQuickSettings()
        {
            if (mcxs.QuickSettings == null || mcxs.QuickSettings.Count == 0)
                return;

          
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("var custom_qs = { \"ExecuteQuickSettings\" : function(ParamIdx)  {");
            builder.AppendLine();

            builder.AppendLine("\tif (ParamIdx <= 0)  return;");
            builder.AppendLine();
            builder.AppendLine("\tswitch (ParamIdx)");
            builder.AppendLine("\t{");
            for (int i = 0; i < mcxs.QuickSettings.Count; i++)
            {
                TQuickSettingsDef q = mcxs.QuickSettings[i];
                // Settings without assignments produce no case.
                if (q.Assignments.Count == 0)
                    continue;

                builder.AppendLine("\t\tcase " + GetVarIdx(q.ParamName) + ":");

                // Distinct trigger values in first-seen order: values 0, 0, 1 give the list 0, 1
                // and thus two inner cases.
                List<int> all_assignments = new List<int>();
                foreach (TQuickSettingsDef.TQSAssignment a in q.Assignments)
                {
                    if (!all_assignments.Contains(a.Value))
                        all_assignments.Add(a.Value);
                }
                // A single value of int.MaxValue means the assignments apply whatever the
                // parameter holds, so no inner switch is written and the indent stays at three
                // tabs.
                bool b = (all_assignments.Count == 1 && all_assignments[0] == int.MaxValue) ? false : true;

                string s = "\t\t\t";

                if (b)
                {
                    builder.AppendLine("\t\t\tswitch (GetVar(" + GetVarIdx(q.ParamName) + "))");
                    builder.AppendLine("\t\t\t{");

                    s += "\t\t";
                }

                foreach (int i1 in all_assignments)
                {
                    List<TQuickSettingsDef.TQSAssignment> assignments = q.GetAssignmentsForValue(null, i1);
                    if (b)
                    {
                        builder.AppendLine("\t\t\t\tcase " + i1 + ":");        
                    }

                    foreach(TQuickSettingsDef.TQSAssignment a in assignments)
                    {
                        String cVarName = a.VarName;
                        // Assignments missing a variable name or an expression are skipped.
                        if (!String.IsNullOrEmpty(a.VarName) && !String.IsNullOrEmpty(a.Expr))
                        {
                            builder.AppendLine(s + "SetVar(" + GetVarIdx(a.VarName) + ", " + a.Expr + ");");
                        }
                    }
                    
                    if (b)
                    {
                        builder.AppendLine("\t\t\t\t\tbreak;");
                        builder.AppendLine();
                    }
                }
                if (b)
                {
                    builder.AppendLine("\t\t\t}");
                }


                builder.AppendLine("\t\t\tbreak;");
                builder.AppendLine();

            }

            builder.Append("\t}");
            builder.AppendLine();
            builder.AppendLine("}}");
            builder.AppendLine();

            QuickSettings = builder.ToString();

            // Expressions may name parameters; those names become GetVar(index), using the same
            // numbering as AllParameters.
            for (int i = 0; i < AllParameters.Count; i++)
            {
                if (!String.IsNullOrEmpty(AllParameters[i].VariableName))
                {
                    Regex rgx = new Regex(@"\b" + AllParameters[i].VariableName + @"\b");
                    QuickSettings = rgx.Replace(QuickSettings, "GetVar(" + i + ")");
                }
            }
        }


        /// <summary>
        /// Only the first sub-tag of the normalized device becomes a root view; when there is none,
        /// the view list is set to null.
        /// </summary>
        private void GenerateFeatures()
        {

            if (mcxs.mcxData.GatewayData.NormalizedDevice.SubTags != null &&
                mcxs.mcxData.GatewayData.NormalizedDevice.SubTags.Count >= 1)
            {
                EDFTagListItem t = mcxs.mcxData.GatewayData.NormalizedDevice.SubTags[0];
                cdf.Views.Add((TCDF.TViewInstance) GenerateFeatures("", t));
            }


            if (cdf.Views.Count == 0)
                cdf.Views = null;
        }

        /// <summary>
        /// Resolves a tag by its dotted path; for example, child B under root A is looked up as
        /// "A.B". SingleVarRef tags yield a parameter index and SingleMenuRef tags an OtherItems
        /// index, and both return null when unresolved. Any other class becomes a view holding its
        /// child views and tags.
        /// </summary>
        private Object GenerateFeatures(String path, EDFTagListItem tag)
        {
            NormalizedDeviceServices.TNormalizedDeviceTagDef def = null;
            if (path == "")
                path = tag.TagName;
            else
                path = path + "." + tag.TagName;
            def = NormalizedDeviceServices.GetTagDefinition(path);

            if (def.TagClassType == "SingleVarRef")
            {
                TCDF.TViewInstanceTag t = new TCDF.TViewInstanceTag();
                t.Name = tag.TagName;
                int n = GetVarIdx(tag.VarList);
                if (n < 0)
                    return null;
                t.Value = n;
                return t;
            }
            else if (def.TagClassType == "SingleMenuRef")
            {
                TCDF.TViewInstanceTag t = new TCDF.TViewInstanceTag();
                t.Name = tag.TagName;
                // Uses the shared OtherItems map, so the name may resolve to a group, virtual IO
                // entry, IO type or pin index.
                int n = GetItemIdx(tag.VarList);
                if (n < 0)
                    return null;
                t.Value = n;
                return t;
            }
            else
            {
                TCDF.TViewInstance v = new TCDF.TViewInstance();
                v.ViewInstanceID = tag.TagName;
                v.ViewLayout = def.TagClassType;
                v.Text = def.TagDescr;

                EDFTagListItem tg = tag.GetSubTagByName("CustomName");

                // CustomName holds a parameter whose index becomes the custom text index;
                // VisibilityRule holds an expression that is registered as a rule.
                if (tg != null)
                    v.CustomTextIdx = GetVarIdx(tg.VarList);
                tg = tag.GetSubTagByName("VisibilityRule");
                if (tg != null)
                    v.VisibilityIdx = GetVRIdx(tg.VarList);

                if (tag.SubTags != null && tag.SubTags.Count > 0)
                {
                    foreach (EDFTagListItem subtag in tag.SubTags)
                    {
                        // These two tags were consumed above and are not treated as children.
                        if (subtag.TagName == "CustomName" || subtag.TagName == "VisibilityRule")
                        {}
                        else
                        {
                            // Unresolved children come back as null, match neither type, and are
                            // dropped.
                            Object n = GenerateFeatures(path, subtag);
                            if (n is TCDF.TViewInstance)
                            {
                                v.Items.Add((TCDF.TViewInstance)n);
                            }
                            else if (n is TCDF.TViewInstanceTag)
                            {
                                TCDF.TViewInstanceTag t = (TCDF.TViewInstanceTag)n;
                                v.Tags.Add(t.Name, t.Value);
                            }
                        }
                    }
                }
                return v;
            }
        }

        #endregion

        #region Utility methods        
        /// <summary>
        /// Maps the item's VarType code to a storage ID through NormalizedUM. S1 and U1 both map to
        /// bool, and strings pick the smallest size class that holds Max (Max 20 gives String20).
        /// An empty or unknown code gives 0.
        /// </summary>
        protected int GetVariableCDFStorageType(TUIMenuItem p)
        {
            if (String.IsNullOrEmpty(p.VarType))
                return 0;

            String cDataType = null;

            switch (p.VarType)
            {
                case "S1":
                case "U1":
                    cDataType = "bool";
                    break;
                case "S8":
                    cDataType = "int8";
                    break;
                case "U8":
                    cDataType = "uint8";
                    break;
                case "S16":
                    cDataType = "int16";
                    break;
                case "U16":
                    cDataType = "uint16";
                    break;
                case "S32":
                    cDataType = "int32";
                    break;
                case "U32":
                    cDataType = "uint32";
                    break;
                case "F32":
                    cDataType = "real32";
                    break;
                case "F64":
                    cDataType = "real64";
                    break;
                case "S64":
                    cDataType = "int64";
                    break;
                case "STR":
                    if (p.Max <= 3)
                        cDataType = "String3";
                    else if (p.Max <= 20)
                        cDataType = "String20";
                    else if (p.Max <= 32)
                        cDataType = "String32";
                    else if (p.Max <= 64)
                        cDataType = "String64";
                    else
                        cDataType = "String";
                    break;
            }

            if (!String.IsNullOrEmpty(cDataType))
            {
                return GetNormalizedDataTypeIDFromUM_InInternalList(cDataType);
            }

            return 0;
        }

        /// <summary>
        /// Returns the item's position in lst, or -1 when it is absent or null. With AddIfNotFound,
        /// a missing non-null item is appended first, except an empty string. With StartFrom0, the
        /// result is shifted by one so that 0 means not found: an item at position 4 gives 5.
        /// </summary>
        protected int GetItemIdx<T>(List<T> lst, T item, bool StartFrom0 = false, bool AddIfNotFound = false)
        {
            int n = -1;
            if (item != null)
                n = lst.IndexOf(item);
            
            if (AddIfNotFound )
            {
                if (item is String && String.IsNullOrEmpty((String)(object)item))
                {
                }
                else if (n < 0 && item != null )
                {
                    lst.Add(item);
                    n = lst.IndexOf(item);
                }
            }

            if (StartFrom0)
            {
                if (n < 0)
                    return 0;
                else
                    return 1 + n;
            }

            return n;
        }

        /// <summary>
        /// Clears AllTextIdx and then hands out text and help slots in a fixed order, so phrase
        /// numbering repeats for the same input.
        /// </summary>
        protected void AssignAllTextIndex()
        {
            AllTextIdx = new List<TUIMenuItem>();
            foreach(TUIMenuItem m in AllMenus)
            {
                GetTextIdx(m);
            }
            foreach(TUIMenuItem m in AllParameters)
            {
                GetTextIdx(m);
                GetHelpTextIdx(m);
            }
            foreach(TUIMenuItemEnum m in AllEnums)
            {
                if (m.SubItems != null)
                {
                    foreach (TUIMenuItem m2 in m.SubItems)
                    {
                        GetTextIdx(m2);
                    }
                }
            }
            foreach (TUIMenuItemAlarm m in AllAlarms)
            {
                GetTextIdx(m);
                GetHelpTextIdx(m);
            }
            foreach (TUIMenuItemString m in AllStrings)
            {
                GetTextIdx(m);
            }
            foreach (TUIMenuItemIO m in AllVirtualIO)
            {
                GetTextIdx(m);
                GetHelpTextIdx(m);
            }
            
            
        }

        /// <summary>
        /// Unless translation is forced, an item gets a phrase slot only if at least one language's
        /// description differs from its default Description; if every language returns the default
        /// text, the result is -1.
        /// </summary>
        private int GetTextIdx(TUIMenuItem x)
        {
            if (!ForceTraslationInCDF)
            {

                bool b = false;
                foreach (LanguageElement e in LanguageList)
                {
                    if (mcxs.GetDescr(x, e.Code, true) != x.Description)
                    {
                        b = true;
                        break;
                    }
                }
                if (!b)
                    return -1; // Will use internal text, it means all the languages will be the same 
            }
            // Slot numbers start at 1, because slot 0 of each phrase table is empty.
            return GetItemIdx<TUIMenuItem>(AllTextIdx, x, true, true);
        }


        /// <summary>
        /// Only items with English help text get a help slot; other languages are not checked here.
        /// </summary>
        private int GetHelpTextIdx(TUIMenuItem x)
        {
            String cHelp = mcxs.GetHelpDescr(x, "EN", true);
            if (String.IsNullOrEmpty(cHelp))
                return -1;

            return GetItemIdx<TUIMenuItem>(AllHelpTextIdx, x, true, true);
        }


        /// <summary>
        /// Identical expressions share one index, and an empty rule maps to "1", which is index 0.
        /// </summary>
        private int GetVRIdx(String cExpression)
        {
            if (String.IsNullOrEmpty(cExpression))
                cExpression = "1";
            return GetItemIdx<String>(AllVisibilityRules, cExpression, false, true);
        }

        /// <summary>
        /// Always returns a valid AllEngUnits index, appending a unit when none matches. It returns
        /// 0 when the item has no type and no unit text, or when its type is an enum. A unit-typed
        /// item takes a listed unit with the same ID and text, else its type item. Any other item
        /// takes a listed unit matching its text, then a table unit matching the raw text, and
        /// finally a new unit named after the data type or a UNITS_ name built from the text.
        /// </summary>
        private int GetEngUnitIdx(TUIMenuItem item)
        {
            int n = -1;
            if (String.IsNullOrEmpty(item.NormalizedDataType) && String.IsNullOrEmpty(item.EngUnit))
                return 0; // Dimensionless

            TUIMenuItem unit = null;

            String eng_unit;
            if (String.IsNullOrEmpty(item.EngUnit))
                eng_unit = "";
            else
                eng_unit = item.EngUnit.Replace("-", "").ToLower();
            // Plain bar and psi are read as gauge units, so "bar" is compared as "barg".
            if (eng_unit == "bar")
                eng_unit = "barg";
            else if (eng_unit == "psi")
                eng_unit = "psig";

            
            if (!String.IsNullOrEmpty(item.NormalizedDataType))
            {
                unit = mcxs.GetItemByName(item.NormalizedDataType);
                if (unit is TUIMenuItemEnum)
                    return 0;
                else if (unit is TUIMenuItemUnit)
                {
                    TUIMenuItemUnit u1 = AllEngUnits.Find(u => u.NormalizedVarID == unit.NormalizedVarID && String.Compare(u.EngUnit.Replace("-", ""), eng_unit, true) == 0);
                    if (u1 != null)
                        unit = u1;
                    if (unit != null)
                        n = AllEngUnits.IndexOf((TUIMenuItemUnit)unit);
                }
                else
                    unit = null;
            }

            // Reached when the item has no type, or its type is not a unit item.
            if (unit == null)
                n = AllEngUnits.FindIndex(u => String.Compare(u.EngUnit.Replace("-", ""), eng_unit, true) == 0);

            if (n < 0)
            {
                if (unit == null)
                {
                    // Uses the raw text rather than the barg/psig form, so "bar" here matches the
                    // table's "Bar" entry, DataType_pressure_BarAbs.
                    MeasurementUnit um = GetNormalizedDataTypeFromUM_InInternalList(item.EngUnit);
                    if (um != null) 
                        unit = new TUIMenuItemUnit( um );
                }
                if (unit == null)
                {
                    String c = item.NormalizedDataType;
                    if (String.IsNullOrEmpty(c))
                        c = ShapeInterface_v2.GetValidVariableName("UNITS_" + ShapeInterface_v2.GetValidVariableName(item.EngUnit));
                    unit = new TUIMenuItemUnit(new MeasurementUnit { Descr = item.EngUnit, NormalizedVarPath = item.NormalizedDataType, Name = c });
                }
                AllEngUnits.Add((TUIMenuItemUnit)unit);
                n = AllEngUnits.Count - 1;
            }
            
            return n;
        }

        /// <summary>
        /// Returns -1 when the item has no enum; otherwise the enum's item text is the key, so
        /// equal texts share an index.
        /// </summary>
        protected int GetEnumIdx(TUIMenuItem x)
        {
            if (!x.HasEnum)
                return -1;

            String c = mcxs.GetEnumDescr(x, null, true);
            return GetEnumIdx(c);
        }

        protected int GetEnumIdx(String s)
        {
            if (String.IsNullOrEmpty(s))
            {
                s = "";
                return -1;
            }

            TUIMenuItemEnum enItem = null;

            // A new text first tries an enum the interface already defines with those items, else
            // builds one from the text; it is then appended, so its index is the next position in
            // AllEnums.
            if (!AllEnumsByItems.ContainsKey(s))
            {
                enItem = mcxs.GetEnumByItems(s, null);
                if (enItem == null )
                    enItem = new TUIMenuItemEnum(s);
                AllEnumsByItems.Add(s, enItem);
                AllEnums.Add(enItem);                
            }
            enItem = AllEnumsByItems[s];
            return AllEnums.IndexOf(enItem);
        }

        /// <summary>
        /// Position in AllParameters, i.e. the output parameter index; -1 for null or for items
        /// that were not kept.
        /// </summary>
        private int GetVarIdx(TUIMenuItem x)
        {
            return GetItemIdx<TUIMenuItem>(AllParameters, x, false, false);
        }

        /// <summary>
        /// A name that does not resolve to a kept parameter gives -1.
        /// </summary>
        protected int GetVarIdx(String cName)
        {
            return GetVarIdx( mcxs.GetItemByName(cName) );
        }

        /// <summary>
        /// Returns -1 for null or for keys never registered in OtherItems.
        /// </summary>
        protected int GetItemIdx(Object xItem)
        {
            if (xItem == null)
                return -1;
            int nIdx;
            if (!OtherItems.TryGetValue(xItem, out nIdx))
                nIdx = -1;
            return nIdx;
        }

        #endregion


   
    }
}
