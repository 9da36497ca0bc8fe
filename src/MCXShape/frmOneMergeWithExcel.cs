/*
 * Copies settings from an older configuration workbook onto the in-memory configuration mcxData
 * through Excel Interop, as part of the frmOne form. The merge runs in a fixed order: a
 * compatibility check, then passes over the parameter, alarm and four I/O sheets, then Excel is
 * closed, the view is redrawn and a log is written and opened. Parameters and alarms are matched
 * to existing entries by variable name, while I/O rows are matched to channels by position,
 * starting at a row that depends on the controller family and model. The Excel objects are held in
 * form fields, not locals, so that ToByteOrCloseMerge can close the same instance when a
 * conversion fails during a merge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using System.IO;
using System.Diagnostics;

namespace MCXShape
{
    public partial class frmOne : Form
    {

        /// <summary>
        /// Merges an older configuration workbook into mcxData in six passes (parameters, alarms,
        /// analog inputs, analog outputs, digital inputs, digital outputs), redraws the view,
        /// writes a timestamped Merge_ log into m_CurrentCompilePath and opens it in Notepad. The
        /// workbook is opened read-only and is closed without saving on both the early return and
        /// the normal path. An exception thrown while reading, other than a failed byte conversion,
        /// leaves Excel running, because nothing here catches it.
        /// </summary>
        private void MergeWithExcelFile(string filename)
        {
            // These locals are shared by all six passes, and each pass overwrites them before
            // reading. strVarName in particular carries the FunctionDefine of the last matched I/O
            // function, and it is only written when a match is found.
            string strTemp = string.Empty;
            string strVarName = string.Empty;
            string strMin = string.Empty;
            string strMax = string.Empty;
            string strDefaultValue = string.Empty;
            string strUnit = string.Empty;
            string strFunction = string.Empty;
            // bFound is reset before every search. A pass uses it to choose between updating a
            // matched entry and its not-found handling.
            bool bFound = false;
            int iRow;
            int iTemp;

            // These styles accept signs, thousands separators and a currency symbol. With the
            // en-GB culture below, '.' is the decimal separator and ',' is the group separator, so
            // a comma in a cell must be turned into a dot first. Otherwise "1,5" would be read as
            // fifteen rather than one and a half.
            System.Globalization.NumberStyles Style = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite |
                                                        NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign |
                                                        NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands |
                                                        NumberStyles.AllowCurrencySymbol;
            // A fixed culture keeps Min/Max parsing independent of the machine's regional
            // settings. It applies only to the two parameter TryParse calls; the other parses in
            // this method use the current culture.
            CultureInfo culture = CultureInfo.CreateSpecificCulture("en-GB");

            // A new Excel instance is started for each merge. It is kept in a field so that
            // ToByteOrCloseMerge can quit it from outside this method.
            objExcelMerge = new ApplicationClass();
            // The third argument opens the workbook read-only, so the merge can never write back
            // to the source file.
            theWorkbookMerge = objExcelMerge.Workbooks.Open(filename, 0, true, 5, "", "", true, XlPlatform.xlWindows, "\t", false, false, 0, true, 0, 0);
            theSheetsMerge = theWorkbookMerge.Worksheets;

            // Sheets are looked up by exact name, and a workbook without a "Generate" sheet makes
            // the Interop call throw before any check runs.
            worksheetMerge = (Worksheet)theSheetsMerge["Generate"];
            Range range = worksheetMerge.Cells[1, 1] as Range;

            // Range.Text returns the text as Excel displays it, not the stored value. Cell
            // formatting therefore decides what every later parse and comparison sees.
            strTemp = range.Text.ToString();
            // Only the cell text is trimmed, and the comparison is case-sensitive. A mismatch
            // returns before mcxData has been touched.
            if (strTemp.Trim() != mcxData.AppName)
            {
                theWorkbookMerge.Close(false, "", false);
                objExcelMerge.Quit();
                MessageBox.Show("Excel File to merge is not compatible with the current application!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //1. Parameters
            List<string> lstNotFound = new List<string>();
            // Collects variable names found in the Parameters sheet that have no parameter of the
            // same name in mcxData.ParamList. They are listed in the first section of the log.
            lstNotFound.Clear();
            // Collects parameters whose default had to be clamped into their Min..Max range. A
            // parameter is added once for each bound it was clamped to, and the list feeds the
            // second log section.
            List<Parameter> lstPresent = new List<Parameter>();
            lstPresent.Clear();
            worksheetMerge = (Worksheet)theSheetsMerge["Parameters"];
            bool bBroadcast = false;
            // When cell L2 reads "BROADCAST" (compared upper-cased but untrimmed), the columns for
            // RW, level and variable name each sit one column further right: 13/15/18 instead of
            // 12/14/17. Columns F to K are the same in both layouts.
            range = worksheetMerge.Cells[2, 12] as Range;
            strTemp = range.Text.ToString();
            if (strTemp.ToUpper() == "BROADCAST") bBroadcast = true;
            // Data rows start at row 3, because iRow is incremented before the first read.
            iRow = 2;
            while (true)
            {
                iRow++;
                // IsValidRow alone ends this pass. An empty variable name further down does not
                // stop the loop, unlike in the other five passes.
                if (!IsValidRow(worksheetMerge, iRow)) break;
                if (bBroadcast)
                    range = worksheetMerge.Cells[iRow, 18] as Range;
                else
                    range = worksheetMerge.Cells[iRow, 17] as Range;

                strVarName = range.Text.ToString().Trim();
                // Rows with an empty variable name are skipped without being logged.
                if (strVarName != string.Empty)
                {
                    bFound = false;
                    // Exact, case-sensitive search, and the break after the update means only the
                    // first parameter with this name is changed.
                    foreach (Parameter parConf in mcxData.ParamList)
                    {
                        if (strVarName == parConf.VariableName)
                        {
                            // Only numeric parameters (empty TextValues) take Min and Max from
                            // columns G and H. Text-valued parameters keep their existing bounds
                            // and use them further down to clamp the default.
                            if (parConf.TextValues == string.Empty)
                            {
                                range = worksheetMerge.Cells[iRow, 7] as Range;
                                strMin = range.Text.ToString().Trim();
                                range = worksheetMerge.Cells[iRow, 8] as Range;
                                strMax = range.Text.ToString().Trim();

                                double value = 0;

                                // Min is cleared first, so a cell that is neither a number nor a
                                // known label leaves Min empty rather than keeping the old value.
                                parConf.Min = string.Empty;
                                strMin = strMin.Replace(",", ".");
                                // On success the normalised text is stored, not the parsed double.
                                // For example, "-10,5" is stored as "-10.5". Otherwise the cell is
                                // treated as the Label of another parameter, and that parameter's
                                // VariableName is stored, which makes Min a reference to that
                                // parameter.
                                if (double.TryParse(strMin, Style, culture, out value))
                                {
                                    parConf.Min = strMin;
                                }
                                else
                                {
                                    // FindIndex returns the first parameter with that label, or
                                    // -1. On -1, Min stays empty.
                                    int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strMin; });
                                    if (iIndex >= 0)
                                        parConf.Min = mcxData.ParamList[iIndex].VariableName;
                                }

                                value = 0;
                                // Max follows exactly the same rules as Min: number first, then
                                // parameter label, otherwise empty.
                                parConf.Max = string.Empty;
                                strMax = strMax.Replace(",", ".");
                                if (double.TryParse(strMax, Style, culture, out value))
                                {
                                    parConf.Max = strMax;
                                }
                                else
                                {
                                    int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strMax; });
                                    if (iIndex >= 0)
                                        parConf.Max = mcxData.ParamList[iIndex].VariableName;
                                }
                            }

                            range = worksheetMerge.Cells[iRow, 9] as Range;
                            strDefaultValue = range.Text.ToString().Trim();
                            parConf.DefaultValue = strDefaultValue;

                            //Aggiungo ciclino per valori min max ridefinizione default
                            if (parConf.TextValues != string.Empty)
                            {
                                // For text-valued parameters, Min, Max and default are parsed with
                                // the current culture, and any unparsable text (such as a
                                // variable-name reference) becomes 0. The cast to short then
                                // truncates toward zero. For example, Min "0", Max "3" and default
                                // "5" give a default clamped to 3, the parameter is recorded in
                                // lstPresent, and the strings "0", "3", "3" are written back.
                                double valMin, valMax, valDef;
                                double.TryParse(parConf.Min, out valMin);
                                short valMinS = (short)valMin;
                                double.TryParse(parConf.Max, out valMax);
                                short valMaxS = (short)valMax;
                                double.TryParse(parConf.DefaultValue, out valDef);
                                short valDefS = (short)valDef;
                                if (valDefS < valMinS)
                                {
                                    valDefS = valMinS;
                                    lstPresent.Add(parConf);
                                }
                                if (valDefS > valMaxS)
                                {
                                    valDefS = valMaxS;
                                    lstPresent.Add(parConf);
                                }
                                // The bounds are rewritten as whole numbers, so an existing Min of
                                // "2.7" becomes "2".
                                parConf.Min = valMinS.ToString("0");
                                parConf.Max = valMaxS.ToString("0");
                                parConf.DefaultValue = valDefS.ToString("0");
                            }

                            range = worksheetMerge.Cells[iRow, 10] as Range;
                            strUnit = range.Text.ToString().Trim();
                            parConf.Unit = strUnit;

                            // Column F holding "K" (trimmed, any case) disables the parameter. Any
                            // other text, including an empty cell, enables it.
                            range = worksheetMerge.Cells[iRow, 6] as Range;
                            if (range.Text.ToString().Trim().ToUpper() == "K")
                                parConf.Enabled = false;
                            else
                                parConf.Enabled = true;

                            // Column K is the decimal count. An empty cell gives 0. Otherwise
                            // Convert.ToByte accepts only an integer from 0 to 255, so a displayed
                            // "2.0" or "300" closes Excel and rethrows, ending the merge with the
                            // parameters updated so far already changed.
                            range = worksheetMerge.Cells[iRow, 11] as Range;
                            strTemp = range.Text.ToString();
                            if (strTemp.Trim() == string.Empty)
                                parConf.Decimals = 0;
                            else
                                parConf.Decimals = ToByteOrCloseMerge(strTemp.Trim());
                            // Text-valued parameters always end with 0 decimals, whatever column K
                            // held.
                            if (parConf.TextValues != string.Empty)
                                parConf.Decimals = 0;

                            // Level comes from column N, or O in the broadcast layout, with the
                            // same empty-gives-0 and byte-conversion rules.
                            if (bBroadcast)
                                range = worksheetMerge.Cells[iRow, 15] as Range;
                            else
                                range = worksheetMerge.Cells[iRow, 14] as Range;
                            strTemp = range.Text.ToString();
                            if (strTemp.Trim() == string.Empty)
                                parConf.Level = 0;
                            else
                                parConf.Level = ToByteOrCloseMerge(strTemp.Trim());

                            // RW comes from column L, or M in the broadcast layout, with the same
                            // conversion rules.
                            if (bBroadcast)
                                range = worksheetMerge.Cells[iRow, 13] as Range;
                            else
                                range = worksheetMerge.Cells[iRow, 12] as Range;
                            strTemp = range.Text.ToString();
                            if (strTemp.Trim() == string.Empty)
                                parConf.RW = 0;
                            else
                                parConf.RW = ToByteOrCloseMerge(strTemp.Trim());
                            bFound = true;
                            break;
                        }
                    }

                    // Only names with no matching parameter are recorded. The rest of the row is
                    // ignored.
                    if (!bFound)
                        lstNotFound.Add(strVarName);
                }
            }//end while

            //2. Alarms
            int iVal;
            // Alarms are read from row 3 until the first empty variable name in column L. A name
            // that matches no entry in mcxData.AlarmList is skipped and is not logged.
            worksheetMerge = (Worksheet)theSheetsMerge["Alarms"];
            iRow = 2;
            while (true)
            {
                iRow++;
                range = worksheetMerge.Cells[iRow, 12] as Range;
                strVarName = range.Text.ToString().Trim();
                if (strVarName == string.Empty)
                {
                    break;
                }

                foreach (Alarm alarm in mcxData.AlarmList)
                {
                    if (strVarName == alarm.VariableName)
                    {
                        // Each of the five fields below is first reset to its default ("1", "-1",
                        // "90", "0", "0"). The cell replaces the default when it is an integer, or
                        // is replaced by the VariableName of the parameter whose Label it equals.
                        // Otherwise the default stays. For example, a cell showing "12.5" fails
                        // Int32.TryParse and keeps the default unless a parameter is labelled
                        // "12.5".
                        iVal = 0;
                        alarm.AlarmEnabled = "1";
                        range = worksheetMerge.Cells[iRow, 3] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (Int32.TryParse(strTemp, out iVal))
                        {
                            alarm.AlarmEnabled = strTemp;
                        }
                        else
                        {
                            int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strTemp; });
                            if (iIndex >= 0)
                                alarm.AlarmEnabled = mcxData.ParamList[iIndex].VariableName;
                        }

                        // Reset type comes from column D, default "-1".
                        iVal = 0;
                        alarm.ResetType = "-1";
                        range = worksheetMerge.Cells[iRow, 4] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (Int32.TryParse(strTemp, out iVal))
                        {
                            alarm.ResetType = strTemp;
                        }
                        else
                        {
                            int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strTemp; });
                            if (iIndex >= 0)
                            {
                                alarm.ResetType = mcxData.ParamList[iIndex].VariableName;
                            }
                        }

                        // Semi-automatic period comes from column E, default "90".
                        iVal = 0;
                        alarm.SemiAutoPeriod = "90";
                        range = worksheetMerge.Cells[iRow, 5] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (Int32.TryParse(strTemp, out iVal))
                        {
                            alarm.SemiAutoPeriod = strTemp;
                        }
                        else
                        {
                            int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strTemp; });
                            if (iIndex >= 0)
                                alarm.SemiAutoPeriod = mcxData.ParamList[iIndex].VariableName;
                        }

                        // Startup delay comes from column F, default "0".
                        iVal = 0;
                        alarm.StartupDelay = "0";
                        range = worksheetMerge.Cells[iRow, 6] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (Int32.TryParse(strTemp, out iVal))
                        {
                            alarm.StartupDelay = strTemp;
                        }
                        else
                        {
                            int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strTemp; });
                            if (iIndex >= 0)
                                alarm.StartupDelay = mcxData.ParamList[iIndex].VariableName;
                        }

                        // Steady delay comes from column G, default "0".
                        iVal = 0;
                        alarm.SteadyDelay = "0";
                        range = worksheetMerge.Cells[iRow, 7] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (Int32.TryParse(strTemp, out iVal))
                        {
                            alarm.SteadyDelay = strTemp;
                        }
                        else
                        {
                            int iIndex = mcxData.ParamList.FindIndex(delegate(Parameter param) { return param.Label == strTemp; });
                            if (iIndex >= 0)
                                alarm.SteadyDelay = mcxData.ParamList[iIndex].VariableName;
                        }

                        range = worksheetMerge.Cells[iRow, 8] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (strTemp.ToUpper() == "SI" || strTemp.ToUpper() == "YES" || strTemp.ToUpper() == "ON")
                            alarm.ActiveWithUnitOff = true;
                        else
                            alarm.ActiveWithUnitOff = false;

                        range = worksheetMerge.Cells[iRow, 9] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (strTemp.ToUpper() == "SI" || strTemp.ToUpper() == "YES" || strTemp.ToUpper() == "ON")
                            alarm.AlarmRele = true;
                        else
                            alarm.AlarmRele = false;

                        range = worksheetMerge.Cells[iRow, 10] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (strTemp.ToUpper() == "SI" || strTemp.ToUpper() == "YES" || strTemp.ToUpper() == "ON")
                            alarm.WarningRele = true;
                        else
                            alarm.WarningRele = false;

                        // Unlike the three flags above, an empty column K leaves the alarm's
                        // existing Buzzer setting unchanged.
                        range = worksheetMerge.Cells[iRow, 11] as Range;
                        strTemp = range.Text.ToString().Trim();
                        if (strTemp.ToUpper() != string.Empty)
                        {
                            if (strTemp.ToUpper() == "SI" || strTemp.ToUpper() == "YES" || strTemp.ToUpper() == "ON")
                                alarm.Buzzer = true;
                            else
                                alarm.Buzzer = false;
                        }

                        // Columns N to R are read only for MCX24V applications. In other families
                        // these alarm fields keep their current values.
                        if (mcxData.ApplicationType == MCFamilies.MCX24V)
                        {
                            range = worksheetMerge.Cells[iRow, 14] as Range;
                            strTemp = range.Text.ToString();
                            // The code is case-sensitive: "S" gives 1, "C" gives 2, and "C1" to
                            // "C8" give 3 to 10, so "C3" gives 5. Any other text, including an
                            // empty cell, gives 0.
                            if (strTemp.Trim() == "S")
                                alarm.CircuitOrSystem = 1;
                            else
                                if (strTemp.Trim() == "C")
                                    alarm.CircuitOrSystem = 2;
                                else
                                    if (strTemp.Trim() == "C1")
                                        alarm.CircuitOrSystem = 3;
                                    else
                                        if (strTemp.Trim() == "C2")
                                            alarm.CircuitOrSystem = 4;
                                        else
                                            if (strTemp.Trim() == "C3")
                                                alarm.CircuitOrSystem = 5;
                                            else
                                                if (strTemp.Trim() == "C4")
                                                    alarm.CircuitOrSystem = 6;
                                                else
                                                    if (strTemp.Trim() == "C5")
                                                        alarm.CircuitOrSystem = 7;
                                                    else
                                                        if (strTemp.Trim() == "C6")
                                                            alarm.CircuitOrSystem = 8;
                                                        else
                                                            if (strTemp.Trim() == "C7")
                                                                alarm.CircuitOrSystem = 9;
                                                            else
                                                                if (strTemp.Trim() == "C8")
                                                                    alarm.CircuitOrSystem = 10;
                                                                else
                                                                    alarm.CircuitOrSystem = 0;


                            // Compressors, evaporator, condenser and heater fields are copied as
                            // trimmed text. An empty cell clears them.
                            range = worksheetMerge.Cells[iRow, 15] as Range;
                            strTemp = range.Text.ToString().Trim();
                            alarm.Compressors = strTemp;

                            range = worksheetMerge.Cells[iRow, 16] as Range;
                            strTemp = range.Text.ToString().Trim();
                            alarm.FanOrPumpEvap = strTemp;

                            range = worksheetMerge.Cells[iRow, 17] as Range;
                            strTemp = range.Text.ToString().Trim();
                            alarm.FanOrPumpCond = strTemp;

                            range = worksheetMerge.Cells[iRow, 18] as Range;
                            strTemp = range.Text.ToString().Trim();
                            alarm.Heaters = strTemp;
                        }

                        // Only the first alarm with this variable name is updated.
                        break;
                    }
                }
            }

            //3. Analog_Input
            if (mcxData.ApplicationType == MCFamilies.MCX08)
            {
                // For the MCX08 family, iTemp is the row just before the first analog-input data
                // row. It is chosen by expansion first and then by model. For example, MCX15 gives
                // 35, so data starts at row 36, while EXC06 gives 48 for any model. CSTFR1,
                // unknown models and every other family use 2, so their data starts at row 3.
                if (mcxAppCfg.MCXExpansion == "EXC06" || mcxAppCfg.MCXModel == "MCX20")
                    iTemp = 48;
                else
                    if (mcxAppCfg.MCXModel == "MCX15")
                        iTemp = 35;
                    else
                        if (mcxAppCfg.MCXModel == "MCX08")
                            iTemp = 24;
                        else
                            if (mcxAppCfg.MCXModel == "MCX06D")
                                iTemp = 17;
                            else
                                if (mcxAppCfg.MCXModel == "MCX06C")
                                    iTemp = 10;
                                else
                                    if (mcxAppCfg.MCXModel == "CSTFR1")
                                        iTemp = 2;
                                    else
                                        iTemp = 2;
            }
            else
                iTemp = 2;


            // The analog-input pass stops at the first row with an empty column E. The n-th data
            // row updates AIConfigList[n-1] by position, so row order in the sheet must match
            // channel order.
            worksheetMerge = (Worksheet)theSheetsMerge["Analog_Input"];
            iRow = iTemp;
            // iIndex1 is the 1-based count of rows read, which is why every list access below
            // subtracts one.
            int iIndex1 = 0;
            while (true)
            {
                iRow++;
                range = worksheetMerge.Cells[iRow, 5] as Range;
                strTemp = range.Text.ToString().Trim();
                if (strTemp == string.Empty)
                {
                    break;
                }

                iIndex1++;
                // Rows beyond the number of configured channels end the pass instead of indexing
                // past the list.
                if (iIndex1 > mcxData.AnalogInputInstance.AIConfigList.Count)
                {
                    break;
                }

                // Column G holds the function description. An exact match in AIFunctionList gives
                // the FunctionDefine that becomes the channel's VariableName.
                range = worksheetMerge.Cells[iRow, 7] as Range;
                strFunction = range.Text.ToString().Trim();

                bFound = false;
                foreach (IOFunction ioFun in mcxData.AnalogInputInstance.AIFunctionList)
                {
                    if (ioFun.FunctionDescription == strFunction)
                    {
                        strVarName = ioFun.FunctionDefine;
                        bFound = true;
                        break;
                    }
                }

                if (bFound)
                {
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].VariableName = strVarName;

                    // Type code, minimum and maximum come from columns F, H and I, stored trimmed.
                    range = worksheetMerge.Cells[iRow, 6] as Range;
                    strTemp = range.Text.ToString();
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].TypeCode = strTemp.Trim();

                    range = worksheetMerge.Cells[iRow, 8] as Range;
                    strTemp = range.Text.ToString();
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].MinValue = strTemp.Trim();
                    range = worksheetMerge.Cells[iRow, 9] as Range;
                    strTemp = range.Text.ToString();
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].MaxValue = strTemp.Trim();

                    // The decimal count is taken from the displayed, untrimmed Max text: the
                    // characters after the first '.', or after ',' when no '.' appears past the
                    // first character. For example, "100.0" has '.' at index 3 and length 5,
                    // giving 5-4 = 1 decimal. "100" has no separator and gives 0.
                    int iIntTemp = strTemp.IndexOf(".");
                    if (iIntTemp <= 0) iIntTemp = strTemp.IndexOf(",");
                    if (iIntTemp > 0)
                    {
                        mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].DecimalNumber = strTemp.Length - (iIntTemp + 1);
                        if (mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].DecimalNumber < 0)
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].DecimalNumber = 0;
                    }
                    else
                        mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].DecimalNumber = 0;


                    // Range, overrange and filter depend on the family. Families other than
                    // MCX24V, MCX05D and MCX08 keep their previous values for these fields.
                    if (mcxData.ApplicationType == MCFamilies.MCX24V)
                    {
                        range = worksheetMerge.Cells[iRow, 10] as Range;
                        strTemp = range.Text.ToString();
                        // For MCX24V, column J gives a symmetric range: "5" gives RangeMinPerc 5
                        // and RangeMaxPerc 95. Text that fails the current-culture float parse
                        // gives 0 and so 0..100.
                        if (strTemp != string.Empty)
                        {
                            float fTemp;
                            float.TryParse(strTemp, out fTemp);
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMinPerc = fTemp;
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMaxPerc = 100 - fTemp;
                        }
                        else
                        {
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMinPerc = 0;
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMaxPerc = 100;
                        }


                        // Here "NO" in column K sets Overrange to true, while the MCX08 branch
                        // below maps "NO" in column L to false.
                        range = worksheetMerge.Cells[iRow, 11] as Range;
                        strTemp = range.Text.ToString();
                        if (strTemp.ToUpper() == "NO")
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Overrange = true;
                        else
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Overrange = false;

                        mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Filter = 1;

                    }
                    else
                        if (mcxData.ApplicationType == MCFamilies.MCX05D)
                        {
                            // MCX05D takes none of these settings from the sheet and always gets a
                            // full 0..100 range, no overrange and filter 1.
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMinPerc = 0;
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMaxPerc = 100;
                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Overrange = false;

                            mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Filter = 1;
                        }
                        else
                            if (mcxData.ApplicationType == MCFamilies.MCX08)
                            {
                                // For MCX08, column J sets RangeMinPerc (empty gives 0) and column
                                // K sets RangeMaxPerc (empty gives 100). Unparsable text gives 0
                                // in both.
                                range = worksheetMerge.Cells[iRow, 10] as Range;
                                strTemp = range.Text.ToString();
                                if (strTemp != string.Empty)
                                {
                                    float fTemp;
                                    float.TryParse(strTemp, out fTemp);
                                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMinPerc = fTemp;
                                }
                                else
                                {
                                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMinPerc = 0;
                                }


                                range = worksheetMerge.Cells[iRow, 11] as Range;
                                strTemp = range.Text.ToString();
                                if (strTemp != string.Empty)
                                {
                                    float fTemp;
                                    float.TryParse(strTemp, out fTemp);
                                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMaxPerc = fTemp;
                                }
                                else
                                {
                                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMaxPerc = 100;
                                }

                                // For MCX08, only "NO" (untrimmed, any case) clears Overrange. Any
                                // other text, including an empty cell, sets it.
                                range = worksheetMerge.Cells[iRow, 12] as Range;
                                strTemp = range.Text.ToString();
                                if (strTemp.ToUpper() == "NO")
                                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Overrange = false;
                                else
                                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Overrange = true;

                                range = worksheetMerge.Cells[iRow, 13] as Range;
                                strTemp = range.Text.ToString();
                                // Filter is written through out, which compiles only while
                                // AIConfigList holds a reference type and Filter is a field rather
                                // than a property. A failed parse writes 0.
                                int.TryParse(strTemp, out mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Filter);
                            }                

                }
                else
                {
                    // When no function description matches, the channel is reset to the unused
                    // state: type "NO", AI_Not_Used, range 0 to 100 with no decimals, full
                    // percentage range, no overrange and filter 1.
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].TypeCode = "NO";
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].VariableName = "AI_Not_Used";
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].MinValue = "0";
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].MaxValue = "100";
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].DecimalNumber = 0;
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMinPerc = 0;
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].RangeMaxPerc = 100;
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Overrange = false;
                    mcxData.AnalogInputInstance.AIConfigList[iIndex1 - 1].Filter = 1;

                }
            }//end while

            //4. Analog_Output
            if (mcxData.ApplicationType == MCFamilies.MCX08)
            {
                // The analog-output start row uses the same scheme as the inputs with its own
                // offsets. For example, an MCX08 model gives 16, so data starts at row 17.
                if (mcxAppCfg.MCXExpansion == "EXC06" || mcxAppCfg.MCXModel == "MCX20")
                    iTemp = 32;
                else
                    if (mcxAppCfg.MCXModel == "MCX15")
                        iTemp = 23;
                    else
                        if (mcxAppCfg.MCXModel == "MCX08")
                            iTemp = 16;
                        else
                            if (mcxAppCfg.MCXModel == "MCX06D")
                                iTemp = 10;
                            else
                                if (mcxAppCfg.MCXModel == "MCX06C")
                                    iTemp = 5;
                                else
                                    if (mcxAppCfg.MCXModel == "CSTFR1")
                                        iTemp = 2;
                                    else
                                        iTemp = 2;
            }
            else
                iTemp = 2;
            // Analog outputs are matched by position against AOConfigList, like the inputs, but
            // only VariableName and TypeCode (column F) are taken from a matched row.
            worksheetMerge = (Worksheet)theSheetsMerge["Analog_Output"];
            iRow = iTemp;
            int iIndex2 = 0;
            while (true)
            {
                iRow++;
                range = worksheetMerge.Cells[iRow, 5] as Range;
                strTemp = range.Text.ToString().Trim();
                if (strTemp == string.Empty)
                {
                    break;
                }

                iIndex2++;
                if (iIndex2 > mcxData.AnalogOutputInstance.AOConfigList.Count)
                {
                    break;
                }

                range = worksheetMerge.Cells[iRow, 7] as Range;
                strFunction = range.Text.ToString().Trim();

                bFound = false;
                foreach (IOFunction ioFun in mcxData.AnalogOutputInstance.AOFunctionList)
                {
                    if (ioFun.FunctionDescription == strFunction)
                    {
                        strVarName = ioFun.FunctionDefine;
                        bFound = true;
                        break;
                    }
                }

                if (bFound)
                {
                    mcxData.AnalogOutputInstance.AOConfigList[iIndex2 - 1].VariableName = strVarName;
                    range = worksheetMerge.Cells[iRow, 6] as Range;
                    strTemp = range.Text.ToString();
                    mcxData.AnalogOutputInstance.AOConfigList[iIndex2 - 1].TypeCode = strTemp.Trim();
                }
                else
                {
                    // An unmatched function marks the output as unused with type "NO".
                    mcxData.AnalogOutputInstance.AOConfigList[iIndex2 - 1].TypeCode = "NO";
                    mcxData.AnalogOutputInstance.AOConfigList[iIndex2 - 1].VariableName = "AO_Not_Used";

                }
            }//end while


            //5. Digital_Input
            if (mcxData.ApplicationType == MCFamilies.MCX08)
            {
                // Digital-input start rows follow the same scheme. For example, MCX06C gives 9, so
                // data starts at row 10.
                if (mcxAppCfg.MCXExpansion == "EXC06" || mcxAppCfg.MCXModel == "MCX20")
                    iTemp = 61;
                else
                    if (mcxAppCfg.MCXModel == "MCX15")
                        iTemp = 40;
                    else
                        if (mcxAppCfg.MCXModel == "MCX08")
                            iTemp = 29;
                        else
                            if (mcxAppCfg.MCXModel == "MCX06D")
                                iTemp = 18;
                            else
                                if (mcxAppCfg.MCXModel == "MCX06C")
                                    iTemp = 9;
                                else
                                    if (mcxAppCfg.MCXModel == "CSTFR1")
                                        iTemp = 2;
                                    else
                                        iTemp = 2;
            }
            else
                iTemp = 2;
            // Digital inputs are matched by position against DIConfigList, and only the variable
            // name and polarity are merged.
            worksheetMerge = (Worksheet)theSheetsMerge["Digital_Input"];
            iRow = iTemp;
            int iIndex3 = 0;
            while (true)
            {
                iRow++;
                range = worksheetMerge.Cells[iRow, 5] as Range;
                strTemp = range.Text.ToString().Trim();
                if (strTemp == string.Empty)
                {
                    break;
                }

                iIndex3++;
                if (iIndex3 > mcxData.DigitalInputInstance.DIConfigList.Count)
                {
                    break;
                }

                range = worksheetMerge.Cells[iRow, 7] as Range;
                strFunction = range.Text.ToString().Trim();

                bFound = false;
                foreach (IOFunction ioFun in mcxData.DigitalInputInstance.DIFunctionList)
                {
                    if (ioFun.FunctionDescription == strFunction)
                    {
                        strVarName = ioFun.FunctionDefine;
                        bFound = true;
                        break;
                    }
                }

                if (bFound)
                {
                    mcxData.DigitalInputInstance.DIConfigList[iIndex3 - 1].VariableName = strVarName;

                    range = worksheetMerge.Cells[iRow, 6] as Range;
                    strTemp = range.Text.ToString();
                    // For inputs, "OPEN" or "N.O." in column F gives polarity 1, and any other
                    // text gives 0.
                    if (strTemp.ToUpper().Trim() == "OPEN" || strTemp.ToUpper().Trim() == "N.O.")   //open = N.O. - close = N.C.
                        mcxData.DigitalInputInstance.DIConfigList[iIndex3 - 1].Polarity = 1;
                    else
                        mcxData.DigitalInputInstance.DIConfigList[iIndex3 - 1].Polarity = 0;

                }
                else
                {
                    // Unused inputs always get polarity 0.
                    mcxData.DigitalInputInstance.DIConfigList[iIndex3 - 1].Polarity = 0;
                    mcxData.DigitalInputInstance.DIConfigList[iIndex3 - 1].VariableName = "DI_Not_Used";

                }
            }//end while


            //6. Digital_Output
            if (mcxData.ApplicationType == MCFamilies.MCX08)
            {
                // Digital-output start rows follow the same scheme. For example, MCX20 or an EXC06
                // expansion gives 57, so data starts at row 58.
                if (mcxAppCfg.MCXExpansion == "EXC06" || mcxAppCfg.MCXModel == "MCX20")
                    iTemp = 57;
                else
                    if (mcxAppCfg.MCXModel == "MCX15")
                        iTemp = 39;
                    else
                        if (mcxAppCfg.MCXModel == "MCX08")
                            iTemp = 28;
                        else
                            if (mcxAppCfg.MCXModel == "MCX06D")
                                iTemp = 19;
                            else
                                if (mcxAppCfg.MCXModel == "MCX06C")
                                    iTemp = 10;
                                else
                                    if (mcxAppCfg.MCXModel == "CSTFR1")
                                        iTemp = 2;
                                    else
                                        iTemp = 2;
            }
            else
                iTemp = 2;
            // Digital outputs are matched by position against DOConfigList in the same way as the
            // inputs.
            worksheetMerge = (Worksheet)theSheetsMerge["Digital_Output"];
            iRow = iTemp;
            int iIndex4 = 0;
            while (true)
            {
                iRow++;
                range = worksheetMerge.Cells[iRow, 5] as Range;
                strTemp = range.Text.ToString().Trim();
                if (strTemp == string.Empty)
                {
                    break;
                }

                iIndex4++;
                if (iIndex4 > mcxData.DigitalOutputInstance.DOConfigList.Count)
                {
                    break;
                }

                range = worksheetMerge.Cells[iRow, 7] as Range;
                strFunction = range.Text.ToString().Trim();

                bFound = false;
                foreach (IOFunction ioFun in mcxData.DigitalOutputInstance.DOFunctionList)
                {
                    if (ioFun.FunctionDescription == strFunction)
                    {
                        strVarName = ioFun.FunctionDefine;
                        bFound = true;
                        break;
                    }
                }

                if (bFound)
                {
                    mcxData.DigitalOutputInstance.DOConfigList[iIndex4 - 1].VariableName = strVarName;



                    range = worksheetMerge.Cells[iRow, 6] as Range;
                    strTemp = range.Text.ToString();
                    // For outputs the mapping is reversed from the inputs: "OPEN" or "N.O." gives
                    // polarity 0, and anything else gives 1.
                    if (strTemp.ToUpper().Trim() == "OPEN" || strTemp.ToUpper().Trim() == "N.O.")   //open = N.O. - close = N.C.
                        mcxData.DigitalOutputInstance.DOConfigList[iIndex4 - 1].Polarity = 0;
                    else
                        mcxData.DigitalOutputInstance.DOConfigList[iIndex4 - 1].Polarity = 1;

                }
                else
                {
                    // Unused outputs also get polarity 0.
                    mcxData.DigitalOutputInstance.DOConfigList[iIndex4 - 1].Polarity = 0;
                    mcxData.DigitalOutputInstance.DOConfigList[iIndex4 - 1].VariableName = "DO_Not_Used";

                }
            }//end while


            // Excel is released before the redraw and the log, so an exception in those later
            // steps does not leave the workbook open.
            theWorkbookMerge.Close(false, "", false);
            objExcelMerge.Quit();

            // The menu selection is cleared before DrawMcxData redraws the view from the merged
            // mcxData.
            m_SelectedMenuItemID = (int)MCType.MenuDescriptionExcel.DESC_NONE;
            DrawMcxData();


            StreamWriter sWriter = null;

            string strRow = string.Empty;

            // The log name follows the pattern Merge_yyyyMMdd_HHmmss.log in local time. Because
            // the writer is opened without append, a second merge within the same second replaces
            // the earlier log.
            DateTime dt = DateTime.Now;
            string strPath = m_CurrentCompilePath + "\\Merge_";
            strPath += dt.Year.ToString() + dt.Month.ToString("00") + dt.Day.ToString("00") + "_";
            strPath += dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00") + ".log";
            // The constructor throws if m_CurrentCompilePath does not exist. That exception is not
            // caught here and surfaces after mcxData has already been merged.
            sWriter = new StreamWriter(strPath, false);
            if (sWriter != null)
            {
                strRow = string.Empty;
                sWriter.WriteLine(strRow);
                // The header names the current XML file as the new file and the merged workbook as
                // the old one.
                strRow = "New File: " + m_CurrentXmlFile;
                sWriter.WriteLine(strRow);
                strRow = "Old File: " + filename;
                sWriter.WriteLine(strRow);
                strRow = string.Empty;
                sWriter.WriteLine(strRow);
                strRow = string.Empty;
                sWriter.WriteLine(strRow);
                // The first section lists each unmatched parameter name in brackets, or states
                // that all were found.
                if (lstNotFound.Count > 0)
                {
                    strRow = "The following parameters are not present in the new file:";
                    sWriter.WriteLine(strRow);
                    strRow = string.Empty;
                    sWriter.WriteLine(strRow);
                    foreach (string var in lstNotFound)
                    {
                        strRow = "[" + var + "]";
                        sWriter.WriteLine(strRow);
                    }
                }
                else
                {
                    strRow = "All the parameters are present in the new file.";
                    sWriter.WriteLine(strRow);
                    strRow = string.Empty;
                    sWriter.WriteLine(strRow);
                }

                strRow = string.Empty;
                sWriter.WriteLine(strRow);
                strRow = string.Empty;
                sWriter.WriteLine(strRow);
                // The second section appears only when a default was clamped. Each line starts as
                // label and description, is passed by reference to FillString with 50, and then
                // gets the bracketed variable name appended.
                if (lstPresent.Count > 0)
                {
                    strRow = "The value of these parameters can not be selected into the new file:";
                    sWriter.WriteLine(strRow);
                    strRow = string.Empty;
                    sWriter.WriteLine(strRow);
                    foreach (Parameter par in lstPresent)
                    {
                        strRow = par.Label + " - " + par.Description;
                        FillString(ref strRow, 50);
                        strRow = strRow + "[" + par.VariableName + "]";
                        sWriter.WriteLine(strRow);
                    }
                }

                strRow = string.Empty;
                sWriter.WriteLine(strRow);
                // Close flushes the buffered text to disk, so Notepad opens a complete file.
                sWriter.Close();
            }

            // Notepad is started directly, not through the shell, with the path quoted so spaces
            // survive. Only a launch failure is caught and shown, and the method returns without
            // waiting for Notepad.
            try
            {
                Process proc = new Process();
                proc.StartInfo.UseShellExecute = false;
                proc.StartInfo.FileName = "notepad.exe";
                proc.StartInfo.WorkingDirectory = m_CurrentCompilePath;
                proc.StartInfo.Arguments = "\"" + strPath + "\"";
                proc.Start();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Converts Decimals, Level and RW text from the Parameters sheet to a byte. When
        /// Convert.ToByte fails, for example with FormatException for "abc" or OverflowException
        /// for "300", it closes the merge workbook without saving, quits Excel, and rethrows the
        /// same exception with its stack intact. It relies on theWorkbookMerge and objExcelMerge
        /// being open, so it only makes sense while MergeWithExcelFile is running.
        /// </summary>
        private byte ToByteOrCloseMerge(string text)
        {
            try
            {
                return Convert.ToByte(text);
            }
            catch
            {
                theWorkbookMerge.Close(false, "", false);
                objExcelMerge.Quit();
                throw;
            }
        }

    }
}
