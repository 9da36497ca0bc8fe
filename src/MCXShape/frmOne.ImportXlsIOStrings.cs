/*
 * Reads I/O function lists, I/O channel settings and application strings from named sheets of an
 * Excel workbook through Interop and appends them to the shared mcxData model. Each I/O decoder
 * looks up its sheet in theSheets and stores it in the shared worksheet field. It then reads two
 * tables: a function list in columns 1–3 from row 3, and a channel table from column 5 onward
 * whose first row depends on XlsImportType and, for type 2, on mcxAppCfg. Channel rows resolve
 * their variable name from the function list read just before, so that order inside each method
 * matters. Both tables end at the first blank key cell.
 */
namespace MCXShape
{
  using System;
  using System.ComponentModel;
  using System.Windows.Forms;
  using System.Web;
  using Excel = Microsoft.Office.Interop.Excel;
  using System.Threading;

  public partial class frmOne : Form
  {
    /// <summary>
    /// Fills AIFunctionList and then AIConfigList from the Analog_Input sheet; XlsImportType picks
    /// both where the channel table starts and which columns past 9 are read.
    /// </summary>
    private void DecodeAnalogInputSheet(int XlsImportType)
    {
      int NumRow;
      string strTargetCell = String.Empty;
      string FunctionCode = String.Empty;
      string FunctionDescription = String.Empty;
      int CharPos;

      worksheet = (Excel.Worksheet)theSheets["Analog_Input"];

      NumRow = 2; // Start From Row 3
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 1] as Excel.Range;
        // Range.Text is the cell's displayed text, so number formatting in the sheet decides what
        // string is read, e.g. a value shown as "1.5" rather than 1.50.
        strTargetCell = range.Text.ToString();

        // A blank or whitespace-only key cell ends the list, so any rows after a gap are never
        // read.
        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        FunctionCode = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 2] as Excel.Range;
        strTargetCell = range.Text.ToString();

        FunctionDescription = strTargetCell.Trim();

        IOFunction MyIOFunction = new IOFunction();

        // NumRow is already incremented before the first read, so row 3 gives FunctionID 0, row 4
        // gives 1, and so on.
        MyIOFunction.FunctionID = NumRow - 3;
        MyIOFunction.FunctionCode = FunctionCode;
        MyIOFunction.FunctionDescription = FunctionDescription;

        range = worksheet.Cells[NumRow, 3] as Excel.Range;
        strTargetCell = range.Text.ToString();
        MyIOFunction.FunctionDefine = strTargetCell.Trim();

        // Entries are only appended, never cleared here, so the list keeps whatever it held before
        // this call.
        mcxData.AnalogInputInstance.AIFunctionList.Add(MyIOFunction);
        // Pauses one millisecond per row, so a sheet with 200 function rows spends at least 200 ms
        // sleeping.
        Thread.Sleep(1);
      }

      int MaxAnalogInput;

      // MaxAnalogInput is the row just above the first channel row. An EXC06 expansion is checked
      // before the model and forces 48 whatever the model is; any other import type, or an
      // unlisted model, uses 2, so the table starts at row 3.
      if (XlsImportType == 2)
      {
        if ((mcxAppCfg.MCXExpansion == "EXC06") || (mcxAppCfg.MCXModel == "MCX20"))
          MaxAnalogInput = 48;
        else if (mcxAppCfg.MCXModel == "MCX15")
          MaxAnalogInput = 35;
        else if (mcxAppCfg.MCXModel == "MCX08")
          MaxAnalogInput = 24;
        else if (mcxAppCfg.MCXModel == "MCX06D")
          MaxAnalogInput = 17;
        else if (mcxAppCfg.MCXModel == "MCX06C")
          MaxAnalogInput = 10;
        else if (mcxAppCfg.MCXModel == "CSTFR1")
          MaxAnalogInput = 2;
        else 
          MaxAnalogInput = 2;
      }
      else
        MaxAnalogInput = 2;

      // Starting at MaxAnalogInput and incrementing before reading makes the first channel row
      // give Index 1; for MCX08 under type 2 that is row 25 with Index 1.
      NumRow = MaxAnalogInput;
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 5] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        AnalogInputConfig MyAnalogInputConfig = new AnalogInputConfig();

        MyAnalogInputConfig.Index = NumRow - MaxAnalogInput;

        range = worksheet.Cells[NumRow, 6] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyAnalogInputConfig.TypeCode = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 7] as Excel.Range;
        strTargetCell = range.Text.ToString();

        // The variable name stays empty unless the trimmed column 7 text exactly and
        // case-sensitively equals a function description; with duplicate descriptions the first in
        // list order wins.
        MyAnalogInputConfig.VariableName = String.Empty;

        foreach (IOFunction MyIOFunction in mcxData.AnalogInputInstance.AIFunctionList)
        {
          if (MyIOFunction.FunctionDescription == strTargetCell.Trim())
          {
            MyAnalogInputConfig.VariableName = MyIOFunction.FunctionDefine;
            break;
          }
        }

        range = worksheet.Cells[NumRow, 8] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyAnalogInputConfig.MinValue = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 9] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyAnalogInputConfig.MaxValue = strTargetCell.Trim();

        // Decimal places come from the max value text: "12.50" has '.' at position 2 and length 5,
        // giving 5 - 3 = 2. A comma is tried only when no '.' is found past position 0, and text
        // with neither gives 0.
        CharPos = strTargetCell.IndexOf(".");
        if(CharPos <= 0)
          CharPos = strTargetCell.IndexOf(",");
        if (CharPos > 0)
        {
          MyAnalogInputConfig.DecimalNumber = strTargetCell.Length - (CharPos + 1);
          if (MyAnalogInputConfig.DecimalNumber < 0)
            MyAnalogInputConfig.DecimalNumber = 0;
        }
        else
          MyAnalogInputConfig.DecimalNumber = 0;

        // Values 0, 1 and 2 select three sheet layouts; any other value leaves the range,
        // overrange and filter fields at whatever the constructor sets.
        if (XlsImportType == 0)
        {
          range = worksheet.Cells[NumRow, 10] as Excel.Range;
          strTargetCell = range.Text.ToString();

          float RangeMinMax;

          // Type 0 holds one symmetric margin: "5" gives RangeMinPerc 5 and RangeMaxPerc 95. Text
          // that fails to parse leaves the out value at 0, giving 0 and 100.
          if (strTargetCell != string.Empty)
          {
            Single.TryParse(strTargetCell, out RangeMinMax);
            MyAnalogInputConfig.RangeMinPerc = RangeMinMax;
            MyAnalogInputConfig.RangeMaxPerc = 100 - RangeMinMax;
          }
          else
          {
            MyAnalogInputConfig.RangeMinPerc = 0f;
            MyAnalogInputConfig.RangeMaxPerc = 100f;
          }

          range = worksheet.Cells[NumRow, 11] as Excel.Range;
          strTargetCell = range.Text.ToString();

          // In type 0 layout a case-insensitive "NO" sets Overrange true and anything else sets it
          // false, the reverse of the type 2 mapping below.
          if (strTargetCell.ToUpper() == "NO")
            MyAnalogInputConfig.Overrange = true;
          else 
            MyAnalogInputConfig.Overrange = false;

          MyAnalogInputConfig.Filter = 1;
        }
        else if (XlsImportType == 1)
        {
          // Type 1 reads nothing past column 9 and uses fixed full-scale defaults.
          MyAnalogInputConfig.RangeMinPerc = 0f;
          MyAnalogInputConfig.RangeMaxPerc = 100f;

          MyAnalogInputConfig.Overrange = false;
          MyAnalogInputConfig.Filter = 1;
        }
        else if (XlsImportType == 2)
        {
          range = worksheet.Cells[NumRow, 10] as Excel.Range;
          strTargetCell = range.Text.ToString();

          float RangeMin;

          if (strTargetCell != string.Empty)
          {
            // If parsing fails the out value is 0, so a non-numeric min becomes 0 and a
            // non-numeric max in column 11 also becomes 0, not 100.
            Single.TryParse(strTargetCell, out RangeMin);
            MyAnalogInputConfig.RangeMinPerc = RangeMin;
          }
          else
          {
            MyAnalogInputConfig.RangeMinPerc = 0f;
          }

          range = worksheet.Cells[NumRow, 11] as Excel.Range;
          strTargetCell = range.Text.ToString();

          float RangeMax;

          if (strTargetCell != string.Empty)
          {
            Single.TryParse(strTargetCell, out RangeMax);
            MyAnalogInputConfig.RangeMaxPerc = RangeMax;
          }
          else
          {
            MyAnalogInputConfig.RangeMaxPerc = 100f;
          }

          range = worksheet.Cells[NumRow, 12] as Excel.Range;
          strTargetCell = range.Text.ToString();

          // Only "NO" in any letter case clears Overrange; blank or other text sets it true.
          if (strTargetCell.ToUpper() == "NO")
            MyAnalogInputConfig.Overrange = false;
          else
            MyAnalogInputConfig.Overrange = true;

          range = worksheet.Cells[NumRow, 13] as Excel.Range;
          strTargetCell = range.Text.ToString();

          // Filter is written straight through out, so an unparsable or blank cell sets it to 0.
          Int32.TryParse(strTargetCell, out MyAnalogInputConfig.Filter);
        }

        mcxData.AnalogInputInstance.AIConfigList.Add(MyAnalogInputConfig);
        Thread.Sleep(1);
      }
    }

    /// <summary>
    /// Fills AOFunctionList and AOConfigList from the Analog_Output sheet with the same two-table
    /// layout. XlsImportType only moves the channel table's first row, and each channel row keeps
    /// just its index, type code and variable name.
    /// </summary>
    private void DecodeAnalogOutputSheet(int XlsImportType)
    {
      int NumRow;
      string strTargetCell = String.Empty;
      string FunctionCode = String.Empty;
      string FunctionDescription = String.Empty;

      worksheet = (Excel.Worksheet)theSheets["Analog_Output"];

      NumRow = 2; // Start From Row 3
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 1] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        FunctionCode = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 2] as Excel.Range;
        strTargetCell = range.Text.ToString();

        FunctionDescription = strTargetCell.Trim();

        IOFunction MyIOFunction = new IOFunction();

        // Row 3 gives FunctionID 0, matching the other sheets.
        MyIOFunction.FunctionID = NumRow - 3;
        MyIOFunction.FunctionCode = FunctionCode;
        MyIOFunction.FunctionDescription = FunctionDescription;

        range = worksheet.Cells[NumRow, 3] as Excel.Range;
        strTargetCell = range.Text.ToString();
        MyIOFunction.FunctionDefine = strTargetCell.Trim();

        mcxData.AnalogOutputInstance.AOFunctionList.Add(MyIOFunction);
        Thread.Sleep(1);
      }
     

      int MaxAnalogOutput;

      // For type 2 the offset follows the same model order as the analog inputs with different
      // counts, e.g. MCX15 gives 23, so channel rows start at row 24.
      if (XlsImportType == 2)
      {
        if ((mcxAppCfg.MCXExpansion == "EXC06") || (mcxAppCfg.MCXModel == "MCX20"))
          MaxAnalogOutput = 32;
        else if (mcxAppCfg.MCXModel == "MCX15")
          MaxAnalogOutput = 23;
        else if (mcxAppCfg.MCXModel == "MCX08")
          MaxAnalogOutput = 16;
        else if (mcxAppCfg.MCXModel == "MCX06D")
          MaxAnalogOutput = 10;
        else if (mcxAppCfg.MCXModel == "MCX06C")
          MaxAnalogOutput = 5;
        else if (mcxAppCfg.MCXModel == "CSTFR1")
          MaxAnalogOutput = 2;
        else 
          MaxAnalogOutput = 2;
      }
      else
        MaxAnalogOutput = 2;

      NumRow = MaxAnalogOutput;
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 5] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        AnalogOutputConfig MyAnalogOutputConfig = new AnalogOutputConfig();

        // First channel row gets Index 1, e.g. row 3 when the offset is 2.
        MyAnalogOutputConfig.Index = NumRow - MaxAnalogOutput;

        range = worksheet.Cells[NumRow, 6] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyAnalogOutputConfig.TypeCode = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 7] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyAnalogOutputConfig.VariableName = String.Empty;

        // Matches only descriptions from the analog output list, so names from other sheets never
        // resolve here.
        foreach (IOFunction MyIOFunction in mcxData.AnalogOutputInstance.AOFunctionList)
        {
          if (MyIOFunction.FunctionDescription == strTargetCell.Trim())
          {
            MyAnalogOutputConfig.VariableName = MyIOFunction.FunctionDefine;
            break;
          }
        }

        mcxData.AnalogOutputInstance.AOConfigList.Add(MyAnalogOutputConfig);
        Thread.Sleep(1);
      }
    }

    /// <summary>
    /// Fills DIFunctionList and DIConfigList from the Digital_Input sheet; each channel row stores
    /// index, polarity from column 6 and variable name from column 7.
    /// </summary>
    private void DecodeDigitalInputSheet(int XlsImportType)
    {
      int NumRow;
      string strTargetCell = String.Empty;
      string FunctionCode = String.Empty;
      string FunctionDescription = String.Empty;

      worksheet = (Excel.Worksheet)theSheets["Digital_Input"];

      NumRow = 2; // Start From Row 3
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 1] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        FunctionCode = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 2] as Excel.Range;
        strTargetCell = range.Text.ToString();

        FunctionDescription = strTargetCell.Trim();

        IOFunction MyIOFunction = new IOFunction();

        MyIOFunction.FunctionID = NumRow - 3;
        MyIOFunction.FunctionCode = FunctionCode;
        MyIOFunction.FunctionDescription = FunctionDescription;

        range = worksheet.Cells[NumRow, 3] as Excel.Range;
        strTargetCell = range.Text.ToString();
        MyIOFunction.FunctionDefine = strTargetCell.Trim();

        mcxData.DigitalInputInstance.DIFunctionList.Add(MyIOFunction);
        Thread.Sleep(1);
      }

      int MaxDigitalInput;

      // Type 2 offsets again depend on expansion first, then model; e.g. MCX06C gives 9, so
      // channel rows start at row 10 with Index 1.
      if (XlsImportType == 2)
      {
        if ((mcxAppCfg.MCXExpansion == "EXC06") || (mcxAppCfg.MCXModel == "MCX20"))
          MaxDigitalInput = 61;
        else if (mcxAppCfg.MCXModel == "MCX15")
          MaxDigitalInput = 40;
        else if (mcxAppCfg.MCXModel == "MCX08")
          MaxDigitalInput = 29;
        else if (mcxAppCfg.MCXModel == "MCX06D")
          MaxDigitalInput = 18;
        else if (mcxAppCfg.MCXModel == "MCX06C")
          MaxDigitalInput = 9;
        else if (mcxAppCfg.MCXModel == "CSTFR1")
          MaxDigitalInput = 2;
        else 
          MaxDigitalInput = 2;
      }
      else
        MaxDigitalInput = 2;

      NumRow = MaxDigitalInput;
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 5] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        DigitalIOConfig MyDigitalIOConfig = new DigitalIOConfig();

        MyDigitalIOConfig.Index = NumRow - MaxDigitalInput;

        range = worksheet.Cells[NumRow, 6] as Excel.Range;
        strTargetCell = range.Text.ToString();

        // "OPEN" or "N.O." in any letter case, trimmed, gives normally open; blank or any other
        // text gives normally closed.
        if (strTargetCell.ToUpper().Trim() == "OPEN" || strTargetCell.ToUpper().Trim() == "N.O.")
          MyDigitalIOConfig.Polarity = (int)Polarity.PolNormalOpen;
        else
          MyDigitalIOConfig.Polarity = (int)Polarity.PolNormalClosed;


        range = worksheet.Cells[NumRow, 7] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyDigitalIOConfig.VariableName = String.Empty;

        // Lookup against DIFunctionList, so this method's own function pass must run before the
        // channel loop, as it does above.
        foreach (IOFunction MyIOFunction in mcxData.DigitalInputInstance.DIFunctionList)
        {
          if (MyIOFunction.FunctionDescription == strTargetCell.Trim())
          {
            MyDigitalIOConfig.VariableName = MyIOFunction.FunctionDefine;
            break;
          }
        }

        mcxData.DigitalInputInstance.DIConfigList.Add(MyDigitalIOConfig);
        Thread.Sleep(1);
      }
    }

    /// <summary>
    /// Fills DOFunctionList and DOConfigList from the Digital_Output sheet in the same way as the
    /// digital inputs, but reads polarity text with the opposite mapping.
    /// </summary>
    private void DecodeDigitalOutputSheet(int XlsImportType)
    {
      int NumRow;
      string strTargetCell = String.Empty;
      string FunctionCode = String.Empty;
      string FunctionDescription = String.Empty;
      
      worksheet = (Excel.Worksheet)theSheets["Digital_Output"];

      NumRow = 2; // Start From Row 3
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 1] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        FunctionCode = strTargetCell.Trim();

        range = worksheet.Cells[NumRow, 2] as Excel.Range;
        strTargetCell = range.Text.ToString();

        FunctionDescription = strTargetCell.Trim();

        IOFunction MyIOFunction = new IOFunction();

        MyIOFunction.FunctionID = NumRow - 3;
        MyIOFunction.FunctionCode = FunctionCode;
        MyIOFunction.FunctionDescription = FunctionDescription;

        range = worksheet.Cells[NumRow, 3] as Excel.Range;
        strTargetCell = range.Text.ToString();
        MyIOFunction.FunctionDefine = strTargetCell.Trim();

        mcxData.DigitalOutputInstance.DOFunctionList.Add(MyIOFunction);
        Thread.Sleep(1);
      }

      int MaxDigitalOutput;

      // For type 2, an EXC06 expansion or MCX20 gives 57, so channel rows start at row 58.
      if (XlsImportType == 2)
      {
        if ((mcxAppCfg.MCXExpansion == "EXC06") || (mcxAppCfg.MCXModel == "MCX20"))
          MaxDigitalOutput = 57;
        else if (mcxAppCfg.MCXModel == "MCX15")
          MaxDigitalOutput = 39;
        else if (mcxAppCfg.MCXModel == "MCX08")
          MaxDigitalOutput = 28;
        else if (mcxAppCfg.MCXModel == "MCX06D")
          MaxDigitalOutput = 19;
        else if (mcxAppCfg.MCXModel == "MCX06C")
          MaxDigitalOutput = 10;
        else if (mcxAppCfg.MCXModel == "CSTFR1")
          MaxDigitalOutput = 2;
        else 
          MaxDigitalOutput = 2;
      }
      else
        MaxDigitalOutput = 2;

      NumRow = MaxDigitalOutput;
      while (true)
      {
        NumRow++;

        //check for end of list
        Excel.Range range = worksheet.Cells[NumRow, 5] as Excel.Range;
        strTargetCell = range.Text.ToString();

        if (strTargetCell.Trim() == string.Empty)
        {
          break;   // Found EOF
        }

        DigitalIOConfig MyDigitalIOConfig = new DigitalIOConfig();

        MyDigitalIOConfig.Index = NumRow - MaxDigitalOutput;

        range = worksheet.Cells[NumRow, 6] as Excel.Range;
        strTargetCell = range.Text.ToString();

        // For outputs "OPEN" or "N.O." map to normally closed and all other text, including blank,
        // to normally open, the reverse of the digital input sheet.
        if (strTargetCell.ToUpper().Trim() == "OPEN" || strTargetCell.ToUpper().Trim() == "N.O.")
          MyDigitalIOConfig.Polarity = (int)Polarity.PolNormalClosed;
        else
          MyDigitalIOConfig.Polarity = (int)Polarity.PolNormalOpen;

        range = worksheet.Cells[NumRow, 7] as Excel.Range;
        strTargetCell = range.Text.ToString();

        MyDigitalIOConfig.VariableName = String.Empty;

        // An unmatched column 7 description leaves VariableName empty.
        foreach (IOFunction MyIOFunction in mcxData.DigitalOutputInstance.DOFunctionList)
        {
          if (MyIOFunction.FunctionDescription == strTargetCell.Trim())
          {
            MyDigitalIOConfig.VariableName = MyIOFunction.FunctionDefine;
            break;
          }
        }
        mcxData.DigitalOutputInstance.DOConfigList.Add(MyDigitalIOConfig);
        Thread.Sleep(1);
      }
    }

    /// <summary>
    /// Scans the range row by row, left to right, and returns the 1-based column of the first cell
    /// whose trimmed text equals Descr exactly, relative to the range itself; -1 means no match.
    /// </summary>
    private int FindColByDescr(Excel.Range range, string Descr)
    {
      Excel.Range cellRange;
      string strTargetCell;

      for (int row = 1; row <= range.Rows.Count; row++)
      {
        for (int col = 1; col <= range.Columns.Count; col++)
        {
          cellRange = range.Cells[row, col] as Excel.Range;
          strTargetCell = cellRange.Text.ToString().Trim();

          if (strTargetCell == Descr)
          {
            return col;
          }
        }
      }

      return -1;
    }

    /// <summary>
    /// Fills AppStringList from the App_Strings sheet: one entry per row from row 3, each with a
    /// variable name and one description for every language in mcxData.LanguageList.
    /// </summary>
    private void DecodeGeneralStringsSheet(int XlsImportType)
    {
      int NumRow;
      string strTargetCell = String.Empty;
      string Name = String.Empty;
      DescriptionStructure AppStringData;
      LanguageDescription MyLanguageDescription;
      Excel.Range range;

      int iSaveCol = 0;

      // Any exception raised while reading the sheet is caught and discarded, so entries appended
      // before the failure stay in the list and the caller is not told that the import stopped.
      try
      {
        worksheet = (Excel.Worksheet)theSheets["App_Strings"];
        // The range is the single cell at row 1, column 12, so the search returns 1 or -1. Adding
        // range.Column - 1 turns 1 into 12; the header must therefore sit exactly in that cell.
        range = worksheet.Cells[1, 12] as Excel.Range;
        int VariableNameCol = FindColByDescr(range, "Variable name");
        if (VariableNameCol > 0)
          VariableNameCol += range.Column - 1;

        NumRow = 2; // Start From Row 3
        while (true)
        {
          // iSaveCol is the first language column: 3 for cues, where column 2 holds the variable
          // name, and 2 for strings.
          if (mcxAppCfg.DecodeXlsSubType == 1)
            iSaveCol = 3;		//DecodeCues
          else
            iSaveCol = 2;		//DecodeStrings

          NumRow++;

          //check for end of strings
          range = worksheet.Cells[NumRow, 1] as Excel.Range;
          strTargetCell = range.Text.ToString();

          if (strTargetCell.Trim() == string.Empty)
          {
            break;   // Found EOF
          }

          Name = strTargetCell.Trim();

          AppStringData = new DescriptionStructure();

          // Row 3 gives CodeID 1, unlike the I/O function IDs, which start at 0.
          AppStringData.CodeID = NumRow - 2;
          AppStringData.Name = Name;

          if (mcxAppCfg.DecodeXlsSubType == 1)  //DecodeCues
          {
            range = worksheet.Cells[NumRow, 2] as Excel.Range;
            strTargetCell = range.Text.ToString();
            AppStringData.VariableName = strTargetCell.Trim();
          }
          else  //DecodeStrings
          {
            // VariableNameCol is either 12 or -1, so without the header the variable name keeps
            // its constructor value.
            if (VariableNameCol >= 0)
            {
              range = worksheet.Cells[NumRow, VariableNameCol] as Excel.Range;
              // This value is not trimmed, unlike the cue branch and the other cells read here.
              AppStringData.VariableName = range.Text.ToString();
            }
          }

          // Every global language gets an entry, even one absent from the import list, so each
          // string's list length equals LanguageList.Count and missing languages carry an empty
          // description.
          for (int i = 0; i < mcxData.LanguageList.Count; i++)   // For Global Language list
          {
            // Get index for the language code (mcxData.LanguageList[i]) out of the language import list (mcxAppCfg.LanguageInportList[])
            MyLanguageDescription = new LanguageDescription();

            MyLanguageDescription.LanguageID = GetLanguageCode(i);
            MyLanguageDescription.Description = String.Empty;

			int LangIndex = -1;

            // LangIndex is the position of the language in the import list, which fixes its sheet
            // column; the first matching position wins.
            for(int iLang=0; iLang<mcxAppCfg.LanguageInportList.Count; iLang++)
            {
              if(mcxAppCfg.LanguageInportList[iLang] == MyLanguageDescription.LanguageID)
              {
                LangIndex = iLang;
                break;
              }
            }

			if( LangIndex != -1 )
			{
				// Languages sit two columns apart: for strings, import positions 0, 1 and 2 read
				// columns 2, 4 and 6; for cues, columns 3, 5 and 7.
				range = worksheet.Cells[NumRow, iSaveCol + (LangIndex * 2)] as Excel.Range;
				strTargetCell = range.Text.ToString();
				strTargetCell = strTargetCell.Trim();
				MyLanguageDescription.Description = strTargetCell;
			}

            AppStringData.LanguageDescriptionList.Add(MyLanguageDescription);
          }

          mcxData.GeneralStringsInstance.AppStringList.Add(AppStringData);
          Thread.Sleep(1);
        }
      }
      catch(Exception)
      {
      }
    }

    /// <summary>
    /// Treats a row as present when any of columns 1 to 3 holds non-blank text after trimming; all
    /// three blank returns false.
    /// </summary>
    private bool IsValidRow(Excel.Worksheet worksheet, int numRow)
    {
      Excel.Range range;
      string Code = String.Empty;
      string Name = String.Empty;
      string Type = String.Empty;

      range = worksheet.Cells[numRow, 1] as Excel.Range;
      Code = range.Text.ToString();

      range = worksheet.Cells[numRow, 2] as Excel.Range;
      Name = range.Text.ToString();

      range = worksheet.Cells[numRow, 3] as Excel.Range;
      Type = range.Text.ToString();

      if (Code.Trim() == string.Empty && Name.Trim() == string.Empty && Type.Trim() == string.Empty)
        return false;
      else
        return true;
    }
  }
}
