/*
 * Event handlers for the editor's main form, covering the menu tree, named value lists (enums),
 * I/O type and product code dialogs, and quick settings. Almost every handler reads or changes the
 * shared model in mcxs_v2 and mcxData, then refreshes the tree view or grid that shows it. Context
 * menus are shared between a tree and a grid, so handlers ask Utils.GetContextMenuTarget which
 * control opened the menu and branch on that. The enum and quick settings tabs rebuild their trees
 * each time the tab is entered, so edits made elsewhere appear there. Quick settings rely on
 * mcxData.QuickSettings being either null or a non-empty list.
 */
namespace MCXShape
{
    using LandeTec;
    using Microsoft.Win32;
    using MCXShape.Views;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;


    public partial class frmOne : Form
    {
        private void mnuTreePaste_Click(object sender, EventArgs e)
        {
            // Pasting is allowed only onto a menu node; with nothing selected, or a parameter node
            // selected, the click does nothing.
            if ((tvMenuTree.SelectedItem == null) || !tvMenuTree.SelectedItem.IsMenu)
            {
                return;
            }
            tvMenuTree.CopyFromClipboard(tvMenuTree.SelectedItem, true);
            tvMenuTree.Refresh();
        }

        private void mnuTreeCut_Click(object sender, EventArgs e)
        {
            if (tvMenuTree.SelectedItem == null)
            {
                return;
            }
            // Cut is a clipboard copy followed by the normal remove handler, so any checks or
            // prompts in mnuRemove_Click apply to cut as well.
            tvMenuTree.CopyToClipboard(tvMenuTree.SelectedItem);
            this.mnuRemove_Click(sender, e);
        }

        private void tvMenuTree_DataChanged(object sender, EventArgs e)
        {
            // Any change to the tree's data redraws the parameter grid, which keeps the two views
            // in step.
            DrawParameterGrid();
        }

        private void mnuShowEDF_Click(object sender, EventArgs e)
        {
            // Flips the menu check mark first, because DrawMenuTreeView reads mnuShowEDF.Checked
            // when it redraws.
            mnuShowEDF.Checked = !mnuShowEDF.Checked;
            DrawMenuTreeView();
        }

        private void mnuMoveUp_Click(object sender, EventArgs e)
        {
            tvMenuTree.mnuMoveUp_Click(sender, e);
        }

        private void mnuMoveDown_Click(object sender, EventArgs e)
        {
            tvMenuTree.mnuMoveDown_Click(sender, e);
        }

        private void mnuAddMenu_Click(object sender, EventArgs e)
        {
            tvMenuTree.mnuAddMenu_Click(sender, e);
        }

        private void mnuEnableDevMode_Click(object sender, EventArgs e)
        {
            // Button2 (Cancel) is the default, so pressing Enter leaves developer mode off.
            if (MessageBox.Show("This will allow you to make changes that may break the application. Are you sure you want to continue?",
                    Application.ProductName, MessageBoxButtons.OKCancel, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                return;

            GetMcxDataClass();
            // Level 4 is the same value tvEnums_NodeMouseClick tests to make the enum value grid
            // editable; ApplyUserPermissions and DrawMcxData then redraw the form under the new
            // level.
            m_PermissionLevel = PermissionLevelEnum.Developer;
            ApplyUserPermissions();
            DrawMcxData();
        }

        private void mnuSelectVar_Click(object sender, EventArgs e)
        {
            // The context menu can be opened on any control, so the handler acts only when the
            // target is a grid whose current cell is writable.
            Control control1 = Utils.GetContextMenuTarget(sender);
            if (!(control1 is DataGridView))
                return;

            DataGridView grid = (control1 as DataGridView);
            if ((grid.CurrentCell == null) || grid.CurrentCell.ReadOnly)
                return;

            TSelectVariableForm form = new TSelectVariableForm();

            string useVarList;

            // An empty cell becomes an empty string, so TranslateRule and the dialog never receive
            // null.
            if (grid.CurrentCell.Value == null)
                useVarList = "";
            else
                useVarList = grid.CurrentCell.Value.ToString();

            // The cell text goes through TranslateRule with mode 0 before the dialog opens, and
            // the result goes through mode 1 before it is written back; the two calls must stay
            // paired.
            ConversionBasic.TranslateRule(mcxs_v2, useVarList, (byte)0, ref useVarList);

            DialogResult RetVal;
            // Only the alarm info column allows several variables to be picked; every other column
            // takes a single variable.
            if (grid.CurrentCell.OwningColumn == colAlarmInfo)
                RetVal = form.ShowVarListMultipleSelection(mcxs_v2, ref useVarList);
            else
                RetVal = form.ShowVarListSingleSelection(mcxs_v2, ref useVarList);

            // On Cancel, the cell keeps its old value.
            if (RetVal == DialogResult.OK)
            {
                string useVarList1 = null; 
                ConversionBasic.TranslateRule(mcxs_v2, useVarList, (byte)1, ref useVarList1);
                grid.CurrentCell.Value = useVarList1;
            }
        }

        private void dataGridViewSelectCell_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Right-clicking a data cell makes it the current cell, so context menu actions such
            // as mnuSelectVar_Click work on the clicked cell. Header clicks are skipped because
            // their row or column index is -1.
            if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0) && (e.Button == System.Windows.Forms.MouseButtons.Right))
                if (sender is DataGridView)
                {
                    DataGridViewCell cell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex];
                    cell.DataGridView.CurrentCell = cell;
                }
        }

        private void mnuEditIOTypes_Click(object sender, EventArgs e)
        {
            frmEditIOTypes dlg = new frmEditIOTypes();
            dlg.SetData(mcxs_v2.SupportedIOTypes.SubItems);
            dlg.ShowDialog();

            // All four lists are rebuilt from the edited IO types after the dialog closes,
            // whatever button closed it, so they always match SupportedIOTypes.
            mcxData.AvailableAITypeList = new List<IOType>();
            mcxData.AvailableAOTypeList = new List<IOType>();
            mcxData.AvailableDITypeList = new List<IOType>();
            mcxData.AvailableDOTypeList = new List<IOType>();

            // The cast expects every sub item to be a TUIMenuItemIOType; any other type throws
            // InvalidCastException.
            foreach (TUIMenuItem item in mcxs_v2.SupportedIOTypes.SubItems)
            {
                TUIMenuItemIOType ct = (TUIMenuItemIOType)item;
                IOType iot = ct.iot;

                // The checks run in order, so the first match wins. A type whose BiosType is
                // ioTypeNone goes to the AI list even if it is marked as output. Inputs that are
                // not digital, and items that are neither input nor output, also fall through to
                // the AI list.
                if (ct.BiosType == BiosIOTypeEnum.ioTypeNone)
                    mcxData.AvailableAITypeList.Add(iot);

                else if (ct.IsOutput && ct.IsDigital)
                    mcxData.AvailableDOTypeList.Add(iot);

                else if (ct.IsOutput && !ct.IsDigital)
                    mcxData.AvailableAOTypeList.Add(iot);

                else if (ct.IsInput && ct.IsDigital)
                    mcxData.AvailableDITypeList.Add(iot);

                else
                    mcxData.AvailableAITypeList.Add(iot);
            }
        }

        private void mnuEditProductCodes_Click(object sender, EventArgs e)
        {
            frmEditProductCodes dlg = new frmEditProductCodes();

            // A missing list is created and stored in the model before the dialog gets it, so the
            // dialog never sees null.
            if (mcxs_v2.mcxData.ProductCodes == null)
                mcxs_v2.mcxData.ProductCodes = new List<TProductCodeInfo>();

            dlg.SetData(mcxs_v2.mcxData.ProductCodes);
            dlg.ProjectPath = Path.GetDirectoryName(Path.GetFullPath(m_CurrentXmlFile));
            dlg.ShowDialog();
        }

        #region enum tab
        private void tabPageEnums_Enter(object sender, EventArgs e)
        {
            // The derived enum list is copied into a List<TUIMenuItem> because LoadMenus takes the
            // base type and List<T> is not covariant.
            List<TUIMenuItemEnum> enums = mcxs_v2.GetAllNamedEnums();
            List<TUIMenuItem> list = new List<TUIMenuItem>();
            list.AddRange(enums.ToArray());
            tvEnums.LoadMenus(mcxs_v2, list);
        }

        private void tvEnums_NodeMouseClick(object sender, EventArgs e)
        {
            TUIMenuItemEnum s = (TUIMenuItemEnum)tvEnums.SelectedItem;
            // Clicking a single value shows its parent list, so the grid always shows a whole
            // list's values. Editing is enabled only at permission level 4.
            if (s.IsEnumValue) s = (TUIMenuItemEnum)s.Parent;
            grdEnumItems.SetupEnumGrid(mcxs_v2, s.SubItems, (m_PermissionLevel == PermissionLevelEnum.Developer) );
        }

        private void mnuFindEnum_Click(object sender, EventArgs e)
        {
            tvEnums.Search();
        }

        private void mnuFindEnumNext_Click(object sender, EventArgs e)
        {
            tvEnums.SearchNext();
        }

        private void mnuAutoAssignValue_Click(object sender, EventArgs e)
        {
            TUIMenuItemEnum tp = (TUIMenuItemEnum)tvEnums.SelectedItem;
            if (tp == null) return;
            // Values can only be reset from the list node; a selected value node does nothing.
            if (tp.IsEnumValue) return;

            // Cancel is the default button, so pressing Enter does not reset the values.
            DialogResult res = MessageBox.Show("Reset value for this enum list?", "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button3);
            if (res != DialogResult.Yes) return;
            tp.ResetEnumValues();
            grdEnumItems.Refresh();
        }

        private void mnuEditEnum_Click(object sender, EventArgs e)
        {
            TUIMenuItemEnum tp = (TUIMenuItemEnum)tvEnums.SelectedItem;
            if (tp == null) return;
            if (tp.IsEnumValue) tp = (TUIMenuItemEnum)tp.Parent;

            // Get the list of current description
            List<string> cDescrList = new List<string>();
            // One description per language, in LanguageList order; the write-back loop below uses
            // the same index i to match each entry to its language code.
            foreach (LanguageElement le in mcxData.LanguageList)
                cDescrList.Add(mcxs_v2.GetEnumDescr(tp, le.Code, true));

            // Now fill the dialog with this data
            frmEditList dlg = new frmEditList();
            // The first language's description seeds the dialog, so at least one language must
            // exist, or indexing [0] throws ArgumentOutOfRangeException.
            string useDescr = cDescrList[0];

            // When the dialog returns true, cDescrList is read again and stored, so edits the
            // dialog made to that list are what get saved.
            if (dlg.EditEnumList(mcxs_v2, ref useDescr, cDescrList))
            {
                // Note: if user cancels, the original data is unchanged.
                for (int i = 0; i < mcxData.LanguageList.Count; i++)
                    mcxs_v2.SetEnumDescr(tp, mcxData.LanguageList[i].Code, cDescrList[i]);

                tvEnums.Refresh();

                grdEnumItems.Refresh();
            }
        }

        private void mnuEnumsTree_Opening(object sender, CancelEventArgs e)
        {
            // The rename box in the context menu gets the selected list's name (the parent list's
            // for a value node); with nothing selected it is cleared. mnuEnumsTree_Closed compares
            // against this text. Under Mono a right click clears the selection (lstMenuTree_MouseDown)
            // and the clicked node is selected again only after the menu has opened, so the box is
            // empty here and the node is selected at Closed.
            TUIMenuItemEnum tp = (TUIMenuItemEnum)tvEnums.SelectedItem;

            if ((tp != null) && tp.IsEnumValue)
                tp = (TUIMenuItemEnum)tp.Parent;
            mnuRenameEnumText.Text = (tp != null) ? tp.VariableName : "";
        }

        private void mnuEnumsTree_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            TUIMenuItemEnum tp = (TUIMenuItemEnum)tvEnums.SelectedItem;
            // An empty box means no new name was typed.
            if (tp == null || string.IsNullOrEmpty(mnuRenameEnumText.Text)) return;
            if (tp.IsEnumValue) tp = (TUIMenuItemEnum)tp.Parent;

            // A rename is tried only when the box text differs from the current name. On success,
            // both the enum tree and the parameter grid are redrawn, since parameters show the
            // list name.
            if (tp.VariableName != mnuRenameEnumText.Text)
            {
                GetMcxDataClass();
                if (!mcxs_v2.UpdateVariableName(tp, mnuRenameEnumText.Text, true))
                    MessageBox.Show("Can't change name");
                else
                {
                    tvEnums.Refresh();
                    DrawParameterGrid();
                }
            }
        }

        private void mnuRemoveEnum_Click(object sender, EventArgs e)
        {
            TUIMenuItemEnum tp = (TUIMenuItemEnum)tvEnums.SelectedItem;
            if (tp == null) return;

            // Only a whole list can be removed; a selected value node is ignored.
            if (!tp.IsEnumValue)
            {
                if (MessageBox.Show("Do you want to remove this item?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning,
                                    MessageBoxDefaultButton.Button3) != DialogResult.Yes) return;

                mcxs_v2.RemoveItem(tp);
                // Calls the tab enter handler again to rebuild the enum tree from the model
                // without the removed list.
                tabPageEnums_Enter(sender, e);
            }
        }

        private void mnuEnumsMoveUp_Click(object sender, EventArgs e)
        {
            tvEnums.mnuMoveUp_Click(sender, e);
        }

        private void mnuEnumsMoveDown_Click(object sender, EventArgs e)
        {
            tvEnums.mnuMoveDown_Click(sender, e);
        }

        #endregion enum tab

        #region Quick settings tab


        private void tabPageQS_Enter(object sender, EventArgs e)
        {
            // The grid helper is created and set up once. Later visits only rebind the model,
            // clear the shown definition and refresh.
            if (QuickSettingsGrid == null)
            {
                QuickSettingsGrid = new TQuickSettingsSupportGrid();
                QuickSettingsGrid.DataGrid = grdQuickSettings;
                QuickSettingsGrid.SetupGrid();
            }

            QuickSettingsGrid.mcxs = mcxs_v2;
            QuickSettingsGrid.Data = null;
            QuickSettingsGrid.RefreshGrid();

            RefreshQSMenu();
        }

        private void RefreshQSMenu()
        {
            // A top node that exists only in the tree holds one child per quick settings
            // definition, found by parameter name.
            TUIMenuItem menuTop = new TUIMenuItem(new MenuElement() { Description = "Quick settings" });

            if (mcxData.QuickSettings != null)
            {
                foreach (TQuickSettingsDef qs in mcxData.QuickSettings)
                {
                    TUIMenuItem item = mcxs_v2.GetItemByName(qs.ParamName);
                    menuTop.AddSubItem(item);
                }
            }

            List<TUIMenuItem> list = new List<TUIMenuItem>();
            list.Add(menuTop);
            tvQuickSettings.LoadMenus(mcxs_v2, list);
        }

        private void tvQuickSettings_NodeMouseClick(object sender, EventArgs e)
        {
            // Every column except the first is removed before new value columns are added, so
            // nothing is left over from the previous selection.
            while (grdQuickSettings.Columns.Count > 1)
                grdQuickSettings.Columns.Remove(grdQuickSettings.Columns[1]);

            TQuickSettingsDef qs = null;
            if (tvQuickSettings.SelectedItem != null)
                qs = GetQSDef(tvQuickSettings.SelectedItem.VariableName);

            if (qs == null)
            {
                QuickSettingsGrid.Data = null;
            }
            else
            {
                // A parameter with an enum gets one column per enum value, headed by the value's
                // description. The column Tag holds the value as an int, for example 0, 1 and 2
                // for a three-value list.
                if (tvQuickSettings.SelectedItem.HasEnum)
                {
                    string enumTypeName = mcxs_v2.GetEnumDescr(tvQuickSettings.SelectedItem, null, true);
                    TUIMenuItemEnum tp = new TUIMenuItemEnum(enumTypeName);
                    foreach (TUIMenuItem im in tp.SubItems)
                    {
                        List<TQuickSettingsDef.TQSAssignment> cAssignedList = qs.GetAssignmentsForValue(im.VariableName, (int)im.Default);
                        DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                        column.HeaderText = im.Description;
                        column.Tag = (int)im.Default;
                        grdQuickSettings.Columns.Add(column);
                    }
                }
                else
                {
                    DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
                    column.HeaderText = "Value";
                    column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    grdQuickSettings.Columns.Add(column);

                    // int.MaxValue in Tag marks the single column of a parameter without an enum,
                    // so it cannot be mistaken for a real enum value.
                    column.Tag = int.MaxValue; // no enum
                }

                QuickSettingsGrid.SetQS(qs);
            }
        }

        private void mnuQSAdd_Click(object sender, EventArgs e)
        {
            Control control1 = Utils.GetContextMenuTarget(sender);
            // The same menu serves the tree and the grid; from the grid it needs a selected quick
            // settings parameter to add assignments to.
            if ((tvQuickSettings.SelectedItem == null) && (control1 == this.grdQuickSettings))
                return;

            string name = null;
            TSelectVariableForm dlg = new TSelectVariableForm();
            DialogResult RetVal = dlg.ShowVarListSingleSelection(mcxs_v2, ref name);
            if (RetVal == DialogResult.OK)
            {
                TUIMenuItem item = mcxs_v2.GetItemByName(name);
                if (item != null)
                {
                    // From the tree, the chosen variable becomes a new definition, unless one
                    // exists already; either way it is then selected.
                    if (control1 == this.tvQuickSettings)
                    {
                        TQuickSettingsDef tp = GetQSDef(item.VariableName);
                        if (tp == null)
                        {
                            // The list is created only when the first definition is added, which
                            // keeps null as the state for "no quick settings".
                            if (mcxData.QuickSettings == null)
                                mcxData.QuickSettings = new List<TQuickSettingsDef>();

                            mcxData.QuickSettings.Add(new TQuickSettingsDef() { ParamName = item.VariableName });
                        }
                        RefreshQSMenu();
                        tvQuickSettings.SelectNode(item, null);
                    }
                    else if (control1 == grdQuickSettings)
                    {
                        if (tvQuickSettings.SelectedItem != null)
                        {
                            // A definition may not assign to its own parameter, and each target
                            // variable may appear only once in its Assignments.
                            if (tvQuickSettings.SelectedItem.VariableName == name)
                            {
                                MessageBox.Show("This is the same variable you are defining!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;
                            }
                            TQuickSettingsDef tp = GetQSDef(tvQuickSettings.SelectedItem.VariableName);
                            if (tp != null)
                            {
                                TQuickSettingsDef.TQSAssignment qsAssign = tp.Assignments.Find(x => x.VarName == name);
                                if (qsAssign != null)
                                {
                                    MessageBox.Show("Already added!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                    return;
                                }
                                qsAssign = new TQuickSettingsDef.TQSAssignment();
                                qsAssign.VarName = name;
                                tp.Assignments.Add(qsAssign);
                                // The grid is reloaded from the changed definition so the new
                                // assignment row appears.
                                QuickSettingsGrid.SetQS(tp);
                            }
                        }
                    }
                }
            }
        }

        private TQuickSettingsDef GetQSDef(string cVariableName)
        {
            if (mcxData.QuickSettings == null)
                return null;

            // Returns the first definition whose ParamName matches, or null when there is no match
            // or no list.
            TQuickSettingsDef qs = mcxData.QuickSettings.Find(qs1 => qs1.ParamName == cVariableName);
            return qs;
        }

        private void mnuQSDel_Click(object sender, EventArgs e)
        {
            Control control1 = Utils.GetContextMenuTarget(sender);
            // From the tree, the selected definition is deleted; from the grid, the grid helper
            // deletes an assignment.
            if (control1 == tvQuickSettings)
            {
                if (tvQuickSettings.SelectedItem != null)
                {
                    TQuickSettingsDef tp = GetQSDef(tvQuickSettings.SelectedItem.VariableName);
                    if (tp != null)
                        mcxData.QuickSettings.Remove(tp);

                    // An emptied list is set back to null, so the model keeps a single "none"
                    // state that GetQSDef and RefreshQSMenu already check for.
                    if ((mcxData.QuickSettings != null) && (mcxData.QuickSettings.Count == 0))
                        mcxData.QuickSettings = null;
                    RefreshQSMenu();
                }
            }
            else if (control1 == grdQuickSettings)
            {
                QuickSettingsGrid.mnuDelete_Click(sender, e);
            }
        }

        private void mnuSelectEnum_Click(object sender, EventArgs e)
        {
            // Toggles whether the grid shows full expressions; Refresh repaints the cells in the
            // new mode.
            mnuFullExpressions.Checked = !mnuFullExpressions.Checked;
            QuickSettingsGrid.ExprMode = mnuFullExpressions.Checked;
            grdQuickSettings.Refresh();
        }


        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer pattern: owned components are disposed only on an explicit Dispose, not
            // from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
