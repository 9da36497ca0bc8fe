/*
 * The main window's remaining pieces: start-up and command line, user settings, the small helpers
 * the other pieces call (language codes, paths, versions, read-back of the grids into mcxData,
 * project upgrades), the drawing helpers for functionalities and parameter appearance, printing,
 * and the handlers the designer wires for the menu tree, the parameter, alarm and functionality
 * grids and the File, View and Tools menus. Handlers that change the model redraw the grid or tree
 * that shows it; alarm handlers read the grid back into AlarmList first, since nothing else does.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using LandeTec;

namespace MCXShape
{
    public partial class frmOne : Form
    {
        #region Start-up and user settings

        /// <summary>
        /// Settings kept for the user between sessions: the last compile folder and the compile
        /// batch file name, which nothing else stores.
        /// </summary>
        public class TUserSettings
        {
            public string CompilePath = string.Empty;
            public string CompileBatchFileName = string.Empty;
        }

        /// <summary>
        /// The user settings file: UserSettings.xml in a folder named after the program under the
        /// user's application-data folder.
        /// </summary>
        private static string UserSettingsFile
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Program.ProgramName), "UserSettings.xml");
            }
        }

        /// <summary>
        /// Reads the user settings; a missing or unreadable file leaves the defaults.
        /// </summary>
        private void ReadKeyLocalMachine()
        {
            TUserSettings settings = Utils.LoadXMLParams<TUserSettings>(UserSettingsFile, new TUserSettings());
            m_CurrentCompilePath = settings.CompilePath ?? string.Empty;
            m_OptionsCompileBatchFileName = settings.CompileBatchFileName ?? string.Empty;
        }

        /// <summary>
        /// Writes the user settings, creating their folder when needed. A failed write is ignored.
        /// </summary>
        private void SaveKeyLocalMachine()
        {
            TUserSettings settings = new TUserSettings();
            settings.CompilePath = m_CurrentCompilePath;
            settings.CompileBatchFileName = m_OptionsCompileBatchFileName;
            try
            {
                Utils.EnsureFilePathExist(UserSettingsFile);
                Utils.SaveXMLParams(UserSettingsFile, settings);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Start-up: fills the recent-files menu (again each time the File menu opens, so files
        /// added meanwhile show), checks for a new version and opens the project file named on the
        /// command line, unless SetupForExternalInterface emptied it. A rejected file sets RetCode
        /// to 1.
        /// </summary>
        private void frmOne_Load(object sender, EventArgs e)
        {
            MenuFile.DropDownOpening += delegate { FillRecentFilesMenu(); };
            FillRecentFilesMenu();

            if (!Program.IsRunningIntoDesign)
                NewVersionHelper.CheckNewVersion(false, delegate(bool notify, TWebVersionChecker version)
                {
                    if (NewVersionHelper.HaveNewVersion())
                        MessageBox.Show("New version available: " + version.VersionStr, Program.ProgramName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                });

            if (!ExternalInterface && args != null && args.Length > 0)
            {
                LoadFileFromCommandLine = args[0];
                if (LoadProjectFile(LoadFileFromCommandLine) < 0)
                    RetCode = 1;
                else
                {
                    System.Environment.CurrentDirectory = Path.GetDirectoryName(Path.GetFullPath(LoadFileFromCommandLine));
                    Program.GlobalConfig.MRUFiles.AddFile(LoadFileFromCommandLine);
                }
            }

            ApplyStringsForLanguage();
        }

        /// <summary>
        /// One item per recent project, newest first; clicking one opens it.
        /// </summary>
        private void FillRecentFilesMenu()
        {
            mnuRecentFiles.DropDownItems.Clear();
            foreach (string file in Program.GlobalConfig.MRUFiles.Files)
            {
                string fileName = file;
                mnuRecentFiles.DropDownItems.Add(fileName, null, delegate { OpenRecentFile(fileName); });
            }
        }

        /// <summary>
        /// Opens a project picked from the recent-files menu, the same way File > Open does.
        /// </summary>
        private void OpenRecentFile(string fileName)
        {
            if (LoadProjectFile(fileName) < 0) return;
            System.Environment.CurrentDirectory = Path.GetDirectoryName(Path.GetFullPath(fileName));
            Program.GlobalConfig.MRUFiles.AddFile(fileName);
        }

        /// <summary>
        /// Shows the program and project in the caption and makes the trees show descriptions in
        /// the current language; the menu tree is reloaded when its language changes.
        /// </summary>
        private void ApplyStringsForLanguage()
        {
            this.Text = Program.ProgramName + " " + Program.ProgramVer + (string.IsNullOrEmpty(m_CurrentXmlFile) ? "" : " - " + m_CurrentXmlFile);

            string code = GetLanguageCode(m_CurrentDescriptionLanguage);
            tvEnums.LanguageCode = code;
            tvQuickSettings.LanguageCode = code;
            if (tvMenuTree.LanguageCode != code)
            {
                tvMenuTree.LanguageCode = code;
                tvMenuTree.Refresh();
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Code of the project language at index i, e.g. "EN".
        /// </summary>
        private string GetLanguageCode(int i)
        {
            return mcxData.LanguageList[i].Code;
        }

        private bool DirectoryExist(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Folder part of a file path, e.g. "C:\P\app.mcxs" gives "C:\P". Both '\' and '/' count
        /// as separators; a bare file name gives an empty string.
        /// </summary>
        private string GetDirPathFromFilePath(string filePath)
        {
            int i = filePath.LastIndexOfAny(new char[] { '\\', '/' });
            return (i >= 0) ? filePath.Substring(0, i) : string.Empty;
        }

        /// <summary>
        /// File name part of a path, e.g. "C:\P\app.xls" gives "app.xls".
        /// </summary>
        private string GetFileFromFileDirPath(string filePath)
        {
            return filePath.Substring(filePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
        }

        /// <summary>
        /// Extension without the dot, e.g. "app.XML" gives "XML"; a name without one gives "".
        /// </summary>
        private string GetExtFromFileDirPath(string filePath)
        {
            string name = GetFileFromFileDirPath(filePath);
            int i = name.LastIndexOf('.');
            return (i >= 0) ? name.Substring(i + 1) : string.Empty;
        }

        /// <summary>
        /// The path without the extension, e.g. "C:\P\app.xls" gives "C:\P\app".
        /// </summary>
        private string RemoveExtFromFileDirPath(string filePath)
        {
            string ext = GetExtFromFileDirPath(filePath);
            return (ext.Length > 0 || filePath.EndsWith(".")) ? filePath.Substring(0, filePath.Length - ext.Length - 1) : filePath;
        }

        /// <summary>
        /// False when the file was written by a newer program (major and minor compared).
        /// </summary>
        private bool CheckMcxShapeVersion(string version)
        {
            return ConvertFromOlderFormat.GetVersionValue(version, 2) <= ConvertFromOlderFormat.GetVersionValue(Program.ProgramVer, 2);
        }

        private bool IsMultilanguageForCompiling()
        {
            return mcxData.Multilanguages;
        }

        /// <summary>
        /// Normalises a Min or Max text from the grid: a number is kept, and the label of exactly
        /// one parameter becomes that parameter's variable name (the reverse of
        /// ConversionBasic.FormatParameterValue). Anything else is kept as typed.
        /// </summary>
        private string CheckParameterValue(string value)
        {
            string s = value.Trim();
            double d;
            if (s == string.Empty || Double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out d))
                return s;

            List<Parameter> found = mcxData.ParamList.FindAll(p => p.Label == s);
            return (found.Count == 1) ? found[0].VariableName : s;
        }

        /// <summary>
        /// Adds a menu to the data under parentId. A menu without an ID gets the next free one and
        /// one without a variable name gets "Menu_&lt;label&gt;_&lt;id&gt;"; its translations are
        /// sized to the project languages.
        /// </summary>
        public static void AddMenu(MCXShapeData data, MenuElement menu, int parentId)
        {
            if (menu.MenuID == 0) menu.MenuID = FindNextAvailableMenuIndex(data);
            if (string.IsNullOrEmpty(menu.VariableName)) menu.VariableName = "Menu_" + menu.Label + "_" + menu.MenuID;
            menu.ParentID = parentId;
            ConvertFromOlderFormat.FixLanguageList(data, menu.Description, ref menu.LanguageDescriptionList);
            data.MenuList.Add(menu);
        }

        #endregion

        #region Project data

        /// <summary>
        /// Copies what the user changed on screen into mcxData: application texts, model,
        /// languages to compile, functionalities and the alarm grid. Open edits are ended first.
        /// </summary>
        private void GetMcxDataClass()
        {
            dataGridViewParam.EndEdit();
            dataGridViewAlarms.EndEdit();
            dataGridViewFunctionalities.EndEdit();

            mcxData.AppName = textBoxAppName.Text;
            mcxData.AppVersion = textBoxAppVersion.Text;
            mcxData.AppDescription = textBoxAppDescription.Text;
            UpdateMCXModelExp();

            for (int i = 0; i < listViewLanguages.Items.Count && i < mcxData.LanguageList.Count; i++)
                mcxData.LanguageList[i].Checked = listViewLanguages.Items[i].Checked;

            GetMcxData_Functionalities();

            foreach (DataGridViewRow row in dataGridViewAlarms.Rows)
            {
                Alarm alarm = row.Tag as Alarm;
                if (alarm != null)
                    ReloadAlarmRowData(row, alarm);
            }
        }

        /// <summary>
        /// Text of a grid cell when it no longer shows what was drawn into it (shown), otherwise
        /// null, so values the user did not touch keep their stored form.
        /// </summary>
        private static string ChangedCellText(DataGridViewRow row, int col, string shown)
        {
            object v = row.Cells[col].Value;
            string s = (v == null) ? string.Empty : v.ToString();
            return (s == (shown ?? string.Empty)) ? null : s;
        }

        /// <summary>
        /// Writes one alarm row back into its alarm, column by column as DrawAlarmGrid fills it.
        /// </summary>
        private void ReloadAlarmRowData(DataGridViewRow row, Alarm alarm)
        {
            string s;
            if ((s = ChangedCellText(row, ALM_COL_LABEL_ID, alarm.Label)) != null) alarm.Label = s;
            if ((s = ChangedCellText(row, ALM_COL_DESCR_ID, alarm.Description)) != null) alarm.Description = s;
            if ((s = ChangedCellText(row, ALM_COL_ENABLE_ID, ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.AlarmEnabled, 0))) != null) alarm.AlarmEnabled = CheckParameterValue(s);
            if ((s = ChangedCellText(row, ALM_COL_RESET_TYPE_ID, ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.ResetType, 0))) != null) alarm.ResetType = CheckParameterValue(s);
            if ((s = ChangedCellText(row, ALM_COL_SEMIAUTO_PERIOD_ID, ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.SemiAutoPeriod, 0))) != null) alarm.SemiAutoPeriod = CheckParameterValue(s);
            if ((s = ChangedCellText(row, ALM_COL_STURTUP_DELAY_ID, ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.StartupDelay, 0))) != null) alarm.StartupDelay = CheckParameterValue(s);
            if ((s = ChangedCellText(row, ALM_COL_STEADY_DELAY_ID, ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.SteadyDelay, 0))) != null) alarm.SteadyDelay = CheckParameterValue(s);

            alarm.ActiveWithUnitOff = Convert.ToBoolean(row.Cells[ALM_COL_ACTIVE_IN_OFF_ID].Value);
            alarm.AlarmRele = Convert.ToBoolean(row.Cells[ALM_COL_ALARM_RELAY_ID].Value);
            alarm.WarningRele = Convert.ToBoolean(row.Cells[ALM_COL_WARNING_RELAY_ID].Value);
            alarm.Buzzer = Convert.ToBoolean(row.Cells[ALM_COL_BUZZER_ID].Value);

            if ((s = ChangedCellText(row, ALM_COL_DEPENDENCE_ID, alarm.Dependence)) != null) alarm.Dependence = s;
            if ((s = ChangedCellText(row, ALM_COL_VARIABLE_NAME_ID, alarm.VariableName)) != null)
                mcxs_v2.UpdateVariableName(mcxs_v2.GetItemByName(alarm.VariableName), s, true);

            // The circuit columns are filled only for application types 0 and 1.
            if (mcxData.ApplicationType <= 1)
            {
                DataGridViewComboBoxCell c = (DataGridViewComboBoxCell)row.Cells[ALM_COL_CIRCUIT_SYSTEM_ID];
                if (c.Value != null && c.Items.IndexOf(c.Value) >= 0) alarm.CircuitOrSystem = (byte)c.Items.IndexOf(c.Value);
                if (row.Cells[ALM_COL_COMPRESSORS_ID].Value != null) alarm.Compressors = (string)row.Cells[ALM_COL_COMPRESSORS_ID].Value;
                if (row.Cells[ALM_COL_FAN_PUMP_EVAPORATOR_ID].Value != null) alarm.FanOrPumpEvap = (string)row.Cells[ALM_COL_FAN_PUMP_EVAPORATOR_ID].Value;
                if (row.Cells[ALM_COL_FAN_PUMP_CONDENSER_ID].Value != null) alarm.FanOrPumpCond = (string)row.Cells[ALM_COL_FAN_PUMP_CONDENSER_ID].Value;
                if (row.Cells[ALM_COL_HEATERS_ID].Value != null) alarm.Heaters = (string)row.Cells[ALM_COL_HEATERS_ID].Value;
            }

            // A number is a fixed priority; any other text is a rule, stored with real variable
            // names.
            string shown = alarm.AlarmPriority.ToString();
            if (!string.IsNullOrEmpty(alarm.DynAlarmPriority))
                ConversionBasic.TranslateRule(mcxs_v2, alarm.DynAlarmPriority, RuleResultEnum.MachineCategory, ref shown);
            if ((s = ChangedCellText(row, colAlarmPriority.Index, shown)) != null)
            {
                int priority;
                if (int.TryParse(s.Trim(), out priority))
                {
                    alarm.AlarmPriority = priority;
                    alarm.DynAlarmPriority = null;
                }
                else
                    alarm.DynAlarmPriority = ConversionBasic.TranslateRule(mcxs_v2, s, (byte)0);
            }

            shown = string.IsNullOrEmpty(alarm.VarList) ? "" : ConversionBasic.TranslateRule(mcxs_v2, alarm.VarList, RuleResultEnum.RawDataString);
            if ((s = ChangedCellText(row, colAlarmInfo.Index, shown)) != null)
                alarm.VarList = ConversionBasic.TranslateRule(mcxs_v2, s, (byte)0);

            if ((s = ChangedCellText(row, AlarmGridColumnNotes.Index, alarm.Notes)) != null) alarm.Notes = s;

            for (int i = 0; i < mcxData.LanguageList.Count && i < alarm.LanguageDescriptionList.Count; i++)
            {
                if ((s = ChangedCellText(row, m_AlarmFirstLanguageCol + i, alarm.LanguageDescriptionList[i].Description)) != null)
                    alarm.LanguageDescriptionList[i].Description = s;
            }
        }

        /// <summary>
        /// Sets the dependence locks from the data: a functionality or parameter with a dependence
        /// rule cannot be switched by hand.
        /// </summary>
        private void InitLockedFromDependence()
        {
            foreach (DefineElement d in mcxData.DefineList)
                d.LockedFromDependence = !string.IsNullOrEmpty(d.Dependence);
            foreach (Parameter p in mcxData.ParamList)
                p.EnablingLocked = !string.IsNullOrEmpty(p.Dependence);
        }

        /// <summary>
        /// Pads a translation list to the project languages and gives its entries the project
        /// language codes by position, as old files kept them without codes.
        /// </summary>
        private static void UpgradeLanguageCodes(MCXShapeData data, List<LanguageDescription> list)
        {
            for (int j = 0; j < data.LanguageList.Count; j++)
            {
                if (j >= list.Count)
                    list.Add(new LanguageDescription() { LanguageID = string.Empty, Description = string.Empty });
                list[j].LanguageID = data.LanguageList[j].Code;
            }
        }

        /// <summary>
        /// Upgrades an old project in mcxData: language codes of menus, parameters, alarms and
        /// strings by position, then missing descriptions.
        /// </summary>
        private void CheckAndConvertMcxData()
        {
            UpgradeLanguageCodesMcxData_Menu();
            foreach (Parameter p in mcxData.ParamList) UpgradeLanguageCodes(mcxData, p.LanguageDescriptionList);
            foreach (Alarm a in mcxData.AlarmList) UpgradeLanguageCodes(mcxData, a.LanguageDescriptionList);
            foreach (DescriptionStructure d in mcxData.GeneralStringsInstance.AppStringList) UpgradeLanguageCodes(mcxData, d.LanguageDescriptionList);
            ConvertFromOlderFormat.FixMissingDescriptions(mcxData);
        }

        /// <summary>
        /// The same upgrade as CheckAndConvertMcxData, on the project being merged.
        /// </summary>
        private void CheckAndConvertMcxMerge()
        {
            foreach (MenuElement m in mcxMerge.MenuList) UpgradeLanguageCodes(mcxMerge, m.LanguageDescriptionList);
            foreach (Parameter p in mcxMerge.ParamList) UpgradeLanguageCodes(mcxMerge, p.LanguageDescriptionList);
            foreach (Alarm a in mcxMerge.AlarmList) UpgradeLanguageCodes(mcxMerge, a.LanguageDescriptionList);
            foreach (DescriptionStructure d in mcxMerge.GeneralStringsInstance.AppStringList) UpgradeLanguageCodes(mcxMerge, d.LanguageDescriptionList);
            ConvertFromOlderFormat.FixMissingDescriptions(mcxMerge);
        }

        /// <summary>
        /// Old CST projects kept their gateway template settings in GatewayTemplateConfig.xml
        /// beside the project. When that file exists and the project's settings differ from it,
        /// they are taken into the project and true is returned, so the caller saves it.
        /// </summary>
        private bool CheckGatewayTemplateConfigFile(string mcxsFile)
        {
            string file = GetDirPathFromFilePath(mcxsFile) + "\\GatewayTemplateConfig.xml";
            if (mcxData.MCXModel == null || !mcxData.MCXModel.ToUpper().StartsWith("CST") || !UsefulFunctions.FileExist(file))
                return false;

            NetBiterTemplate.NetBiterTemplateConfig cfg = Utils.LoadXMLParams<NetBiterTemplate.NetBiterTemplateConfig>(file, null);
            if (cfg == null || Utils.SaveXMLParamsToString(cfg) == Utils.SaveXMLParamsToString(CommonTemplateGenerator.GetGatewayTemplateClass(mcxData)))
                return false;

            mcxData.BaseDIIndex = cfg.BaseDIIndex;
            mcxData.BaseDOIndex = cfg.BaseDOIndex;
            mcxData.BaseAIIndex = cfg.BaseAIIndex;
            mcxData.BaseAOIndex = cfg.BaseAOIndex;
            mcxData.BaseAlarmIndex = cfg.BaseAlarmIndex;
            mcxData.BaseParamIndex = cfg.BaseParamIndex;
            mcxData.DecimalsOnAO = cfg.DecimalsOnAO;
            mcxData.ExportAlarmsAsPackedArray = cfg.ExportAlarmsAsPackedArray;
            mcxData.ExportAlarmsAsPackedArrayRBit = cfg.ExportAlarmsAsPackedArrayRBit;
            mcxData.HideVars.Clear();
            foreach (NetBiterTemplate.THideVar h in cfg.HideVars)
                mcxData.HideVars.Add(new THideVar() { address = h.address, count = h.count });
            mcxData.LonWorksExport.Clear();
            foreach (NetBiterTemplate.TExportedVar x in cfg.LonWorksExport)
                mcxData.LonWorksExport.Add(new TExportedVar() { VariableName = x.VariableName });
            return true;
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Fills the functionalities grid from DefineList, one row per entry in list order (the
        /// order GetMcxData_Functionalities relies on). Entries that are not available or are
        /// locked by a dependence are read-only and grey.
        /// </summary>
        private void DrawFuctionalitiesPage()
        {
            dataGridViewFunctionalities.Rows.Clear();
            foreach (DefineElement d in mcxData.DefineList)
            {
                DataGridViewRow row = dataGridViewFunctionalities.Rows[dataGridViewFunctionalities.Rows.Add(d.Description, d.Enabled, d.Value, d.Name, d.Dependence)];
                row.ReadOnly = !d.Available || d.LockedFromDependence;
                if (row.ReadOnly)
                    row.DefaultCellStyle.ForeColor = TColorTheme.ColorTheme.DisabledParamStyle.ForeColor;
            }
        }

        /// <summary>
        /// Shows which parameters are in use: a parameter whose dependence fails or whose
        /// visibility rule is false is greyed (View > Show unused params grayed out) or hidden
        /// (View > Hide unused params); the others are shown normally.
        /// </summary>
        private void RefreshAppearanceAfterValueEdit()
        {
            foreach (DataGridViewRow row in dataGridViewParam.Rows)
            {
                if (!(row.Tag is int) || (int)row.Tag <= 0) continue;
                Parameter p = mcxData.getParameterFromID((int)row.Tag);
                if (p == null) continue;

                bool used = UsefulFunctions.IsValidForDependence(mcxData, p.Dependence) && UsefulFunctions.IsItemVisible(mcxData, p.Visibility);
                row.Visible = used || !mnuHideUnusedParams.Checked;
                row.DefaultCellStyle.ForeColor = (!used && mnuShowUnusedParamsGrayed.Checked) ? TColorTheme.ColorTheme.DisabledParamStyle.ForeColor : TColorTheme.ColorTheme.NormalParamStyle.ForeColor;
            }
        }

        /// <summary>
        /// Gives read-only columns the theme's read-only back colour. The theme may leave that
        /// colour empty, and then the grid keeps its colours.
        /// </summary>
        private void ApplyReadOnlyColor(DataGridView grid)
        {
            if (TColorTheme.ColorTheme.ReadOnlyCellColor.IsEmpty) return;
            foreach (DataGridViewColumn col in grid.Columns)
                col.DefaultCellStyle.BackColor = col.ReadOnly ? TColorTheme.ColorTheme.ReadOnlyCellColor : Color.Empty;
        }

        #endregion

        #region Print

        /// <summary>
        /// Opens the report of the given frmReport.ReportType for the current project.
        /// </summary>
        private void ReportPrintProcedure(byte reportType, byte reportMode, bool background)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            GetMcxDataClass();
            frmReport report = new frmReport(background);
            report.ReportType = reportType;
            report.ReportMode = reportMode;
            report.mcxDataReport = mcxData;
            report.mcxDataReport_v2 = mcxs_v2;
            report.McxsReportFileName = m_CurrentXmlFile;
            report.ShowDialog(this);
        }

        private void PrintC_toolStripMenu_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(0, 0, false);
        }

        private void PrintD_toolStripMenu_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(1, 0, false);
        }

        private void PrintE_toolStripMenu_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(2, 0, false);
        }

        private void PrintF_toolStripMenu_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(3, 0, false);
        }

        private void PrintG_toolStripMenu_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(4, 0, false);
        }

        private void PrintV_toolStripMenu_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(5, 0, false);
        }

        private void PrintEnum_MenuItem_Click(object sender, EventArgs e)
        {
            ReportPrintProcedure(6, 0, false);
        }

        #endregion

        #region File, View and Tools menus

        private void mnuImportAK2project_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Import of external data is not available.", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Edits the project languages, then re-sizes every translation list to them.
        /// </summary>
        private void mnuEditLanguages_Click(object sender, EventArgs e)
        {
            GetMcxDataClass();
            List<LanguageElement> languages = mcxData.LanguageList;
            if (new frmEditList().EditLanguage(ref languages))
            {
                mcxData.LanguageList = languages;
                ConvertFromOlderFormat.FixMissingDescriptions(mcxData);
                LoadLanguagesToListView();
                DrawMcxData();
            }
        }

        private void mnuEditEDFSettings_Click(object sender, EventArgs e)
        {
            GetMcxDataClass();
            TEditEDFSettings dlg = new TEditEDFSettings();
            dlg.SetMCXData(mcxs_v2);
            dlg.ShowDialog(this);
            DrawMcxData();
        }

        private void mnuEditMUnit_Click(object sender, EventArgs e)
        {
            GetMcxDataClass();
            if (new frmEditList().EditMUnit(mcxData))
                DrawMcxData();
        }

        /// <summary>
        /// Edits the project's custom VR functions (C source) in a plain text window.
        /// </summary>
        private void mnuEditVRFunctions_Click(object sender, EventArgs e)
        {
            string shown = (mcxData.CustomVRFunctions ?? "").Replace("\r\n", "\n").Replace("\n", "\r\n");
            using (Form dlg = new Form())
            {
                TextBox txt = new TextBox() { Multiline = true, AcceptsReturn = true, AcceptsTab = true, WordWrap = false, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Font = new Font(FontFamily.GenericMonospace, 9f), Text = shown };
                Panel buttons = new Panel() { Dock = DockStyle.Bottom, Height = 32 };
                Button btnOk = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button btnCancel = new Button() { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                buttons.Controls.Add(btnOk);
                buttons.Controls.Add(btnCancel);
                dlg.Controls.Add(txt);
                dlg.Controls.Add(buttons);
                dlg.Text = "Edit VR functions";
                dlg.Size = new Size(700, 500);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.CancelButton = btnCancel;
                if (dlg.ShowDialog(this) == DialogResult.OK && txt.Text != shown)
                    mcxData.CustomVRFunctions = txt.Text;
            }
        }

        private void mnuView_DropDownOpening(object sender, EventArgs e)
        {
            mnuShowMLColumns.Checked = Program.GlobalConfig.ShowMLColumn;
            mnuShowLockedParameters.Checked = Program.GlobalConfig.ShowLockedParameters;
            mnuShowCompileResult.Checked = Program.GlobalConfig.ShowCompileResult;
        }

        /// <summary>
        /// Shared by the four View items that change how the grids look; "grayed" and "hide" for
        /// unused parameters exclude each other.
        /// </summary>
        private void mnuShowUnusedParamsGrayed_Click(object sender, EventArgs e)
        {
            if (sender == mnuShowUnusedParamsGrayed && mnuShowUnusedParamsGrayed.Checked) mnuHideUnusedParams.Checked = false;
            if (sender == mnuHideUnusedParams && mnuHideUnusedParams.Checked) mnuShowUnusedParamsGrayed.Checked = false;

            Program.GlobalConfig.ShowMLColumn = mnuShowMLColumns.Checked;
            Program.GlobalConfig.ShowLockedParameters = mnuShowLockedParameters.Checked;

            GetMcxDataClass();
            DrawMcxData();
        }

        private void mnuShowCompileResult_Click(object sender, EventArgs e)
        {
            Program.GlobalConfig.ShowCompileResult = mnuShowCompileResult.Checked;
        }

        private void tabControlMcx_Click(object sender, EventArgs e)
        {
            comboBoxParam.Visible = false;
            // Edits made on the other pages show in the menu tree and parameter grid.
            if (tabControlMcx.SelectedTab == tabPageMenu)
            {
                tvMenuTree.Refresh();
                DrawParameterGrid();
            }
        }

        /// <summary>
        /// Copies the grid that opened the context menu (parameters or alarms) as text.
        /// </summary>
        private void mnuCopyAllToClipboard_Click(object sender, EventArgs e)
        {
            DataGridView grid = Utils.GetContextMenuTarget(sender) as DataGridView;
            if (grid != null)
                DatatGridViewExtensions.CopyAllToClipboard(grid);
        }

        #endregion

        #region Menu tree

        /// <summary>
        /// Selecting a menu highlights its parameters in the grid; selecting a parameter also
        /// marks its row.
        /// </summary>
        private void tvMenuTree_NodeMouseClick(object sender, EventArgs e)
        {
            TUIMenuItem item = tvMenuTree.SelectedItem;
            if (item == null) return;

            if (item.IsMenu)
            {
                m_SelectedMenuItemID = item.ItemID;
                m_SelectedParamID = 0;
                if (SingleGroupParamList) DrawParameterGrid();
                ColorParameterGrid(0);
            }
            else if (item.IsParam && item.Parent != null)
            {
                m_SelectedMenuItemID = item.Parent.ItemID;
                m_SelectedParamID = item.ItemID;
                ColorParameterGrid(1);
            }
        }

        private void mnuFindInTree_Click(object sender, EventArgs e)
        {
            tvMenuTree.Search();
        }

        /// <summary>
        /// The selected tree item when it is a menu; otherwise asks the user to select one.
        /// </summary>
        private TUIMenuItem GetSelectedTreeMenu()
        {
            TUIMenuItem item = tvMenuTree.SelectedItem;
            if (item == null || !item.IsMenu)
            {
                MessageBox.Show("Select a menu");
                return null;
            }
            return item;
        }

        private void RefreshMenuTreeAndGrid()
        {
            tvMenuTree.Refresh();
            DrawParameterGrid();
        }

        private void mnuCreateNewMenu_Click(object sender, EventArgs e)
        {
            TUIMenuItem menu = GetSelectedTreeMenu();
            if (menu == null) return;

            TUIMenuItem newMenu = mcxs_v2.CreateMenu(menu, null);
            if (newMenu != null)
            {
                mcxs_v2.SetDescr(newMenu, GetLanguageCode(m_CurrentDescriptionLanguage), "New menu #" + newMenu.ItemID);
                RefreshMenuTreeAndGrid();
            }
        }

        /// <summary>
        /// Creates a parameter in the selected menu and opens it for editing; cancelling the
        /// editor removes it again.
        /// </summary>
        private void mnuCreateNewParameter_Click(object sender, EventArgs e)
        {
            TUIMenuItem menu = GetSelectedTreeMenu();
            if (menu == null) return;

            TUIMenuItem param = mcxs_v2.CreateParameter(menu, null);
            if (param == null) return;
            if (!new frmEditParam().EditSingleParam(mcxs_v2, param, GetLanguageCode(m_CurrentDescriptionLanguage)))
                mcxs_v2.RemoveItem(param);
            RefreshMenuTreeAndGrid();
        }

        /// <summary>
        /// Adds existing parameters, picked from the variable list, to the selected menu.
        /// </summary>
        private void mnuAddParam_Click(object sender, EventArgs e)
        {
            TUIMenuItem menu = GetSelectedTreeMenu();
            if (menu == null) return;

            string names = null;
            if (new TSelectVariableForm().ShowVarListSingleOrMultipleSelection(mcxs_v2, ref names) != DialogResult.OK || names == null)
                return;
            foreach (string name in names.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                mcxs_v2.AddParameterReference(menu, mcxs_v2.GetItemByName(name));
            RefreshMenuTreeAndGrid();
        }

        /// <summary>
        /// Edits the selected menu (frmMenu) or parameter (frmEditParam).
        /// </summary>
        private void mnuEdit_Click(object sender, EventArgs e)
        {
            TUIMenuItem item = tvMenuTree.SelectedItem;
            if (item == null) return;

            if (item.IsMenu)
            {
                MenuElement menu = item.Menu;
                frmMenu f = new frmMenu(menu.MenuID, true, menu, mcxs_v2, m_PermissionLevel);
                f.Icon = this.Icon;
                if (f.ShowDialog(this) != DialogResult.OK) return;

                menu.Label = f.Label;
                menu.Description = f.Description;
                menu.OutCodeID = f.OutCode;
                menu.OutCodeRef = f.OutCodeRef;
                menu.Level = f.Level;
                menu.Dependence = f.Dependence;
                menu.Visibility = string.IsNullOrEmpty(f.Visibility) ? null : f.Visibility;
                menu.Enabled = f.MenuEnabled;
                for (int i = 0; i < menu.LanguageDescriptionList.Count; i++)
                    menu.LanguageDescriptionList[i].Description = f.LangDesc[i];
                if (f.VariableName != item.VariableName)
                    mcxs_v2.UpdateVariableName(item, f.VariableName, true);
            }
            else if (item.IsParam)
            {
                if (!new frmEditParam().EditSingleParam(mcxs_v2, item, GetLanguageCode(m_CurrentDescriptionLanguage)))
                    return;
            }
            RefreshMenuTreeAndGrid();
        }

        /// <summary>
        /// Takes the selected item out of its menu after confirmation (Cut uses it too). A
        /// parameter's data goes only with its last reference.
        /// </summary>
        private void mnuRemove_Click(object sender, EventArgs e)
        {
            TUIMenuItem item = tvMenuTree.SelectedItem;
            if (item == null || item.Parent == null) return;

            if (MessageBox.Show("Do you want to remove this item?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button3) != DialogResult.Yes) return;

            mcxs_v2.RemoveItemFromMenu(item.Parent, item.VariableName);
            RefreshMenuTreeAndGrid();
        }

        private void mnuTreeCopy_Click(object sender, EventArgs e)
        {
            if (tvMenuTree.SelectedItem != null)
                tvMenuTree.CopyToClipboard(tvMenuTree.SelectedItem);
        }

        private void mnuExpandNode_Click(object sender, EventArgs e)
        {
            if (tvMenuTree.SelectedItem != null)
                tvMenuTree.ExpandCollapseMenu(tvMenuTree.SelectedItem, true);
        }

        private void mnuCollapseNode_Click(object sender, EventArgs e)
        {
            if (tvMenuTree.SelectedItem != null)
                tvMenuTree.ExpandCollapseMenu(tvMenuTree.SelectedItem, false);
        }

        #endregion

        #region Parameter grid

        /// <summary>
        /// On the value of a parameter with a list of texts, the drop-down list replaces typing.
        /// </summary>
        private void dataGridViewParam_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (ComboboxOnCellManager(e.RowIndex, e.ColumnIndex, true))
                e.Cancel = true;
        }

        /// <summary>
        /// Check boxes and combo boxes take effect at once instead of when the cell is left.
        /// </summary>
        private void dataGridViewParam_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridViewParam.IsCurrentCellDirty &&
                (dataGridViewParam.CurrentCell is DataGridViewCheckBoxCell || dataGridViewParam.CurrentCell is DataGridViewComboBoxCell))
                dataGridViewParam.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// F3 finds the next match of the last search; Esc closes the value drop-down list.
        /// </summary>
        private void dataGridViewParam_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
                SearchForm.SearchNext();
            else if (e.KeyCode == Keys.Escape)
                comboBoxParam.Visible = false;
        }

        private void toolStripMenuItemSearchParam_Click(object sender, EventArgs e)
        {
            SearchForm.Search(dataGridViewParam);
        }

        /// <summary>
        /// Sets the gateway flag of every parameter that is not a link.
        /// </summary>
        private void SetGatewaySelectionForAllParameters(bool selected)
        {
            foreach (Parameter p in mcxData.ParamList)
                if (p.Link == -1) p.GatewaySelected = selected;
            DrawParameterGrid();
        }

        private void toolStripMenuItemSelectAllParam_Click(object sender, EventArgs e)
        {
            SetGatewaySelectionForAllParameters(true);
        }

        private void toolStripMenuItemUnselectAllParam_Click(object sender, EventArgs e)
        {
            SetGatewaySelectionForAllParameters(false);
        }

        private void toolStripMenuItemResetModbusAddressForParameters_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to reset the Modbus address of all parameters?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            ResetModbusAddressForAllParameters();
            DrawParameterGrid();
        }

        /// <summary>
        /// Opens the editor, which holds the help texts, for the parameter of the current row.
        /// </summary>
        private void mnuParamsHelp_Click(object sender, EventArgs e)
        {
            if (dataGridViewParam.CurrentRow == null || !(dataGridViewParam.CurrentRow.Tag is int)) return;
            Parameter p = mcxData.getParameterFromID((int)dataGridViewParam.CurrentRow.Tag);
            TUIMenuItem item = (p == null) ? null : mcxs_v2.GetItemByName(p.VariableName);
            if (item != null && new frmEditParam().EditSingleParam(mcxs_v2, item, GetLanguageCode(m_CurrentDescriptionLanguage)))
                DrawParameterGrid();
        }

        #endregion

        #region Alarm grid

        /// <summary>
        /// The alarm of the current row, or null.
        /// </summary>
        private Alarm GetCurrentAlarm()
        {
            return (dataGridViewAlarms.CurrentRow == null) ? null : dataGridViewAlarms.CurrentRow.Tag as Alarm;
        }

        /// <summary>
        /// Copies an alarm's settings and texts into another alarm; its label, variable name and
        /// Modbus address stay its own.
        /// </summary>
        private static void CopyAlarmData(Alarm source, Alarm target)
        {
            target.Description = source.Description;
            target.LanguageDescriptionList = new List<LanguageDescription>();
            foreach (LanguageDescription ld in source.LanguageDescriptionList)
                target.LanguageDescriptionList.Add(new LanguageDescription() { LanguageID = ld.LanguageID, Description = ld.Description });
            target.AlarmEnabled = source.AlarmEnabled;
            target.ResetType = source.ResetType;
            target.SemiAutoPeriod = source.SemiAutoPeriod;
            target.StartupDelay = source.StartupDelay;
            target.SteadyDelay = source.SteadyDelay;
            target.ActiveWithUnitOff = source.ActiveWithUnitOff;
            target.AlarmRele = source.AlarmRele;
            target.WarningRele = source.WarningRele;
            target.Buzzer = source.Buzzer;
            target.CircuitOrSystem = source.CircuitOrSystem;
            target.Compressors = source.Compressors;
            target.FanOrPumpEvap = source.FanOrPumpEvap;
            target.FanOrPumpCond = source.FanOrPumpCond;
            target.Heaters = source.Heaters;
            target.Dependence = source.Dependence;
            target.VarType = source.VarType;
        }

        private void toolStripMenuFindAlarm_Click(object sender, EventArgs e)
        {
            SearchForm.Search(dataGridViewAlarms);
        }

        private void toolStripMenuAlarmsAdd_Click(object sender, EventArgs e)
        {
            GetMcxDataClass();
            mcxs_v2.CreateAlarm(null);
            DrawAlarmGrid();
        }

        /// <summary>
        /// Inserts a copy of the current alarm at its position, under a new variable name and
        /// without a Modbus address.
        /// </summary>
        private void toolStripMenuAlarmsInsert_Click(object sender, EventArgs e)
        {
            GetMcxDataClass();
            Alarm source = GetCurrentAlarm();
            if (source == null) return;

            TUIMenuItemAlarm item = mcxs_v2.CreateAlarm(null);
            if (item == null) return;
            Alarm alarm = item.Alr;
            CopyAlarmData(source, alarm);
            alarm.Label = source.Label;
            mcxData.AlarmList.Remove(alarm);
            mcxData.AlarmList.Insert(mcxData.AlarmList.IndexOf(source), alarm);
            DrawAlarmGrid();
        }

        private void toolStripMenuAlarmsCopy_Click(object sender, EventArgs e)
        {
            if (dataGridViewAlarms.CurrentCell != null)
                p_RowToCopy = dataGridViewAlarms.CurrentCell.RowIndex;
        }

        /// <summary>
        /// Copies the settings and texts of the copied row into the current one.
        /// </summary>
        private void toolStripMenuAlarmsPaste_Click(object sender, EventArgs e)
        {
            if (dataGridViewAlarms.CurrentCell == null || p_RowToCopy < 0 || p_RowToCopy >= dataGridViewAlarms.Rows.Count) return;
            GetMcxDataClass();
            p_RowToPaste = dataGridViewAlarms.CurrentCell.RowIndex;
            Alarm source = dataGridViewAlarms.Rows[p_RowToCopy].Tag as Alarm;
            Alarm target = dataGridViewAlarms.Rows[p_RowToPaste].Tag as Alarm;
            if (source == null || target == null || source == target) return;
            CopyAlarmData(source, target);
            DrawAlarmGrid();
        }

        private void toolStripMenuAlarmsRemove_Click(object sender, EventArgs e)
        {
            Alarm alarm = GetCurrentAlarm();
            if (alarm == null) return;
            if (MessageBox.Show("Do you want to remove this item?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button3) != DialogResult.Yes) return;

            GetMcxDataClass();
            mcxs_v2.RemoveItem(mcxs_v2.GetItemByName(alarm.VariableName));
            DrawAlarmGrid();
        }

        /// <summary>
        /// Copies the current alarm's description into all its languages.
        /// </summary>
        private void toolStripMenuAlarmsCopyDesc_Click(object sender, EventArgs e)
        {
            GetMcxDataClass();
            Alarm alarm = GetCurrentAlarm();
            if (alarm == null) return;

            ConvertFromOlderFormat.FixLanguageList(mcxData, alarm.Description, ref alarm.LanguageDescriptionList);
            foreach (LanguageDescription ld in alarm.LanguageDescriptionList)
                ld.Description = alarm.Description;
            DrawAlarmGrid();
        }

        /// <summary>
        /// Numbers the alarms' Modbus addresses in list order from BaseAlarmIndex, the way a merge
        /// numbers new alarms.
        /// </summary>
        private void toolStripMenuItemResetModbusAddressForAlarms_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you want to reset the Modbus address of all alarms?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            GetMcxDataClass();
            for (int i = 0; i < mcxData.AlarmList.Count; i++)
            {
                int address, bit;
                CalculateNextAlarmModbusAddress(mcxData.ExportAlarmsAsPackedArray, mcxData.ExportAlarmsAsPackedArrayRBit, mcxData.BaseAlarmIndex, i, out address, out bit);
                mcxData.AlarmList[i].ModbusIndex = address;
                mcxData.AlarmList[i].VarMask = (bit >= 0) ? bit.ToString("00") : string.Empty;
            }
            DrawAlarmGrid();
        }

        private void mnuShow32BitModbusAddress_Click(object sender, EventArgs e)
        {
            mnuShow32BitModbusAddress.Checked = !mnuShow32BitModbusAddress.Checked;
            GetMcxDataClass();
            DrawAlarmGrid();
        }

        #endregion

        #region Functionalities grid

        private void toolStripMenuFindFunct_Click(object sender, EventArgs e)
        {
            SearchForm.Search(dataGridViewFunctionalities);
        }

        /// <summary>
        /// Switching a functionality on or off takes effect at once, since parameters depend on
        /// it. Locked and unavailable functionalities ignore the click.
        /// </summary>
        private void dataGridViewFunctionalities_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != dataGridViewCheckBoxEnabled.Index || e.RowIndex < 0 || e.RowIndex >= mcxData.DefineList.Count) return;
            DefineElement d = mcxData.DefineList[e.RowIndex];
            if (d.LockedFromDependence || !d.Available) return;

            dataGridViewFunctionalities.CommitEdit(DataGridViewDataErrorContexts.Commit);
            GetMcxData_Functionalities();
            RefreshAppearanceAfterValueEdit();
        }

        #endregion
    }
}
