/*
 * Copies one row of the parameter grid into a Parameter. Along the way it turns text cells into
 * stored values: the culture's decimal separator becomes ".", enum lists are normalized, Min and
 * Max come from the enum entries, and visibility rules are translated. The overload that takes
 * only the row finds the parameter by the ID in the row's Tag and passes it to the ref overload.
 * The file also reassigns Modbus addresses for the whole parameter list from base indices, giving
 * status variables their own numbering. Smaller helpers return the next free menu ID, pad each
 * menu's language list, and read the functionalities grid back into DefineList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LandeTec;

namespace MCXShape
{
    public partial class frmOne : Form
    {
        /// <summary>
        /// Fields are read in a fixed order and some steps use values set by earlier ones. The
        /// default-value step tests p.VarType before the VarType cell is read further down, so it
        /// sees the type the parameter already had. When the value cell is null, the default is ""
        /// for STR and "0" for any other type. The enum step later overwrites Min, Max, Decimals
        /// and Unit.
        /// </summary>
        void ReloadParamRowData(DataGridViewRow gridRow, ref Parameter p)
        {
            if (gridRow.Cells[ColumnLabel.Index].Value != null)
                p.Label = (string)gridRow.Cells[ColumnLabel.Index].Value;
            else
                p.Label = string.Empty;

            if (gridRow.Cells[ColumnDescr.Index].Value != null)
                p.Description = (string)gridRow.Cells[ColumnDescr.Index].Value;
            else
                p.Description = string.Empty;


            // Convert.ToByte on a non-numeric or empty string throws FormatException, and a value
            // above 255 throws OverflowException; only a null cell falls back to 0.
            if (gridRow.Cells[ColumnParDecimals.Index].Value != null)
                p.Decimals = Convert.ToByte((string)gridRow.Cells[ColumnParDecimals.Index].Value);
            else
                p.Decimals = 0;

            LanguageDescription ld;
            if (gridRow.Cells[ColumnParMin.Index].Value != null)
            {
                string sMin = (string)gridRow.Cells[ColumnParMin.Index].Value;
                // With a culture whose separator is ",", the text "1,5" becomes "1.5", so limits
                // are stored with "." whatever the UI culture is. The result then goes through
                // CheckParameterValue.
                sMin = sMin.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                p.Min = CheckParameterValue(sMin);
            }
            else
                p.Min = string.Empty;
            if (gridRow.Cells[ColumnParMax.Index].Value != null)
            {
                string sMax = (string)gridRow.Cells[ColumnParMax.Index].Value;
                sMax = sMax.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                p.Max = CheckParameterValue(sMax);
            }
            else
                p.Max = string.Empty;

            // A value shown as "3 = Auto" keeps only the text before the "=", trimmed, so both
            // "3 = Auto" and "3=Auto" give "3".
            if (gridRow.Cells[ColumnValue.Index].Value != null)
            {
                string sVal = string.Empty;
                sVal = (string)gridRow.Cells[ColumnValue.Index].Value;
                int index = sVal.IndexOf("=");
                // The test is index > 0, so text that starts with "=" does not take this branch
                // and is kept whole.
                if (index > 0)
                    p.DefaultValue = sVal.Substring(0, index).Trim();
                else
                {
                    // STR values keep their separators as typed, because in text a "," is content
                    // rather than a number format.
                    if (p.VarType != "STR")
                    {
                        sVal = sVal.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                    }
                    p.DefaultValue = sVal;
                }
            }
            else
                if (p.VarType == "STR")
                p.DefaultValue = "";
            else
                p.DefaultValue = "0";

            if (gridRow.Cells[ColumnUnit.Index].Value != null)
                p.Unit = (string)gridRow.Cells[ColumnUnit.Index].Value;
            else
                p.Unit = string.Empty;

            p.Level = LevelEnum.GetItemIndex((string)gridRow.Cells[(int)ParamColumn.Level].Value);
            // For EKC and later application types, RW comes from the level entry. For older types
            // it comes from the RD_WR cell: "R/W", in any case and with spaces trimmed, gives 0,
            // and anything else, null included, gives 1.
            if ((int)mcxData.ApplicationTypeE >= (int)ConversionTypeEnum.EKC)
            {
                p.RW = LevelEnum.GetItemRW((string)gridRow.Cells[(int)ParamColumn.Level].Value);
            }
            else
            {
                string w = (string)gridRow.Cells[(int)ParamColumn.RD_WR].Value;
                if ((w != null) && (w.ToUpper().Trim() == "R/W"))
                    p.RW = 0;
                else
                    p.RW = 1;
            }
            p.Enabled = Convert.ToBoolean(gridRow.Cells[(int)ParamColumn.Enabled].Value);
            // For EKC and later, the checkbox values for WritebleInOn and StatusVarSelected are
            // stored inverted.
            if ((int)mcxs_v2.ApplicationType >= (int)ConversionTypeEnum.EKC)
                p.WritebleInOn = !Convert.ToBoolean(gridRow.Cells[WritebleInON.Index].Value);
            else
                p.WritebleInOn = Convert.ToBoolean(gridRow.Cells[WritebleInON.Index].Value);

            if (gridRow.Cells[(int)ParamColumn.Visibility].Value != null)
            {
                string sVis = String.Empty;
                // The rule text is trimmed, standardized, then translated with mcxs_v2. The
                // parameter stores the translated form, not the text shown in the cell.
                string dgv5Value = ((string)gridRow.Cells[(int)ParamColumn.Visibility].Value).Trim();
                dgv5Value = ConversionBasic.StandardizeRule(dgv5Value);

                ConversionBasic.TranslateRule(mcxs_v2, dgv5Value, 0, ref sVis);
                p.Visibility = sVis;
            }
            else
                p.Visibility = String.Empty;

            if (!string.IsNullOrEmpty((String)gridRow.Cells[ColumnEnumList.Index].Value))
            {
                // If the cell names an existing TUIMenuItemEnum, only that item's variable name is
                // stored; any other text is stored as a normalized enum list.
                TUIMenuItem menu = mcxs_v2.GetItemByName((String)gridRow.Cells[ColumnEnumList.Index].Value);
                if (menu is TUIMenuItemEnum)
                    p.TextValues = menu.VariableName;
                else
	                p.TextValues = Conversion.NormalizeEnumList((String)gridRow.Cells[ColumnEnumList.Index].Value, true);
            }
            else
                p.TextValues = "";

            // Implicit load of min and max due to an possible enum list
            if (p.TextValues != "")
            {
                // An enum parameter gets 0 decimals and no unit. Min and Max become the smallest
                // and largest StartIndex among the entries, so entries starting at 0, 1 and 5 give
                // Min "0" and Max "5". A named enum is first expanded to its description text so
                // it can be split.
                p.Decimals = 0;
                p.Unit = "";
                string edl = p.TextValues;
                TUIMenuItem menu = mcxs_v2.GetItemByName(p.TextValues);
                if (menu is TUIMenuItemEnum)
                    edl = mcxs_v2.GetEnumDescr(menu, null, true);

                List<ParamTextValue> ptvList = Conversion.SplitEnumList(edl);
                if (ptvList != null)
                {
                    // If SplitEnumList returns null, the limits read from the cells stay. An empty
                    // list would store int.MaxValue as Min and int.MinValue as Max.
                    int minA = int.MaxValue;
                    int maxA = int.MinValue;
                    foreach (ParamTextValue item in ptvList)
                    {
                        if (item.StartIndex < minA)
                            minA = item.StartIndex;
                        if (item.StartIndex > maxA)
                            maxA = item.StartIndex;
                    }
                    p.Min = minA.ToString();
                    p.Max = maxA.ToString();
                }
            }

            if (gridRow.Cells[(int)ParamColumn.Broadcast].Value != null)
                p.Broadcast = Convert.ToByte((string)gridRow.Cells[(int)ParamColumn.Broadcast].Value);
            else
                p.Broadcast = 0;
            if (gridRow.Cells[(int)ParamColumn.Notes].Value != null)
                p.Notes = (string)gridRow.Cells[(int)ParamColumn.Notes].Value;
            else
                p.Notes = string.Empty;
            if ((int)mcxs_v2.ApplicationType >= (int)ConversionTypeEnum.EKC)
                p.StatusVarSelected = !Convert.ToBoolean(gridRow.Cells[ColumnStatusVar.Index].Value);
            else
                p.StatusVarSelected = Convert.ToBoolean(gridRow.Cells[ColumnStatusVar.Index].Value);
            if (gridRow.Cells[ColumnModbusAddr.Index].Value != null)
            {
                string sMbdIndex = (string)gridRow.Cells[ColumnModbusAddr.Index].Value;
                int temp;
                // TryParse leaves temp at 0 on failure, so a non-numeric address is stored as 0
                // with no error shown.
                Int32.TryParse(sMbdIndex, out temp);
                p.ModbusIndex = temp;
            }
            else
                p.ModbusIndex = 0;
            // A row with no type cell value is treated as "S16".
            if (gridRow.Cells[(int)ParamColumn.VarType].Value != null)
                p.VarType = (string)gridRow.Cells[(int)ParamColumn.VarType].Value;
            else
                p.VarType = "S16";
            p.GatewaySelected = Convert.ToBoolean(gridRow.Cells[(int)ParamColumn.GatewayItem].Value);
            if (gridRow.Cells[ColumnFunctionality.Index].Value != null)
                p.Dependence = (string)gridRow.Cells[ColumnFunctionality.Index].Value;
            else
                p.Dependence = string.Empty;

            string TemporaryVariableName = string.Empty;
            if (gridRow.Cells[ColumnVarName.Index].Value != null)
                TemporaryVariableName = (string)gridRow.Cells[ColumnVarName.Index].Value;

            // The menu item is found by the parameter's current variable name and renamed to the
            // text typed in the cell. If p.VariableName differs from that text after the update,
            // it is written back into the cell.
            mcxs_v2.UpdateVariableName(mcxs_v2.GetItemByName(p.VariableName), TemporaryVariableName, true);
            
            // The flag is saved, cleared while the cell is written, and then restored to its
            // earlier value. Any code that checks it during this write therefore sees false.
            bool OldChangeValue = m_ChangeValueGridParameters;
            m_ChangeValueGridParameters = false;
            if (TemporaryVariableName != p.VariableName)
                gridRow.Cells[ColumnVarName.Index].Value = p.VariableName;
            m_ChangeValueGridParameters = OldChangeValue;


            // Language 
            p.LanguageDescriptionList.Clear();
            // There is one entry per configured language, in LanguageList order, read from
            // consecutive columns starting at m_ParamFirstLanguageCol. An empty or null cell gives
            // a null description.
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                ld = new LanguageDescription();
                ld.LanguageID = GetLanguageCode(i);
                if (gridRow.Cells[m_ParamFirstLanguageCol + i].Value != null && (string)gridRow.Cells[m_ParamFirstLanguageCol + i].Value != "")
                    ld.Description = (string)gridRow.Cells[m_ParamFirstLanguageCol + i].Value;
                else
                    ld.Description = null;
                p.LanguageDescriptionList.Add(ld);
            }

            if (p.TextValues != "")
            {
                p.LanguageTextValueList = new List<LanguageDescription>();
                for (int i = 0; i < mcxData.LanguageList.Count; i++)
                {
                    ld = new LanguageDescription();
                    ld.LanguageID = GetLanguageCode(i);
                    // Translated enum texts sit in the block right after the description columns.
                    // With three languages starting at column F, descriptions are in F..F+2 and
                    // enum translations in F+3..F+5. Each translation is normalized against
                    // p.TextValues.
                    if (gridRow.Cells[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].Value != null && (string)gridRow.Cells[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].Value != "")
                        ld.Description = Conversion.NormalizeTranslatedEnumList(p.TextValues, (string)gridRow.Cells[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].Value, true, false);
                    else
                        ld.Description = null;
                    p.LanguageTextValueList.Add(ld);
                }
            }
            else
            {
                p.LanguageTextValueList = null;
            }
            // If a TUIMenuItemEnum matches the data type name or the list's items, TextValues
            // becomes that enum's name. The translations just read are then dropped and rebuilt by
            // FixLanguageList.
            TUIMenuItem tempItem = mcxs_v2.GetItemByName(p.NormalizedDataType);
            if (tempItem == null && !string.IsNullOrEmpty(p.TextValues)) 
                tempItem = mcxs_v2.GetEnumByItems(p.TextValues, null);
            if(tempItem is TUIMenuItemEnum) {
	            p.TextValues = tempItem.VariableName;
                p.LanguageTextValueList = null;
                ConvertFromOlderFormat.FixLanguageList(mcxData, p.TextValues, ref p.LanguageTextValueList);
            }

            // These cells are unboxed directly, so they must hold an int and a bool; a null or
            // differently typed value throws.
            p.AutoHistoryMode = (int)gridRow.Cells[ColumnHistory.Index].Value;
            p.CopyType = gridRow.Cells[ColumnBackup.Index].GetComboBoxSelectedIndex();
            p.EDFForceRO = (bool)gridRow.Cells[ColumnEDFRO.Index].Value;
        }

        // Send Parameter Properties back to the Arraylist ParamList
        Parameter ReloadParamRowData(DataGridViewRow gridRow)
        {
            // The Tag must hold a boxed int. Only positive IDs are looked up, and a zero, negative
            // or unknown ID returns null without reading the row.
            int index = (int)gridRow.Tag;

            if (index > 0)
            {
                Parameter par = mcxData.getParameterFromID(index);
                if (par != null)
                {
                    ReloadParamRowData(gridRow, ref par);
                    return par;
                }
            }

            return null;
        }

        private void ResetModbusAddressForAllParameters()
        {
            // Each parameter with Link == -1 that is not a status variable takes one register, or
            // two when its type is 4 bytes or wider. Its address is the running index + 1, so from
            // base 100 the sequence S16, 32-bit, S16 gets 101, 102 and 104.
            int startIndex = mcxData.BaseParamIndex;
            int SVstartIndex = mcxData.BaseStatusVarIndex;
            for (int i = 0; i < mcxData.ParamList.Count; i++)
            {
                Parameter par = mcxData.ParamList[i];
                if (par.Link != -1 || par.StatusVarSelected)
                    continue;
                int size = 1;
                if (TypeEnum.GetTypeByteSize(par.VarType) >= 4)
                    size = 2;
                int currastartindex = startIndex;
                startIndex += size;
                par.ModbusIndex = currastartindex + 1;
            }

            // For AK2PC and later, a status-variable base below 1 makes status variables continue
            // right after the last parameter register.
            if (((int)mcxs_v2.ApplicationType >= (int)ConversionTypeEnum.AK2PC) && (SVstartIndex < 1))
                SVstartIndex = startIndex;

            // Outside the design app, status variables are renumbered only when their base is
            // nonzero and the type is AK2PC or later, or auto-assign is on. Otherwise their
            // ModbusIndex is left as it was.
            if (!mcxData.MCXDesignApp)
            {
                if (SVstartIndex != 0)
                {
                    if (((int)mcxs_v2.ApplicationType >= (int)ConversionTypeEnum.AK2PC) || (mcxData.AutoAssignStatusVarAddr == true))
                    {
                        for (int i = 0; i < mcxData.ParamList.Count; i++)
                        {
                            Parameter par = mcxData.ParamList[i];
                            if (par.Link != -1 || !par.StatusVarSelected)
                                continue;
                            int size = 1;
                            if (TypeEnum.GetTypeByteSize(par.VarType) >= 4)
                                size = 2;
                            int currastartindex = SVstartIndex;
                            SVstartIndex += size;
                            par.ModbusIndex = currastartindex + 1;
                        }
                    }
                }
            }
            else
            {
                // In the design app, non-command status variables are numbered from 8101 and
                // command status variables from 9901. CMD_Reset_Alarms is skipped in the first run
                // and is renumbered in the second only if IsCmdVar is true.
                SVstartIndex = 8100;
                for (int i = 0; i < mcxData.ParamList.Count; i++)
                {
                    Parameter par = mcxData.ParamList[i];
                    if (par.Link != -1 || (!par.StatusVarSelected) || (par.IsCmdVar || par.VariableName == "CMD_Reset_Alarms"))
                        continue;
                    int size = 1;
                    if (TypeEnum.GetTypeByteSize(par.VarType) >= 4)
                        size = 2;
                    int currastartindex = SVstartIndex;
                    SVstartIndex += size;
                    par.ModbusIndex = currastartindex + 1;
                }
                SVstartIndex = 9900;
                for (int i = 0; i < mcxData.ParamList.Count; i++)
                {
                    Parameter par = mcxData.ParamList[i];
                    if (par.Link != -1 || (!par.StatusVarSelected) || (par.StatusVarSelected && !par.IsCmdVar))
                        continue;
                    int size = 1;
                    if (TypeEnum.GetTypeByteSize(par.VarType) >= 4)
                        size = 2;
                    int currastartindex = SVstartIndex;
                    SVstartIndex += size;
                    par.ModbusIndex = currastartindex + 1;
                }
            }
        }

        #region MenuListFunction

        /// <summary>
        /// Returns the highest MenuID + 1, or 1 for an empty list. Gaps left by removed menus are
        /// not reused.
        /// </summary>
        static int FindNextAvailableMenuIndex(MCXShapeData mcxData)
        {
            int indexMax = 0;
            for (int i = 0; i < mcxData.MenuList.Count; i++)
            {
                MenuElement me = mcxData.MenuList[i];
                if (me.MenuID > indexMax)
                    indexMax = me.MenuID;
            }
            return indexMax + 1;
        }

        /// <summary>
        /// Each menu's description list is padded with empty entries up to the number of languages.
        /// Then entries 0..n-1 get the language codes in LanguageList order, and entries beyond n
        /// are not touched.
        /// </summary>
        void UpgradeLanguageCodesMcxData_Menu()
        {
            for (int i = 0; i < mcxData.MenuList.Count; i++)
                for (int j = 0; j < mcxData.LanguageList.Count; j++)
                {
                    if (j >= mcxData.MenuList[i].LanguageDescriptionList.Count)
                    {
                        LanguageDescription ld = new LanguageDescription();
                        ld.LanguageID = string.Empty; ld.Description = string.Empty;
                        mcxData.MenuList[i].LanguageDescriptionList.Add(ld);
                    }
                    mcxData.MenuList[i].LanguageDescriptionList[j].LanguageID = GetLanguageCode(j);
                }
        }

        #endregion

        #region FunctionalitiesGridFunction
        void GetMcxData_Functionalities()
        {
            string s = string.Empty;
            if (mcxData.DefineList.Count > 0)
            {
                for (int i = 0; i < mcxData.DefineList.Count; i++)
                {
                    // Grid row i is matched to DefineList[i] by position, so the grid must list
                    // the defines in the same order and have at least as many rows. Column 1 sets
                    // Enabled, and column 2 sets Value, with null stored as empty.
                    mcxData.DefineList[i].Enabled = Convert.ToBoolean(dataGridViewFunctionalities[1, i].Value);
                    s = (string)dataGridViewFunctionalities[2, i].Value;
                    if (s == null)
                        s = string.Empty;
                    mcxData.DefineList[i].Value = s;
                }
            }
        }

        #endregion
    }
}
