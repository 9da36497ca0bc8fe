/*
 * Writes the configuration held by a ShapeInterface_v2 to an XML file. The file has a Template
 * root, an AppInfo block and a VarList of Var elements for parameters, analog and digital I/O,
 * alarms and status variables. SaveMCXWeb drives the export: it stores the interface in a field so
 * getFullGroup can walk the menu tree, switches the thread culture to en-US while writing, and
 * restores it afterwards. Every variable goes through SetTemplateInfo, which writes one Var
 * element through StreamWriterIndented. Utils1 supplies the loose number check, the I/O lookups
 * and the tab-indenting writer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Specialized;
using System.Threading;
using System.IO;                // For StreamWriter class
using System.Globalization;
using System.Web;

namespace MCXShape {
    /// <summary>
    /// User template
    /// </summary>
    public class MCXWebTemplate {
        /// <summary>
        /// Written as its integer value into each VarCat element, so the explicit numbers 1 to 4
        /// are what appear in the file and renumbering them changes the output.
        /// </summary>
        public enum en_TypeInformation {
            en_Parameters = 1,
            en_IO = 2,
            en_Alarm = 3,
            en_StatusVar = 4
        }

        // Save backup for current culture
        private CultureInfo OrigCultureInfo;
        /// <summary>
        /// Export settings read by SaveMCXWeb and the hidden-variable checks: the base Modbus
        /// indexes for analog and digital I/O, the packed-alarm switch and the HideVars list.
        /// </summary>
        public NetBiterTemplate.NetBiterTemplateConfig Config = new NetBiterTemplate.NetBiterTemplateConfig();
        public bool TranslatePaScale = false;
        public bool Pack = false;               // Don't insert end of lines for reducing template size
        /// <summary>
        /// Assigned only in SaveMCXWeb before any Var is written; getFullGroup reads it, so it
        /// relies on that assignment having happened first.
        /// </summary>
        ShapeInterface_v2 mcxs;

        /// <summary>
        /// Translate some special characters to comply with site requirements
        /// </summary>
        /// <param name="txt">Text to translate</param>
        /// <returns>Translated text</returns>
        public string RemoveSpaceMCXWeb(string txt) {
            // Spaces become underscores before HTML encoding, so "Set point" gives "Set_point" and
            // "a<b c" gives "a&lt;b_c".
            string tmp = txt;
            tmp = tmp.Replace(" ", "_");
            tmp = HttpUtility.HtmlEncode(tmp);
            return tmp;
        }

        /// <summary>
        /// Translate some special characters to comply with site requirements
        /// </summary>
        /// <param name="txt">Text to translate</param>
        /// <returns>Translated text</returns>
        public string Translate2MCXWeb(string txt) {
            string tmp = txt;
            // Percent must be escaped first, because the degree replacement below inserts %
            // characters that would otherwise turn into %25C2%25B0. Example: "10,5°" becomes
            // "10.5%C2%B0".
            tmp = tmp.Replace("%", "%25");
            tmp = tmp.Replace("°", "%C2%B0");
            // A decimal comma becomes a dot, so "-2,5" is written as "-2.5" whatever culture
            // produced it.
            tmp = tmp.Replace(",", ".");
            tmp = HttpUtility.HtmlEncode(tmp);
            return tmp;
        }

        public void WriteEnumTextValue(Utils1.StreamWriterIndented sw, string TextValues) {
            // Normalisation runs before the emptiness check, so the decision below depends on the
            // normalised list, not on the raw text.
            TextValues = Conversion.NormalizeEnumList(TextValues, false);

            string[] values = TextValues.Split(';');

            // Splitting an empty string yields one empty element, so the length of the string is
            // tested instead of the array; an empty list writes a self-closing VarEnumList.
            if (TextValues.Length > 0) {
                sw.Write("<VarEnumList>");
                for (int i = 0; i < values.Length; i++) {
                    if (i == (values.Length - 1))
                        sw.Write("<VarEnum>" + HttpUtility.HtmlEncode(values[i]) + "</VarEnum>");
                    else
                        sw.Write("<VarEnum>" + HttpUtility.HtmlEncode(values[i]) + "</VarEnum>");
                }
                sw.Write("</VarEnumList>");
            } else {
                sw.Write("<VarEnumList/>");
            }
        }

        /// <summary>
        /// Rebuilds the menu path of a parameter into the collection passed in and returns that
        /// same instance. It starts at the menu item found by variable name and walks up the
        /// parents, inserting each parent's description at the front so the outermost menu comes
        /// first. The walk stops below RootMenu, so the root's description is never included.
        /// Example: Root &gt; Settings &gt; Temperature &gt; item gives ["Settings",
        /// "Temperature"]. An unknown name leaves the collection empty.
        /// </summary>
        public StringCollection getFullGroup(StringCollection vGroup, Parameter x) {
            vGroup.Clear();
            TUIMenuItem m = mcxs.GetItemByName(x.VariableName);
            if (m != null) {
                for (; m.Parent != null && m.Parent != mcxs.RootMenu; m = m.Parent) {
                    vGroup.Insert(0, m.Parent.Description);
                }
            }
            return vGroup;
        }

        /// <summary>
        /// Decides whether an optional tag is written: null and empty count as absent, and any
        /// other text, even whitespace, counts as present.
        /// </summary>
        public bool isTagEnhanced(string sVal) {
            if (sVal == null || sVal == "")
                return false;
            return true;
        }

        /// <summary>
        /// Writes one complete Var element. Each tag is HTML-encoded where needed, and optional
        /// tags are skipped when their value is empty. Callers pass ModbusIndex already converted
        /// to zero-based. A bitmask of 0xFFFFFFFF means there is no mask tag at all.
        /// </summary>
        public void SetTemplateInfo(Utils1.StreamWriterIndented sw, int incrcounter, string VariableName, int ModbusIndex, string Unit, string TextEnumValues, string vType, string label, string Description, UInt32 bitmask, int Decimals, string min, string max, string vDefault, int RW, string vVisibility, int vAccess, bool bConst, StringCollection vGroup, string passstring, string AlarGroup, MCXWebTemplate.en_TypeInformation VarTypeInformation) {
            if (TextEnumValues == null)
                TextEnumValues = "";
            if (vDefault == null)
                vDefault = "";
            // VarShift is the number of trailing zero bits in the mask. For example, 0x00010000
            // gives 16, and 0x01000000 gives 24. A mask of 0 must be skipped because the loop
            // would never find a set bit. An all-ones mask is skipped because no mask is written
            // for it.
            int bitmaskBits = 0;
            if (bitmask != 0xFFFFFFFF)
                if (bitmask != 0) {
                    UInt32 mask = bitmask;
                    while ((mask & 1) == 0) {
                        bitmaskBits++;
                        mask >>= 1;
                    }
                }

            double ganancia, inicial;
            // Scale is 10 to the minus Decimals, so Decimals 2 gives 0.01 and Decimals 0 gives 1.
            // The offset is always 0. When called from SaveMCXWeb the culture is en-US, so 0.01 is
            // printed with a dot.
            ganancia = Math.Pow(10, -Decimals);
            inicial = 0;

            // The writer only indents at the start of a line, and nothing here ends the line until
            // the closing tag. As a result the whole Var element ends up on one line, and the +1
            // indent only affects later lines.
            sw.Write("<Var>"); sw.ChangeIndentLevel(+1);

            sw.Write("<VarName>" + HttpUtility.HtmlEncode(VariableName) + "</VarName>");
            // The enum value is cast to int, so for example alarms write <VarCat>3</VarCat>.
            sw.Write("<VarCat>" + ((int)VarTypeInformation).ToString() + "</VarCat>");
            sw.Write("<VarAddr>" + ModbusIndex + "</VarAddr>");
            if (isTagEnhanced(Unit))
                sw.Write("<VarUnit>" + HttpUtility.HtmlEncode(Unit) + "</VarUnit>");
            if (isTagEnhanced(vType))
                sw.Write("<VarType>" + HttpUtility.HtmlEncode(vType) + "</VarType>");
            if (isTagEnhanced(label))
                sw.Write("<VarLabel>" + HttpUtility.HtmlEncode(label) + "</VarLabel>");
            if (isTagEnhanced(Description))
                sw.Write("<VarDescr>" + HttpUtility.HtmlEncode(Description) + "</VarDescr>");
            // Parameters and analog I/O pass 0, which writes VarBitMask 0 with VarShift 0. Digital
            // I/O and packed alarms pass a single-bit mask. Unpacked alarms pass all ones, which
            // omits both tags.
            if (bitmask != 0xFFFFFFFF) {
                // The format "0" prints the unsigned value in plain decimal, so 0x80000000 is
                // written as 2147483648.
                sw.Write("<VarBitMask>" + bitmask.ToString("0") + "</VarBitMask>");
                sw.Write("<VarShift>" + bitmaskBits + "</VarShift>");
            }
            sw.Write("<VarScale>" + ganancia + "</VarScale>");
            sw.Write("<VarOffset>" + inicial + "</VarOffset>");
            sw.Write("<VarDecimal>" + Decimals + "</VarDecimal>");
            // isNumber looks only at the first character. Any text starting with a sign or digit
            // passes through Translate2MCXWeb; anything else falls back to 999 for the maximum and
            // 0 for the minimum.
            if (Utils1.isNumber(max))
                sw.Write("<VarMax>" + Translate2MCXWeb(max.ToString()) + "</VarMax>");
            else
                sw.Write("<VarMax>" + 999 + "</VarMax>");
            if (Utils1.isNumber(min))
                sw.Write("<VarMin>" + Translate2MCXWeb(min.ToString()) + "</VarMin>");
            else
                sw.Write("<VarMin>" + 0 + "</VarMin>");
            sw.Write("<VarDefault>" + Translate2MCXWeb(vDefault.ToString()) + "</VarDefault>");
            sw.Write("<VarAccess>" + vAccess + "</VarAccess>");
            // The flag is inverted on output: RW 0 writes VarRW 1, and every other value writes 0.
            // That includes the 9 that SaveMCXWeb passes for disabled parameters.
            if (RW == 0)
                sw.Write("<VarRW>1</VarRW>");
            else
                sw.Write("<VarRW>0</VarRW>");
            // Visibility is written without encoding here. Parameters and status variables
            // HtmlEncode it before the call, and I/O and alarms pass the literal "1".
            if (isTagEnhanced(vVisibility))
                sw.Write("<VarVisibility>" + vVisibility + "</VarVisibility>");
            sw.Write("<VarConstant>" + (bConst ? 1 : 0) + "</VarConstant>");
            WriteEnumTextValue(sw, TextEnumValues);

            // A non-empty group path becomes a VarGroupList with one VarGroup per level, outermost
            // first. An empty path writes a bare self-closing VarGroup instead of an empty list.
            if (vGroup.Count > 0) {
                sw.Write("<VarGroupList>");
                for (int i = 0; i < vGroup.Count; i++) {
                    if (i == (vGroup.Count - 1))
                        sw.Write("<VarGroup>" + HttpUtility.HtmlEncode(vGroup[i]) + "</VarGroup>");
                    else
                        sw.Write("<VarGroup>" + HttpUtility.HtmlEncode(vGroup[i]) + "</VarGroup>");
                }
                sw.Write("</VarGroupList>");
            } else {
                sw.Write("<VarGroup/>");
            }
            // Only alarms pass a non-empty value, namely their flag bits as a number, so other
            // variables get no VarAlarmGroup tag.
            if (AlarGroup != null && AlarGroup != "") {
                sw.Write("<VarAlarmGroup>" + AlarGroup.ToString() + "</VarAlarmGroup>");
            }
            // The indent is lowered before the closing tag, and WriteLine then ends the single
            // line that holds the whole Var element.
            sw.ChangeIndentLevel(-1);
            sw.WriteLine("</Var>");
            // incrcounter is a value parameter, so this increment stays local; SaveMCXWeb advances
            // its own counter after each call.
            incrcounter++;
        }

        /// <summary>
        /// If the text names an enum in the list, it is replaced by that enum's item names joined
        /// with semicolons. For example, enum "Mode" with items Off and Auto gives "Off;Auto".
        /// Unknown names, null, empty text and enums without items are returned unchanged.
        /// </summary>
        private string GetTextValuesFromEnumList(string sTextValues, List<TEnum> aEnums) {
            string vTextValues = sTextValues;
            if (sTextValues == null || sTextValues == string.Empty)
                return vTextValues;
            int idx = aEnums.FindIndex(itemEnum => itemEnum.Name == sTextValues);
            if (idx >= 0) {
                TEnum vEnum = aEnums[idx];
                if (vEnum.EnumItems.Count > 0) {
                    vTextValues = string.Empty;
                    for (int i = 0; i < vEnum.EnumItems.Count; i++) {
                        vTextValues += vEnum.EnumItems[i].Name;
                        if (i < (vEnum.EnumItems.Count - 1))
                            vTextValues += ";";
                    }
                }
            }
            return vTextValues;
        }

        /// <summary>
        /// Collects parameters depth-first in menu order. A menu with sub-items recurses into them,
        /// and a leaf that is a parameter is appended. Anything else, including a menu whose
        /// SubItems is null, adds nothing.
        /// </summary>
        private void AddParameterToOrderedList(TUIMenuItem m, List<Parameter> orderedParameterList) {
            if (m.IsMenu && m.SubItems != null) {
                foreach (TUIMenuItem subMenuItem in m.SubItems) {
                    AddParameterToOrderedList(subMenuItem, orderedParameterList);
                }
            } else {
                if (m.IsParam) {
                    orderedParameterList.Add(m.Param);
                }
            }
        }

        /// <summary>
        /// Writes the web template XML file with parameters, I/O, alarms and status variables.
        /// </summary>
        /// <returns>1 on success, -1 on failure</returns>
        public int SaveMCXWeb(ShapeInterface_v2 mcxs, string currPath, string xml, string fileName) {
            // Writes the whole template to currPath joined with xml. It returns 1 on success and
            // -1 if anything throws while the file is written. The sections always come in the
            // same order: parameters, analog inputs, digital inputs, digital outputs, analog
            // outputs, alarms, then status variables.
            MCXShapeData mcxData = mcxs.mcxData;

            // Must be set before getFullGroup is called in the parameter and status variable
            // loops.
            this.mcxs = mcxs;
            int incrcounter = 1;

            int j = 1;

            if (fileName == "")
                fileName = xml;

            string textValues;
            StringCollection vGroup = new StringCollection();
            vGroup.Clear();

            OrigCultureInfo = Thread.CurrentThread.CurrentCulture;
            // en-US makes every double printed below use a dot. Examples are VarScale 0.01 and the
            // min/max strings formatted with decimalStr. The original culture is restored in the
            // finally block, whether the export succeeds or fails.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            string fullpath = xml;

            // The parts are joined with a backslash. An empty currPath leaves xml as given, so it
            // is resolved relative to the process's current directory.
            if (currPath != String.Empty) {
                fullpath = currPath + "\\" + fullpath;
            }
            try {
                // Disposing the writer at the end of the using block flushes and closes the file
                // before the method returns 1.
                using (Utils1.StreamWriterIndented sw = new Utils1.StreamWriterIndented(fullpath)) {
                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    sw.WriteLine("<Template>");
                    sw.ChangeIndentLevel(+1);
                    sw.Write("<AppInfo>"); sw.ChangeIndentLevel(+1);
                    sw.Write("<AppName>" + HttpUtility.HtmlEncode(mcxData.AppName) + "</AppName>");
                    sw.Write("<AppDescr>" + HttpUtility.HtmlEncode(mcxData.AppDescription) + "</AppDescr>");
                    // AppID falls back to AppName when it is missing. Neither AppID nor AppVer is
                    // HTML-encoded, unlike AppName and AppDescr.
                    if (mcxData.AppID != null && mcxData.AppID != "")
                        sw.Write("<AppID>" + mcxData.AppID + "</AppID>");
                    else
                        sw.Write("<AppID>" + mcxData.AppName + "</AppID>");
                    sw.Write("<AppVer>" + mcxData.AppVersion + "</AppVer>");
                    // The double 1.0 is concatenated as text, which prints "1" rather than "1.0".
                    sw.Write("<TemplateVer>" + 1.0 + "</TemplateVer>");
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</AppInfo>");

                    sw.WriteLine("<VarList>"); sw.ChangeIndentLevel(+1);

                    //**************** Write Parameters to User Template *******************/
                    //Start list of PARAMS
                    j = 5;
                    // order parameters into groups as they were in the setup menu.
                    // order groups in the same order as the menu order. 
                    List<Parameter> orderedParameterList = new List<Parameter>();
                    orderedParameterList.Clear();
                    // Only top-level menus are walked, and four setup menus are excluded by
                    // variable name together with everything beneath them.
                    foreach (var menuItem in mcxs.RootMenu.SubItems) {
                        // do not export ED Setup
                        if (menuItem.VariableName != "MNU_EDF" && menuItem.VariableName != "MNU_ED4" && menuItem.VariableName != "MNU_ED3" && menuItem.VariableName != "MNU_internal_Devices")
                        {
                            AddParameterToOrderedList(menuItem, orderedParameterList); // recursive
                        }
                    }

                    vGroup.Clear();
                    // Filters are applied in order. Parameters linked to another are skipped. The
                    // rest are resolved through getParamOrLinkedParam, then dropped if their
                    // dependence is not met, if they are status variables (these are exported in
                    // the STV section), or if HideVars hides them.
                    for (int i = 1; i <= orderedParameterList.Count; i++) {
                        Parameter x = orderedParameterList[i - 1];
                        if (x.Link >= 0)
                            continue;
                        x = mcxData.getParamOrLinkedParam(x);
                        if (!UsefulFunctions.IsValidForDependence(mcxData, x.Dependence))
                            continue;
                        if (x.StatusVarSelected)
                            continue;
                        if (isHiddenVar(x))
                            continue;
                        double VarMin, VarMax;
                        // The absolute limits come back as doubles and are formatted with a mask
                        // of Decimals zeros. For example, Decimals 2 gives "0.00", so -5 is
                        // written as "-5.00".
                        ConversionBasic.GetParamAbsoluteMinMax(mcxData, x, out VarMin, out VarMax);
                        String decimalStr = "0";
                        if (x.Decimals > 0) {
                            decimalStr += ".";
                            for (int k1 = 0; k1 < x.Decimals; k1++)
                                decimalStr += "0";
                        }

                        // The same collection instance is cleared and refilled for every
                        // parameter.
                        vGroup = getFullGroup(vGroup, x);


                        string Visibility = HttpUtility.HtmlEncode(x.Visibility); // websites are blocking the &lt character. BCMXSHAPES-450

                        // An empty visibility defaults to "1". In the call below, disabled
                        // parameters get RW 9, which becomes VarRW 0. Level is used both as access
                        // and as the password text, and the bitmask is 0.
                        if (Visibility == "") {
                            Visibility = "1";
                        }
                        // the x.Level, which indicates the password 
                        SetTemplateInfo(sw, incrcounter, x.VariableName, x.ModbusIndex - 1, x.Unit, x.TextValues, "s16", x.Label, x.Description, 0, x.Decimals, VarMin.ToString(decimalStr), VarMax.ToString(decimalStr), x.DefaultValue, x.Enabled ? x.RW : 9, Visibility, x.Level, x.Enabled, vGroup, x.Level.ToString("0"), "", en_TypeInformation.en_Parameters);

                        // This counter advances once per exported variable across all sections.
                        incrcounter++;
                    }
                    //End list of PARAMS
                    //Start list of IO

                    //ANALOG INPUT
                    j = 1;
                    // Every analog input shares the fixed group path "I/O" > "AI".
                    vGroup.Clear();
                    vGroup.Add("I/O");
                    vGroup.Add("AI");
                    // Each analog input has its own register, BaseAIIndex + i - 1. For example,
                    // with base 100, AI3 is written at address 102. Unused inputs and inputs whose
                    // TypeCode is "NO" are skipped, and the label stays "AI" plus the input
                    // number.
                    for (int i = 1; i <= mcxData.AnalogInputInstance.AvailableAnalogInputNumber; i++) {
                        AnalogInputConfig ai = mcxData.AnalogInputInstance.AIConfigList[i - 1];
                        string AIDescr = "AI" + i;

                        if (ai.VariableName != "" && ai.VariableName != "AI_Not_Used" && ai.TypeCode != "NO") {
                            // The description comes from the function list entry whose
                            // FunctionDefine matches the variable name, or is the name itself if
                            // there is none.
                            AIDescr = Utils1.GetIODescr(mcxData.AnalogInputInstance.AIFunctionList, ai.VariableName);
                            SetTemplateInfo(sw
                                            , incrcounter
                                            , ai.VariableName
                                            , (int)(Config.BaseAIIndex + i - 1)
                                            , ""     // Unit
                                            , ""     // TextValues
                                            , "s16"  // VarType
                                            , "AI" + i
                                            , AIDescr
                                            , 0  // Bitmask
                                            , ai.DecimalNumber
                                            , ai.MinValue
                                            , ai.MaxValue
                                            , "0"        // Default Value
                                            , 1     // RW
                                            , "1"    // Visibility
                                            , 0      //  Access
                                            , true   //  Constant
                                            , vGroup //  Group
                                            , "0"     //  Password
                                            , ""     //  AlarmGroup
                                            , en_TypeInformation.en_IO);
                            incrcounter++;
                        }
                    }

                    //DIGITAL INPUT
                    j = 1;
                    vGroup.Clear();
                    vGroup.Add("I/O");
                    vGroup.Add("DI");
                    // The two-state text list is shared by digital inputs and outputs, whose
                    // min/max are 0 and 1.
                    textValues = "Off" + ";" + "On";
                    for (int i = 1; i <= mcxData.DigitalInputInstance.AvailableDigitalInputNumber; i++) {
                        DigitalIOConfig di = mcxData.DigitalInputInstance.DIConfigList[i - 1];
                        string DIDescr = "DI" + i;

                        if (di.VariableName != "" && di.VariableName != "DI_Not_Used") {
                            int j2 = (i - 1);
                            // All digital inputs share the register at BaseDIIndex, and each one
                            // has its own bit. The bit within a byte is (i-1)%8, and the bytes are
                            // counted from the most significant end. DI1 gives 0x01000000 (shift
                            // 24). DI10 gives (1<<1)<<16 = 0x00020000 (shift 17). DI25 gives 1
                            // (shift 0). For DI8 the int result is negative, and the UInt32 cast
                            // turns it back into 0x80000000.
                            j2 = (1 << j2 % 8) << (8 * (3 - j2 / 8));
                            DIDescr = Utils1.GetIODescr(mcxData.DigitalInputInstance.DIFunctionList, di.VariableName);
                            SetTemplateInfo(sw
                                            , incrcounter
                                            , di.VariableName
                                            , (int)Config.BaseDIIndex
                                            , ""     // Unit
                                            , textValues
                                            , "u32"  // VarType
                                            , "DI" + i
                                            , DIDescr
                                            , (UInt32)j2 //  Bitmask
                                            , 0      //      Decimals
                                            , "0"    //   Min
                                            , "1"    //    Max
                                            , "0"    //    Default Value
                                            , 1      //    RW
                                            , "1"    //Visibility
                                            , 0      //  Access
                                            , true   //  Constant
                                            , vGroup //  Group
                                            , "0"    //  Password
                                            , ""     //  AlarmGroup
                                            , en_TypeInformation.en_IO);
                            incrcounter++;
                        }
                    }

                    //DIGITAL OUTPUT
                    vGroup.Clear();
                    // Every digital output shares the fixed group path "I/O" > "DO".
                    vGroup.Add("I/O");
                    vGroup.Add("DO");
                    for (int i = 1; i <= mcxData.DigitalOutputInstance.AvailableDigitalOutputNumber; i++) {
                        DigitalIOConfig dout = mcxData.DigitalOutputInstance.DOConfigList[i - 1];
                        string DODescr = "DO" + i;

                        if (dout.VariableName != "" && dout.VariableName != "DO_Not_Used") {
                            int j3 = (i - 1);
                            // Uses the same byte-reversed bit layout as the digital inputs, all
                            // within the register at BaseDOIndex.
                            j3 = (1 << j3 % 8) << (8 * (3 - j3 / 8));
                            DODescr = Utils1.GetIODescr(mcxData.DigitalOutputInstance.DOFunctionList, dout.VariableName);
                            SetTemplateInfo(sw
                                            , incrcounter
                                            , dout.VariableName
                                            , (int)Config.BaseDOIndex
                                            , ""     // Unit
                                            , textValues
                                            , "u32"            // VarType
                                            , "DO" + i
                                            , DODescr
                                            , (UInt32)j3 //  Bitmask
                                            , 0      //  Decimals
                                            , "0"    //  Min
                                            , "1"    //  Max
                                            , "0"    //   Default Value
                                            , 1      //  RW
                                            , "1"    //  Visibility
                                            , 0      //  Access
                                            , true   //  Constant
                                            , vGroup //  Group
                                            , "0"     //  Password
                                            , ""     //  AlarmGroup
                                            , en_TypeInformation.en_IO);
                            incrcounter++;
                        }
                    }

                    //ANALOG OUTPUT
                    j = 1;
                    vGroup.Clear();
                    vGroup.Add("I/O");
                    vGroup.Add("AO");
                    // Each analog output has its own register, BaseAOIndex + i - 1. Decimals, min
                    // and max are fixed at 0, so the min/max fallbacks in SetTemplateInfo are not
                    // reached.
                    for (int i = 1; i <= mcxData.AnalogOutputInstance.AvailableAnalogOutputNumber; i++) {
                        AnalogOutputConfig ao = mcxData.AnalogOutputInstance.AOConfigList[i - 1];
                        string AODescr = "AO" + i;

                        if (ao.VariableName != "" && ao.VariableName != "AO_Not_Used") {
                            AODescr = Utils1.GetIODescr(mcxData.AnalogOutputInstance.AOFunctionList, ao.VariableName);
                            SetTemplateInfo(sw
                                            , incrcounter
                                            , ao.VariableName
                                            , (int)(Config.BaseAOIndex + i - 1)
                                            , ""     // Unit
                                            , ""     // TextValues
                                            , "s16"  // VarType
                                            , "AO" + i
                                            , AODescr
                                            , 0  // Bitmask
                                            , 0      // Decimals
                                            , "0"    //  Min
                                            , "0"    //  Max
                                            , "0"    // Default Value
                                            , 1      // RW
                                            , "1"    // Visibility
                                            , 0      //  Access
                                            , true   //  Constant
                                            , vGroup //  Group
                                            , "0"    //  Password
                                            , ""     //  AlarmGroup
                                            , en_TypeInformation.en_IO);
                            incrcounter++;
                        }
                    }

                    // Alarms
                    int i_min = 0;
                    // Finds the smallest ModbusIndex among alarms whose dependence is met. 0
                    // doubles as "nothing seen yet", so the first valid alarm always sets it.
                    for (int i1 = 0; i1 < mcxData.AlarmList.Count; i1++) {
                        Alarm a = mcxData.AlarmList[i1];
                        if (!UsefulFunctions.IsValidForDependence(mcxData, a.Dependence))
                            continue;
                        if (i_min == 0)
                            i_min = a.ModbusIndex;
                        else {
                            if (a.ModbusIndex < i_min)
                                i_min = a.ModbusIndex;
                        }
                    }

                    int ii = j;
                    int jj = 0;
                    vGroup.Clear();
                    vGroup.Add("Alarm");

                    // In packed mode, two consecutive alarm registers share one 32-bit variable.
                    // Unlike the unpacked branch, this one does not filter on AlarmEnabled or on
                    // hidden variables.
                    if (Config.ExportAlarmsAsPackedArray) {
                        // BCMXSHAPES-303 Pack alarm mask each two values, the first of each pair uses the upper 16 bits
                        int index = 0;
                        int len = mcxData.AlarmList.Count;
                        for (int i = 1; i <= len; i++) {
                            Alarm a = mcxData.AlarmList[i - 1];
                            if (!UsefulFunctions.IsValidForDependence(mcxData, a.Dependence))
                                continue;
                            int mask;
                            Int32.TryParse(a.VarMask, out mask);
                            // Parity is taken relative to i_min. An even offset keeps its own
                            // index and sets bit VarMask+16. An odd offset uses the previous index
                            // and sets bit VarMask. Example with i_min 200: an alarm at 202 with
                            // VarMask "2" gives mask 0x40000 at address 201, and an alarm at 203
                            // with VarMask "2" gives mask 4, also at address 201. If VarMask does
                            // not parse, the mask is bit 0 or bit 16.
                            if ((a.ModbusIndex - i_min) % 2 == 0) {
                                index = a.ModbusIndex;
                                mask = 1 << (mask + 16);
                            } else {
                                index = a.ModbusIndex - 1;
                                mask = 1 << mask;
                            }
                            // The flag bits are Buzzer (1), WarningRele (2), AlarmRele (4) and
                            // ActiveWithUnitOff (8). For example, buzzer plus alarm relay gives 5,
                            // which is written as VarAlarmGroup.
                            jj = (a.Buzzer ? 1 : 0);
                            jj += (a.WarningRele ? 1 : 0) << 1;
                            jj += (a.AlarmRele ? 1 : 0) << 2;
                            jj += (a.ActiveWithUnitOff ? 1 : 0) << 3;
                            SetTemplateInfo(sw
                                            , incrcounter
                                            , a.VariableName
                                            , index - 1
                                            , ""         // Unit
                                            , ""         // TextValues
                                            , "u32"                // Data type
                                            , a.Label
                                            , a.Description
                                            , (UInt32)mask   // Bitmask
                                            , 0          // Decimals
                                            , "0"        // Min
                                            , "0"        // Max
                                            , "0"        // Default value
                                            , 1          // RW
                                            , "1"        // Visibility
                                            , 0          // Access
                                            , true       // Constant
                                            , vGroup     // Group
                                            , "0"        // Password
                                            , jj.ToString("")         // Alarm Group
                                            , en_TypeInformation.en_Alarm);
                            incrcounter++;
                        }
                    } else {
                        // In unpacked mode, each alarm that is enabled ("1"), has its dependence
                        // met and is not hidden gets its own zero-based register. It is passed
                        // uint.MaxValue as the mask, so no VarBitMask or VarShift is written.
                        for (int i1 = 0; i1 < mcxData.AlarmList.Count; i1++) {
                            Alarm a = mcxData.AlarmList[i1];
                            if (!UsefulFunctions.IsValidForDependence(mcxData, a.Dependence))
                                continue;
                            if (a.AlarmEnabled != "1")
                                continue;
                            if (isHiddenVar(a))
                                continue;
                            jj = (a.Buzzer ? 1 : 0);
                            jj += (a.WarningRele ? 1 : 0) << 1;
                            jj += (a.AlarmRele ? 1 : 0) << 2;
                            jj += (a.ActiveWithUnitOff ? 1 : 0) << 3;
                            SetTemplateInfo(sw
                                            , incrcounter
                                            , a.VariableName
                                            , a.ModbusIndex - 1
                                            , ""         // Unit
                                            , ""         // TextValues
                                            , "u32"                // Data type
                                            , a.Label
                                            , a.Description
                                            , uint.MaxValue   // Bitmask
                                            , 0          // Decimals
                                            , "0"        // Min
                                            , "0"        // Max
                                            , "0"        // Default value
                                            , 1          // RW
                                            , "1"        // Visibility
                                            , 0          // Access
                                            , true       // Constant
                                            , vGroup     // Group
                                            , "0"        // Password
                                            , jj.ToString("")         // Alarm Group
                                            , en_TypeInformation.en_Alarm);
                            incrcounter++;
                        }
                    }

                    j = ii;

                    j = j + 1;
                    int l = j; //PLOTS

                    //Start list of STVs
                    vGroup.Clear();
                    vGroup.Add("STV");
                    String varName = "";

                    // Walks ParamList in list order, not menu order, and exports only the
                    // parameters marked as status variables that are not linked and whose
                    // dependence is met.
                    for (int i = 1; i <= mcxData.ParamList.Count; ++i) //STATUS VAR
                    {
                        Parameter x = mcxData.ParamList[i - 1];
                        if (x.Link >= 0)
                            continue;

                        if (!UsefulFunctions.IsValidForDependence(mcxData, x.Dependence))
                            continue;
                        if (!x.StatusVarSelected)
                            continue;
                        // This writes "0" into the shared Parameter object itself, so the default
                        // stays changed after the export.
                        if (x.DefaultValue == null || x.DefaultValue == String.Empty)
                            x.DefaultValue = "0";

                        vGroup.Clear();

                        // The return value is not needed because getFullGroup fills the collection
                        // that is passed in.
                        getFullGroup(vGroup, x);



                        // The fallbacks use the 1-based list position: position 7 gives name
                        // "SV_007" and label "ST7".
                        if (x.VariableName != null && x.VariableName != "")
                            varName = x.VariableName;
                        else
                            varName = "SV_" + i.ToString("000");

                        String Label;

                        if (x.Label == null || x.Label == "")
                            Label = "ST" + i.ToString();
                        else
                            Label = x.Label;

                        string Visibility = HttpUtility.HtmlEncode(x.Visibility); // websites are blocking the &lt character. BCMXSHAPES-450

                        if (Visibility == "") {
                            Visibility = "1";
                        }

                        // TextValues may hold the name of an enum rather than a list, so it is
                        // expanded to the item names first.
                        var textValuesFromStatusVars = GetTextValuesFromEnumList(x.TextValues, mcxData.Enums);
                        SetTemplateInfo(sw, incrcounter, varName, x.ModbusIndex - 1, x.Unit, textValuesFromStatusVars, x.VarType, Label, x.Description, 0, x.Decimals, x.Min, x.Max, x.DefaultValue, x.RW, Visibility, 0, false, vGroup, "0", "", en_TypeInformation.en_StatusVar);

                        incrcounter++;
                    }
                    //End list of STVs
                    j = ii;
                    j = j + 1;
                    // Both indent decrements must match the two increments after Template and
                    // VarList, so the closing tags line up with their openers.
                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</VarList>");

                    sw.ChangeIndentLevel(-1);
                    sw.WriteLine("</Template>");
                }
            } catch (Exception) {
                // Any exception, including failing to open the file, gives -1. The finally block
                // still restores the culture before the method returns.
                return -1;
            } finally {
                Thread.CurrentThread.CurrentCulture = OrigCultureInfo;
            }
            return 1;
        }

        /// <summary>
        /// Check if the variable has to be exported to the MCM templates
        /// </summary>
        protected bool isHiddenVar(Parameter a) {
            // Each HideVars entry is either a numeric start address or a variable name. A numeric
            // entry hides the ModbusIndex range [start, start+count); for example, "300" with
            // count 4 hides 300 to 303. A non-numeric entry hides the variable with exactly that
            // name.
            int i = -1;
            for (int ih = 0; ih < Config.HideVars.Count; ih++) {
                string address = Config.HideVars[ih].address;
                if (Int32.TryParse(address, out i)) {
                    if (a.ModbusIndex >= i && a.ModbusIndex < i + Config.HideVars[ih].count)
                        return true;
                } else {
                    if (address == a.VariableName)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Check if the variable has to be exported to the MCM templates
        /// </summary>
        private bool isHiddenVar(Alarm a) {
            // Applies the same address-range or name rule as the Parameter overload, using the
            // alarm's ModbusIndex and VariableName.
            int i = -1;
            for (int ih = 0; ih < Config.HideVars.Count; ih++) {
                string address = Config.HideVars[ih].address;
                if (Int32.TryParse(address, out i)) {
                    if (a.ModbusIndex >= i && a.ModbusIndex < i + Config.HideVars[ih].count)
                        return true;
                } else {
                    if (address == a.VariableName)
                        return true;
                }
            }
            return false;
        }

        private string TranslateParamValToText(string s) {
            CultureInfo OldCultureInfo = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = OrigCultureInfo;

            string culture_format = (2.3).ToString().Substring(1, 1);
            s = s.Replace(".", culture_format);
            //Remove delimiters
            s = s.Replace(culture_format, "");

            Thread.CurrentThread.CurrentCulture = OldCultureInfo;
            return s;
        }


        public class THideVar {
            public int address;
            public int count;

            public THideVar() {
            }
        }

        public class TExportedVar {
            public string VariableName;

            public TExportedVar() {
            }
        }
    }

    /// <summary>
    /// Some helpful functions
    /// </summary>
    public class Utils1 {
        /// <summary>
        /// Looks only at the first character: a sign or a digit is enough. So "12abc" and "-"
        /// return true, while null, "" and ".5" return false.
        /// </summary>
        public static bool isNumber(string p) {
            if (p == null || p.Length < 1)
                return false;
            if (p[0] == '-' || p[0] == '+' || ((p[0] >= '0') && p[0] <= '9'))
                return true;
            return false;
        }
        /// <summary>
        /// Returns the description of the first entry whose FunctionDefine equals FnName. If
        /// nothing matches, it returns FnName itself, so the caller always gets text.
        /// </summary>
        public static string GetIODescr(List<IOFunction> lst, string FnName) {
            string Descr = FnName;
            foreach (IOFunction ioFn in lst) {
                if (ioFn.FunctionDefine == FnName) {
                    Descr = ioFn.FunctionDescription;
                    break;
                }
            }
            return Descr;
        }
        /// <summary>
        /// Returns the FunctionCode of the first matching entry, or FnName itself when nothing
        /// matches.
        /// </summary>
        public static string GetIOCode(List<IOFunction> lst, string FnName) {
            string FnCode = FnName;
            foreach (IOFunction ioFn in lst) {
                if (ioFn.FunctionDefine == FnName) {
                    FnCode = ioFn.FunctionCode;
                    break;
                }
            }
            return FnCode;
        }

        /// <summary>
        /// Unlike the two lookups above, this returns null when no entry's FunctionDefine matches.
        /// </summary>
        public static IOFunction GetIOFunction(List<IOFunction> lst, string FnName) {
            string FnCode = FnName;
            foreach (IOFunction ioFn in lst) {
                if (ioFn.FunctionDefine == FnName) {
                    return ioFn;
                }
            }
            return null;
        }
        /// <summary>
        /// A StreamWriter that puts tabs in front of each new line according to the current indent
        /// level. Write adds the tabs only when it is the first write on a line. WriteLine ends the
        /// line unless PackSize is set, so several Write calls followed by one WriteLine produce
        /// one indented line.
        /// </summary>
        public class StreamWriterIndented : StreamWriter {
            int CurrIndent;
            public bool PackSize = false;
            bool IsANewLine;
            public StreamWriterIndented(string s)
                : base(s) {
                // The field initializer has already set PackSize to false when this body runs, so
                // output always starts at the beginning of a line.
                CurrIndent = 0;
                if (PackSize)
                    IsANewLine = false;
                else
                    IsANewLine = true;

            }
            /// <summary>
            /// Repeats s n times; n of 0 or less gives an empty string.
            /// </summary>
            private string StringDup(string s, int n) {
                string res = "";
                while (n-- > 0)
                    res += s;
                return res;
            }
            /// <summary>
            /// The level is clamped at 0, so an extra decrement cannot produce negative
            /// indentation.
            /// </summary>
            public void ChangeIndentLevel(int iChange) {
                CurrIndent += iChange;
                if (CurrIndent < 0) CurrIndent = 0;
            }
            public override void Write(string s) {
                // Tabs are added only once per line, using the indent level in force when the
                // line's first text is written.
                if (IsANewLine) {
                    IsANewLine = false;
                    base.Write(StringDup("\t", CurrIndent));
                }
                base.Write(s);
            }
            public override void WriteLine(string s) {
                Write(s);
                // With PackSize set, no newline is written and IsANewLine never becomes true
                // again, so all later output stays on one unindented line.
                if (!PackSize) {
                    base.WriteLine();
                    IsANewLine = true;
                }
            }
        }

    }
}
