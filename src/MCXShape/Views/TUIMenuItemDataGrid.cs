/*
 * Shows and edits lists of menu items, I/O functions and I/O pin settings in one DataGridView
 * running in virtual mode, so the grid holds no data of its own. The nested adapter GridForT<T>
 * answers the grid's value-needed and value-pushed events by calling GetPropertyValue and
 * SetPropertyValue, which subclasses override for each column. The subclasses pick a column by
 * comparing it with the column fields of the outer control. Each Setup* method creates the adapter
 * once, wires the context menu to it, sets which columns are visible or read-only, assigns the
 * data and calls RefreshGrid. Edits write straight into the model, and OnUpdatedItem tells
 * listeners which item changed.
 */
using System.Linq;
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using LandeTec;
using static MCXShape.TColorTheme;
using System.Globalization;

namespace MCXShape.Views
{
    public class TUIMenuItemDataGrid : UserControl
    {
        /// <summary>
        /// Handler signature for OnUpdatedItem: the control that raised it and the item whose value
        /// was just written.
        /// </summary>
        public delegate void UpdatedItemEvent(TUIMenuItemDataGrid grd, TUIMenuItem Item);
        /// <summary>
        /// Raised through LandeTec.Utils.CallDelegateThreadSafe after the generic SetPropertyValue,
        /// after a successful single-parameter edit dialog, and after the supported I/O types
        /// dialog changes a function.
        /// </summary>
        public event UpdatedItemEvent OnUpdatedItem;

        /// <summary>
        /// Adapter that binds a DataGridView in virtual mode to a List&lt;T&gt;. Row i of the grid
        /// always shows lst[i]. Cell text comes from GetPropertyValue and typed text goes to
        /// SetPropertyValue. EditValue decides whether a cell uses inline editing, a popup list, or
        /// custom handling. The base versions do nothing, so a useful grid always needs a subclass
        /// that overrides them.
        /// </summary>
        internal class GridForT<T>
        {
            /// <summary>
            /// One search form per adapter, so FindNext can continue from the state the last Find
            /// left.
            /// </summary>
            private frmSearch SearchForm = new frmSearch();
            protected DataGridView grd;
            /// <summary>
            /// Backing rows. The list object is shared with the caller, so Add and RemoveAt change
            /// the caller's list too.
            /// </summary>
            protected List<T> lst = new List<T>();

            /// <summary>
            /// Must be set before SetupGrid or Data is used, because both of them work on grd
            /// directly.
            /// </summary>
            public DataGridView DataGrid
            {
                get { return grd; }
                set { grd = value; }
            }

            /// <summary>
            /// Setting the list also sets RowCount, which makes the grid ask again for every
            /// visible cell. A null list gives zero rows.
            /// </summary>
            public virtual List<T> Data
            {
                get { return this.lst; }
                set
                {
                    this.lst = value;
                    // Error entries are keyed by cell object, and cells are tied to rows, so
                    // errors from the previous list would attach to the wrong items.
                    Errors.Clear();
                    if (this.lst != null)
                        grd.RowCount = this.lst.Count;
                    else
                        grd.RowCount = 0;
                }
            }

            /// <summary>
            /// Validation messages per cell. GetPropertyValue can read or overwrite the message,
            /// and SetError turns it into a back color and a tooltip.
            /// </summary>
            protected Dictionary<DataGridViewCell, string> Errors = new Dictionary<DataGridViewCell, string>();

            /// <summary>
            /// Switches the grid to virtual mode and attaches the event handlers. Each call
            /// attaches them again, so the Setup* methods only call it when they first create the
            /// adapter.
            /// </summary>
            public void SetupGrid()
            {
                grd.VirtualMode = true;
                grd.AutoGenerateColumns = false;
                grd.VirtualMode = true;
                grd.CellValueNeeded += new DataGridViewCellValueEventHandler(grd_CellValueNeeded);
                grd.CellValuePushed += new DataGridViewCellValueEventHandler(grd_CellValuePushed);
                grd.CellMouseDown += new DataGridViewCellMouseEventHandler(grd_CellMouseDown);
                grd.CellBeginEdit += new DataGridViewCellCancelEventHandler(grd_CellBeginEdit);
                grd.KeyDown += new KeyEventHandler(grd_KeyDown);
            }

            /// <summary>
            /// Looks up a stored message for the cell being asked about and hands it to the grid as
            /// error text.
            /// </summary>
            private void grd_CellErrorTextNeeded(object sender, DataGridViewCellErrorTextNeededEventArgs e)
            {
                string sError;
                if (Errors.TryGetValue(grd.Rows[e.RowIndex].Cells[e.ColumnIndex], out sError))
                    e.ErrorText = sError;
            }

            /// <summary>
            /// Applies or clears a cell's error. An empty message removes the entry and restores
            /// the row's default back color and an empty tooltip. Any other message is stored,
            /// colors the cell, and becomes its tooltip.
            /// </summary>
            protected void SetError(DataGridViewCell cell, string sError)
            {
                if (string.IsNullOrEmpty(sError))
                {
                    if (Errors.ContainsKey(cell))
                        Errors.Remove(cell);
                    cell.Style.BackColor = cell.OwningRow.DefaultCellStyle.BackColor;
                    cell.ToolTipText = null;
                }
                else
                {
                    if (Errors.ContainsKey(cell))
                        Errors[cell] = sError;
                    else
                        Errors.Add(cell, sError);
                    // Rows that SetupIOConfigGrid colored as expansion-module rows get their own
                    // invalid color, so the module grouping stays visible when a cell is marked
                    // invalid.
                    if (cell.OwningRow.DefaultCellStyle.BackColor == TColorTheme.ColorTheme.IOConfigRowExp)
                        cell.Style.BackColor = TColorTheme.ColorTheme.InvalidExpValue;
                    else
                        cell.Style.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    cell.ToolTipText = sError;
                }
            }


            /// <summary>
            /// Virtual-mode read path. It fetches the item for the row, passes any stored error
            /// into GetPropertyValue by ref, and then reapplies whatever error the override left.
            /// An override branch that never assigns the error keeps the previous message.
            /// </summary>
            private void grd_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && lst != null && e.RowIndex < lst.Count)
                {
                    // The list can grow or shrink outside the grid, for example through Add or
                    // Delete. The row count is aligned here so later row indexes stay within the
                    // list.
                    if (!(grd.RowCount == lst.Count))
                        grd.RowCount = lst.Count;

                    T o = lst[e.RowIndex];
                    DataGridViewColumn col = grd.Columns[e.ColumnIndex];
                    DataGridViewRow row = grd.Rows[e.RowIndex];
                    DataGridViewCell cell = row.Cells[e.ColumnIndex];

                    String cError = null;
                    // TryGetValue leaves cError null when the cell has no entry, which the
                    // override sees as "no error yet".
                    Errors.TryGetValue(cell, out cError);

                    e.Value = GetPropertyValue(o, row, col, ref cError);

                    SetError(cell, cError);
                }
            }

            /// <summary>
            /// Virtual-mode write path, called when an edit is committed or code assigns
            /// Cell.Value. The text goes to SetPropertyValue and the row is redrawn. Any exception
            /// is shown as an "Invalid value!" message box, and the grid stays as it was.
            /// </summary>
            private void grd_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < lst.Count)
                {
                    T o = lst[e.RowIndex];
                    DataGridViewColumn col = grd.Columns[e.ColumnIndex];
                    DataGridViewRow row = grd.Rows[e.RowIndex];

                    // Clears the grid's own error text. The tooltip and back color from SetError
                    // are refreshed by the redraw that follows.
                    grd.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = null;
                    try
                    {
                        // Checkbox columns push a bool, which becomes "True" or "False" here. For
                        // example, the over-range setter compares the upper-cased text with
                        // "TRUE".
                        if (e.Value is bool)
                            SetPropertyValue(o, row, col, e.Value.ToString());
                        else
                            SetPropertyValue(o, row, col, (string)e.Value);
                        // Redraws the whole row, because one value can change the errors or text
                        // of other cells, such as Min against Max.
                        grd.InvalidateRow(e.RowIndex);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Invalid value!", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            /// <summary>
            /// On a right click, moves the current cell to the clicked one. The context menu
            /// commands act on CurrentCell, so they then refer to the clicked cell.
            /// </summary>
            private void grd_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
            {
                if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0) && (e.Button == MouseButtons.Right))
                {
                    if (sender is DataGridView)
                    {
                        DataGridViewCell c = ((DataGridView)(sender))[e.ColumnIndex, e.RowIndex];
                        c.DataGridView.CurrentCell = c;
                    }
                }
            }

            /// <summary>
            /// Asks the subclass how the clicked cell should be edited. For ComboBox or ListBox it
            /// opens the popup with the Values and Texts the override returned.
            /// </summary>
            private void grd_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < lst.Count)
                {

                    DataGridViewColumn col = grd.Columns[e.ColumnIndex];
                    DataGridViewRow row = grd.Rows[e.RowIndex];

                    List<String> Values = null;
                    List<String> Texts = null;

                    TEditMode editMode = EditValue(lst[e.RowIndex], row, col, ref Values, ref Texts);

                    if (editMode == TEditMode.ComboBox || editMode == TEditMode.ListBox)
                    {
                        if (editMode == TEditMode.ComboBox)
                            ComboBoxForDataGridView.OpenComboBox((DataGridView)sender, Values, Texts);
                        else
                            if (editMode == TEditMode.ListBox)
                                ComboBoxForDataGridView.OpenListBox((DataGridView)sender, Values, Texts);                        
                        // The built-in text editor is cancelled, so the popup's choice is the only
                        // way the value comes back into the cell.
                        e.Cancel = true;
                    }
                    else
                        if (editMode == TEditMode.Normal || editMode == TEditMode.SelectSingleVar || editMode == TEditMode.SelectMultipleVar)
                        {
                            //Nothing to do
                        }
                        else
                            if (editMode == TEditMode.Custom)
                            {
                                // Custom means EditValue has already done the editing, for example
                                // in a dialog, so no inline editor is opened.
                                e.Cancel = true;
                            }

                    // Redraw the row because a Custom edit may have changed the item while
                    // EditValue ran.
                    grd.InvalidateRow(e.RowIndex);
                }
            }


            /// <summary>
            /// Editing styles returned by EditValue. In this adapter SelectSingleVar and
            /// SelectMultipleVar behave like Normal.
            /// </summary>
            protected enum TEditMode
            {
                Normal,
                ComboBox,
                ListBox, 
                Custom,
                SelectSingleVar,
                SelectMultipleVar
            }

            /// <summary>
            /// Delete with no modifier empties the current text cell by assigning "" to its Value,
            /// which in virtual mode goes through CellValuePushed. Read-only rows and cells, and
            /// non-string values, are left alone.
            /// </summary>
            private void grd_KeyDown(object sender, KeyEventArgs e)
            {
                if(e.Modifiers == Keys.None)
                    if (e.KeyCode == Keys.Delete)
                    {
                        // Stops the key from also reaching the grid.
                        e.SuppressKeyPress = true;
                        try
                        {
                            if (grd.CurrentRow != null)
                                if (!grd.CurrentRow.ReadOnly && !grd.CurrentCell.ReadOnly)
                                    if (grd.CurrentCell.Value is string)
                                        grd.CurrentCell.Value = "";
                        }
                        catch { }
                    }
            }

            /// <summary>
            /// Aligns RowCount with the list and repaints every visible cell, so every value and
            /// error is recomputed.
            /// </summary>
            public virtual void RefreshGrid()
            {
                if (lst != null)
                    grd.RowCount = lst.Count;
                else
                    grd.RowCount = 0;
                grd.Refresh();
            }

            /// <summary>
            /// Default: plain inline text editing for every column.
            /// </summary>
            protected virtual TEditMode EditValue(T o, DataGridViewRow row, DataGridViewColumn col, ref List<string> Values, ref List<string> Texts)
            {
                return TEditMode.Normal;
            }

            /// <summary>
            /// Default shows an empty cell. Overrides may set cError, and a null cError clears the
            /// cell's error.
            /// </summary>
            protected virtual string GetPropertyValue(T o, DataGridViewRow row, DataGridViewColumn col, ref string cError)
            {
                return null;
            }

            protected virtual void SetPropertyValue(T o, DataGridViewRow row, DataGridViewColumn col, string cValue)
            {
            }

            /// <summary>
            /// Returning default(T), which is null for reference types, makes mnuAdd_Click add
            /// nothing.
            /// </summary>
            protected virtual T CreateNew()
            {
                return default(T);
            }

            protected virtual void DeleteItem(int iPos)
            {
                Data.RemoveAt(grd.CurrentRow.Index);
            }

            /// <summary>
            /// Opens the search form over this adapter's grid.
            /// </summary>
            public void mnuFind_Click(object sender, EventArgs e)
            {
                SearchForm.Search(grd);
            }

            public void mnuFindNext_Click(object sender, EventArgs e)
            {
                SearchForm.SearchNext();
            }

            /// <summary>
            /// Removes the current row after confirmation. The row is deleted through DeleteItem,
            /// and then the row count is shrunk to match the list.
            /// </summary>
            public void mnuDelete_Click(object sender, EventArgs e)
            {
                if ((!grd.ReadOnly) && (grd.CurrentRow != null) && (grd.CurrentRow.Index >= 0))
                if (MessageBox.Show("Are you sure?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3) == System.Windows.Forms.DialogResult.Yes )
                {
                    grd.SuspendLayout();
                    DeleteItem(grd.CurrentRow.Index);
                    grd.RowCount = this.Data.Count;
                    grd.ResumeLayout();
                    RefreshGrid();
                }
            }

            /// <summary>
            /// Appends a new item from CreateNew, grows the grid by one row, and moves the current
            /// cell to the new row's first visible cell of the first two columns. Nothing happens
            /// when the grid is read-only or CreateNew returns null.
            /// </summary>
            public void mnuAdd_Click(object sender, EventArgs e)
            {
                if (!grd.ReadOnly)
                {
                    T o = CreateNew();
                    if (o != null)
                    {
                        grd.SuspendLayout();
                        Data.Add(o);
                        grd.RowCount = Data.Count;
                        // Column 0 is colLabel. When that is hidden, the second column, colDescr,
                        // is tried instead.
                        if (grd.Rows[grd.RowCount - 1].Cells[0].Visible)
                            grd.CurrentCell = grd.Rows[grd.RowCount - 1].Cells[0];
                        else
                            if (grd.Rows[grd.RowCount - 1].Cells[1].Visible)
                                grd.CurrentCell = grd.Rows[grd.RowCount - 1].Cells[1];

                        grd.ResumeLayout();
                        RefreshGrid();
                    }
                }
            }
        }


        /// <summary>
        /// The adapter in use. It stays null until a Setup* method runs, and the first such call
        /// fixes its concrete class. Later Setup calls of any kind reuse that instance and only
        /// change columns and data.
        /// </summary>
        TUIMenuItemGenericGrid eg = null;

        #region components --------------------------------

        /// <summary>
        /// Adapter for TUIMenuItem rows that handles the columns shared by all item kinds. It also
        /// adds one text column per project language and keeps a list of items whose Modbus
        /// registers overlap. The specialised grids below fall back to this class for columns they
        /// do not handle.
        /// </summary>
        internal class TUIMenuItemGenericGrid : GridForT<TUIMenuItem>
        {
            /// <summary>
            /// The owning control. Its column fields are compared by reference to find out which
            /// column is being read or written.
            /// </summary>
            public TUIMenuItemDataGrid frm;
            /// <summary>
            /// Project model used for lookups, descriptions, variable lists and creating or
            /// removing items. It must be set before the first RefreshGrid or cell request.
            /// </summary>
            public ShapeInterface_v2 mcxs;
            /// <summary>
            /// Requests the per-language description columns. RefreshGrid also drops them when the
            /// global setting is off.
            /// </summary>
            public bool ShowMLColumn;

            /// <summary>
            /// Gives fixed choice lists for decimals, access levels and variable type, all shown as
            /// a popup list box.
            /// </summary>
            protected override TEditMode EditValue(TUIMenuItem data, DataGridViewRow row, DataGridViewColumn col, ref List<string> Values, ref List<string> Texts)
            {
                if (col == frm.colDecimals)
                {
                    Values = new List<string>() { "0", "1", "2", "3" };
                    return TEditMode.ListBox;
                }

                if (col == frm.colAccLevelR)
                {
                    Values = new List<string>() { "0", "1", "2", "3" };
                    return TEditMode.ListBox;
                }

                if (col == frm.colAccLevelW)
                {
                    // "X" does not parse as an integer, so SetPropertyValue leaves AccLevelW
                    // unchanged when it is picked.
                    Values = new List<string>() { "0", "1", "2", "3", "X" };
                    return TEditMode.ListBox;
                }

                if (col == frm.colVarType)
                {
                    Values = new List<string>(TypeEnum.GetSupportedTypes());
                    return TEditMode.ListBox;
                }

                return TEditMode.Normal;
            }

            /// <summary>
            /// Builds the cell text for one item and column, and sets Error when the value breaks a
            /// rule. Language columns are recognised by their Tag and checked first. The designer
            /// columns are then compared one by one, and an unknown column gives null.
            /// </summary>
            protected override string GetPropertyValue(TUIMenuItem data, DataGridViewRow row, DataGridViewColumn col, ref string Error)
            {
                if (col.Tag is LanguageElement)
                {
                    // The language code comes from the LanguageElement that RefreshGrid stored in
                    // the column's Tag.
                    return mcxs.GetDescr(data, ((LanguageElement)col.Tag).Code, false);
                }
                else
                    if (col == frm.colLabel)
                    {
                        Error = null;
                        if (!String.IsNullOrEmpty(data.Label))
                        {
                            List<TUIMenuItem> Items = mcxs.GetAllVars();
                            // The item itself is in the list, so a count above 1 means some other
                            // variable uses the same label.
                            List<TUIMenuItem> SameParams = Items.FindAll(delegate(TUIMenuItem x) { return x.Label == data.Label; });
                            if (SameParams.Count > 1)
                                Error = "Label is duplicated";
                            else
                                if (data.Label.Length > mcxs.mcxData.MaxLabelLength)
                                    Error = "Max label length is " + mcxs.mcxData.MaxLabelLength + " characters";
                        }
                        return data.Label;
                    } 
                    else
                        if (col == frm.colVariableName)
                            return data.VariableName;
                        else
                            if (col == frm.colDescr)
                                return data.Description;
                            else
                                if (col == frm.colFunctionality)
                                    return GetSimplifiedExpr(data.Dependency, ref Error);
                                else
                                    if (col == frm.colVisiblity)
                                        return GetSimplifiedExpr(data.VisibilityRule, ref Error);
                                    else
                                        if (col == frm.colDecimals)
                                            return data.Decimals.ToString();
                                        else
                                            if (col == frm.colUnit)
                                                return data.EngUnit;
                                            else
                                                if (col == frm.colMin)
                                                {
                                                    // When DynamicMin names a variable, the cell shows
                                                    // that variable (its label if unique) instead of the
                                                    // numeric Min.
                                                    if (!String.IsNullOrEmpty(data.DynamicMin))
                                                        return GetSimplifiedVarName(data.DynamicMin, ref Error);
                                                    else                                                       
                                                    {
                                                        Error = null;
                                                        return GetDoubleAsStringForUI(data.Min, data.Decimals);
                                                    }
                                                }
                                                else
                                                    if (col == frm.colMax)
                                                    {
                                                        if (!String.IsNullOrEmpty(data.DynamicMax))
                                                            return GetSimplifiedVarName(data.DynamicMax, ref Error);
                                                        else                                                        
                                                        {
                                                            Error = null;
                                                            // The Min against Max check runs only when both
                                                            // limits are fixed numbers. For example, Min 10 and
                                                            // Max 5 marks the Max cell.
                                                            if (string.IsNullOrEmpty(data.DynamicMin) && (data.Min > data.Max) )
                                                                Error = "Max value must be higher than min value";
                                                            else
                                                                Error = null;
                                                            return GetDoubleAsStringForUI(data.Max, data.Decimals);
                                                        }
                                                    }
                                                    else
                                                        if (col == frm.colValue)
                                                        {
                                                            // Enum values must be unique among the parent's
                                                            // sub-items. Each sibling with the same Default
                                                            // marks this cell.
                                                            if (data is TUIMenuItemEnum)
                                                            {
                                                                TUIMenuItemEnum e = (TUIMenuItemEnum)data;
                                                                if (e.IsEnumValue && data.Parent != null)
                                                                {
                                                                    Error = null;
                                                                    foreach (TUIMenuItem x in data.Parent.SubItems)
                                                                    {
                                                                        if ((x != data) && (x.Default == data.Default))
                                                                            Error = "Value is duplicated!";
                                                                    }
                                                                }
                                                                return data.Default.ToString();
                                                            }
                                                            else
                                                                if (data is TUIMenuItemIO)
                                                                {
                                                                    TUIMenuItemIO p = (TUIMenuItemIO)data;
                                                                    Error = null;
                                                                    // Every other I/O function with the same identifier
                                                                    // causes the message, so the text names the last
                                                                    // match found. A FunctionID of 0 is never reported.
                                                                    foreach (TUIMenuItemIO x in mcxs.GetAllIOFunctions())
                                                                        if (mcxs.ApplicationType <= ConversionTypeEnum.CloseControlFamily)
                                                                        {
                                                                            if ((p.FunctionID > 0) && (x != data) && (x.IOFn.FunctionDefine == p.IOFn.FunctionDefine))
                                                                                Error = "Value is duplicated in " + x.Description;
                                                                        }
                                                                        else
                                                                        {
                                                                            if ((p.FunctionID > 0) && (x != data) && (x.FunctionID == p.FunctionID) )
                                                                                Error = "Value is duplicated in " + x.Description;                                                                            
                                                                        }
                                                                    return p.FunctionID.ToString();
                                                                }
                                                                else
                                                                {
                                                                    // Text and enum values are aligned left and numbers
                                                                    // right. The style is only changed when it differs,
                                                                    // so the row is not restyled on every cell request.
                                                                    if (data.VarType == "STR" || data.HasEnum)
                                                                    {
                                                                        if (row.Cells[col.Index].Style.Alignment != DataGridViewContentAlignment.MiddleLeft)
                                                                            row.Cells[col.Index].Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (row.Cells[col.Index].Style.Alignment != DataGridViewContentAlignment.MiddleRight)
                                                                            row.Cells[col.Index].Style.Alignment = DataGridViewContentAlignment.MiddleRight;
                                                                    }

                                                                    if (data.VarType == "STR")
                                                                    {
                                                                        // For STR items Max acts as a length limit, and 0
                                                                        // means no limit. For example, Max 8 with a
                                                                        // 10-character default is marked too long.
                                                                        if ((data.Max > 0) && (data.DefaultStr.Length > data.Max))
                                                                            Error = "Text is too long. Max is " + data.Max;
                                                                        else
                                                                            Error = null;
                                                                        return data.DefaultStr;
                                                                    }
                                                                    else
                                                                        if (data.HasEnum)
                                                                        {
                                                                            // Enum values are shown by their description and
                                                                            // have no range check.
                                                                            Error = null;
                                                                        }
                                                                        else
                                                                        {
                                                                            double mi, ma;
                                                                            // The allowed range comes from the model, not from
                                                                            // Min and Max directly. Both ends are formatted with
                                                                            // the item's decimals in the message.
                                                                            mcxs.GetVariableAbsoluteMinMax(data, out mi, out ma);
                                                                            if (data.Default < mi || data.Default > ma)
                                                                                Error = "Value out of range (" + GetDoubleAsStringForUI(mi, data.Decimals) + " - " + GetDoubleAsStringForUI(ma, data.Decimals) + ")";
                                                                            else
                                                                                Error = null;
                                                                        }
                                                                    // The value is stored as invariant text in
                                                                    // DefaultStr and converted here to its display form.
                                                                    return FormatParamValueForUI(mcxs, data.DefaultStr, data);
                                                                }
                                                        }
                                                        else
                                                            if (col == frm.colAccLevelR)
                                                            {
                                                                return data.AccLevelR.ToString();
                                                            }
                                                            else
                                                                if (col == frm.colAccLevelW)
                                                                {
                                                                    return data.AccLevelW.ToString();
                                                                }
                                                                else
                                                                    if (col == frm.colAddr)
                                                                    {                                                                        
                                                                        // HasDuplicatedModbus is rebuilt only in
                                                                        // RefreshGrid, so this flag reflects the addresses
                                                                        // as they were at the last refresh.
                                                                        if (HasDuplicatedModbus.Contains(data))
                                                                            Error = "Duplicated modbus address";
                                                                        else
                                                                            Error = null;

                                                                        // Bit types show address.bit, for example address 40
                                                                        // and bit 3 give "40.3". Other types show just the
                                                                        // address.
                                                                        if (data.VarType == "U1" || data.VarType == "S1")
                                                                            return data.ModbusAddress.ToString() + "." + data.ModbusAddressBit;
                                                                        else
                                                                            return data.ModbusAddress.ToString();
                                                                    }
                                                                    else
                                                                        if (col == frm.colVarType)
                                                                        {
                                                                            return data.VarType;
                                                                        }
                                                                        else
                                                                            return null;
            }

            /// <summary>
            /// Writes typed text back into the item for the given column, then raises
            /// OnUpdatedItem. Numeric columns whose text does not parse leave the old value. Names
            /// typed as labels are converted back to variable names before they are stored.
            /// </summary>
            protected override void SetPropertyValue(TUIMenuItem data, DataGridViewRow row, DataGridViewColumn col, string cValue)
            {
                if (col.Tag is LanguageElement)
                {
                    // Language columns store the description in the language of the column's Tag.
                    // colDescr below always writes "EN".
                    mcxs.SetDescr(data, ((LanguageElement)col.Tag).Code, cValue);
                }
                else
                    if (col == frm.colVariableName)
                        mcxs.UpdateVariableName(data, cValue, true);
                    else
                        if (col == frm.colLabel)
                        {
                            data.Label = cValue;

                        }
                        else
                            if (col == frm.colDescr)
                                mcxs.SetDescr(data, "EN", cValue);
                            else
                                if (col == frm.colFunctionality)
                                    data.Dependency = GetUnsimplifiedExpr(cValue);
                                else
                                    if (col == frm.colVisiblity)
                                        data.VisibilityRule = GetUnsimplifiedExpr(cValue);
                                    else
                                        if (col == frm.colDecimals)
                                        {
                                            int i;
                                            if (Int32.TryParse(cValue, out i))
                                                data.Decimals = i;
                                        }
                                        else
                                            if (col == frm.colUnit)
                                                data.EngUnit = cValue;
                                            else
                                                if (col == frm.colMin)
                                                {
                                                    double d;
                                                    // Text that parses as a number sets a fixed limit.
                                                    // Anything else is taken as a variable reference,
                                                    // for example a label, and is resolved back to a
                                                    // variable name.
                                                    if (Double.TryParse(cValue, out d))
                                                        data.Min = d;
                                                    else
                                                        data.DynamicMin = GetUnsimplifyedVarName(cValue);
                                                }
                                                else
                                                    if (col == frm.colMax)
                                                    {
                                                        double d;
                                                        if (Double.TryParse(cValue, out d))
                                                            data.Max = d;
                                                        else
                                                            data.DynamicMax = GetUnsimplifyedVarName(cValue);
                                                    }
                                                    else
                                                        if (col == frm.colValue)
                                                        {
                                                            if (data is TUIMenuItemIO)
                                                            {
                                                                TUIMenuItemIO p = (TUIMenuItemIO)data;
                                                                int i;
                                                                // An empty cell, such as one cleared by Delete,
                                                                // resets FunctionID to 0. Other text that is not a
                                                                // number leaves it unchanged.
                                                                if (Int32.TryParse(cValue, out i))
                                                                    p.FunctionID = i;
                                                                else
                                                                    if ( String.IsNullOrEmpty(cValue))
                                                                        p.FunctionID = 0;                                                                                                                                
                                                            }
                                                            else
                                                                data.DefaultStr = ParseParamValueFromUI(cValue, data);
                                                        }
                                                        else
                                                            if (col == frm.colAccLevelR)
                                                            {
                                                                int i;
                                                                if (Int32.TryParse(cValue, out i))
                                                                    data.AccLevelR = i;
                                                            }
                                                            else
                                                                if (col == frm.colAccLevelW)
                                                                {
                                                                    int i;
                                                                    if (Int32.TryParse(cValue, out i))
                                                                        data.AccLevelW = i;
                                                                }
                                                                else
                                                                    if (col == frm.colAddr)
                                                                    {
                                                                        // Splits "address.bit". For example "40.3" sets
                                                                        // address 40 and bit 3, while "41" only sets the
                                                                        // address and keeps the old bit.
                                                                        String[] str = cValue.Split('.');
                                                                        int i;
                                                                        if (Int32.TryParse(str[0], out i))
                                                                            data.ModbusAddress = i;
                                                                        if( str.Length > 1)
                                                                            if (Int32.TryParse(str[1], out i))
                                                                                data.ModbusAddressBit = i;
                                                                    }
                                                                    else
                                                                        if (col == frm.colVarType)
                                                                        {
                                                                            data.VarType = cValue;                                                                            
                                                                        }
                // Reached for every column handled in this method, including language columns.
                // Subclasses that handle a column themselves and return without calling this
                // method do not raise the event for it.
                LandeTec.Utils.CallDelegateThreadSafe(frm.OnUpdatedItem, new object[] { frm, data });
            }

            /// <summary>
            /// Formats a number with the given decimals only when nothing is lost. With '.' as the
            /// decimal separator, 5 with 2 decimals gives "5.00", but 1.234 with 1 decimal reads
            /// back as 1.2 and so falls back to "1.234". Results longer than 20 characters, such as
            /// 1e30 with "F0", also fall back to the default ToString.
            /// </summary>
            protected static string GetDoubleAsStringForUI(double value, int Decimals)
            {
                String cRet = value.ToString("F" + Decimals);
                if (cRet.Length > 20)
                    return value.ToString();
                double parsed;
                if (Double.TryParse(cRet, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed) && parsed == value)
                    return cRet;
                else
                    return value.ToString();
            }

            /// <summary>
            /// Turns a stored value into display text. STR is returned as is. An enum value is
            /// replaced by the description of its matching entry. Anything else is parsed as
            /// invariant text and formatted in the current culture.
            /// </summary>
            internal static string FormatParamValueForUI(ShapeInterface_v2 mcxs, string cValue, TUIMenuItem p)
            {
                if (cValue == null)
                    cValue = "";
                if (p.VarType == "STR")
                    return cValue;
                else
                    if (p.HasEnum)
                    {
                        int iVal = 0;
                        if (Int32.TryParse(cValue, out iVal))
                        {
                            // The enum definition is rebuilt from its description text on every
                            // call to find the entry for iVal.
                            string cEnum = mcxs.GetEnumDescr(p, null, true);                            
                            TUIMenuItemEnum e = new TUIMenuItemEnum(cEnum);
                            TUIMenuItemEnum seli = e.GetEnumItemByValue(iVal);
                            return seli.Description;
                        }
                        else
                            return cValue;
                    }
                    else
                    {
                        double value = 0;
                        // Text that is not a number parses as 0, so it is shown as 0 with the
                        // item's decimals.
                        Double.TryParse(cValue, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
                        return GetDoubleAsStringForUI(value, p.Decimals);
                    }                
            }

            /// <summary>
            /// Reverse of FormatParamValueForUI for numbers. It parses with the current culture and
            /// stores invariant text, so with a comma culture "1,5" is stored as "1.5". Text that
            /// does not parse is stored as "0". STR and enum text is passed through.
            /// </summary>
            internal static string ParseParamValueFromUI(string cValue, TUIMenuItem p)
            {
                if (p.VarType == "STR")
                {
                    return cValue;
                }
                else
                    if (p.HasEnum)
                    {
                        return cValue;
                    }
                    else
                    {
                        double d = 0;
                        Double.TryParse(cValue, out d);
                        return d.ToString(CultureInfo.InvariantCulture);
                    }
            }

            /// <summary>
            /// Shows a variable by its label when that label is set and belongs to no other
            /// variable; otherwise it shows the name. An empty reference has no error, and a name
            /// that resolves to no item is kept and marked "Invalid variable".
            /// </summary>
            protected string GetSimplifiedVarName(string cVarName, ref string cError)
            {
                if (String.IsNullOrEmpty(cVarName))
                {
                    cError = null;
                    return cVarName;
                }
                else
                {
                    TUIMenuItem item = mcxs.GetItemByName(cVarName);
                    if (item == null)
                    {
                        cError = "Invalid variable";
                        return cVarName;
                    }
                    else
                    {
                        cError = null;
                        if (String.IsNullOrEmpty(item.Label))
                            return cVarName;
                        else
                        {
                            // A shared label would be ambiguous when converted back, so the name
                            // is shown instead.
                            List<TUIMenuItem> lsttmp = mcxs.GetAllVars();
                            foreach (TUIMenuItem x in lsttmp)
                            {
                                if (x != item && (x.Label == item.Label))
                                    return cVarName;
                            }
                            return item.Label;
                        }
                    }
                }
            }

            /// <summary>
            /// Converts display text back to a variable name. Text that already names an item is
            /// kept. A label owned by exactly one variable becomes that variable's name. For
            /// example, typing a unique label "SetP" stores the name of the variable carrying it,
            /// while a label shared by two variables or an unknown text is stored unchanged.
            /// </summary>
            protected string GetUnsimplifyedVarName(string cVarName)
            {
                //already unsimplifyed
                if (mcxs.GetItemByName(cVarName) != null)
                    return cVarName;

                TUIMenuItem itemfoundbylabel = null;
                //search in variables
                foreach (TUIMenuItem candidate in mcxs.GetAllVars())
                    if (candidate.Label == cVarName)
                    {
                        // A second variable with the same label makes the label ambiguous, so the
                        // text is returned as typed.
                        if (itemfoundbylabel != null)
                            return cVarName;
                        itemfoundbylabel = candidate;
                    }

                if (itemfoundbylabel != null)
                    return itemfoundbylabel.VariableName;
                else
                {
                    return cVarName;
                }
            }

            /// <summary>
            /// The display and store conversions of rule expressions both go through TranslateRule:
            /// this read path passes 1 and GetUnsimplifiedExpr passes 0. Error is not assigned, so
            /// any stored error for the cell remains.
            /// </summary>
            protected string GetSimplifiedExpr(string cExpr, ref string Error)
            {
                return ConversionBasic.TranslateRule(mcxs, cExpr, 1);
            }

            protected string GetUnsimplifiedExpr(string cExpr)
            {
                return ConversionBasic.TranslateRule(mcxs, cExpr, 0);
            }

            /// <summary>
            /// Opens the single-parameter editor for the current row, but only when the menu was
            /// opened on this adapter's grid and the row is a parameter. After a confirmed edit the
            /// row is redrawn and OnUpdatedItem is raised.
            /// </summary>
            public void mnuEdit_Click(object sender, EventArgs e)
            {
                Control sdr = Utils.GetContextMenuTarget(sender);
                if (!(sdr is DataGridView))
                    return;
                if (sdr != grd)
                    return;
                if (grd.CurrentCell == null)
                    return;

                TUIMenuItem itm = lst[grd.CurrentCell.RowIndex];
                if (itm.IsParam)
                {
                    frmEditParam fe = new frmEditParam();
                    fe.ShowIcon = false;
                    if (fe.EditSingleParam(mcxs, itm, "EN"))
                    {
                        grd.InvalidateRow(grd.CurrentCell.RowIndex);
                        LandeTec.Utils.CallDelegateThreadSafe(frm.OnUpdatedItem, new object[] { frm, itm });
                    }
                }
            }

            /// <summary>
            /// Opens the variable picker for the current cell, seeded with the variable name stored
            /// for that column. Only I/O function rows (override and calibration columns) and I/O
            /// pin rows (the listed reference columns) are handled; other rows and columns return
            /// without a dialog.
            /// </summary>
            public void mnuSelectVar_Click(object sender, EventArgs e)
            {
                Control sdr = Utils.GetContextMenuTarget(sender);
                if (!(sdr is DataGridView))
                    return;
                DataGridView grid = (DataGridView)sdr;

                if (grid.ReadOnly)
                    return;
                if (grid.CurrentCell == null)
                    return;

                DataGridViewColumn col = grid.CurrentCell.OwningColumn;
                
                TUIMenuItem itm = lst[grid.CurrentRow.Index];
                string str ="";
                if (itm is TUIMenuItemIO)
                {
                    TUIMenuItemIO pi = (TUIMenuItemIO)itm;
                    if (col == frm.colOverride)
                        str = pi.OverrideVar;
                    else
                        if (col == frm.colCal)
                            str = pi.CalibrationVar;
                        else
                            return;
                }
                else
                    if (itm is TUIMenuItemIOConfigGrid.TUIMenuItemIOConfig)
                    {
                        ShapeInterface_v2.TIOConfig cfg = ((TUIMenuItemIOConfigGrid.TUIMenuItemIOConfig)itm).cfg;
                        if (col == frm.colOverride)
                            str = cfg.OverrideVar;
                        else
                            if (col == frm.colCal)
                                str = cfg.CalibrationVar;
                            else
                                if (col == frm.colDefPolarity)
                                    str = cfg.PolarityVar;
                                else
                                    if (col == frm.colDescr)
                                        str = cfg.DynamicFunction;
                                    else
                                        if (col == frm.colDefType)
                                            str = cfg.DynamicIOTypeConfig;
                                        else
                                            if (col == frm.colMin)
                                                str = cfg.MinValueVar;
                                            else
                                                if (col == frm.colMax)
                                                    str = cfg.MaxValueVar;
                                                else
                                                    if (col == frm.colStatusVar)
                                                        str = cfg.StatusVar;
                                                    else
                                                        return;
                    }
                    else
                        return;

                // Assigning Cell.Value goes through CellValuePushed and SetPropertyValue, so the
                // picked name is stored by the same code as a typed value.
                TSelectVariableForm f = new TSelectVariableForm();
                DialogResult dr = f.ShowVarListSingleSelection(mcxs, ref str);
                if (dr == System.Windows.Forms.DialogResult.OK)
                {
                    grid.CurrentCell.Value = str;
                }
            }
            /// <summary>
            /// Index of the first per-language column, or -1 when there are none. The language
            /// columns are always added after all designer columns.
            /// </summary>
            private int grd_ML_Start = -1;
            /// <summary>
            /// Rebuilds the language columns when needed, recomputes overlapping Modbus registers,
            /// and then redraws through the base method. Language columns are dropped when the
            /// language count changed or the global setting is off. For example, with the 25
            /// designer columns and 3 languages the start index is 25, and a fourth language gives
            /// 28 - 25 = 3 ≠ 4, which rebuilds them.
            /// </summary>
            public override void RefreshGrid()
            {
                {
                    if (grd_ML_Start > 0)
                    {
                        if (grd.Columns.Count - grd_ML_Start != mcxs.LanguageList.Count || (!Program.GlobalConfig.ShowMLColumn))
                        {
                            while (grd.Columns.Count > grd_ML_Start)
                                grd.Columns.RemoveAt(grd_ML_Start);
                            grd_ML_Start = -1;
                        }
                    }
                    if (ShowMLColumn)
                        if (grd_ML_Start < 0)
                        {
                            // Each new column carries its LanguageElement in Tag, and
                            // GetPropertyValue and SetPropertyValue route on that Tag.
                            grd_ML_Start = grd.Columns.Count;
                            for (int i = 0; i < mcxs.LanguageList.Count; i++)
                            {
                                DataGridViewTextBoxColumn pp = new DataGridViewTextBoxColumn();
                                pp.HeaderText = mcxs.LanguageList[i].Name;
                                pp.SortMode = DataGridViewColumnSortMode.NotSortable;
                                pp.Resizable = DataGridViewTriState.True;
                                pp.Tag = mcxs.LanguageList[i];
                                grd.Columns.Add(pp);
                            }
                        }
                        else
                        {
                            // When the columns already exist only their headers are refreshed,
                            // which follows renamed languages.
                            for (int i = 0; i < mcxs.LanguageList.Count; i++)
                            {
                                grd.Columns[grd_ML_Start + i].HeaderText = mcxs.LanguageList[i].Name;
                            }
                        }
                }

                // Overlapping Modbus addresses are only computed for devices that are not AK2. For
                // those devices the duplicate list keeps its previous contents.
                if (!UsefulFunctions.isAK2Device(mcxs.mcxData))
                {
                    HasDuplicatedModbus.Clear();
                    List<int> AllMBAddr = new List<int>();

                    foreach (TUIMenuItem p in mcxs.GetAllVars())
                    {
                        // Each register is encoded as address × 100 + bit. For example, address 10
                        // bit 3 gives 1003. Types larger than 2 bytes also take the next register
                        // (1103), and types larger than 4 bytes also take the one after it (1203).
                        AddMBAddr(AllMBAddr, p.ModbusAddress * 100 + p.ModbusAddressBit, p);
                        int typesize = TypeEnum.GetTypeByteSize(p.VarType);
                        if (TypeEnum.IsBit(p.VarType))
                            typesize = 1;
                        if (typesize > 2)
                            AddMBAddr(AllMBAddr, (p.ModbusAddress + 1) * 100 + p.ModbusAddressBit, p);
                        if (typesize > 4)
                            AddMBAddr(AllMBAddr, (p.ModbusAddress + 2) * 100 + p.ModbusAddressBit, p);
                    }
                }

                base.RefreshGrid();
            }

            /// <summary>
            /// Items found to share a register with an earlier item in the last scan. The first
            /// item to use a register is not added.
            /// </summary>
            private List<TUIMenuItem> HasDuplicatedModbus = new List<TUIMenuItem>();
            /// <summary>
            /// Records one register key. Keys below 1, such as address 0 bit 0, are ignored. A key
            /// seen before marks the item as duplicated and returns true.
            /// </summary>
            private bool AddMBAddr(List<int> AllMBAddr, int addr, TUIMenuItem x)
            {
                if (addr < 1)
                    return false;
                if (AllMBAddr.Contains(addr))
                {
                    if (!HasDuplicatedModbus.Contains(x))
                        HasDuplicatedModbus.Add(x);
                    return true;
                }
                else
                {
                    AllMBAddr.Add(addr);
                    return false;
                }
            }

            /// <summary>
            /// New rows in the generic grid are empty string items created in the model.
            /// </summary>
            protected override TUIMenuItem CreateNew()
            {
                TUIMenuItemString p = mcxs.CreateString("", "");
                return p;
            }

            /// <summary>
            /// Removes the item from the model, found by its variable name, before the base method
            /// removes it from the list.
            /// </summary>
            protected override void DeleteItem(int iPos)
            {
                mcxs.RemoveItem(mcxs.GetItemByName(Data[iPos].VariableName));
                base.DeleteItem(iPos);
            }
        }

        #endregion

        #region setup -------------------------------------

        /// <summary>
        /// Grid for string items. The new-row behaviour matches the generic grid.
        /// </summary>
        private class TUIMenuItemStringGrid : TUIMenuItemGenericGrid
        {
            protected override TUIMenuItem CreateNew()
            {
                TUIMenuItemString p = mcxs.CreateString("", "");
                return p;
            }
        }

        /// <summary>
        /// Grid for I/O functions. Every row must be a TUIMenuItemIO, because the overrides cast
        /// without a check. It adds columns for I/O type, polarity, priority, preferred pin,
        /// calibration and override, and passes all other columns to the generic grid.
        /// </summary>
        private class TUIMenuItemVIOGrid : TUIMenuItemGenericGrid
        {
            /// <summary>
            /// Category this grid was created for. It decides how polarity text maps to numbers and
            /// which kind of function Add creates.
            /// </summary>
            public IOCategoryEnum IOCategory;

            /// <summary>
            /// Chooses how each I/O column is edited. The default type list shows descriptions
            /// only, and the polarity list offers "N.O." and "N.C.".
            /// </summary>
            protected override TEditMode EditValue(TUIMenuItem data, DataGridViewRow row, DataGridViewColumn col, ref List<string> Values, ref List<string> Texts)
            {
                TUIMenuItemIO p = (TUIMenuItemIO)data;
                if (col == frm.colDefType)
                {
                    List<TUIMenuItemIOType> ltyp = GetSupportedIOList(p);
                    Values = new List<string>();
                    foreach (TUIMenuItemIOType s in ltyp)
                        Values.Add(s.Description);
                    return TEditMode.ListBox;
                }
                else
                    if (col == frm.colSupportedIO)
                    {
                        // The supported-types cell is edited in a dialog right here. On confirm
                        // the new list is stored and OnUpdatedItem is raised, and Custom stops the
                        // grid from opening its own editor.
                        string s = p.SupportedIOTypes;
                        frmSelectIOType f = new frmSelectIOType();
                        if (f.UpdateIOTypeSelection(mcxs.SupportedIOTypes.SubItems, p.IOCategory, ref s))
                        {
                            p.SupportedIOTypes = s;
                            LandeTec.Utils.CallDelegateThreadSafe(frm.OnUpdatedItem, new object[] { frm, data });
                        }
                        return TEditMode.Custom;
                    }
                    else
                        if (col == frm.colDefPolarity)
                        {
                            Values = new List<string>() { "N.O.", "N.C." };
                            return TEditMode.ListBox;
                        }
                        else
                            return base.EditValue(data, row, col, ref Values, ref Texts);
            }

            /// <summary>
            /// Shows the I/O-specific columns. Min and Max become default limits for analog inputs
            /// only, and other columns or categories fall through to the generic grid.
            /// </summary>
            protected override string GetPropertyValue(TUIMenuItem d, DataGridViewRow row, DataGridViewColumn col, ref string Error)
            {
                TUIMenuItemIO p = (TUIMenuItemIO)d;
                if (col == frm.colMin && p.IOCategory == IOCategoryEnum.AI)
                    return GetDoubleAsStringForUI(p.DefaultMin, p.Decimals);
                else
                    if (col == frm.colMax && p.IOCategory == IOCategoryEnum.AI)
                    {
                        if( p.DefaultMin > p.DefaultMax)
                            Error = "Max value must be higher than min value";
                        else
                            Error = null;
                        return GetDoubleAsStringForUI(p.DefaultMax, p.Decimals);
                    }
                    else
                        if (col == frm.colCal && p.IOCategory == IOCategoryEnum.AI)
                            return GetSimplifiedVarName(p.CalibrationVar, ref Error);
                        else
                            if (col == frm.colOverride && p.IsOutput)
                                return GetSimplifiedVarName(p.OverrideVar, ref Error);
                            else
                                if (col == frm.colDefPolarity && (p.IOCategory == IOCategoryEnum.DI || p.IOCategory == IOCategoryEnum.DO))
                                {
                                    // Polarity text depends on this grid's IOCategory, not on the
                                    // item's. For DI, 0 is "N.C." and anything else "N.O."; for
                                    // other categories, 1 is "N.C." and anything else "N.O.".
                                    if (IOCategory == IOCategoryEnum.DI)
                                    {
                                        if (p.DefaultPolarity == 0)
                                            return "N.C.";
                                        else
                                            return "N.O.";

                                    }
                                    else
                                    {
                                        if (p.DefaultPolarity == 1)
                                            return "N.C.";
                                        else
                                            return "N.O.";
                                    }                                    
                                }
                                else
                                    if (col == frm.colPriority)
                                        return p.Priority.ToString();
                                    else
                                        if (col == frm.colPrefPin)
                                            return p.PreferredPin.ToString();
                                        else
                                            if (col == frm.colDefType)
                                            {
                                                // Shows the default type's description, or an empty
                                                // cell when the name resolves to nothing. It is
                                                // marked invalid when both lists are set and the
                                                // type is not among the supported ones.
                                                TUIMenuItem itm = mcxs.GetItemByName(p.DefaultIOType);
                                                if (!String.IsNullOrEmpty(p.DefaultIOType) && !String.IsNullOrEmpty(p.SupportedIOTypes))
                                                {
                                                    // Wrapping both sides in ';' matches whole entries,
                                                    // so with "T1;T12" a default of "T1" is found as
                                                    // ";T1;" and is not confused with "T12".
                                                    if ((";" + p.SupportedIOTypes + ";").Contains(";" + p.DefaultIOType + ";"))
                                                        Error = null;
                                                    else
                                                        Error = "Invalid type";
                                                }
                                                else
                                                    Error = null;
                                                return (itm == null) ? "" : itm.Description;
                                            }
                                            else
                                                if (col == frm.colSupportedIO)
                                                {
                                                    // Lists the description of each supported type, each
                                                    // followed by ';'. Names that do not resolve to an
                                                    // I/O type are shown as typed and mark the cell
                                                    // "Invalid I/O type".
                                                    string str = "";
                                                    Error = null;
                                                    if (!String.IsNullOrEmpty(p.SupportedIOTypes))
                                                    {
                                                        String[] pio = p.SupportedIOTypes.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                                                        foreach (string s in pio)
                                                        {
                                                            TUIMenuItem item = mcxs.GetItemByName(s);
                                                            if (item is TUIMenuItemIOType)
                                                                str += item.Description + ";";
                                                            else
                                                            {
                                                                str += s + ";";
                                                                Error = "Invalid I/O type";
                                                            }
                                                        }
                                                    }
                                                    return str;
                                                }
                                                else
                                                    return base.GetPropertyValue(d, row, col, ref Error);
            }

            /// <summary>
            /// Writes I/O-specific columns. The branches here return without calling the base
            /// method, so OnUpdatedItem is raised only for the columns passed on to it.
            /// </summary>
            protected override void SetPropertyValue(TUIMenuItem d, DataGridViewRow row, DataGridViewColumn col, string cValue)
            {
                TUIMenuItemIO p = (TUIMenuItemIO)d;
                if (col == frm.colMin)
                {
                    double d2;
                    if (Double.TryParse(cValue, out d2))
                        p.DefaultMin = d2;
                }
                else
                    if (col == frm.colMax)
                    {
                        double d2;
                        if (Double.TryParse(cValue, out d2))
                            p.DefaultMax = d2;
                    }
                    else
                        if (col == frm.colCal)
                            p.CalibrationVar = GetUnsimplifyedVarName(cValue);
                        else
                            if (col == frm.colOverride)
                                p.OverrideVar = GetUnsimplifyedVarName(cValue);
                            else
                                if (col == frm.colDefPolarity)
                                {
                                    // Reverses the mapping in GetPropertyValue. For DI, "N.C."
                                    // stores 0; for other categories, "N.C." stores 1.
                                    if (IOCategory == IOCategoryEnum.DI)
                                    {
                                        if (cValue == "N.C.")
                                            p.DefaultPolarity = 0;
                                        else
                                            p.DefaultPolarity= 1;

                                    }
                                    else
                                    {
                                        if (cValue == "N.C.")
                                            p.DefaultPolarity = 1;
                                        else
                                            p.DefaultPolarity = 0;
                                    }
                                }
                                else
                                    if (col == frm.colPriority)
                                    {
                                        int i;
                                        if (Int32.TryParse(cValue, out i))
                                            p.Priority = i;
                                    }
                                    else
                                        if (col == frm.colPrefPin)
                                        {
                                            int i;
                                            if (Int32.TryParse(cValue, out i))
                                                p.PreferredPin = i;
                                        }
                                        else
                                            if (col == frm.colDefType)
                                            {
                                                // The popup returns a description. It is matched
                                                // against the model's I/O types with the same output
                                                // direction, the last match wins, and no match or
                                                // empty text clears DefaultIOType.
                                                string s = null;
                                                if(!String.IsNullOrEmpty(cValue))
                                                    foreach (TUIMenuItem pio in mcxs.SupportedIOTypes.SubItems)
                                                    {
                                                        if (cValue == pio.Description && p.IsOutput == ((TUIMenuItemIOType)pio).IsOutput)
                                                            s = pio.VariableName;
                                                    }
                                                p.DefaultIOType = s;
                                            }
                                            else
                                                if (col == frm.colSupportedIO)
                                                {
                                                    // Only clearing works by typing, for example with
                                                    // Delete. Setting the list goes through the dialog
                                                    // in EditValue.
                                                    if( String.IsNullOrEmpty(cValue))
                                                        p.SupportedIOTypes = null;
                                                }
                                                else
                                                    base.SetPropertyValue(d, row, col, cValue);
            }

            /// <summary>
            /// Adds a new I/O function of the grid's category. With the category Undefined, nothing
            /// is created, so Add does nothing.
            /// </summary>
            protected override TUIMenuItem CreateNew()
            {
                if (IOCategory > IOCategoryEnum.Undefined)
                {
                    TUIMenuItemIO p = mcxs.CreateIOFunction(IOCategory, "");
                    return p;
                }
                else
                    return null;
            }

            /// <summary>
            /// Types offered for a function. These are the names in SupportedIOTypes (separated by
            /// ',' or ';') that resolve to I/O types, for example "T1,T2;T3" gives up to three.
            /// When the list is empty, all model types with the same output direction are offered.
            /// </summary>
            private List<TUIMenuItemIOType> GetSupportedIOList(TUIMenuItemIO p)
            {
                List<TUIMenuItemIOType> ltyp = new List<TUIMenuItemIOType>();
                if (!String.IsNullOrEmpty(p.SupportedIOTypes))
                {
                    String[] pio = p.SupportedIOTypes.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in pio)
                    {
                        TUIMenuItem item = mcxs.GetItemByName(s);
                        if (item is TUIMenuItemIOType)
                            ltyp.Add((TUIMenuItemIOType)item);
                    }
                }
                else
                {
                    foreach (TUIMenuItem m in mcxs.SupportedIOTypes.SubItems)
                    {
                        TUIMenuItemIOType iot = (TUIMenuItemIOType)m;
                        if (p.IsOutput == iot.IsOutput)
                            ltyp.Add(iot);
                    }
                }
                return ltyp;
            }
        }

        /// <summary>
        /// Grid for physical I/O pins. Each row wraps one ShapeInterface_v2.TIOConfig in a
        /// TUIMenuItemIOConfig, so the generic columns (decimals, min and max) work on the pin
        /// settings. Function, type, polarity and status can each hold a fixed value or a reference
        /// to a variable.
        /// </summary>
        private class TUIMenuItemIOConfigGrid : TUIMenuItemGenericGrid
        {
            /// <summary>
            /// Category filter the rows were built with. Undefined means all pins, and it also
            /// changes the label text.
            /// </summary>
            public IOCategoryEnum IOCategory;

            /// <summary>
            /// The type popup stores variable names and shows descriptions, and offers only types
            /// the pin's device supports. The function popup starts with an empty entry and lists
            /// functions of the pin's category, plus digital-input functions for analog-input pins.
            /// </summary>
            protected override TEditMode EditValue(TUIMenuItem d, DataGridViewRow row, DataGridViewColumn col, ref List<string> Values, ref List<string> Texts)
            {
                ShapeInterface_v2.TIOConfig p = ((TUIMenuItemIOConfig)d).cfg;
                if (col == frm.colDefType)
                {
                    List<TUIMenuItemIOType> ltyp = GetSupportedIOList(p);
                    Values = new List<string>();
                    Texts = new List<string>();
                    foreach (TUIMenuItemIOType s in ltyp)
                    {
                        Values.Add(s.VariableName);
                        Texts.Add(s.Description);
                    }
                    return TEditMode.ListBox;
                }
                else
                    if (col == frm.colDescr)
                    {
                        List<TUIMenuItemIO> all = mcxs.GetAllIOFunctions();
                        Values = new List<string>();
                        Texts = new List<string>();
                        Values.Add("");
                        Texts.Add("");
                        foreach (TUIMenuItemIO s2 in all)
                            if (s2.IOCategory == p.IOCategory || (s2.IOCategory == IOCategoryEnum.DI && p.IOCategory == IOCategoryEnum.AI) )
                            {
                                Texts.Add(s2.Description);
                                Values.Add(s2.VariableName);
                            }
                        return TEditMode.ListBox;
                    }
                    else
                        if (col == frm.colDefPolarity)
                        {
                            Values = new List<string>() { "N.O.", "N.C." };
                            return TEditMode.ListBox;
                        }
                        else
                            return base.EditValue(d, row, col, ref Values, ref Texts);
            }

            /// <summary>
            /// Shows pin settings. References to variables appear as labels through
            /// GetSimplifiedVarName, and known I/O types or functions appear by their descriptions.
            /// </summary>
            protected override string GetPropertyValue(TUIMenuItem d, DataGridViewRow row, DataGridViewColumn col, ref string Error)
            {
                ShapeInterface_v2.TIOConfig p = ((TUIMenuItemIOConfig)d).cfg;
                if (col == frm.colLabel)
                {
                    // The label column shows the pin. With the category Undefined it shows
                    // PinDescr; otherwise it shows "module.pin" for expansion modules, for example
                    // ModuleIdx 1 and Pin 4 give "1.4", and just the pin for module 0.
                    if (IOCategory == IOCategoryEnum.Undefined)
                        return p.PinDescr;
                    else
                        return ((p.ModuleIdx > 0) ? p.ModuleIdx.ToString() + "." : "") + p.Pin;
                }
                else
                if (col == frm.colCal)
                    return GetSimplifiedVarName(p.CalibrationVar, ref Error);
                else
                    if (col == frm.colOverride)
                        return GetSimplifiedVarName(p.OverrideVar, ref Error);
                    else
                        if (col == frm.colDefPolarity && (p.IOCategory == IOCategoryEnum.DI || p.IOCategory == IOCategoryEnum.DO))
                        {
                            // A pin without a polarity variable shows its fixed polarity. The
                            // mapping matches the I/O function grid but uses the pin's own
                            // category.
                            if (String.IsNullOrEmpty(p.PolarityVar))
                            {
                                Error = null;
                                if (p.IOCategory == IOCategoryEnum.DI)
                                {
                                    if (p.DefaultPolarity == 0)
                                        return "N.C.";
                                    else
                                        return "N.O.";

                                }
                                else
                                {
                                    if (p.DefaultPolarity == 1)
                                        return "N.C.";
                                    else
                                        return "N.O.";
                                }
                            }
                            else
                                return GetSimplifiedVarName(p.PolarityVar, ref Error);
                        }
                        else
                            if (col == frm.colDefType)
                            {
                                // A type name that resolves to an I/O type shows its description
                                // and is marked when the pin's device does not support it. Any
                                // other name is treated as a variable reference.
                                List<TUIMenuItemIOType> ltyp = GetSupportedIOList(p);
                                TUIMenuItem itm = mcxs.GetItemByName(p.DynamicIOTypeConfig);
                                if (itm is TUIMenuItemIOType)
                                {
                                    if (!ltyp.Contains((TUIMenuItemIOType)itm))
                                        Error = "Unsupported type";
                                    else
                                        Error = null;

                                    return itm.Description;
                                }
                                else
                                    return GetSimplifiedVarName(p.DynamicIOTypeConfig, ref Error);
                            }
                            else
                                if (col == frm.colDescr)
                                {
                                    // A function that resolves to an I/O function shows its
                                    // description. Anything else is shown as a variable reference.
                                    TUIMenuItem itm = mcxs.GetItemByName(p.DynamicFunction);
                                    if (itm is TUIMenuItemIO)
                                    {
                                        return itm.Description;
                                    }
                                    else
                                        return GetSimplifiedVarName(p.DynamicFunction, ref Error);
                                }
                                else
                                    if (col == frm.colPercentageMin && p.IOCategory == IOCategoryEnum.AI)
                                    {
                                        return p.PercentageMin.ToString();
                                    }
                                    else
                                        if (col == frm.colPercentageMax && p.IOCategory == IOCategoryEnum.AI)
                                        {
                                            return p.PercentageMax.ToString();
                                        }
                                        else
                                            if (col == frm.colOverRangeVar && p.IOCategory == IOCategoryEnum.AI)
                                            {
                                                return p.OverRange.ToString();
                                            }
                                            else
                                                if (col == frm.colStatusVar)
                                                {
                                                    return GetSimplifiedVarName(p.StatusVar, ref Error);
                                                }
                                                else
                                                    return base.GetPropertyValue(d, row, col, ref Error);
            }

            /// <summary>
            /// Writes pin settings. Choices from the popups arrive as variable names and are
            /// resolved through the model. Columns not handled here fall through to the generic
            /// grid, which also raises OnUpdatedItem.
            /// </summary>
            protected override void SetPropertyValue(TUIMenuItem d, DataGridViewRow row, DataGridViewColumn col, string cValue)
            {
                ShapeInterface_v2.TIOConfig p = ((TUIMenuItemIOConfig)d).cfg;
                if (col == frm.colOverride)
                    p.OverrideVar = GetUnsimplifyedVarName(cValue);
                else
                    if (col == frm.colCal)
                        p.CalibrationVar = GetUnsimplifyedVarName(cValue);
                    else
                        if (col == frm.colDefPolarity)
                        {
                            // Any polarity variable is cleared first. "N.C." or "N.O." then sets a
                            // fixed polarity, and any other text is stored as the polarity
                            // variable.
                            if (p.IOCategory == IOCategoryEnum.DI)
                            {
                                p.PolarityVar = null;

                                if (cValue == "N.C.")
                                    p.DefaultPolarity = 0;
                                else
                                    if (cValue == "N.O.")
                                        p.DefaultPolarity = 1;
                                    else
                                        p.PolarityVar = GetUnsimplifyedVarName(cValue);
                            }
                            else
                            {
                                p.PolarityVar = null;
                                if (cValue == "N.C.")
                                    p.DefaultPolarity = 1;
                                else
                                    if (cValue == "N.O.")
                                        p.DefaultPolarity = 0;
                                    else
                                        p.PolarityVar = GetUnsimplifyedVarName(cValue);
                                
                            }
                        }
                        else
                            if (col == frm.colDefType)
                            {
                                // Text that names no item clears the dynamic type.
                                TUIMenuItem itm = mcxs.GetItemByName(cValue);
                                if (itm != null)
                                    p.DynamicIOTypeConfig = itm.VariableName;
                                else
                                    p.DynamicIOTypeConfig = null;
                            }
                            else
                                if (col == frm.colDescr)
                                {
                                    // Three cases. A name of an I/O function sets the fixed
                                    // DefaultFunction and clears DynamicFunction. A name of any
                                    // other item is stored as DynamicFunction and clears
                                    // DefaultFunction. Text that names no item is matched against
                                    // function descriptions of the pin's category, and no match
                                    // stores null.
                                    TUIMenuItem itm = mcxs.GetItemByName(cValue);
                                    if (itm == null)
                                    {
                                        List<TUIMenuItemIO> all = mcxs.GetAllIOFunctions();
                                        string fn = null;
                                        foreach (TUIMenuItemIO f in all)
                                            if (f.IOCategory == p.IOCategory)
                                            {
                                                if (f.Description == cValue)
                                                    fn = f.VariableName;
                                            }
                                        p.DynamicFunction = fn;
                                    }
                                    else
                                        if (itm is TUIMenuItemIO)
                                        {
                                            p.DynamicFunction = null;
                                            p.DefaultFunction = itm.VariableName;
                                        }
                                        else
                                        {
                                            p.DefaultFunction = null;
                                            p.DynamicFunction = itm.VariableName;
                                        }
                                }
                                else
                                    if (col == frm.colPercentageMin)
                                    {
                                        if (p.IOCategory == IOCategoryEnum.AI)
                                        {
                                            p.PercentageMin = ConversionBasic.GetParamValueF(cValue);
                                        }
                                    }
                                    else
                                        if (col == frm.colPercentageMax)
                                        {
                                            if (p.IOCategory == IOCategoryEnum.AI)
                                            {
                                                p.PercentageMax = ConversionBasic.GetParamValueF(cValue);
                                            }
                                        }
                                        else
                                            if (col == frm.colOverRangeVar)
                                            {
                                                if (p.IOCategory == IOCategoryEnum.AI)
                                                {
                                                    // The checkbox value arrives as "True" or "False".
                                                    // Comparing after ToUpper makes "True" give true and
                                                    // anything else false.
                                                    p.OverRange = cValue.ToString().ToUpper()=="TRUE" ? true : false;
                                                }
                                            }
                                            else
                                                if (col == frm.colStatusVar)
                                                    p.StatusVar = GetUnsimplifyedVarName(cValue);
                                                else
                                                    base.SetPropertyValue(d, row, col, cValue);
            }

            /// <summary>
            /// Same type lookup as in the I/O function grid, for TUIMenuItemIO arguments.
            /// </summary>
            private List<TUIMenuItemIOType> GetSupportedIOList(TUIMenuItemIO p)
            {
                List<TUIMenuItemIOType> ltyp = new List<TUIMenuItemIOType>();
                if (!String.IsNullOrEmpty(p.SupportedIOTypes))
                {
                    String[] pio = p.SupportedIOTypes.Split(new char[] { ',', ';' }, System.StringSplitOptions.RemoveEmptyEntries);
                    foreach (string s in pio)
                    {
                        TUIMenuItem item = mcxs.GetItemByName(s);
                        if (item is TUIMenuItemIOType)
                            ltyp.Add((TUIMenuItemIOType)item);
                    }
                }
                else
                {
                    foreach (TUIMenuItem m in mcxs.SupportedIOTypes.SubItems)
                    {
                        TUIMenuItemIOType iot = (TUIMenuItemIOType)m;
                        if (p.IsOutput == iot.IsOutput)
                            ltyp.Add(iot);
                    }
                }
                return ltyp;
            }


            /// <summary>
            /// Types a pin can take. Types without a BIOS type are dropped. Module 0 pins are
            /// checked against DeviceInfo and module 1 pins against DeviceInfoExp, and pins with
            /// any other ModuleIdx keep every type except those without a BIOS type.
            /// </summary>
            private List<TUIMenuItemIOType> GetSupportedIOList(ShapeInterface_v2.TIOConfig p)
            {
                List<TUIMenuItemIOType> ltyp = new List<TUIMenuItemIOType>();
                foreach (TUIMenuItem m in mcxs.SupportedIOTypes.SubItems)
                {
                    TUIMenuItemIOType iot = (TUIMenuItemIOType)m;
                    bool bok = true;
                    if (iot.BiosType == BiosIOTypeEnum.ioTypeNone)
                        bok= false;
                    else
                        if (p.ModuleIdx == 0 && !mcxs.DeviceInfo.IsIOTypeSupported(p.IOCategory, p.Pin, iot.BiosType))
                            bok = false;
                        else
                            if (p.ModuleIdx == 1 && !mcxs.DeviceInfoExp.IsIOTypeSupported(p.IOCategory, p.Pin, iot.BiosType))
                                bok = false;
                    if( bok)
                        ltyp.Add(iot);
                }
                return ltyp;
            }            

            /// <summary>
            /// Presents one TIOConfig as a TUIMenuItem. Decimals, Min, Max, DynamicMin and
            /// DynamicMax all read and write the cfg fields, so the generic grid columns edit the
            /// pin directly. The min and max strings hold either a number or a variable name.
            /// </summary>
            internal class TUIMenuItemIOConfig : TUIMenuItem
            {
                public ShapeInterface_v2.TIOConfig cfg;

                public TUIMenuItemIOConfig(ShapeInterface_v2.TIOConfig c)
                {
                    this.cfg = c;
                }

                public override int Decimals
                {
                    get { return cfg.Decimals; }
                    set { cfg.Decimals = value; }
                }

                /// <summary>
                /// A min string that starts like a number counts as a fixed limit, so DynamicMin is
                /// null. For example, "-5" gives a null DynamicMin and Min -5, while a variable
                /// name gives DynamicMin equal to that name and Min 0.
                /// </summary>
                public override string DynamicMin
                {
                    get { return IsNumber(cfg.MinValueVar) ? null : cfg.MinValueVar; }
                    set { cfg.MinValueVar = value; }
                }

                /// <summary>
                /// Only looks at the first character: a digit, '-' or '+'.
                /// </summary>
                private bool IsNumber(string s)
                {
                    if (String.IsNullOrEmpty(s) || s.Length < 1)
                        return false;
                    else
                        if (Char.IsDigit(s[0]) || (s[0] == '-') || (s[0] == '+'))
                            return true;
                        else
                            return false;
                }
                
                public override string DynamicMax
                {
                    get { return IsNumber(cfg.MaxValueVar) ? null : cfg.MaxValueVar; }
                    set { cfg.MaxValueVar = value; }
                }

                /// <summary>
                /// Parses MinValueVar as invariant text. A variable name or an empty string reads
                /// as 0.
                /// </summary>
                public override double Min
                {
                    get
                    {
                        double ret;
                        if (Double.TryParse(cfg.MinValueVar, NumberStyles.Float, CultureInfo.InvariantCulture, out ret))
                            return ret;
                        else
                            return 0;
                    }
                    // Overwrites the same string that DynamicMin uses, so setting a number
                    // replaces any variable reference.
                    set
                    {
                        cfg.MinValueVar = GetDoubleAsNormalizedString(value, cfg.Decimals);
                    }
                }

                public override double Max
                {
                    get
                    {
                        double ret;
                        if (Double.TryParse(cfg.MaxValueVar, NumberStyles.Float, CultureInfo.InvariantCulture, out ret))
                            return ret;
                        else
                            return 0;
                    }
                    set
                    {
                        cfg.MaxValueVar = GetDoubleAsNormalizedString(value, cfg.Decimals);
                    }
                }
            }
        }

        /// <summary>
        /// Grid for enum items. It adds nothing to the generic grid.
        /// </summary>
        private class TUIMenuItemEnumGrid : TUIMenuItemGenericGrid
        {
        }

        #endregion

        public TUIMenuItemDataGrid()
        {
            InitializeComponent();
        }

        #region public stuffs -------------------------------

        /// <summary>
        /// Passes through to the inner grid's background.
        /// </summary>
        public Color BackgroundColor
        {
            get { return grd.BackgroundColor; }
            set { grd.BackgroundColor = value; }
        }

        /// <summary>
        /// Recomputes the language columns, duplicates and row count before the normal repaint.
        /// </summary>
        public override void Refresh()
        {
            if (eg != null)
                eg.RefreshGrid();
            base.Refresh();
        }

        /// <summary>
        /// Sets up the control for string items. Add and Remove are visible only in developer mode,
        /// and then the name, unit and functionality columns become editable.
        /// </summary>
        internal void SetupStringGrid(ShapeInterface_v2 mcxs, List<TUIMenuItem> lst, bool Developer)
        {
            if (eg == null)
            {
                eg = new TUIMenuItemStringGrid();
                eg.frm = this;
                eg.DataGrid = grd;
                eg.SetupGrid();

                // Menu handlers are wired only when the adapter is first created, so repeated
                // Setup calls do not stack handlers.
                mnuGrid_Find.Click += eg.mnuFind_Click;
                mnuGrid_FindNext.Click += eg.mnuFindNext_Click;
                mnuGrid_Delete.Click += eg.mnuDelete_Click;
                mnuGrid_Add.Click += eg.mnuAdd_Click;
                mnuGrid_Edit.Click += eg.mnuEdit_Click;
                mnuGrid_SelectVar.Click += eg.mnuSelectVar_Click;
            }

            Utils.SetMenuVisibility(mnuGrid_Add, Developer);
            Utils.SetMenuVisibility(mnuGrid_Delete, Developer);

            colDescr.Visible = true;
            colVariableName.Visible = Developer;
            colUnit.ReadOnly = !Developer;
            colVariableName.ReadOnly = !Developer;
            colFunctionality.ReadOnly = !Developer;

            eg.mcxs = mcxs;
            eg.Data = lst;
            eg.ShowMLColumn = Program.GlobalConfig.ShowMLColumn;
            eg.RefreshGrid();
        }

        /// <summary>
        /// Sets up the control for enum items. The value column is moved first and frozen, and name
        /// and visibility are editable only in developer mode.
        /// </summary>
        internal void SetupEnumGrid(ShapeInterface_v2 mcxs, List<TUIMenuItem> lst, bool Developer)
        {
            if (eg == null)
            {
                eg = new TUIMenuItemEnumGrid();
                eg.frm = this;
                eg.DataGrid = grd;
                eg.SetupGrid();

                mnuGrid_Find.Click += eg.mnuFind_Click;
                mnuGrid_FindNext.Click += eg.mnuFindNext_Click;
                mnuGrid_Delete.Click += eg.mnuDelete_Click;
                mnuGrid_Add.Click += eg.mnuAdd_Click;
                mnuGrid_Edit.Click += eg.mnuEdit_Click;
                mnuGrid_SelectVar.Click += eg.mnuSelectVar_Click;
            }

            colDescr.Visible = true;
            colVariableName.Visible = Developer;
            colLabel.Visible = true;
            colVisiblity.Visible = true;
            colAccLevelW.Visible = true;
            colValue.Visible = true;
            // Frozen with display index 0, the value column stays in view while the other columns
            // scroll horizontally.
            colValue.Frozen = true;
            colValue.DisplayIndex = 0;

            colVariableName.ReadOnly = !Developer;
            colVisiblity.ReadOnly = !Developer;
            grd.AutoResizeColumnHeadersHeight();

            eg.mcxs = mcxs;
            eg.Data = lst;
            eg.ShowMLColumn = Program.GlobalConfig.ShowMLColumn;
            eg.RefreshGrid();
        }


        /// <summary>
        /// Sets up the control for I/O functions of one category. Column visibility depends on the
        /// application type, the category and developer mode. The value column is renamed "Index"
        /// because it shows FunctionID, and Min and Max show the default limits.
        /// </summary>
        internal void SetupVIOGrid(ShapeInterface_v2 mcxs, IOCategoryEnum IOCategory, List<TUIMenuItem> lst, bool Developer)
        {
            if (eg == null)
            {
                eg = new TUIMenuItemVIOGrid();
                eg.frm = this;
                ((TUIMenuItemVIOGrid)eg).IOCategory = IOCategory;
                eg.DataGrid = grd;
                eg.SetupGrid();

                mnuGrid_Find.Click += eg.mnuFind_Click;
                mnuGrid_FindNext.Click += eg.mnuFindNext_Click;
                mnuGrid_Delete.Click += eg.mnuDelete_Click;
                mnuGrid_Add.Click += eg.mnuAdd_Click;
                mnuGrid_Edit.Click += eg.mnuEdit_Click;
                mnuGrid_SelectVar.Click += eg.mnuSelectVar_Click;
            }
            
            Utils.SetMenuVisibility(mnuGrid_Add, Developer);
            Utils.SetMenuVisibility(mnuGrid_Delete, Developer);
            Utils.SetMenuVisibility(mnuGrid_Edit, Developer);
            Utils.SetMenuVisibility(mnuGrid_SelectVar, Developer);

            // Many columns are shown only for developers on application types at or after
            // CloseControlFamily in the enum's order.
            bool bD = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && Developer;
            colDecimals.Visible = mcxs.ApplicationType == ConversionTypeEnum.PC550Family && Developer;
            // Units apply only to analog categories.
            colUnit.Visible = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && (IOCategory == IOCategoryEnum.AI || IOCategory == IOCategoryEnum.AO);
            colMin.Visible = bD && IOCategory == IOCategoryEnum.AI;
            colMax.Visible = bD && IOCategory == IOCategoryEnum.AI;
            colSupportedIO.Visible = bD;
            colDefType.Visible = colSupportedIO.Visible;
            colDefPolarity.Visible = bD && (IOCategory == IOCategoryEnum.DI || IOCategory == IOCategoryEnum.DO);
            colVariableName.Visible = Developer;
            colFunctionality.Visible = true;
            colPriority.Visible = bD;
            colPrefPin.Visible = bD;
            colCal.Visible = mcxs.ApplicationType > ConversionTypeEnum.CloseControlFamily && IOCategory == IOCategoryEnum.AI && Developer;
            colOverride.Visible = mcxs.ApplicationType > ConversionTypeEnum.CloseControlFamily && (IOCategory == IOCategoryEnum.AO || IOCategory == IOCategoryEnum.DO) && Developer;
            colLabel.Visible = true;
            colDescr.Visible = true;
            colValue.Visible = true;
            colValue.Frozen = true;
            colValue.DisplayIndex = 0;
            colValue.HeaderText = "Index";
            colMin.HeaderText = "DefMin";
            colMax.HeaderText = "DefMax";
            colVisiblity.Visible = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && Developer;
            colFunctionality.Visible = Developer;

            colUnit.ReadOnly = !Developer;
            colVariableName.ReadOnly = !Developer;
            colFunctionality.ReadOnly = true;
            colVisiblity.ReadOnly = true;

            eg.mcxs = mcxs;
            eg.Data = lst;
            eg.ShowMLColumn = Program.GlobalConfig.ShowMLColumn;
            eg.RefreshGrid();
        }
        /// <summary>
        /// Sets up the control for physical pins. The rows are built here from the model's I/O
        /// configuration and coloured by module. Only Select var is wired, Find and Find next are
        /// hidden, and language columns are never added.
        /// </summary>
        internal void SetupIOConfigGrid(ShapeInterface_v2 mcxs, IOCategoryEnum IOCategory, bool Developer)
        {
            if (eg == null)
            {
                eg = new TUIMenuItemIOConfigGrid();
                eg.frm = this;
                ((TUIMenuItemIOConfigGrid)eg).IOCategory = IOCategory;
                eg.DataGrid = grd;
                eg.SetupGrid();

                // Add, Delete and Edit are not wired for pin rows, so pins can only be edited, not
                // created or removed, from this grid.
                mnuGrid_SelectVar.Click += eg.mnuSelectVar_Click;
            }

            Utils.SetMenuVisibility(mnuGrid_SelectVar, Developer);

            Utils.SetMenuVisibility(mnuGrid_Find, false);
            Utils.SetMenuVisibility(mnuGrid_FindNext, false);

            bool bD = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && Developer;
            // Decimals, percentages and over-range are analog-input settings used by application
            // types up to CloseControlFamily.
            colDecimals.Visible = mcxs.ApplicationType <= ConversionTypeEnum.CloseControlFamily && Developer && IOCategory == IOCategoryEnum.AI;            
            colPercentageMin.Visible = mcxs.ApplicationType <= ConversionTypeEnum.CloseControlFamily && ( IOCategory == IOCategoryEnum.AI );
            // Only CloseControlFamily shows both range percentages. Other types show a single "%"
            // column and leave the max column's visibility as it was.
            if (mcxs.ApplicationType == ConversionTypeEnum.CloseControlFamily)
            {
                colPercentageMin.HeaderText = "Range Min %";
                colPercentageMax.Visible = mcxs.ApplicationType <= ConversionTypeEnum.CloseControlFamily && (IOCategory == IOCategoryEnum.AI);
            }
            else
            {
                colPercentageMin.HeaderText = "%";
            }
            colOverRangeVar.Visible = IOCategory == IOCategoryEnum.AI && mcxs.ApplicationType <= ConversionTypeEnum.CloseControlFamily && Developer;
            colUnit.Visible = mcxs.ApplicationType == ConversionTypeEnum.PC550Family && (IOCategory == IOCategoryEnum.AI || IOCategory == IOCategoryEnum.AO);
            colMin.Visible = IOCategory == IOCategoryEnum.AI;
            colMax.Visible = IOCategory == IOCategoryEnum.AI;
            colDefType.Visible = true;
            colDefPolarity.Visible = IOCategory == IOCategoryEnum.DI || IOCategory == IOCategoryEnum.DO;
            colVariableName.Visible = false;
            colCal.Visible = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && IOCategory == IOCategoryEnum.AI && Developer;
            colOverride.Visible = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && (IOCategory == IOCategoryEnum.AO || IOCategory == IOCategoryEnum.DO) && Developer;
            colFunctionality.Visible = false;
            colLabel.Visible = true;
            colDescr.Visible = true;
            colDescr.HeaderText = "Function";
            colStatusVar.Visible = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily;

            // The pin label is derived from the configuration and cannot be typed.
            colLabel.ReadOnly = true;
            colLabel.HeaderText = "Pin";
            colLabel.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            colDefType.HeaderText = "Type";

            
            colUnit.ReadOnly = !Developer;
            colDecimals.ReadOnly = colUnit.ReadOnly;
            colCal.ReadOnly = colUnit.ReadOnly;
            colOverride.ReadOnly = colUnit.ReadOnly;
            colStatusVar.ReadOnly = colUnit.ReadOnly;

            // The category Undefined takes every pin. Otherwise only pins of the grid's category
            // are wrapped as rows.
            List<TUIMenuItem> l = new List<TUIMenuItem>();
            foreach (ShapeInterface_v2.TIOConfig c in mcxs.IOConfiguration)
                if (IOCategory == IOCategoryEnum.Undefined || c.IOCategory == IOCategory)
                {
                    TUIMenuItemIOConfigGrid.TUIMenuItemIOConfig ioc = new TUIMenuItemIOConfigGrid.TUIMenuItemIOConfig(c);
                    l.Add(ioc);
                }

            eg.mcxs = mcxs;
            eg.Data = l;
            eg.ShowMLColumn = false;
            // Must run after Data is assigned, because that creates the rows. The row colour marks
            // expansion pins, and SetError uses it to pick the invalid colour.
            for (int i = 0; i < grd.RowCount; i++)
            {
                DataGridViewRow row = grd.Rows[i];
                if (((TUIMenuItemIOConfigGrid.TUIMenuItemIOConfig)l[i]).cfg.ModuleIdx == 0)
                    row.DefaultCellStyle.BackColor = TColorTheme.ColorTheme.IOConfigRow;
                else
                    row.DefaultCellStyle.BackColor = TColorTheme.ColorTheme.IOConfigRowExp;
            }
            eg.RefreshGrid();
        }

        /// <summary>
        /// Sets up the generic parameter grid with all value, limit, address and access columns
        /// visible. Structural columns can be edited only in developer mode.
        /// </summary>
        internal void SetupParamGrid(ShapeInterface_v2 mcxs, List<TUIMenuItem> lst, bool Developer)
        {
            if (eg == null)
            {
                eg = new TUIMenuItemGenericGrid();
                eg.frm = this;
                eg.DataGrid = grd;
                eg.SetupGrid();

                mnuGrid_Find.Click += eg.mnuFind_Click;
                mnuGrid_FindNext.Click += eg.mnuFindNext_Click;
                mnuGrid_Delete.Click += eg.mnuDelete_Click;
                mnuGrid_Add.Click += eg.mnuAdd_Click;
                mnuGrid_Edit.Click += eg.mnuEdit_Click;
                mnuGrid_SelectVar.Click += eg.mnuSelectVar_Click;
            }

            Utils.SetMenuVisibility(mnuGrid_Edit, Developer);
            bool bD = mcxs.ApplicationType >= ConversionTypeEnum.CloseControlFamily && Developer;
            colDecimals.Visible = Developer;
            colUnit.Visible = true;
            colMin.Visible = true;
            colMax.Visible = true;
            colVariableName.Visible = Developer;
            colVarType.Visible = true;
            colLabel.Visible = true;
            colDescr.Visible = true;
            colValue.Visible = true;
            colAddr.Visible = true;
            colVisiblity.Visible = true;
            colFunctionality.Visible = true;
            colAccLevelR.Visible = true;
            colAccLevelW.Visible = true;

            colDecimals.ReadOnly = !Developer;
            colUnit.ReadOnly = !Developer;
            colVariableName.ReadOnly = !Developer;
            colVarType.ReadOnly = !Developer;
            colAddr.ReadOnly = !Developer;
            colVisiblity.ReadOnly = !Developer;
            colAccLevelR.ReadOnly = !Developer;
            colAccLevelW.ReadOnly = !Developer;
            colFunctionality.ReadOnly = !Developer;

            eg.mcxs = mcxs;
            eg.Data = lst;
            eg.ShowMLColumn = Program.GlobalConfig.ShowMLColumn;
            eg.RefreshGrid();
        }

        #endregion

        /// <summary>
        /// Paints a cell without the grid's error icon and, for cells with error text, draws a
        /// short red diagonal from the top-left corner. Header cells (index -1) are left to the
        /// default painting.
        /// </summary>
        private void grd_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // The part list leaves out DataGridViewPaintParts.ErrorIcon, so the standard icon is
            // not drawn.
            e.Paint(e.CellBounds, DataGridViewPaintParts.Background | DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentBackground | DataGridViewPaintParts.ContentForeground | DataGridViewPaintParts.Focus | DataGridViewPaintParts.SelectionBackground);
            if ((e.ColumnIndex > -1) && (e.RowIndex > -1))
            {
                if (grd[e.ColumnIndex, e.RowIndex].ErrorText != String.Empty)
                {
                    Rectangle rectangle = grd[e.ColumnIndex, e.RowIndex].ErrorIconBounds;
                    rectangle.X = rectangle.X + (e.CellBounds.X + 30);
                    rectangle.Y = rectangle.Y + e.CellBounds.Y;
                    rectangle = new Rectangle(e.CellBounds.Location,e.CellBounds.Size);
                    rectangle.X += 30;
                    e.Graphics.DrawLine(Pens.Red, e.CellBounds.X, e.CellBounds.Y, e.CellBounds.X+30, e.CellBounds.Y+30);
                }
                // Marks the cell as painted so the grid skips its own painting.
                e.Handled = true;
            }
        }

        #region designer ----------------------------------

        private System.ComponentModel.IContainer components = null;

        private DataGridView grd;
        private ContextMenuStrip mnuGridContext;
        private ToolStripMenuItem mnuGrid_Find;
        private ToolStripMenuItem mnuGrid_FindNext;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripMenuItem mnuGrid_SelectVar;
        private ToolStripSeparator toolStripSeparator29;
        private ToolStripMenuItem mnuGrid_Add;
        private ToolStripMenuItem mnuGrid_Delete;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripMenuItem mnuGrid_Cut;
        private ToolStripMenuItem mnuGrid_Copy;
        private ToolStripMenuItem mnuGrid_Paste;
        private ToolStripMenuItem mnuGrid_Edit;
        private DataGridViewTextBoxColumn colLabel;
        private DataGridViewTextBoxColumn colDescr;
        private DataGridViewTextBoxColumn colVariableName;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewTextBoxColumn colUnit;
        private DataGridViewTextBoxColumn colMin;
        private DataGridViewTextBoxColumn colMax;
        private DataGridViewTextBoxColumn colVarType;
        private DataGridViewTextBoxColumn colDecimals;
        private DataGridViewTextBoxColumn colPercentageMin;
        private DataGridViewTextBoxColumn colPercentageMax;
        private DataGridViewTextBoxColumn colVisiblity;
        private DataGridViewTextBoxColumn colDefPolarity;
        private DataGridViewTextBoxColumn colSupportedIO;
        private DataGridViewTextBoxColumn colDefType;
        private DataGridViewTextBoxColumn colPriority;
        private DataGridViewTextBoxColumn colPrefPin;
        private DataGridViewTextBoxColumn colOverride;
        private DataGridViewCheckBoxColumn colOverRangeVar;
        private DataGridViewTextBoxColumn colCal;
        private DataGridViewTextBoxColumn colAccLevelR;
        private DataGridViewTextBoxColumn colAccLevelW;
        private DataGridViewTextBoxColumn colAddr;
        private DataGridViewTextBoxColumn colFunctionality;
        private DataGridViewTextBoxColumn colStatusVar;

        /// <summary>
        /// Disposes the component container (which holds the context menu) together with the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the inner grid with its 25 columns, all hidden, and the context menu with most
        /// items hidden. The Setup* methods later choose which of these are visible and editable.
        /// The grid has no user add, delete or resize of rows, so rows only change through the list
        /// and the menu commands.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            this.grd = new DataGridView();
            this.mnuGridContext = new ContextMenuStrip(this.components);
            this.mnuGrid_Find = new ToolStripMenuItem();
            this.mnuGrid_FindNext = new ToolStripMenuItem();
            this.toolStripSeparator27 = new ToolStripSeparator();
            this.mnuGrid_SelectVar = new ToolStripMenuItem();
            this.toolStripSeparator29 = new ToolStripSeparator();
            this.mnuGrid_Add = new ToolStripMenuItem();
            this.mnuGrid_Edit = new ToolStripMenuItem();
            this.mnuGrid_Delete = new ToolStripMenuItem();
            this.toolStripSeparator28 = new ToolStripSeparator();
            this.mnuGrid_Cut = new ToolStripMenuItem();
            this.mnuGrid_Copy = new ToolStripMenuItem();
            this.mnuGrid_Paste = new ToolStripMenuItem();
            this.colLabel = new DataGridViewTextBoxColumn();
            this.colDescr = new DataGridViewTextBoxColumn();
            this.colVariableName = new DataGridViewTextBoxColumn();
            this.colValue = new DataGridViewTextBoxColumn();
            this.colUnit = new DataGridViewTextBoxColumn();
            this.colMin = new DataGridViewTextBoxColumn();
            this.colMax = new DataGridViewTextBoxColumn();
            this.colVarType = new DataGridViewTextBoxColumn();
            this.colDecimals = new DataGridViewTextBoxColumn();
            this.colPercentageMin = new DataGridViewTextBoxColumn();
            this.colPercentageMax = new DataGridViewTextBoxColumn();
            this.colVisiblity = new DataGridViewTextBoxColumn();
            this.colDefPolarity = new DataGridViewTextBoxColumn();
            this.colSupportedIO = new DataGridViewTextBoxColumn();
            this.colDefType = new DataGridViewTextBoxColumn();
            this.colPriority = new DataGridViewTextBoxColumn();
            this.colPrefPin = new DataGridViewTextBoxColumn();
            this.colOverride = new DataGridViewTextBoxColumn();
            this.colOverRangeVar = new DataGridViewCheckBoxColumn();
            this.colCal = new DataGridViewTextBoxColumn();
            this.colAccLevelR = new DataGridViewTextBoxColumn();
            this.colAccLevelW = new DataGridViewTextBoxColumn();
            this.colAddr = new DataGridViewTextBoxColumn();
            this.colFunctionality = new DataGridViewTextBoxColumn();
            this.colStatusVar = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.grd)).BeginInit();
            this.mnuGridContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // grd
            // 
            this.grd.AllowUserToAddRows = false;
            this.grd.AllowUserToDeleteRows = false;
            this.grd.AllowUserToResizeRows = false;
            this.grd.BackgroundColor = SystemColors.Control;
            this.grd.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grd.Columns.AddRange(new DataGridViewColumn[] {
                this.colLabel,
                this.colDescr,
                this.colVariableName,
                this.colValue,
                this.colUnit,
                this.colMin,
                this.colMax,
                this.colVarType,
                this.colDecimals,
                this.colPercentageMin,
                this.colPercentageMax,
                this.colVisiblity,
                this.colDefPolarity,
                this.colSupportedIO,
                this.colDefType,
                this.colPriority,
                this.colPrefPin,
                this.colOverride,
                this.colOverRangeVar,
                this.colCal,
                this.colAccLevelR,
                this.colAccLevelW,
                this.colAddr,
                this.colFunctionality,
                this.colStatusVar});
            this.grd.ContextMenuStrip = this.mnuGridContext;
            this.grd.Dock = DockStyle.Fill;
            this.grd.Location = new Point(0, 0);
            this.grd.Name = "grd";
            this.grd.RowHeadersVisible = false;
            this.grd.Size = new Size(410, 358);
            this.grd.TabIndex = 2;
            // 
            // mnuGridContext
            // 
            this.mnuGridContext.Items.AddRange(new ToolStripItem[] {
                this.mnuGrid_Find,
                this.mnuGrid_FindNext,
                this.toolStripSeparator27,
                this.mnuGrid_SelectVar,
                this.toolStripSeparator29,
                this.mnuGrid_Add,
                this.mnuGrid_Edit,
                this.mnuGrid_Delete,
                this.toolStripSeparator28,
                this.mnuGrid_Cut,
                this.mnuGrid_Copy,
                this.mnuGrid_Paste});
            this.mnuGridContext.Name = "mnuEditMenu";
            this.mnuGridContext.Size = new Size(147, 220);
            // 
            // mnuGrid_Find
            // 
            this.mnuGrid_Find.Name = "mnuGrid_Find";
            this.mnuGrid_Find.ShortcutKeys = Keys.Control | Keys.F;
            this.mnuGrid_Find.Size = new Size(146, 22);
            this.mnuGrid_Find.Text = "Find...";
            // 
            // mnuGrid_FindNext
            // 
            this.mnuGrid_FindNext.Name = "mnuGrid_FindNext";
            this.mnuGrid_FindNext.ShortcutKeys = Keys.F3;
            this.mnuGrid_FindNext.Size = new Size(146, 22);
            this.mnuGrid_FindNext.Text = "Find next";
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new Size(143, 6);
            // 
            // mnuGrid_SelectVar
            // 
            this.mnuGrid_SelectVar.Name = "mnuGrid_SelectVar";
            this.mnuGrid_SelectVar.Size = new Size(146, 22);
            this.mnuGrid_SelectVar.Text = "Select var...";
            this.mnuGrid_SelectVar.Visible = false;
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new Size(143, 6);
            this.toolStripSeparator29.Visible = false;
            // 
            // mnuGrid_Add
            // 
            this.mnuGrid_Add.Name = "mnuGrid_Add";
            this.mnuGrid_Add.Size = new Size(146, 22);
            this.mnuGrid_Add.Text = "Add...";
            this.mnuGrid_Add.Visible = false;
            // 
            // mnuGrid_Edit
            // 
            this.mnuGrid_Edit.Name = "mnuGrid_Edit";
            this.mnuGrid_Edit.Size = new Size(146, 22);
            this.mnuGrid_Edit.Text = "Edit...";
            this.mnuGrid_Edit.Visible = false;
            // 
            // mnuGrid_Delete
            // 
            this.mnuGrid_Delete.Name = "mnuGrid_Delete";
            this.mnuGrid_Delete.Size = new Size(146, 22);
            this.mnuGrid_Delete.Text = "Remove";
            this.mnuGrid_Delete.Visible = false;
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.toolStripSeparator28.Size = new Size(143, 6);
            this.toolStripSeparator28.Visible = false;
            // 
            // mnuGrid_Cut
            // 
            this.mnuGrid_Cut.Name = "mnuGrid_Cut";
            this.mnuGrid_Cut.ShortcutKeys = Keys.Control | Keys.X;
            this.mnuGrid_Cut.Size = new Size(146, 22);
            this.mnuGrid_Cut.Text = "Cut";
            this.mnuGrid_Cut.Visible = false;
            // 
            // mnuGrid_Copy
            // 
            this.mnuGrid_Copy.Name = "mnuGrid_Copy";
            this.mnuGrid_Copy.ShortcutKeys = Keys.Control | Keys.C;
            this.mnuGrid_Copy.Size = new Size(146, 22);
            this.mnuGrid_Copy.Text = "Copy";
            this.mnuGrid_Copy.Visible = false;
            // 
            // mnuGrid_Paste
            // 
            this.mnuGrid_Paste.Name = "mnuGrid_Paste";
            this.mnuGrid_Paste.ShortcutKeys = Keys.Control | Keys.V;
            this.mnuGrid_Paste.Size = new Size(146, 22);
            this.mnuGrid_Paste.Text = "Paste";
            this.mnuGrid_Paste.Visible = false;
            // 
            // colLabel
            // 
            this.colLabel.DataPropertyName = "Label";
            this.colLabel.Frozen = true;
            this.colLabel.HeaderText = "Label";
            this.colLabel.Name = "colLabel";
            this.colLabel.Visible = false;
            this.colLabel.Width = 50;
            // 
            // colDescr
            // 
            this.colDescr.DataPropertyName = "Description";
            this.colDescr.HeaderText = "Description";
            this.colDescr.Name = "colDescr";
            this.colDescr.Visible = false;
            this.colDescr.Width = 200;
            // 
            // colVariableName
            // 
            this.colVariableName.HeaderText = "Name";
            this.colVariableName.Name = "colVariableName";
            this.colVariableName.Visible = false;
            // 
            // colValue
            // 
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Visible = false;
            this.colValue.Width = 70;
            // 
            // colUnit
            // 
            this.colUnit.HeaderText = "Unit";
            this.colUnit.Name = "colUnit";
            this.colUnit.Visible = false;
            this.colUnit.Width = 50;
            // 
            // colMin
            // 
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colMin.DefaultCellStyle = dataGridViewCellStyle2;
            this.colMin.HeaderText = "Min";
            this.colMin.Name = "colMin";
            this.colMin.Visible = false;
            this.colMin.Width = 50;
            // 
            // colMax
            // 
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colMax.DefaultCellStyle = dataGridViewCellStyle3;
            this.colMax.HeaderText = "Max";
            this.colMax.Name = "colMax";
            this.colMax.Visible = false;
            this.colMax.Width = 50;
            // 
            // colVarType
            // 
            this.colVarType.HeaderText = "VarType";
            this.colVarType.Name = "colVarType";
            this.colVarType.Visible = false;
            this.colVarType.Width = 50;
            // 
            // colDecimals
            // 
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colDecimals.DefaultCellStyle = dataGridViewCellStyle4;
            this.colDecimals.HeaderText = "Dec.";
            this.colDecimals.Name = "colDecimals";
            this.colDecimals.Visible = false;
            this.colDecimals.Width = 40;
            // 
            // colPercentageMin
            // 
            this.colPercentageMin.HeaderText = "Range Min %";
            this.colPercentageMin.Name = "colPercentageMin";
            this.colPercentageMin.Visible = false;
            this.colPercentageMin.Width = 40;
            // 
            // colPercentageMax
            // 
            this.colPercentageMax.HeaderText = "Range Max %";
            this.colPercentageMax.Name = "colPercentageMax";
            this.colPercentageMax.Visible = false;
            this.colPercentageMax.Width = 40;
            // 
            // colVisiblity
            // 
            this.colVisiblity.HeaderText = "Visibility";
            this.colVisiblity.Name = "colVisiblity";
            this.colVisiblity.Visible = false;
            // 
            // colDefPolarity
            // 
            this.colDefPolarity.HeaderText = "Polarity";
            this.colDefPolarity.Name = "colDefPolarity";
            this.colDefPolarity.Visible = false;
            this.colDefPolarity.Width = 50;
            // 
            // colSupportedIO
            // 
            this.colSupportedIO.HeaderText = "Supported I/O";
            this.colSupportedIO.Name = "colSupportedIO";
            this.colSupportedIO.Visible = false;
            // 
            // colDefType
            // 
            this.colDefType.HeaderText = "Def Type";
            this.colDefType.Name = "colDefType";
            this.colDefType.Visible = false;
            this.colDefType.Width = 70;
            // 
            // colPriority
            // 
            this.colPriority.HeaderText = "Priority";
            this.colPriority.Name = "colPriority";
            this.colPriority.Visible = false;
            this.colPriority.Width = 50;
            // 
            // colPrefPin
            // 
            this.colPrefPin.HeaderText = "Pin";
            this.colPrefPin.Name = "colPrefPin";
            this.colPrefPin.Visible = false;
            this.colPrefPin.Width = 50;
            // 
            // colOverride
            // 
            this.colOverride.HeaderText = "OverrideVar";
            this.colOverride.Name = "colOverride";
            this.colOverride.Visible = false;
            // 
            // colOverRangeVar
            // 
            this.colOverRangeVar.HeaderText = "Over Range";
            this.colOverRangeVar.Name = "colOverRangeVar";
            this.colOverRangeVar.Visible = false;
            this.colOverRangeVar.Width = 140;
            // 
            // colCal
            // 
            this.colCal.HeaderText = "CalibrationVar";
            this.colCal.Name = "colCal";
            this.colCal.Visible = false;
            // 
            // colAccLevelR
            // 
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colAccLevelR.DefaultCellStyle = dataGridViewCellStyle5;
            this.colAccLevelR.HeaderText = "Level (R)";
            this.colAccLevelR.Name = "colAccLevelR";
            this.colAccLevelR.Visible = false;
            this.colAccLevelR.Width = 40;
            // 
            // colAccLevelW
            // 
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.colAccLevelW.DefaultCellStyle = dataGridViewCellStyle6;
            this.colAccLevelW.HeaderText = "Level (W)";
            this.colAccLevelW.Name = "colAccLevelW";
            this.colAccLevelW.Visible = false;
            this.colAccLevelW.Width = 40;
            // 
            // colAddr
            // 
            this.colAddr.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.colAddr.DefaultCellStyle = dataGridViewCellStyle7;
            this.colAddr.HeaderText = "MB Addr";
            this.colAddr.Name = "colAddr";
            this.colAddr.Visible = false;
            this.colAddr.Width = 54;
            // 
            // colFunctionality
            // 
            this.colFunctionality.HeaderText = "Functionality";
            this.colFunctionality.Name = "colFunctionality";
            this.colFunctionality.Visible = false;
            // 
            // colStatusVar
            // 
            this.colStatusVar.HeaderText = "StatusVar";
            this.colStatusVar.Name = "colStatusVar";
            this.colStatusVar.Visible = false;
            // 
            // TUIMenuItemDataGrid
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.grd);
            this.Name = "TUIMenuItemDataGrid";
            this.Size = new Size(410, 358);
            ((System.ComponentModel.ISupportInitialize)(this.grd)).EndInit();
            this.mnuGridContext.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
