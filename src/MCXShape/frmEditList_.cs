/*
 * Lets the user edit one of several lists in a single grid dialog: languages, measurement units,
 * enum items with per-language descriptions, device-specific tags or XML tags. Each public Edit
 * method swaps in a TEditListFn strategy, adjusts column headers and visibility, builds the item
 * list, and then calls EditList. EditList fills one grid row per item, keeping the item in the
 * row's Tag, shows the dialog modally, and on Ok rebuilds the list from the rows through the same
 * strategy. Add, Remove, cell-edit and row-load events all go through the current strategy, so a
 * mode must set Functions before EditList runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace MCXShape
{
    public partial class frmEditList : Form
    {
        /// <summary>
        /// Cleared at the start of every EditList and set only by btnOk_Click, so closing the
        /// dialog any other way leaves the caller's list untouched.
        /// </summary>
        bool save;
        /// <summary>
        /// The strategy that converts between items and grid rows, and handles adding, removing and
        /// custom cell editing; each Edit method replaces it with a mode-specific subclass.
        /// </summary>
        TEditListFn Functions = new TEditListFn();
        /// <summary>
        /// Read by EditList to show or hide the Up and Down buttons; only the language and enum
        /// modes turn it on.
        /// </summary>
        bool EnableSort = false;

        /// <summary>
        /// Set only by btnSaveAs_Click, and reset by EditEnumList before the dialog opens so that a
        /// previous use cannot leak into this one.
        /// </summary>
        bool SaveEnumAs = false;
        /// <summary>
        /// One search form is kept for the life of the dialog, so every Find call uses the same
        /// instance.
        /// </summary>
        LandeTec.frmSearch SearchFormEDFTags = new LandeTec.frmSearch();

        public frmEditList()
        {
            InitializeComponent();
            LandeTec.DatatGridViewExtensions.SetClearCellOnDel(grd1, true);
        }

        /// <summary>
        /// The language mode uses the designer's default headers ("Code", "Language", "Font file",
        /// "Font DEF") and only hides the Enabled column.
        /// </summary>
        public bool EditLanguage(ref List<LanguageElement> lst)
        {
            Functions = new TEditListFnLanguages();
            EnableSort = true;
            colEnabled.Visible = false;
            return EditList(lst);
        }

        public bool EditMUnit(MCXShapeData mcxData)
        {
            // LoadData is called before any rows load, because the row conversion in this strategy
            // may need the shape data.
            Functions = new TEditListFnMUnit();
            Functions.LoadData(mcxData);
            EnableSort = false;
            this.Text = "Edit measurement units";
            colFont.HeaderText = "Macro name";
            colFontDef.Visible = false;
            colEnabled.Visible = false;
            colDescr.HeaderText = "Unit symbol";
            // Setting an int value type makes the grid parse the cell; typed text that is not a
            // number raises grd1_DataError.
            colCode.ValueType = typeof(int);
            colCode.ReadOnly = true;
            // Adds each unit text that some parameter uses but that has no entry yet, matched on
            // Descr, with index 0. For example, if a parameter uses "bar" and no unit has Descr
            // "bar", a new unit (0, "bar", "") is appended.
            List<MeasurementUnit> lst = mcxData.PreassignedMUnit;
            foreach (Parameter p in mcxData.ParamList)
            {
                if (p.Unit != null && p.Unit != "")
                {
                    bool found = false;
                    foreach (MeasurementUnit m in lst)
                        if (p.Unit == m.Descr) found = true;
                    if (!found)
                        lst.Add(new MeasurementUnit(0, p.Unit, ""));
                }
            }
            bool b = EditList(lst);
            // Renumbers Index to match the final row order, so the first unit gets 0 and the next
            // gets 1. This runs whether or not the dialog was confirmed.
            for (int i = 0; i < lst.Count; i++)
            {
                lst[i].Index = i;
            }
            return b;
        }

        /// <summary>
        /// TextValues holds the enum as "value=text;value=text", and ml_string holds one such
        /// string per language, in LanguageList order. Both are rewritten in place on Ok; with Save
        /// as, they become the name of a named enum.
        /// </summary>
        public bool EditEnumList(ShapeInterface_v2 mcxs, ref string TextValues, List<string> ml_string)
        {
            Functions = new TEditListFnEnum();
            Functions.LoadData(mcxs.mcxData);
            EnableSort = true;
            ((TEditListFnEnum)Functions).ml_col_id = grd1.Columns.Count;
            this.Text = "Edit enum list";
            colFont.HeaderText = "Macro name";
            colFont.Visible = false;
            colFontDef.Visible = false;
            colEnabled.Visible = false;
            colDescr.HeaderText = "Description";
            colDescr.Visible = false;
            colCode.HeaderText = "Value";
            colCode.ValueType = typeof(int);
            // Save as is offered only for application types at or above NSProject.
            btnSaveAs.Visible = (mcxs.ApplicationType >= ApplicationTypeEnum.NSProject);
            
            // Appends one text column per language, in LanguageList order, copying the description
            // column's width weight and cell template.
            for (int i = 0; i < mcxs.mcxData.LanguageList.Count; i++)
            {
                DataGridViewColumn c = new DataGridViewTextBoxColumn();
                c.FillWeight = colDescr.FillWeight;
                c.HeaderText = mcxs.mcxData.LanguageList[i].Name;
                c.CellTemplate = colDescr.CellTemplate;
                grd1.Columns.Add(c);
            }

            // Translations are matched to items by position, not by value: item i takes the i-th
            // entry of language j's list, and it gets an empty string when that language has no
            // string or a shorter list.
            List<ParamTextValue> lst = Conversion.SplitEnumList(TextValues);
            List<List<ParamTextValue>> ml_lst = new List<List<ParamTextValue>>();
            foreach (string s in ml_string)
                ml_lst.Add(Conversion.SplitEnumList(s));
            List<TEnumItem> new_lst = new List<TEnumItem>();
            for (int i = 0; i < lst.Count; i++)
            {
                ParamTextValue v = lst[i];
                TEnumItem e = new TEnumItem();
                e.Description = v.TextValue;
                e.Value = v.StartIndex;
                e.LanguageDescriptionList = new List<LanguageDescription>();
                for (int j = 0; j < mcxs.mcxData.LanguageList.Count; j++)
                {
                    e.LanguageDescriptionList.Add(new LanguageDescription());
                    e.LanguageDescriptionList[j].LanguageID = mcxs.mcxData.LanguageList[j].Code;
                    if (j < ml_lst.Count && i < ml_lst[j].Count)
                        e.LanguageDescriptionList[j].Description = ml_lst[j][i].TextValue;
                    else
                        e.LanguageDescriptionList[j].Description = "";
                }
                new_lst.Add(e);
            }
            SaveEnumAs = false;
            bool b = EditList(new_lst);
            if (b)
            {
                // Rebuilds the enum string from the edited rows; values 0 "Off" and 1 "On" give
                // "0=Off;1=On".
                TextValues = "";
                for (int i = 0; i < new_lst.Count; i++)
                {
                    if (i > 0)
                        TextValues += ";";
                    TextValues += new_lst[i].Value + "=";
                    TextValues += new_lst[i].Description;
                }
                // Builds each language's string the same way. If every description in that
                // language is empty, the string is blanked instead, so that "0=;1=" is never
                // stored.
                for (int l=0;l<mcxs.mcxData.LanguageList.Count;l++)
                {
                    bool emptyDescr=true;
                    ml_string[l] = "";
                    for (int i = 0; i < new_lst.Count; i++)
                    {
                        if (i > 0)
                            ml_string[l] += ";";
                        ml_string[l] += new_lst[i].Value + "=";
                        ml_string[l] += new_lst[i].LanguageDescriptionList[l].Description;
                        if(!string.IsNullOrEmpty(new_lst[i].LanguageDescriptionList[l].Description))
                            emptyDescr=false;
                    }
                    if (emptyDescr)
                        ml_string[l] = "";
                }
            }
            // Reuses an existing enum with the same items if one exists. Otherwise it creates a
            // named enum, stores the non-empty translations on it, and puts the enum's name into
            // every ml_string slot. In both cases TextValues becomes the enum's name.
            if (SaveEnumAs && !string.IsNullOrEmpty(TextValues))
            {
                TUIMenuItemEnum item = mcxs.GetEnumByItems(TextValues, null);
                if (item == null)
                {
                     item = mcxs.CreateNamedEnum(null);
                     item.SetItemsFromString(TextValues);
                     for (int i = 0; i < mcxs.mcxData.LanguageList.Count; i++)
                     {
                         if (!string.IsNullOrEmpty(ml_string[i]))
                             mcxs.SetEnumDescr(item, mcxs.mcxData.LanguageList[i].Code, ml_string[i]);
                         ml_string[i] = item.VariableName;
                     }
                     MessageBox.Show("Enum was saved as " + item.VariableName + ". You can rename it in the Enums tab.", ProductName,
                             MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                TextValues = item.VariableName;
            }
            return b;
        }


        public bool EditEDFTag(MCXShapeData mcxData)
        {
            // The rows are a fixed set of tags with editable values, so Add and Remove are hidden.
            // mnuEditValue is shown only in this mode, which makes the context menu's text box
            // write back to the value column.
            Functions = new TEditListEDFMasterControl();
            Functions.LoadData(mcxData);
            EnableSort = false;
            btnAdd.Visible = false;
            btnRemove.Visible = false;
            this.Text = "Edit EDF Tags";
            colCode.HeaderText = "Tag";
            colCode.ReadOnly = true;
            colCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colDescr.HeaderText = "Description";
            colDescr.ReadOnly = true;
            colDescr.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colFont.HeaderText = "Value";
            colFontDef.Visible = false;
            colEnabled.Visible = false;
            mnuEditValue.Visible = true;

            List<TOpenXmlTagItem> lst = new List<TOpenXmlTagItem>();
            // Keeps device-specific tags that have a name starting with a digit but no definition,
            // and marks them with type -2; LoadDataInRow flags negative types as "Unknown tag".
            foreach (EDFTagListItem t in mcxData.GatewayData.EDFDeviceSpecificTagList)
            {
                if (!string.IsNullOrEmpty(t.TagName) && EDFUtils.GetTagDefinition(t.TagName) == null &&
                     (char.IsDigit(t.TagName[0])))
                    lst.Add(new TOpenXmlTagItem() { TagName = t.TagName, TagType = -2 });
            }
            lst.AddRange(EDFUtils.PredefinedEDFTagList.Tags);
            // Four fixed tags follow the predefined list, with types 6 and 5. Their values are
            // edited as plain text, because CellBeginEdit opens a selector only for types 0, 1 and
            // 3.
            lst.Add(new TOpenXmlTagItem() { TagName = "NAME", TagType = 6});
            lst.Add(new TOpenXmlTagItem() { TagName = "MODEL", TagType = 6});
            lst.Add(new TOpenXmlTagItem() { TagName = "BOARD_TYPE", TagType = 5});
            lst.Add(new TOpenXmlTagItem() { TagName = "SECTIONS", TagType = 5});
            bool b = EditList(lst);
            return b;
        }

        public bool EditEDFXMLTags(MCXShapeData mcxData)
        {
            // Same layout as the device-tag mode, except that the description column is editable.
            // An edited description is stored as an alternate description for the tag.
            Functions = new TEditListEDFXMLTag();
            Functions.LoadData(mcxData);
            EnableSort = false;
            btnAdd.Visible = false;
            btnRemove.Visible = false;
            this.Text = "Edit XML Tags";
            colCode.HeaderText = "Tag";
            colCode.ReadOnly = true;
            colCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colDescr.HeaderText = "Description";
            colDescr.ReadOnly = false;
            colDescr.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            colFont.HeaderText = "Value";
            colFontDef.Visible = false;
            colEnabled.Visible = false;

            List<TOpenXmlTagItem> lst = new List<TOpenXmlTagItem>();
            // Any stored XML tag without a definition is listed first, with type -2, so it shows
            // as unknown.
            foreach (EDFTagListItem t in mcxData.GatewayData.EDFXMLTagList)
            {
                if (EDFUtils.GetTagDefinition(t.TagName) == null)
                    lst.Add(new TOpenXmlTagItem() { TagName = t.TagName, TagType = -2 });
            }
            lst.AddRange(EDFUtils.OpenXmlTagList.Tags);
            bool b = EditList(lst);
            return b;
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            // Must be set before Close so that EditList, which resumes after ShowDialog returns,
            // copies the rows back.
            save = true;
            this.Close();
        }

        void btnAdd_Click(object sender, EventArgs e)
        {
            // A null result from CreateNewItem means nothing is added. Otherwise a row is
            // appended, filled, tagged with the new item, and focused in the same column as
            // before.
            object o = Functions.CreateNewItem(grd1);
            if (o != null)
            {
                int colIndex = grd1.CurrentCell != null ? grd1.CurrentCell.ColumnIndex : 0;
                grd1.RowCount++;
                Functions.LoadDataInRow(grd1.Rows[grd1.RowCount - 1], o);
                grd1.Rows[grd1.RowCount - 1].Tag = o;
                grd1.CurrentCell = grd1[colIndex,grd1.RowCount - 1];
            }
            UpdateButtonsStatus();
        }

        void btnRemove_Click(object sender, EventArgs e)
        {
            if (grd1.CurrentRow != null)
            {
                // The row is removed before the strategy is told, so RemovedItem sees the grid
                // without it.
                grd1.Rows.Remove(grd1.CurrentRow);
                Functions.RemovedItem(grd1);
            }
            UpdateButtonsStatus();
        }

        void grd1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show("Invalid value", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Generic over the item type. Each row's Tag holds its source item, so reordering rows
        /// keeps the item with its data, and the row order on Ok becomes the new list order.
        /// </summary>
        bool EditList<T>(List<T> lst)
        {
            save = false;
            LandeTec.DatatGridViewExtensions.SetColumnSortMode(grd1, DataGridViewColumnSortMode.NotSortable);
            // Starts from zero rows, or from one when the grid shows its new-row placeholder. The
            // designer turns the placeholder off.
            grd1.RowCount = grd1.AllowUserToAddRows ? 1 : 0;
            for (int i = 0; i < lst.Count; i++)
            {
                grd1.RowCount++;
                object o = lst[i];
                DataGridViewRow r = grd1.Rows[i];
                Functions.LoadDataInRow(r, o);
                r.Tag = o;
            }
            if (EnableSort)
            {
                btnUp.Visible = true;
                btnDown.Visible = true;
            }
            else
            {
                btnUp.Visible = false;
                btnDown.Visible = false;
            }
            UpdateButtonsStatus();

            ShowDialog();
            if (save)
            {
                // The list is cleared and refilled in place, so the caller's reference sees the
                // result. A row is passed with its Tag only if the Tag has type T; otherwise it
                // gets null. A null result from LoadDataFromRow drops that row.
                lst.Clear();
                for (int i = 0; i < grd1.RowCount; i++)
                {
                    DataGridViewRow r = grd1.Rows[i];
                    // The placeholder row is always last, so reaching it ends the copy.
                    if (r.IsNewRow)
                    {
                        break;
                    }
                    T o;
                    if (r.Tag is T)
                        o = (T)Functions.LoadDataFromRow(r, r.Tag);
                    else
                        o = (T)Functions.LoadDataFromRow(r, null);
                    if (o != null)
                        lst.Add(o);
                }
            }
            return save;
        }

        void btnUp_Click(object sender, EventArgs e)
        {
            if (grd1.CurrentCell == null)
                return;
            int rowIndex = grd1.CurrentCell.RowIndex;
            if (rowIndex > 0)
            {
                int colIndex = grd1.CurrentCell.ColumnIndex;
                DataGridViewRow r = grd1.Rows[rowIndex];
                // The same row object is removed and reinserted one place up, so its Tag moves
                // with it. Resetting CurrentCell to that row keeps the selection on the moved row.
                grd1.Rows.RemoveAt(rowIndex);
                grd1.Rows.Insert(rowIndex - 1,r);
                grd1.CurrentCell = r.Cells[colIndex];

                UpdateButtonsStatus();
            }
        }

        void btnDown_Click(object sender, EventArgs e)
        {
            if (grd1.CurrentCell == null)
                return;
            int rowIndex = grd1.CurrentCell.RowIndex;
            // The last row cannot move down. For rows 0 to 2 of 3, only rows 0 and 1 move.
            if (rowIndex < grd1.RowCount - 1)
            {
                int colIndex = grd1.CurrentCell.ColumnIndex;
                DataGridViewRow r = grd1.Rows[rowIndex];
                grd1.Rows.RemoveAt(rowIndex);
                grd1.Rows.Insert(rowIndex + 1,r);
                grd1.CurrentCell = r.Cells[colIndex];

                UpdateButtonsStatus();
            }
        }

        /// <summary>
        /// With 3 rows and row 2 current, Up is enabled and Down is disabled. With no current cell
        /// the index stays -1, which disables both.
        /// </summary>
        void UpdateButtonsStatus()
        {
            btnRemove.Enabled = (grd1.RowCount > 0);
            int rowIndex = -1;
            if (grd1.CurrentCell != null)
                rowIndex = grd1.CurrentCell.RowIndex;
            btnUp.Enabled = (grd1.RowCount > 1 && rowIndex > 0);
            btnDown.Enabled = (grd1.RowCount > 1 && rowIndex >= 0 && rowIndex < grd1.RowCount - 1);
        }

        void grd1_SelectionChanged(object sender, EventArgs e)
        {
            UpdateButtonsStatus();
        }

        void grd1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // The strategy can cancel the in-place edit and open its own editor instead.
            Functions.CellBeginEdit(grd1, e);
        }

        void mnuFind_Click(object sender, EventArgs e)
        {
            SearchFormEDFTags.Search(grd1);
        }

        void btnSaveAs_Click(object sender, EventArgs e)
        {
            // Fewer than two rows closes the dialog like Ok without requesting a named enum.
            if (grd1.RowCount >= 2)
                SaveEnumAs = true;
            btnOk_Click(sender, e);
        }

        void mnuGrid_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (grd1.CurrentCell == null)
            {
                mnuEditValue.Text = "";
            }
            else
            {
                // Copies the value column, column 2, of the current row into the menu's text box,
                // for mnuGrid_Closing to write back.
                string value = (string)grd1.CurrentRow.Cells[2].Value;
                mnuEditValue.Text = value;
            }
        }

        private void grd1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click makes the clicked cell current, so the context menu acts on the
            // clicked row. The range check skips header cells, whose indexes are -1.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                if (e.RowIndex >= 0 && e.RowIndex < grd1.Rows.Count && e.ColumnIndex >= 0 && e.ColumnIndex < grd1.ColumnCount)
                    grd1.CurrentCell = grd1.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }

        private void mnuGrid_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            // The text box is visible only in the device-tag mode, so other modes never write back
            // from the menu.
            if (!mnuEditValue.Visible)
                return;
            string value = mnuEditValue.Text;
            grd1.CurrentRow.Cells[2].Value = value;
        }

        /// <summary>
        /// Device-specific tag strategy: column 0 is the tag name, column 1 its description and
        /// column 2 its value, which is stored through EDFUtils when the rows are saved.
        /// </summary>
        public class TEditListEDFMasterControl : TEditListFn
        {
            public override object LoadDataFromRow(DataGridViewRow row, object o)
            {
                TOpenXmlTagItem t = (TOpenXmlTagItem)o;
                string value = null;
                if (row.Cells[2].Value is string)
                    value = (string)row.Cells[2].Value;
                // An empty value clears the stored tag. Otherwise the value is shaped by tag type
                // before it is stored.
                if (string.IsNullOrEmpty(value))
                    EDFUtils.SetEDFDeviceSpecificTag(mcxs.mcxData, t.TagName, null);
                else
                {
                    // For a single-variable tag, only the text before the first ";" is kept:
                    // "VAR1;3" becomes "VAR1", and ";3" becomes null.
                    if (GetTagType(t) == 0)
                    {
                        if (value.IndexOf(";") >= 0)
                        {
                            // remove the index
                            int i = value.IndexOf(";");
                            value = value.Substring(0, i);
                            if (value == "")
                                value = null;
                        }
                    }
                    else if (GetTagType(t) == 1)
                    {
                        // add the separator
                        if (value.IndexOf(";") < 0)
                            value += ";";
                    }
                    // A multi-variable tag always ends up containing ";": "VAR1" becomes "VAR1;".
                    EDFUtils.SetEDFDeviceSpecificTag(mcxData, t.TagName, value);
                }
                return t;
            }

            public override void LoadDataInRow(DataGridViewRow row, object o)
            {
                TOpenXmlTagItem t = (TOpenXmlTagItem)o;
                // Negative types come from tags that were listed without a definition.
                if (t.TagType < 0)
                    row.Cells[0].ErrorText = "Unknown tag";
                else
                    row.Cells[0].ErrorText = null;
                row.Cells[0].Value = t.TagName;
                row.Cells[1].Value = t.TagDescr;
                row.Cells[2].Value = EDFUtils.GetEDFDeviceSpecificTag(mcxData, t.TagName, "");
            }

            public override void CellBeginEdit(DataGridView grd, DataGridViewCellCancelEventArgs e)
            {
                // Only value-column edits are handled. The selector opens for type 0 (single
                // variable), type 1 or a special tag (multiple variables), and type 3 (alarm
                // list); other types return without cancelling, so they are edited inline as text.
                if (e.RowIndex >= 0 && e.ColumnIndex == 2)
                {
                    DataGridViewRow r = grd.Rows[e.RowIndex];
                    TOpenXmlTagItem tag = (TOpenXmlTagItem)r.Tag;
                    if (tag == null)
                        return;
                    string value = (string)r.Cells[e.ColumnIndex].Value;
                    TSelectVariableForm sel = new TSelectVariableForm();
                    sel.EDFMenuFirst = true;
                    DialogResult dr;
                    if (GetTagType(tag) == 0)
                        dr = sel.ShowVarListSingleSelection(mcxs,ref value);
                    else if (GetTagType(tag) == 1)
                        dr = sel.ShowVarListMultipleSelection(mcxs,ref value);
                    else if (tag.TagType == 3)
                        dr = sel.ShowAlrListMultipleSelection(mcxs,ref value);
                    else
                        return;
                    if (dr == DialogResult.OK)
                    {
                        // Each selected name is checked against what the tag expects. mismatch keeps
                        // only the last one found, and the warning is advisory: the value is
                        // stored anyway.
                        if (tag.TagName == "0003_SUMMARY_SET_LIST" || tag.TagName == "0004_SUMMARY_MSR_LIST")
                        {
                            int mismatch = 0;
                            // check tags_set are writable, tags-read read-only
                            string[] s = value.Split(';');
                            foreach (string s1 in s)
                            {
                                TUIMenuItem item = mcxs.GetItemByName(s1);
                                if (item != null)
                                {
                                    if (tag.TagName == "0003_SUMMARY_SET_LIST" && (item.IsReadOnly || item.Param.EDFForceRO))
                                        mismatch = 1;
                                    else if (tag.TagName == "0004_SUMMARY_MSR_LIST" && (!item.IsReadOnly && !item.Param.EDFForceRO))
                                        mismatch = 2;
                                }
                            }
                            if (mismatch == 1)
                                MessageBox.Show("This tag expects writable variables", Application.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            else if (mismatch == 2)
                                MessageBox.Show("This tag expects read-only variables", Application.ProductName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        r.Cells[e.ColumnIndex].Value = value;
                    }
                    // Cancelling the grid's own edit stops text editing on top of the selector,
                    // whether or not the selector was confirmed.
                    e.Cancel = true;
                }
            }

            /// <summary>
            /// Tags that EDFUtils reports as special are treated as type 1, so they are edited and
            /// stored as lists.
            /// </summary>
            private int GetTagType(TOpenXmlTagItem x)
            {
                int tagType = x.TagType;
                if (EDFUtils.IsSingleToMultipleSpecialTag(x.TagName))
                    tagType = 1;
                return tagType;
            }
        }

        /// <summary>
        /// XML tag strategy: like the device-tag one, but it also keeps a per-tag alternate
        /// description taken from column 1.
        /// </summary>
        public class TEditListEDFXMLTag : TEditListFn
        {
            public override object LoadDataFromRow(DataGridViewRow row, object o)
            {
                TOpenXmlTagItem t = (TOpenXmlTagItem)o;
                string value = null;
                if (row.Cells[2].Value is string)
                    value = (string)row.Cells[2].Value;
                if (string.IsNullOrEmpty(value))
                    EDFUtils.SetEDFXmlTag(mcxData, t.TagName, null, null);
                else
                {
                    if (t.TagType == 0)
                    {
                        if (value.IndexOf(";") >= 0)
                        {
                            // remove the index
                            int i = value.IndexOf(";");
                            value = value.Substring(0, i);
                            if (value == "")
                                value = null;
                        }
                    }
                    else if (t.TagType == 1)
                    {
                        // add the separator
                        if (value.IndexOf(";") < 0)
                            value += ";";
                    }
                    // The value is stored first. Only if the tag then exists, and the description
                    // cell is non-empty and differs from the default, is it stored again with that
                    // alternate description.
                    EDFUtils.SetEDFXmlTag(mcxData, t.TagName, value, null);
                    EDFTagListItem x = EDFUtils.GetAnyEDFTag(mcxData, t.TagName);
                    if (x != null)
                    {
                        string alternateDescr = (string)row.Cells[1].Value;
                        if (!string.IsNullOrEmpty(alternateDescr) && t.TagDescr != alternateDescr)
                            EDFUtils.SetEDFXmlTag(mcxData, t.TagName, value, alternateDescr);
                    }
                }
                return t;
            }

            public override void LoadDataInRow(DataGridViewRow row, object o)
            {
                TOpenXmlTagItem t = (TOpenXmlTagItem)o;
                EDFTagListItem x = EDFUtils.GetAnyEDFTag(mcxData, t.TagName);
                if (t.TagType < 0)
                    row.Cells[0].ErrorText = "Unknown tag";
                else
                    row.Cells[0].ErrorText = null;
                row.Cells[0].Value = t.TagName;
                // Shows the stored alternate description when one exists, and the default
                // description otherwise.
                row.Cells[1].Value = x != null && !string.IsNullOrEmpty(x.AlternateDescr) ? x.AlternateDescr : t.TagDescr;
                row.Cells[2].Value = EDFUtils.GetEDFDeviceSpecificTag(mcxData, t.TagName, "");
            }

            public override void CellBeginEdit(DataGridView grd, DataGridViewCellCancelEventArgs e)
            {
                if (e.RowIndex >= 0 && e.ColumnIndex == 2)
                {
                    DataGridViewRow r = grd.Rows[e.RowIndex];
                    TOpenXmlTagItem tag = (TOpenXmlTagItem)r.Tag;
                    if (tag == null)
                        return;
                    string value = (string)r.Cells[e.ColumnIndex].Value;
                    TSelectVariableForm sel = new TSelectVariableForm();
                    sel.EDFMenuFirst = true;
                    DialogResult dr;
                    // Only types 0 and 1 get the selector. Other types return early and stay
                    // editable as text.
                    if (tag.TagType == 0)
                        dr = sel.ShowVarListSingleSelection(mcxs,ref value);
                    else if (tag.TagType == 1)
                        dr = sel.ShowVarListMultipleSelection(mcxs,ref value);
                    else
                        return;
                    if (dr == DialogResult.OK)
                    {
                        r.Cells[e.ColumnIndex].Value = value;
                    }
                    e.Cancel = true;
                }
            }
        }
    }
}
