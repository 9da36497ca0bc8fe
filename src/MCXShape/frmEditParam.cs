/*
 * Runs a modal dialog that edits one parameter item. EditSingleParam fills the controls from the
 * item and from suggestion lists gathered across the shape data, then shows the dialog in a loop.
 * On Save it writes descriptions, enum texts and most fields back, then validates ranges, the
 * variable name and the default. It highlights bad fields and reopens the dialog until the input
 * passes or the user cancels. RefreshEnableDisable keeps the enum, min, max, decimals and default
 * controls in line with the chosen type and enumeration. The event handlers keep per-language enum
 * and help texts in ML_EnumText and ML_HelpText, which are indexed like mcxs.LanguageList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using static MCXShape.TColorTheme;


namespace MCXShape
{
    /// <summary>
    /// The fields below are set by EditSingleParam before the dialog is shown, and the event
    /// handlers read them while it is open.
    /// </summary>
    public class frmEditParam : Form
    {

        /// <summary>
        /// Shape interface passed to EditSingleParam; it supplies the language list, the lookups by
        /// name and the setters used on save.
        /// </summary>
        ShapeInterface_v2 mcxs;
        /// <summary>
        /// Set from the Param argument of EditSingleParam; every value loaded into or saved from
        /// the form goes through it.
        /// </summary>
        TUIMenuItem p;
        /// <summary>
        /// Language code edited besides EN, such as EDF; it picks the second description row and
        /// the enum slot that txtEnum shows.
        /// </summary>
        string EditLang;
        /// <summary>
        /// Position of EditLang in mcxs.LanguageList, or -1 when the code is absent; handlers check
        /// for -1 before indexing ML_EnumText with it.
        /// </summary>
        int LangIndex;
        /// <summary>
        /// Reset at the start of each Save pass; set by ValidateNum and by each failed check, and
        /// it decides whether the loop ends.
        /// </summary>
        bool InputError;
        /// <summary>
        /// One entry per language in LanguageList order, null meaning no text; entry 0 is the base
        /// text handed to the enum editor.
        /// </summary>
        List<string> ML_EnumText;
        /// <summary>
        /// Help text per language in LanguageList order, which is also the order of the txtLanguage
        /// items, so that combo's SelectedIndex indexes it directly.
        /// </summary>
        List<string> ML_HelpText;

        #region Costructors

        /// <summary>
        /// Builds the controls only; nothing is bound to a parameter until EditSingleParam runs.
        /// </summary>
        public frmEditParam()
        {
            InitializeComponent();
        }//frmEditParam

        #endregion

        #region Public methods
        /// <summary>
        /// Shows the dialog to edit a single parameter until the input is valid or the user cancels
        /// </summary>
        /// <returns>true if the parameter was saved</returns>
        public bool EditSingleParam(ShapeInterface_v2 mcxs, TUIMenuItem Param, string cEditLang = "EN")
        {
            this.mcxs = mcxs;
            this.p = Param;
            EditLang = cEditLang;

            // Below RX2 the last write-level entry, "4 (R/O)", is removed, leaving levels 0 to 3.
            if (this.mcxs.ApplicationType < TApplicationType.RX2)
            {
                //remove the last item
                cboAccLevelW.Items.RemoveAt(cboAccLevelW.Items.Count - 1);
            }

            // FindIndex returns -1 when EditLang is not in the language list.
            LangIndex = this.mcxs.LanguageList.FindIndex(x => x.Code == EditLang);

            // Each suggestion combo starts with an empty entry so the user can clear the field by
            // picking it.
            List<string> VisibilityRules = this.mcxs.CollectAllVisibilityRules();
            txtVisibility.Items.Clear();
            txtVisibility.Items.Add("");
            foreach (string s in VisibilityRules) txtVisibility.Items.Add(s);

            List<string> AllUnits = CollectAllUnits(this.mcxs.mcxData);
            txtUnit.Items.Clear();
            txtUnit.Items.Add("");
            foreach (string s in AllUnits) txtUnit.Items.Add(s);

            List<string> AllFunctionalities = CollectAllFunctionalities(this.mcxs.mcxData);
            txtFunctionality.Items.Clear();
            txtFunctionality.Items.Add("");
            foreach (string s in AllFunctionalities) txtFunctionality.Items.Add(s);

            List<string> AllEnums;
            // Below RX2 the suggestions are full "value=text;..." list strings; from RX2 they are
            // variable names of named enum items, so txtEnum holds a name rather than a list.
            if (this.mcxs.ApplicationType < TApplicationType.RX2)
            {
                AllEnums = CollectAllEnums(this.mcxs.mcxData,EditLang);
            }
            else
            {
                AllEnums = new List<string>();
                List<TUIMenuItemEnum> AllItems = this.mcxs.GetAllNamedEnums();
                foreach (TUIMenuItemEnum enm in AllItems) AllEnums.Add(enm.VariableName);
            }

            txtEnum.Items.Clear();
            txtEnum.Items.Add("");
            foreach (string s in AllEnums) txtEnum.Items.Add(s);

            cboVarType.Items.AddRange(TypeEnum.GetSupportedTypes());

            lblLang.Text = "(" + EditLang + ")";
            // An EDF description is capped at the template limit, and any other at 200 characters.
            if (EditLang == "EDF") txtDescription.MaxLength = EDFTemplate.MaxDescriptionLength; else txtDescription.MaxLength = 200;
            txtDescrEN.MaxLength = 200;
            // One null slot per language, then filled by position from the parameter's language
            // texts, so LanguageTextValueList must not be longer than LanguageList.
            ML_EnumText = new List<string>();
            foreach (LanguageElement x in this.mcxs.LanguageList) ML_EnumText.Add(null);
            if (p.Param.LanguageTextValueList != null)
            {
                for (int i = 0; i < p.Param.LanguageTextValueList.Count; i++) ML_EnumText[i] = p.Param.LanguageTextValueList[i].Description;
            }

            cboVarType.Text = p.VarType;
            cboVarType.Enabled = this.mcxs.ApplicationType >= TApplicationType.RX3;
            // The handler is attached after Text is set, so this first assignment does not trigger
            // RefreshEnableDisable.
            cboVarType.SelectedIndexChanged += new EventHandler(cboVarType_SelectedIndexChanged);
            // Kept so that Cancel can restore the type, because every Save pass writes p.VarType.
            string OrigVarType = p.VarType;
            txtLabel.Text = p.Label;
            txtDescrEN.Text = this.mcxs.GetDescr(p, "EN", true);
            txtDescription.Text = this.mcxs.GetDescr(p, EditLang, true);
            // Trims a stored translation longer than the limit set above; for example, 250
            // characters become 200 when the language is not EDF.
            if (txtDescription.Text.Length > txtDescription.MaxLength) txtDescription.Text = txtDescription.Text.Substring(0, txtDescription.MaxLength);
            // For STR, Max is the maximum string length and the default is the text in DefaultStr;
            // txtMin is left empty and RefreshEnableDisable disables it.
            if (p.VarType == "STR")
            {
                txtMax.Text = p.Max.ToString();
                txtDefault.Text = p.DefaultStr;
            }
            else
            {
                // The "F" format uses p.Decimals digits and the current culture; for example,
                // Decimals 2 and Max 100 show "100.00".
                txtMin.Text = p.Min.ToString("F" + p.Decimals.ToString());
                txtMax.Text = p.Max.ToString("F" + p.Decimals.ToString());
                txtDefault.Text = p.Default.ToString("F" + p.Decimals.ToString());
                if (p.HasEnum)
                {
                    // Below RX2 the box shows the list text. From RX2 the code tries, in order,
                    // the item named by TextValues, the item named by NormalizedDataType, then an
                    // enum matched by its items, and falls back to the list text.
                    if (this.mcxs.ApplicationType < TApplicationType.RX2) txtEnum.Text = this.mcxs.GetEnumDescr(p, EditLang, true); else
                    {
                        TUIMenuItem a = null;
                        a = this.mcxs.GetItemByName(p.Param.TextValues);
                        if (a == null) a = this.mcxs.GetItemByName(p.NormalizedDataType);
                        if (a == null || !(a is TUIMenuItemEnum)) a = this.mcxs.GetEnumByItems(p.GetEnumAsSingleString(), null);
                        if (a == null) txtEnum.Text = this.mcxs.GetEnumDescr(p, EditLang, true);
                        else txtEnum.Text = a.VariableName;
                    }
                }
                else txtEnum.Text = "";
            }

            cboDecimals.Items.Clear();
            cboDecimals.Items.Add("0");
            cboDecimals.Items.Add("1");
            cboDecimals.Items.Add("2");
            // The designer's four entries are replaced. "3" is offered only when the data enables
            // it or from RX3; otherwise a stored 3 is lowered to 2 so SelectedIndex stays in
            // range. This write to p happens before the dialog opens, so it remains after Cancel.
            if (this.mcxs.mcxData.Enable3DecimalsForParameter || this.mcxs.ApplicationType >= TApplicationType.RX3)
                cboDecimals.Items.Add("3");
            else if (p.Decimals >= 3) p.Decimals = 2;
            // The item index equals the digit count because the entries run "0", "1", "2", "3" in
            // order.
            cboDecimals.SelectedIndex = p.Decimals;

            // From RX2 read and write levels are separate. Below RX2 the read combo is hidden and
            // cboAccR_W takes its place, and the write combo is relabelled and reused for
            // Param.Level.
            if (this.mcxs.ApplicationType >= TApplicationType.RX2)
            {
                cboAccLevelR.SelectedIndex = p.AccLevelR;
                cboAccLevelW.SelectedIndex = p.AccLevelW;
            }
            else
            {
                label7.Text = "R/W Mode";
                cboAccLevelR.Visible = false;
                cboAccR_W.SelectedIndex = (int)p.Param.RW;
                cboAccR_W.Visible = true;
                label15.Text = "Level";
                cboAccLevelW.SelectedIndex = (int)p.Param.Level;
            }

            txtVisibility.Text = p.VisibilityRule;
            txtUnit.Text = p.EngUnit;
            txtVariableName.Text = p.VariableName;
            txtFunctionality.Text = p.Param.Dependence;

            // The checkbox shows the inverse of WritebleInOn and is inverted back on save.
            chkConfigLock.Checked = !p.Param.WritebleInOn;
            chkEDFReadOnly.Checked = p.Param.EDFForceRO;

            // A CopyType outside 0 to 2 selects the first entry, so the index stays within the
            // three items.
            if ((int)p.CopyType < 0 || (int)p.CopyType > 2) cboCopyType.SelectedIndex = 0;
            else cboCopyType.SelectedIndex = (int)p.CopyType;

            // The value is offset by one: AutoHistoryMode -1 selects index 0 ("Disabled"), 0
            // selects 1 and 1 selects 2. The save path subtracts the one again.
            cboHistory.SelectedIndex = p.Param.AutoHistoryMode + 1;
            chkParamEnabled.Checked = p.Param.Enabled;

            // When editing EN, txtDescrEN already holds the text, so the second description row is
            // hidden.
            if (EditLang == "EN")
            {
                txtDescription.Visible = false;
                labelDescEDF.Visible = false;
                lblLang.Visible = false;
            }

            ML_HelpText = new List<string>();
            txtLanguage.Items.Clear();
            foreach(LanguageElement l in this.mcxs.LanguageList)
            {
                txtLanguage.Items.Add(l.Name);
                ML_HelpText.Add(this.mcxs.GetHelpDescr(p,l.Code,false));
            }
            // Moving from -1 to 0 raises txtLanguage_SelectedIndexChanged, which shows the first
            // language's help text.
            if (txtLanguage.Items.Count > 0) txtLanguage.SelectedIndex = 0;

            RefreshEnableDisable();


            // Only Save with no input error, or Cancel, leaves the loop. After a failed check the
            // dialog is shown again with the bad fields still highlighted.
            for(; ; )
            {
                DialogResult dr = ShowDialog();
                if (dr == DialogResult.OK)
                {
                    InputError = false;

                    // An empty type selection keeps the current type.
                    if (!string.IsNullOrEmpty(cboVarType.Text)) p.VarType = cboVarType.Text;

                    double MinX = 0, MaxX = 0, DefaultX = 0;

                    // Descriptions, enum texts, levels, flags and the label are written to p
                    // before validation, so they stay on p even when the dialog reopens. Only Min,
                    // Max, the numeric default and the variable name wait for a clean pass.
                    this.mcxs.SetDescr(p, "EN", txtDescrEN.Text);
                    if (EditLang != "EN")
                    {
                        // The translation is cleared to null when it is empty, equals EN, or
                        // equals EN cut to the translation limit. For example, with a limit of
                        // 200, an untouched 200-character prefix of a 210-character EN text counts
                        // as a copy.
                        if (string.IsNullOrEmpty(txtDescription.Text)
                            || (txtDescription.Text == txtDescrEN.Text)
                            || txtDescrEN.Text.Substring(0, Math.Min(txtDescrEN.Text.Length, txtDescription.MaxLength)) == txtDescription.Text)
                        {
                            this.mcxs.SetDescr(p, EditLang, null);
                        }
                        else
                        {
                            this.mcxs.SetDescr(p, EditLang, txtDescription.Text);
                        }
                    }

                    // Enum texts are written for every language, null slots included.
                    for (int i = 0; i < this.mcxs.LanguageList.Count; i++)
                    {
                        this.mcxs.SetEnumDescr(p, this.mcxs.LanguageList[i].Code, ML_EnumText[i]);
                    }

                    // For STR only the length limit is parsed. With an enum, the stored Min and
                    // Max are kept and only the default is parsed. Otherwise all three are parsed.
                    // ValidateNum yields 0 for bad text, so the range checks below can also fire
                    // on that 0.
                    if (p.VarType == "STR")
                    {
                        MinX = 0;
                        MaxX = ValidateNum(txtMax);
                        p.DefaultStr = txtDefault.Text;
                    }
                    else if (p.HasEnum)
                    {
                        MinX = p.Min;
                        MaxX = p.Max;
                        DefaultX = ValidateNum(txtDefault);
                    }
                    else
                    {
                        MinX = ValidateNum(txtMin);
                        MaxX = ValidateNum(txtMax);
                        DefaultX = ValidateNum(txtDefault);
                    }

                    double Min, Max;
                    Min = double.NaN;
                    Max = double.NaN;
                    // If a side comes back still NaN, that side is not checked against the data
                    // type.
                    ConversionBasic.GetMinMaxForDataType(p.Param, ref Min, ref Max);
                    if (!double.IsNaN(Min) && MinX < Min)
                    {
                        InputError = true;
                        txtMin.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }
                    if (!double.IsNaN(Max) && MaxX > Max)
                    {
                        InputError = true;
                        txtMax.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }

                    // The index equals the digit count, as when loading.
                    p.Decimals = (byte)cboDecimals.SelectedIndex;
                    if (this.mcxs.ApplicationType >= TApplicationType.RX2)
                    {
                        p.AccLevelR = cboAccLevelR.SelectedIndex;
                        p.AccLevelW = cboAccLevelW.SelectedIndex;
                    }
                    else
                    {
                        p.Param.Level = (byte)cboAccLevelW.SelectedIndex;
                        p.Param.RW = (byte)cboAccR_W.SelectedIndex;
                    }

                    p.VisibilityRule = txtVisibility.Text;
                    p.EngUnit = txtUnit.Text;
                    p.Param.Dependence = txtFunctionality.Text;

                    p.Param.WritebleInOn = !chkConfigLock.Checked;
                    p.Param.EDFForceRO = chkEDFReadOnly.Checked;
                    p.CopyType = (TCopyType)cboCopyType.SelectedIndex;
                    // Removes the one-step offset added when loading, so index 0 gives -1.
                    p.Param.AutoHistoryMode = cboHistory.SelectedIndex - 1;

                    p.Param.Enabled = chkParamEnabled.Checked;
                    p.Label = txtLabel.Text;
                    // A label that is too long only triggers a warning and does not set
                    // InputError, so it is still saved.
                    if (!string.IsNullOrEmpty(p.Label) && p.Label.Length > this.mcxs.mcxData.MaxLabelLength)
                    {
                        MessageBox.Show("Label is too long (max length: " + this.mcxs.mcxData.MaxLabelLength.ToString() + ")",
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    if (MinX > MaxX)
                    {
                        InputError = true;
                        txtMin.BackColor = TColorTheme.ColorTheme.InvalidValue;
                        txtMax.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }

                    // The name must be non-empty and unchanged by GetValidVariableName. A changed
                    // name must also not be used by another item; keeping the current name skips
                    // that lookup, so the item cannot clash with itself.
                    if (string.IsNullOrEmpty(txtVariableName.Text) || txtVariableName.Text != ShapeInterface_v2.GetValidVariableName(txtVariableName.Text))
                    {
                        InputError = true;
                        txtVariableName.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }
                    else if (p.VariableName != txtVariableName.Text && this.mcxs.GetItemByName(txtVariableName.Text) != null)
                    {
                        InputError = true;
                        txtVariableName.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }

                    // The numeric default must lie within MinX and MaxX; for example, Min 0, Max
                    // 10 and Default 12 marks txtDefault.
                    if (p.VarType != "STR" && (DefaultX < MinX || DefaultX > MaxX))
                    {
                        InputError = true;
                        txtDefault.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }
                    // For STR, MaxX is the length limit; for example, "abcdef" with a max of 5
                    // fails.
                    if(p.VarType== "STR" && txtDefault.Text.Length > MaxX)
                    {
                        InputError = true;
                        txtDefault.BackColor = TColorTheme.ColorTheme.InvalidValue;
                    }

                    // Range, default and variable name are written only when every check passed.
                    if (!InputError)
                    {
                        p.Min = MinX;
                        p.Max = MaxX;
                        if (p.VarType != "STR") p.Default = DefaultX;
                        this.mcxs.UpdateVariableName(p, txtVariableName.Text, false);
                    }

                    //save text for help
                    for(int i=0; i< this.mcxs.LanguageList.Count;i++)
                    {
                        // Help texts are saved on every Save pass, valid or not, from ML_HelpText
                        // as updated by txtHelpText_Leave.
                        this.mcxs.SetHelpDescr(p,this.mcxs.LanguageList[i].Code,ML_HelpText[i]);
                    }

                    if (!InputError) return true;
                }
                else
                {
                    // Only the type is restored; other fields written during earlier failed passes
                    // stay on p.
                    p.VarType = OrigVarType;
                    return false;
                }
            }//for(;;)       
        }//EditSingleParam
        #endregion

        /// <summary>
        /// Works from the pending type (cboVarType, or p.VarType when it is empty) and from whether
        /// txtEnum has text. STR disables enum, min and decimals and ignores enum text. Otherwise
        /// an enum disables min, max and decimals. With an enum, the default is chosen from
        /// cboDefault instead of typed.
        /// </summary>
        void RefreshEnableDisable()
        {
            string ee = txtEnum.Text;
            bool hasenum = !string.IsNullOrEmpty(ee);


            if ((string.IsNullOrEmpty(cboVarType.Text) ? p.VarType : cboVarType.Text) == "STR")
            {
                hasenum = false;
                txtEnum.Enabled = false;
                txtMin.Enabled = false;
                txtMax.Enabled = true;
                cboDecimals.Enabled = false;
            }
            else
            {
                txtEnum.Enabled = true;
                txtMin.Enabled = !hasenum;
                txtMax.Enabled = !hasenum;
                cboDecimals.Enabled = !hasenum;
            }

            btnEditEnum.Enabled = txtEnum.Enabled;

            cboDefault.Visible = hasenum;
            txtDefault.Visible = !hasenum;
            if (hasenum)
            {
                cboDefault.Items.Clear();
                // Resolves a named enum item first, then builds one from the normalized list text.
                // Each entry shows as "value=description", and the entry whose value equals
                // p.Default is selected, for example "1=On" when Default is 1.
                string s = Conversion.NormalizeEnumList(ee, true);
                TUIMenuItemEnum enm = this.mcxs.GetItemByName(ee) as TUIMenuItemEnum;
                if (enm == null) enm = new TUIMenuItemEnum(s);
                foreach (TUIMenuItem items in enm.SubItems)
                {
                    cboDefault.Items.Add(items.Default.ToString() + "=" + items.Description);
                    // Selecting an entry raises cboDefault_SelectedIndexChanged, which copies the
                    // value into the hidden txtDefault that the save path parses.
                    if (p.Default == items.Default) cboDefault.SelectedIndex = cboDefault.Items.Count - 1;
                }
            }
        }//RefreshEnableDisable

        /// <summary>
        /// Wired to both TextUpdate and SelectedIndexChanged. When the normalized text differs from
        /// the stored enum description, all per-language texts are dropped and the new text goes
        /// into slot 0 and the edited language's slot, so old translations do not stay attached to
        /// a changed list.
        /// </summary>
        private void txtEnum_TextUpdate(object sender, EventArgs e)
        {
            if (this.mcxs.GetEnumDescr(p, EditLang, true) != Conversion.NormalizeEnumList(txtEnum.Text, true))
            {
                if (ML_EnumText != null)
                {
                    for (int i = 0; i < ML_EnumText.Count; i++) ML_EnumText[i] = null;
                    ML_EnumText[0] = txtEnum.Text;
                    if (LangIndex != -1) ML_EnumText[LangIndex] = txtEnum.Text;
                }
            }
            RefreshEnableDisable();
        }

        /// <summary>
        /// Any key pressed in the enum box opens the list editor instead, and Handled discards the
        /// character.
        /// </summary>
        private void txtEnum_KeyPress(object sender, KeyPressEventArgs e)
        {
            btnEditEnum_Click(null, new EventArgs());
            e.Handled = true;
        }

        void ApplySingleChange(string cTag, string xValue)
        {

        }

        void ApplySingleChange(string cTag, int xValue)
        {

        }

        void ApplySingleChangeNum(string cTag, TextBox tb)
        {
            string ss = tb.Text;
            double r;
            if (double.TryParse(ss, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out r))
            {
            }
            else
            {
                InputError = true;
                tb.BackColor = TColorTheme.ColorTheme.InvalidValue;
            }
        }//ApplySingleChangeNum

        /// <summary>
        /// Parses with the current culture, so the decimal separator follows the user's locale. On
        /// success the normal background is restored; on failure the box is marked, InputError is
        /// set and 0 is returned.
        /// </summary>
        private double ValidateNum(TextBox tb)
        {
            string ss = tb.Text;
            double r;
            if (double.TryParse(ss, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out r))
            {
                tb.BackColor = SystemColors.Window;
                return r;

            }
            else
            {
                InputError = true;
                tb.BackColor = TColorTheme.ColorTheme.InvalidValue;
                return 0;
            }
        }

        /// <summary>
        /// frmEditList receives the slot 0 text and the whole ML_EnumText list. On success the box
        /// shows the edited language's text, or slot 0 when that slot is empty or LangIndex is -1.
        /// </summary>
        private void btnEditEnum_Click(object sender, EventArgs e)
        {
            frmEditList frm = new frmEditList();
            string s = ML_EnumText[0];

            if (frm.EditEnumList(mcxs, ref s, ML_EnumText))
            {
                if (LangIndex == -1 || string.IsNullOrEmpty(ML_EnumText[LangIndex])) txtEnum.Text = ML_EnumText[0]; else txtEnum.Text = ML_EnumText[LangIndex];
            }
            frm.Dispose();
        }


        /// <summary>
        /// Highlight only: the limit from the data is checked again on save, where it produces just
        /// a warning.
        /// </summary>
        private void txtLabel_TextChanged(object sender, EventArgs e)
        {
            TextBox tp = txtLabel;
            if (!string.IsNullOrEmpty(tp.Text) && tp.Text.Length > this.mcxs.mcxData.MaxLabelLength)
            {
                tp.BackColor = TColorTheme.ColorTheme.InvalidValue;

            }
            else
            {
                tp.BackColor = SystemColors.Window;
            }
        }

        /// <summary>
        /// Uses the same rule as the save check, but without the duplicate-name lookup.
        /// </summary>
        void txtVariableName_TextChanged(object sender, EventArgs e)
        {
            TextBox tp = txtVariableName;
            if (!string.IsNullOrEmpty(tp.Text) && tp.Text == ShapeInterface_v2.GetValidVariableName(tp.Text))
            {
                tp.BackColor = SystemColors.Window;
            }
            else
            {
                tp.BackColor = TColorTheme.ColorTheme.InvalidValue;
            }
        }


        /// <summary>
        /// Pairs with txtHelpText_Leave, which writes back to the same index.
        /// </summary>
        private void txtLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtHelpText.Text = ML_HelpText[txtLanguage.SelectedIndex];
        }

        /// <summary>
        /// Edits are stored under the currently selected language when the box loses focus.
        /// </summary>
        private void txtHelpText_Leave(object sender, EventArgs e)
        {
            ML_HelpText[txtLanguage.SelectedIndex] = txtHelpText.Text;
        }

        /// <summary>
        /// For each data enum with items, builds entries such as "0=Off;1=On" from items 0/Off and
        /// 1/On without checking for duplicates. It then adds each parameter's normalized enum text
        /// in the given language unless that text is already present.
        /// </summary>
        List<string> CollectAllEnums(MCXShapeData mcxData, string cLang)
        {
            List<string> TS = new List<string>();

            // The ?? lets a null Enums list act as an empty one.
            foreach (TEnum e in mcxData.Enums ?? new List<TEnum>())
            {
                List<TEnumItem> il = e.EnumItems;
                if (il != null)
                {
                    string xs = "";
                    for (int i = 0; i < il.Count; i++)
                    {
                        if (i > 0) xs += ";";
                        xs += il[i].Value + "=";
                        xs += il[i].Description;
                    }
                    TS.Add(xs);
                }
            }

            foreach (Parameter p in mcxData.ParamList)
            {
                string e = ShapeInterfaceW.GetMLDescr(mcxData, cLang, p.TextValues, p.LanguageTextValueList, true);
                if (!string.IsNullOrEmpty(e))
                {
                    e = Conversion.NormalizeEnumList(e, true);
                    if (!TS.Contains(e)) TS.Add(e);
                }
            }
            return TS;
        }//CollectAllEnums

        /// <summary>
        /// Gathers distinct names in first-seen order: define names, then non-empty Dependence
        /// values from menus, parameters, defines and the four IO function lists.
        /// </summary>
        List<string> CollectAllFunctionalities(MCXShapeData mcxData)
        {
            List<string> TS = new List<string>();

            foreach (DefineElement p in mcxData.DefineList)
            {
                if (!TS.Contains(p.Name)) TS.Add(p.Name);
            }

            foreach (MenuElement p in mcxData.MenuList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            foreach (Parameter p in mcxData.ParamList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            foreach (DefineElement p in mcxData.DefineList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            foreach (IOFunction p in mcxData.AnalogInputInstance.AIFunctionList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            foreach (IOFunction p in mcxData.AnalogOutputInstance.AOFunctionList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            foreach (IOFunction p in mcxData.DigitalInputInstance.DIFunctionList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            foreach (IOFunction p in mcxData.DigitalOutputInstance.DOFunctionList)
            {
                if (!string.IsNullOrEmpty(p.Dependence))
                {
                    if (!TS.Contains(p.Dependence)) TS.Add(p.Dependence);
                }
            }

            return TS;
        }//CollectAllFunctionalities

        /// <summary>
        /// Adds preassigned unit descriptions as they are, without a duplicate check, then each
        /// distinct non-empty unit found on parameters.
        /// </summary>
        List<string> CollectAllUnits(MCXShapeData mcxData)
        {
            List<string> TS = new List<string>();

            foreach (MeasurementUnit p in mcxData.PreassignedMUnit)
            {
                TS.Add(p.Descr);
            }

            foreach (Parameter p in mcxData.ParamList)
            {
                if (!string.IsNullOrEmpty(p.Unit))
                {
                    if (!TS.Contains(p.Unit)) TS.Add(p.Unit);
                }
            }
            return TS;
        }//CollectAllUnits

        /// <summary>
        /// Copies the part before the first '=' into txtDefault; for example, "2=High" gives "2".
        /// </summary>
        private void cboDefault_SelectedIndexChanged(object sender, EventArgs e)
        {
            string s = cboDefault.Text;
            string[] ss = s.Split('=');
            if (ss.Length >= 2)
            {
                txtDefault.Text = ss[0];
            }
        }//cboDefault_SelectedIndexChanged

        /// <summary>
        /// A type change can switch between STR and numeric layouts, so the control state is
        /// recomputed.
        /// </summary>
        private void cboVarType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshEnableDisable();
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Disposes designer components, if there are any, before the form itself.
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
        /// Lays out two tabs, "Common" for the parameter fields and "Text" for per-language help.
        /// Save and Cancel carry DialogResult OK and Cancel, which ends each ShowDialog in
        /// EditSingleParam.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMenuCode = new Label();
            this.cboAccLevelR = new ComboBox();
            this.txtLabel = new TextBox();
            this.labelDescEDF = new Label();
            this.label2 = new Label();
            this.chkParamEnabled = new CheckBox();
            this.txtDescription = new TextBox();
            this.txtMin = new TextBox();
            this.txtMax = new TextBox();
            this.txtDefault = new TextBox();
            this.cboDecimals = new ComboBox();
            this.btnCancel = new Button();
            this.bntOk = new Button();
            this.txtVariableName = new TextBox();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.label11 = new Label();
            this.label12 = new Label();
            this.txtUnit = new ComboBox();
            this.label15 = new Label();
            this.cboAccLevelW = new ComboBox();
            this.txtVisibility = new ComboBox();
            this.lblLang = new Label();
            this.txtEnum = new ComboBox();
            this.chkEDFReadOnly = new CheckBox();
            this.chkConfigLock = new CheckBox();
            this.txtFunctionality = new ComboBox();
            this.label10 = new Label();
            this.label13 = new Label();
            this.cboHistory = new ComboBox();
            this.label14 = new Label();
            this.cboVarType = new ComboBox();
            this.txtDescrEN = new TextBox();
            this.label17 = new Label();
            this.btnEditEnum = new Button();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.label18 = new Label();
            this.cboCopyType = new ComboBox();
            this.cboDefault = new ComboBox();
            this.tabPage2 = new TabPage();
            this.label16 = new Label();
            this.label1 = new Label();
            this.txtHelpText = new TextBox();
            this.txtDescr = new TextBox();
            this.txtLanguage = new ComboBox();
            this.cboAccR_W = new ComboBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblMenuCode
            // 
            this.lblMenuCode.AutoSize = true;
            this.lblMenuCode.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblMenuCode.Location = new Point(6, 13);
            this.lblMenuCode.Name = "lblMenuCode";
            this.lblMenuCode.Size = new Size(38, 16);
            this.lblMenuCode.TabIndex = 29;
            this.lblMenuCode.Text = "Label";
            // 
            // cboAccLevelR
            // 
            this.cboAccLevelR.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAccLevelR.FormattingEnabled = true;
            this.cboAccLevelR.Items.AddRange(new object[] { "0", "1", "2", "3", "4" });
            this.cboAccLevelR.Location = new Point(337, 253);
            this.cboAccLevelR.Name = "cboAccLevelR";
            this.cboAccLevelR.Size = new Size(64, 21);
            this.cboAccLevelR.TabIndex = 12;
            // 
            // txtLabel
            // 
            this.txtLabel.Location = new Point(120, 12);
            this.txtLabel.MaxLength = 5;
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.Size = new Size(79, 20);
            this.txtLabel.TabIndex = 0;
            this.txtLabel.TextChanged += new EventHandler(this.txtLabel_TextChanged);
            // 
            // labelDescEDF
            // 
            this.labelDescEDF.AutoSize = true;
            this.labelDescEDF.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelDescEDF.Location = new Point(6, 65);
            this.labelDescEDF.Name = "labelDescEDF";
            this.labelDescEDF.Size = new Size(71, 16);
            this.labelDescEDF.TabIndex = 38;
            this.labelDescEDF.Text = "Description";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new Point(6, 91);
            this.label2.Name = "label2";
            this.label2.Size = new Size(94, 16);
            this.label2.TabIndex = 39;
            this.label2.Text = "Minimum value";
            // 
            // chkParamEnabled
            // 
            this.chkParamEnabled.AutoSize = true;
            this.chkParamEnabled.CheckAlign = ContentAlignment.MiddleRight;
            this.chkParamEnabled.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkParamEnabled.Location = new Point(120, 223);
            this.chkParamEnabled.Name = "chkParamEnabled";
            this.chkParamEnabled.Size = new Size(15, 14);
            this.chkParamEnabled.TabIndex = 11;
            this.chkParamEnabled.UseVisualStyleBackColor = true;
            // 
            // txtDescription
            // 
            this.txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescription.Location = new Point(120, 64);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new Size(281, 20);
            this.txtDescription.TabIndex = 2;
            // 
            // txtMin
            // 
            this.txtMin.Location = new Point(120, 90);
            this.txtMin.Name = "txtMin";
            this.txtMin.Size = new Size(79, 20);
            this.txtMin.TabIndex = 3;
            // 
            // txtMax
            // 
            this.txtMax.Location = new Point(120, 116);
            this.txtMax.Name = "txtMax";
            this.txtMax.Size = new Size(79, 20);
            this.txtMax.TabIndex = 4;
            // 
            // txtDefault
            // 
            this.txtDefault.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDefault.Location = new Point(120, 142);
            this.txtDefault.Name = "txtDefault";
            this.txtDefault.Size = new Size(183, 20);
            this.txtDefault.TabIndex = 7;
            // 
            // cboDecimals
            // 
            this.cboDecimals.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDecimals.FormattingEnabled = true;
            this.cboDecimals.Items.AddRange(new object[] { "0", "1", "2", "3" });
            this.cboDecimals.Location = new Point(354, 116);
            this.cboDecimals.Name = "cboDecimals";
            this.cboDecimals.Size = new Size(48, 21);
            this.cboDecimals.TabIndex = 6;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(224, 499);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(95, 26);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // bntOk
            // 
            this.bntOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bntOk.DialogResult = DialogResult.OK;
            this.bntOk.Location = new Point(123, 499);
            this.bntOk.Name = "bntOk";
            this.bntOk.Size = new Size(95, 26);
            this.bntOk.TabIndex = 21;
            this.bntOk.Text = "Save";
            this.bntOk.UseVisualStyleBackColor = true;
            // 
            // txtVariableName
            // 
            this.txtVariableName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtVariableName.Location = new Point(120, 384);
            this.txtVariableName.Name = "txtVariableName";
            this.txtVariableName.Size = new Size(281, 20);
            this.txtVariableName.TabIndex = 20;
            this.txtVariableName.TextChanged += new EventHandler(this.txtVariableName_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(6, 117);
            this.label3.Name = "label3";
            this.label3.Size = new Size(97, 16);
            this.label3.TabIndex = 53;
            this.label3.Text = "Maximum value";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(6, 143);
            this.label4.Name = "label4";
            this.label4.Size = new Size(82, 16);
            this.label4.TabIndex = 54;
            this.label4.Text = "Default value";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(6, 169);
            this.label5.Name = "label5";
            this.label5.Size = new Size(30, 16);
            this.label5.TabIndex = 55;
            this.label5.Text = "Unit";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new Point(224, 253);
            this.label7.Name = "label7";
            this.label7.Size = new Size(70, 16);
            this.label7.TabIndex = 57;
            this.label7.Text = "Read Level";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(288, 117);
            this.label6.Name = "label6";
            this.label6.Size = new Size(59, 16);
            this.label6.TabIndex = 58;
            this.label6.Text = "Decimals";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(6, 331);
            this.label8.Name = "label8";
            this.label8.Size = new Size(54, 16);
            this.label8.TabIndex = 59;
            this.label8.Text = "Visibility";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new Point(6, 196);
            this.label9.Name = "label9";
            this.label9.Size = new Size(80, 16);
            this.label9.TabIndex = 60;
            this.label9.Text = "Enumeration";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new Point(6, 385);
            this.label11.Name = "label11";
            this.label11.Size = new Size(91, 16);
            this.label11.TabIndex = 62;
            this.label11.Text = "Variable name";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new Point(6, 221);
            this.label12.Name = "label12";
            this.label12.Size = new Size(53, 16);
            this.label12.TabIndex = 69;
            this.label12.Text = "Enabled";
            // 
            // txtUnit
            // 
            this.txtUnit.FormattingEnabled = true;
            this.txtUnit.Location = new Point(120, 168);
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.Size = new Size(95, 21);
            this.txtUnit.TabIndex = 8;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new Point(6, 252);
            this.label15.Name = "label15";
            this.label15.Size = new Size(72, 16);
            this.label15.TabIndex = 71;
            this.label15.Text = "Write Level";
            // 
            // cboAccLevelW
            // 
            this.cboAccLevelW.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAccLevelW.FormattingEnabled = true;
            this.cboAccLevelW.Items.AddRange(new object[] { "0", "1", "2", "3", "4 (R/O)" });
            this.cboAccLevelW.Location = new Point(120, 253);
            this.cboAccLevelW.Name = "cboAccLevelW";
            this.cboAccLevelW.Size = new Size(64, 21);
            this.cboAccLevelW.TabIndex = 13;
            // 
            // txtVisibility
            // 
            this.txtVisibility.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtVisibility.FormattingEnabled = true;
            this.txtVisibility.Location = new Point(120, 330);
            this.txtVisibility.Name = "txtVisibility";
            this.txtVisibility.Size = new Size(281, 21);
            this.txtVisibility.TabIndex = 18;
            // 
            // lblLang
            // 
            this.lblLang.AutoSize = true;
            this.lblLang.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblLang.Location = new Point(74, 65);
            this.lblLang.Name = "lblLang";
            this.lblLang.Size = new Size(40, 16);
            this.lblLang.TabIndex = 74;
            this.lblLang.Text = "(EDF)";
            // 
            // txtEnum
            // 
            this.txtEnum.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtEnum.FormattingEnabled = true;
            this.txtEnum.Location = new Point(120, 195);
            this.txtEnum.Name = "txtEnum";
            this.txtEnum.Size = new Size(244, 21);
            this.txtEnum.TabIndex = 9;
            this.txtEnum.SelectedIndexChanged += new EventHandler(this.txtEnum_TextUpdate);
            this.txtEnum.TextUpdate += new EventHandler(this.txtEnum_TextUpdate);
            this.txtEnum.KeyPress += new KeyPressEventHandler(this.txtEnum_KeyPress);
            // 
            // chkEDFReadOnly
            // 
            this.chkEDFReadOnly.AutoSize = true;
            this.chkEDFReadOnly.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkEDFReadOnly.Location = new Point(279, 279);
            this.chkEDFReadOnly.Name = "chkEDFReadOnly";
            this.chkEDFReadOnly.Size = new Size(123, 20);
            this.chkEDFReadOnly.TabIndex = 15;
            this.chkEDFReadOnly.Text = "Read only in EDF";
            this.chkEDFReadOnly.UseVisualStyleBackColor = true;
            // 
            // chkConfigLock
            // 
            this.chkConfigLock.AutoSize = true;
            this.chkConfigLock.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkConfigLock.Location = new Point(120, 279);
            this.chkConfigLock.Name = "chkConfigLock";
            this.chkConfigLock.Size = new Size(89, 20);
            this.chkConfigLock.TabIndex = 14;
            this.chkConfigLock.Text = "Config lock";
            this.chkConfigLock.UseVisualStyleBackColor = true;
            // 
            // txtFunctionality
            // 
            this.txtFunctionality.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtFunctionality.FormattingEnabled = true;
            this.txtFunctionality.Location = new Point(120, 357);
            this.txtFunctionality.Name = "txtFunctionality";
            this.txtFunctionality.Size = new Size(281, 21);
            this.txtFunctionality.TabIndex = 19;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new Point(6, 358);
            this.label10.Name = "label10";
            this.label10.Size = new Size(79, 16);
            this.label10.TabIndex = 79;
            this.label10.Text = "Functionality";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new Point(6, 304);
            this.label13.Name = "label13";
            this.label13.Size = new Size(75, 16);
            this.label13.TabIndex = 82;
            this.label13.Text = "Datalogging";
            // 
            // cboHistory
            // 
            this.cboHistory.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboHistory.FormattingEnabled = true;
            this.cboHistory.Items.AddRange(new object[] { "Disabled", "Available", "Default on" });
            this.cboHistory.Location = new Point(120, 303);
            this.cboHistory.Name = "cboHistory";
            this.cboHistory.Size = new Size(89, 21);
            this.cboHistory.TabIndex = 16;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new Point(291, 91);
            this.label14.Name = "label14";
            this.label14.Size = new Size(56, 16);
            this.label14.TabIndex = 84;
            this.label14.Text = "Var type";
            // 
            // cboVarType
            // 
            this.cboVarType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboVarType.Enabled = false;
            this.cboVarType.FormattingEnabled = true;
            this.cboVarType.Location = new Point(354, 90);
            this.cboVarType.Name = "cboVarType";
            this.cboVarType.Size = new Size(48, 21);
            this.cboVarType.TabIndex = 5;
            // 
            // txtDescrEN
            // 
            this.txtDescrEN.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescrEN.Location = new Point(120, 38);
            this.txtDescrEN.Name = "txtDescrEN";
            this.txtDescrEN.Size = new Size(281, 20);
            this.txtDescrEN.TabIndex = 1;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new Point(6, 39);
            this.label17.Name = "label17";
            this.label17.Size = new Size(71, 16);
            this.label17.TabIndex = 86;
            this.label17.Text = "Description";
            // 
            // btnEditEnum
            // 
            this.btnEditEnum.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnEditEnum.Location = new Point(370, 191);
            this.btnEditEnum.Name = "btnEditEnum";
            this.btnEditEnum.Size = new Size(31, 26);
            this.btnEditEnum.TabIndex = 10;
            this.btnEditEnum.Text = "...";
            this.btnEditEnum.UseVisualStyleBackColor = true;
            this.btnEditEnum.Click += new EventHandler(this.btnEditEnum_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(441, 455);
            this.tabControl1.TabIndex = 87;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.cboAccR_W);
            this.tabPage1.Controls.Add(this.label18);
            this.tabPage1.Controls.Add(this.cboCopyType);
            this.tabPage1.Controls.Add(this.lblMenuCode);
            this.tabPage1.Controls.Add(this.btnEditEnum);
            this.tabPage1.Controls.Add(this.cboAccLevelR);
            this.tabPage1.Controls.Add(this.txtDescrEN);
            this.tabPage1.Controls.Add(this.txtLabel);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.labelDescEDF);
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.cboVarType);
            this.tabPage1.Controls.Add(this.chkParamEnabled);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.txtDescription);
            this.tabPage1.Controls.Add(this.cboHistory);
            this.tabPage1.Controls.Add(this.txtMin);
            this.tabPage1.Controls.Add(this.txtFunctionality);
            this.tabPage1.Controls.Add(this.txtMax);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.txtDefault);
            this.tabPage1.Controls.Add(this.cboDecimals);
            this.tabPage1.Controls.Add(this.chkConfigLock);
            this.tabPage1.Controls.Add(this.txtVariableName);
            this.tabPage1.Controls.Add(this.chkEDFReadOnly);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.txtEnum);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.lblLang);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.txtVisibility);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.cboAccLevelW);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.txtUnit);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.cboDefault);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(433, 429);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Common";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new Point(243, 304);
            this.label18.Name = "label18";
            this.label18.Size = new Size(64, 16);
            this.label18.TabIndex = 89;
            this.label18.Text = "Copy type";
            // 
            // cboCopyType
            // 
            this.cboCopyType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboCopyType.FormattingEnabled = true;
            this.cboCopyType.Items.AddRange(new object[] { "Don't Copy", "Clone", "Copy" });
            this.cboCopyType.Location = new Point(313, 303);
            this.cboCopyType.Name = "cboCopyType";
            this.cboCopyType.Size = new Size(88, 21);
            this.cboCopyType.TabIndex = 88;
            // 
            // cboDefault
            // 
            this.cboDefault.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cboDefault.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboDefault.FormattingEnabled = true;
            this.cboDefault.Location = new Point(120, 141);
            this.cboDefault.Name = "cboDefault";
            this.cboDefault.Size = new Size(207, 21);
            this.cboDefault.TabIndex = 87;
            this.cboDefault.Visible = false;
            this.cboDefault.SelectedIndexChanged += new EventHandler(this.cboDefault_SelectedIndexChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Controls.Add(this.txtHelpText);
            this.tabPage2.Controls.Add(this.txtDescr);
            this.tabPage2.Controls.Add(this.txtLanguage);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(433, 429);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Text";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(3, 38);
            this.label16.Name = "label16";
            this.label16.Size = new Size(63, 13);
            this.label16.TabIndex = 4;
            this.label16.Text = "Description:";
            this.label16.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(3, 88);
            this.label1.Name = "label1";
            this.label1.Size = new Size(52, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Help text:";
            // 
            // txtHelpText
            // 
            this.txtHelpText.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtHelpText.Location = new Point(6, 104);
            this.txtHelpText.Multiline = true;
            this.txtHelpText.Name = "txtHelpText";
            this.txtHelpText.Size = new Size(421, 319);
            this.txtHelpText.TabIndex = 2;
            this.txtHelpText.Leave += new EventHandler(this.txtHelpText_Leave);
            // 
            // txtDescr
            // 
            this.txtDescr.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDescr.Location = new Point(7, 54);
            this.txtDescr.Name = "txtDescr";
            this.txtDescr.Size = new Size(420, 20);
            this.txtDescr.TabIndex = 1;
            this.txtDescr.Visible = false;
            // 
            // txtLanguage
            // 
            this.txtLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txtLanguage.FormattingEnabled = true;
            this.txtLanguage.Location = new Point(7, 6);
            this.txtLanguage.Name = "txtLanguage";
            this.txtLanguage.Size = new Size(195, 21);
            this.txtLanguage.TabIndex = 0;
            this.txtLanguage.SelectedIndexChanged += new EventHandler(this.txtLanguage_SelectedIndexChanged);
            // 
            // cboAccR_W
            // 
            this.cboAccR_W.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboAccR_W.FormattingEnabled = true;
            this.cboAccR_W.Items.AddRange(new object[] { "R/W", "Read" });
            this.cboAccR_W.Location = new Point(337, 253);
            this.cboAccR_W.Name = "cboAccR_W";
            this.cboAccR_W.Size = new Size(64, 21);
            this.cboAccR_W.TabIndex = 90;
            this.cboAccR_W.Visible = false;
            // 
            // frmEditParam
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Ivory;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(465, 537);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.bntOk);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEditParam";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit parameter";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);
        }

        private Label lblMenuCode;
        private ComboBox cboAccLevelR;
        private TextBox txtLabel;
        private Label labelDescEDF;
        private Label label2;
        private CheckBox chkParamEnabled;
        private TextBox txtDescription;
        private TextBox txtMin;
        private TextBox txtMax;
        private TextBox txtDefault;
        private ComboBox cboDecimals;
        private Button btnCancel;
        /// <summary>
        /// Its DialogResult of OK is what sends EditSingleParam into the save path.
        /// </summary>
        private Button bntOk;
        private TextBox txtVariableName;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label7;
        private Label label6;
        private Label label8;
        private Label label9;
        private Label label11;
        private Label label12;
        private ComboBox txtUnit;
        private Label label15;
        /// <summary>
        /// Write level from RX2; below RX2 it holds Param.Level.
        /// </summary>
        private ComboBox cboAccLevelW;
        private ComboBox txtVisibility;
        private Label lblLang;
        /// <summary>
        /// Holds either an enum list text or a named enum's variable name, depending on the
        /// application type.
        /// </summary>
        private ComboBox txtEnum;
        private CheckBox chkEDFReadOnly;
        private CheckBox chkConfigLock;
        private ComboBox txtFunctionality;
        private Label label10;
        private Label label13;
        private ComboBox cboHistory;
        private Label label14;
        private ComboBox cboVarType;
        private TextBox txtDescrEN;
        private Label label17;
        private Button btnEditEnum;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label label16;
        private Label label1;
        private TextBox txtHelpText;
        private TextBox txtDescr;
        private ComboBox txtLanguage;
        /// <summary>
        /// Shown in place of txtDefault while an enumeration is set.
        /// </summary>
        private ComboBox cboDefault;
        private Label label18;
        private ComboBox cboCopyType;
        /// <summary>
        /// Shown only below RX2, at the same location as cboAccLevelR, and stored in Param.RW.
        /// </summary>
        private ComboBox cboAccR_W;

        #endregion
    }
}
