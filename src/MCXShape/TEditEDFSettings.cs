/*
 * Shows a dialog that edits the export settings held in the shared data reached through mcxs. On
 * Load it copies those settings into the controls. Ok writes them back and Cancel just closes.
 * SetMCXData must run before the form loads, because Load and every handler read through mcxs. The
 * category list is tied to the CATEGORY and SUBCATEGORY device tags, and the model box is tied to
 * the MODEL tag, which can also reset AppID. The menu buttons push the current menu choices into
 * the data before opening the menu editor. Some writes happen during Load itself, so they persist
 * even when the user cancels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace MCXShape {
	public class TEditEDFSettings : System.Windows.Forms.Form{
		/// <summary>
		/// Stays null until SetMCXData runs, and the mcxData property dereferences it with no
		/// check.
		/// </summary>
		ShapeInterface_v2 mcxs;
		private MCXShapeData mcxData {
			get { return mcxs.mcxData; }
		}
		private System.Windows.Forms.CheckBox chkStaticIO;
		private System.Windows.Forms.CheckBox chkEnableVIO;
		private System.Windows.Forms.CheckBox chkVirtualIO;
		private System.Windows.Forms.CheckBox chkAddLabel;
		private System.Windows.Forms.Button btnEditGroups;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtFamilyName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox txtCategory;
		private System.Windows.Forms.CheckBox chkEnableEDF;
		private System.Windows.Forms.Button btnEditEDFTags;
		private System.Windows.Forms.Button btnNormalizedDevice;
		private System.Windows.Forms.Button btnEditXMLTags;
		private System.Windows.Forms.Button btnEditED4Menu;
		private System.Windows.Forms.CheckBox chkUseDefaultXmlTagDescr;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox lstEDFMenu;
		private System.Windows.Forms.ComboBox lstEDF3Menu;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox lstEDF4Menu;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button btnEditED3Menu;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtModel;
		private System.Windows.Forms.TextBox txtAKA245;
		private System.Windows.Forms.Label lblAKA245;
		private System.Windows.Forms.Button btnEditAKA245;
		private System.Windows.Forms.ComboBox txtEDFLang;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox lstQSMenu;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox lstCDFMenu;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Each entry is a number, or "cat.sub", then a space and a label. GetAppCategoryIndex and
		/// SetAppCategory parse that leading number, so new entries must keep this shape. The
		/// leading spaces are only padding and are trimmed before parsing, e.g. " 1.1 Evap (multi)"
		/// gives category 1, subcategory 1.
		/// </summary>
		private static string[] Categories = new string[] {
			"    1 Evap (single)",
			" 1.1 Evap (multi)",
			"    2 Pack",
			"    4 Display",
			"    8 HVAC",
			"  16 Meter",
			"  32 Drive",
			"  34 Drive",
			"  64 Fan",
			"128 Light",
			"256 Leak Detector"
		};
		
		public TEditEDFSettings() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
 
		public void SetMCXData(ShapeInterface_v2 mcxs) {
			this.mcxs = mcxs;
			
		}
		
		private void TEditEDFSettings_Load(object sender, System.EventArgs e) {
			
			// If any of the four virtual base indexes is zero, virtual export is forced off in the
			// data right away, before Ok or Cancel.
			if (mcxData.BaseVirtualAIIndex==0 || mcxData.BaseVirtualDIIndex==0 || mcxData.BaseVirtualAOIndex==0 || mcxData.BaseVirtualDOIndex==0) {
				// virtual IO is not available. Disable function
				mcxData.GatewayData.EDFExportVirtualIO = false;
				chkVirtualIO.Enabled = false;
			}
			
			txtCategory.Items.AddRange(Categories);
			
			chkVirtualIO.Checked = mcxData.GatewayData.EDFExportVirtualIO;
			chkStaticIO.Checked = mcxData.GatewayData.EDFStaticIOConfig;
			chkEnableVIO.Checked = mcxData.GatewayData.EDFDynamicIOConfig;
			chkAddLabel.Checked = mcxData.GatewayData.EDFAddLabelToDescription;
			chkUseDefaultXmlTagDescr.Checked = mcxData.GatewayData.UseDefaultXMLTagDescr;
			
			btnNormalizedDevice.Visible = true;
			
			txtAKA245.Text = mcxData.GatewayData.AKA245VarList;
			if (!Dorrevia.IsDorreviaPC()) {
				txtAKA245.Visible = false;
				lblAKA245.Visible = false;
				btnEditAKA245.Visible = false;
			}
			
			// read EDF settings:
			txtFamilyName.Text = mcxData.AppFamilyName;
			txtCategory.SelectedIndex = GetAppCategoryIndex(mcxData);
			RefreshModel();
			chkEnableEDF.Checked = mcxData.GatewayData.EnableEdfFileSaving;
			
			// The chosen position in this combo is mapped back through mcxData.LanguageList in
			// btnOk, so both lists must be in the same order. If no code matches, nothing is
			// selected and Ok leaves the language unchanged.
			foreach (LanguageElement le in mcxs.LanguageList) {
				txtEDFLang.Items.Add(le.Code+" - " +le.Name);
				if (mcxs.mcxData.GatewayData.EDFLanguage==le.Code)
					txtEDFLang.SelectedIndex = txtEDFLang.Items.Count-1;
			}
			
			// Find all EDF Menu entries
			lstEDFMenu.Items.Clear();
			// The blank entry at index 0 means "no menu"; AssignEDFMenus treats index below 1 as
			// an empty name. The three fixed names come first, and later duplicates are skipped by
			// the Contains checks.
			lstEDFMenu.Items.Add("");
			lstEDFMenu.Items.Add("MNU_EDF");
			lstEDFMenu.Items.Add("MNU_ED3");
			lstEDFMenu.Items.Add("MNU_ED4");
			lstQSMenu.Items.Add("");
			lstCDFMenu.Items.Add("");
			// Only the direct children of the root menu's parent are offered. The QS and CDF
			// combos are preselected here when their stored name appears.
			foreach (TUIMenuItem item in mcxs.RootMenu.Parent.SubItems) {
				if (item.VariableName=="MNU_internal_Devices") continue; // skip this menu
				if (!lstEDFMenu.Items.Contains(item.VariableName)) lstEDFMenu.Items.Add(item.VariableName);
				if (!lstQSMenu.Items.Contains(item.VariableName)) lstQSMenu.Items.Add(item.VariableName);
				if (mcxData.GatewayData.QSMenu==item.VariableName) lstQSMenu.Text = item.VariableName;
				if (!lstCDFMenu.Items.Contains(item.VariableName)) lstCDFMenu.Items.Add(item.VariableName);
				if (mcxData.CDFMenuName==item.VariableName) lstCDFMenu.Text = item.VariableName;
			}
			
			// set EDF menu history
			lstEDF3Menu.Items.Clear();
			lstEDF4Menu.Items.Clear();
			// The EDF 3 and EDF 4 combos get the same entries as the EDF 1/2 combo, and each combo
			// preselects its stored name on an exact match.
			foreach (string txt in lstEDFMenu.Items) {
				lstEDF3Menu.Items.Add(txt);
				lstEDF4Menu.Items.Add(txt);
				if (mcxData.GatewayData.EDFMenuName==txt) lstEDFMenu.Text = txt;
				if (mcxData.GatewayData.ED3MenuName==txt) lstEDF3Menu.Text = txt;
				if (mcxData.GatewayData.ED4MenuName==txt) lstEDF4Menu.Text = txt;
			}
			// Writes the displayed text straight back, so a stored menu name that is no longer in
			// the list becomes "" even if the dialog is cancelled.
			mcxData.GatewayData.EDFMenuName = lstEDFMenu.Text;
			mcxData.GatewayData.ED3MenuName = lstEDF3Menu.Text;
			mcxData.GatewayData.ED4MenuName = lstEDF4Menu.Text;
		}
		
		/// <summary>
		/// Reads the MODEL tag into the box. For an 8-character "MC" model, it swaps in AppID
		/// padded to two digits, e.g. "MC051234" with AppID "7" shows "MC071234".
		/// </summary>
		private void RefreshModel() {
			string val = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "MODEL", "");
			txtModel.Text = val;
			if (val!=null && val.Length==8 && val.StartsWith("MC")) { // replace 2nd and 3rd letters with Appid
				txtModel.Text = val.Substring(0,2)+mcxData.AppID.PadLeft(2,'0')+val.Substring(4);
			}
		}
		
		#region General
		/// <summary>
		/// Copies every control back into the data, then closes.
		/// </summary>
		private void btnOk_Click(object sender, System.EventArgs e) {
			mcxData.GatewayData.EDFExportVirtualIO = chkVirtualIO.Checked;
			mcxData.GatewayData.EDFStaticIOConfig = chkStaticIO.Checked;
			mcxData.GatewayData.EDFDynamicIOConfig = chkEnableVIO.Checked;
			mcxData.GatewayData.EDFAddLabelToDescription = chkAddLabel.Checked;
			mcxData.GatewayData.UseDefaultXMLTagDescr = chkUseDefaultXmlTagDescr.Checked;
			mcxData.GatewayData.AKA245VarList=txtAKA245.Text;
			AssignEDFMenus();
			mcxData.AppFamilyName = txtFamilyName.Text;
			SetAppCategory(mcxData, txtCategory.Text);
			mcxData.GatewayData.EnableEdfFileSaving = chkEnableEDF.Checked;
			string val = txtModel.Text;
			// An empty model removes the MODEL tag instead of storing an empty value.
			if (string.IsNullOrEmpty(val)) // remove tag
				EDFUtils.SetEDFDeviceSpecificTag(mcxData, "MODEL", null);
			else
				EDFUtils.SetEDFDeviceSpecificTag(mcxData, "MODEL", val);
			// With no model, the app name is tried as the source of the id.
			if (string.IsNullOrEmpty(val)) {
				val = mcxData.AppName;
			}
			// Characters 2–3 become AppID when numeric, e.g. "MC071234" stores "7"; ToString drops
			// the zero and RefreshModel pads it back. A non-numeric pair leaves AppID unchanged.
			if (val!=null && val.Length>=8 && val.StartsWith("MC")) { // try to use id from model tag
				int ival = 99;
				if (int.TryParse(val.Substring(2, 2), out ival))
					mcxData.AppID = ival.ToString();
			}
			if (txtEDFLang.SelectedIndex>=0)
				mcxData.GatewayData.EDFLanguage = mcxData.LanguageList[txtEDFLang.SelectedIndex].Code;
			if (string.IsNullOrEmpty(lstQSMenu.Text)) mcxData.GatewayData.QSMenu = null;
			else mcxData.GatewayData.QSMenu = lstQSMenu.Text;
			
			if (string.IsNullOrEmpty(lstCDFMenu.Text)) mcxData.CDFMenuName = null;
			else mcxData.CDFMenuName = lstCDFMenu.Text;
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			Close();
		}
		
		/// <summary>
		/// Builds "cat " or "cat.sub " from the tags, with defaults 8 and 0 for missing or
		/// non-numeric values, and returns the first entry whose trimmed text starts with it. The
		/// trailing space stops "1 " from matching "1.1" or "128". With no match it returns 0, the
		/// first entry.
		/// </summary>
		private int GetAppCategoryIndex(MCXShapeData mcxData) {
			int cat; int subcat;
			// read settings from mcxgui
			string catstr = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "CATEGORY", "8");
			string subcatstr = EDFUtils.GetEDFDeviceSpecificTag(mcxData, "SUBCATEGORY", "0");
			if (!int.TryParse(catstr, out cat)) cat = 8;
			if (!int.TryParse(subcatstr, out subcat)) subcat = 0;

			string retString;
			if (subcat>0)
				retString = cat.ToString() +"." + subcat.ToString() + " ";
			else retString = cat.ToString() + " ";
			for (int n=0;n<txtCategory.Items.Count;n++) {
				string str = txtCategory.Items[n].ToString();
				if (str.TrimStart().StartsWith(retString))
					return n;
			}
			return 0;
		}

		/// <summary>
		/// Takes the text up to the first space after trimming and splits it at '.', e.g. " 64 Fan"
		/// gives 64/0 and " 1.1 Evap (multi)" gives 1/1. It requires a space after the number,
		/// which every Categories entry has.
		/// </summary>
		private void SetAppCategory(MCXShapeData mcxData, string cat_descr) {
			string str = cat_descr.TrimStart();
			str = str.Substring(0, str.IndexOf(' '));
			int cat, subcat;
			
			int n = str.IndexOf ('.');
			if (n > 0) subcat = int.Parse(str.Substring(n+1));
			else {n = str.Length; subcat = 0;}
			cat = int.Parse(str.Substring(0, n));
			
			// write cat back to mcxData:
			EDFUtils.SetEDFDeviceSpecificTag(mcxData, "CATEGORY", cat.ToString());
			EDFUtils.SetEDFDeviceSpecificTag(mcxData, "SUBCATEGORY", subcat.ToString());
		}
		
		/// <summary>
		/// Removes only the first define with the given name, and does nothing if none matches.
		/// </summary>
		private void RemoveDefine(MCXShapeData mcxdata, string cVariableName) {
			for (int n=0; n<mcxdata.DefineList.Count; n++) {
				if (mcxdata.DefineList[n].Name==cVariableName) {
					mcxdata.DefineList.RemoveAt(n);
					return;
				}
			}
		}
		
		#endregion
		
		#region EDF
		/// <summary>
		/// The model box is reloaded after the tag editor closes so it reflects the MODEL tag as it
		/// now stands.
		/// </summary>
		private void btnEditEDFTags_Click(object sender, System.EventArgs e) {
			frmEditList fne = new frmEditList();
			fne.Icon = Icon;
			fne.EditEDFTag(mcxData);
			RefreshModel();
		}
		
		private void btnNormalizedDevice_Click(object sender, System.EventArgs e) {
			NormalizedDeviceConfiguration fne = new NormalizedDeviceConfiguration();
			fne.Icon = Icon;
			fne.EditDeviceConfiguration(mcxData);
		}

		private void btnEditXMLTags_Click(object sender, System.EventArgs e) {
			frmEditList fne = new frmEditList();
			fne.Icon = Icon;
			fne.EditEDFXMLTags(mcxData);
		}
		#endregion
		#region Menu settings
		/// <summary>
		/// Storing the menu choices first lets the editor see the current selection in the data and
		/// not the values loaded earlier.
		/// </summary>
		private void btnEditGroups_Click(object sender, System.EventArgs e) {
			AssignEDFMenus();
			TEDFMenuEditForm fne = new TEDFMenuEditForm();
			fne.ShowMenuEditor(mcxData, 2, lstEDFMenu.Text);
		}

		private void btnEditED4Menu_Click(object sender, System.EventArgs e) {
			AssignEDFMenus();
			TEDFMenuEditForm fne = new TEDFMenuEditForm();
			fne.ShowMenuEditor(mcxData, 4, lstEDF4Menu.Text);
		}

		private void btnEditED3Menu_Click(object sender, System.EventArgs e) {
			AssignEDFMenus();
			TEDFMenuEditForm fne = new TEDFMenuEditForm();
			// When the EDF 3 menu is the same as the EDF 1/2 menu, it is opened with 2 as the EDF
			// 1/2 button does; otherwise with 3.
			if (lstEDF3Menu.Text==lstEDFMenu.Text) fne.ShowMenuEditor(mcxData, 2, lstEDF3Menu.Text);
			else fne.ShowMenuEditor(mcxData, 3, lstEDF3Menu.Text);
		}
		
		/// <summary>
		/// SelectedIndex 0, the blank entry, and -1, no selection, both store an empty name.
		/// </summary>
		private void AssignEDFMenus() {
			if (lstEDFMenu.SelectedIndex<1) mcxData.GatewayData.EDFMenuName = ""; else mcxData.GatewayData.EDFMenuName = lstEDFMenu.Text;
			if (lstEDF3Menu.SelectedIndex<1) mcxData.GatewayData.ED3MenuName = ""; else mcxData.GatewayData.ED3MenuName = lstEDF3Menu.Text;
			if (lstEDF4Menu.SelectedIndex<1) mcxData.GatewayData.ED4MenuName = ""; else mcxData.GatewayData.ED4MenuName = lstEDF4Menu.Text;
		}
		#endregion
		
		/// <summary>
		/// Disposes the designer components container, then the form.
		/// </summary>
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.chkStaticIO = new System.Windows.Forms.CheckBox();
			this.chkEnableVIO = new System.Windows.Forms.CheckBox();
			this.chkVirtualIO = new System.Windows.Forms.CheckBox();
			this.chkAddLabel = new System.Windows.Forms.CheckBox();
			this.btnEditGroups = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtFamilyName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtCategory = new System.Windows.Forms.ComboBox();
			this.chkEnableEDF = new System.Windows.Forms.CheckBox();
			this.btnEditEDFTags = new System.Windows.Forms.Button();
			this.btnNormalizedDevice = new System.Windows.Forms.Button();
			this.btnEditXMLTags = new System.Windows.Forms.Button();
			this.btnEditED4Menu = new System.Windows.Forms.Button();
			this.chkUseDefaultXmlTagDescr = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.lstEDFMenu = new System.Windows.Forms.ComboBox();
			this.lstEDF3Menu = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.lstEDF4Menu = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.btnEditED3Menu = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.txtModel = new System.Windows.Forms.TextBox();
			this.txtAKA245 = new System.Windows.Forms.TextBox();
			this.lblAKA245 = new System.Windows.Forms.Label();
			this.btnEditAKA245 = new System.Windows.Forms.Button();
			this.txtEDFLang = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.lstQSMenu = new System.Windows.Forms.ComboBox();
			this.label9 = new System.Windows.Forms.Label();
			this.lstCDFMenu = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// chkStaticIO
			// 
			this.chkStaticIO.AutoSize = true;
			this.chkStaticIO.Location = new System.Drawing.Point(12, 39);
			this.chkStaticIO.Name = "chkStaticIO";
			this.chkStaticIO.Size = new System.Drawing.Size(103, 17);
			this.chkStaticIO.TabIndex = 1;
			this.chkStaticIO.Text = "Export static I/O";
			this.chkStaticIO.UseVisualStyleBackColor = true;
			// 
			// chkEnableVIO
			// 
			this.chkEnableVIO.AutoSize = true;
			this.chkEnableVIO.Location = new System.Drawing.Point(12, 109);
			this.chkEnableVIO.Name = "chkEnableVIO";
			this.chkEnableVIO.Size = new System.Drawing.Size(184, 17);
			this.chkEnableVIO.TabIndex = 4;
			this.chkEnableVIO.Text = "Enable dynamic I/O configuration";
			this.chkEnableVIO.UseVisualStyleBackColor = true;
			// 
			// chkVirtualIO
			// 
			this.chkVirtualIO.AutoSize = true;
			this.chkVirtualIO.Location = new System.Drawing.Point(12, 63);
			this.chkVirtualIO.Name = "chkVirtualIO";
			this.chkVirtualIO.Size = new System.Drawing.Size(106, 17);
			this.chkVirtualIO.TabIndex = 2;
			this.chkVirtualIO.Text = "Export virtual I/O";
			this.chkVirtualIO.UseVisualStyleBackColor = true;
			// 
			// chkAddLabel
			// 
			this.chkAddLabel.AutoSize = true;
			this.chkAddLabel.Location = new System.Drawing.Point(12, 86);
			this.chkAddLabel.Name = "chkAddLabel";
			this.chkAddLabel.Size = new System.Drawing.Size(136, 17);
			this.chkAddLabel.TabIndex = 3;
			this.chkAddLabel.Text = "Add label to description";
			this.chkAddLabel.UseVisualStyleBackColor = true;
			// 
			// btnEditGroups
			// 
			this.btnEditGroups.Location = new System.Drawing.Point(249, 177);
			this.btnEditGroups.Name = "btnEditGroups";
			this.btnEditGroups.Size = new System.Drawing.Size(27, 24);
			this.btnEditGroups.TabIndex = 6;
			this.btnEditGroups.Text = "...";
			this.btnEditGroups.UseVisualStyleBackColor = true;
			this.btnEditGroups.Click += new System.EventHandler(this.btnEditGroups_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(447, 350);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(99, 29);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.Location = new System.Drawing.Point(18, 350);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(99, 29);
			this.btnOk.TabIndex = 12;
			this.btnOk.Text = "Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(336, 68);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(68, 13);
			this.label2.TabIndex = 7;
			this.label2.Text = "Family name:";
			// 
			// txtFamilyName
			// 
			this.txtFamilyName.Location = new System.Drawing.Point(410, 65);
			this.txtFamilyName.MaxLength = 100;
			this.txtFamilyName.Name = "txtFamilyName";
			this.txtFamilyName.Size = new System.Drawing.Size(136, 20);
			this.txtFamilyName.TabIndex = 11;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(336, 41);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(52, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "Category:";
			// 
			// txtCategory
			// 
			this.txtCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.txtCategory.FormattingEnabled = true;
			this.txtCategory.Location = new System.Drawing.Point(410, 38);
			this.txtCategory.Name = "txtCategory";
			this.txtCategory.Size = new System.Drawing.Size(136, 21);
			this.txtCategory.TabIndex = 9;
			// 
			// chkEnableEDF
			// 
			this.chkEnableEDF.AutoSize = true;
			this.chkEnableEDF.Location = new System.Drawing.Point(12, 12);
			this.chkEnableEDF.Name = "chkEnableEDF";
			this.chkEnableEDF.Size = new System.Drawing.Size(83, 17);
			this.chkEnableEDF.TabIndex = 0;
			this.chkEnableEDF.Text = "Enable EDF";
			this.chkEnableEDF.UseVisualStyleBackColor = true;
			// 
			// btnEditEDFTags
			// 
			this.btnEditEDFTags.Location = new System.Drawing.Point(307, 177);
			this.btnEditEDFTags.Name = "btnEditEDFTags";
			this.btnEditEDFTags.Size = new System.Drawing.Size(117, 24);
			this.btnEditEDFTags.TabIndex = 10;
			this.btnEditEDFTags.Text = "Device specific...";
			this.btnEditEDFTags.UseVisualStyleBackColor = true;
			this.btnEditEDFTags.Click += new System.EventHandler(this.btnEditEDFTags_Click);
			// 
			// btnNormalizedDevice
			// 
			this.btnNormalizedDevice.Location = new System.Drawing.Point(307, 240);
			this.btnNormalizedDevice.Name = "btnNormalizedDevice";
			this.btnNormalizedDevice.Size = new System.Drawing.Size(117, 24);
			this.btnNormalizedDevice.TabIndex = 14;
			this.btnNormalizedDevice.Text = "Normalized device...";
			this.btnNormalizedDevice.UseVisualStyleBackColor = true;
			this.btnNormalizedDevice.Click += new System.EventHandler(this.btnNormalizedDevice_Click);
			// 
			// btnEditXMLTags
			// 
			this.btnEditXMLTags.Location = new System.Drawing.Point(307, 208);
			this.btnEditXMLTags.Name = "btnEditXMLTags";
			this.btnEditXMLTags.Size = new System.Drawing.Size(84, 24);
			this.btnEditXMLTags.TabIndex = 10;
			this.btnEditXMLTags.Text = "XML tags...";
			this.btnEditXMLTags.UseVisualStyleBackColor = true;
			this.btnEditXMLTags.Click += new System.EventHandler(this.btnEditXMLTags_Click);
			// 
			// btnEditED4Menu
			// 
			this.btnEditED4Menu.Location = new System.Drawing.Point(249, 240);
			this.btnEditED4Menu.Name = "btnEditED4Menu";
			this.btnEditED4Menu.Size = new System.Drawing.Size(27, 24);
			this.btnEditED4Menu.TabIndex = 15;
			this.btnEditED4Menu.Text = "...";
			this.btnEditED4Menu.UseVisualStyleBackColor = true;
			this.btnEditED4Menu.Click += new System.EventHandler(this.btnEditED4Menu_Click);
			// 
			// chkUseDefaultXmlTagDescr
			// 
			this.chkUseDefaultXmlTagDescr.AutoSize = true;
			this.chkUseDefaultXmlTagDescr.Location = new System.Drawing.Point(397, 213);
			this.chkUseDefaultXmlTagDescr.Name = "chkUseDefaultXmlTagDescr";
			this.chkUseDefaultXmlTagDescr.Size = new System.Drawing.Size(130, 17);
			this.chkUseDefaultXmlTagDescr.TabIndex = 17;
			this.chkUseDefaultXmlTagDescr.Text = "Use default tag descr.";
			this.chkUseDefaultXmlTagDescr.UseVisualStyleBackColor = true;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(21, 182);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 13);
			this.label5.TabIndex = 18;
			this.label5.Text = "EDF 1/2 menu:";
			// 
			// lstEDFMenu
			// 
			this.lstEDFMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstEDFMenu.FormattingEnabled = true;
			this.lstEDFMenu.Location = new System.Drawing.Point(107, 179);
			this.lstEDFMenu.Name = "lstEDFMenu";
			this.lstEDFMenu.Size = new System.Drawing.Size(136, 21);
			this.lstEDFMenu.TabIndex = 19;
			// 
			// lstEDF3Menu
			// 
			this.lstEDF3Menu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstEDF3Menu.FormattingEnabled = true;
			this.lstEDF3Menu.Location = new System.Drawing.Point(107, 210);
			this.lstEDF3Menu.Name = "lstEDF3Menu";
			this.lstEDF3Menu.Size = new System.Drawing.Size(136, 21);
			this.lstEDF3Menu.TabIndex = 21;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(21, 213);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(69, 13);
			this.label6.TabIndex = 20;
			this.label6.Text = "EDF 3 menu:";
			// 
			// lstEDF4Menu
			// 
			this.lstEDF4Menu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstEDF4Menu.FormattingEnabled = true;
			this.lstEDF4Menu.Location = new System.Drawing.Point(107, 242);
			this.lstEDF4Menu.Name = "lstEDF4Menu";
			this.lstEDF4Menu.Size = new System.Drawing.Size(136, 21);
			this.lstEDF4Menu.TabIndex = 23;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(21, 245);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(69, 13);
			this.label7.TabIndex = 22;
			this.label7.Text = "EDF 4 menu:";
			// 
			// btnEditED3Menu
			// 
			this.btnEditED3Menu.Location = new System.Drawing.Point(249, 208);
			this.btnEditED3Menu.Name = "btnEditED3Menu";
			this.btnEditED3Menu.Size = new System.Drawing.Size(27, 24);
			this.btnEditED3Menu.TabIndex = 24;
			this.btnEditED3Menu.Text = "...";
			this.btnEditED3Menu.UseVisualStyleBackColor = true;
			this.btnEditED3Menu.Click += new System.EventHandler(this.btnEditED3Menu_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(336, 18);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(39, 13);
			this.label8.TabIndex = 25;
			this.label8.Text = "Model:";
			// 
			// txtModel
			// 
			this.txtModel.Location = new System.Drawing.Point(410, 15);
			this.txtModel.MaxLength = 20;
			this.txtModel.Name = "txtModel";
			this.txtModel.Size = new System.Drawing.Size(136, 20);
			this.txtModel.TabIndex = 26;
			// 
			// txtAKA245
			// 
			this.txtAKA245.Location = new System.Drawing.Point(356, 274);
			this.txtAKA245.Name = "txtAKA245";
			this.txtAKA245.Size = new System.Drawing.Size(136, 20);
			this.txtAKA245.TabIndex = 27;
			// 
			// lblAKA245
			// 
			this.lblAKA245.AutoSize = true;
			this.lblAKA245.Location = new System.Drawing.Point(304, 277);
			this.lblAKA245.Name = "lblAKA245";
			this.lblAKA245.Size = new System.Drawing.Size(46, 13);
			this.lblAKA245.TabIndex = 28;
			this.lblAKA245.Text = "AKA245";
			// 
			// btnEditAKA245
			// 
			this.btnEditAKA245.Location = new System.Drawing.Point(500, 271);
			this.btnEditAKA245.Name = "btnEditAKA245";
			this.btnEditAKA245.Size = new System.Drawing.Size(27, 24);
			this.btnEditAKA245.TabIndex = 29;
			this.btnEditAKA245.Text = "...";
			this.btnEditAKA245.UseVisualStyleBackColor = true;
			this.btnEditAKA245.Click += new System.EventHandler(this.btnEditAKA245_Click);
			// 
			// txtEDFLang
			// 
			this.txtEDFLang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.txtEDFLang.FormattingEnabled = true;
			this.txtEDFLang.Location = new System.Drawing.Point(410, 107);
			this.txtEDFLang.Name = "txtEDFLang";
			this.txtEDFLang.Size = new System.Drawing.Size(136, 21);
			this.txtEDFLang.TabIndex = 31;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(336, 110);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 13);
			this.label4.TabIndex = 30;
			this.label4.Text = "EDF Lang.:";
			// 
			// lstQSMenu
			// 
			this.lstQSMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstQSMenu.FormattingEnabled = true;
			this.lstQSMenu.Location = new System.Drawing.Point(107, 274);
			this.lstQSMenu.Name = "lstQSMenu";
			this.lstQSMenu.Size = new System.Drawing.Size(136, 21);
			this.lstQSMenu.TabIndex = 33;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(5, 277);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(96, 13);
			this.label9.TabIndex = 32;
			this.label9.Text = "Quick setup menu:";
			// 
			// lstCDFMenu
			// 
			this.lstCDFMenu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.lstCDFMenu.FormattingEnabled = true;
			this.lstCDFMenu.Location = new System.Drawing.Point(107, 304);
			this.lstCDFMenu.Name = "lstCDFMenu";
			this.lstCDFMenu.Size = new System.Drawing.Size(136, 21);
			this.lstCDFMenu.TabIndex = 35;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(21, 307);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(61, 13);
			this.label1.TabIndex = 34;
			this.label1.Text = "CDF Menu:";
			// 
			// TEditEDFSettings
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(558, 391);
			this.Controls.Add(this.lstCDFMenu);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.lstQSMenu);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.txtEDFLang);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.btnEditAKA245);
			this.Controls.Add(this.lblAKA245);
			this.Controls.Add(this.txtAKA245);
			this.Controls.Add(this.txtModel);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.btnEditED3Menu);
			this.Controls.Add(this.lstEDF4Menu);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.lstEDF3Menu);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.lstEDFMenu);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.chkUseDefaultXmlTagDescr);
			this.Controls.Add(this.btnEditED4Menu);
			this.Controls.Add(this.btnNormalizedDevice);
			this.Controls.Add(this.btnEditXMLTags);
			this.Controls.Add(this.btnEditEDFTags);
			this.Controls.Add(this.chkEnableEDF);
			this.Controls.Add(this.txtCategory);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtFamilyName);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnEditGroups);
			this.Controls.Add(this.chkAddLabel);
			this.Controls.Add(this.chkVirtualIO);
			this.Controls.Add(this.chkEnableVIO);
			this.Controls.Add(this.chkStaticIO);
			this.Name = "TEditEDFSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "EDF Settings";
			this.Load += new System.EventHandler(this.TEditEDFSettings_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region htm export settings
		/// <summary>
		/// The box text is passed by ref to the selection dialog and the result is put back in the
		/// box. It reaches the data only when Ok is pressed.
		/// </summary>
		private void btnEditAKA245_Click(object sender, System.EventArgs e) {
			TSelectVariableForm f = new TSelectVariableForm();
			string varlist = txtAKA245.Text;
			f.ShowVarListMultipleSelection(mcxs, ref varlist);
			txtAKA245.Text = varlist;
		}
		#endregion
	}
}
