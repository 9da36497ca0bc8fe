/*
 * Edits project options in a modal dialog. The constructor splits the incoming device path into a
 * disk choice and a folder name, copies three flags from the shared MCXShapeData into check boxes,
 * and enables controls by permission level; Load then fills the batch file, label length and menu
 * fields. Apply writes the path back as "disk:/folder" and stores the flags, label length and menu
 * name straight into that same MCXShapeData object. It also exposes the path, batch name and
 * multilanguage flag as properties for the caller to read after DialogResult.OK, while Cancel
 * leaves MCXShapeData untouched.
 */
#region Using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace MCXShape
{
	public class frmProjectOptions : Form
	{
		#region Properties

		/// <summary>
		/// Shared with the caller; Apply writes into this object directly, so changes need no
		/// copying back.
		/// </summary>
		private MCXShapeData mcxData;
		/// <summary>
		/// Set only by Apply, so read it only after the dialog returns OK.
		/// </summary>
		public string MyKFilesPath { get; set; }
		public bool DisableMultilanguage { get; set; }
		public string CompileBatchFileName { get; set; }

		#endregion
		
		#region Form Methods: Constructor, Apply/Cancel/Load
		
		private string m_MyKFilesPath = string.Empty;
		private string m_MyKDisk = string.Empty;
		private string m_MyKDirectory = string.Empty;
		
		public frmProjectOptions(string filepath, bool disableMultilang, int permissionLevel, string batchFileName, MCXShapeData mcxdata)
		{
			InitializeComponent();
			
			this.mcxData = mcxdata;
			
			m_MyKFilesPath = filepath;
			// filepath must hold at least one character or Substring throws; any first character
			// other than "0" selects disk 1.
			m_MyKDisk = m_MyKFilesPath.Substring(0, 1);
			if (m_MyKDisk == "0") 
				radioButtonDisk0.Checked = true;
			else
				radioButtonDisk1.Checked = true;
			
			// The folder starts after the three-character prefix that Apply writes, so "1:/PROJ"
			// gives "PROJ"; a path of three characters or fewer has no folder.
			if (m_MyKFilesPath.Length > 3)
				m_MyKDirectory = m_MyKFilesPath.Substring(3).Trim();
			else
				m_MyKDirectory = string.Empty;
			//ensure the length at most 8
			if (m_MyKDirectory.Length > 8) m_MyKDirectory = m_MyKDirectory.Substring(0, 8);
			
			textBoxPath.Text = m_MyKDirectory;

			this.checkDisableMultilanguage.Checked = disableMultilang;
			
			//grant permission for change only at permission level 4
			if (permissionLevel == 4)
				this.checkDisableMultilanguage.Enabled = true;
			else
				this.checkDisableMultilanguage.Enabled = false;
				
			//Advanced Options are only accessible to super user
			grpAdvancedOpt.Enabled = permissionLevel >= 4;
			
			
			// Held here until Load copies it into the text box.
			this.CompileBatchFileName = batchFileName;
			
			this.checkEnableModbusAddressEditable.Checked = this.mcxData.ParameterModbusAddressEditable;
			this.chkLockIOConfig.Checked = this.mcxData.LockIOConfig;
			this.chkDenyMultipleVIOAssignment.Checked = this.mcxData.DenyMultipleVIOAssignment;
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			// Rebuilds the path in the format the constructor parses: disk 1 with folder "PROJ"
			// gives "1:/PROJ", and a blank folder leaves just "1:".
			if (radioButtonDisk0.Checked)
				m_MyKFilesPath = "0:";
			else
				m_MyKFilesPath = "1:";

			if (textBoxPath.Text.Trim().Length > 0)
			{
				m_MyKFilesPath = m_MyKFilesPath + "/" + textBoxPath.Text.Trim();
			}
			this.MyKFilesPath = m_MyKFilesPath;

			this.DisableMultilanguage = this.checkDisableMultilanguage.Checked;
			// These go straight into the shared data, so they take effect whatever the caller does
			// with the result.
			this.mcxData.ParameterModbusAddressEditable = this.checkEnableModbusAddressEditable.Checked;
			this.mcxData.LockIOConfig = this.chkLockIOConfig.Checked;
			this.mcxData.DenyMultipleVIOAssignment = this.chkDenyMultipleVIOAssignment.Checked;

			this.CompileBatchFileName = textBoxBatchFile.Text;
			
			// The control limits the value to 1 through 7, so the cast cannot go out of that
			// range.
			this.mcxData.MaxLabelLength = (int)this.txtMaxLabelLength.Value;
			
			mcxData.AGFUIMenuName = this.txtAGFMenu.Text;
			
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		void frmProjectOptions_Load(object sender, EventArgs e)
		{
			this.textBoxBatchFile.Text = this.CompileBatchFileName;
			// A stored value outside 1 to 7 makes NumericUpDown throw ArgumentOutOfRangeException.
			this.txtMaxLabelLength.Value = this.mcxData.MaxLabelLength;
			this.txtAGFMenu.Text = mcxData.AGFUIMenuName;
		}

		#endregion
		
		#region Button Commands
		
		void btnAGFMenu_Click(object sender, EventArgs e)
		{
			// The current menu name is passed by ref as the initial selection and is copied back
			// only when the picker returns OK.
			string oldValue = txtAGFMenu.Text;
			TSelectVariableForm form = new TSelectVariableForm();
			ShapeInterface_v2 nm = ShapeInterface_v2.LoadData(mcxData);
			DialogResult rslt = form.ShowMenuListMultipleSelection(nm, nm.RootMenu.Parent, ref oldValue, false);
			if (rslt == DialogResult.OK)
				this.txtAGFMenu.Text = oldValue;
		}
		
		#endregion

		#region Designer

		private Button buttonCancel;
		private Button buttonApply;
		private GroupBox groupBoxMyK;
		private RadioButton radioButtonDisk1;
		private RadioButton radioButtonDisk0;
		private GroupBox groupBox1;
		private TextBox textBoxPath;
		private Label label2;
		private Label label3;
		private GroupBox grpAdvancedOpt;
		private CheckBox checkDisableMultilanguage;
		private CheckBox chkDenyMultipleVIOAssignment;
		private CheckBox chkLockIOConfig;
		private CheckBox checkEnableModbusAddressEditable;
		private GroupBox groupBoxCompile;
		private TextBox textBoxBatchFile;
		private Label labelDescName;
		private Label label4;
		private Label label1;
		private NumericUpDown txtMaxLabelLength;
		private Button btnAGFMenu;
		private TextBox txtAGFMenu;

		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.buttonCancel = new Button();
			this.buttonApply = new Button();
			this.groupBoxMyK = new GroupBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.groupBox1 = new GroupBox();
			this.radioButtonDisk0 = new RadioButton();
			this.radioButtonDisk1 = new RadioButton();
			this.textBoxPath = new TextBox();
			this.grpAdvancedOpt = new GroupBox();
			this.txtAGFMenu = new TextBox();
			this.btnAGFMenu = new Button();
			this.label4 = new Label();
			this.label1 = new Label();
			this.txtMaxLabelLength = new NumericUpDown();
			this.checkEnableModbusAddressEditable = new CheckBox();
			this.chkDenyMultipleVIOAssignment = new CheckBox();
			this.chkLockIOConfig = new CheckBox();
			this.checkDisableMultilanguage = new CheckBox();
			this.groupBoxCompile = new GroupBox();
			this.textBoxBatchFile = new TextBox();
			this.labelDescName = new Label();
			this.groupBoxMyK.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.grpAdvancedOpt.SuspendLayout();
			((ISupportInitialize)(this.txtMaxLabelLength)).BeginInit();
			this.groupBoxCompile.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(310, 317);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(95, 26);
			this.buttonCancel.TabIndex = 43;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			this.buttonApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonApply.Location = new Point(211, 317);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new Size(95, 26);
			this.buttonApply.TabIndex = 42;
			this.buttonApply.Text = "Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
			// 
			// groupBoxMyK
			// 
			this.groupBoxMyK.Controls.Add(this.label3);
			this.groupBoxMyK.Controls.Add(this.label2);
			this.groupBoxMyK.Controls.Add(this.groupBox1);
			this.groupBoxMyK.Controls.Add(this.textBoxPath);
			this.groupBoxMyK.ForeColor = SystemColors.ControlText;
			this.groupBoxMyK.Location = new Point(12, 12);
			this.groupBoxMyK.Name = "groupBoxMyK";
			this.groupBoxMyK.Size = new Size(253, 198);
			this.groupBoxMyK.TabIndex = 44;
			this.groupBoxMyK.TabStop = false;
			this.groupBoxMyK.Text = "MyK Files Settings";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label3.Location = new Point(86, 164);
			this.label3.Name = "label3";
			this.label3.Size = new Size(90, 13);
			this.label3.TabIndex = 7;
			this.label3.Text = "max 8 characters";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(58, 119);
			this.label2.Name = "label2";
			this.label2.Size = new Size(71, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "MyK Folder";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.radioButtonDisk0);
			this.groupBox1.Controls.Add(this.radioButtonDisk1);
			this.groupBox1.Location = new Point(18, 26);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(210, 70);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			// 
			// radioButtonDisk0
			// 
			this.radioButtonDisk0.AutoSize = true;
			this.radioButtonDisk0.Checked = true;
			this.radioButtonDisk0.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonDisk0.Location = new Point(16, 19);
			this.radioButtonDisk0.Name = "radioButtonDisk0";
			this.radioButtonDisk0.Size = new Size(177, 18);
			this.radioButtonDisk0.TabIndex = 0;
			this.radioButtonDisk0.TabStop = true;
			this.radioButtonDisk0.Text = "Disk 0 - Internal Memory";
			this.radioButtonDisk0.UseVisualStyleBackColor = true;
			// 
			// radioButtonDisk1
			// 
			this.radioButtonDisk1.AutoSize = true;
			this.radioButtonDisk1.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.radioButtonDisk1.Location = new Point(16, 43);
			this.radioButtonDisk1.Name = "radioButtonDisk1";
			this.radioButtonDisk1.Size = new Size(124, 18);
			this.radioButtonDisk1.TabIndex = 1;
			this.radioButtonDisk1.Text = "Disk 1 - SD Card";
			this.radioButtonDisk1.UseVisualStyleBackColor = true;
			// 
			// textBoxPath
			// 
			this.textBoxPath.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.textBoxPath.Location = new Point(61, 138);
			this.textBoxPath.MaxLength = 8;
			this.textBoxPath.Name = "textBoxPath";
			this.textBoxPath.Size = new Size(137, 23);
			this.textBoxPath.TabIndex = 2;
			this.textBoxPath.TextAlign = HorizontalAlignment.Center;
			// 
			// grpAdvancedOpt
			// 
			this.grpAdvancedOpt.Controls.Add(this.txtAGFMenu);
			this.grpAdvancedOpt.Controls.Add(this.btnAGFMenu);
			this.grpAdvancedOpt.Controls.Add(this.label4);
			this.grpAdvancedOpt.Controls.Add(this.label1);
			this.grpAdvancedOpt.Controls.Add(this.txtMaxLabelLength);
			this.grpAdvancedOpt.Controls.Add(this.checkEnableModbusAddressEditable);
			this.grpAdvancedOpt.Controls.Add(this.chkDenyMultipleVIOAssignment);
			this.grpAdvancedOpt.Controls.Add(this.chkLockIOConfig);
			this.grpAdvancedOpt.Controls.Add(this.checkDisableMultilanguage);
			this.grpAdvancedOpt.Location = new Point(281, 12);
			this.grpAdvancedOpt.Name = "grpAdvancedOpt";
			this.grpAdvancedOpt.Size = new Size(331, 284);
			this.grpAdvancedOpt.TabIndex = 45;
			this.grpAdvancedOpt.TabStop = false;
			this.grpAdvancedOpt.Text = "Advanced Options";
			// 
			// txtAGFMenu
			// 
			this.txtAGFMenu.Location = new Point(91, 253);
			this.txtAGFMenu.Name = "txtAGFMenu";
			this.txtAGFMenu.Size = new Size(166, 20);
			this.txtAGFMenu.TabIndex = 53;
			// 
			// btnAGFMenu
			// 
			this.btnAGFMenu.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.btnAGFMenu.Location = new Point(263, 253);
			this.btnAGFMenu.Name = "btnAGFMenu";
			this.btnAGFMenu.Size = new Size(27, 20);
			this.btnAGFMenu.TabIndex = 47;
			this.btnAGFMenu.Text = "...";
			this.btnAGFMenu.UseVisualStyleBackColor = true;
			this.btnAGFMenu.Click += new EventHandler(this.btnAGFMenu_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(10, 256);
			this.label4.Name = "label4";
			this.label4.Size = new Size(75, 13);
			this.label4.TabIndex = 52;
			this.label4.Text = "AGF UI Menu:";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(10, 217);
			this.label1.Name = "label1";
			this.label1.Size = new Size(87, 13);
			this.label1.TabIndex = 51;
			this.label1.Text = "Max label length:";
			// 
			// txtMaxLabelLength
			// 
			this.txtMaxLabelLength.Location = new Point(103, 215);
			this.txtMaxLabelLength.Maximum = new decimal(new int[] { 7, 0, 0, 0 });
			this.txtMaxLabelLength.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.txtMaxLabelLength.Name = "txtMaxLabelLength";
			this.txtMaxLabelLength.Size = new Size(47, 20);
			this.txtMaxLabelLength.TabIndex = 50;
			this.txtMaxLabelLength.TextAlign = HorizontalAlignment.Right;
			this.txtMaxLabelLength.Value = new decimal(new int[] { 5, 0, 0, 0 });
			// 
			// checkEnableModbusAddressEditable
			// 
			this.checkEnableModbusAddressEditable.AllowDrop = true;
			this.checkEnableModbusAddressEditable.AutoSize = true;
			this.checkEnableModbusAddressEditable.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.checkEnableModbusAddressEditable.Location = new Point(13, 45);
			this.checkEnableModbusAddressEditable.Name = "checkEnableModbusAddressEditable";
			this.checkEnableModbusAddressEditable.Size = new Size(286, 18);
			this.checkEnableModbusAddressEditable.TabIndex = 49;
			this.checkEnableModbusAddressEditable.Text = "Enable Modbus Address Editable for Parameters";
			this.checkEnableModbusAddressEditable.UseVisualStyleBackColor = true;
			// 
			// chkDenyMultipleVIOAssignment
			// 
			this.chkDenyMultipleVIOAssignment.AutoSize = true;
			this.chkDenyMultipleVIOAssignment.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.chkDenyMultipleVIOAssignment.Location = new Point(13, 129);
			this.chkDenyMultipleVIOAssignment.Name = "chkDenyMultipleVIOAssignment";
			this.chkDenyMultipleVIOAssignment.Size = new Size(223, 18);
			this.chkDenyMultipleVIOAssignment.TabIndex = 48;
			this.chkDenyMultipleVIOAssignment.Text = "Deny multiple virtual I/O assignment";
			this.chkDenyMultipleVIOAssignment.UseVisualStyleBackColor = true;
			// 
			// chkLockIOConfig
			// 
			this.chkLockIOConfig.AutoSize = true;
			this.chkLockIOConfig.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.chkLockIOConfig.Location = new Point(13, 105);
			this.chkLockIOConfig.Name = "chkLockIOConfig";
			this.chkLockIOConfig.Size = new Size(185, 18);
			this.chkLockIOConfig.TabIndex = 47;
			this.chkLockIOConfig.Text = "Lock I/O config in user mode";
			this.chkLockIOConfig.UseVisualStyleBackColor = true;
			// 
			// checkDisableMultilanguage
			// 
			this.checkDisableMultilanguage.AutoSize = true;
			this.checkDisableMultilanguage.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.checkDisableMultilanguage.Location = new Point(13, 174);
			this.checkDisableMultilanguage.Name = "checkDisableMultilanguage";
			this.checkDisableMultilanguage.Size = new Size(218, 18);
			this.checkDisableMultilanguage.TabIndex = 0;
			this.checkDisableMultilanguage.Text = "Disable multilanguage management";
			this.checkDisableMultilanguage.UseVisualStyleBackColor = true;
			this.checkDisableMultilanguage.Visible = false;
			// 
			// groupBoxCompile
			// 
			this.groupBoxCompile.Controls.Add(this.textBoxBatchFile);
			this.groupBoxCompile.Controls.Add(this.labelDescName);
			this.groupBoxCompile.Location = new Point(12, 216);
			this.groupBoxCompile.Name = "groupBoxCompile";
			this.groupBoxCompile.Size = new Size(253, 80);
			this.groupBoxCompile.TabIndex = 46;
			this.groupBoxCompile.TabStop = false;
			this.groupBoxCompile.Text = "Compile Options";
			// 
			// textBoxBatchFile
			// 
			this.textBoxBatchFile.Location = new Point(97, 34);
			this.textBoxBatchFile.Name = "textBoxBatchFile";
			this.textBoxBatchFile.Size = new Size(153, 20);
			this.textBoxBatchFile.TabIndex = 2;
			this.textBoxBatchFile.TextAlign = HorizontalAlignment.Center;
			// 
			// labelDescName
			// 
			this.labelDescName.AutoSize = true;
			this.labelDescName.Location = new Point(6, 37);
			this.labelDescName.Name = "labelDescName";
			this.labelDescName.Size = new Size(85, 13);
			this.labelDescName.TabIndex = 1;
			this.labelDescName.Text = "Batch File Name";
			// 
			// frmProjectOptions
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Ivory;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(624, 355);
			this.Controls.Add(this.groupBoxCompile);
			this.Controls.Add(this.grpAdvancedOpt);
			this.Controls.Add(this.groupBoxMyK);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonApply);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmProjectOptions";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Project Options";
			this.Load += new EventHandler(this.frmProjectOptions_Load);
			this.groupBoxMyK.ResumeLayout(false);
			this.groupBoxMyK.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.grpAdvancedOpt.ResumeLayout(false);
			this.grpAdvancedOpt.PerformLayout();
			((ISupportInitialize)(this.txtMaxLabelLength)).EndInit();
			this.groupBoxCompile.ResumeLayout(false);
			this.groupBoxCompile.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
		
	}
}
