/*
 * Edits one menu: label, description, per-language descriptions, variable name, output code and
 * its reference, level, functionality (dependence), visibility rule and enabled flag. The
 * constructor loads the menu into the controls; OK checks the variable name and fills the
 * properties, which the caller then copies into the menu. The dialog itself never writes into the
 * MenuElement. Cancel leaves the properties unread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static MCXShape.TColorTheme;


namespace MCXShape
{
    /// <summary>
    /// Edits work on the controls only: the constructor copies the menu in, and btnOk_Click copies
    /// the controls out into the properties.
    /// </summary>
    public class frmMenu : Form
    {
        /// <summary>
        /// Supplies the define list, the existing visibility rules and the language names when the
        /// dialog loads, and the name lookup that OK uses to reject a variable name already in use.
        /// </summary>
        ShapeInterface_v2 mcxs;
        /// <summary>
        /// Only read: it gives the initial values, and in OK it is the reference for an unchanged
        /// variable name and a locked output code.
        /// </summary>
        MenuElement m_Menu;
        /// <summary>
        /// Starts true to match the designer, where the visibility label and combo are visible.
        /// </summary>
        bool m_ShowVisibilityRules = true;

        #region Properties

        // The values below are filled by OK; read them only after the dialog returns OK.
        public string Label { get; private set; }
        /// <summary>
        /// Holds the main description from txtDescription; the per-language descriptions come back
        /// separately in LangDesc.
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Index of the code called when the menu is selected, or -1 for none.
        /// </summary>
        public int OutCode { get; private set; }
        /// <summary>
        /// Returned as typed; it is read-only unless the permission level is 4 or higher.
        /// </summary>
        public string OutCodeRef { get; private set; }
        /// <summary>
        /// numLevel runs from 0 to 255, so the byte cast in OK never wraps.
        /// </summary>
        public byte Level { get; private set; }
        /// <summary>
        /// Free text: either one of the suggested define names, anything typed, or "" to clear it.
        /// </summary>
        public string Dependence { get; private set; }
        /// <summary>
        /// Null when the stored name was null and the box was left empty.
        /// </summary>
        public string VariableName { get; private set; }
        public string Visibility { get; private set; }
        public bool MenuEnabled { get; private set; }
        /// <summary>
        /// One description per entry of the menu's LanguageDescriptionList, in the same order.
        /// </summary>
        public string[] LangDesc { get; private set; }

        /// <summary>
        /// Shows or hides the visibility rule field; when hidden, Visibility returns the menu's
        /// current rule unchanged.
        /// </summary>
        public bool ShowVisibilityRules
        {
            get { return m_ShowVisibilityRules; }
            set
            {
                m_ShowVisibilityRules = value;
                lblVisibility.Visible = value;
                cboVisibility.Visible = value;
            }
        }

        #endregion

        #region Costructors

        /// <summary>
        /// Edit: true to edit an existing menu (only the title differs). PermissionLevel: the
        /// variable name and the output code can be changed at level 4 (developer) only.
        /// </summary>
        public frmMenu(int MenuID, bool Edit, MenuElement Menu, ShapeInterface_v2 mcxs, int PermissionLevel)
        {
            InitializeComponent();

            this.mcxs = mcxs;
            this.m_Menu = Menu;

            // For example, MenuID 12 with Edit false gives "New menu (ID 12)", replacing the
            // designer's title.
            this.Text = (Edit ? "Edit menu" : "New menu") + " (ID " + MenuID.ToString() + ")";

            // Suggestions: the define names for the functionality, and the rules already used in
            // the project for the visibility.
            cboDependence.Items.Add("");
            // Empty and repeated define names are skipped, so each name is listed once after the
            // leading "" entry.
            foreach (DefineElement d in mcxs.mcxData.DefineList)
            {
                if (!string.IsNullOrEmpty(d.Name) && !cboDependence.Items.Contains(d.Name))
                    cboDependence.Items.Add(d.Name);
            }
            cboVisibility.Items.Add("");
            // Rules are listed in the order CollectAllVisibilityRules returns them, with no
            // duplicate check here.
            foreach (string s in mcxs.CollectAllVisibilityRules())
                cboVisibility.Items.Add(s);

            txtLabel.Text = Menu.Label;
            txtDescription.Text = Menu.Description;
            txtVariableName.Text = Menu.VariableName;
            // Output codes run from -1 (none) upwards; a stored value outside the control's range
            // is clamped for display only.
            numOutCode.Value = Math.Max(numOutCode.Minimum, Math.Min(numOutCode.Maximum, Menu.OutCodeID));
            txtOutCodeRef.Text = Menu.OutCodeRef;
            numLevel.Value = Menu.Level;
            cboDependence.Text = Menu.Dependence;
            cboVisibility.Text = Menu.Visibility;
            chkEnabled.Checked = Menu.Enabled;

            // One grid row per entry, in list order; the grid allows no added or deleted rows, so
            // row i in OK still maps to entry i.
            foreach (LanguageDescription ld in Menu.LanguageDescriptionList)
            {
                string name = ld.LanguageID;
                // A known code such as "it" with Name "Italiano" shows as "Italiano (it)"; an
                // unknown code or an empty name shows the bare code.
                LanguageElement le = mcxs.LanguageList.Find(x => x.Code == ld.LanguageID);
                if (le != null && !string.IsNullOrEmpty(le.Name))
                    name = le.Name + " (" + ld.LanguageID + ")";
                grdLanguages.Rows.Add(name, ld.Description);
            }

            // Any level from 4 up unlocks these fields, not just 4.
            bool developer = PermissionLevel >= 4;
            txtVariableName.ReadOnly = !developer;
            numOutCode.Enabled = developer;
            txtOutCodeRef.ReadOnly = !developer;
        }//frmMenu

        #endregion

        #region Button Commands

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Commits a description cell still in edit mode, so its typed text is in Value when
            // LangDesc is built below.
            grdLanguages.EndEdit();

            // As for parameters: a variable name is valid only if GetValidVariableName returns it
            // unchanged, and a new name must not be used by another item. An unchanged name is
            // always accepted.
            string name = txtVariableName.Text.Trim();
            // Cleared on every click, so a highlight left by an earlier rejected attempt
            // disappears once the name passes.
            txtVariableName.BackColor = SystemColors.Window;
            if (name != (m_Menu.VariableName ?? ""))
            {
                // The name is already trimmed, so "  Foo " is checked as "Foo". Returning here
                // keeps the dialog open with no properties filled.
                if (string.IsNullOrEmpty(name) || name != ShapeInterface_v2.GetValidVariableName(name) || mcxs.GetItemByName(name) != null)
                {
                    txtVariableName.BackColor = ColorTheme.InvalidValue;
                    MessageBox.Show("The variable name is not valid or is already used.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtVariableName.Focus();
                    return;
                }
            }

            Label = txtLabel.Text;
            Description = txtDescription.Text;
            // An unchanged name is returned as stored (null stays null).
            VariableName = name == (m_Menu.VariableName ?? "") ? m_Menu.VariableName : name;
            // A locked output code is returned as stored, even if the control had to clamp it.
            OutCode = numOutCode.Enabled ? (int)numOutCode.Value : m_Menu.OutCodeID;
            OutCodeRef = txtOutCodeRef.Text;
            // Same 0 to 255 range as the Level property, so the byte cast is exact.
            Level = (byte)numLevel.Value;
            Dependence = cboDependence.Text;
            Visibility = cboVisibility.Text;
            MenuEnabled = chkEnabled.Checked;

            // Rows.Count equals the menu's LanguageDescriptionList count, because rows were added
            // only in the constructor.
            LangDesc = new string[grdLanguages.Rows.Count];
            for (int i = 0; i < grdLanguages.Rows.Count; i++)
            {
                object v = grdLanguages.Rows[i].Cells[colDescription.Index].Value;
                // A cell that was never filled gives "" rather than null.
                LangDesc[i] = v == null ? "" : v.ToString();
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }//btnOk_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel is also the form's CancelButton, so Esc closes the dialog the same way.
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

        /// <summary>
        /// numOutCode allows -1 up to int.MaxValue, matching the -1 used for no code; numLevel
        /// allows 0 to 255.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLabel = new System.Windows.Forms.Label();
            this.txtLabel = new TextBox();
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new TextBox();
            this.lblVariableName = new System.Windows.Forms.Label();
            this.txtVariableName = new TextBox();
            this.lblOutCode = new System.Windows.Forms.Label();
            this.numOutCode = new NumericUpDown();
            this.lblOutCodeRef = new System.Windows.Forms.Label();
            this.txtOutCodeRef = new TextBox();
            this.lblLevel = new System.Windows.Forms.Label();
            this.numLevel = new NumericUpDown();
            this.lblDependence = new System.Windows.Forms.Label();
            this.cboDependence = new ComboBox();
            this.lblVisibility = new System.Windows.Forms.Label();
            this.cboVisibility = new ComboBox();
            this.chkEnabled = new CheckBox();
            this.grdLanguages = new DataGridView();
            this.colLanguage = new DataGridViewTextBoxColumn();
            this.colDescription = new DataGridViewTextBoxColumn();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            ((ISupportInitialize)(this.numOutCode)).BeginInit();
            ((ISupportInitialize)(this.numLevel)).BeginInit();
            ((ISupportInitialize)(this.grdLanguages)).BeginInit();
            this.SuspendLayout();
            // 
            // lblLabel
            // 
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new Point(12, 15);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.TabIndex = 0;
            this.lblLabel.Text = "Label";
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new Point(120, 12);
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new Size(120, 20);
            this.txtLabel.TabIndex = 1;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSize = true;
            this.lblDescription.Location = new Point(12, 41);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description";
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Location = new Point(120, 38);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(352, 20);
            this.txtDescription.TabIndex = 3;
            // 
            // lblVariableName
            // 
            this.lblVariableName.AutoSize = true;
            this.lblVariableName.Location = new Point(12, 67);
            this.lblVariableName.Name = "lblVariableName";
            this.lblVariableName.TabIndex = 4;
            this.lblVariableName.Text = "Variable name";
            // 
            // txtVariableName
            // 
            this.txtVariableName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtVariableName.Location = new Point(120, 64);
            this.txtVariableName.Name = "txtVariableName";
            this.txtVariableName.Size = new Size(352, 20);
            this.txtVariableName.TabIndex = 5;
            // 
            // lblOutCode
            // 
            this.lblOutCode.AutoSize = true;
            this.lblOutCode.Location = new Point(12, 93);
            this.lblOutCode.Name = "lblOutCode";
            this.lblOutCode.TabIndex = 6;
            this.lblOutCode.Text = "Output code";
            // 
            // numOutCode
            // 
            this.numOutCode.Location = new Point(120, 90);
            this.numOutCode.Maximum = new decimal(int.MaxValue);
            this.numOutCode.Minimum = new decimal(-1);
            this.numOutCode.Name = "numOutCode";
            this.numOutCode.Size = new Size(80, 20);
            this.numOutCode.TabIndex = 7;
            // 
            // lblOutCodeRef
            // 
            this.lblOutCodeRef.AutoSize = true;
            this.lblOutCodeRef.Location = new Point(210, 93);
            this.lblOutCodeRef.Name = "lblOutCodeRef";
            this.lblOutCodeRef.TabIndex = 8;
            this.lblOutCodeRef.Text = "Code ref.";
            // 
            // txtOutCodeRef
            // 
            this.txtOutCodeRef.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtOutCodeRef.Location = new Point(272, 90);
            this.txtOutCodeRef.Name = "txtOutCodeRef";
            this.txtOutCodeRef.Size = new Size(200, 20);
            this.txtOutCodeRef.TabIndex = 9;
            // 
            // lblLevel
            // 
            this.lblLevel.AutoSize = true;
            this.lblLevel.Location = new Point(12, 119);
            this.lblLevel.Name = "lblLevel";
            this.lblLevel.TabIndex = 10;
            this.lblLevel.Text = "Level";
            // 
            // numLevel
            // 
            this.numLevel.Location = new Point(120, 116);
            this.numLevel.Maximum = new decimal(255);
            this.numLevel.Name = "numLevel";
            this.numLevel.Size = new Size(80, 20);
            this.numLevel.TabIndex = 11;
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new Point(272, 117);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.TabIndex = 12;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            // 
            // lblDependence
            // 
            this.lblDependence.AutoSize = true;
            this.lblDependence.Location = new Point(12, 145);
            this.lblDependence.Name = "lblDependence";
            this.lblDependence.TabIndex = 13;
            this.lblDependence.Text = "Functionality";
            // 
            // cboDependence
            // 
            this.cboDependence.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboDependence.Location = new Point(120, 142);
            this.cboDependence.Name = "cboDependence";
            this.cboDependence.Size = new Size(352, 21);
            this.cboDependence.TabIndex = 14;
            // 
            // lblVisibility
            // 
            this.lblVisibility.AutoSize = true;
            this.lblVisibility.Location = new Point(12, 172);
            this.lblVisibility.Name = "lblVisibility";
            this.lblVisibility.TabIndex = 15;
            this.lblVisibility.Text = "Visibility rule";
            // 
            // cboVisibility
            // 
            this.cboVisibility.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboVisibility.Location = new Point(120, 169);
            this.cboVisibility.Name = "cboVisibility";
            this.cboVisibility.Size = new Size(352, 21);
            this.cboVisibility.TabIndex = 16;
            // 
            // colLanguage
            // 
            this.colLanguage.HeaderText = "Language";
            this.colLanguage.Name = "colLanguage";
            this.colLanguage.ReadOnly = true;
            this.colLanguage.Width = 130;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colDescription.HeaderText = "Description";
            this.colDescription.Name = "colDescription";
            // 
            // grdLanguages
            // 
            this.grdLanguages.AllowUserToAddRows = false;
            this.grdLanguages.AllowUserToDeleteRows = false;
            this.grdLanguages.AllowUserToResizeRows = false;
            this.grdLanguages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdLanguages.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdLanguages.Columns.AddRange(new DataGridViewColumn[] {
                this.colLanguage,
                this.colDescription});
            this.grdLanguages.Location = new Point(12, 200);
            this.grdLanguages.MultiSelect = false;
            this.grdLanguages.Name = "grdLanguages";
            this.grdLanguages.RowHeadersVisible = false;
            this.grdLanguages.Size = new Size(460, 160);
            this.grdLanguages.TabIndex = 17;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(316, 370);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 18;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(397, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 19;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmMenu
            // 
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 405);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.txtLabel);
            this.Controls.Add(this.lblDescription);
            this.Controls.Add(this.txtDescription);
            this.Controls.Add(this.lblVariableName);
            this.Controls.Add(this.txtVariableName);
            this.Controls.Add(this.lblOutCode);
            this.Controls.Add(this.numOutCode);
            this.Controls.Add(this.lblOutCodeRef);
            this.Controls.Add(this.txtOutCodeRef);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.numLevel);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.lblDependence);
            this.Controls.Add(this.cboDependence);
            this.Controls.Add(this.lblVisibility);
            this.Controls.Add(this.cboVisibility);
            this.Controls.Add(this.grdLanguages);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 360);
            this.Name = "frmMenu";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit menu";
            ((ISupportInitialize)(this.numOutCode)).EndInit();
            ((ISupportInitialize)(this.numLevel)).EndInit();
            ((ISupportInitialize)(this.grdLanguages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblLabel;
        private TextBox txtLabel;
        private System.Windows.Forms.Label lblDescription;
        private TextBox txtDescription;
        private System.Windows.Forms.Label lblVariableName;
        private TextBox txtVariableName;
        private System.Windows.Forms.Label lblOutCode;
        private NumericUpDown numOutCode;
        private System.Windows.Forms.Label lblOutCodeRef;
        private TextBox txtOutCodeRef;
        private System.Windows.Forms.Label lblLevel;
        private NumericUpDown numLevel;
        private System.Windows.Forms.Label lblDependence;
        private ComboBox cboDependence;
        private System.Windows.Forms.Label lblVisibility;
        private ComboBox cboVisibility;
        private CheckBox chkEnabled;
        private DataGridView grdLanguages;
        private DataGridViewTextBoxColumn colLanguage;
        private DataGridViewTextBoxColumn colDescription;
        private Button btnOk;
        private Button btnCancel;

        #endregion
    }
}
