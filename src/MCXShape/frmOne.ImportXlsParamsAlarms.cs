/*
 * Builds the in-memory menu tree, parameter list and alarm list from an Excel workbook opened
 * through Office Interop, reading each row cell by cell through the shared worksheet and theSheets
 * fields. The menu-and-parameter reader walks the Main_Menu sheet first, then the Parameters
 * sheet. The parameter pass depends on the first: it reuses the running MenuID counter and the
 * ParentID captured there, and it matches group labels against the OutCodeRef text of the menu
 * elements already in mcxData.MenuList. The alarm reader is separate and fills mcxData.AlarmList.
 * Its column layout is chosen by an import type. Every reader matches each language code from
 * GetLanguageCode against mcxAppCfg.LanguageInportList to find that language's column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace MCXShape
{
    public partial class frmOne : Form
    {
        /// <summary>
        /// Appends to mcxData.MenuList and mcxData.ParamList and does not clear either list first.
        /// The Main_Menu and Parameters sheets must both exist in theSheets. Malformed numeric
        /// cells in either sheet raise conversion exceptions, which stop the import partway
        /// through.
        /// </summary>
        private void DecodeMenuParameterSheet()
        {
            // One counter numbers menu elements from both sheets, so IDs given to parameter-sheet
            // groups continue after the last Main_Menu row.
            int MenuID = 0;
            // Holds the ID of the last Main_Menu entry at the second or third level whose command
            // code is 114. While it stays 0, column-1 rows of the Parameters sheet create no menu
            // element.
            int ParentID = 0;
            string stmp = String.Empty;
            // Each of these holds the ID of the most recent entry at its depth, so a deeper row is
            // attached to the last entry one level up.
            int FirstLevelID = 0;
            int SecondLevelID = 0;
            int ThirdLevelID = 0;
            int FourthLevelID = 0;
            int FifthLevelID = 0;
            string LabelL0 = String.Empty;
            string LabelL1 = String.Empty;
            string LabelL2 = String.Empty;
            string LabelL3 = String.Empty;
            string LabelL4 = String.Empty;
            string LabelL5 = String.Empty;
            string ParamLabel = String.Empty;
            string ParamMin = String.Empty;
            string ParamMax = String.Empty;
            string ParamDefault = String.Empty;
            string ParamUnit = String.Empty;
            string ParamVisibility = String.Empty;
            string ParamVariable = String.Empty;
            string ParamTextValues = String.Empty;
            string ParamNotes = String.Empty;
            byte OutCodeID;
            byte MenuLevel;
            string OutCodeRef = String.Empty;
            // ID of the current parameter group. It is reset on each column-1 row and then used as
            // the parent for column-2 subgroup rows.
            int FlagId = 0;
            // Parent ID given to each parameter. It starts at 1 and carries over from row to row
            // until a column-2 row changes it.
            int FlagTypeId = 1;
            byte level0 = 0;
            byte ParamRW = 0;
            byte ParamBroadcast = 0;

            byte tmpp;

            worksheet = (Excel.Worksheet)theSheets["Main_Menu"];
            MenuID = 0;
            // The index is incremented before the first read, so reading starts at row 2, below
            // the header row.
            int Ind = 1;
            while (true)
            {
                Ind = Ind + 1;
                Excel.Range range = ((Excel._Worksheet)worksheet).Cells[Ind, 7] as Excel.Range;
                stmp = (String)range.Text;
                // A blank description in column 7 ends the menu list, so a gap in that column
                // hides every row after it.
                if (stmp.Trim() == String.Empty)
                    break; //if is end of list exit
                string MainDescription = stmp.Trim();
                //Read all language descriptions, for headers are as much as the declared languages
                List<LanguageDescription> mainLanguageDescriptionList = new List<LanguageDescription>();
                // There is one entry per declared language. Each entry's text comes from the sheet
                // only when its code appears in LanguageInportList, and is left empty otherwise.
                for (int k = 0; k < mcxData.LanguageList.Count; k++)
                {
                    LanguageDescription ld = new LanguageDescription();
                    ld.LanguageID = GetLanguageCode(k);
                    ld.Description = String.Empty;
                    int InternalLangCode = -1;
                    for (int j = 0; j < mcxAppCfg.LanguageInportList.Count; j++)
                    {
                        if (mcxAppCfg.LanguageInportList[j] == ld.LanguageID)
                        {
                            InternalLangCode = j;
                            break;
                        }
                    }
                    if (InternalLangCode >= 0)
                    {
                        // Descriptions sit in every other column from column 11. For example, a
                        // language at import position 0 is read from column 11, and one at
                        // position 2 from column 15.
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, (11 + (InternalLangCode * 2))] as Excel.Range;
                        ld.Description = (String)range.Text;
                    }
                    mainLanguageDescriptionList.Add(ld);
                }
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 8] as Excel.Range;
                //get menu level from column 8 and command code from column 9
                stmp = (String)range.Text;
                // Convert.ToByte throws if the level cell is blank, is not a number, or is above
                // 255.
                MenuLevel = Convert.ToByte(stmp);
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 9] as Excel.Range;
                stmp = (String)range.Text;
                // A cell that parses as a byte becomes a numeric command code, and any other text
                // is kept as a reference. For example, "114" gives OutCodeID 114, while "300"
                // fails the byte parse and is stored as OutCodeRef "300".
                if (stmp != String.Empty)
                {
                    if (byte.TryParse(stmp, out tmpp))
                    {
                        OutCodeID = tmpp;
                        OutCodeRef = String.Empty;
                    }
                    else
                    {
                        OutCodeID = 0;
                        OutCodeRef = stmp;
                    }
                }
                else
                {
                    OutCodeID = 0;
                    OutCodeRef = String.Empty;
                }
                MenuElement tmp = new MenuElement();
                // The counter advances on every row, even one whose label columns are all blank,
                // so IDs track row order.
                MenuID++;
                // Only the first data row is treated as the root. It is read from column 1 and
                // given parent 0. Column 1 of later rows is never checked.
                if (Ind == 2)
                {
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 1] as Excel.Range;
                    stmp = (String)range.Text;
                    if (stmp.Trim() != String.Empty)
                    {
                        // This is set to 1 directly. It equals MenuID on this pass, because the
                        // counter starts at 0 and has been incremented once.
                        tmp.MenuID = 1;
                        tmp.Label = stmp.Trim();
                        tmp.ParentID = 0;
                        tmp.Description = MainDescription;
                        tmp.LanguageDescriptionList = mainLanguageDescriptionList;
                        tmp.OutCodeID = OutCodeID;
                        tmp.OutCodeRef = OutCodeRef;
                        tmp.Level = MenuLevel;
                        FirstLevelID = tmp.MenuID;
                    }
                }
                else
                {
                    // The depth of the row is the first non-blank column from 2 to 6. Each deeper
                    // column is checked only when the shallower ones are empty.
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 2] as Excel.Range;
                    stmp = (String)range.Text;
                    if (stmp.Trim() != String.Empty)
                    {
                        tmp.MenuID = MenuID;
                        tmp.Label = stmp.Trim();
                        tmp.ParentID = FirstLevelID;
                        tmp.Description = MainDescription;
                        tmp.LanguageDescriptionList = mainLanguageDescriptionList;
                        tmp.OutCodeID = OutCodeID;
                        tmp.OutCodeRef = OutCodeRef;
                        tmp.Level = MenuLevel;
                        SecondLevelID = tmp.MenuID;
                        // A second-level entry with code 114 becomes the parent for the top-level
                        // groups that the Parameters sheet creates. If several rows have code 114,
                        // the last one wins.
                        if (tmp.OutCodeID == 114)
                            ParentID = tmp.MenuID;
                    }
                    else
                    {

                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 3] as Excel.Range;
                        stmp = (String)range.Text;
                        if (stmp.Trim() != String.Empty)
                        {
                            tmp.MenuID = MenuID;
                            tmp.Label = stmp.Trim();
                            tmp.ParentID = SecondLevelID;
                            tmp.Description = MainDescription;
                            tmp.LanguageDescriptionList = mainLanguageDescriptionList;
                            tmp.OutCodeID = OutCodeID;
                            tmp.OutCodeRef = OutCodeRef;
                            tmp.Level = MenuLevel;
                            ThirdLevelID = tmp.MenuID;
                            // A third-level entry can also take over as that parent, in the same
                            // way as a second-level one.
                            if (tmp.OutCodeID == 114)
                                ParentID = tmp.MenuID;
                        }
                        else
                        {
                            range = ((Excel._Worksheet)worksheet).Cells[Ind, 4] as Excel.Range;
                            stmp = (String)range.Text;
                            if (stmp.Trim() != String.Empty)
                            {
                                tmp.MenuID = MenuID;
                                tmp.Label = stmp.Trim();
                                tmp.ParentID = ThirdLevelID;
                                tmp.Description = MainDescription;
                                tmp.LanguageDescriptionList = mainLanguageDescriptionList;
                                tmp.OutCodeID = OutCodeID;
                                tmp.OutCodeRef = OutCodeRef;
                                tmp.Level = MenuLevel;
                                FourthLevelID = tmp.MenuID;
                            }
                            else
                            {
                                range = ((Excel._Worksheet)worksheet).Cells[Ind, 5] as Excel.Range;
                                stmp = (String)range.Text;
                                if (stmp.Trim() != String.Empty)
                                {
                                    tmp.MenuID = MenuID;
                                    tmp.Label = stmp.Trim();
                                    tmp.ParentID = FourthLevelID;
                                    tmp.Description = MainDescription;
                                    tmp.LanguageDescriptionList = mainLanguageDescriptionList;
                                    tmp.OutCodeID = OutCodeID;
                                    tmp.OutCodeRef = OutCodeRef;
                                    tmp.Level = MenuLevel;
                                    FifthLevelID = tmp.MenuID;
                                }
                                else
                                {
                                    // Column 6 is the deepest level. Its ID is not recorded
                                    // because nothing can be nested under it.
                                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 6] as Excel.Range;
                                    stmp = (String)range.Text;
                                    if (stmp.Trim() != String.Empty)
                                    {
                                        tmp.MenuID = MenuID;
                                        tmp.Label = stmp.Trim();
                                        tmp.ParentID = FifthLevelID;
                                        tmp.Description = MainDescription;
                                        tmp.LanguageDescriptionList = mainLanguageDescriptionList;
                                        tmp.OutCodeID = OutCodeID;
                                        tmp.OutCodeRef = OutCodeRef;
                                        tmp.Level = MenuLevel;
                                    }
                                }
                            }
                        }
                    }
                }
                // Every Main_Menu element is enabled. Only Parameters-sheet rows can add disabled
                // elements.
                tmp.Enabled = true;
                mcxData.MenuList.Add(tmp);
                // Pauses about a millisecond for each row, so import time grows with the number of
                // rows.
                System.Threading.Thread.Sleep(1);


            }
            // The second phase reads parameters. It reuses MenuID and ParentID from the menu
            // phase.
            worksheet = (Excel.Worksheet)theSheets["Parameters"];
            // The count is taken before parameter groups are added, so the label lookups below
            // scan only Main_Menu elements.
            int MenuListCnt = mcxData.MenuList.Count;
            int ParamID;
            ParamID = 0;
            Ind = 2;
            bool IndToken = false;
            // A "BROADCAST" header in column 12 of row 2, in any letter case, means an extra
            // broadcast column is present. That shifts most later columns right by one.
            Excel.Range range2 = ((Excel._Worksheet)worksheet).Cells[Ind, 12] as Excel.Range;
            stmp = (String)range2.Text;
            if (stmp.ToUpper() == "BROADCAST")
                IndToken = true;


            while (true)
            {
                Ind = Ind + 1;
                // Data starts at row 3. The loop ends at the first row that IsValidRow rejects.
                if (!IsValidRow(worksheet, Ind)) // test if current row is valid. if not exit in order to save time.
                    break;
                Excel.Range range = ((Excel._Worksheet)worksheet).Cells[Ind, 4] as Excel.Range;
                stmp = (String)range.Text;
                string ParamDescription = stmp.Trim();
                //Read all language descriptions, for headers are as much as the declared languages
                List<LanguageDescription> paramLanguageDescriptionList = new List<LanguageDescription>();
                for (int k = 0; k < mcxData.LanguageList.Count; k++)
                {
                    LanguageDescription ld = new LanguageDescription();
                    ld.LanguageID = GetLanguageCode(k);
                    ld.Description = String.Empty;
                    int InternalLangCode = -1;
                    for (int j = 0; j < mcxAppCfg.LanguageInportList.Count; j++)
                    {
                        if (mcxAppCfg.LanguageInportList[j] == ld.LanguageID)
                        {
                            InternalLangCode = j;
                            break;
                        }
                    }
                    if (InternalLangCode >= 0)
                    {
                        int ColumnIndex;
                        // Descriptions start at column 19, or 20 with the broadcast column, and
                        // use every other column. For example, with broadcast, a language at
                        // import position 1 is read from column 22.
                        if (IndToken)
                            ColumnIndex = 20 + (InternalLangCode * 2);
                        else
                            ColumnIndex = 19 + (InternalLangCode * 2);
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, ColumnIndex] as Excel.Range;
                        ld.Description = (String)range.Text;
                    }
                    paramLanguageDescriptionList.Add(ld);
                }
                bool token = true;
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 6] as Excel.Range;
                stmp = (String)range.Text;
                // A "K" in column 6 disables both the menu element and the parameter built from
                // this row.
                if (stmp.ToUpper().Trim() == "K")
                    token = false;
                if (IndToken)
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 15] as Excel.Range;
                else
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 14] as Excel.Range;
                stmp = (String)range.Text;
                // If the level cell does not parse, TryParse sets level0 to 0.
                byte.TryParse(stmp.Trim(), out level0);

                //read parameter label
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 1] as Excel.Range;
                stmp = (String)range.Text;
                LabelL0 = stmp.Trim();
                // A column-1 label starts a new group. It resets FlagId and is remembered as
                // LabelL1 for later lookups.
                if (LabelL0 != String.Empty)
                {
                    LabelL1 = LabelL0;
                    FlagId = 0;
                    // A menu element is added for the group only when the Main_Menu sheet supplied
                    // a parent with code 114. Otherwise FlagId stays 0 and the group is resolved
                    // later by label.
                    if (ParentID > 0)
                    {
                        MenuID++;
                        MenuElement tmp = new MenuElement();
                        tmp.MenuID = MenuID;
                        tmp.Label = LabelL0;
                        tmp.Description = ParamDescription;
                        tmp.LanguageDescriptionList = paramLanguageDescriptionList;
                        tmp.ParentID = ParentID;
                        tmp.Level = level0;
                        tmp.Enabled = token;
                        FlagId = tmp.MenuID;
                        mcxData.MenuList.Add(tmp);
                    }
                }
                else
                {
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 2] as Excel.Range;
                    stmp = (String)range.Text;
                    LabelL2 = stmp.Trim();
                    if (LabelL2 != String.Empty)
                    {
                        // When the enclosing group got no element, the group label is matched
                        // against menu references, ignoring their first character. The first match
                        // becomes FlagId.
                        if (FlagId == 0)
                        {
                            for (int i1 = 0; i1 < MenuListCnt; i1++)
                            {
                                if (mcxData.MenuList[i1].OutCodeRef != String.Empty)
                                {
                                    // Substring(1) drops the first character of the reference. For
                                    // example, a reference "#Comp" matches the label "Comp".
                                    if (LabelL1 == mcxData.MenuList[i1].OutCodeRef.Substring(1))
                                    {
                                        FlagId = mcxData.MenuList[i1].MenuID;
                                        break;
                                    }
                                }
                            }
                        }
                        // This resets the parameter parent for each column-2 row. If neither
                        // lookup nor a new element changes it, parameters fall back to 1.
                        FlagTypeId = 1;
                        // If the group still has no ID, the subgroup label itself is matched
                        // against the references. A match becomes the parent for the parameters
                        // that follow.
                        if (FlagId == 0)
                        {
                            for (int i1 = 0; i1 < MenuListCnt; i1++)
                            {
                                if (mcxData.MenuList[i1].OutCodeRef != String.Empty)
                                {
                                    if (LabelL2 == mcxData.MenuList[i1].OutCodeRef.Substring(1))
                                    {
                                        FlagTypeId = mcxData.MenuList[i1].MenuID;
                                        break;
                                    }
                                }
                            }
                        }
                        // When a group ID exists, the subgroup becomes a new menu element under
                        // it, and the new element becomes the parent of the following parameters.
                        if (FlagId > 0)
                        {
                            MenuID++;
                            MenuElement tmp = new MenuElement();
                            tmp.MenuID = MenuID;
                            tmp.Label = LabelL2;
                            tmp.Description = ParamDescription;
                            tmp.LanguageDescriptionList = paramLanguageDescriptionList;
                            tmp.ParentID = FlagId;
                            tmp.Level = level0;
                            tmp.Enabled = token;
                            FlagTypeId = tmp.MenuID;
                            mcxData.MenuList.Add(tmp);
                        }
                    }

                }
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 3] as Excel.Range;
                stmp = (String)range.Text;
                ParamLabel = stmp.Trim();
                // Only rows with a label in column 3 produce a parameter. ParamID counts these
                // rows from 1 and skips group-only rows.
                if (ParamLabel != String.Empty)
                {
                    ParamID = ParamID + 1;
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 7] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamMin = stmp.Trim();
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 8] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamMax = stmp.Trim();

                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 9] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamDefault = stmp.Trim();

                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 10] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamUnit = stmp.Trim();

                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 11] as Excel.Range;
                    stmp = (String)range.Text;
                    // A blank cell means 0 decimals. Non-numeric text or values above 255 make
                    // Convert.ToByte throw.
                    if (stmp.Trim() == String.Empty)
                        tmpp = 0;
                    else
                        tmpp = Convert.ToByte(stmp.Trim());
                    // Broadcast stays 0 when the sheet has no broadcast column.
                    ParamBroadcast = 0;
                    if (IndToken)
                    {

                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 12] as Excel.Range;
                        stmp = (String)range.Text;
                        if (stmp.Trim() == String.Empty)
                            ParamBroadcast = 0;
                        else
                            ParamBroadcast = Convert.ToByte(stmp.Trim());

                    }
                    // The remaining fixed columns depend on the layout. Without broadcast, RW,
                    // visibility, level, text values, Modbus index and variable name are read from
                    // columns 12 to 17. With broadcast, they are read from 13 to 18.
                    if (IndToken)
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 13] as Excel.Range;
                    else
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 12] as Excel.Range;

                    stmp = (String)range.Text;
                    if (stmp.Trim() == String.Empty)
                        ParamRW = 0;
                    else
                        ParamRW = Convert.ToByte(stmp.Trim());

                    if (IndToken)
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 14] as Excel.Range;
                    else
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 13] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamVisibility = stmp.Trim();

                    if (IndToken)
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 16] as Excel.Range;
                    else
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 15] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamTextValues = stmp.Trim();
                    //Read all language text Values, for headers are as much as the declared languages
                    List<LanguageDescription> tVlanguageList = new List<LanguageDescription>();
                    for (int k = 0; k < mcxData.LanguageList.Count; k++)
                    {
                        LanguageDescription ld = new LanguageDescription();
                        ld.LanguageID = GetLanguageCode(k);
                        ld.Description = String.Empty;
                        int InternalLangCode = -1;
                        for (int j = 0; j < mcxAppCfg.LanguageInportList.Count; j++)
                        {
                            if (mcxAppCfg.LanguageInportList[j] == ld.LanguageID)
                            {
                                InternalLangCode = j;
                                break;
                            }
                        }
                        if (InternalLangCode >= 0)
                        {
                            int ColumnIndex;
                            // Unlike the descriptions, text-value translations use one column per
                            // language. They start at column 31, or 32 with broadcast, so import
                            // position 2 without broadcast is column 33.
                            if (IndToken)
                                ColumnIndex = 32 + InternalLangCode;
                            else
                                ColumnIndex = 31 + InternalLangCode;
                            range = ((Excel._Worksheet)worksheet).Cells[Ind, ColumnIndex] as Excel.Range;
                            ld.Description = (String)range.Text;
                        }
                        tVlanguageList.Add(ld);
                    }
                    if (IndToken)
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 17] as Excel.Range;
                    else
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 16] as Excel.Range;
                    stmp = (String)range.Text;
                    // The Modbus index is required. A blank or non-numeric cell makes
                    // Convert.ToInt32 throw and ends the import.
                    int ParamModbusIndex = System.Convert.ToInt32(stmp.Trim());

                    if (IndToken)
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 18] as Excel.Range;
                    else
                        range = ((Excel._Worksheet)worksheet).Cells[Ind, 17] as Excel.Range;

                    stmp = (String)range.Text;
                    ParamVariable = stmp.Trim();

                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 5] as Excel.Range;
                    stmp = (String)range.Text;
                    ParamNotes = stmp.Trim();
                    Parameter ptmp = new Parameter();
                    ptmp.ParamID = ParamID;
                    ptmp.Label = ParamLabel;
                    ptmp.Description = ParamDescription;
                    ptmp.LanguageDescriptionList = paramLanguageDescriptionList;
                    // When text values are listed, the limits and default are stored as whole
                    // numbers with 0 decimals. For example, min "0", max "3.9" and default "1.0"
                    // become "0", "3" and "1", since casting to Int16 truncates.
                    if (ParamTextValues != String.Empty)
                    {
                        double tmpd;
                        System.Int16 itmpd;
                        System.Int16 itmpdHi;
                        System.Int16 itmpdLow;
                        // A limit that fails to parse gives 0, because TryParse writes 0 on
                        // failure.
                        double.TryParse(ParamMin, out tmpd);
                        itmpdLow= (System.Int16)tmpd;
                        double.TryParse(ParamMax, out tmpd);
                        itmpdHi = (System.Int16)tmpd;
                        double.TryParse(ParamDefault, out tmpd);
                        itmpd = (System.Int16)tmpd;
                        ptmp.Min = itmpdLow.ToString("0");
                        ptmp.Max = itmpdHi.ToString("0");
                        ptmp.DefaultValue = itmpd.ToString("0");
                        ptmp.Decimals = 0;

                    }
                    else
                    {
                        // Without text values, the strings are kept exactly as read, and the
                        // decimal count comes from column 11.
                        ptmp.DefaultValue = ParamDefault;
                        ptmp.Min = ParamMin;
                        ptmp.Max = ParamMax;
                        ptmp.Decimals = tmpp;
                    }
                    ptmp.Unit = ParamUnit;
                    ptmp.Enabled = token;
                    ptmp.RW = ParamRW;
                    ptmp.Visibility = ParamVisibility;
                    ptmp.Level = level0;
                    ptmp.TextValues = ParamTextValues;
                    ptmp.LanguageTextValueList = tVlanguageList;
                    ptmp.ModbusIndex = ParamModbusIndex;
                    ptmp.VariableName = ParamVariable;
                    ptmp.Notes = ParamNotes;
                    // The parameter is attached to the parent resolved by the most recent column-2
                    // row. A new column-1 row does not reset this value.
                    ptmp.ParentID = FlagTypeId;
                    ptmp.Broadcast = ParamBroadcast;
                    mcxData.ParamList.Add(ptmp);
                }
                System.Threading.Thread.Sleep(1);


            }

        }


        /// <summary>
        /// Appends one alarm per row of the Alarms sheet to mcxData.AlarmList. An import type of 0
        /// selects the layout with circuit and load columns 14 to 18 and language columns from 20.
        /// Types 1 and 2 omit those columns and read languages from column 14.
        /// </summary>
        private void DecodeAlarmSheet(int XlsImportType)
        {
            int Ind;

            string stmp = String.Empty;
            string AlarmLabel = String.Empty;
            string AlarmDescription = String.Empty;

            worksheet = (Excel.Worksheet)theSheets["Alarms"];
            // The index is incremented before the read, so alarms start at row 3.
            Ind = 2;
            while (true)
            {
                Ind = Ind + 1;
                Excel.Range range = ((Excel._Worksheet)worksheet).Cells[Ind, 1] as Excel.Range;
                stmp = (String)range.Text;

                // A blank label in column 1 ends the method, so any rows after the first blank one
                // are ignored.
                if (stmp.Trim() == String.Empty)
                    return;

                AlarmLabel = stmp.Trim();
                Alarm atmp = new Alarm();
                atmp.Label = AlarmLabel;

                range = ((Excel._Worksheet)worksheet).Cells[Ind, 2] as Excel.Range;
                stmp = (String)range.Text;
                AlarmDescription = stmp.Trim();
                atmp.Description = AlarmDescription;
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 3] as Excel.Range;
                stmp = (String)range.Text;
                // These cells are stored as the raw cell text, without trimming.
                atmp.AlarmEnabled = stmp;

                range = ((Excel._Worksheet)worksheet).Cells[Ind, 4] as Excel.Range;
                stmp = (String)range.Text;
                atmp.ResetType = stmp;
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 5] as Excel.Range;
                stmp = (String)range.Text;
                atmp.SemiAutoPeriod = stmp;
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 6] as Excel.Range;
                stmp = (String)range.Text;
                atmp.StartupDelay = stmp;
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 7] as Excel.Range;
                stmp = (String)range.Text;
                atmp.SteadyDelay = stmp;
                range = ((Excel._Worksheet)worksheet).Cells[Ind, 8] as Excel.Range;
                stmp = (String)range.Text;
                // A flag is true only for "SI", "YES" or "ON" after trimming. Matching is
                // case-sensitive, so "yes" or "On" gives false.
                if (stmp.Trim() == "SI" || stmp.Trim() == "YES" || stmp.Trim() == "ON")
                    atmp.ActiveWithUnitOff = true;
                else
                    atmp.ActiveWithUnitOff = false;

                range = ((Excel._Worksheet)worksheet).Cells[Ind, 9] as Excel.Range;
                stmp = (String)range.Text;
                if (stmp.Trim() == "SI" || stmp.Trim() == "YES" || stmp.Trim() == "ON")
                    atmp.AlarmRele = true;
                else
                    atmp.AlarmRele = false;

                range = ((Excel._Worksheet)worksheet).Cells[Ind, 10] as Excel.Range;
                stmp = (String)range.Text;
                if (stmp.Trim() == "SI" || stmp.Trim() == "YES" || stmp.Trim() == "ON")
                    atmp.WarningRele = true;
                else
                    atmp.WarningRele = false;

                range = ((Excel._Worksheet)worksheet).Cells[Ind, 11] as Excel.Range;
                stmp = (String)range.Text;
                if (stmp.Trim() == "SI" || stmp.Trim() == "YES" || stmp.Trim() == "ON")
                    atmp.Buzzer = true;
                else
                    atmp.Buzzer = false;

                range = ((Excel._Worksheet)worksheet).Cells[Ind, 12] as Excel.Range;
                stmp = (String)range.Text;
                atmp.VariableName = stmp;


                // Only layout 0 has the circuit and load columns.
                if (XlsImportType==0)
                {


                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 14] as Excel.Range;
                    stmp = (String)range.Text;
                    // Column 14 maps "S" to 1, "C" to 2, and "C1" through "C8" to 3 through 10.
                    // Any other text, including a blank cell, gives 0.
                    if (stmp.Trim() == "S")
                        atmp.CircuitOrSystem = (byte)1;
                    else if (stmp.Trim() == "C")
                        atmp.CircuitOrSystem = (byte)2;
                    else if (stmp.Trim() == "C1")
                        atmp.CircuitOrSystem = (byte)3;
                    else if (stmp.Trim() == "C2")
                        atmp.CircuitOrSystem = (byte)4;
                    else if (stmp.Trim() == "C3")
                        atmp.CircuitOrSystem = (byte)5;
                    else if (stmp.Trim() == "C4")
                        atmp.CircuitOrSystem = (byte)6;
                    else if (stmp.Trim() == "C5")
                        atmp.CircuitOrSystem = (byte)7;
                    else if (stmp.Trim() == "C6")
                        atmp.CircuitOrSystem = (byte)8;
                    else if (stmp.Trim() == "C7")
                        atmp.CircuitOrSystem = (byte)9;
                    else if (stmp.Trim() == "C8")
                        atmp.CircuitOrSystem = (byte)10;
                    else
                        atmp.CircuitOrSystem = (byte)0;

                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 15] as Excel.Range;
                    stmp = (String)range.Text;
                    atmp.Compressors = stmp;
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 16] as Excel.Range;
                    stmp = (String)range.Text;
                    atmp.FanOrPumpEvap = stmp;
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 17] as Excel.Range;
                    stmp = (String)range.Text;
                    atmp.FanOrPumpCond = stmp;
                    range = ((Excel._Worksheet)worksheet).Cells[Ind, 18] as Excel.Range;
                    stmp = (String)range.Text;
                    atmp.Heaters = stmp;
                }
                else
                {
                    // Other layouts fill these fields with neutral values, so every alarm has them
                    // set.
                    atmp.CircuitOrSystem = (byte)0;
                    atmp.Compressors = string.Empty;
                    atmp.FanOrPumpEvap = string.Empty;
                    atmp.FanOrPumpCond = string.Empty;
                    atmp.Heaters = string.Empty;

                }
                List <LanguageDescription> lLanguageDescriptionList = new List<LanguageDescription>();

                // The number of languages here comes from mcxAppCfg.LanguageList, while the menu
                // and parameter readers use mcxData.LanguageList.
                for (int k = 0; k < mcxAppCfg.LanguageList.Count; k++)
                {
                    LanguageDescription ld = new LanguageDescription();
                    ld.LanguageID = GetLanguageCode(k);
                    ld.Description = String.Empty;
                    int InternalLangCode = -1;
                    for (int j = 0; j < mcxAppCfg.LanguageInportList.Count; j++)
                    {
                        if (mcxAppCfg.LanguageInportList[j] == ld.LanguageID)
                        {
                            InternalLangCode = j;
                            break;
                        }
                    }
                    if (InternalLangCode >= 0)
                    {
                        int Colindex = 0;
                        // Each language uses every other column. For example, a language at import
                        // position 1 is read from column 22 in layout 0, and from column 16 in
                        // layouts 1 and 2.
                        if (XlsImportType==0)
                            Colindex = 20 + (InternalLangCode * 2);
                        else if (XlsImportType == 1)
                            Colindex = 14 + (InternalLangCode * 2);
                        else if (XlsImportType == 2)
                            Colindex = 14 + (InternalLangCode * 2);

                        range = ((Excel._Worksheet)worksheet).Cells[Ind, Colindex] as Excel.Range;
                        ld.Description = (String)range.Text;
                    }
                    lLanguageDescriptionList.Add(ld);
                }
                atmp.LanguageDescriptionList = lLanguageDescriptionList;
                mcxData.AlarmList.Add(atmp);
                System.Threading.Thread.Sleep(1);


            }


        }

    }
}
