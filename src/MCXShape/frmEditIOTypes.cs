/*
 * Edits the project's I/O types in a grid: value (TypeID), code (TypeCode), define name and BIOS
 * type of each TUIMenuItemIOType. SetData fills the grid; OK checks the rows and writes the changed
 * fields back into the same items, so the list is edited in place; Cancel changes nothing. The
 * caller rebuilds the AI/AO/DI/DO type lists from the items afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MCXShape
{
    public class frmEditIOTypes : Form
    {
        List<TUIMenuItemIOType> m_Types = new List<TUIMenuItemIOType>();

        #region Costructors

        public frmEditIOTypes()
        {
            InitializeComponent();
        }//frmEditIOTypes

        #endregion

        #region Public methods

        /// <summary>
        /// Loads the I/O types to edit (items that are not TUIMenuItemIOType are skipped). Call
        /// before ShowDialog; OK writes the edits into these items.
        /// </summary>
        public void SetData(List<TUIMenuItem> IOTypes)
        {
            m_Types.Clear();
            grdTypes.Rows.Clear();

            // BIOS type names of the enum, plus any stored value the enum does not name, so that
            // every cell value is one of the combo items.
            colBiosType.Items.Clear();
            foreach (BiosIOTypeEnum b in Enum.GetValues(typeof(BiosIOTypeEnum)))
                colBiosType.Items.Add(b.ToString());

            if (IOTypes == null)
                return;

            foreach (TUIMenuItem item in IOTypes)
            {
                TUIMenuItemIOType t = item as TUIMenuItemIOType;
                if (t == null)
                    continue;

                string bios = t.BiosType.ToString();
                if (!colBiosType.Items.Contains(bios))
                    colBiosType.Items.Add(bios);

                m_Types.Add(t);
                grdTypes.Rows.Add(((int)t.Default).ToString(), t.Label, t.VariableName, bios);
            }
        }//SetData

        #endregion

        #region Button Commands

        private void btnOk_Click(object sender, EventArgs e)
        {
            grdTypes.EndEdit();

            // All rows are checked first, so nothing is written while a row is still invalid.
            bool inputError = false;
            foreach (DataGridViewRow row in grdTypes.Rows)
            {
                int value;
                row.Cells[colValue.Index].ErrorText = "";
                row.Cells[colDefine.Index].ErrorText = "";
                if (!int.TryParse(CellText(row, colValue), out value))
                {
                    row.Cells[colValue.Index].ErrorText = "Value must be an integer number";
                    inputError = true;
                }
                string define = CellText(row, colDefine);
                if (string.IsNullOrEmpty(define) || define != ShapeInterface_v2.GetValidVariableName(define))
                {
                    row.Cells[colDefine.Index].ErrorText = "Define name must be a valid name (letters, digits, _)";
                    inputError = true;
                }
            }
            if (inputError)
            {
                MessageBox.Show("Some values are not valid (see the marked cells).", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only changed fields are written: the BiosType setter sets BasicTypeID, which would
            // otherwise replace a "not set" (-1) value.
            for (int i = 0; i < m_Types.Count; i++)
            {
                TUIMenuItemIOType t = m_Types[i];
                DataGridViewRow row = grdTypes.Rows[i];

                int value = int.Parse(CellText(row, colValue));
                if (value != (int)t.Default)
                    t.Default = value;

                string code = CellText(row, colCode);
                if (code != (t.Label ?? ""))
                    t.Description = code;

                string define = CellText(row, colDefine);
                if (define != t.VariableName)
                    t.VariableName = define;

                string bios = CellText(row, colBiosType);
                if (bios != t.BiosType.ToString())
                    t.BiosType = (BiosIOTypeEnum)Enum.Parse(typeof(BiosIOTypeEnum), bios);
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }//btnOk_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }//btnCancel_Click

        #endregion

        #region Private methods

        private static string CellText(DataGridViewRow row, DataGridViewColumn col)
        {
            object v = row.Cells[col.Index].Value;
            return v == null ? "" : v.ToString().Trim();
        }//CellText

        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.grdTypes = new DataGridView();
            this.colValue = new DataGridViewTextBoxColumn();
            this.colCode = new DataGridViewTextBoxColumn();
            this.colDefine = new DataGridViewTextBoxColumn();
            this.colBiosType = new DataGridViewComboBoxColumn();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.grdTypes)).BeginInit();
            this.SuspendLayout();
            // 
            // colValue
            // 
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.Width = 60;
            // 
            // colCode
            // 
            this.colCode.HeaderText = "Code";
            this.colCode.Name = "colCode";
            this.colCode.Width = 120;
            // 
            // colDefine
            // 
            this.colDefine.HeaderText = "Define name";
            this.colDefine.Name = "colDefine";
            this.colDefine.Width = 200;
            // 
            // colBiosType
            // 
            this.colBiosType.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            this.colBiosType.FlatStyle = FlatStyle.Flat;
            this.colBiosType.HeaderText = "BIOS type";
            this.colBiosType.Name = "colBiosType";
            this.colBiosType.Width = 150;
            // 
            // grdTypes
            // 
            this.grdTypes.AllowUserToAddRows = false;
            this.grdTypes.AllowUserToDeleteRows = false;
            this.grdTypes.AllowUserToResizeRows = false;
            this.grdTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdTypes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdTypes.Columns.AddRange(new DataGridViewColumn[] {
                this.colValue,
                this.colCode,
                this.colDefine,
                this.colBiosType});
            this.grdTypes.EditMode = DataGridViewEditMode.EditOnEnter;
            this.grdTypes.Location = new Point(12, 12);
            this.grdTypes.MultiSelect = false;
            this.grdTypes.Name = "grdTypes";
            this.grdTypes.RowHeadersWidth = 24;
            this.grdTypes.Size = new Size(580, 380);
            this.grdTypes.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(436, 402);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(517, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmEditIOTypes
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(604, 437);
            this.Controls.Add(this.grdTypes);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 250);
            this.Name = "frmEditIOTypes";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit I/O types";
            ((ISupportInitialize)(this.grdTypes)).EndInit();
            this.ResumeLayout(false);
        }

        private DataGridView grdTypes;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewTextBoxColumn colCode;
        private DataGridViewTextBoxColumn colDefine;
        private DataGridViewComboBoxColumn colBiosType;
        private Button btnOk;
        private Button btnCancel;

        #endregion
    }
}
