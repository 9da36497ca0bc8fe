/*
 * Partial form class covering the project-file side of the editor: it builds the window, loads
 * device and expansion models from Devices.ini, and opens, converts, saves and closes project
 * files. The constructor runs a fixed order: form layout, then local settings, the device lists,
 * the model combos, configuration, an empty project, permissions and UI strings. Loading and
 * saving both go through mcxData. An XML snapshot in mcxMemoryLast is compared with a fresh
 * serialization to decide whether there are unsaved changes. Closing, Save and Merge act only when
 * mcxData.MenuList has more than one entry, which the code treats as a valid project.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;
using LandeTec;
using Application = System.Windows.Forms.Application;

namespace MCXShape
{
    /// <summary>
    /// MCXShap
    /// </summary>
    public partial class frmOne : Form
    {
        #region VARIABLES ====================================================================================

        /// <summary>
        /// Set only by SetupForExternalInterface.
        /// </summary>
        bool ExternalInterface = false;
        string m_XlsImportFilename = string.Empty;
        string m_CurrentWorkDirectory = string.Empty;
        string m_CurrentLanguage = string.Empty;
        /// <summary>
        /// Path of the open project file; empty means no file yet, so SaveXmlFile falls back to the
        /// Save As dialog.
        /// </summary>
        string m_CurrentXmlFile = string.Empty;
        /// <summary>
        /// Folder of the open project, derived from m_CurrentXmlFile and used as the starting
        /// folder of the Open and Import dialogs.
        /// </summary>
        string m_CurrentCompilePath = string.Empty;

        string m_CurrentAGFSubPath = string.Empty;

        string m_MergeXmlFile = string.Empty;
        byte m_CurrentImportType = 0;
        string m_CurrentImportMCX = "MCX20";
        /// <summary>
        /// "NO" matches the Code of the placeholder entry that ReadDeviceSettingsFromIni puts first
        /// in m_ExpansionSettingList.
        /// </summary>
        string m_CurrentImportExpansion = "NO";
        int m_numTotAI = 0;
        int m_numTotAO = 0;
        int m_numTotDI = 0;
        int m_numTotDO = 0;
        bool m_IOCheckAI1 = false;
        bool m_IOCheckAI2 = false;
        bool m_IOCheckAO1 = false;
        bool m_IOCheckAO2 = false;
        bool m_IOCheckDI = false;
        bool m_IOCheckDO = false;
        bool m_IsLoadingParamCombo = false;
        bool m_ChangeValueGridParameters = false;
        bool m_ChangeValueGridAlarms = false;
        string m_OptionsCompileBatchFileName = string.Empty;
        bool m_MergeOverwriteMenuDescriptions = false;
        bool m_MergeOverwriteParamsDescriptions = false;
        bool m_MergeOverwriteAlarmsDescriptions = false;
        bool m_MergeOverwriteStringsDescriptions = false;
        bool m_MergeOverwriteIODescriptions = false;
        bool m_MergeOverwriteLabels = false;
        public bool m_MergeOverwriteLevel = false;
        public bool m_MergeOverwriteKappa = false;
        public bool m_MergeOverwriteVisibility = false;
        public bool m_MergeOverwriteRW = false;
        public bool m_MergeOverwriteModbusAddress = false;
        /// <summary>
        /// The constructor replaces this with smMCX08M before the first image is drawn.
        /// </summary>
        byte m_CurrentImageMCX = (byte)Shape.TShapeModel.smMCX06C;
        byte m_CurrentDescriptionLanguage = 0;
        /// <summary>
        /// Set while the form closes: true means SaveXmlFile runs before the window goes away.
        /// </summary>
        bool m_ProjectToSave = false;
        public List<DeviceSettings> m_DeviceSettingList = new List<DeviceSettings>();          //List of device inizialite from Device.ini file 
        /// <summary>
        /// After ReadDeviceSettingsFromIni, index 0 is always the "NO" entry with zero inputs and
        /// outputs, followed by the codes read from the ini file.
        /// </summary>
        public List<DeviceSettings> m_ExpansionSettingList = new List<DeviceSettings>();       //List of expansion inizialite from Device.ini file and NO expansion       
        bool m_IsLoadingDeviceCombo = false;
        bool m_IsLoadingExpansionCombo = false;
        int m_AlarmFirstLanguageCol = 22;
        /// <summary>
        /// extension field for user menu parameters.
        /// </summary>
        private List<int> m_MenuParameterList = new List<int>();
        /// <summary>
        /// Switch (0/1) for compatibility problem about generating touch config.
        /// </summary>
        public bool GenerateTouchConfigFile = false;
        /// <summary>
        /// Switch (0/1) for compatibility problem about single group list.
        /// </summary>
        public bool SingleGroupParamList = false;
        /// <summary>
        /// Switch (0/1) for compatibility problem about visibility rule on tree menu in analog category.
        /// </summary>
        public bool DisableVisibilityRulesOnMenuTree = false;
        /// <summary>
        /// Alternate path for AGF output path.
        /// </summary>
        private string agf_output_path = null;
        bool DisableDefaultAGF = false;
        /// <summary>
        /// When true, closing saves the project without asking, even in command-line mode.
        /// </summary>
        bool SaveAndExit = false;
        LandeTec.frmDataGridShowHideColumn ShowHideColumnParamGridForm = new LandeTec.frmDataGridShowHideColumn();
        LandeTec.THideTab HideTab = new LandeTec.THideTab();
        LandeTec.frmSearch SearchForm = new LandeTec.frmSearch();
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region METHODS ======================================================================================
        /// <summary>
        /// Construtor
        /// </summary>
        public frmOne()
        {
            // Controls must exist before the grid patch, the reparenting and the column count
            // below can use them.
            InitializeComponent();


            this.dataGridViewParam.PatchForInvisibleRowSelection();

            ReadKeyLocalMachine();          // read user setting on local machine

            tabControlParamVar.Visible = false;
            // The tab control is hidden, and the parameter grid and its combo are moved onto its
            // parent, so they show without the tabs; BringToFront keeps the combo above the grid.
            dataGridViewParam.Parent = tabControlParamVar.Parent;
            comboBoxParam.Parent = dataGridViewParam.Parent;
            comboBoxParam.BringToFront();

            // Read after the designer columns exist, so this count is the index where the first
            // language column added later will go.
            m_ParamFirstLanguageCol = dataGridViewParam.Columns.Count;

            // Must be set before ReadDeviceSettingsFromIni, which builds the Devices.ini path from
            // it.
            m_CurrentWorkDirectory = Application.StartupPath;

            ReadDeviceSettingsFromIni();
            // Fills the combos from the lists just read, so the two calls must stay in this order.
            LoadDeviceAndExpansionCombo();

            InitializeAppCfg();

            InitializeNewProject();

            GetLevelPermissions();

            ApplyStringsForLanguage();

            ApplyUserPermissions();

            m_CurrentImageMCX = (byte)Shape.TShapeModel.smMCX08M;
            SelectImageMCX(m_CurrentImageMCX);

            LandeTec.Utils.SetMenuVisibility(MenuItemVersionHistory, false);

            // When hosted in design mode, the file-handling menus, the I/O grids and the model and
            // expansion combos are hidden or disabled, so this host cannot open or save files or
            // change the hardware.
            if (Program.IsRunningIntoDesign)
            {
                LandeTec.Utils.SetMenuVisibility(MenuItemInformation, false);
                LandeTec.Utils.SetMenuVisibility(newProjectToolStripMenuItem, false);
                LandeTec.Utils.SetMenuVisibility(openToolStripMenuItem, false);
                LandeTec.Utils.SetMenuVisibility(saveAsToolStripMenuItem, false);
                LandeTec.Utils.SetMenuVisibility(mnuRecentFiles, false);
                LandeTec.Utils.SetMenuVisibility(mergeToolStripMenuItem, false);

                toolStripButtonAbout.Visible = false;
                toolStripButtonOpen.Visible = false;

                grdVirtualDI.Enabled = false;           // Disable IO controls...
                grdDIConfig.Enabled = false;
                grdVirtualAI.Enabled = false;
                grdAIConfig.Enabled = false;
                grdVirtualAO.Enabled = false;
                grdAOConfig.Enabled = false;
                grdVirtualDO.Enabled = false;
                grdDIConfig.Enabled = false;
                grdVirtualDO.Enabled = false;
                grdDOConfig.Enabled = false;

                comboBoxMcxModel.Enabled = false;
                comboBoxMcxExpansion.Enabled = false;
            }
        }

        /// <summary>
        /// Usefull routine for external applications. If called the window controls are hiden
        /// and the operations are performed passively only in the arguments.
        /// </summary>
        public void SetupForExternalInterface()
        {
            ExternalInterface = true;
            // Clears the argument array and return code, so no earlier command-line arguments or
            // result carry over into the external run.
            args = new string[0];
            RetCode = 0;
        }

        /// <summary>
        /// 
        /// </summary>
        private void LoadLanguagesToListView()
        {
            listViewLanguages.HeaderStyle = ColumnHeaderStyle.None;
            listViewLanguages.Items.Clear();

            // Adds one checkbox row per language, in list order, with its checked state taken from
            // the project.
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                ListViewItem lvi = new ListViewItem(mcxData.LanguageList[i].Name, 0);
                lvi.Checked = mcxData.LanguageList[i].Checked;
                listViewLanguages.Items.Add(lvi);
            }
            if (mcxData.Multilanguages)
            {
                //Check for CV
                if (mcxData.MultilanguagesConversionType == 2 && mcxData.CompileData.FirstLanguageID!=0)
                {
                    mcxData.MultilanguagesConversionType = 3;
                }

                //other types
                if (mcxData.MultilanguagesConversionType == 3)
                {
                    labelLanguageList.Visible = true;
                    panelLanguageList.Visible = true;
                }
                else
                {
                    labelLanguageList.Visible = false;
                    panelLanguageList.Visible = false;
                }
                checkBoxMultiLang.Checked = true;
                // The multilanguage checkbox is disabled in both branches, so it only shows the
                // project's setting.
                checkBoxMultiLang.Enabled = false;
            }
            else
            {
                labelLanguageList.Visible = false;
                panelLanguageList.Visible = false;
                checkBoxMultiLang.Checked = false;
                checkBoxMultiLang.Enabled = false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        private void ReadDeviceSettingsFromIni()
        {
            string section = string.Empty, key = string.Empty, definition = string.Empty;
            DeviceSettings newDevice;
            string[] arr;

            // read regular models...supported ALWAYS read from devices.ini
            string defaultMCXModel = "mcx20b;mcx15b;mcx08m;mcx08m2;mcx06d;mcx06c;lcx06c;lcx06d;mcx061v;mcx152v;cstfr1;cstpmc;cstpcc";
            string defaultExpansion = "exc06d;mcx08m;mcx08m2;mcx15b;mcx20b";

            // Both lists are cleared first, so calling this again rebuilds them instead of
            // appending duplicates.
            m_DeviceSettingList.Clear();
            m_ExpansionSettingList.Clear();
            INIFile SettingFile = new INIFile(m_CurrentWorkDirectory + "\\Devices.ini");
            section = "MCXSHAPE"; key = "Devices";
            definition = SettingFile.Read(section, key, defaultMCXModel);
            
           
            arr = definition.Split(';');                            //Read from ini file MCX Model and Expansion code list
            // When this machine check succeeds, the device names come from the device-info loader
            // reading the same Devices.ini, and the Devices key result is discarded.
            if (Dorrevia.IsDorreviaPC())
            {
                TMCXDevicesInfo devicesInfo = new TMCXDevicesInfo();
                devicesInfo.LoadDevicesIni(SettingFile.FilePath);
                arr = new string[devicesInfo.DevicesList.Count];
                for (int i = 0; i < devicesInfo.DevicesList.Count; i++)
                {
                    arr[i] = devicesInfo.DevicesList[i].Name;
                }
            }
            for (int i = 0; i < arr.Length; i++)
            {
                newDevice = new DeviceSettings();
                // Codes are uppercased and each is used as the ini section name, so "mcx08m" is
                // read from section "MCX08M".
                newDevice.Code = arr[i].ToUpper();

                section = newDevice.Code;
                newDevice.ReadDeviceSettingsFromIni(m_CurrentWorkDirectory + "\\Devices.ini", section);
                m_DeviceSettingList.Add(newDevice);                 //Add to DeviceList
            }

            section = "MCXSHAPE"; key = "Expansions";
            definition = SettingFile.Read(section, key, defaultExpansion);
            // A placeholder expansion with code and description "NO" and zero AI, AO, DI and DO
            // goes in first, so the expansion combo always offers "no expansion" at index 0.
            newDevice = new DeviceSettings();
            newDevice.Code = "NO";
            newDevice.AINumber = 0;
            newDevice.AONumber = 0;
            newDevice.DINumber = 0;
            newDevice.DONumber = 0;
            newDevice.Description = "NO";
            m_ExpansionSettingList.Add(newDevice);              //ALWAYS add NO device 

            // Each expansion code is read from its own section, in the same way as the device loop
            // above.
            arr = definition.Split(';');
            for (int i = 0; i < arr.Length; i++)
            {
                newDevice = new DeviceSettings();
                newDevice.Code = arr[i].ToUpper();

                section = newDevice.Code;
                newDevice.ReadDeviceSettingsFromIni(m_CurrentWorkDirectory + "\\Devices.ini", section);
                m_ExpansionSettingList.Add(newDevice);          //Add to ExpansionList
            }
        }

        /// <summary>
        /// If MCX model is not present in list, try to recover information in Devices.ini file and works as own file
        /// </summary>
        /// <param name="modelcode">Code of MCX model</param>
        /// <returns></returns>
        private bool FindDeviceInIni(string modelcode)
        {
            // Adds the model to m_DeviceSettingList only when reading its section reports success;
            // otherwise the list is left as it was and false is returned.
            DeviceSettings settings = new DeviceSettings();
            if (settings.ReadDeviceSettingsFromIni(m_CurrentWorkDirectory + "\\Devices.ini", modelcode))
            {
                m_DeviceSettingList.Add(settings);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 
        /// </summary>
        private void LoadDeviceAndExpansionCombo()
        {
            // The flag stays true while the combo is cleared, refilled and given its
            // SelectedIndex, so code that checks it can tell this programmatic selection change
            // from a user's.
            m_IsLoadingDeviceCombo = true;
            comboBoxMcxModel.Items.Clear();
            if (m_DeviceSettingList.Count > 0)
            {
                bool IsDevicePresent = false;
                for (int i = 0; i < m_DeviceSettingList.Count; i++)
                {
                    comboBoxMcxModel.Items.Add(m_DeviceSettingList[i].Code);
                    //Check if MCX Model of mcxdata is present by list, if not try to recover in Devices.ini file
                    if (mcxData != null)
                    {
                        if (m_DeviceSettingList[i].Code == mcxData.MCXModel)
                        {
                            IsDevicePresent = true;
                        }
                    }
                    else        //if mcxData is null it's the firs execution
                    {
                        IsDevicePresent = true;
                    }
                }

                // Not found device...check it ini.
                if (!IsDevicePresent)
                {
                    if (FindDeviceInIni(mcxData.MCXModel)) comboBoxMcxModel.Items.Add(mcxData.MCXModel);
                }

                // Selection always falls back to the first entry, even when the project's model
                // was just appended.
                comboBoxMcxModel.SelectedIndex = 0;
            }
            m_IsLoadingDeviceCombo = false;

            m_IsLoadingExpansionCombo = true;
            comboBoxMcxExpansion.Items.Clear();
            if (m_ExpansionSettingList.Count > 0)
            {
                for (int i = 0; i < m_ExpansionSettingList.Count; i++)
                {
                    comboBoxMcxExpansion.Items.Add(m_ExpansionSettingList[i].Code);
                }
                // Index 0 is the "NO" placeholder, so after a reload the expansion is reset to
                // none.
                comboBoxMcxExpansion.SelectedIndex = 0;
            }
            m_IsLoadingExpansionCombo = false;
        }

        /// <summary>
        /// 
        /// </summary>
        private void frmOne_Resize(object sender, EventArgs e)
        {
            // The window is held at 1020 by 728 or larger, and the children are sized from it; for
            // example, a width of 1300 gives tabControlMcx 1276 and splitContainerMenu 1266.
            if (this.Width < 1020) this.Width = 1020;
            if (this.Height < 728) this.Height = 728;

            tabControlMcx.Width = this.Width - 24;
            tabControlMcx.Height = this.Height - tabControlMcx.Top - 64;

            splitContainerMenu.Width = tabControlMcx.Width - 10;
            splitContainerMenu.Height = tabControlMcx.Height - 28;

            dataGridViewAlarms.Width = tabControlMcx.Width - 14;
            dataGridViewAlarms.Height = tabControlMcx.Height - 32;

            dataGridViewFunctionalities.Width = tabControlMcx.Width - 14;
            dataGridViewFunctionalities.Height = tabControlMcx.Height - 32;
        }

        /// <summary>
        /// 
        /// </summary>
        private void frmOne_FormClosing(object sender, FormClosingEventArgs e)
        {
            // With one menu entry or fewer there is no valid project, so closing never prompts or
            // saves and only the local settings are stored.
            if (mcxData.MenuList.Count > 1)
            {
                m_ProjectToSave = false;
                if (SaveAndExit) m_ProjectToSave = true;
                else if (!CommandlineMode)
                {
                    m_ProjectToSave = CheckIfYouNeedToSaveMcxs();

                    if (m_ProjectToSave)
                    {
                        DialogResult result = MessageBox.Show("Do you want to save before exiting?", "MCXShape", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            m_ProjectToSave = true;
                        }
                        else if (result == DialogResult.No)
                        {
                            m_ProjectToSave = false;
                        }
                        else if (result == DialogResult.Cancel)
                        {
                            m_ProjectToSave = false;
                            e.Cancel = true;
                            return;
                        }
                    }
                }

                if (m_ProjectToSave == true)
                {
                    SaveXmlFile();
                }
            }

            if (!CommandlineMode)
            {
                SaveKeyLocalMachine();          // save user setting on local machine
            }
        }

        private void SelectImageMCX(byte index)
        {
            // Models without a case here leave the previous image and label on screen.
            switch (index)
            {
                case (byte)Shape.TShapeModel.smMCX06C:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.MCX06C1;
                    labelMCX.Text = "- MCX06C -";
                    break;
                case (byte)Shape.TShapeModel.smMCX06D:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.MCX06D1;
                    labelMCX.Text = "- MCX06D -";
                    break;
                case (byte)Shape.TShapeModel.smMCX08M:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.MCX08M;
                    labelMCX.Text = "- MCX08 -";
                    break;
                case (byte)Shape.TShapeModel.smMCX15B:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.MCX15B;
                    labelMCX.Text = "- MCX15 -";
                    break;
                case (byte)Shape.TShapeModel.smMCX20B:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.MCX20B;
                    labelMCX.Text = "- MCX20 -";
                    break;
                case (byte)Shape.TShapeModel.smLCX06C:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.LCX06C1;
                    labelMCX.Text = "- LCX06C -";
                    break;
                case (byte)Shape.TShapeModel.smMCX061V:
                    pictureBoxMCX.Image = MCXShape.Properties.Resources.MCX061V;
                    labelMCX.Text = "- MCX061V -";
                    break;
            }
        }

        #region MENU CONTROLS ================================================================================
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenXmlFile();
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The same one-entry test as in FormClosing blocks saving an empty project.
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else SaveXmlFile();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAsXmlFile();
        }

        private void mergeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else MergeXmlFile();
        }

        private void newProjectToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Answering No leaves the current project untouched; nothing is saved before it is
            // replaced.
            DialogResult result = MessageBox.Show("Do you want to create a new project?", "MCXShape", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No) return;

            LoadNewEmptyProject();
        }

        /// <summary>
        /// 
        /// </summary>
        public void LoadNewEmptyProject()
        {
            tabControlMcx.SelectedIndex = 0;
            this.Refresh();
            Thread.Sleep(1);
            // The form state is reset and the file path cleared before the new data is created, so
            // a later Save goes to Save As.
            InitializeNewProject();
            m_CurrentXmlFile = string.Empty;
            ShapeInterface_v2 si = ShapeInterface_v2.CreateNewMCXS();
            // When CreateNewMCXS returns null, only the reset above and the string refresh below
            // apply, and the permission level stays as it was.
            if (si != null)
            {
                mcxData = si.mcxData;

                m_CurrentDescriptionLanguage = mcxData.SelectedLanguage;

                LoadLanguagesToListView();

                DrawMcxData();

                // A newly created project is always edited at Developer level.
                m_PermissionLevel = PermissionLevelEnum.Developer;
                ApplyUserPermissions();
            }

            ApplyStringsForLanguage();
        }


        #region IMPORT ======================================================================================
        /// <summary>
        /// Import a Compile Batch File, like classic MCXShape conversion form V1 to V2
        /// 
        /// </summary>
        private void ImportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog OpenFile = new OpenFileDialog();
            OpenFile.InitialDirectory = m_CurrentCompilePath;
            OpenFile.Filter = "XLS files (*.XLS)|*.XLS";
            OpenFile.FilterIndex = 2;
            OpenFile.RestoreDirectory = true;
            if (OpenFile.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;       //MCXShape slow down
                this.Refresh();
                Thread.Sleep(1);
                // ImportXls signals failure with a negative value; only -1 and -2 have messages,
                // and any other negative value just restores the cursor.
                int error = ImportXls(OpenFile.FileName);
                if (error < 0)
                {
                    this.Cursor = Cursors.Default;
                    if (error == -1)
                        MessageBox.Show("Import is not successful!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else if (error == -2)
                        MessageBox.Show("File MCXShapAppCfg.xml not found: import is not possible!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    // After a successful import the data is converted and written at once to the
                    // current project path, then the UI is redrawn.
                    CheckAndConvertMcxData();

                    SaveClassToXml(m_CurrentXmlFile);

                    ApplyStringsForLanguage();

                    DrawMcxData();

                    this.Cursor = Cursors.Default;

                    MessageBox.Show("Import successfully completed!");
                }
            }
        }
        #endregion






        /// <summary>
        /// 
        /// </summary>
        private void OpenXmlFile()
        {
            OpenFileDialog OpenFile = new OpenFileDialog();
            OpenFile.InitialDirectory = m_CurrentCompilePath;
            OpenFile.Filter = "MCX Shape files (*.mcxs)|*.mcxs|XML files (*.XML)|*.XML";
            OpenFile.FilterIndex = 1;
            OpenFile.RestoreDirectory = true;
            if (OpenFile.ShowDialog() == DialogResult.OK)
            {
                string fileName = OpenFile.FileName;
                // A nonzero result from LoadProjectFile means the load was refused, so the working
                // directory and the recent-files list are only updated for files that loaded.
                if (LoadProjectFile(fileName) != 0) return;
                System.Environment.CurrentDirectory = Path.GetDirectoryName(Path.GetFullPath(fileName));
                Program.GlobalConfig.MRUFiles.AddFile(fileName);
            }
        }

        public virtual int LoadProjectFile(string filename)
        {
            tabControlMcx.SelectedIndex = 0;
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            Thread.Sleep(1);
            // Developer mode is cleared before the reset and then set again only when a .cbp file
            // sits next to the project (see CheckIfProjectFileExist), and permissions are applied
            // before any data is loaded.
            Program.RunningAsDeveloper = false;
            InitializeNewProject();

            Program.RunningAsDeveloper = CheckIfProjectFileExist(filename);

            GetLevelPermissions();
            ApplyUserPermissions();

            // A path that does not exist creates a new empty project instead of failing.
            if (File.Exists(filename)) LoadXmlFile(filename);
            else LoadNewEmptyProject();

            // LoadXmlFile keeps its snapshot from before the load-time upgrades, which rewrite
            // parts of every file (GatewayData.EDFGroups). Unless a conversion really rewrote the
            // data, the snapshot is taken again, so an unchanged file is not offered for saving.
            if (File.Exists(filename) && !Program.EnableSaveAfterConversion)
            {
                mcxMemoryLast = new MemoryStream();
                new XmlSerializer(typeof(MCXShapeData)).Serialize(mcxMemoryLast, mcxData);
            }

            // A file rejected by the version check leaves an empty project with no path and
            // returns -1; the dialog is skipped in command-line mode.
            if (CheckMcxShapeVersion(mcxData.McxShapeVersion))
            {
                m_CurrentXmlFile = filename;
                m_CurrentCompilePath = GetDirPathFromFilePath(m_CurrentXmlFile);
            }
            else
            {
                InitializeNewProject();
                m_CurrentXmlFile = string.Empty;
                m_CurrentCompilePath = string.Empty;
                if (!CommandlineMode) MessageBox.Show("File is not compatible whit the current version of MCXShape! Please, install a newer version of MCXShape. Download it from www.dorrevia.com/mcx.", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Cursor = Cursors.Default;
                return (-1);
            }

            // ConvertFromPreviousVersion upgrades mcxData in place; false means the format is too
            // old to convert, handled like the version failure above.
            if (!ConvertFromOlderFormat.ConvertFromPreviousVersion(this, mcxData))
            {
                InitializeNewProject();
                m_CurrentXmlFile = string.Empty;
                m_CurrentCompilePath = string.Empty;
                if (!CommandlineMode) MessageBox.Show("File is not compatible whit the current version of MCXShape! Format is obsolete.", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.Cursor = Cursors.Default;
                return (-1);
            }
            else
            {

                // Files older than 3.00.00 get a dialog. Cancel or No refuse the load. No also
                // starts MCXShapeV2\MCXShape.exe from the program folder, if it exists, with the
                // quoted full path, then exits. Yes copies the original to "<name>_V2.mcxs" beside
                // it, overwriting any earlier copy, and loading continues.
                if (!CommandlineMode && !Program.IsRunningIntoDesign && ConvertFromOlderFormat.GetVersionValue(mcxData.McxShapeVersion, 2) < ConvertFromOlderFormat.GetVersionValue("3.00.00", 2))
                {
                    frmOldVersionCheck frm = new frmOldVersionCheck();
                    frm.MCXShape2Path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + @"\MCXShapeV2" + @"\MCXShape.exe";

                    DialogResult dlg = frm.ShowDialog();
                    if (dlg == DialogResult.Cancel || dlg == DialogResult.No)
                    {
                        InitializeNewProject();
                        m_CurrentXmlFile = string.Empty;
                        m_CurrentCompilePath = string.Empty;

                        if (dlg == DialogResult.No && File.Exists(frm.MCXShape2Path))
                        {
                            Process.Start(frm.MCXShape2Path, "\"" + Path.GetFullPath(filename) + "\"");
                            Application.Exit();
                        }

                        this.Cursor = Cursors.Default;
                        return (-1);
                    }
                    else if (dlg == DialogResult.Yes)
                    {
                        string dataPath = string.Empty;
                        dataPath = Path.GetDirectoryName(Path.GetFullPath(filename));
                        string newFilename = dataPath + @"\" + Path.GetFileNameWithoutExtension(Path.GetFullPath(filename)) + "_V2.mcxs";
                        File.Copy(Path.GetFullPath(filename), newFilename, true);
                    }
                }
                else if (!CommandlineMode && !Program.IsRunningIntoDesign && ConvertFromOlderFormat.GetVersionValue(mcxData.McxShapeVersion, 2) < ConvertFromOlderFormat.GetVersionValue("3.11.00", 2))
                {
                    if (!Program.CommandLineMode)
                    {
                        DialogResult result = MessageBox.Show("Attention please! You trying to load and convert a MCXShape file created with a older version of MCXShape! Do you want to continue?", "Attention!", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        if (result == DialogResult.No)
                        {
                            InitializeNewProject();
                            m_CurrentXmlFile = string.Empty;
                            m_CurrentCompilePath = string.Empty;
                            this.Cursor = Cursors.Default;
                            return (-1);
                        }
                        else if (result == DialogResult.Yes)
                        {
                            double val;
                            string dataPath = string.Empty;
                            string oldVersionString = string.Empty;
                            // The backup name uses the version value divided by 10000 with two
                            // decimals; a value of 31000 gives 3.1 and "<name>_V3.10.mcxs".
                            // Replacing commas with dots keeps the name the same in cultures that
                            // use a decimal comma.
                            val = ConvertFromOlderFormat.GetVersionValue(mcxData.McxShapeVersion, 2) / 10000.0;
                            string filePath = string.Empty;
                            filePath = Path.GetDirectoryName(Path.GetFullPath(filename));
                            string newFilename = filePath + @"\" + Path.GetFileNameWithoutExtension(Path.GetFullPath(filename)) + "_V" + val.ToString("0.00").Replace(",", ".") + ".mcxs";
                            File.Copy(Path.GetFullPath(filename), newFilename, true);
                        }
                    }
                }

                //align param id and variable/control id together
                ValidateProjectData(mcxData);

                //in case of CSTxxx old releases, generate template code and save file
                if (CheckGatewayTemplateConfigFile(filename)) SaveXmlFile();

                ApplyStringsForLanguage();

                // Whether parameter Modbus addresses can be reset follows the project flag; the
                // alarm reset item is always hidden after a load.
                toolStripMenuItemResetModbusAddressForParameters.Enabled = mcxData.ParameterModbusAddressEditable;
                toolStripMenuItemResetModbusAddressForAlarms.Visible = false;

                // Permissions are applied again because the loaded and converted data may change
                // what they allow.
                GetLevelPermissions();
                ApplyUserPermissions();

                this.Cursor = Cursors.Default;
                return 0;
            }

        }

        /// <summary>
        /// For old release without paramID
        /// </summary>
        /// <param name="mcxData">MCX data</param>
        private void ValidateProjectData(MCXShapeData mcxData)
        {
            // mp becomes one more than the highest ParamID, then every ID below 1 gets the next
            // free number in list order; IDs 3, 0, 5, -1 become 3, 6, 5, 7, and already valid IDs
            // never change.
            int mp = 1;
            foreach (Parameter p in mcxData.ParamList)
                if (p.ParamID >= mp) mp = p.ParamID + 1;
            foreach (Parameter p in mcxData.ParamList)
                if (p.ParamID < 1) p.ParamID = mp++;
        }


        /// <summary>
        /// Compares the current data, serialized to XML, byte by byte with the last stored snapshot
        /// in mcxMemoryLast. Any difference means there are unsaved changes. With no valid project
        /// it returns false; a valid project never loaded or saved (no snapshot) needs saving.
        /// </summary>
        public virtual bool CheckIfYouNeedToSaveMcxs()
        {
            if (mcxData.MenuList.Count <= 1) return false;
            if (mcxMemoryLast == null) return true;

            bool newToSave = false;
            // GetMcxDataClass runs here as it does in SaveProjectFile, so the comparison
            // serializes mcxData after the same step as a save.
            GetMcxDataClass();
            XmlSerializer serializer = new XmlSerializer(typeof(MCXShapeData));
            // mcxMemoryCurr is replaced on every call; only mcxMemoryLast serves as the reference.
            mcxMemoryCurr = new MemoryStream();
            serializer.Serialize(mcxMemoryCurr, mcxData);
            byte[] byteArr1 = mcxMemoryCurr.GetBuffer();
            byte[] byteArr2 = mcxMemoryLast.GetBuffer();
            if (byteArr1.Length != byteArr2.Length)
                return true;
            if (byteArr1.Length == byteArr2.Length)
                for (int i = 0; i < byteArr1.Length; i++)
                {
                    if (byteArr1[i] != byteArr2[i])
                    {
                        newToSave = true;
                        break;
                    }
                }
            return newToSave;
        }

        public virtual void SaveProjectFile(string filename)
        {
            // The thread culture is set back to Program.OriginalCurrentCulture before anything is
            // written.
            System.Threading.Thread.CurrentThread.CurrentCulture = Program.OriginalCurrentCulture;

            GetMcxDataClass();
            // The file is written in this version's format, converted projects included.
            mcxData.McxShapeVersion = Program.ProgramVer;
            // Descriptions are filled in before writing, and DrawMcxData then redraws the form
            // from the saved data.
            ConvertFromOlderFormat.FixMissingDescriptions(mcxData);
            SaveClassToXml(filename);
            DrawMcxData();
        }

        private bool CheckIfProjectFileExist(string mcxs_file)
        {
            // Looks for *.cbp files in the project's folder, then its BIN and App subfolders, and
            // stops at the first hit; for "D:\p\x.mcxs" it checks D:\p, D:\p\BIN and D:\p\App.
            FileInfo fi = new FileInfo(mcxs_file);

            if (fi.Directory.Exists)
                if (fi.Directory.GetFiles("*.cbp").Length != 0) return true;

            DirectoryInfo di = new DirectoryInfo(fi.DirectoryName + "\\BIN");
            if (di.Exists)
                if (di.GetFiles("*.cbp").Length != 0) return true;

            di = new DirectoryInfo(fi.DirectoryName + "\\App");
            if (di.Exists)
                if (di.GetFiles("*.cbp").Length != 0) return true;

            return false;
        }

        private void SaveXmlFile()
        {
            if (m_CurrentXmlFile == string.Empty)
            {
                SaveAsXmlFile();
            }
            else
            {
                bool converted = false;
                string oldFile = string.Empty;
                this.Cursor = Cursors.WaitCursor;       //MCXShape slow down
                this.Refresh();
                Thread.Sleep(1);

                //Convert XML type file in MCXS
                if (GetExtFromFileDirPath(m_CurrentXmlFile).ToUpper() == "XML")
                {
                    converted = true;
                    oldFile = m_CurrentXmlFile;
                    int size = m_CurrentXmlFile.Length;
                    m_CurrentXmlFile = m_CurrentXmlFile.Substring(0, size - 3) + "mcxs";
                    MessageBox.Show("The current file (xml type) has been renamed to MCX Shape file (mcxs type)!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                SaveProjectFile(m_CurrentXmlFile);

                // The old .xml file is deleted only after SaveProjectFile returns, so an exception
                // while writing leaves the original in place.
                if (converted)
                {
                    FileInfo oldFileInfo = new FileInfo(oldFile);
                    oldFileInfo.Delete();
                }

                ApplyStringsForLanguage();

                this.Cursor = Cursors.Default;
            }
        }

        private void SaveAsXmlFile()
        {
            string saveFileName;
            SaveFileDialog SaveFile = new SaveFileDialog();
            SaveFile.Filter = "MCX Shape files (*.mcxs)|*.mcxs";
            SaveFile.FilterIndex = 2;
            SaveFile.RestoreDirectory = true;
            // Cancelling the dialog changes nothing; the current path and compile folder are
            // updated only after the new file has been written.
            if (SaveFile.ShowDialog() == DialogResult.OK)
            {
                this.Cursor = Cursors.WaitCursor;       //MCXShape slow down
                this.Refresh();
                Thread.Sleep(1);

                saveFileName = SaveFile.FileName;

                SaveProjectFile(saveFileName);
                m_CurrentXmlFile = saveFileName;

                m_CurrentCompilePath = GetDirPathFromFilePath(m_CurrentXmlFile);

                ApplyStringsForLanguage();

                this.Cursor = Cursors.Default;
            }
        }

        #region HELP CONTROLS ================================================================================
        private void MenuItemHelp_Click(object sender, EventArgs e)
        {
            try
            {
                Process myProcess = new Process();
                myProcess.EnableRaisingEvents = false;
                // Opens the help PDF through the shell's file association; a missing file or
                // viewer ends up in the catch and is reported in a message box.
                myProcess.StartInfo.FileName = m_CurrentWorkDirectory + @"\Help\MCXShape_Help.pdf";
                myProcess.StartInfo.Arguments = "";
                myProcess.Start();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        private void MenuItemVersionHistory_Click(object sender, EventArgs e)
        {
            try
            {
                Process myProcess = new Process();
                myProcess.EnableRaisingEvents = false;
                // Opens the version history page from the program folder in the same way as the
                // help file.
                myProcess.StartInfo.FileName = m_CurrentWorkDirectory + @"\MCXShapeVersionHistory.html";
                myProcess.StartInfo.Arguments = "";
                myProcess.Start();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
        }

        private void MenuItemInformation_Click(object sender, EventArgs e)
        {
            Form infoForm = new frmAbout();
            infoForm.ShowDialog();
        }

        private void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            OpenXmlFile();
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                // Moving focus to textBoxAppName first takes focus away from the control being
                // edited, so an edit that a control applies when it loses focus is in place before
                // saving.
                textBoxAppName.Select();
                SaveXmlFile();
            }
        }

        private void toolStripButtonAbout_Click(object sender, EventArgs e)
        {
            Form infoForm = new frmAbout();
            infoForm.ShowDialog();
        }

        private void toolStripButtonHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Help: work in progress...");
        }

        private void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            // Shares the report routine with the other print paths, called here with fixed
            // arguments.
            ReportPrintProcedure(5, 0, false);
        }

        #endregion

        #endregion

        #endregion
    }
}
