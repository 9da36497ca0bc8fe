/*
 * Turns a shape's menu tree, parameters, enums, alarms, strings and virtual I/O functions into a
 * set of generated C sources and one string resource file per language. ConversionA first gathers
 * everything into the shared All* lists and reorders the parameters so persistent ones come first.
 * It then builds the index tables (units, enum ranges, text ids, visibility rule ids) that every
 * generator reads. Each Generate* method appends to the shared output builder, which ConversionA
 * replaces before each call and then writes to its own file. The _ID, _MBAddr, text and rule
 * numbers emitted in one file must match those in the others, so the generators run only after
 * collection and indexing are complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Globalization;
using System.Web;

namespace MCXShape  {
  /// <summary>
  /// Rows in the different output files refer to each other by position, so the lists below are
  /// built once per conversion in ConversionA and are only read by the generators afterwards.
  /// </summary>
  internal class GenerateAGF: Conversion {

    //Generated file
    protected StringBuilder output;

    //list of menu order as they appear in shape
    protected List<TUIMenuItem> AllMenus;                           //menus used in shape
    /// <summary>
    /// After ConversionA reorders it, persistent parameters come first and the rest follow. A
    /// parameter's position here is its _ID value and its row in ParamField.
    /// </summary>
    protected List<TUIMenuItem> AllParameters;                      //all Variables/parameter (subset of MUnits)
    /// <summary>
    /// Keyed by the enum description string, so parameters with the same description share one enum
    /// and one slice of EnumList. AssignAllEnumsIndex and the EnumList writer in GenerateParams
    /// both iterate this same dictionary, which keeps their positions aligned.
    /// </summary>
    protected Dictionary<string, TUIMenuItemEnum> AllEnums;         //all enums, with a dictionary between desrs and MUnit
    /// <summary>
    /// A position in this list is the string id used in the .rc files, and slot 0 holds null for
    /// the empty text. Entries are not deduplicated, and GetTextIdx returns the first position of
    /// an item.
    /// </summary>
    protected List<TUIMenuItem> AllTextIdx;                         //menu, param, enumlist, alarms - used to get th eIndex of a text in ResTables
    /// <summary>
    /// Slot 0 is null and means no rule. An expression's position is the id written into MenuList,
    /// ParamField and EnumList and tested by the generated CheckVisibilityRules.
    /// </summary>
    protected List<string> AllVisibilityRules;                      //all visibility rule expressions
    protected List<TUIMenuItemString> AllStrings;                   //string variables list
    protected List<TUIMenuItemAlarm> AllAlarms;                     //all alarms
    /// <summary>
    /// Enabled and active entries are also appended to AllParameters, so they get _ID values and
    /// ParamField rows like any other parameter.
    /// </summary>
    protected List<TUIMenuItemIO> AllVirtualIO;                     //all virtual I/O functions

    /// <summary>
    /// Maps VariableName to its position in the reordered AllParameters. GenerateMenu uses it both
    /// to tell which menu children are parameters and to get their row numbers.
    /// </summary>
    protected Dictionary<string, int> AllParametersIndex;           //index for each parameter
    /// <summary>
    /// Holds the inclusive first and last EnumList positions for each enum description. An enum
    /// with no items gets an end of start - 1.
    /// </summary>
    protected Dictionary<string, int> AllEnumsStart;                //Start and end index for each enum
    protected Dictionary<string, int> AllEnumsEnd;                  //


    //number of immediate persistent parameters in AllParameters variable, (the others are delayedPersistent)
    protected int NumPersistent = 0;  




    //--------------------------------------------------------------------------
    // properties
    //--------------------------------------------------------------------------
    protected ShapeInterface_v2 mcxs { get { return mcxs_v2; } }

    
    
    
    
    //--------------------------------------------------------------------------
    // main conversion method
    //--------------------------------------------------------------------------
    protected override void ConversionA() {
      // build list of ALL variables, menus, enums, alarms
      AllMenus = new List<TUIMenuItem>();
      AllParameters = new List<TUIMenuItem>();
      AllParametersIndex = new Dictionary<string, int>();
      // The menus to export come from a semicolon-separated list of names; when none is
      // configured, the root menu alone is used. Empty segments are dropped and names that resolve
      // to nothing are skipped, so "MenuA;;MenuB" yields two roots.
      string filter = mcxs.mcxData.AGFUIMenuName;
      if (string.IsNullOrEmpty(mcxs.mcxData.AGFUIMenuName)) filter = mcxs.RootMenu.VariableName;
      string[] menuNames = filter.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
      TUIMenuItem x;
      foreach (string filterName in menuNames) {
        x = mcxs.GetItemByName(filterName);
        if (x != null) {
          AllMenus.Add(x);
          CollectAllMenusAndParameters(x);
        }
      }
      // CollectAllIO appends to the AllParameters list that the menu walk filled, skipping items
      // that are already in it by reference.
      CollectAllAlarms();
      CollectAllStrings();

      CollectAllIO();

      //remove dupilcated items
      Dictionary<string, TUIMenuItem> AllParams_NODUP = new Dictionary<string, TUIMenuItem>();
      foreach (TUIMenuItem i in AllParameters) {
        if (!AllParams_NODUP.ContainsKey(i.VariableName)) AllParams_NODUP.Add(i.VariableName, i);
      }
      //create and sort param list: first the persistent, then non persistent
      AllParameters = new List<TUIMenuItem>();
      List<TUIMenuItem> persistent = new List<TUIMenuItem>();
      List<TUIMenuItem> notPersistent = new List<TUIMenuItem>();
      // The final order follows mcxData.ParamList, taking only entries whose Link is -1, and then
      // the virtual I/O in AllVirtualIO order. Collected parameters that appear in neither are
      // left out. A parameter counts as persistent only if it is persistent, enabled and not
      // read-only, so a read-only persistent parameter lands in the second group.
      for (int i = 0; i < mcxData.ParamList.Count(); i++) {
        if (mcxData.ParamList[i].Link == -1) {
          TUIMenuItem mitem;
          if (AllParams_NODUP.TryGetValue(mcxData.ParamList[i].VariableName, out mitem)) {
            if (mitem.IsPersistent && mitem.IsEnabled && !mitem.IsReadOnly) persistent.Add(mitem); else notPersistent.Add(mitem);
          }
        }
      }
      for (int i = 0; i < AllVirtualIO.Count; i++) {
        TUIMenuItem mitem;
        if (AllParams_NODUP.TryGetValue(AllVirtualIO[i].VariableName, out mitem)) {
          if (mitem.IsPersistent && mitem.IsEnabled && !mitem.IsReadOnly) persistent.Add(mitem); else notPersistent.Add(mitem);
        }
      }
      // NumPersistent marks the prefix of AllParameters that GenerateDefines reports as
      // PARAM_ARRAY_SIZE and hashes into PARAMS_CRC. For example, 12 qualifying parameters out of
      // 30 gives ids 0-11 persistent and 12-29 not.
      NumPersistent = persistent.Count;
      AllParameters.AddRange(persistent);
      AllParameters.AddRange(notPersistent);
      // Filled only after reordering, so the stored positions equal the _ID defines and the
      // ParamField rows.
      for (int i = 0; i < AllParameters.Count; i++) {
        AllParametersIndex.Add(AllParameters[i].VariableName, i);
      }
      // The order matters. Units and enums are read from the final AllParameters, and
      // AssignAllTextIndex walks AllEnums, so enums must exist first. All four steps must finish
      // before any generator runs, because the generators only look these tables up.
      CollectReferredItems();
      AssignAllEnumsIndex();
      AssignAllTextIndex();
      AssignAllVRIndex();
      // generate c code
      output = new StringBuilder();
      // Every generator appends to the shared output field, so a fresh builder is assigned before
      // each call; reusing the old one would repeat the previous file's content in the next file.
      GenerateDefines();
      File.WriteAllText(ConversionPath + "\\AGF_Define.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateMenu();
      File.WriteAllText(ConversionPath + "\\AGF_MenuDef.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateParams();
      File.WriteAllText(ConversionPath + "\\AGF_Params_UI.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateAlarms();
      File.WriteAllText(ConversionPath + "\\AGF_Alarm.c", output.ToString(), Encoding.UTF8);
      
      output = new StringBuilder();
      GenerateStatusVar();
      File.WriteAllText(ConversionPath + "\\AGF_StatusVar.c", output.ToString(), Encoding.UTF8);


      output = new StringBuilder();
      GenerateAI();
      File.WriteAllText(ConversionPath + "\\AGF_Analog_Input.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateAO();
      File.WriteAllText(ConversionPath + "\\AGF_Analog_Output.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateDI();
      File.WriteAllText(ConversionPath + "\\AGF_Digital_Input.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateDO();
      File.WriteAllText(ConversionPath + "\\AGF_Digital_Output.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateVIO();
      File.WriteAllText(ConversionPath + "\\AGF_IO.c", output.ToString(), Encoding.UTF8);

      output = new StringBuilder();
      GenerateVisibilityRules();
      File.WriteAllText(ConversionPath + "\\AGF_Visibility.c", output.ToString(), Encoding.UTF8);
      
      output = new StringBuilder();
      GenerateStrings();
      File.WriteAllText(ConversionPath + "\\AGF_Strings.c", output.ToString(), Encoding.UTF8);

      // One .rc file is written per checked language, named by the language code. The string ids
      // are the same in every language because they all come from AllTextIdx.
      for (int i = 0; i < mcxs.LanguageList.Count; i++) {
        if (mcxs.LanguageList[i].Checked) {
          output = new StringBuilder();
          GenerateTextRC(i, mcxs.LanguageList[i]);
          File.WriteAllText(ConversionPath + "\\AGF_text_" + mcxs.LanguageList[i].Code + ".rc", output.ToString(), Encoding.UTF8);
        }
      }

      output = new StringBuilder();
      GenerateQuickSettings();
      // An empty result means there are no quick settings. In that case any existing
      // AGF_QuickSettings.c in the folder is deleted, so the output set matches the shape.
      if (output.Length > 0) File.WriteAllText(ConversionPath + "\\AGF_QuickSettings.c", output.ToString(), Encoding.UTF8);
      else if (File.Exists(ConversionPath + "\\AGF_QuickSettings.c")) File.Delete(ConversionPath + "\\AGF_QuickSettings.c");

      SaveSetEnviromentFile();
      SaveCompileResourceFile();
    }


    /// <summary>
    /// Walks the menu tree depth-first, counting only enabled items that the shape reports as
    /// active. All direct submenus of a menu are appended to AllMenus before any of them is
    /// descended into, so siblings sit next to each other. GenerateMenu's fallback for menus
    /// without parameters depends on that contiguity. Parameters already present (by reference) are
    /// not added again.
    /// </summary>
    protected virtual void CollectAllMenusAndParameters(TUIMenuItem Menu) {
      if (Menu.SubItems != null) {
        List<TUIMenuItem> Menus = new List<TUIMenuItem>();
        foreach (TUIMenuItem item in Menu.SubItems) {
          // A disabled or inactive submenu is never added to Menus, so its whole subtree is
          // skipped as well.
          if (item.IsEnabled && mcxs.IsActive(item)) {
            if (item.IsParam) {
              if (!AllParameters.Contains(item)) AllParameters.Add(item);
            } else
              if (item.IsMenu) {
                if (!AllMenus.Contains(item)) AllMenus.Add(item);
                Menus.Add(item);
              }
          }
        }

        // Recursion happens after the loop, which is why all siblings are recorded before any
        // grandchildren.
        foreach (TUIMenuItem item in Menus) CollectAllMenusAndParameters(item);
      }
    }

    protected virtual void CollectAllStrings() {
      AllStrings = mcxs.FilterActiveItems<TUIMenuItemString>(mcxs.GetAllStrings(), false);
    }

    private void CollectAllAlarms() {
      AllAlarms = mcxs.FilterActiveItems<TUIMenuItemAlarm>(mcxs.GetAllAlarms(), false);
    }


    /// <summary>
    /// Only enabled, active I/O functions become parameters. AllVirtualIO itself keeps everything
    /// FilterActiveItems returned, and the I/O generators filter by IsEnabled again themselves.
    /// </summary>
    private void CollectAllIO() {
      AllVirtualIO = mcxs.FilterActiveItems<TUIMenuItemIO>(mcxs.GetAllIOFunctions(), false);
      foreach (TUIMenuItemIO item in AllVirtualIO) {
        if (item.IsEnabled && mcxs.IsActive(item)) {
          if (!AllParameters.Contains(item)) AllParameters.Add(item);
        }
      }
    }

    private void CollectReferredItems() {
      CollectAllUnits();
      CollectAllEnums();
    }

    /// <summary>
    /// Builds the unit table that the engineering-unit defines and EngUnitToStr use. Preassigned
    /// units go in first so they keep the lowest positions. Units referenced by parameters and I/O
    /// are then added through AssignMUnitIndex. Finally each unit's Index is set to its list
    /// position, which is the number written after its define.
    /// </summary>
    protected void CollectAllUnits() {
      MUnits = new List<MeasurementUnit>();
      if (mcxData.PreassignedMUnit != null) {
        foreach (MeasurementUnit item in mcxData.PreassignedMUnit) MUnits.Add(item);
      }

      foreach (TUIMenuItem item in AllParameters) {
        AssignMUnitIndex(item.EngUnit);
      }
      foreach (TUIMenuItemIO item in AllVirtualIO) {
        AssignMUnitIndex(item.EngUnit);
      }

      for (int i = 0; i < MUnits.Count; i++) {
        MUnits[i].Index = i;
      }
    }

    /// <summary>
    /// Builds one enum per distinct description string. The enum is looked up in this order: the
    /// enum named by the parameter's normalized data type, then an enum named by the description
    /// itself, then an existing enum whose items match the description. If none is found, a new
    /// enum is built from the description text.
    /// </summary>
    protected void CollectAllEnums() {
      AllEnums = new Dictionary<string, TUIMenuItemEnum>();
      foreach (TUIMenuItem param in AllParameters) {
        if (param.HasEnum) {
          // The description string is the dictionary key, so a later parameter with the same
          // description reuses the enum and its EnumList range.
          string cDescr = mcxs.GetEnumDescr(param, null, true);
          if (!AllEnums.ContainsKey(cDescr)) {
            TUIMenuItemEnum mEnum = null;

            //search in enums of datatypes
            if (!string.IsNullOrEmpty(param.NormalizedDataType)) {
              TUIMenuItem dataTypeItem = mcxs.GetItemByName(param.NormalizedDataType);
              if (dataTypeItem is TUIMenuItemEnum) mEnum = (TUIMenuItemEnum)dataTypeItem;
            }
            //search in predefined enums
            if (mEnum == null) {
              TUIMenuItem nameItem = mcxs.GetItemByName(cDescr);
              if (nameItem is TUIMenuItemEnum) mEnum = (TUIMenuItemEnum)nameItem;
            }
            if (mEnum == null) mEnum = mcxs.GetEnumByItems(cDescr, null); //search by items
            //create
            if (mEnum == null) {
              mEnum = new TUIMenuItemEnum(new TEnum());
              mEnum.SetItemsFromString(cDescr);
            }

            AllEnums.Add(cDescr, mEnum);
          }
        }
      }
    }

    /// <summary>
    /// Collects distinct, non-empty rule expressions in a fixed order: menus, then parameters, then
    /// enum items, then I/O. Identical texts share one id because Contains compares strings by
    /// value, so two parameters with the same rule test the same generated condition.
    /// </summary>
    private void AssignAllVRIndex() {
      AllVisibilityRules = new List<string>(); ;
      AllVisibilityRules.Add(null);   //empty expression is the first element
      foreach (TUIMenuItem item in AllMenus) {
        if (!string.IsNullOrEmpty(item.VisibilityRule) && !AllVisibilityRules.Contains(item.VisibilityRule)) AllVisibilityRules.Add(item.VisibilityRule);
      }
      foreach (TUIMenuItem item in AllParameters) {
        if (!string.IsNullOrEmpty(item.VisibilityRule) && !AllVisibilityRules.Contains(item.VisibilityRule)) AllVisibilityRules.Add(item.VisibilityRule);
      }
      foreach (TUIMenuItemEnum item in AllEnums.Values) {
        if (item.SubItems != null) {
          foreach (TUIMenuItem subItem in item.SubItems) {
            if (!string.IsNullOrEmpty(subItem.VisibilityRule) && !AllVisibilityRules.Contains(subItem.VisibilityRule)) AllVisibilityRules.Add(subItem.VisibilityRule);
          }
        }
      }
      foreach (TUIMenuItemIO item in AllVirtualIO) {
        if (!string.IsNullOrEmpty(item.VisibilityRule) && !AllVisibilityRules.Contains(item.VisibilityRule)) AllVisibilityRules.Add(item.VisibilityRule);
      }
    }

    /// <summary>
    /// Fills the text table in a fixed order: menus, parameters, alarms, enum items, strings, then
    /// I/O. GenerateTextRC numbers the strings by this same list, so an item's position here is its
    /// DescrID in every generated table.
    /// </summary>
    private void AssignAllTextIndex() {
      //define all text resources list, descriptions
      AllTextIdx = new List<TUIMenuItem>();
      AllTextIdx.Add(null);   //empty text is the first element
      foreach (TUIMenuItem item in AllMenus) {
        AllTextIdx.Add(item);
      }
      foreach (TUIMenuItem item in AllParameters) {
        AllTextIdx.Add(item);
      }
      foreach (TUIMenuItemAlarm item in AllAlarms) {
        AllTextIdx.Add(item);
      }
      foreach (TUIMenuItemEnum item in AllEnums.Values) {
        if (item.SubItems != null) {
          foreach (TUIMenuItem subItem in item.SubItems) {
            AllTextIdx.Add(subItem);
          }
        }
      }
      foreach (TUIMenuItemString item in AllStrings) {
        AllTextIdx.Add(item);
      }
      foreach (TUIMenuItemIO item in AllVirtualIO) {
        AllTextIdx.Add(item);
      }

    }

    /// <summary>
    /// Gives each enum a contiguous range of EnumList rows in dictionary order. For example, enums
    /// with 3 and 2 items get 0..2 and 3..4, with iCount ending at 5. An enum without items takes
    /// no rows, and its end is one less than its start.
    /// </summary>
    private void AssignAllEnumsIndex() {
      AllEnumsStart = new Dictionary<string, int>();
      AllEnumsEnd = new Dictionary<string, int>();
      int iCount = 0;
      foreach (KeyValuePair<string, TUIMenuItemEnum> en in AllEnums) {
        string cEnum = en.Key;
        int c = 0;
        AllEnumsStart.Add(cEnum, iCount);
        if (en.Value.SubItems != null) c = en.Value.SubItems.Count;
        AllEnumsEnd.Add(cEnum, iCount + c - 1);
        iCount = iCount + c;
      }
    }

    /// <summary>
    /// Looks up the range by the same description key that CollectAllEnums used. An unknown key
    /// yields 0..-1 and false. The result is only true when the end is non-negative.
    /// </summary>
    private bool GetEnumIdx(TUIMenuItem p, out int st, out int end) {
      string cEnumDescr = mcxs.GetEnumDescr(p, null, true);
      if (!AllEnumsStart.TryGetValue(cEnumDescr, out st)) st = 0;
      if (!AllEnumsEnd.TryGetValue(cEnumDescr, out end)) end = -1; ;
      return end >= 0;
    }

    /// <summary>
    /// Returns the first position where the item appears, or -1 when the item was never added to
    /// AllTextIdx.
    /// </summary>
    private int GetTextIdx(TUIMenuItem x) {
      return AllTextIdx.IndexOf(x);
    }

    /// <summary>
    /// An empty rule maps to id 0, which the generated CheckVisibilityRules treats as always
    /// visible.
    /// </summary>
    private int GetVRIdx(string cExpression) {
      if (string.IsNullOrEmpty(cExpression)) return 0; else return AllVisibilityRules.IndexOf(cExpression);
    }


    /// <summary>
    /// Writes the shared header of defines: languages, application info, array sizes, the parameter
    /// CRC, unit numbers, Modbus addresses, parameter and alarm ids, and access macros. The other
    /// generated files refer to these names.
    /// </summary>
    private void GenerateDefines() {
      WriteAgfHeaderNote(output);

      output.AppendLine();
      output.AppendLine("// project info");
      //Generate Languages defines
      for (int i = 0; i < mcxs.LanguageList.Count; i++) {
        LanguageElement lang = mcxs.LanguageList[i];
        if (lang.Checked) {
          // A language's number is its list position plus one, so unchecked languages leave gaps.
          // For example, the third entry in the list becomes LANGUAGE_xx 3.
          output.AppendLine(("#define LANGUAGE_" + lang.Code).PadRight(24) + " " + (i + 1).ToString().PadLeft(2) + " // " + lang.Name);
        }
      }
      output.AppendLine();

      output.AppendLine("#define APP_NAME       \"" + mcxs.SWName + "\"");
      output.AppendLine("#define APP_DESCR      \"" + mcxs.Description + "\"");
      output.AppendLine("#define APP_VER        " + mcxs.SWVersion.ToString().PadLeft(5));
      output.AppendLine("#define APP_ID         " + mcxs.AppID.ToString().PadLeft(5));
      output.AppendLine("");
      output.AppendLine("#define ParameterModbusAddressEditable");
      output.AppendLine();
      // The sizes come straight from the collected lists. PARAM_ARRAY_SIZE covers only the
      // persistent prefix of AllParameters.
      output.AppendLine("#define ALARM_ARRAY_SIZE    " + AllAlarms.Count.ToString().PadLeft(4));
      output.AppendLine("#define ALLVAR_ARRAY_SIZE   " + AllParameters.Count.ToString().PadLeft(4));
      output.AppendLine("#define PARAM_ARRAY_SIZE    " + NumPersistent.ToString().PadLeft(4));
      List<Parameter> parameters = new List<Parameter>();
      for (int i = 0; i < NumPersistent; i++) {
        parameters.Add(AllParameters[i].Param);
      }
      // The checksum covers only the Param objects of the persistent prefix, in order. Adding,
      // removing or reordering persistent parameters therefore changes PARAMS_CRC.
      uint crc = CalcParamsCRC(parameters);
      output.AppendLine("#define PARAMS_CRC    0x" + crc.ToString("X8") + "  // Params checksum. Can be used to reset default parameters");
      output.AppendLine();
      if (mcxData.GatewayData.EnableEdfFileSaving) {
        string cModel = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "MODEL", "");
        if (!string.IsNullOrEmpty(cModel)) output.AppendLine("#define EDFMODEL       \"" + cModel + "\"");
        output.AppendLine();
      }

      output.AppendLine("// Engineering units definitions");
      output.AppendLine("#define UNITS_ENUM                127    // enumerated value");
      foreach (MeasurementUnit item in MUnits) {
        output.AppendLine("#define " + item.Name.PadRight(35) + item.Index.ToString().PadLeft(3) + "    // " + item.Descr);
      }
      output.AppendLine();

      // AllVars comes from the shape, not from the menu walk. Addresses and accessors are
      // therefore emitted for every active variable, including ones that have no ParamField row.
      List<TUIMenuItem> AllVars = mcxs.FilterActiveItems<TUIMenuItem>(mcxs.GetAllVars(), false);
      output.AppendLine("// modbus address for each variable");
      for (int i = 0; i < AllVars.Count; i++) {
        TUIMenuItem item = AllVars[i];
        if (item.IsEnabled) {
          // The address is written 0-based, so a variable with ModbusAddress 1 becomes 0.
          output.Append("#define " + (item.VariableName + "_MBAddr").PadRight(40) + " " + (item.ModbusAddress - 1).ToString().PadLeft(5));
          output.AppendLine(" // " + item.Label + " - " + item.Description);
        }
      }
      output.AppendLine();

      output.AppendLine("// index for each variable in ParamField table");
      for (int i = 0; i < AllParameters.Count; i++) {
        // An _ID value is the position in AllParameters, which is the same as the ParamField row
        // and the AllParametersIndex entry.
        output.AppendLine("#define " + (AllParameters[i].VariableName + "_ID").PadRight(40) + " " + i.ToString().PadLeft(5));
      }
      output.AppendLine("");
      List<string> AlreadyDefined = new List<string>();
      output.AppendLine("// access to parameters");
      output.AppendLine("#ifdef MMI_APP");
      output.AppendLine();
      //normal list from ParamList
      for (int i = 0; i < AllParameters.Count; i++) {
        TUIMenuItem item = AllParameters[i];
        // Inside MMI_APP a variable name expands to a read by Modbus address. F32 values are
        // additionally passed through FloatUnpack.
        if (item.VarType == "F32") output.AppendLine("#define " + item.VariableName.PadRight(40) + " FloatUnpack(GetParamValueByMBAddr(" + item.VariableName + "_MBAddr))");
        else output.AppendLine("#define " + item.VariableName.PadRight(40) + " GetParamValueByMBAddr(" + item.VariableName + "_MBAddr)");
        AlreadyDefined.Add(item.VariableName);
      }
      //extra list from AllVars
      for (int i = 0; i < AllVars.Count; i++) {
        TUIMenuItem item = AllVars[i];
        // AlreadyDefined stops a second define for names already emitted from AllParameters. Only
        // enabled extras get a read macro here.
        if (item.IsEnabled && !AlreadyDefined.Contains(item.VariableName)) {
          if (item.VarType == "F32") output.AppendLine("#define " + item.VariableName.PadRight(40) + " FloatUnpack(GetParamValueByMBAddr(" + item.VariableName + "_MBAddr))");
          else output.AppendLine("#define " + item.VariableName.PadRight(40) + " GetParamValueByMBAddr(" + item.VariableName + "_MBAddr)");
        }
      }
      //define unused variables
      foreach (TUIMenuItem item in AllVars) {
        // Disabled variables become compile-time constants built from their defaults. An integer
        // type with default 2.5 and Decimals 1 becomes 25. An F32 with default 2.5 and Decimals 2
        // becomes 2.50f. A string becomes its quoted default.
        if (!item.IsEnabled) {
          output.Append("#define " + item.VariableName.PadRight(40) + " ");
          if (item.VarType == "STR") output.Append("\"" + item.DefaultStr + "\"");
          else if (item.VarType == "F32" || item.VarType == "F64") {
            output.Append(item.Default.ToString("F" + item.Decimals, CultureInfo.InvariantCulture) + "f");
          }
          else {
            double bVal = item.Default * Math.Pow(10, item.Decimals);
            output.Append(bVal.ToString("F0", CultureInfo.InvariantCulture));
          }
          output.AppendLine();
        }
      }
      output.AppendLine();

      output.AppendLine("// access to parameters as float");
      foreach (TUIMenuItem item in AllVars) {
        // The _F macros turn a scaled integer back into a float. For example, with Decimals 2, X_F
        // expands to (X / 100.0f). Only non-string, non-float types with Decimals > 0 get one.
        if (item.VarType != "STR" && item.VarType != "F32" && item.VarType != "F64" && item.Decimals > 0) {
          output.Append("#define " + (item.VariableName + "_F").PadRight(40) + " ");
          if (item.VarType == "F32" || item.VarType == "F64") output.Append(item.VariableName);
          else if (item.Decimals == 1) output.Append("(" + item.VariableName + " / 10.0f)");
          else if (item.Decimals == 2) output.Append("(" + item.VariableName + " / 100.0f)");
          else if (item.Decimals == 3) output.Append("(" + item.VariableName + " / 1000.0f)");
          output.AppendLine();
        }
      }
      output.AppendLine();

      foreach (TUIMenuItem item in AllVars) {
        // The Set_..._F macros scale a float to the stored integer and truncate it with an (int)
        // cast. With Decimals 1, a value of 1.27 is stored as 12.
        if (item.IsEnabled && item.VarType != "STR" && item.VarType != "F32" && item.VarType != "F64" && item.Decimals > 0) {
          output.Append("#define Set_" + (item.VariableName + "_F(val)").PadRight(40) + " ");
          if (item.Decimals == 1) output.Append("SetParamValue(" + item.VariableName + "_ID, ((int)((val) * 10)))");
          else if (item.Decimals == 2) output.Append("SetParamValue(" + item.VariableName + "_ID, ((int)((val) * 100)))");
          else if (item.Decimals == 3) output.Append("SetParamValue(" + item.VariableName + "_ID, ((int)((val) * 1000)))");
          output.AppendLine();
        }
      }
      output.AppendLine();
      output.AppendLine();

      // The #else branch is empty, so outside MMI_APP none of the access macros above exist.
      output.AppendLine("#else");
      output.AppendLine("#endif");
      output.AppendLine();

      output.AppendLine("// index for alarms in AlarmsConfig table");
      for (int i = 0; i < AllAlarms.Count; i++) {
        // An alarm's _ID is its row in the AlarmsConfig table that GenerateAlarms writes in the
        // same AllAlarms order.
        output.Append("#define " + (AllAlarms[i].VariableName + "_ID").PadRight(40) + " " + i.ToString().PadLeft(5));
        output.AppendLine(" // " + AllAlarms[i].Label + " - " + AllAlarms[i].Description);
      }

      output.AppendLine();

    }

    /// <summary>
    /// Writes a menu id define per AllMenus position, a flat ParamIndexList that holds every menu's
    /// parameter rows back to back, and a MenuList table. For each menu, MenuList stores a
    /// description id, a start and length into the lists, a template id, the access level and a
    /// visibility id.
    /// </summary>
    private void GenerateMenu() {
      WriteAgfHeaderNote(output);
      output.AppendLine();

      for (int i = 0; i < AllMenus.Count; i++) {
        // A menu's define value is its position in AllMenus, which is also its row in MenuList.
        output.AppendLine("#define " + AllMenus[i].VariableName.PadRight(40) + " " + i.ToString().PadLeft(3) + " // " + AllMenus[i].Description);
      }
      output.AppendLine();
      output.AppendLine();

      // Each #ifdef/#else/#define block supplies a default template id that a file included
      // earlier can override by defining the name first.
      output.AppendLine("#ifdef TEMPLATE_ID_SUBMENU");
      output.AppendLine("#else");
      output.AppendLine("#define TEMPLATE_ID_SUBMENU               0");
      output.AppendLine("#endif");
      output.AppendLine("#ifdef TEMPLATE_ID_PARAM_INDEX_LIST");
      output.AppendLine("#else");
      output.AppendLine("#define TEMPLATE_ID_PARAM_INDEX_LIST      114");
      output.AppendLine("#endif");
      output.AppendLine("#ifdef TEMPLATE_ID_VARIABLE_LIST");
      output.AppendLine("#else");
      output.AppendLine("#define TEMPLATE_ID_VARIABLE_LIST         115");
      output.AppendLine("#endif");
      output.AppendLine("");

      output.AppendLine("struct TParamIndex {");
      output.AppendLine("  unsigned short Index;");
      output.AppendLine("};");
      output.AppendLine("");

      output.AppendLine("const TParamIndex ParamIndexList[] = {");
      int[] MenuStart = new int[AllMenus.Count];
      int[] MenuLen = new int[AllMenus.Count];
      // k advances once per table row written, so MenuStart holds a row index into ParamIndexList.
      int k = 0;   //global counter of written elements, including comment lines
      for (int i = 0; i < AllMenus.Count; i++) {  //for each menu
        TUIMenuItem menu = AllMenus[i];
        int iMenuLen = 0;     //param counter for this menu
        if (menu.SubItems != null) {
          foreach (TUIMenuItem item in menu.SubItems) {
            int idx;
            // Only children found in AllParametersIndex produce rows; submenus and uncollected
            // items are skipped. The menu's header comment and its start index are recorded just
            // before its first row.
            if (AllParametersIndex.TryGetValue(item.VariableName, out idx)) {
              if (iMenuLen == 0) {
                output.AppendLine(tabChar + "// " + menu.Label + " - " + menu.Description);
                MenuStart[i] = k;
              }
              output.Append(tabChar + "/*" + k.ToString().PadLeft(4) + " */ ");
              output.Append("{" + idx.ToString().PadLeft(4) + "}, ");
              output.Append(" // " + item.Label + " - " + item.Description);
              output.AppendLine();
              iMenuLen++;
              k++;
            }
          }
          if (iMenuLen > 0) output.AppendLine();
          MenuLen[i] = iMenuLen;
        }
      }
      output.AppendLine("};");

      //generate the same as above, but for non-parameter menus (submenu of only menus, topmenu, etc)
      for (int i = 0; i < AllMenus.Count; i++) {
        TUIMenuItem menu = AllMenus[i];
        int iMenuLen = 0;
        if (MenuLen[i] == 0 && (menu.SubItems != null)) {
          foreach (TUIMenuItem item in menu.SubItems) {
            int idx = AllMenus.IndexOf(item);
            if (idx >= 0) {
              if (iMenuLen == 0) MenuStart[i] = idx;
              iMenuLen++;
            }
            else break; //menu must be continuous
          }
          MenuLen[i] = iMenuLen;
        }
      }

      output.AppendLine();
      output.AppendLine();
      output.AppendLine("struct TMenu {");
      output.AppendLine("  String         Code(" + mcxData.MaxLabelLength + ");");
      output.AppendLine("  unsigned short DescrID;");
      output.AppendLine("  unsigned short MenuListStart;");
      output.AppendLine("  unsigned char  MenuListLen;");
      output.AppendLine("  unsigned short TemplateID;");
      output.AppendLine("  unsigned char  Opt;");
      // The width of the visibility field follows RuleList.Count: 255 rules or fewer fit in one
      // byte.
      if (RuleList.Count <= 255) output.AppendLine("  unsigned char  Visibility;"); else output.AppendLine("  unsigned short Visibility;");
      output.AppendLine();
      output.AppendLine("  char           Level() {");
      output.AppendLine("      return (Opt & 0xC0)>>6; ");
      output.AppendLine("  }");
      output.AppendLine("};");
      output.AppendLine("");
      output.AppendLine("const TMenu MenuList[] =");
      output.AppendLine("{");
      output.AppendLine("//  /*  ID */  Code,  Descr, Start, Len, TemplateID,                     Opt,            Visibility");

      for (int i = 0; i < AllMenus.Count; i++) {
        TUIMenuItem menu = AllMenus[i];
        output.Append(tabChar + "/*" + i.ToString().PadLeft(4) + " */ {");
        output.Append(("\"" + menu.Label + "\"").PadRight(mcxData.MaxLabelLength + 2));
        output.Append("," + GetTextIdx(menu).ToString().PadLeft(5));
        output.Append("," + MenuStart[i].ToString().PadLeft(6) + ", " + MenuLen[i].ToString().PadLeft(3));
        output.Append(", ");
        string cTemplateID = "0";
        // The template is chosen as follows. With no positive OutCodeID, a named reference wins;
        // otherwise the parameter list template is used if the first child is a parameter, and the
        // submenu template if not. An OutCodeID of 114 is written as its symbolic name, and any
        // other positive id is written as a number.
        if (menu.Menu.OutCodeID <= 0) {
          if (!string.IsNullOrEmpty(menu.Menu.OutCodeRef)) cTemplateID = menu.Menu.OutCodeRef;
          else if ((menu.SubItems != null) && (menu.SubItems.Count > 0) && (menu.SubItems[0].IsParam)) cTemplateID = "TEMPLATE_ID_PARAM_INDEX_LIST";
          else cTemplateID = "TEMPLATE_ID_SUBMENU"; //default, submenu
        }
        else {
          if (menu.Menu.OutCodeID == 114) cTemplateID = "TEMPLATE_ID_PARAM_INDEX_LIST";
          else if (menu.Menu.OutCodeID > 0) {
            cTemplateID = menu.Menu.OutCodeID.ToString();
          }
        }
        output.Append(cTemplateID.PadRight(30) + ", ");
        // The read access level goes in the top two bits of Opt to match the generated Level()
        // accessor, (Opt & 0xC0)>>6. Level 2 gives "10000000", which is 0x80. Any level of 3 or
        // more is written as 0xC0.
        int Level = menu.AccLevelR;
        string cLevel = "L:" + Level;
        string strBinNew;
        if (Level == 0) strBinNew = "00";
        else if (Level == 1) strBinNew = "01";
        else if (Level == 2) strBinNew = "10";
        else strBinNew = "11";
        strBinNew += "000000";
        int newVal = Convert.ToInt32(strBinNew, 2);
        output.Append("0x" + newVal.ToString("X2") + " /* " + cLevel + " */, ");
        output.Append(GetVRIdx(menu.VisibilityRule).ToString().PadLeft(4));
        output.Append("}, // " + menu.Description);
        output.AppendLine();
      }
      output.AppendLine("};");
      output.AppendLine();

    }


    /// <summary>
    /// Writes the TParamsField struct and the ParamField table with one row per AllParameters
    /// entry. It then writes the EnumList table in AllEnums order and, for non-MMI builds, the
    /// Modbus export declarations. The numbers in rows refer to _MBAddr, text ids, enum ranges,
    /// unit defines and visibility ids built earlier.
    /// </summary>
    private void GenerateParams() {
      WriteAgfHeaderNote(output);
      output.AppendLine();

      // Defining NO_TPARAMFIELD_DEFINITION before inclusion suppresses this struct. The accessor
      // masks mirror the Opt bit layout that the row loop builds.
      output.AppendLine("#ifdef NO_TPARAMFIELD_DEFINITION");
      output.AppendLine("#else");
      output.AppendLine("struct TParamsField  {");
      output.AppendLine("  unsigned short VarPtr;        // Index of variable (modbus index, 0-based)");
      output.AppendLine("  String         Code(" + mcxData.MaxLabelLength + ");       // Code of variable (used on led display)");
      output.AppendLine("  unsigned short DescrID;       // Variable description");
      output.AppendLine("  long           Min;           // Minimum value of variable (if VMin=1, this is the index of the parameter that contains the value)");
      output.AppendLine("  long           Max;           // Maximum value of variable (if VMin=1, this is the index of the parameter that contains the value)");
      output.AppendLine("  long           Default;       // Maximum value of variable (if VMin=1, this is the index of the parameter that contains the value)");
      output.AppendLine("  unsigned short Opt;           // NoOfDecimals(bit 0 1) Writeble(2) WritableInOn(3) VMin(4) VMax(5) ReadLevel(6 7 8) WriteLevel(9 10 11) Reserved(12 13 14 15)");
      output.AppendLine("  unsigned char  UnitID;");
      output.AppendLine("  unsigned char  Type;");
      if (RuleList.Count <= 255) output.AppendLine("  unsigned char  RuleId;"); else output.AppendLine("  unsigned short RuleId;");
      output.AppendLine("");
      output.AppendLine("  char           NoOfDecimals() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0xC000);");
      output.AppendLine("      return tmp>>14; ");
      output.AppendLine("  }");
      output.AppendLine("");
      output.AppendLine("  char           Writeable() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0x2000);");
      output.AppendLine("      return tmp>>13; ");
      output.AppendLine("  }");
      output.AppendLine("");
      output.AppendLine("  char           WritableInOn() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0x1000);");
      output.AppendLine("      return tmp>>12; ");
      output.AppendLine("  }");
      output.AppendLine("");
      output.AppendLine("  char           VMin() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0x800);");
      output.AppendLine("      return tmp>>11; ");
      output.AppendLine("  }");
      output.AppendLine("");
      output.AppendLine("  char           VMax() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0x400);");
      output.AppendLine("      return tmp>>10; ");
      output.AppendLine("  }");
      output.AppendLine("");
      output.AppendLine("  char           ReadLevel() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0x300);");
      output.AppendLine("      return tmp>>8; ");
      output.AppendLine("  }");
      output.AppendLine("");
      output.AppendLine("  char           WriteLevel() {");
      output.AppendLine("      unsigned short tmp;");
      output.AppendLine("      tmp = (Opt & 0xc0);");
      output.AppendLine("      return tmp>>6; ");
      output.AppendLine("  }");
      output.AppendLine("};");
      output.AppendLine("#endif");
      output.AppendLine();

      output.AppendLine();
      output.AppendLine("// Params fields table");
      output.AppendLine("const TParamsField ParamField[] = ");
      output.AppendLine("{");
      for (int i = 0; i < AllParameters.Count; i++) {
        TUIMenuItem p = AllParameters[i];
        output.Append(tabChar + "/*" + i.ToString().PadLeft(4) + " */ { ");
        output.Append((p.VariableName + "_MBAddr").PadRight(45) + ", ");
        output.Append(("\"" + p.Label + "\"").PadRight(mcxData.MaxLabelLength + 2) + ",");
        output.Append(GetTextIdx(p).ToString().PadLeft(5) + ", ");

        //min max default value expressed as variables name
        TUIMenuItem Vmin = null;
        TUIMenuItem Vmax = null;

        double actMin, actMax;
        // For an enum parameter, Min and Max are the first and last EnumList rows of its enum, not
        // its values. For example, an enum occupying rows 3..4 gives Min 3 and Max 4 when Decimals
        // is 0. An unknown enum gives 0 and -1.
        if (p.HasEnum) {
          int IdxSt = 0, IdxEnd = -1;
          GetEnumIdx(p, out IdxSt, out IdxEnd);
          actMin = IdxSt;
          actMax = IdxEnd;
        }
        else {
          // Non-enum parameters get absolute limits, and they may also get limit parameters that
          // override those limits at run time.
          mcxs.GetVariableAbsoluteMinMax(p, out actMin, out actMax);
          mcxs.GetVariableDynamicMinMax(p, out Vmin, out Vmax);
        }

        // Numeric limits are stored as integers scaled by 10^Decimals and rounded with F0, so a
        // minimum of 0.5 with Decimals 1 becomes 5. A dynamic limit writes the other parameter's
        // _ID instead, and the row sets the matching VMin or VMax bit in Opt.
        if (Vmin != null) output.Append(Vmin.VariableName + "_ID"); else output.Append((actMin * Math.Pow(10, p.Decimals)).ToString("F0", CultureInfo.InvariantCulture).PadLeft(7));
        output.Append(", ");
        if (Vmax != null) output.Append(Vmax.VariableName + "_ID"); else output.Append((actMax * Math.Pow(10, p.Decimals)).ToString("F0", CultureInfo.InvariantCulture).PadLeft(7));
        output.Append(", ");
        if (p.VarType == "STR") {
          output.Append((0.0 * Math.Pow(10, p.Decimals)).ToString().PadLeft(7));
        }
        else {
          // The default is scaled the same way, so 12.3 with Decimals 1 is stored as 123. String
          // parameters always get 0.
          output.Append((p.Default * Math.Pow(10, p.Decimals)).ToString("F0", CultureInfo.InvariantCulture).PadLeft(7));
        }
        output.Append(", ");
        int Rlevel = p.AccLevelR;
        int Wlevel = p.AccLevelW;
        // Read and write levels above 3 are capped at 3 so they fit in their two bits of Opt.
        if (Rlevel > 3) Rlevel = 3;
        if (Wlevel > 3) Wlevel = 3;
        string cLevels = "Dec:" + p.Decimals + ", " + (p.IsReadOnly ? "R " : "RW") + (p.ConfigLock ? "C" : " ") + ", L:R" + Rlevel + "W" + Wlevel;
        // Opt is built as a 16-bit string, most significant bit first. It holds decimals (2 bits),
        // writable, not config-locked, VMin, VMax, read level (2), write level (2), and six zero
        // bits. For example, Decimals 1, read-write, unlocked, no dynamic limits, R2 and W1 gives
        // 0111001001000000, which is 0x7240.
        string strBin = "";
        if (p.Decimals == 0) strBin += "00"; else if (p.Decimals == 1) strBin += "01"; else if (p.Decimals == 2) strBin += "10"; else if (p.Decimals == 3) strBin += "11";
        if (p.IsReadOnly) strBin += "0"; else strBin += "1";
        if (!p.ConfigLock) strBin += "1"; else strBin += "0";
        if (Vmin != null) strBin += "1"; else strBin += "0";
        if (Vmax != null) strBin += "1"; else strBin += "0";

        strBin += Convert.ToString(Rlevel, 2).PadLeft(2, '0');
        strBin += Convert.ToString(Wlevel, 2).PadLeft(2, '0');
        strBin += "000000";
        int newVal = Convert.ToInt32(strBin, 2);
        output.Append("0x" + newVal.ToString("X4") + " /* " + cLevels + " */, ");
        // The unit column names a unit define; enum parameters use UNITS_ENUM.
        output.Append(EngUnitToStr(p).PadRight(13) + ", ");
        output.Append(TypeEnum.GetDefine(p.VarType).PadRight(11) + ", ");
        // The final column is the visibility rule id, which CheckVisibilityRules in
        // AGF_Visibility.c evaluates.
        output.Append(GetVRIdx(p.VisibilityRule).ToString().PadLeft(3));
        output.Append(" },  // " + p.Description);
        output.AppendLine();
      }

      output.AppendLine("};");
      output.AppendLine();
      output.AppendLine();

      //enum definition
      output.AppendLine("struct TEnumListItem  {");
      output.AppendLine("  long Value;                 // value of this enum.");
      output.AppendLine("  unsigned short DescrID;     // pointer to language file. Description of this enum item.");
      output.AppendLine("  String Code(" + mcxData.MaxLabelLength + ");         // Code to be used on LED displays.");
      if (RuleList.Count <= 255) output.AppendLine("  unsigned char  RuleId;"); else output.AppendLine("  unsigned short RuleId;");
      output.AppendLine("};");
      output.AppendLine("");

      output.AppendLine("// Enumeration Table");
      output.AppendLine("const TEnumListItem EnumList[] =");
      output.AppendLine("{");
      // k runs across all enums in the same dictionary order that AssignAllEnumsIndex used. Enums
      // without items write no rows here and take none there, so each row number matches the
      // ranges stored in ParamField.
      int k = 0;

      foreach (TUIMenuItemEnum enumm in AllEnums.Values) {
        if (enumm.SubItems != null) {
          output.AppendLine(tabChar + "// " + enumm.Description);

          foreach (TUIMenuItem subItem in enumm.SubItems) {
            string cCode = subItem.Label;
            output.Append(tabChar + "/*" + k.ToString().PadLeft(4) + " */ {");
            // Each row holds the item's Default as its enum value, followed by the item's own text
            // id.
            output.Append((subItem.Default.ToString().PadLeft(5) + "," + GetTextIdx(subItem).ToString().PadLeft(5)) + ", ");
            // A code that is empty or longer than MaxLabelLength is written as an empty string.
            if (string.IsNullOrEmpty(cCode) || cCode.Length > mcxData.MaxLabelLength) cCode = "";
            output.Append(("\"" + cCode + "\"").PadRight(mcxData.MaxLabelLength + 2));
            output.Append(", " + GetVRIdx(subItem.VisibilityRule).ToString().PadLeft(4));
            output.AppendLine(" },  // " + subItem.Description);
            k++;
          }
          output.AppendLine("");
        }
      }
      output.AppendLine("};");
      output.AppendLine();

      output.AppendLine("#ifdef MMI_APP");
      output.AppendLine("#else");
      output.AppendLine("// Params export modbus/canbus table");
      // Outside MMI_APP every parameter is exported by address. It is read-write only when it is
      // both enabled and not read-only.
      for (int i = 0; i < AllParameters.Count; i++) {
        TUIMenuItem item = AllParameters[i];
        string type = "modbusR ";
        if (item.IsEnabled && !item.IsReadOnly) type = "modbusRW";
        output.AppendLine("modbusdecl(ModbusTable, " + type + ", " + item.VariableName + "_MBAddr, " + item.VariableName + ");");
      }
      output.AppendLine("#endif");
      output.AppendLine();
    }

    /// <summary>
    /// Declares one C variable per AllParameters entry, in _ID order, mapping each VarType to a C
    /// type.
    /// </summary>
    private void GenerateStatusVar() {
      WriteAgfHeaderNote(output);
      output.AppendLine();

      // The qualifier defaults to empty, so this file defines the variables. A file that defines
      // AGF_STATUSVAR_EXTERN as extern before including it gets declarations instead.
      output.AppendLine("#ifdef AGF_STATUSVAR_EXTERN");
      output.AppendLine("#else");
      output.AppendLine("  #define AGF_STATUSVAR_EXTERN");
      output.AppendLine("#endif");
      output.AppendLine();

      output.AppendLine("// automatic variable declaration");
      for (int i = 0; i < AllParameters.Count; i++) {
        TUIMenuItem item = AllParameters[i];

        string cType = "int";
        // S1 and U1 both become bit. Any other unmatched type is written as unknown_type_ followed
        // by the VarType.
        switch (item.VarType) {
        case "S8": cType = "char"; break;
        case "U8": cType = "byte"; break;
        case "S16": cType = "short"; break;
        case "U16": cType = "word"; break;
        case "S32": cType = "long"; break;
        case "S64": cType = "long long"; break;
        case "U32": cType = "unsigned long"; break;
        case "F32": cType = "float"; break;
        case "F64": cType = "double"; break;
        case "S1":
        case "U1": cType = "bit"; break;
        case "STR": cType = "String"; break;
        default: cType = "unknown_type_" + item.VarType; break;
        }
        output.Append("AGF_STATUSVAR_EXTERN ");
        output.Append(cType.PadRight(10) + " " + (item.VariableName + ";").PadRight(50));
        output.Append("    // " + item.Description);
        output.AppendLine();
      }
      output.AppendLine();
    }

    /// <summary>
    /// Writes one AlarmsConfig row per AllAlarms entry, in the order whose positions
    /// GenerateDefines wrote as the alarm _ID values. Numeric settings may be constants or
    /// references to parameter _IDs, and a flag column records which of the timing settings are
    /// references.
    /// </summary>
    private void GenerateAlarms() {
      WriteAgfHeaderNote(output);
      output.AppendLine();

      output.AppendLine("const TAlarmConfig AlarmsConfig[] = {");
      output.AppendLine("// Code, ResetType, ResetTime, StartupDelay, Delay, StandbyActive, SetAlarmR, SetWarningR, VReset, VStartupDelay, VDelay, Descr");
      for (int i = 0; i < AllAlarms.Count; i++) {
        TUIMenuItemAlarm item = AllAlarms[i];
        output.Append(tabChar + "/*" + i.ToString().PadLeft(4) + " */ { ");
        output.Append(("\"" + item.Label + "\"").PadRight(mcxData.MaxLabelLength + 2) + ",");

        bool bResetTypeIsDynamic, bResetTimeIsDynamic, bStartupDelayIsDynamic;
        bool bDelayTypeIsDynamic = false;
        bool bDynamicPriority;

        //restart type
        string ResetType = item.ResetType;
        // A reset type of -1 is written as 255.
        if (ResetType == "-1") ResetType = "255";
        output.Append(ConstantOrVar(ResetType, 5, out bResetTypeIsDynamic) + ",");

        //restart time
        output.Append(ConstantOrVar(item.ResetTime, 5, out bResetTimeIsDynamic) + ",");

        //restart delay
        output.Append(ConstantOrVar(item.StartupDelay, 5, out bStartupDelayIsDynamic) + ",");

        //delay time
        if (item.AlarmEnabled != "0") output.Append(ConstantOrVar(item.SteadyDelay, 5, out  bDelayTypeIsDynamic));
        else output.Append("65535");
        // When AlarmEnabled is "0", the delay column just written is 65535 and its dynamic flag
        // stays false.
        output.Append(", ");

        //active with unit off
        output.Append(BooleanToString(item.ActiveWithUnitOff) + ", ");

        //activate alarm relay
        output.Append(BooleanToString(item.ActivateAlarmRelay) + ", ");

        //activate warning relay
        output.Append(BooleanToString(item.ActivateWarningRelay) + ", ");

        //dynamic reset type
        output.Append(BooleanToString(bResetTypeIsDynamic) + ", ");

        //dynamic startup delay
        output.Append(BooleanToString(bStartupDelayIsDynamic) + ", ");

        //dynamic delay
        output.Append(BooleanToString(bDelayTypeIsDynamic) + ", ");
        // This is the alarm's description text id.
        output.Append(GetTextIdx(item).ToString().PadLeft(5));

        // The priority follows the same constant-or-reference rule. Its dynamic flag is not
        // written anywhere.
        output.Append(", " + ConstantOrVar(item.DynamicPriority, 5, out bDynamicPriority));

        output.AppendLine(" },    // " + item.Description);
      }
      output.AppendLine("};");
      output.AppendLine();

    }

    /// <summary>
    /// Resolves an alarm setting to text. A number is written as that number, and an empty value as
    /// 0. A name of an enabled, active item becomes that item's _ID and sets bDynamic. A name of a
    /// disabled or inactive item becomes its default, and an unknown name becomes 0. For example,
    /// "30" gives "   30" with iPad 5.
    /// </summary>
    private string ConstantOrVar(string cText, int iPad, out bool bDynamic) {
      string cRes = "0";
      bDynamic = false;
      int iRes;
      if (string.IsNullOrEmpty(cText)) iRes = 0;
      else {
        if (!int.TryParse(cText, out iRes)) {
          TUIMenuItem mres = mcxs.GetItemByName(cText);
          if (mres == null) iRes = 0;
          else if (!mres.IsEnabled || !mcxs.IsActive(mres)) {
            // The cast truncates toward zero, so a default of 12.7 is written as 12.
            iRes = (int)mres.Default;
          }
          else {
            bDynamic = true;
            cRes = mres.VariableName + "_ID";
          }
        }
      }
      if (!bDynamic) cRes = iRes.ToString();
      // PadLeft only pads: a result longer than iPad is returned unchanged.
      return cRes.PadLeft(iPad);
    }

    /// <summary>
    /// Picks a unit define name for a parameter. Enums use UNITS_ENUM. With no unit, or when no
    /// match is found, MUnits[0] is used, so the unit list needs at least one entry. A normalized
    /// data type is matched against unit names; otherwise the unit text is matched against unit
    /// descriptions, ignoring case through ToUpper.
    /// </summary>
    private string EngUnitToStr(TUIMenuItem item) {
      if (item.HasEnum) return "UNITS_ENUM";
      else if (string.IsNullOrEmpty(item.EngUnit)) {
        MeasurementUnit res = MUnits[0];
        return res.Name;
      }
      else if (!string.IsNullOrEmpty(item.NormalizedDataType)) {
        MeasurementUnit res = MUnits.Find(x => { return x.Name == item.NormalizedDataType; });
        if (res == null) res = MUnits[0];
        return res.Name;
      }
      else {
        MeasurementUnit res = MUnits.Find(x => { return x.Descr.ToUpper() == item.EngUnit.ToUpper(); });
        if (res == null) res = MUnits[0];
        return res.Name;
      }
    }

    private string BooleanToString(bool bVal) {
      return bVal ? "1" : "0";
    }

    /// <summary>
    /// Emits one condition per rule id, with id 0 and any unlisted id returning 1 (visible). Each
    /// expression is copied verbatim into C code as the return value, so it must be valid there.
    /// The ids match AllVisibilityRules positions.
    /// </summary>
    private void GenerateVisibilityRules() {
      WriteAgfHeaderNote(output);
      output.AppendLine();

      output.AppendLine("// Visibility condition method");
      output.AppendLine("long CheckVisibilityRules(long iCondition)");
      output.AppendLine("{");
      output.AppendLine("    if (iCondition == 0) return 1;");
      for (int i = 1; i < AllVisibilityRules.Count; i++) {
        output.AppendLine("    if (iCondition == " + i + ") return " + AllVisibilityRules[i] + ";");
      }
      output.AppendLine("    return 1;");
      output.AppendLine("};");
      output.AppendLine();
      output.AppendLine();

      output.AppendLine("// Visibility rules for virtual I/O functions");
      output.AppendLine("// IOCategory can be 1=DI, 2=DO, 3=AI, 4=AO, 0=unused; IONumber is the index of I/O, starting from 1, 0=not used.");
      // The I/O variant is written with a fixed body that returns 1 for every condition.
      output.AppendLine("long CheckVisibilityRules4VIO(long iCondition, long SupportedIOType = 0xFFFFFFFF, char IOCategory=0, char IONumber=0)");
      output.AppendLine("{");
      output.AppendLine("    #define SupportedIO(t) ((SupportedIOType & (t)) != 0)");
      output.AppendLine();
      output.AppendLine("    if (iCondition == 0) return 1;");
      output.AppendLine("    return 1;");
      output.AppendLine("};");
      output.AppendLine();
      output.AppendLine();
    }

    /// <summary>
    /// Each string variable becomes a define whose value is its text id in the .rc files.
    /// </summary>
    private void GenerateStrings() {
      WriteAgfHeaderNote(output);
      output.AppendLine();

      foreach (TUIMenuItemString item in AllStrings) {
        output.AppendLine("#define " + item.VariableName.PadRight(34) + " " + GetTextIdx(item).ToString().PadLeft(5) + " // " + item.Description);
      }
      output.AppendLine();
    }

    /// <summary>
    /// String 0 is the empty text, and every later id equals the item's AllTextIdx position.
    /// Descriptions are fetched for the language code and HTML-encoded, so characters such as &amp;
    /// and &lt; do not break the markup.
    /// </summary>
    private void GenerateTextRC(int iLangIdx, LanguageElement xLangDef) {
      output.AppendLine("<string_table>");
      output.AppendLine("    <string id=\"0\" font=\"0\"></string>");
      for (int i = 1; i < AllTextIdx.Count; i++) {
        string cDescr = mcxs.GetDescr(AllTextIdx[i], xLangDef.Code, true);
        output.AppendLine("    <string id=\"" + i + "\" font=\"0\">" + HttpUtility.HtmlEncode(cDescr) + "</string>");
      }
      output.AppendLine("</string_table>");
    }


    /// <summary>
    /// Writes the analog input file. It selects enabled AI functions, writes the header and count
    /// defines, declares the table struct inside #ifdef AI_TABLE, writes the rows, and then writes
    /// the AI default table. The row order is AllVirtualIO order.
    /// </summary>
    private void GenerateAI() {
      List<TUIMenuItemIO> AllFN = AllVirtualIO;
      List<TUIMenuItemIO> fn = new List<TUIMenuItemIO>();
      foreach (TUIMenuItemIO item in AllFN) {
        if (item.IOCategory == IOCategoryEnum.AI && item.IsEnabled) fn.Add(item);
      }

      GenerateIO_xx(1, fn, AITypeList, "AI");
      // NUMBER_AI is at least 16 while NUMBER_USED_AI is the actual count, so 10 available inputs
      // give 16 and 10.
      output.AppendLine("#define NUMBER_AI " + Math.Max(16, mcxData.AnalogInputInstance.AvailableAnalogInputNumber).ToString().PadLeft(3));
      output.AppendLine("#define NUMBER_USED_AI " + mcxData.AnalogInputInstance.AvailableAnalogInputNumber.ToString().PadLeft(3));
      output.AppendLine("#define AI_FUNCTION_NUMBER " + fn.Count.ToString().PadLeft(3));
      output.AppendLine();


      output.AppendLine("//Analog input function Table");
      output.AppendLine("#ifdef AI_TABLE");
      output.AppendLine("struct TVAITable");
      output.AppendLine("{");
      output.AppendLine("  unsigned short ParamIdx;");
      output.AppendLine("  long IOTypeFilter;");
      output.AppendLine("  char DefaultType;");
      output.AppendLine("  long DefaultMin;");
      output.AppendLine("  long DefaultMax;");
      output.AppendLine("  unsigned short CalibrationVarIdx;");
      output.AppendLine("};");
      output.AppendLine();

      // Step 2 writes rows with min, max and a calibration column, and it closes the #ifdef
      // AI_TABLE with #endif.
      GenerateIO_xx(2, fn, AITypeList, "AI");
      GenerateDefaultIO_xx(0, mcxs.IOConfiguration, IOCategoryEnum.AI, "AI");
    }

    private void GenerateAO() {
      List<TUIMenuItemIO> AllFN = AllVirtualIO;
      List<TUIMenuItemIO> fn = new List<TUIMenuItemIO>();
      foreach (TUIMenuItemIO item in AllFN) {
        if (item.IOCategory == IOCategoryEnum.AO && item.IsEnabled) fn.Add(item);
      }

      GenerateIO_xx(1, fn, AOTypeList, "AO");
      // As for inputs, NUMBER_AO has a floor, here 6, while NUMBER_USED_AO stays the real count.
      output.AppendLine("#define NUMBER_AO " + Math.Max(6, mcxData.AnalogOutputInstance.AvailableAnalogOutputNumber).ToString().PadLeft(3));
      output.AppendLine("#define NUMBER_USED_AO " + mcxData.AnalogOutputInstance.AvailableAnalogOutputNumber.ToString().PadLeft(3));
      output.AppendLine("#define AO_FUNCTION_NUMBER " + fn.Count.ToString().PadLeft(3));
      output.AppendLine();


      output.AppendLine("//Analog output function Table");
      output.AppendLine("#ifdef AO_TABLE");
      output.AppendLine("struct TVAOTable");
      output.AppendLine("{");
      output.AppendLine("  unsigned short ParamIdx;");
      output.AppendLine("  long IOTypeFilter;");
      output.AppendLine("  char DefaultType;");
      output.AppendLine("  long DefaultMin;");
      output.AppendLine("  long DefaultMax;");
      output.AppendLine("  unsigned short OverrideVarIdx;");
      output.AppendLine("};");
      output.AppendLine();

      // AO rows also use step 2; their last column holds the override variable rather than a
      // calibration variable.
      GenerateIO_xx(2, fn, AOTypeList, "AO");
      GenerateDefaultIO_xx(0, mcxs.IOConfiguration, IOCategoryEnum.AO, "AO");
    }

    private void GenerateDI() {
      List<TUIMenuItemIO> AllFN = AllVirtualIO;
      List<TUIMenuItemIO> fn = new List<TUIMenuItemIO>();
      foreach (TUIMenuItemIO item in AllFN) {
        if (item.IOCategory == IOCategoryEnum.DI && item.IsEnabled) fn.Add(item);
      }

      GenerateIO_xx(1, fn, DITypeList, "DI");
      // NUMBER_DI has a floor of 22 and NUMBER_USED_DI is the real count.
      output.AppendLine("#define NUMBER_DI " + Math.Max(22, mcxData.DigitalInputInstance.AvailableDigitalInputNumber).ToString().PadLeft(3));
      output.AppendLine("#define NUMBER_USED_DI " + mcxData.DigitalInputInstance.AvailableDigitalInputNumber.ToString().PadLeft(3));
      output.AppendLine("#define DI_FUNCTION_NUMBER " + fn.Count.ToString().PadLeft(3));
      output.AppendLine();


      output.AppendLine("//Digital input function Table");
      output.AppendLine("#ifdef DI_TABLE");
      output.AppendLine("struct TVDITable");
      output.AppendLine("{");
      output.AppendLine("  unsigned short ParamIdx;");
      output.AppendLine("  long IOTypeFilter;");
      output.AppendLine("  char DefaultType;");
      output.AppendLine("  bit  DefaultPolarity;   // 0=N.C., 1=N.O.");
      output.AppendLine("};");
      output.AppendLine();

      // Digital tables use step 3, which writes polarity instead of min and max.
      GenerateIO_xx(3, fn, DITypeList, "DI");
      GenerateDefaultIO_xx(0, mcxs.IOConfiguration, IOCategoryEnum.DI, "DI");
    }


    private void GenerateDO() {
      List<TUIMenuItemIO> AllFN = AllVirtualIO;
      List<TUIMenuItemIO> fn = new List<TUIMenuItemIO>();
      foreach (TUIMenuItemIO item in AllFN) {
        if (item.IOCategory == IOCategoryEnum.DO && item.IsEnabled) fn.Add(item);
      }

      GenerateIO_xx(1, fn, DOTypeList, "DO");
      // NUMBER_DO has a floor of 20 and NUMBER_USED_DO is the real count.
      output.AppendLine("#define NUMBER_DO " + Math.Max(20, mcxData.DigitalOutputInstance.AvailableDigitalOutputNumber).ToString().PadLeft(3));
      output.AppendLine("#define NUMBER_USED_DO " + mcxData.DigitalOutputInstance.AvailableDigitalOutputNumber.ToString().PadLeft(3));
      output.AppendLine("#define DO_FUNCTION_NUMBER " + fn.Count.ToString().PadLeft(3));
      output.AppendLine();


      output.AppendLine("//Digital output function Table");
      output.AppendLine("#ifdef DO_TABLE");
      output.AppendLine("struct TVDOTable");
      output.AppendLine("{");
      output.AppendLine("  unsigned short ParamIdx;");
      output.AppendLine("  long IOTypeFilter;");
      output.AppendLine("  char DefaultType;");
      output.AppendLine("  bit  DefaultPolarity;   // 0=N.C., 1=N.O.");
      output.AppendLine("  unsigned short OverrideVarIdx;");
      output.AppendLine("};");
      output.AppendLine();

      // DO rows use step 3 and also get the override variable column that DI rows lack.
      GenerateIO_xx(3, fn, DOTypeList, "DO");
      GenerateDefaultIO_xx(0, mcxs.IOConfiguration, IOCategoryEnum.DO, "DO");
    }


    /// <summary>
    /// Shared row writer for the I/O tables. Step 1 writes only the file header. Step 2 writes rows
    /// with scaled min and max and a variable index. Step 3 writes rows with polarity, plus an
    /// override index for DO. Any other step writes nothing. Steps 2 and 3 also close the table's
    /// #ifdef with #endif.
    /// </summary>
    private void GenerateIO_xx(int step, List<TUIMenuItemIO> IOfn, List<IOType> IOTypeList, string cAx) {
      if (step == 1) {
        WriteAgfHeaderNote(output);
        output.AppendLine();
      }
      if (step == 2 || step == 3) {
        output.AppendLine("const TV" + cAx + "Table V" + cAx + "Table[] =");
        output.AppendLine("{");
        for (int i = 0; i < IOfn.Count; i++) {
          TUIMenuItemIO item = IOfn[i];
          output.Append(tabChar + "/*" + i.ToString().PadLeft(4) + " */ { ");

          // A null entry writes a placeholder row: parameter 0, an all-ones type filter ((-1) as
          // X8 prints FFFFFFFF), type 0, and 0xFFFF as the variable index.
          if (item == null) {
            output.Append("0, ".PadRight(35));
            output.Append(" 0x" + (-1).ToString("X8") + ", ");
            output.Append("0,".PadRight(18));
            if (step == 2) {
              output.Append((0).ToString().PadLeft(7) + ", ");
              output.Append((0).ToString().PadLeft(7) + ", ");
              output.Append("0xFFFF ".PadRight(35));
            }
            else {
              output.Append("0");
              if (item.IOCategory == IOCategoryEnum.DO) {
                output.Append(", ");
                output.Append("0xFFFF ".PadRight(35));
              }
            }
            output.AppendLine(" },  // none");
          }
          else {
            string cIOType;
            IOType iot;
            output.Append((item.VariableName + "_ID, ").PadRight(35));
            // The filter is a bit mask built from the allowed types in the given type list. The
            // default type is written as its define name, or 0 when it is not found.
            output.Append(" 0x" + frmSelectIOType.GetIOTypeFilter(IOTypeList, item.IOFn.IOTypeAllowed).ToString("X8") + ", ");
            iot = frmSelectIOType.GetIOTypeFromString(IOTypeList, item.IOFn.DefaultType);
            if (iot == null) cIOType = "0"; else cIOType = iot.DefineName;
            output.Append((cIOType + ",").PadRight(18));
            string cVar = null;
            // AI uses a calibration variable, while AO and DO use an override variable. A missing
            // variable is written as 0xFFFF.
            if (item.IOCategory == IOCategoryEnum.AI) cVar = item.CalibrationVar;
            else if (item.IOCategory == IOCategoryEnum.AO || item.IOCategory == IOCategoryEnum.DO) cVar = item.OverrideVar;

            if (step == 2) {
              // Min and max are scaled by 10^Decimals, so a min of 4 with Decimals 1 is written as
              // 40.
              output.Append((item.DefaultMin * Math.Pow(10, item.Decimals)).ToString().PadLeft(7) + ", ");
              output.Append((item.DefaultMax * Math.Pow(10, item.Decimals)).ToString().PadLeft(7) + ", ");
              if (string.IsNullOrEmpty(cVar)) output.Append("0xFFFF ".PadRight(35)); else output.Append((cVar + "_ID ").PadRight(35));
            }
            else {
              output.Append(item.DefaultPolarity.ToString());
              if (item.IOCategory == IOCategoryEnum.DO) {
                output.Append(", ");
                if (string.IsNullOrEmpty(cVar)) output.Append("0xFFFF ".PadRight(35)); else output.Append((cVar + "_ID ").PadRight(35));
              }
            }
            output.AppendLine(" },  // " + item.Label + " - " + item.Description);
          }
        }
        output.AppendLine("};");
        output.AppendLine("#endif");
        output.AppendLine();

      }
    }


    /// <summary>
    /// Writes the generic I/O file. Rows follow the subitems of the DataType_VIO_total_list_case
    /// item and are matched to I/O functions by FunctionID against each subitem's DefaultInt. A
    /// subitem with no match produces a null placeholder row, so a row's position always equals the
    /// subitem's position.
    /// </summary>
    private void GenerateVIO() {
      List<TUIMenuItemIO> AllFN = mcxs.FilterActiveItems<TUIMenuItemIO>(AllVirtualIO, true);
      List<TUIMenuItemIO> fn = new List<TUIMenuItemIO>();
      TUIMenuItem xItem = mcxs.GetItemByName("DataType_VIO_total_list_case");
      foreach (TUIMenuItem item in xItem.SubItems) {
        TUIMenuItemIO ioItem = AllFN.Find(io => { return io.FunctionID == item.DefaultInt; });
        if (ioItem != null) fn.Add(ioItem); else {
          fn.Add(null);
        }
      }

      // The type list concatenates the AI, AO, DI and DO types, so filters and defaults resolve
      // across all categories.
      List<IOType> IOTypeList = new List<IOType>();
      IOTypeList.AddRange(mcxData.AvailableAITypeList);
      IOTypeList.AddRange(mcxData.AvailableAOTypeList);
      IOTypeList.AddRange(mcxData.AvailableDITypeList);
      IOTypeList.AddRange(mcxData.AvailableDOTypeList);


      GenerateIO_xx(1, fn, IOTypeList, "IO");
      output.AppendLine("#define IO_FUNCTION_NUMBER " + fn.Count.ToString().PadLeft(3));
      output.AppendLine();


      output.AppendLine("// Generic I/O function table");
      output.AppendLine("#ifdef IO_TABLE");
      output.AppendLine("struct TVIOTable");
      output.AppendLine("{");
      output.AppendLine("  unsigned short ParamIdx;");
      output.AppendLine("  long IOTypeFilter;");
      output.AppendLine("  char DefaultType;");
      output.AppendLine("  long DefaultMin;");
      output.AppendLine("  long DefaultMax;");
      output.AppendLine("  unsigned short OverrideVarIdx;  // or CalibrationVarIdx or Polarity");
      output.AppendLine("};");
      output.AppendLine();

      GenerateIO_xx(2, fn, IOTypeList, "IO");

      // TIODefault is declared here, and the AI, AO, DI and DO default tables are written as
      // arrays of this type.
      output.AppendLine("struct TIODefault");
      output.AppendLine("{");
      output.AppendLine("  char DefaultType;");
      output.AppendLine("  unsigned short DefaultFnIdx;");
      output.AppendLine("  long DefaultMin;");
      output.AppendLine("  long DefaultMax;");
      output.AppendLine("  unsigned short DynFnParamIdx;");
      output.AppendLine("  unsigned short DynIOTypeParamIdx;");
      output.AppendLine("  unsigned short DynMinParamIdx;");
      output.AppendLine("  unsigned short DynMaxParamIdx;");
      output.AppendLine("  long INTypeFilter;");
      output.AppendLine("  long OUTTypeFilter;");
      output.AppendLine("};");
      output.AppendLine();
    }

    /// <summary>
    /// Writes the default table for one I/O category from the shape's I/O configuration, keeping
    /// only entries of that category. The row comments count from 1. Each referenced variable
    /// becomes its _ID, or a fallback when none is set.
    /// </summary>
    private void GenerateDefaultIO_xx(int step, List<ShapeInterface_v2.TIOConfig> iocfg, IOCategoryEnum Cat, string IOPrefix) {
      List<ShapeInterface_v2.TIOConfig> iocfgSave = iocfg;
      iocfg = new List<ShapeInterface_v2.TIOConfig>();
      foreach (ShapeInterface_v2.TIOConfig item in iocfgSave) {
        if (item.IOCategory == Cat) iocfg.Add(item);
      }

      output.AppendLine("// " + IOPrefix + " default Table");
      output.AppendLine("const TIODefault " + IOPrefix + "Default[] =");
      output.AppendLine("{");
      for (int i = 0; i < iocfg.Count; i++) {
        ShapeInterface_v2.TIOConfig item = iocfg[i];
        output.Append(tabChar + "/*" + (i + 1).ToString().PadLeft(4) + " */ { ");

        //Default type
        string cVar;
        // The default type column resolves the configured name to an item and writes its
        // VariableName, or 0 when the name does not resolve.
        TUIMenuItem t = mcxs.GetItemByName(item.DefaultIOTypeConfig);
        if (t == null) cVar = "0"; else cVar = t.VariableName;
        output.Append((cVar + ",").PadRight(17));

        //default fn
        if (string.IsNullOrEmpty(item.DefaultFunction) || !(mcxs.GetItemByName(item.DefaultFunction) is TUIMenuItemIO)) cVar = "0"; else cVar = item.DefaultFunction;
        // The default function is written as the bare name only when that name resolves to an I/O
        // item; otherwise it is written as 0.
        output.Append((cVar + ",").PadRight(35));

        //default min max
        output.Append("0, 0, ");

        //dynamic fn
        cVar = item.DynamicFunction;
        // Dynamic references become the named parameter's _ID, or 0 when no variable is set.
        if (string.IsNullOrEmpty(cVar)) cVar = "0"; else cVar += "_ID";
        output.Append((cVar + ",").PadRight(35));

        //dynamic io config
        cVar = item.DynamicIOTypeConfig;
        if (string.IsNullOrEmpty(cVar)) cVar = "0"; else cVar += "_ID";
        output.Append((cVar + ",").PadRight(35));

        //dynamic min max or polarity var
        if (item.IOCategory == IOCategoryEnum.DI || item.IOCategory == IOCategoryEnum.DO) cVar = item.PolarityVar;
        else cVar = item.MinValueVar;
        // For DI and DO the min slot carries the polarity variable instead of a minimum.
        if (string.IsNullOrEmpty(cVar)) cVar = "0"; else cVar += "_ID";
        output.Append((cVar + ",").PadRight(35));

        cVar = item.MaxValueVar;
        if (string.IsNullOrEmpty(cVar)) cVar = "0"; else cVar += "_ID";
        output.Append((cVar + ",").PadRight(35));

        cVar = item.SupportedINVar;
        // The supported-type columns default to 0xFFFFFFFF, meaning every type bit is set, when no
        // variable is configured.
        if (string.IsNullOrEmpty(cVar)) cVar = "0xFFFFFFFF"; else cVar += "_ID";
        output.Append((cVar + ",").PadRight(35));

        cVar = item.SupportedOUTVar;
        if (string.IsNullOrEmpty(cVar)) cVar = "0xFFFFFFFF"; else cVar += "_ID";
        output.Append((cVar + ",").PadRight(35));



        output.AppendLine(" },");
      }
      output.AppendLine("};");
      output.AppendLine();

    }

    /// <summary>
    /// Writes ExecuteQuickSettings. It switches on a parameter _ID and applies Set_ calls for that
    /// parameter's assignments, grouped by value. It writes nothing when there are no quick
    /// settings, which makes ConversionA skip or delete the file.
    /// </summary>
    private void GenerateQuickSettings() {
      if (mcxs.QuickSettings == null || mcxs.QuickSettings.Count == 0) return;

      WriteAgfHeaderNote(output);
      output.AppendLine();


      output.AppendLine("// QuickSettings method");
      output.AppendLine("void ExecuteQuickSettings(long ParamIdx)  {");
      output.AppendLine();

      output.AppendLine("\tif (ParamIdx <= 0)  return;");
      output.AppendLine();

      output.AppendLine("\tswitch (ParamIdx)");
      output.AppendLine("\t{");

      for (int i = 0; i < mcxs.QuickSettings.Count; i++) {
        TQuickSettingsDef item = mcxs.QuickSettings[i];
        // Settings without any assignments produce no case.
        if (item.Assignments.Count > 0) {
          output.AppendLine("\t\tcase " + item.ParamName + "_ID:");

          //obtain list of values
          List<int> values = new List<int>();
          // Distinct values are kept in first-seen order, and each value becomes one inner case.
          foreach (TQuickSettingsDef.TQSAssignment asgn in item.Assignments) {
            if (!values.Contains(asgn.Value)) values.Add(asgn.Value);
          }

          // A single value of int.MaxValue means the assignments are unconditional and are written
          // directly. Any other set, such as {1, 3}, produces a nested switch on the parameter's
          // current value with case 1 and case 3.
          bool bHasConditions = (values.Count != 1 || values[0] != int.MaxValue);
          string cIndentChar = "\t\t\t";
          if (bHasConditions) {
            output.AppendLine("\t\t\tswitch (" + item.ParamName + ")");
            output.AppendLine("\t\t\t{");
            cIndentChar += "\t\t";
          }
          foreach (int parm in values) {
            // Fetches the assignments that belong to the current value.
            List<TQuickSettingsDef.TQSAssignment> assignments = item.GetAssignmentsForValue(null, parm);
            if (bHasConditions) {
              output.AppendLine("\t\t\t\tcase " + parm + ":");
            }
            foreach (TQuickSettingsDef.TQSAssignment item2 in assignments) {
              string cVarName = (item2.VarName);
              // An assignment missing either its variable name or its expression is skipped.
              // Otherwise it becomes a call to Set_ plus the variable name, with the expression as
              // its argument.
              if (!string.IsNullOrEmpty(item2.VarName) && !string.IsNullOrEmpty(item2.Expr)) {
                output.AppendLine(cIndentChar + "Set_" + item2.VarName + "(" + item2.Expr + ");");
              }
            }
            if (bHasConditions) {
              output.AppendLine("\t\t\t\t\tbreak;");
              output.AppendLine();
            }
          }
          if (bHasConditions) {
            output.AppendLine("\t\t\t}");
          }
          output.AppendLine("\t\t\tbreak;");
          output.AppendLine();
        }
      }
      output.Append("\t}");
      output.AppendLine();

      output.AppendLine("};");
      output.AppendLine();

    }

  }
}
