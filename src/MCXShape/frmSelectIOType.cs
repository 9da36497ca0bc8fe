/*
 * Picks the I/O types an I/O function supports. The dialog lists the project's I/O types of the
 * function's category as check boxes; OK writes the checked define names back as a ";"-joined
 * list, where an empty list means every type is allowed. The static helpers resolve a type name
 * to its IOType record and turn an allowed-types list into the bit mask the generators write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MCXShape
{
    public class frmSelectIOType : Form
    {
        #region Costructors

        public frmSelectIOType()
        {
            InitializeComponent();
        }//frmSelectIOType

        #endregion

        #region Static helpers

        /// <summary>
        /// Finds the type whose DefineName or TypeCode equals cType, e.g. "IOMNG_AI_NTC_10K" or
        /// "NTC-10K". The first match in list order wins.
        /// </summary>
        /// <returns>the matching type, or null when the list or the name is empty or nothing matches</returns>
        public static IOType GetIOTypeFromString(List<IOType> TypeList, string cType)
        {
            if (TypeList == null || string.IsNullOrEmpty(cType))
                return null;

            foreach (IOType t in TypeList)
            {
                if (t == null)
                    continue;
                if (t.DefineName == cType || t.TypeCode == cType)
                    return t;
            }
            return null;
        }//GetIOTypeFromString

        /// <summary>
        /// Bit mask of the allowed types: bit n is set for the type whose TypeID is n (the value
        /// its define stands for). AllowedTypes holds define names or type codes separated by ','
        /// or ';'; an empty list allows every type and gives 0xFFFFFFFF, as the generators write
        /// for "all". Names not found in TypeList and TypeIDs outside 0..31 add no bit.
        /// </summary>
        public static uint GetIOTypeFilter(List<IOType> TypeList, string AllowedTypes)
        {
            uint mask = 0;
            string[] names = (AllowedTypes ?? "").Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            if (names.Length == 0)
                return 0xFFFFFFFF;
            if (TypeList == null)
                return mask;

            foreach (string s in names)
                mask |= TypeBit(GetIOTypeFromString(TypeList, s.Trim()));
            return mask;
        }//GetIOTypeFilter

        private static uint TypeBit(IOType t)
        {
            if (t == null || t.TypeID < 0 || t.TypeID > 31)
                return 0;
            return 1u << t.TypeID;
        }//TypeBit

        #endregion

        #region Public methods

        /// <summary>
        /// Shows the I/O types of the category as check boxes, with the names in Selected
        /// (separated by ',' or ';') checked. Types already selected stay listed even if they are
        /// of another category, so that nothing is dropped unseen. On OK, Selected becomes the
        /// checked define names joined by ";" (empty = all types allowed).
        /// </summary>
        /// <returns>true if OK was pressed and the selection text changed</returns>
        public bool UpdateIOTypeSelection(List<TUIMenuItem> AllTypes, IOCategoryEnum Category, ref string Selected)
        {
            List<string> current = new List<string>();
            if (!string.IsNullOrEmpty(Selected))
            {
                foreach (string s in Selected.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    current.Add(s.Trim());
            }

            lstTypes.Items.Clear();
            if (AllTypes != null)
            {
                foreach (TUIMenuItem item in AllTypes)
                {
                    TUIMenuItemIOType t = item as TUIMenuItemIOType;
                    if (t == null || string.IsNullOrEmpty(t.VariableName))
                        continue;
                    bool isChecked = current.Contains(t.VariableName);
                    if (isChecked || IsOfCategory(t, Category))
                        lstTypes.Items.Add(new TTypeEntry(t), isChecked);
                }
            }

            lblInfo.Text = "Supported " + Category.ToString() + " types (none checked = all types allowed):";

            if (ShowDialog() != DialogResult.OK)
                return false;

            List<string> names = new List<string>();
            foreach (object o in lstTypes.CheckedItems)
                names.Add(((TTypeEntry)o).Item.VariableName);
            string result = string.Join(";", names.ToArray());

            if (result == (Selected ?? ""))
                return false;
            Selected = result;
            return true;
        }//UpdateIOTypeSelection

        #endregion

        #region Private methods

        /// <summary>
        /// Same split as the one that rebuilds the project's AI/AO/DI/DO type lists: a type with no
        /// BIOS type counts as AI; a type that is both input and output (DIDO) fits DI and DO.
        /// </summary>
        private static bool IsOfCategory(TUIMenuItemIOType t, IOCategoryEnum Category)
        {
            if (t.BiosType == BiosIOTypeEnum.ioTypeNone)
                return Category == IOCategoryEnum.AI;

            switch (Category)
            {
                case IOCategoryEnum.AI: return t.IsInput && !t.IsDigital;
                case IOCategoryEnum.AO: return t.IsOutput && !t.IsDigital;
                case IOCategoryEnum.DI: return t.IsInput && t.IsDigital;
                case IOCategoryEnum.DO: return t.IsOutput && t.IsDigital;
                default: return true;
            }
        }//IsOfCategory

        /// <summary>
        /// List entry showing the type code and its define name, e.g. "NTC-10K (IOMNG_AI_NTC_10K)".
        /// </summary>
        private class TTypeEntry
        {
            public TUIMenuItemIOType Item;

            public TTypeEntry(TUIMenuItemIOType item)
            {
                Item = item;
            }

            public override string ToString()
            {
                if (string.IsNullOrEmpty(Item.Label) || Item.Label == Item.VariableName)
                    return Item.VariableName;
                return Item.Label + " (" + Item.VariableName + ")";
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }//btnOk_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }//btnCancel_Click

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
            this.lblInfo = new Label();
            this.lstTypes = new CheckedListBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(200, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Supported types (none checked = all types allowed):";
            // 
            // lstTypes
            // 
            this.lstTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstTypes.CheckOnClick = true;
            this.lstTypes.IntegralHeight = false;
            this.lstTypes.Location = new Point(12, 28);
            this.lstTypes.Name = "lstTypes";
            this.lstTypes.Size = new Size(300, 254);
            this.lstTypes.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(156, 292);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(237, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmSelectIOType
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(324, 327);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lstTypes);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(260, 200);
            this.Name = "frmSelectIOType";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Supported I/O types";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblInfo;
        private CheckedListBox lstTypes;
        private Button btnOk;
        private Button btnCancel;

        #endregion
    }
}
