/*
 * Dialog that lets the user pick a Windows culture and appends it as a new LanguageElement to the
 * caller's SelectedLanguages list. The culture array is read once when the form is created. Load
 * lists the cultures' display names in the same order, and OK maps the selected list index back
 * into that array. The caller must set SelectedLanguages before the user confirms, because OK
 * calls Find on it. When an entry is added it is also stored in SelectedLanguage; otherwise
 * SelectedLanguage keeps its earlier value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using LandeTec;

namespace MCXShape
{
    public partial class AddNewLanguage : Form
    {

        #region Properties

        public List<LanguageElement> SelectedLanguages { get; set; }
        public LanguageElement SelectedLanguage { get; internal set; }

        #endregion

        #region Fields

        /// <summary>
        /// List positions must match this array's indices, so the listbox may not be sorted or
        /// filled in a different order.
        /// </summary>
        CultureInfo[] cinfo = CultureInfo.GetCultures(CultureTypes.SpecificCultures |
                                                      CultureTypes.InstalledWin32Cultures);

        frmSearch SearchForm = new frmSearch();

        #endregion

        #region Constructors

        public AddNewLanguage()
        {
            InitializeComponent();


        }

        #endregion

        #region Private methods

        private void AddNewLanguage_Load(object sender, EventArgs e)
        {
            foreach (CultureInfo ci in cinfo)
            {
                lstLanguagesS.Items.Add(ci.DisplayName);
            }
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lstLanguagesS.SelectedIndex >= 0)
            {
                var index = lstLanguagesS.SelectedIndex;
                string code = cinfo[index].Name;


                // A culture counts as already present if its name equals an entry's ISO code, or
                // ends with that entry's code in upper case. For example, it-IT matches an entry
                // with code it.
                if (SelectedLanguages.Find(y => (code == y.ISOLanguageCode || code.EndsWith(y.Code.ToUpper()))) == null)
                {
                    LanguageElement newLanguage = new LanguageElement();

                    string[] languageCountry = code.Split(new char[] { '-' });
                    // Names without a hyphen are skipped without any message. Otherwise the part
                    // after the first hyphen becomes Code, for example IT for it-IT.
                    if (languageCountry.Length >= 2)
                    {
                        newLanguage.Code = languageCountry[1];
                        newLanguage.Name = cinfo[index].EnglishName;
                        newLanguage.FontFileName = "";
                        newLanguage.DefFileName = "";
                        newLanguage.ISOLanguageCode = code;
                        this.SelectedLanguages.Add(newLanguage);
                        this.SelectedLanguage = newLanguage;
                    }
                }
                else
                {
                    MessageBox.Show("Language already in the list", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            // Reached on every path, so the dialog returns OK even when nothing was added.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void lstLanguagesS_DoubleClick(object sender, EventArgs e)
        {
            btnOk_Click(sender, e);
        }


        #endregion

        /// <summary>
        /// Hands the language list to SearchForm with ShowSearchAll turned off. Find next then
        /// continues through SearchNext.
        /// </summary>
        private void mnuFind_Click(object sender, EventArgs e)
        {
            SearchForm.ShowSearchAll = false;
            SearchForm.Search(this.lstLanguagesS);
        }

        private void mnuFindNext_Click(object sender, EventArgs e)
        {
            SearchForm.SearchNext();
        }
    }
}
