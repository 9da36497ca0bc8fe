/*
 * Generates the C-style AGF source files for one controller project from the loaded parameter,
 * menu, enum and visibility data. ConversionA is the entry point: it prepares shared lists, then
 * calls one writer per output file, and it chooses variants by ConversionType and by the
 * multi-language settings. The writers share class state. RuleList numbers the visibility rules
 * that parameter and menu rows refer to by position. EnumsList and EnumTextList hold the enum
 * groups that parameter rows point into. ParamField row numbers are produced by the same filter in
 * ConversionA_Parameters_New and GetParamFieldIndex, so menu index lists can address them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace MCXShape
{

  /// <summary>
  /// Specialises ConversionBasic by supplying the parameter-file section of the conversion; the
  /// helpers it calls without showing them come from that base class.
  /// </summary>
  class Conversion : ConversionBasic
  {

    //
    // Overriden method. Specific section of Parameter file
    //
    protected override void ConversionA()
    {
      string filename = string.Empty;
      // ConversionType 3 and above selects the newer display layout, which switches the menu
      // writer to ConversionA_MenuDef_New and adds AGF_Params_UI.c and AGF_Wizard_Prio_IO.c.
      AK2DisplayFormat = (ConversionType >= 3);

      // These preparation steps run before every file writer below; CreateParamAndStatusVarList
      // comes first among the list builders, and the writers iterate ParamAndStatusVarList.
      SaveSetEnviromentFile();
      SaveCompileResourceFile();
      CreateParamAndStatusVarList();

      //
      // SaveResources
      //
      if (IsMultiLanguages && (MultilanguagesConversionType > 0))
      {
        // Resource files are created here only for the multi-language mode with a type above 0.
        // Type 0 instead writes separate per-language C files at the end of this method.
        CreateResourceFiles(true);
      }

      CollectAllUnits();

      filename = ConversionPath + "\\AGF_Define.c";
      // Each writer opens its own file with append set to false, so an earlier output at the same
      // path is replaced rather than extended.
      ConversionA_Define(filename);
        
      filename = ConversionPath + "\\AGF_Analog_Input.c";
      ConversionA_AnalogInput(filename);
      
      filename = ConversionPath + "\\AGF_Analog_Output.c";
      ConversionA_AnalogOutput(filename);

      filename = ConversionPath + "\\AGF_Digital_Input.c";
      ConversionA_DigitalInput(filename);

      filename = ConversionPath + "\\AGF_Digital_Output.c";
      ConversionA_DigitalOutput(filename);

      filename = ConversionPath + "\\AGF_Visibility.c";
      // The visibility writer runs before the menu and UI parameter writers. Those later writers
      // number a rule by its 1-based position in RuleList, the same numbering CheckVisibilityRules
      // uses.
      ConversionA_Visibility(filename);

      filename = ConversionPath + "\\AGF_MenuDef.c";
      // Both branches write to AGF_MenuDef.c. The new variant returns without writing anything
      // unless multi-language mode with a type above 0 is active.
      if (!AK2DisplayFormat)
        ConversionA_MenuDef(filename, LanguageIndex);
      else        
        ConversionA_MenuDef_New(filename, LanguageIndex);

      filename = ConversionPath + "\\AGF_StatusVar.c";
      ConversionA_StatusVar(filename);
      
      filename = ConversionPath + "\\AGF_Params.c";
      ConversionA_Parameters(filename, LanguageIndex);

      filename = ConversionPath + "\\AGF_Params_UI.c";
      // AGF_Params_UI.c is requested only for the newer layout. ConversionA_Parameters_New also
      // returns early outside multi-language type above 0, so in that case no file is produced.
      if (AK2DisplayFormat)
        ConversionA_Parameters_New(filename, LanguageIndex);      

      filename = ConversionPath + "\\AGF_Alarm.c";
      // Only ConversionType 2 uses the advanced alarm writer; types 0, 1, 3 and above use the
      // plain one.
      if (ConversionType == 2)
        ConversionA_Alarm_Advanced(filename, LanguageIndex);
      else
        ConversionA_Alarm(filename, LanguageIndex);

      filename = ConversionPath + "\\AGF_Strings.c";
      ConversionA_AppStrings(filename, LanguageIndex);

      // In multi-language type 0, each language in mcxData.LanguageList gets its own menu,
      // parameter, alarm and string file, suffixed with the language Code and written with that
      // language's index i. For example, a language with Code "EN" produces AGF_MenuDef_EN.c.
      if (IsMultiLanguages && (MultilanguagesConversionType == 0))
      {
          for (int i = 0; i < mcxData.LanguageList.Count; i++) {

            filename = ConversionPath + "\\AGF_MenuDef_" + mcxData.LanguageList[i].Code + ".c";
            ConversionA_MenuDef(filename, i);
            
            filename = ConversionPath + "\\AGF_Params_" + mcxData.LanguageList[i].Code + ".c";
            ConversionA_Parameters(filename, i);
            
            filename = ConversionPath + "\\AGF_Alarm_" + mcxData.LanguageList[i].Code + ".c";
            if (ConversionType == 2)
              ConversionA_Alarm_Advanced(filename, i);
            else
              ConversionA_Alarm(filename, i);
            
            filename = ConversionPath + "\\AGF_Strings_" + mcxData.LanguageList[i].Code + ".c";
            ConversionA_AppStrings(filename, i);
          }
      }

      // The IO priority file exists only for the newer layout, matching the AK2DisplayFormat test
      // at the top.
      if (ConversionType >= 3)
      {
        filename = ConversionPath + "\\AGF_Wizard_Prio_IO.c";
        ConversionA_IOPriority(filename);
      }
    }
    
    //
    // Write visibility rules
    //
    private void ConversionA_Visibility(string filename)
    {
      string tmpStr = string.Empty;
      StreamWriter SW = null;

      // Both rule collectors run before the file is opened, so a failure in them is not caught by
      // the try block below.
      CollectAllVisibilityRules();
      CollectAllVIOVisibilityRules();

      try
      {
        SW = new StreamWriter(filename, false, Encoding.UTF8);

        // Write declaration section
        WriteAgfHeaderNote(SW);

        // User-supplied helper functions are copied verbatim ahead of the generated function, so
        // the rule expressions below can call them.
        if (!string.IsNullOrEmpty(mcxData.CustomVRFunctions)) {
          SW.WriteLine();
          SW.WriteLine(mcxData.CustomVRFunctions);
          SW.WriteLine();
        }
        
        tmpStr = "";
        SW.WriteLine(tmpStr);
        tmpStr = "// Visibility condition method";
        SW.WriteLine(tmpStr);
        tmpStr = "long CheckVisibilityRules(long iCondition)";
        SW.WriteLine(tmpStr);
        tmpStr = "{";
        SW.WriteLine(tmpStr);

        // Condition 0 means "no rule" in the generated code and always evaluates as visible;
        // parameter and menu rows use RuleId 0 for items without a visibility rule.
        SW.WriteLine(tabChar + "if (iCondition == 0) return 1;");

        int index = 0;
        // Rules are numbered from 1 in RuleList order. For example, RuleList ["A>0", "B==1"]
        // yields "if (iCondition == 1) return A>0;" and "if (iCondition == 2) return B==1;".
        foreach (string rule in RuleList)
        {
          index++;
          tmpStr = tabChar.ToString() + "if (iCondition == " + index + ") return " + rule + ";";
          SW.WriteLine(tmpStr);
        }

        // Any condition number outside the list falls through to visible.
        tmpStr = tabChar.ToString() + "return 1;";
        SW.WriteLine(tmpStr);
        SW.WriteLine("};");

        tmpStr = "";
        SW.WriteLine(tmpStr);
        tmpStr = "";
        SW.WriteLine(tmpStr);

        // The VIO rules are written into the same file after CheckVisibilityRules.
        WriteVIOVisibilityRules(SW);  
      }
      catch (Exception ex)
      {
        // An error is reported in a dialog rather than rethrown. Whatever was already written
        // stays in the file, and the finally block closes the writer.
        MessageBox.Show("Visibility Conversion: " + ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      finally
      {
        if (SW != null) SW.Close();
      }
    }
    /// <summary>
    /// Enum state shared by CollectAllEnum, GetEnumList and the enum table writer in
    /// ConversionA_Parameters_New. EnumsList holds one entry per distinct enum text with its index
    /// range in EnumTextList. EnumTextList holds every enum item in table order.
    /// </summary>
    private List<ParamTextValue> EnumsList = new List<ParamTextValue>();
    private List<string> EnumTextList = new List<string>();
    private List<int> EnumValueList = new List<int>();

    /// <summary>
    /// Builds the enum table for one language. For each active, unlinked parameter that has
    /// TextValues, it resolves the enum text, skips texts already in EnumsList, and otherwise
    /// appends the items to EnumTextList and records the group's index range. Entries accumulate
    /// across calls because the lists are fields.
    /// </summary>
    protected virtual void CollectAllEnum(int IndexLanguage)
    {
      bool Founded;
      List<Parameter> PList = new List<Parameter>();

      // Get parameters
      PList = ParamAndStatusVarList;

      foreach (Parameter Item in PList)
      {
        // This uses the same filter as the ParamField rows and GetParamFieldIndex, so enums are
        // collected exactly for the parameters that get a row.
        if (!isParamActive(Item)) continue;

        if (Item.Link >= 0) continue;


        string EnumName = string.Empty;
        if (!string.IsNullOrEmpty(Item.TextValues))
        {
          Founded = false;

          // In single-language mode the raw TextValues string is used. Otherwise the selected
          // language's description is used, and LanguageTextValueList must have an entry at
          // IndexLanguage.
          if (!IsMultiLanguages)
            EnumName = Item.TextValues;
          else
            EnumName = Item.LanguageTextValueList[IndexLanguage].Description;

          // When the text is the name of an enum menu item, it is replaced by that item's
          // description for the parameter's language ID. GetEnumList repeats this exact resolution
          // so its lookups match.
          TUIMenuItem EnumItm = mcxs_v2.GetItemByName(EnumName);
          if (EnumItm is TUIMenuItemEnum)
            EnumName = mcxs_v2.GetEnumDescr(EnumItm, Item.LanguageTextValueList[IndexLanguage].LanguageID, true);

          // Deduplication is by exact text, so two parameters sharing the same enum text share one
          // group and one index range.
          foreach (ParamTextValue ElemEnum in EnumsList)
          {
            if (EnumName == ElemEnum.TextValue)
            {
              Founded = true;
              break;
            }
          }

          if (!Founded)
          {
            // A new group starts right after the last item already in EnumTextList.
            int Index = EnumTextList.Count;
            ParamTextValue NewParamTextValue = new ParamTextValue();
            NewParamTextValue.TextValue = EnumName;
            NewParamTextValue.StartIndex = Index;
            string[] EnumVet;
            int i = 0;
            // AlwaysAddValues makes every stored item carry an explicit value prefix, so
            // EnumTextList entries look like "0=OFF" rather than "OFF".
            EnumVet = NormalizeEnumList(NewParamTextValue.TextValue, true).Split(';');
            foreach (string Elem in EnumVet)
            {
              EnumTextList.Add(Elem);
              EnumValueList.Add(i);
            }

            // For example, a first group "0=OFF;1=ON" gets range 0..1. A following group
            // "LOW;MID;HIGH" gets range 2..4.
            NewParamTextValue.EndIndex = Index + EnumVet.Length - 1;
            EnumsList.Add(NewParamTextValue);
          }
        }
      }
    }

    /// <summary>
    /// Finds the enum group collected for a parameter by resolving its enum text exactly as
    /// CollectAllEnum does. ConversionA_Parameters_New uses the group's StartIndex and EndIndex as
    /// the parameter's Min and Max.
    /// </summary>
    protected virtual ParamTextValue GetEnumList(int IndexLanguage, Parameter item)
    {
      string EnumName;
      
      if (!IsMultiLanguages)
        EnumName = item.TextValues;
      else
        EnumName = item.LanguageTextValueList[IndexLanguage].Description;
            
      TUIMenuItem EnumItm = mcxs_v2.GetItemByName(EnumName);
      if (EnumItm is TUIMenuItemEnum)
        EnumName = mcxs_v2.GetEnumDescr(EnumItm, item.LanguageTextValueList[IndexLanguage].LanguageID, true);

      foreach (ParamTextValue ElemEnum in EnumsList)
      {
        if (EnumName == ElemEnum.TextValue)
        {
          return ElemEnum;
        }
      }
      // Null means the text was not collected; the caller then writes 0,0 as the bounds.
      return null;
    }

    
    /// <summary>
    /// Rewrites an enum list into a canonical ";"-separated form, adding a "value=" prefix only
    /// where the value differs from the item's position, or on every item when AlwaysAddValues is
    /// set. For example, "OFF,ON" becomes "OFF;ON", "0=OFF;5=ON" becomes "OFF;5=ON", and with
    /// AlwaysAddValues "OFF;ON" becomes "0=OFF;1=ON".
    /// </summary>
    public static string NormalizeEnumList(string EnumList, bool AlwaysAddValues = false)
    {
      if (string.IsNullOrEmpty(EnumList)) return "";

      List<ParamTextValue> _list = SplitEnumList(EnumList);
      //if exist less then 2 enums, return the same list
      if (_list.Count < 2) return EnumList;

      // The input parameter is reused as the output buffer; the parsed items in _list are the only
      // source from here on.
      EnumList = "";
      for (int i = 0; i < _list.Count; i++) {
        if (i > 0) EnumList += ";";
        // An item whose value equals its position needs no prefix, because a reader of a list
        // without prefixes numbers items by position.
        if (AlwaysAddValues || (_list[i].StartIndex != i)) EnumList += _list[i].StartIndex + "=";
        EnumList += _list[i].TextValue;
      }
      return EnumList;
    }

    /// <summary>
    /// Normalize Translated List based on the Master Language List
    /// </summary>
    /// <param name="MasterEnumList">Enumerator List of Master Language</param>
    /// <param name="EnumList">Enumerator list to Normalize</param>
    /// <param name="AlwaysAddValues">Add always values e.g. 1=ON, 0=OFF</param>
    /// <param name="UseMasterTranslation">If true, the function will copy the master transalation if it is missing on the list</param>
    /// <returns></returns>
    public static string NormalizeTranslatedEnumList(string MasterEnumList, string EnumList, bool AlwaysAddValues,
        bool UseMasterTranslation = false)
    {
      // An empty master yields an empty result even if EnumList has text, because the master alone
      // decides which values appear.
      if (string.IsNullOrEmpty(MasterEnumList)) return "";
      List<ParamTextValue> master_list = SplitEnumList(MasterEnumList);
      List<ParamTextValue> _list = SplitEnumList(EnumList);

      //if exist less then 2 enums, return the same list
      if (master_list.Count < 2) return MasterEnumList;

      EnumList = "";
      for (int i = 0; i < master_list.Count; i++) //Now always use the master list and insert the translation 
      {
        if (i > 0) EnumList += ";";

        // Translations are matched to master items by value, not by position. For example, master
        // "0=OFF;1=ON" with translation "1=EIN" pairs "EIN" with value 1.
        ParamTextValue found = _list.Find(s => s.StartIndex == master_list[i].StartIndex);
        // Value prefixes follow the master list. Without AlwaysAddValues the example above gives
        // ";EIN", or "OFF;EIN" with UseMasterTranslation.
        if ((master_list[i].StartIndex != i) || AlwaysAddValues) EnumList += master_list[i].StartIndex + "=";
        // A missing or empty translation leaves that slot empty unless UseMasterTranslation
        // supplies the master text.
        if ((found != null) && !string.IsNullOrEmpty(found.TextValue))
          EnumList += found.TextValue;
        else if (UseMasterTranslation)  //If UseMasterTranslation=true then the function copy the master translation
          EnumList += master_list[i].TextValue;
      }
      return EnumList;
    }

    /// <summary>
    /// Split a list of ParamTextValue from a string list like val=name;val=descr;... 
    /// </summary>
    /// <param name="EnumList"></param>
    /// <returns></returns>
    public static List<ParamTextValue> SplitEnumList(string EnumList)
    {
      List<ParamTextValue> _list = new List<ParamTextValue>();
      // Null or empty input gives an empty list, which NormalizeEnumList treats as fewer than two
      // items.
      if (string.IsNullOrEmpty(EnumList)) return _list;

      // Trailing separators are removed first so they don't create an empty last item.
      EnumList = EnumList.TrimEnd(';', ',');
      // Both ";" and "," separate items, so a text containing a comma is split into two items.
      string[] EnumVet = EnumList.Split(';', ',');
      for (int i = 0; i < EnumVet.Length; i++)
      {
        ParamTextValue param = new ParamTextValue();
        int index = EnumVet[i].IndexOf('=');
        if (index < 0)
        {
          // An item without "=" takes its array position as its value. Skipped items still count
          // toward later positions, so "x=A;B" gives B the value 1.
          param.StartIndex = i;
          param.TextValue = EnumVet[i].Trim();
        }
        else
        {
          int _start;
          // An item whose text before "=" is not an integer, such as "a=X", is dropped entirely.
          if ((index + 1 <= EnumVet[i].Length) && int.TryParse(EnumVet[i].Substring(0, index), out _start))
          {
            param.StartIndex = _start;
            param.TextValue = EnumVet[i].Substring(index + 1).Trim();
          }
          else continue;
        }
        _list.Add(param);
      }
      return _list;
    }

    //
    // Write parameters implementation
    //
    private void ConversionA_Parameters_New(string filename, int IndexLanguage)
    {

      string tmpStr = string.Empty, ParamStr = "    ";
      StreamWriter SW = null;
      bool Min = false, Max =false;
      int IndexVoice = 0;

      // This writer exists only for multi-language type above 0. In other modes it returns before
      // creating the file, so no AGF_Params_UI.c is written.
      if (!IsMultiLanguages || (MultilanguagesConversionType == 0))
      {
        return;
      }

      try
      {        
        // The enum table is built before the file opens, so GetEnumList below can find each
        // parameter's group.
        CollectAllEnum(IndexLanguage);
        
        SW = new StreamWriter(filename, false, Encoding.UTF8);

        WriteAgfHeaderNote(SW);

        SW.WriteLine("");
        SW.WriteLine("//Unit definitions");
        // Each unit gets a #define with its Index. The names become the UnitID values written in
        // ParamField rows.
        foreach (MeasurementUnit mUnit in MUnits)
        {
          tmpStr = "#define " + mUnit.Name;
          tmpStr = tmpStr.PadRight(34);
          tmpStr = tmpStr + mUnit.Index.ToString().PadLeft(3);
          tmpStr = tmpStr + "    // " + mUnit.Descr;
          SW.WriteLine(tmpStr);
        }
        SW.WriteLine("");
        SW.WriteLine("");

        // The struct and its accessors are emitted only when NO_TPARAMFIELD_DEFINITION is not
        // defined, so a project can supply its own definition.
        SW.WriteLine("#ifdef NO_TPARAMFIELD_DEFINITION");
        SW.WriteLine("#else");
        SW.WriteLine("struct TParamsField  {");
        SW.WriteLine("  unsigned short VarPtr;        // Index of variable (modbus index, 0-based)");
        SW.WriteLine("  String         Code(3);       // Code of variable (3 character code used on led display)");
        SW.WriteLine("  unsigned short DescrID;       // Variable description");
        SW.WriteLine("  long           Min;           // Minimum value of variable (if VMin=1, this is the index of the parameter that contains the value)");
        SW.WriteLine("  long           Max;           // Maximum value of variable (if VMin=1, this is the index of the parameter that contains the value)");
        SW.WriteLine("  long           Default;       // Maximum value of variable (if VMin=1, this is the index of the parameter that contains the value)");
        SW.WriteLine("  unsigned short Opt;           // NoOfDecimals(bit 0 1) Writeble(2) WritableInOn(3) VMin(4) VMax(5) ReadLevel(6 7 8) WriteLevel(9 10 11) Reserved(12 13 14 15)");
        SW.WriteLine("  unsigned char  UnitID;");
        SW.WriteLine("  unsigned char  Type;");
        // The RuleId field widens to two bytes once there are more than 255 rules, so every rule
        // number fits.
        if (RuleList.Count <= 255)
          SW.WriteLine("  unsigned char  RuleId;");
        else
          SW.WriteLine("  unsigned short RuleId;");

        SW.WriteLine("");
        // The generated accessors decode Opt as packed below. Decimals use bits 15-14, Writeable
        // bit 13, WritableInOn bit 12, VMin bit 11, VMax bit 10, read level bits 9-8 and write
        // level bits 7-6.
        SW.WriteLine("  char           NoOfDecimals() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0xC000);");
        SW.WriteLine("      return tmp>>14; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("");
        SW.WriteLine("  char           Writeable() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0x2000);");
        SW.WriteLine("      return tmp>>13; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("");
        SW.WriteLine("  char           WritableInOn() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0x1000);");
        SW.WriteLine("      return tmp>>12; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("");
        SW.WriteLine("  char           VMin() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0x800);");
        SW.WriteLine("      return tmp>>11; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("");
        SW.WriteLine("  char           VMax() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0x400);");
        SW.WriteLine("      return tmp>>10; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("");
        SW.WriteLine("  char           ReadLevel() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0x300);");
        SW.WriteLine("      return tmp>>8; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("");
        SW.WriteLine("  char           WriteLevel() {");
        SW.WriteLine("      unsigned short tmp;");
        SW.WriteLine("      tmp = (Opt & 0xc0);");
        SW.WriteLine("      return tmp>>6; ");
        SW.WriteLine("  }");
        
        SW.WriteLine("  long           RW() {");
        SW.WriteLine("      // RW: 0=R/W, 1=R/O, 2=Writable when unit is off");
        SW.WriteLine("      if (Writeable() == 0)");
        SW.WriteLine("        return 1;");
        SW.WriteLine("      else if (WritableInOn())");
        SW.WriteLine("        return 2;");
        SW.WriteLine("      else");
        SW.WriteLine("        return 0;");
        SW.WriteLine("  }");

        SW.WriteLine("");
        SW.WriteLine("  long           Dec1() {");
        SW.WriteLine("      // RW: 0=R/W, 1=R/O, 2=Writable when unit is off");
        SW.WriteLine("      if (NoOfDecimals() == 1)");
        SW.WriteLine("        return 1;");
        SW.WriteLine("      else");
        SW.WriteLine("        return 0;");
        SW.WriteLine("  }");

        SW.WriteLine("");
        SW.WriteLine("};");
        SW.WriteLine("#endif");

        SW.WriteLine("");
        SW.WriteLine("");

        SW.WriteLine("// Params fields table");
        SW.WriteLine("const TParamsField ParamField[] = ");
        SW.WriteLine("{");

        Parameter item;

        IndexVoice = 0;
        // Rows are numbered by IndexVoice, which counts only written parameters. That count is the
        // index GetParamFieldIndex returns for ParamIndexList.
        for (int i = 0; i < ParamAndStatusVarList.Count; i++)
        {
          item = ParamAndStatusVarList[i];
          if (!isParamActive(item)) continue;

          // Linked parameters (Link of 0 or more) get no row of their own.
          if (item.Link >= 0) continue;


          tmpStr = ParamStr.ToString() + "/*" + IndexVoice.ToString().PadLeft(4) + " */ ";
          IndexVoice++;
          tmpStr = tmpStr + "{ " + item.VariableName + "_MBAddr, \"" + item.Label + "\",";

          // DescrID is the VoiceID recorded for this parameter's ParamID in ParamVoiceList.
          int ParamVoiceListIndex = this.ParamVoiceList.FindIndex(vElem => vElem.RefID == item.ParamID);
          tmpStr = tmpStr + this.ParamVoiceList[ParamVoiceListIndex].VoiceID.ToString("0") + ",";

          // For enum parameters, Min and Max hold the first and last row of the group in EnumList
          // rather than numeric limits, and the VMin and VMax bits stay clear.
          if (!string.IsNullOrEmpty(item.TextValues))
          {
            Min = false;
            Max = false;
            ParamTextValue Elem = GetEnumList(IndexLanguage, item);
            if (Elem != null)
            {
              tmpStr = tmpStr + Elem.StartIndex.ToString() + ",";
              tmpStr = tmpStr + Elem.EndIndex.ToString() + ",";  
            }
            else
            {
              tmpStr = tmpStr + 0.ToString() + ",";
              tmpStr = tmpStr + 0.ToString() + ",";
            }
          }
          else
          {
            // When ParamValToText reports that the bound refers to another parameter, that
            // parameter's id name is written instead, and the flag sets the VMin or VMax bit
            // below.
            string strtmp = ParamValToText(item.Min, item.Unit, item.Decimals, out Min);
            if (Min) // Reference variable has been found
              strtmp = GetParamIdName(item.Min);
            tmpStr = tmpStr + strtmp + ",";
   
            strtmp = ParamValToText(item.Max, item.Unit, item.Decimals, out Max);
            if (Max) // Reference variable has been found
              strtmp = GetParamIdName(item.Max);
            tmpStr = tmpStr + strtmp + ",";
          }

          bool DefVal;
          // String variables have no numeric default, so 0 is written.
          if (item.VarType != "STR")
            tmpStr = tmpStr + ParamValToText(item.DefaultValue, item.Unit, item.Decimals, out DefVal) + ",";
          else
            tmpStr += "0,";

          int RCode, WCode;
          // Only the clamped write code is used in the human-readable note; Opt gets its own
          // clamped pair further down.
          LevelEnum.GetReadAndWriteLevelFromCode(mcxData.ApplicationTypeE, item.Level, out RCode, out WCode);
          if (WCode > 3) WCode = 3;

          string str = "Dec:" + item.Decimals + ", " + (item.RW == 1 ? "R " : "RW") + (item.WritebleInOn ? " " : "C") + ", L:R" + RCode + "W" + WCode;

          // Builds Opt as a 16-bit binary string in the bit layout of the generated accessors. For
          // example, 1 decimal, writable, not WritebleInOn, no references, read level 1 and write
          // level 2 gives 0110000110000000, written as 0x6180 with the note "Dec:1, RWC, L:R1W2".
          string BitData = "";
          if (item.Decimals == 0) BitData += "00";
          else if (item.Decimals == 1) BitData += "01";
          else if (item.Decimals == 2) BitData += "10";
          else if (item.Decimals == 3) BitData += "11";
          if (item.RW == 1) BitData += "0";
          else BitData += "1";
          if (item.WritebleInOn) BitData += "1";
          else BitData += "0";
          if (Min) BitData += "1";
          else BitData += "0";
          if (Max) BitData += "1";
          else BitData += "0";
          int RLevel, WLevel;
          LevelEnum.GetReadAndWriteLevelFromCode(mcxData.ApplicationTypeE, item.Level, out RLevel, out WLevel);
          // Read and write levels are clamped to 3 because only two bits are reserved for each in
          // Opt; a larger value would widen BitData and shift every other field.
          if (RLevel > 3) RLevel = 3;
          if (WLevel > 3) WLevel = 3;
          BitData += Convert.ToString(RLevel, 2).PadLeft(2, '0') + Convert.ToString(WLevel, 2).PadLeft(2, '0');
          BitData += "000000";

          // The six trailing zero bits fill bits 5-0 so the value lines up with the masks in the
          // generated accessors.
          int val = Convert.ToInt32(BitData, 2);
          tmpStr = tmpStr + "0x" + val.ToString("X4") + " /* " + str + " */,";

          // Enum parameters use UNITS_ENUM. A missing or unknown unit falls back to the first
          // entry of MUnits, matched by description ignoring case.
          if (!string.IsNullOrEmpty(item.TextValues))
            tmpStr += "UNITS_ENUM,";
          else if (string.IsNullOrEmpty(item.Unit))
          {
            MeasurementUnit MUnit = MUnits[0];
            tmpStr = tmpStr + MUnit.Name + ",";
          }
          else
          {
            MeasurementUnit MUnit = MUnits.Find(x => x.Descr.ToUpper() == item.Unit.ToUpper());
            if (MUnit == null)
              MUnit = MUnits[0];
            tmpStr = tmpStr + MUnit.Name + ",";
          }
          
          tmpStr += TypeEnum.GetDefine(item.VarType);
          tmpStr += ",";


          // RuleId is the 1-based position of the first RuleList entry equal to the parameter's
          // visibility text, matching CheckVisibilityRules. It stays 0 when there is no rule or no
          // match.
          int RuleId = 0, j = 0;
          if ((item.Visibility != null) && (item.Visibility != string.Empty))
          {
            foreach (string Rule in RuleList)
            {
              j++;
              if (Rule == item.Visibility)
              {
                RuleId = j;
                break;
              }
            }
          }

          tmpStr = tmpStr + RuleId.ToString() + "},";

          // The language description is added as a trailing C comment for readability only; it
          // does not affect the table.
          if (IsMultiLanguages && (MultilanguagesConversionType > 0))
          {
            tmpStr = tmpStr + ParamStr.ToString() + "// " + item.LanguageDescriptionList[IndexLanguage].Description;
          }

          SW.WriteLine(tmpStr);
        }
        tmpStr = "};";
        SW.WriteLine(tmpStr);

        SW.WriteLine("");
        SW.WriteLine("");
        SW.WriteLine("struct TEnumListItem  {");
        SW.WriteLine("  long Value;                 // value of this enum.");
        SW.WriteLine("  unsigned short DescrID;     // pointer to language file. Description of this enum item.");
        SW.WriteLine("};");
        SW.WriteLine("");
        SW.WriteLine("// Enumeration Table");
        SW.WriteLine("const TEnumListItem EnumList[] =");
        SW.WriteLine("{");
        // One row is written per EnumTextList item. TextValuesVoiceList is read at the same
        // position, so it must hold the same items in the same order.
        IndexVoice = 0;
        int j1 = 0;
        foreach (string item1 in EnumTextList)
        {
          // A blank line marks the first row of each enum group. j1 tracks the group whose start
          // is checked next.
          if (EnumsList[j1].StartIndex == IndexVoice)
            SW.WriteLine("");

          tmpStr = ParamStr.ToString() + "/*" + IndexVoice.ToString().PadLeft(4) + " */ {";
          tmpStr = tmpStr + TextValuesVoiceList[IndexVoice].Value.ToString() + "," + TextValuesVoiceList[IndexVoice].VoiceID.ToString("0");
          tmpStr += "},";
          tmpStr = tmpStr + ParamStr.ToString() + "// " + item1;
          IndexVoice++;

          // j1 moves on once IndexVoice reaches the current group's EndIndex. For groups 0..1 and
          // 2..4, j1 becomes 1 after row 0 and stays there, so row 2 gets the blank line.
          while (j1 < EnumsList.Count - 1)
            if (IndexVoice < EnumsList[j1].EndIndex) break;
            else j1++;

          SW.WriteLine(tmpStr);
        }
        tmpStr = "};";
        SW.WriteLine(tmpStr);

        tmpStr = "#ifdef MMI_APP";
        SW.WriteLine(tmpStr);
        tmpStr = "#else";
        SW.WriteLine(tmpStr);
        tmpStr = "// Params export modbus/canbus table";
        SW.WriteLine(tmpStr);

        // The Modbus export is skipped for MMI_APP builds. It covers non-status, unlinked
        // parameters whose dependence is valid, which is a different filter from the ParamField
        // rows above.
        foreach (Parameter item1 in ParamAndStatusVarList)
        {
          if (item1.StatusVarSelected) continue;

          if (item1.Link >= 0) continue;


          if (UsefulFunctions.IsValidForDependence(mcxData, item1.Dependence))
          {
            string opType = "modbusRW";
            // Disabled or read-only (RW equal to 1) parameters are declared read-only on the bus.
            if ((item1.Enabled == false) || (item1.RW == 1))
              opType = "modbusR";

            tmpStr = "modbusdecl(ModbusTable, " + opType + ", " + item1.VariableName + "_MBAddr, " + item1.VariableName + ");";
            SW.WriteLine(tmpStr);
          }
        }
        tmpStr = "#endif";
        SW.WriteLine(tmpStr);

        SW.WriteLine("");
      }
      catch (Exception ex)
      {
        MessageBox.Show("Parameter List Conversion: " + ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      finally
      {
        if (SW != null) SW.Close();
      }
    }
    /// <summary>
    /// Writes the newer menu file in three steps. First it builds a MenuGroup per active menu item.
    /// Then it emits ParamIndexList, which maps parameter-list menus to ParamField rows. Finally it
    /// emits MenuList, whose Start and Len point into that index list or into other menus.
    /// </summary>
    private void ConversionA_MenuDef_New(string filename, int IndexLanguage)
    {
      string tmpStr = string.Empty, ParamStr = "    ";
      StreamWriter SW = null;
      string RuleStr = string.Empty;
      List<MenuGroup> MenuGroupList = new List<MenuGroup>();
      // As with the UI parameter writer, nothing is written outside multi-language mode with a
      // type above 0.
      if (!IsMultiLanguages || (MultilanguagesConversionType == 0)) return;


      try
      {
        List<TUIMenuItem> ConvMenuList = ActiveMenuList;
        List<Parameter> ConvParamList = new List<Parameter>();
        // ConvParamList gives positions of parameters among the active ones, used only for the
        // first range estimate below.
        foreach (Parameter item in ParamAndStatusVarList)
        {
          bool isDepOk = isParamActive(item);
          if (!AK2DisplayFormat) isDepOk = isDepOk && !item.StatusVarSelected;
          if (isDepOk)
          {
            ConvParamList.Add(item);
          }
        }

        for (int i = 0; i < ConvMenuList.Count; i++)
        {
          TUIMenuItem item = ConvMenuList[i];
          MenuGroup MenuG = new MenuGroup();

          MenuG.MenuID = item.ItemID;
          MenuG.Label = item.Label;
          MenuG.Description = item.Description;
          MenuG.LanguageDescriptionList = item.Menu.LanguageDescriptionList;
          MenuG.Level = item.Menu.Level;
          // OutCodeID 114 is not copied directly. A group becomes 114 only when at least one sub
          // item is a parameter.
          if (item.Menu.OutCodeID != 114)
            MenuG.CodeID = item.Menu.OutCodeID;
          MenuG.CodeDefine = item.OutputCodeRef;
          MenuG.VariableName = item.VariableName;
          // The MaxValue start and 0 end are sentinels for "no sub item found yet"; the loop
          // narrows them to the smallest and largest index seen.
          MenuG.StartIndex = Int32.MaxValue;
          MenuG.EndIndex = 0;
          MenuG.Visibility = item.VisibilityRule;
          
          foreach(TUIMenuItem SubElem in item.SubItems)
          {
            int Index;

            if (SubElem.IsParam)
            {
              // A parameter sub item is located in ConvParamList and a menu sub item in
              // ConvMenuList, and any parameter turns the group into a parameter-index-list menu.
              Index = (ConvParamList).IndexOf(SubElem.Param);
              MenuG.CodeID = 114;
            }
            else
              Index = ConvMenuList.IndexOf(SubElem);

           
            if (Index >= 0)
            {
              if (MenuG.StartIndex > Index)
                MenuG.StartIndex = Index;
              if (MenuG.EndIndex < Index)
                MenuG.EndIndex = Index;
            }
          }

          // A group with no located sub items gets start 0 and end -1, which MenuList writes as
          // length 0.
          if (MenuG.StartIndex == Int32.MaxValue)
          {
            MenuG.StartIndex = 0;
            MenuG.EndIndex = -1;
          }

          // Menus whose language does not qualify are forced to level 4, which the Opt encoding
          // below writes with level bits 11.
          if (ConversionBasic.IsLanguageInList(IsMultiLanguages, mcxData.CompileData.LanguageMenuName, mcxData.LanguageList, mcxData.CompileData.FirstLanguageID, item.Menu.OutCodeID, item.VariableName))
            MenuG.Level = item.Menu.Level;
          else
            MenuG.Level = 4;

          MenuGroupList.Add(MenuG);
        }
                
        SW = new StreamWriter(filename, false, Encoding.UTF8);
                
        // Write declaration section
        WriteAgfHeaderNote(SW);


        tmpStr = "";
        SW.WriteLine(tmpStr);

        for (int i = 0; i < MenuGroupList.Count; i++)
        {
          MenuGroup ElemGroup = MenuGroupList[i];

          // Each named menu gets a #define equal to its row in MenuList, so C code can refer to
          // menus by name.
          if ((ElemGroup.VariableName != null) && (ElemGroup.VariableName != ""))
            SW.WriteLine("#define " + ElemGroup.VariableName.PadRight(40) + " " + i.ToString().PadLeft(3) + " // " + ElemGroup.Description);
        }
        SW.WriteLine("");

        tmpStr = "";
        SW.WriteLine(tmpStr);
        // Template ids are defined only if not already defined, so project headers can override 0,
        // 114 and 115.
        SW.WriteLine("#ifdef TEMPLATE_ID_SUBMENU");
        SW.WriteLine("#else");
        SW.WriteLine("#define TEMPLATE_ID_SUBMENU               0");
        SW.WriteLine("#endif");
        SW.WriteLine("#ifdef TEMPLATE_ID_PARAM_INDEX_LIST");
        SW.WriteLine("#else");
        SW.WriteLine("#define TEMPLATE_ID_PARAM_INDEX_LIST      114");
        SW.WriteLine("#endif");
        SW.WriteLine("#ifdef TEMPLATE_ID_VARIABLE_LIST");
        SW.WriteLine("#else");
        SW.WriteLine("#define TEMPLATE_ID_VARIABLE_LIST         115");
        SW.WriteLine("#endif");

        SW.WriteLine("");
        SW.WriteLine("struct TParamIndex {");
        SW.WriteLine("  unsigned short Index;");
        SW.WriteLine("};");
        SW.WriteLine("");
        SW.WriteLine("const TParamIndex ParamIndexList[] = {");

        // index counts written ParamIndexList rows, and the group's StartIndex and EndIndex are
        // overwritten with that range, replacing the ConvParamList estimate.
        int index = 0, EnumIndex = 0;
        foreach (MenuGroup item in MenuGroupList)
        {
          // The sub items are taken again from the named menu item, and each parameter must pass
          // the dependence check before it is listed.
          if (item.CodeID == 114)
          {
            item.StartIndex = index;
            TUIMenuItem SubItm = this.mcxs_v2.GetItemByName(item.VariableName);

            bool OnlyOneTime = true;
            foreach (TUIMenuItem SubItem in SubItm.SubItems)
            {
              if (SubItem.IsParam)
              {
                Parameter Param = SubItem.Param;
                int paramVar = -1;

                if (!UsefulFunctions.IsValidForDependence(mcxData, Param.Dependence)) continue;


                // The returned value is the parameter's row in ParamField, found with the same
                // filter used to number those rows. Parameters without a row return -1 and are
                // skipped.
                paramVar = this.GetParamFieldIndex(this.mcxData, Param.ParamID, out Param);

                if (paramVar != -1)
                {
                  if (OnlyOneTime)
                  {
                    SW.WriteLine(ParamStr + "// " + item.Description);
                    OnlyOneTime = false;
                  }
                  tmpStr = ParamStr.ToString() + "/*" + EnumIndex.ToString().PadLeft(4) + " */ ";
                  EnumIndex++;
                  tmpStr = tmpStr + "{" + paramVar.ToString().PadLeft(4) + "}, ";
                  tmpStr = tmpStr + " // " + Param.Label + " - " + Param.Description;
                  SW.WriteLine(tmpStr);
                  index++;
                }
              }
            }
            // A group that lists nothing ends with EndIndex one below StartIndex, which gives
            // length 0 in MenuList.
            item.EndIndex = index - 1;
            SW.WriteLine("");
          }
        }
        SW.WriteLine("};");

        SW.WriteLine("");
        SW.WriteLine("");
        SW.WriteLine("struct TMenu {");
        SW.WriteLine("  String         Code(3);");
        SW.WriteLine("  unsigned short DescrID;");
        SW.WriteLine("  unsigned short MenuListStart;");
        SW.WriteLine("  unsigned char  MenuListLen;");
        SW.WriteLine("  unsigned short TemplateID;");
        SW.WriteLine("  unsigned char  Opt;");
        // As in ParamField, the visibility field widens to two bytes once there are more than 255
        // rules.
        if (RuleList.Count <= 255)
          SW.WriteLine("  unsigned char  Visibility;");
        else
          SW.WriteLine("  unsigned short Visibility;");
        SW.WriteLine("");
        // The menu level sits in bits 7-6 of Opt, matching the BitData built for each row below.
        SW.WriteLine("  char           Level() {");
        SW.WriteLine("      return (Opt & 0xC0)>>6; ");
        SW.WriteLine("  }");
        SW.WriteLine("};");

        tmpStr = "";
        SW.WriteLine(tmpStr);
        tmpStr = "const TMenu MenuList[] =";
        SW.WriteLine(tmpStr);
        tmpStr = "{";
        SW.WriteLine(tmpStr);
        tmpStr = "//  /* ID */  Code, DescrID, Start, Len, TemplateID, Opt, Visibility";
        SW.WriteLine(tmpStr);

        for (int i = 0; i < MenuGroupList.Count; i++)
        {
          MenuGroup item = MenuGroupList[i];

          tmpStr = "/*" + i.ToString().PadLeft(3) + " */ ";
          tmpStr = tmpStr + "{\"" + item.Label + "\",";

          // DescrID comes from MenuVoiceList by MenuID, and -1 is written when the menu has no
          // entry.
          int MenuVoiceListIndex = this.MenuVoiceList.FindIndex(vElem => vElem.RefID == item.MenuID);
          if (MenuVoiceListIndex >= 0)
            tmpStr = tmpStr + this.MenuVoiceList[MenuVoiceListIndex].VoiceID.ToString("0") + ",";
          else
            tmpStr += "-1,";

          tmpStr = tmpStr + item.StartIndex.ToString() + ",";
          // The start 0 and end -1 sentinel is written as length 0. Otherwise the length is end
          // minus start plus 1, for example start 3 and end 5 give 3.
          if (((item.StartIndex == 0) && (item.EndIndex < 0)))
          {
            tmpStr = tmpStr + 0.ToString() + ",";
          }
          else
          {
            tmpStr = tmpStr + (item.EndIndex - item.StartIndex + 1).ToString() + ",";
          }

          // Template id: 0 maps to TEMPLATE_ID_SUBMENU, 114 to TEMPLATE_ID_PARAM_INDEX_LIST, and
          // any other non-negative code is written as a number.
          if (item.CodeID >= 0)
          {
            if (item.CodeID == 0)
              tmpStr += "TEMPLATE_ID_SUBMENU,";
            else
              if (item.CodeID == 114)
              tmpStr += "TEMPLATE_ID_PARAM_INDEX_LIST,";
            else
            {
              tmpStr = tmpStr + item.CodeID.ToString() + ",";
            }
          }
          else
          {
            // A negative code falls back to the menu's output define, or 0 when it has none.
            if (item.CodeDefine == "") // None, Add None to multi language menu generator
            {
              tmpStr += "0,";
            }
            else
            {
              tmpStr = tmpStr + item.CodeDefine + ",";
            }
          }
                    
          string str = "L:" + item.Level;
 
          string BitData = "";
          // Levels 0 to 2 map to their two-bit value and anything higher to 11. For example, level
          // 2 gives 10000000, written as 0x80.
          if (item.Level == 0)
            BitData += "00";
          else if (item.Level == 1)
            BitData += "01";
          else if (item.Level == 2)
            BitData += "10";
          else
            BitData += "11";
          BitData += "000000";

          int val = Convert.ToInt32(BitData, 2);
          tmpStr = tmpStr + "0x" + val.ToString("X2") + " /* " + str + " */,";


          // The visibility id uses the same 1-based RuleList position as the parameter rows and
          // CheckVisibilityRules, and 0 means always visible.
          int RuleId = 0, j = 0;
          if ((item.Visibility != null) && (item.Visibility != string.Empty))
          {
            foreach (string Rule in RuleList)
            {
              j++;
              if (Rule == item.Visibility)
              {
                RuleId = j;
                break;
              }
            }
          }
          tmpStr = tmpStr + RuleId.ToString() + "},";
          // The description for the selected language is appended as a C comment, so
          // LanguageDescriptionList must have an entry at IndexLanguage.
          tmpStr = tmpStr + ParamStr.ToString() + "//" + item.LanguageDescriptionList[IndexLanguage].Description;

          tmpStr = ParamStr.ToString() + tmpStr;
          SW.WriteLine(tmpStr);
        }

        tmpStr = "";
        SW.WriteLine(tmpStr);
        tmpStr = "};";
        SW.WriteLine(tmpStr);
      }
      catch (Exception ex)
      {
        MessageBox.Show("Menu Conversion: " + ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      finally
      {
        if (SW != null) SW.Close();
      }
    }
    /// <summary>
    /// Returns the row a parameter has in the generated ParamField table, along with the matching
    /// Parameter. It gets the row by counting active, unlinked parameters in ParamAndStatusVarList
    /// order until the ParamID matches.
    /// </summary>
    private int GetParamFieldIndex(MCXShapeData mcxData, int paramID, out Parameter p)
    {
      int cont = 0;

      foreach (Parameter item in this.ParamAndStatusVarList)
      {
        // These filters must stay identical to the row filter in ConversionA_Parameters_New, or
        // ParamIndexList would point at the wrong rows.
        if (!isParamActive(item)) continue;

        if (item.Link >= 0) continue;



        if (item.ParamID == paramID)
        {
          p = item;
          return cont;
        }
        cont++;
      }
      // When no active, unlinked parameter has this ParamID, the result is -1 with a null
      // parameter.
      p = null;
      return -1;
    }
  }

}
