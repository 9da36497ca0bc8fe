/*
 * Builds and maintains the form's parameter grid. DrawParameterGrid rebuilds the language columns
 * and the rows, then walks the menu tree through AddMenuToParamGrid; that method adds a read-only
 * group header row each time the parent menu changes, followed by one row per parameter filled by
 * DrawSingleParameter. Each row's Tag holds an item ID, negative for header rows and positive for
 * parameter rows, and ColorParameterGrid and the cell-change handler use it to find a row's
 * parameter. The m_ChangeValueGridParameters flag is cleared while code fills the grid, so
 * dataGridViewParam_CellValueChanged ignores those writes until the flag is restored. The
 * remaining helpers mirror description text between columns and resolve which device, main or
 * expansion, owns an I/O pin and whether it supports an analog type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using LandeTec;
using System.Globalization;

using static MCXShape.TColorTheme;

namespace MCXShape
{
    public partial class frmOne : Form
    {
        /// <summary>
        /// Colors every parameter row: rows whose variable name is in the selected menu's
        /// SubItemsOrder get the group color and all others the normal color. When mode is nonzero,
        /// the row of m_SelectedParamID is then colored over that. Finally the current cell moves
        /// to the chosen row, keeping the current column.
        /// </summary>
        private void ColorParameterGrid(byte mode)
        {
            // Zero here means no group row has been seen yet; it is replaced by the index of the
            // first row that belongs to the selected menu.
            int firstVisibleRow = 0;
            int selectedRow = -1;
            // This is the menu currently selected in the tree. If no menu has
            // m_SelectedMenuItemID, curMenu is null and no row gets the group color.
            MenuElement curMenu = mcxData.MenuList.Find(delegate(MenuElement mE) { return mE.MenuID == m_SelectedMenuItemID; });
            for (int i = 0; i < dataGridViewParam.Rows.Count; i++)
            {
                // The Tag was set by AddMenuToParamGrid. Header rows carry a negative ID and are
                // skipped, so they keep the header style given by DrawParameterGroupRow.
                int paramID = (int)dataGridViewParam.Rows[i].Tag;
                if (paramID > 0)
                {
                    
                    // A Tag whose parameter cannot be found falls to the else branch and gets the
                    // normal color.
                    Parameter p = mcxData.getParameterFromID(paramID);
                    if (p != null && curMenu != null && curMenu.SubItemsOrder != null && curMenu.SubItemsOrder.Contains(p.VariableName))
                    {
                        dataGridViewParam.Rows[i].DefaultCellStyle.BackColor = ColorTheme.SelectedParamGroupRowColor;
                        if (firstVisibleRow == 0)
                            firstVisibleRow = i;
                    }
                    else
                        dataGridViewParam.Rows[i].DefaultCellStyle.BackColor = ColorTheme.NormalParamStyle.BackColor;

                    // This runs after the group or normal color is set, so the selected
                    // parameter's color wins even inside the highlighted group.
                    if (mode != 0 && paramID == m_SelectedParamID)
                    {
                        dataGridViewParam.Rows[i].DefaultCellStyle.BackColor = ColorTheme.SelectedParamRowColor;
                        selectedRow = i;
                    }
                }
            }
            // In mode 0 the cursor goes to the row just above the first group row, which is the
            // header row when the group starts there. For example, a first group parameter at row
            // 5 gives row 4. With no group row found, the result is -1 and the cursor stays put.
            if (mode == 0)
            {
                selectedRow = firstVisibleRow - 1;
            }

            // WinForms throws when CurrentCell is set to a hidden cell, so visibility is checked
            // first.
            if (dataGridViewParam.CurrentCell != null && selectedRow >= 0 &&
                dataGridViewParam[dataGridViewParam.CurrentCell.ColumnIndex, selectedRow].Visible)
            {
                dataGridViewParam.CurrentCell = dataGridViewParam[dataGridViewParam.CurrentCell.ColumnIndex, selectedRow];
            }

           
        }


        /// <summary>
        /// Turns the row at 1-based position numRow into a read-only group header. It applies the
        /// shared menu-row style, clears every value, shows the description in upper case, removes
        /// the combo cells' dropdown display and gives the check cells standard flat style.
        /// </summary>
        private void DrawParameterGroupRow(int numRow, string desc)
        {
            // numRow counts rows from 1, so the grid index is numRow - 1.
            DataGridViewRow curRow = dataGridViewParam.Rows[numRow - 1];
            curRow.DefaultCellStyle = ColorTheme.ParamGridMenuRowStyle;
            curRow.ReadOnly = true;
            for (int i = 0; i < curRow.Cells.Count; i++)
                curRow.Cells[i].Value = null;

            // A null description leaves the cell empty instead of calling ToUpper on null.
            curRow.Cells[ColumnDescr.Index].Value = desc == null ? null : desc.ToUpper();

            DataGridViewComboBoxCell c = (DataGridViewComboBoxCell)curRow.Cells[ColumnParDecimals.Index];
            c.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            c = (DataGridViewComboBoxCell)curRow.Cells[17];
            c.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            c = (DataGridViewComboBoxCell)curRow.Cells[7];
            c.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            DataGridViewCheckBoxCell k = (DataGridViewCheckBoxCell)curRow.Cells[9];
            k.FlatStyle = FlatStyle.Standard;

            k = (DataGridViewCheckBoxCell)curRow.Cells[WritebleInON.Index];
            k.FlatStyle = FlatStyle.Standard;
            c = (DataGridViewComboBoxCell)curRow.Cells[13];
            c.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            k = (DataGridViewCheckBoxCell)curRow.Cells[ColumnStatusVar.Index];
            k.FlatStyle = FlatStyle.Standard;
            k = (DataGridViewCheckBoxCell)curRow.Cells[18];
            k.FlatStyle = FlatStyle.Standard;
        }


        /// <summary>
        /// Returns the description of the menu with ParentID, prefixed by its own parent's
        /// description as "Parent &gt; Menu". It returns an empty string when no menu has that ID,
        /// and it joins at most two levels.
        /// </summary>
        private string GetParamParentDescription(int ParentID)
        {
            string sDesc = string.Empty;

            // first parental level
            int xMnuParent = mcxData.MenuList.FindIndex(delegate(MenuElement menuItem)
            {
                return menuItem.MenuID == ParentID;
            });
            if (xMnuParent >= 0)
            {
                sDesc = mcxData.MenuList[xMnuParent].Description;
                
                // second parental level
                int oldMenuParentID = mcxData.MenuList[xMnuParent].ParentID;
                int mnuParent = mcxData.MenuList.FindIndex(delegate(MenuElement menuItem)
                {
                    return menuItem.MenuID == oldMenuParentID;
                });
                // Only a parent at an index above 0 adds the prefix; otherwise just the menu's own
                // description is returned.
                if (mnuParent > 0)
                    sDesc = mcxData.MenuList[mnuParent].Description + " > " + sDesc;
            }

            return sDesc;
        }


        #region Parameter draw

        private void DrawParameterGrid()
        {
            // Stops the change handler from reacting while rows are rebuilt; the flag is set back
            // to true at the end.
            m_ChangeValueGridParameters = false;
            
            dataGridViewParam.BackgroundColor = ColorTheme.GridBackColor;
            dataGridViewParam.DefaultCellStyle = ColorTheme.NormalParamStyle;

            //---------------
            //fill language columns
            dataGridViewParam.Columns[18].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            // Removes the language columns added by an earlier call. The i-- makes up for the
            // shift after RemoveAt, so the next column is not skipped.
            for (int i = 0; i < dataGridViewParam.Columns.Count; i++)
            {
                if (dataGridViewParam.Columns[i].Name.StartsWith("ParamGridColumn"))
                {
                    dataGridViewParam.Columns.RemoveAt(i);
                    i--;
                }
            }

            // After the removal, language columns start right after the fixed columns.
            m_ParamFirstLanguageCol = dataGridViewParam.Columns.Count;
            int colCount = dataGridViewParam.Columns.Count;
            // Because m_ParamFirstLanguageCol equals colCount at this point, the loop adds exactly
            // twice the language count. With 3 languages and 20 fixed columns, that is columns 20
            // to 25, named ParamGridColumn21 to ParamGridColumn26.
            if (colCount < (m_ParamFirstLanguageCol + 2 * mcxData.LanguageList.Count))
            {
                for (int i = 0; i < 2 * mcxData.LanguageList.Count - (colCount - m_ParamFirstLanguageCol); i++)
                {
                    DataGridViewColumn column = new DataGridViewTextBoxColumn();
                    column.Name = "ParamGridColumn" + (colCount + 1 + i).ToString();
                    column.HeaderText = "Column" + (colCount + 1 + i).ToString();
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.Resizable = DataGridViewTriState.True;
                    column.Width = 230;
                    dataGridViewParam.Columns.Add(column);
                }
            }

            // The first block holds one description column per language, shown per ShowMLColumn.
            // The second holds one enum-text column per language, always hidden but still filled
            // by DrawSingleParameter.
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                dataGridViewParam.Columns[m_ParamFirstLanguageCol + i].HeaderText = mcxData.LanguageList[i].Name;
                dataGridViewParam.Columns[m_ParamFirstLanguageCol + i].Visible = Program.GlobalConfig.ShowMLColumn;
                dataGridViewParam.Columns[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].HeaderText =
                    ColumnEnumList.HeaderText + " - " + mcxData.LanguageList[i].Name;
                dataGridViewParam.Columns[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].Visible = false;
            }

            //---------------
            //fill parameter grid
            int oldParent = 0;
            // The oldParent declared above is passed to AddMenuToParamGrid as its numRow counter.
            // It starts at 0 because the rows are cleared here, and the grid grows one row per
            // header or parameter.
            dataGridViewParam.Rows.Clear();
            // For MCX16 and later, the level header reads "Level (R-W)" and the separate RW mode
            // column is hidden. DrawSingleParameter then also skips filling column 8.
            if (mcxData.ApplicationTypeE >= ApplicationTypeEnum.MCX16)
            {
                dataGridViewParam.Columns[ColumnLevel.Index].HeaderText = "Level (R-W)";
                dataGridViewParam.Columns[ColumnRWMode.Index].Visible = false;
            }
            else
            {
                dataGridViewParam.Columns[ColumnLevel.Index].HeaderText = "Level";
                dataGridViewParam.Columns[ColumnRWMode.Index].Visible = true;
            }

            dataGridViewParam.Columns[ColumnLevel.Index].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewParam.Columns[ColumnRWMode.Index].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;

            // The Modbus address can be edited only by a Developer, and only when the data allows
            // it. The variable name and functionality can be edited by a Developer only.
            ColumnModbusAddr.ReadOnly = (m_PermissionLevel != PermissionLevelEnum.Developer || !mcxData.ParameterModbusAddressEditable);
            ColumnVarName.ReadOnly = ColumnFunctionality.ReadOnly = !(m_PermissionLevel == PermissionLevelEnum.Developer);
            // DrawSingleParameter picks items in columns 7 and 8 by index with (int)p.Level and
            // (int)p.RW, so the item order set up here must follow those enum values.
            DataGridViewComboBoxColumn column1 = (DataGridViewComboBoxColumn)dataGridViewParam.Columns[7];
            LevelEnum.SetComboBoxColumn(column1, mcxData.ApplicationType);

            column1 = (DataGridViewComboBoxColumn)dataGridViewParam.Columns[8];
            LevelEnum.SetComboBoxRWModeColumn(column1, mcxData.ApplicationType);

            column1 = (DataGridViewComboBoxColumn)dataGridViewParam.Columns[17];
            TypeEnum.SetComboBoxColumn(column1);

            // The EDF application mode column becomes read-only whenever an application mode
            // variable is defined.
            ColumnEDFAppMode.ReadOnly = !string.IsNullOrEmpty(mcxs_v2.ApplicationModeVariable);

            if (mcxData.ApplicationTypeE >= ApplicationTypeEnum.MCX16 && m_PermissionLevel == PermissionLevelEnum.Developer)
            {
                colNormalizedDataType.DisplayIndex = 18;
                colNormalizedDataType.Visible = true;
            }
            else
                colNormalizedDataType.Visible = false;


            // With SingleGroupParamList, starting the last-parent ID at the selected menu lets
            // only parameters directly under that menu pass AddMenuToParamGrid's filter. Because
            // their parent already equals it, no header row is drawn for them.
            int SingleGroupOldParent = 0;
            if (SingleGroupParamList)
                SingleGroupOldParent = m_SelectedMenuItemID;

            if (mcxs_v2.RootMenu.SubItems != null)
            {
                // add the descendant parameters
                bool virtualRoot = false;
                TUIMenuItem menuItemParent = mcxs_v2.RootMenu;
                // An empty root makes its Parent the starting menu. In that case the MNU_EDF,
                // MNU_ED4 and MNU_ED3 menus are not excluded.
                if (mcxs_v2.RootMenu.SubItems.Count == 0)
                {
                    virtualRoot = true;
                    menuItemParent = mcxs_v2.RootMenu.Parent;
                }
                foreach (TUIMenuItem menu in menuItemParent.SubItems)
                {
                    // The internal devices menu is always left out of the grid.
                    if (menu.VariableName != "MNU_internal_Devices")
                    {
                        if (virtualRoot || (menu.VariableName != "MNU_EDF" && menu.VariableName != "MNU_ED4" &&
                            menu.VariableName != "MNU_ED3"))
                            AddMenuToParamGrid(menu, ref SingleGroupOldParent, ref oldParent);
                    }
                }
            }

            // After the rebuild, the previously selected menu and parameter are selected again in
            // the tree, if a menu was selected.
            if (m_SelectedMenuItemID > 0)
            {
                SelectMenuOnMenuTree(m_SelectedMenuItemID, m_SelectedParamID, true);
            }

            m_ChangeValueGridParameters = true;
        }

        /// <summary>
        /// Recurses depth-first, so parameters appear in tree order. numRow is the shared row
        /// count. oldParent is the ID of the parent whose header was drawn last, so consecutive
        /// parameters of one parent share a single header.
        /// </summary>
        private void AddMenuToParamGrid(TUIMenuItem m, ref int oldParent, ref int numRow)
        {
            if (m.IsMenu && m.SubItems != null)
                foreach (TUIMenuItem item in m.SubItems)
                    AddMenuToParamGrid(item, ref oldParent, ref numRow);
            else if (m.IsParam)
            {
                //param
                if (Program.HideStatusVar && m.Param.StatusVarSelected)
                    return;

                // In single-group mode, any parameter whose parent differs from the selected menu
                // is dropped.
                if (SingleGroupParamList && m.Parent.ItemID != oldParent)
                    return;

                // When the parent changes, a header row is inserted first. Its Tag is the negated
                // ID, which ColorParameterGrid uses to tell headers from parameters.
                if (m.Parent != null && m.Parent.ItemID != oldParent) 
                {
                    //Menu
                    numRow++;
                    // Setting RowCount one higher appends exactly one empty row, which is then
                    // filled at index numRow - 1.
                    dataGridViewParam.RowCount = numRow;
                    dataGridViewParam.Rows[numRow - 1].Tag = -m.ItemID;
                    dataGridViewParam.Rows[numRow - 1].Height = 18;

                    DrawParameterGroupRow(numRow, GetParamParentDescription(m.Parent.ItemID));
                    oldParent = m.Parent.ItemID;
                }

                numRow++;
                dataGridViewParam.RowCount = numRow;
                DataGridViewRow curRow = dataGridViewParam.Rows[numRow - 1];
                curRow.Tag = m.ItemID;
                DrawSingleParameter(curRow, m.Param, false);
            }
        }

        /// <summary>
        /// Writes every column of one row from a parameter and also normalizes some of its fields:
        /// "void" or null TextValues and Visibility become empty, and a null Dependence becomes
        /// empty. The change flag is set to forceGridValueChangeEvent while the cells are written,
        /// which decides whether the writes reach the change handler, and is restored at the end.
        /// </summary>
        private void DrawSingleParameter(DataGridViewRow row, Parameter p, bool forceGridValueChangeEvent)
        {
            bool tVal = m_ChangeValueGridParameters;

            if (forceGridValueChangeEvent)
            {
                m_ChangeValueGridParameters = true;
            }
            else
            {
                m_ChangeValueGridParameters = false;
            }

            //enable the Link getting
            Parameter pLink = mcxData.getLinkedParameter(p);
            // A linked parameter is shown in place of p, and further down the whole row is made
            // read-only and grey.
            if (pLink != null)
            {
                p = pLink;
            }

            row.Cells[ColumnLabel.Index].Value = p.Label;
            row.Cells[ColumnDescr.Index].Value = p.Description;
            if (p.TextValues != null)
            {
                if (p.TextValues.Trim() == "void")
                    p.TextValues = "";
            }
            else
                p.TextValues = "";
   

            // A parameter with a text list has no numeric range, so the min and max cells are
            // blanked and locked.
            bool b = !String.IsNullOrEmpty(p.TextValues);
            row.Cells[ColumnParMin.Index].ReadOnly = ColumnParMin.ReadOnly | b;
            row.Cells[ColumnParMax.Index].ReadOnly = ColumnParMax.ReadOnly | b;
            if (b)
            {
                row.Cells[ColumnParMin.Index].Value = null;
                row.Cells[ColumnParMax.Index].Value = null;
            }
            else
            {
                row.Cells[ColumnParMin.Index].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, p.Min, p.Decimals);
                row.Cells[ColumnParMax.Index].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, p.Max, p.Decimals);
                
            }

            string sListText = p.TextValues;
            // TextValues may name an enum menu item; when it does, that item's description is used
            // as the list to split.
            TUIMenuItem m = mcxs_v2.GetItemByName(p.TextValues);
            if (m is TUIMenuItemEnum)
                sListText = mcxs_v2.GetEnumDescr(m, null, true);

            
            List<ParamTextValue> splitList = Conversion.SplitEnumList(sListText);
            if (splitList != null && splitList.Count > 0)
            {
                // The default is parsed as a float and truncated to match a list entry. For
                // example, default "2" with entry "2 = Off" shows "2 = Off", and with no matching
                // entry it shows just "2".
                int defaultValue = (int)Convert.ToSingle(p.DefaultValue);
                ParamTextValue ptv = splitList.Find(delegate(ParamTextValue x) { return x.StartIndex == defaultValue; });
                if(ptv != null)
                    row.Cells[ColumnValue.Index].Value = ptv.StartIndex.ToString() + " = " + ptv.TextValue;
                else
                    row.Cells[ColumnValue.Index].Value = defaultValue.ToString();
            }
            else if (p.VarType == "STR")
            {
                row.Cells[ColumnValue.Index].Value = p.DefaultValue;
            }
            else
            {
                row.Cells[ColumnValue.Index].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, p.DefaultValue, p.Decimals);
                
            }

            row.Cells[ColumnUnit.Index].Value = p.Unit;


            DataGridViewComboBoxCell c = (DataGridViewComboBoxCell)row.Cells[ColumnParDecimals.Index];
            // The combo items are indexed by Decimals and Level, so a value beyond the item count
            // makes Items throw.
            c.Value = c.Items[p.Decimals];
            c = (DataGridViewComboBoxCell)row.Cells[7];
            c.Value = c.Items[(int)p.Level];
            if (mcxData.ApplicationTypeE < ApplicationTypeEnum.MCX16)
            {
                c = (DataGridViewComboBoxCell)row.Cells[8];
                c.Value = c.Items[(int)p.RW];
            }

            DataGridViewCheckBoxCell k = (DataGridViewCheckBoxCell)row.Cells[9];
            k.Value = p.Enabled;
            Color bc = k.Style.BackColor;
            // A locked enable flag makes the checkbox read-only. When ShowLockedParameters is set,
            // its background is tinted Bisque, and an unlocked cell gets back the color read
            // before the change.
            if (p.EnablingLocked)
            {
                k.ReadOnly = true;
                k.ToolTipText = "This can't be changed.";
                if(Program.GlobalConfig.ShowLockedParameters)
                    k.Style.BackColor = Color.Bisque;
            }
            else
            {
                k.ReadOnly = false;
                k.ToolTipText = "";
                if (Program.GlobalConfig.ShowLockedParameters)
                    k.Style.BackColor = bc;
            }


            // For MCX16 and later, the checkbox shows the inverse of WritebleInOn; the status
            // variable column below works the same way.
            if (mcxs_v2.ApplicationType >= ApplicationTypeEnum.MCX16)
                row.Cells[WritebleInON.Index].Value = !p.WritebleInOn;
            else
                row.Cells[WritebleInON.Index].Value = p.WritebleInOn;

            // Writable-in-on can be edited only when the level's RW part is 0, meaning read-write.
            if (LevelEnum.GetItemRW(p.Level) == 0)
            {
                row.Cells[WritebleInON.Index].ReadOnly = false;
                row.Cells[WritebleInON.Index].ToolTipText = "";
            }
            else
            {
                row.Cells[WritebleInON.Index].ReadOnly = true;
                row.Cells[WritebleInON.Index].ToolTipText = "This is a read-only variable.";
            }         


            if (!string.IsNullOrEmpty(p.Visibility))
            {
                if (p.Visibility.Trim() == "void")
                    p.Visibility = "";
            }
            else
            {
                p.Visibility = "";
            }

            string s = string.Empty;
            if (!string.IsNullOrEmpty(p.Visibility))
            {
                // Column 11 gets the translated visibility rule only when a rule exists; otherwise
                // it keeps whatever value it already had.
                row.Cells[11].Value = ConversionBasic.TranslateRule(mcxs_v2, p.Visibility, (byte)1);
            }
            row.Cells[ColumnEnumList.Index].Value = p.TextValues;


            c = (DataGridViewComboBoxCell)row.Cells[13];
            c.Value = c.Items[(int)p.Broadcast];
            row.Cells[14].Value = p.Notes;

            // A Modbus index of zero or below is shown as "...".
            if (p.ModbusIndex > 0)
                row.Cells[ColumnModbusAddr.Index].Value = p.ModbusIndex.ToString();
            else
                row.Cells[ColumnModbusAddr.Index].Value = "...";


            if (mcxs_v2.ApplicationType >= ApplicationTypeEnum.MCX16)
                row.Cells[ColumnStatusVar.Index].Value = !p.StatusVarSelected;
            else
                row.Cells[ColumnStatusVar.Index].Value = p.StatusVarSelected;

            row.Cells[17].Value = p.VarType;
            // For older application types, the type column is locked and greyed when the parameter
            // is not a status variable. The change handler reverses this when the status column is
            // edited.
            if (!p.StatusVarSelected && mcxs_v2.ApplicationType < ApplicationTypeEnum.MCX16)
            {
                row.Cells[17].ReadOnly = true;
                row.Cells[17].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
            }

            row.Cells[colNormalizedDataType.Index].Value = p.NormalizedDataType;
            row.Cells[18].Value = p.GatewaySelected;

            if (p.Dependence == null)
                p.Dependence = string.Empty;
            row.Cells[ColumnFunctionality.Index].Value = p.Dependence;
            row.Cells[ColumnVarName.Index].Value = p.VariableName;

            // When a language has no entry of its own, the description column falls back to
            // p.Description and the enum-text column falls back to p.TextValues.
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                if (p.LanguageDescriptionList.Count > i)
                    row.Cells[m_ParamFirstLanguageCol + i].Value = p.LanguageDescriptionList[i].Description;
                else
                    row.Cells[m_ParamFirstLanguageCol + i].Value = p.Description;
            }
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                if (p.LanguageTextValueList != null && p.LanguageTextValueList.Count > i)
                    row.Cells[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].Value = p.LanguageTextValueList[i].Description;
                else
                    row.Cells[m_ParamFirstLanguageCol + mcxData.LanguageList.Count + i].Value = p.TextValues;
            }

            if (pLink != null)
            {
                for (int i = 0; i < dataGridViewParam.ColumnCount; i++)
                {
                    row.Cells[i].ReadOnly = true;
                    row.Cells[i].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                }
            }


            // In the design application the status column is always locked. A status variable also
            // has most of its editable columns locked.
            if (mcxData.MCXDesignApp)
            {
                row.Cells[ColumnStatusVar.Index].ReadOnly = true;
                row.Cells[ColumnStatusVar.Index].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                if (p.StatusVarSelected)
                {
                    row.Cells[4].ReadOnly = true;
                    row.Cells[4].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[7].ReadOnly = true;
                    row.Cells[7].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[8].ReadOnly = true;
                    row.Cells[8].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[9].ReadOnly = true;
                    row.Cells[9].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[WritebleInON.Index].ReadOnly = true;
                    row.Cells[WritebleInON.Index].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;                    
                    row.Cells[11].ReadOnly = true;
                    row.Cells[11].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    
                    row.Cells[13].ReadOnly = true;
                    row.Cells[13].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[17].ReadOnly = true;
                    row.Cells[17].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[19].ReadOnly = true;
                    row.Cells[19].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                    row.Cells[20].ReadOnly = true;
                    row.Cells[20].Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                }
            }
            // History modes above 1 are shown as 1.
            row.Cells[ColumnHistory.Index].Value = (p.AutoHistoryMode > 1 ? 1 : p.AutoHistoryMode);
            // A backup type can be chosen only for read-write parameters that are not linked (Link
            // -1). Any other parameter shows index 0 and is locked.
            if (LevelEnum.GetItemRW(p.Level) == 0 && p.Link == -1)
            {
                row.Cells[ColumnBackup.Index].SetComboBoxSelectedIndex((int)p.CopyType);
                row.Cells[ColumnBackup.Index].ReadOnly = false;
                row.Cells[ColumnBackup.Index].ToolTipText = "";
            }
            else
            {
                row.Cells[ColumnBackup.Index].SetComboBoxSelectedIndex(0);
                row.Cells[ColumnBackup.Index].ReadOnly = true;
                row.Cells[ColumnBackup.Index].ToolTipText = "This is a read-only variable.";
            }

            row.Cells[ColumnEDFRO.Index].Value = p.EDFForceRO;
            row.Cells[ColumnEDFAppMode.Index].Value = p.EDFAppMode;


            // Restores the flag to its state at entry, so nested calls from the change handler do
            // not turn it back on early.
            m_ChangeValueGridParameters = tVal;
        }



        /// <summary>
        /// Opens the column chooser on the grid and saves the resulting hidden columns in the
        /// global configuration.
        /// </summary>
        private void mnuShowHideColumn_Click(object sender, EventArgs e)
        {
            ShowHideColumnParamGridForm.OpenForm(dataGridViewParam);
            Program.GlobalConfig.ParamsHiddenColumns = ShowHideColumnParamGridForm.HiddenColumns;
        }
        #endregion



        #region Strings Draw
        /// <summary>
        /// Collects every string item as a TUIMenuItem and hands the list to the strings grid;
        /// editing is allowed only for a Developer.
        /// </summary>
        private void DrawAppStringsGrid()
        {
            grdStrings.BackgroundColor = ColorTheme.GridBackColor;

            List<TUIMenuItem> menuItemsList = new List<TUIMenuItem>();
            List<TUIMenuItemString> strList = mcxs_v2.GetAllStrings();
            foreach (TUIMenuItemString msm in strList)
                menuItemsList.Add(msm);


            grdStrings.SetupStringGrid(mcxs_v2, menuItemsList, m_PermissionLevel == PermissionLevelEnum.Developer);
        }
        #endregion


        #region Parameter management functions

        private void dataGridViewParam_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores values written by code while the flag is cleared, such as during
            // DrawParameterGrid or DrawSingleParameter.
            if (!m_ChangeValueGridParameters)
                return;

            // Header-row events arrive with RowIndex -1 and are ignored.
            if (e.RowIndex < 0)
                return;

            DataGridViewRow row = dataGridViewParam.Rows[e.RowIndex];

            Parameter p = ReloadParamRowData(row);

            if (p != null)
            {
                // The tree is repainted with the flag cleared, then the flag is restored.
                bool tVal = m_ChangeValueGridParameters;
                m_ChangeValueGridParameters = false;
                tvMenuTree.Refresh();
                m_ChangeValueGridParameters = tVal;


                // Only numeric parameters are clamped; text-list and STR defaults are left
                // unchanged.
                if (string.IsNullOrEmpty(p.TextValues) && (p.VarType != "STR"))
                {
                    double MinAbs, MaxAbs;
                    ConversionBasic.GetParamAbsoluteMinMax(mcxData, p, out MinAbs, out MaxAbs);
                    double dValue = 0;
                    NumberStyles StyleVar = NumberStyles.Number;
                    CultureInfo CultureVar = CultureInfo.CreateSpecificCulture("en-GB");
                    // The value is parsed with en-GB rules. If it cannot be parsed, dValue is 0
                    // and is then clamped. For example, "150" with an absolute maximum of 100 is
                    // stored as "100".
                    Double.TryParse(p.DefaultValue, StyleVar, CultureVar, out dValue);

                    if (dValue < MinAbs) dValue = MinAbs;
                    if (dValue > MaxAbs) dValue = MaxAbs;
                    p.DefaultValue = dValue.ToString(CultureVar);
                }
                

                // Every row carrying the same item ID is redrawn, so the clamped value and the
                // lock states appear wherever that ID is shown.
                int nRow = (int)row.Tag;
                foreach (DataGridViewRow curRow in dataGridViewParam.Rows)
                {
                    if ((int)curRow.Tag == nRow)
                    {
                        DrawSingleParameter(curRow, p, false);
                    }
                }
            }

            // Edits to the value, visibility or functionality columns also refresh the wider
            // appearance.
            if ((e.ColumnIndex == ColumnValue.Index) || (e.ColumnIndex == 11) || (e.ColumnIndex == ColumnFunctionality.Index))
            {
                RefreshAppearanceAfterValueEdit();
            }


            DataGridViewCell cell = dataGridViewParam[e.ColumnIndex, e.RowIndex];
            // For MCX16 and later, the RW part of the newly chosen level decides whether
            // writable-in-on can be edited; the tooltip goes on the level cell itself.
            if (e.ColumnIndex == 7)
            {
                if (mcxData.ApplicationTypeE >= ApplicationTypeEnum.MCX16)
                {
                    byte level = LevelEnum.GetItemRW((string)cell.Value);
                    DataGridViewCell c = dataGridViewParam[WritebleInON.Index, e.RowIndex];
                    if (level == 0)
                    {
                        c.ReadOnly = false;
                        cell.ToolTipText = "";
                    }
                    else
                    {
                        c.ReadOnly = true;
                        cell.ToolTipText = "This is a read-only variable.";
                    }
                }
            }
            else if (e.ColumnIndex == 8)
            {
                // For older types, only "R/W" (in any case, with spaces trimmed) keeps
                // writable-in-on editable. Any other choice clears that checkbox and locks it.
                if (mcxData.ApplicationTypeE < ApplicationTypeEnum.MCX16)
                {
                    byte rw;
                    string s = (string)cell.Value;
                    if (s.ToUpper().Trim() == "R/W")
                        rw = (byte)0;
                    else
                        rw = (byte)1;
                    DataGridViewCell c = dataGridViewParam[WritebleInON.Index, e.RowIndex];
                    if (rw == 0)
                    {
                        c.ReadOnly = false;
                        cell.ToolTipText = "";
                    }
                    else
                    {
                        c.Value = false;
                        c.ReadOnly = true;
                        cell.ToolTipText = "This is a read-only variable.";
                    }
                }
            }
            else if (e.ColumnIndex == ColumnStatusVar.Index && mcxs_v2.ApplicationType < ApplicationTypeEnum.MCX16)
            {
                DataGridViewCell c = dataGridViewParam[17, e.RowIndex];
                if ((bool)cell.Value)
                {
                    c.ReadOnly = false;
                    c.Style.ForeColor = ColorTheme.NormalParamStyle.ForeColor;
                }
                else
                {
                    c.ReadOnly = true;
                    c.Style.ForeColor = ColorTheme.DisabledParamStyle.ForeColor;
                }
            }
            else if (e.ColumnIndex == ColumnDescr.Index)
            {
                string s = (string)cell.Value;
                cell = dataGridViewParam[(int)m_CurrentDescriptionLanguage + m_ParamFirstLanguageCol, e.RowIndex];
                cell.Value = s;
            }
            else if (e.ColumnIndex == ((int)m_CurrentDescriptionLanguage + m_ParamFirstLanguageCol))
            {
                string s = (string)cell.Value;
                cell = dataGridViewParam[ColumnDescr.Index, e.RowIndex];
                cell.Value = s;
            }
            else if (e.ColumnIndex == ColumnEnumList.Index)
            {
                string s = (string)cell.Value;
                cell = dataGridViewParam[(int)m_CurrentDescriptionLanguage + m_ParamFirstLanguageCol + mcxData.LanguageList.Count, e.RowIndex];
                cell.Value = s;
            }
            else if (e.ColumnIndex == ((int)m_CurrentDescriptionLanguage + m_ParamFirstLanguageCol + mcxData.LanguageList.Count))
            {
                string s = (string)cell.Value;
                cell = dataGridViewParam[ColumnEnumList.Index, e.RowIndex];
                cell.Value = s;
            }
        }
        #endregion

        #region Alarms functions
        /// <summary>
        /// Mirrors the alarm description in column 1 with the current language's column, in both
        /// directions; edits to other columns are ignored.
        /// </summary>
        private void dataGridViewAlarms_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!m_ChangeValueGridAlarms)
                return;

            if (e.ColumnIndex != 1 && e.ColumnIndex != ((int)m_CurrentDescriptionLanguage + m_AlarmFirstLanguageCol))
                return;

            DataGridViewRow row = dataGridViewAlarms.Rows[e.RowIndex];

            string s = (string)row.Cells[e.ColumnIndex].Value;
            if (e.ColumnIndex == 1)
            {
                row.Cells[(int)m_CurrentDescriptionLanguage + m_AlarmFirstLanguageCol].Value = s;
            }
            else if (e.ColumnIndex == ((int)m_CurrentDescriptionLanguage + m_AlarmFirstLanguageCol))
            {
                row.Cells[1].Value = s;
            }
        }
        #endregion


        #region Ancillary function
        /// <summary>
        /// Searches the main device list by code first, then the expansion list. It returns null if
        /// neither list has the code.
        /// </summary>
        private DeviceSettings GetDeviceSettingsFromName(string sDevice)
        {
            DeviceSettings dsRes = null;
            dsRes = m_DeviceSettingList.Find(delegate(DeviceSettings item) { return item.Code == sDevice; });
                
            bool itemFound = (dsRes != null);
            if(!itemFound)
                dsRes = m_ExpansionSettingList.Find(delegate(DeviceSettings item) { return item.Code == sDevice; });

            return dsRes;
        }


        /// <summary>
        /// Maps a pin to its device. Pins up to the main device's count for the category belong to
        /// the main device, and higher pins move to the expansion with IOPin renumbered from 1. For
        /// example, with 8 main analog inputs, pin 10 becomes expansion pin 2. The expansion
        /// returned may be null.
        /// </summary>
        private DeviceSettings GetDeviceSettingsFromPin(IOCategoryEnum IOCategory, ref int IOPin)
        {
            DeviceSettings main = GetDeviceSettingsFromName((string)comboBoxMcxModel.Text);
            DeviceSettings expansion = GetDeviceSettingsFromName((string)comboBoxMcxExpansion.Text);
            if (main == null)
                return null;

            int MainCounter = 0;
            // Any category other than these four leaves MainCounter at 0, so only pin 0 stays on
            // the main device.
            switch (IOCategory)
            {
                case IOCategoryEnum.AI:
                    MainCounter = main.AINumber;
                    break;
                case IOCategoryEnum.AO:
                    MainCounter = main.AONumber;
                    break;
                case IOCategoryEnum.DI:
                    MainCounter = main.DINumber;
                    break;
                case IOCategoryEnum.DO:
                    MainCounter = main.DONumber;
                    break;
            }
            if (IOPin < MainCounter + 1)
                return main;

            IOPin = IOPin - (MainCounter + 1) + 1;
            return expansion;
        }

        /// <summary>
        /// Returns 1 if the device that owns the pin supports the type and 0 otherwise, including
        /// when no main device is found. PinIndex is passed by reference, so the check uses the
        /// renumbered pin.
        /// </summary>
        private int AnalogInputTypeVerify(int PinIndex, string typeCode)
        {
            DeviceSettings device = GetDeviceSettingsFromPin(IOCategoryEnum.AI, ref PinIndex);
            if (device == null)
                return 0;

            IOType type = frmSelectIOType.GetIOTypeFromString(mcxData.AvailableAITypeList, typeCode);

            return (device.IsIOTypeSupported(IOCategoryEnum.AI, PinIndex, type) ? 1 : 0);
        }


        /// <summary>
        /// Works the same way as the analog input check, using the analog output counts and the
        /// available analog output type list.
        /// </summary>
        private int AnalogOutputTypeVerify(int PinIndex, string typeCode)
        {
            DeviceSettings device = GetDeviceSettingsFromPin(IOCategoryEnum.AO, ref PinIndex);
            if (device == null)
                return 0;

            IOType type = frmSelectIOType.GetIOTypeFromString(mcxData.AvailableAOTypeList, typeCode);

            return (device.IsIOTypeSupported(IOCategoryEnum.AO, PinIndex, type) ? 1 : 0);
        }
        #endregion        
    }
}
