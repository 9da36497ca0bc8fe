/*
 * Collects a saved setup file and the overwrite and import flags to use when merging it into the
 * current setup, and hands them back through public properties. Load File checks the chosen file
 * against the MCXShapeData XML serializer and shows its path in a read-only text box. Apply copies
 * the path and every checkbox into the properties only after the user confirms, then closes with
 * DialogResult.OK, so a caller should read them only after that result. Advanced Options switches
 * the form between the width it had at load and twice that width.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace MCXShape
{
    /// <summary>
    /// Form class for the data merge function
    /// </summary>
    public partial class frmMerge : Form
    {
        /// <summary>
        /// Set in frmMerge_Load; both stay 0 until Load has run, so buttonAdv_Click relies on Load
        /// having happened first.
        /// </summary>
        private int m_minWidth = 0;
        private int m_maxWidth = 0;
        bool bAdvShow = false;

        /// <summary>
        /// Every flag starts false, so a caller that reads them after Cancel sees no overwrite
        /// requested. When ModbusAddressEditable is false the Modbus checkbox is disabled while
        /// unchecked, and SetMergeOptions never touches it, so OverwriteModbusAddress can only end
        /// up false.
        /// </summary>
        public frmMerge(string argCompilePath, bool ModbusAddressEditable)
        {
            InitializeComponent();
            this.CurrentCompilePath = argCompilePath;
            this.MergeFileName = String.Empty;
            this.OverwriteMenuDescriptions = false;
            this.OverwriteParamsDescriptions = false;
            this.OverwriteAlarmsDescriptions = false;
            this.OverwriteStringsDescriptions = false;
            this.OverwriteIODescriptions = false;
            this.OverwriteLabels = false;
            this.OverwriteLevel = false;
            this.OverwriteKappa = false;
            this.OverwriteVisibility = false;
            this.OverwriteRW = false;
            this.OverwriteModbusAddress = false;
            if (!ModbusAddressEditable) this.checkBoxModbusAddress.Enabled = false;
            buttonAdv.Text = "Advanced Options  >>";
        }

        /// <summary>
        /// Stays empty until Apply is confirmed, then holds the path that buttonload_Click
        /// accepted.
        /// </summary>
        public string MergeFileName
        {
            get;
            set;
        }

        public string CurrentCompilePath
        {
            get;
            set;
        }

        public bool OverwriteMenuDescriptions
        {
            get;
            set;
        }

        public bool OverwriteParamsDescriptions
        {
            get;
            set;
        }

        public bool OverwriteAlarmsDescriptions
        {
            get;
            set;
        }

        public bool OverwriteStringsDescriptions
        {
            get;
            set;
        }

        public bool OverwriteIODescriptions
        {
            get;
            set;
        }

        public bool OverwriteLabels
        {
            get;
            set;
        }

        public bool OverwriteLevel
        {
            get;
            set;
        }
        
        public bool OverwriteKappa
        {
            get;
            set;
        }
        
        public bool OverwriteVisibility
        {
            get;
            set;
        }

        public bool OverwriteRW
        {
            get;
            set;
        }

        public bool OverwriteModbusAddress
        {
            get;
            set;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // The text box is disabled, so its text only comes from buttonload_Click, which clears
            // it for an incompatible or missing file. An empty value therefore means no file was
            // accepted, and the dialog stays open.
            if (textBoxMergeFile.Text == String.Empty)
            {
                MessageBox.Show("File name is not valid!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                DialogResult result = MessageBox.Show("Do you want to merge this file with the current file?", "Attention", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    return;
                }
                // Flags are copied only here, after confirmation, so a box the user never saw
                // gives false.
                MergeFileName = textBoxMergeFile.Text;
                OverwriteMenuDescriptions = checkDictionaryMenu.Checked;
                OverwriteParamsDescriptions = checkDictionaryParam.Checked;
                OverwriteAlarmsDescriptions = checkDictionaryAlarms.Checked;
                OverwriteStringsDescriptions = checkDictionaryStrings.Checked;
                OverwriteIODescriptions = checkIODesc.Checked;
                OverwriteLabels = checkLabels.Checked;
                OverwriteLevel = checkBoxLevel.Checked;
                OverwriteKappa = checkBoxKappa.Checked;
                OverwriteVisibility = checkBoxVisibility.Checked;
                OverwriteRW = checkBoxRW.Checked;
                OverwriteModbusAddress = checkBoxModbusAddress.Checked;
                XmlSerializer SerializerObj = new XmlSerializer(typeof(MCXShapeData));
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonload_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = CurrentCompilePath;
            ofd.Filter = "MCX Shape files (*.mcxs)|*.mcxs|XML files (*.XML)|*.XML";
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                XmlTextReader XmlTextReaderObj = null;
                try
                {
                    XmlTextReaderObj = new XmlTextReader(ofd.FileName);
                    // With no resolver, the reader does not fetch external DTDs or entities that
                    // the file refers to.
                    XmlTextReaderObj.XmlResolver = null;
                    XmlSerializer SerializerObj = new XmlSerializer(typeof(MCXShapeData));
                    // CanDeserialize only checks whether the root element is one the MCXShapeData
                    // serializer accepts. The rest of the file is not read here.
                    if (SerializerObj.CanDeserialize(XmlTextReaderObj))
                    {
                        textBoxMergeFile.Text = ofd.FileName;
                    }
                    else
                    {
                        textBoxMergeFile.Text = String.Empty;
                        MessageBox.Show("File name is not compatible!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                catch (FileNotFoundException)
                {
                    // The cleared path makes Apply refuse to go on until another file is loaded.
                    textBoxMergeFile.Text = String.Empty;
                    MessageBox.Show("File not found", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (XmlException)
                {
                    textBoxMergeFile.Text = String.Empty;
                    MessageBox.Show("File name is not compatible!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    textBoxMergeFile.Text = String.Empty;
                    MessageBox.Show("File cannot be read", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    XmlTextReaderObj.Close();
                }
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            SetMergeOptions(true);
        }

        private void buttonUnselect_Click(object sender, EventArgs e)
        {
            SetMergeOptions(false);
        }

        /// <summary>
        /// Sets only the six Dictionary Options boxes; the attribute imports under Merge Options
        /// keep their own state.
        /// </summary>
        private void SetMergeOptions(bool mode)
        {
            checkDictionaryMenu.Checked = mode;
            checkDictionaryParam.Checked = mode;
            checkDictionaryAlarms.Checked = mode;
            checkDictionaryStrings.Checked = mode;
            checkIODesc.Checked = mode;
            checkLabels.Checked = mode;
        }

        /// <summary>
        /// The Dictionary Options group sits at x=491, beyond the 464-pixel client width set in the
        /// designer, so widening the form is what brings it into view. The left edge moves 190
        /// pixels one way on each press and back on the next, so two presses return the window to
        /// where it started. Example: a form 480 wide at load gets m_maxWidth 960, and the first
        /// press sets the width to 960 and Left to Left minus 190.
        /// </summary>
        private void buttonAdv_Click(object sender, EventArgs e)
        {
            if(bAdvShow)
            {
                bAdvShow = false;
                buttonAdv.Text = "Advanced Options  >>";
                this.Width = m_minWidth;
                this.Left = this.Left + 190;
            }
            else
            {
                bAdvShow = true;
                buttonAdv.Text = "<<  Advanced Options";
                this.Width = m_maxWidth;
                this.Left = this.Left - 190;
            }
            this.Show();
        }

        private void frmMerge_Load(object sender, EventArgs e)
        {
            // Runs once, after the designer has sized the form, so m_minWidth is the collapsed
            // width and m_maxWidth is double it.
            m_minWidth = this.Width;
            m_maxWidth = this.Width * 2;
        }
    }
}
