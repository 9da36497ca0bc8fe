/*
 * Sets up and redraws the main form for an MCX project. InitializeAppCfg builds the default
 * application config (mcxAppCfg): one English language plus the AI/AO type lists.
 * InitializeNewProject then builds a fresh mcxData from that config and ends by calling
 * DrawMcxData. DrawMcxData copies mcxData into the controls and rebuilds the mcxs_v2 model through
 * ShapeInterface_v2.LoadData. It then redraws the menu tree, the parameter, I/O, alarm and string
 * grids and the functionalities page, and shows or hides columns and tabs by permission level and
 * application type. mcxAppCfg must exist before InitializeNewProject runs, and the I/O grid draws
 * do nothing while mcxs_v2 is null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MCXShape;
using MCXShape.Views;
using LandeTec;
using System.Drawing.Design;
using Microsoft.Office.Interop.Excel;

namespace MCXShape
{
    public partial class frmOne : Form
    {

        #region Init Functions

        /// <summary>
        /// Replaces mcxData with a new project holding default values. It reads
        /// mcxAppCfg.LanguageList and the available AI/AO type lists, so InitializeAppCfg has to
        /// run first. Every list is reset: one main menu, one "not used" function per I/O category,
        /// and empty parameter, alarm, I/O config and string lists. Only then is the whole form
        /// redrawn.
        /// </summary>
        private void InitializeNewProject()
        {
            mcxData = new MCXShapeData();
            mcxData.McxShapeVersion = Program.ProgramVer;
            mcxData.AppName = "MCXApp";
            mcxData.AppVersion = "1.0.0";
            mcxData.AppID = "0";
            mcxData.AppDescription = "New application";
            mcxData.MCXModel = "MCX06C";
            mcxData.MCXExpansion = "NO";
            mcxData.ApplicationType = 0; // Compressore
            mcxData.ApplicationSubtype = 0; // Not Used
            mcxData.Multilanguages = true;
            mcxData.MultilanguagesConversionType = MultilanguagesConvEnum.UseShapeMethod;
            mcxData.SelectedLanguage = 0;
            // Keeps the language used for descriptor text in step with the project's selected
            // language. DrawMcxData sets it from SelectedLanguage again.
            m_CurrentDescriptionLanguage = mcxData.SelectedLanguage;

            mcxData.MyKFilesPath = "0:/MyKFiles";

            // A new gateway config with every file-saving option off. BACnet defaults to an MSTP
            // connection at 19200 baud with "8;N;1" serial settings, and multi-unit is off for
            // both BACnet and LonWorks.
            mcxData.GatewayData = new GatewayConfig();
            mcxData.GatewayData.EnableNetBiterFileSaving = false;
            mcxData.GatewayData.EnableLonWorksFileSaving = false;
            mcxData.GatewayData.EnableEWONFileSaving = false;
            mcxData.GatewayData.EnableCanRs485FileSaving = false;
            mcxData.GatewayData.EnableBACnetFileSaving = false;
            mcxData.GatewayData.EnableBACnetEdeFileSaving = false;
            mcxData.GatewayData.BacnetSerialNumberEDE = "";
            mcxData.GatewayData.EnableWebFileSaving = false;
            mcxData.GatewayData.BacnetSerialBaudrate = "19200";
            mcxData.GatewayData.BacnetSerialSettings = "8;N;1";
            mcxData.GatewayData.BacnetTypeOfConnection = "MSTP";
            mcxData.GatewayData.BacnetEnableMultiUnit = false;
            mcxData.GatewayData.BacnetUnitList = string.Empty;
            mcxData.GatewayData.LonWorksEnableMultiUnit = false;
            mcxData.GatewayData.LonWorksUnitList = string.Empty;
            mcxData.GatewayData.SWeWonSelection = 0;
            
            // The project takes its language list from the app config and marks the first entry
            // checked. With the list from InitializeLanguageListAppCfg that entry is English. The
            // list needs at least one entry for index 0 to exist.
            mcxData.LanguageList = mcxAppCfg.LanguageList;
            mcxData.LanguageList[0].Checked = true;

            // Set available I/O types
            mcxData.AvailableAITypeList = mcxAppCfg.AvailableAITypeList;
            // The AI and AO type lists come from the app config, which fills them in
            // InitializeAppCfg through ConvertFromOlderFormat.InitializeIOTypeList.
            mcxData.AvailableAOTypeList = mcxAppCfg.AvailableAOTypeList;

            // Init Menu
            //-----------------------------------------------
            mcxData.MenuList.Clear();
            // Main menu (Il main menu è sempre un sottomenu) - Copia da class.cs
            MenuElement element = new MenuElement();
            // The main menu is the only menu a new project gets. Its MenuID of 1 is the first ID,
            // and its ParentID of 0 places it at the top of the hierarchy.
            element.Label = "---";
            element.Description = "MAIN MENU";
            element.MenuID = 1; // ID parte da 1
            element.ParentID = 0;
            element.Enabled = true;
            element.LanguageDescriptionList.Clear();
            // Adds one LanguageDescription per project language, each holding the same "MAIN MENU"
            // text under the code GetLanguageCode returns for that index. For example, a project
            // with one language gets one description.
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
            {
                LanguageDescription AddLang = new LanguageDescription();
                AddLang.LanguageID = GetLanguageCode(i);
                AddLang.Description = element.Description;
                element.LanguageDescriptionList.Add(AddLang);
            }
            mcxData.MenuList.Add(element);

            // Init Parameters
            //-----------------------------------------------
            mcxData.ParamList.Clear();

            // Init Alarms
            //-----------------------------------------------
            mcxData.AlarmList.Clear();

            // Init Analog Input settings
            //-----------------------------------------------
            IOFunction emptyIOFunction = new IOFunction();
            // Each I/O function list starts with a single "NO" placeholder, so it always has an
            // entry meaning "not used". Only FunctionDefine differs between the four categories:
            // AI_Not_Used, DI_Not_Used, AO_Not_Used and DO_Not_Used.
            emptyIOFunction.FunctionCode = "NO";
            emptyIOFunction.FunctionDescription = "----------------";
            emptyIOFunction.FunctionDefine = "AI_Not_Used";

            // The function list is cleared and seeded with the placeholder, and the config list is
            // left empty. The same pattern repeats for DI, AO and DO below.
            mcxData.AnalogInputInstance.AIFunctionList.Clear();
            mcxData.AnalogInputInstance.AIFunctionList.Add(emptyIOFunction);
            mcxData.AnalogInputInstance.AIConfigList.Clear();

            // Init Digital Input settings
            //-----------------------------------------------
            emptyIOFunction = new IOFunction();
            // A fresh IOFunction is built before each category, so the DI list does not hold the
            // same object as the AI list.
            emptyIOFunction.FunctionCode = "NO";
            emptyIOFunction.FunctionDescription = "----------------";
            emptyIOFunction.FunctionDefine = "DI_Not_Used";

            mcxData.DigitalInputInstance.DIFunctionList.Clear();
            mcxData.DigitalInputInstance.DIFunctionList.Add(emptyIOFunction);
            mcxData.DigitalInputInstance.DIConfigList.Clear();

            // Init Analog Output settings
            //-----------------------------------------------
            emptyIOFunction = new IOFunction();
            emptyIOFunction.FunctionCode = "NO";
            emptyIOFunction.FunctionDescription = "----------------";
            emptyIOFunction.FunctionDefine = "AO_Not_Used";

            mcxData.AnalogOutputInstance.AOFunctionList.Clear();
            mcxData.AnalogOutputInstance.AOFunctionList.Add(emptyIOFunction);
            mcxData.AnalogOutputInstance.AOConfigList.Clear();

            // Init Digital Output settings
            //-----------------------------------------------
            emptyIOFunction = new IOFunction();
            emptyIOFunction.FunctionCode = "NO";
            emptyIOFunction.FunctionDescription = "----------------";
            emptyIOFunction.FunctionDefine = "DO_Not_Used";

            mcxData.DigitalOutputInstance.DOFunctionList.Clear();
            mcxData.DigitalOutputInstance.DOFunctionList.Add(emptyIOFunction);
            mcxData.DigitalOutputInstance.DOConfigList.Clear();

            // Init String list
            //-----------------------------------------------
            mcxData.GeneralStringsInstance.AppStringList.Clear();


            // The languages list view is filled and the form redrawn only after mcxData is
            // complete, because DrawMcxData rebuilds mcxs_v2 from it.
            LoadLanguagesToListView();
            DrawMcxData();
        }

        /// <summary>
        /// Resets the app config's supported languages to a single entry: code "EN", name
        /// "English".
        /// </summary>
        private void InitializeLanguageListAppCfg()
        {
            // Inizializza la lista delle lingue supportate
            //-----------------------------------------------
            mcxAppCfg.LanguageList.Clear();

            // This is the only language a default config offers. InitializeNewProject relies on
            // this entry existing at index 0.
            LanguageElement elem = new LanguageElement();
            elem.Code = "EN";
            elem.Name = "English";
            mcxAppCfg.LanguageList.Add(elem);
        }

        /// <summary>
        /// Builds the default application config used as the template for new projects. Its version
        /// string is the fixed "1.2.9", not Program.ProgramVer, which new projects use. The type is
        /// set to 2 and Multilanguages is false.
        /// </summary>
        private void InitializeAppCfg()
        {
            mcxAppCfg = new MCXShapeAppCfg();
            mcxAppCfg.McxShapeVersion = "1.2.9";

            mcxAppCfg.AppName = "GENERIC";
            mcxAppCfg.MCXModel = "MCX06C";
            mcxAppCfg.MCXExpansion = "NO";
            mcxAppCfg.DecodeXlsType = (byte)DecodeXlsTypeEnum.GenericApplication;
            mcxAppCfg.DecodeXlsSubType = 0;
            mcxAppCfg.ApplicationType = 2; // Solo per il file configurazione di Default
            mcxAppCfg.ApplicationSubtype = 0; //Not Used
            mcxAppCfg.Multilanguages = false;
            mcxAppCfg.SelectedLanguage = 0;

            // Languages are set up before the I/O type lists. InitializeIOTypeList receives both
            // AI/AO lists by ref and may replace them.
            InitializeLanguageListAppCfg();

            // Configura la lista dei tipi di I/O sopratati
            ConvertFromOlderFormat.InitializeIOTypeList(ref mcxAppCfg.AvailableAITypeList, ref mcxAppCfg.AvailableAOTypeList);
        }

        #endregion

        #region Draw Forms

        /// <summary>
        /// Writes the model and expansion combo texts back into mcxData. DrawMcxData calls this
        /// after loading the combos, so the normalised names end up stored in the project.
        /// </summary>
        private void UpdateMCXModelExp()
        {
            mcxData.MCXModel = comboBoxMcxModel.Text;
            mcxData.MCXExpansion = comboBoxMcxExpansion.Text;
        }

        /// <summary>
        /// Rebuilds the v2 model from mcxData and counts its I/O points by category. The first
        /// LoadData call passes null and its result is discarded; only the result for mcxData is
        /// kept in mcxs_v2.
        /// </summary>
        private void SetNumberIOConfig()
        {
            // Alla fine chiama automaticamente anche AssignModbusAddresses()
            ShapeInterface_v2.LoadData(null);

            mcxs_v2 = ShapeInterface_v2.LoadData(mcxData);

            // Each total is the number of IOConfiguration entries of that category. For example,
            // six AI entries give m_numTotAI = 6.
            m_numTotAI = mcxs_v2.IOConfiguration.FindAll(x => x.IOCategory == IOCategoryEnum.AI).Count;
            m_numTotAO = mcxs_v2.IOConfiguration.FindAll(x => x.IOCategory == IOCategoryEnum.AO).Count;
            m_numTotDI = mcxs_v2.IOConfiguration.FindAll(x => x.IOCategory == IOCategoryEnum.DI).Count;
            m_numTotDO = mcxs_v2.IOConfiguration.FindAll(x => x.IOCategory == IOCategoryEnum.DO).Count;
        }

        /// <summary>
        /// Pushes the whole project into the form. It fills the header fields and combos and
        /// rebuilds mcxs_v2. It redraws every grid and tree that reads from mcxs_v2 or mcxData,
        /// then sets column and tab visibility. Visibility mostly depends on m_PermissionLevel and
        /// on whether the application type is CondensedTemplate or above.
        /// </summary>
        public void DrawMcxData()
        {
            textBoxAppName.Text = mcxData.AppName;
            textBoxAppVersion.Text = mcxData.AppVersion;
            textBoxAppDescription.Text = mcxData.AppDescription;

            // Workaround: Gestione forzata valori da file genericApp.mcxproj che possono arrrivare da file mcxproj precedenti
            //=============================================================================================================
            if (mcxData.MCXModel == "MCX08") mcxData.MCXModel = "MCX08M";
            else if (mcxData.MCXModel == "MCX15") mcxData.MCXModel = "MCX15B";
            else if (mcxData.MCXModel == "MCX20") mcxData.MCXModel = "MCX20B";

            // Lingua di visualizzazione del valore del descrittore
            m_CurrentDescriptionLanguage = mcxData.SelectedLanguage;
            // By this point the model has been normalised, so an old "MCX15" project shows as
            // "MCX15B". The next line does the same for the expansion, turning "EXC" into
            // "EXC06D".
            comboBoxMcxModel.Text = mcxData.MCXModel;
            if (mcxData.MCXExpansion == "EXC") mcxData.MCXExpansion = "EXC06D";
            comboBoxMcxExpansion.Text = mcxData.MCXExpansion;

            // The language combo is rebuilt from the project's languages in list order, so combo
            // index i matches LanguageList[i].
            comboBoxLanguages.Items.Clear();
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
                comboBoxLanguages.Items.Add(mcxData.LanguageList[i].Name);
            // SelectedLanguage must be a valid index into the list just loaded. A value at or
            // beyond the item count makes the ComboBox throw ArgumentOutOfRangeException.
            comboBoxLanguages.SelectedIndex = (int)mcxData.SelectedLanguage;
            // Projects of type 3 or above have the language combo disabled.
            if (mcxData.ApplicationType >= 3) comboBoxLanguages.Enabled = false;

            // The decimals column's items are cleared before being added again, so repeated
            // redraws do not pile up duplicate entries.
            DataGridViewComboBoxColumn cmbCol = (DataGridViewComboBoxColumn)dataGridViewParam.Columns[ColumnParDecimals.Index];
            cmbCol.Items.Clear();
            // The decimals combo offers 0, 1 and 2. It adds 3 only when the project flag is set or
            // the type is ObsavoCKVent or higher.
            for (int i = 0; i <= 2; i++) cmbCol.Items.Add(i.ToString("0"));
            if (mcxData.Enable3DecimalsForParameter || (mcxData.ApplicationTypeE >= ApplicationTypeEnum.ObsavoCKVent)) cmbCol.Items.Add("3");

            // Description texts are set for the current language first. UpdateMCXModelExp then
            // stores the combo values, and SetNumberIOConfig counts I/O from the updated data.
            SetAllDescriptionForLanguage();
            UpdateMCXModelExp();
            SetNumberIOConfig();

            // mcxs_v2 is loaded again from mcxData, replacing the instance SetNumberIOConfig
            // produced. All the draws below use this new instance.
            mcxs_v2 = ShapeInterface_v2.LoadData(mcxData);


            // The menu tree needs mcxs_v2 loaded, since it lists the root menus of that model.
            DrawMenuTreeView();
            // The trees show their texts in the working language, which may have just changed.
            ApplyStringsForLanguage();

            DrawParameterGrid();
            // All four I/O grid pairs are rebuilt from mcxs_v2. Each method returns at once when
            // mcxs_v2 is null.
            DrawDIFunctionsGrid(true);
            DrawDOFunctionsGrid(true);
            DrawAIFunctionsGrid(true);
            DrawAOFunctionsGrid(true);
            DrawAlarmGrid();
            DrawAppStringsGrid();
            DrawFuctionalitiesPage(); // Deve essere dopo la DrawParameterGrid() per gestire i cambi di nome

            // Repaints the enum items grid so it shows the newly loaded data.
            grdEnumItems.Refresh();

            // Visible columns in grids
            ColumnHistory.FalseValue = 0; ColumnHistory.IndeterminateValue = -1; ColumnHistory.TrueValue = 1;
            // The History and Backup columns are for developers only. Column 13 of the parameter
            // grid also needs HideBroadcastColumn to be false.
            ColumnHistory.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            ColumnBackup.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            dataGridViewParam.Columns[13].Visible = (!mcxData.HideBroadcastColumn) && (m_PermissionLevel == PermissionLevelEnum.Developer);

            // The EDF XmlTag and Group columns are always hidden. RO needs EDF file saving on and
            // developer level, and AppMode follows RO.
            ColumnEDFXmlTag.Visible = false;
            ColumnEDFRO.Visible = mcxData.GatewayData.EnableEdfFileSaving && (m_PermissionLevel == PermissionLevelEnum.Developer);
            ColumnEDFAppMode.Visible = ColumnEDFRO.Visible;
            ColumnEDFGroup.Visible = false;

            // From CondensedTemplate upward, the functionality, decimals, visibility and enum-list
            // columns are shown only to developers. Below that level they are always shown.
            if (mcxData.ApplicationTypeE >= ApplicationTypeEnum.CondensedTemplate)
            {
                // Obsavo - Hide Column
                ColumnFunctionality.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
                ColumnParDecimals.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
                ColumnVisibility.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
                ColumnEnumList.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            }
            else
            {
                // Non Obsavo
                ColumnFunctionality.Visible = true;
                ColumnParDecimals.Visible = true;
                ColumnVisibility.Visible = true;
                ColumnEnumList.Visible = true;
            }

            // The Enums tab is shown only to developers and only outside the designer. Every other
            // case hides it.
            if ((m_PermissionLevel == PermissionLevelEnum.Developer) && (!Program.IsRunningIntoDesign)) HideTab.ShowPage(tabControlMcx, tabPageEnums);
            else HideTab.HidePage(tabControlMcx, tabPageEnums);

            // The QS tab needs both an application type of CondensedTemplate or above and
            // developer level.
            if ((mcxData.ApplicationTypeE >= ApplicationTypeEnum.CondensedTemplate) && (m_PermissionLevel == PermissionLevelEnum.Developer)) HideTab.ShowPage(tabControlMcx, tabPageQS);
            else HideTab.HidePage(tabControlMcx, tabPageQS);


            // The Modbus address column is always visible. The writable-in-ON, status var, data
            // type and variable name columns are developer-only.
            ColumnModbusAddr.Visible = true;
            WritebleInON.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            ColumnStatusVar.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            ColumnDataType.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            ColumnVarName.Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);

            // These header texts depend on mcxs_v2.ApplicationType from the loaded model, not on
            // mcxData.ApplicationTypeE. From CondensedTemplate up they read "Persistent" and
            // "Config lock".
            if (mcxs_v2.ApplicationType >= ApplicationTypeEnum.CondensedTemplate) ColumnStatusVar.HeaderText = "Persistent";
            else ColumnStatusVar.HeaderText = "Status Var";

            if (mcxs_v2.ApplicationType >= ApplicationTypeEnum.CondensedTemplate) WritebleInON.HeaderText = "Config lock";
            else WritebleInON.HeaderText = "Writeb. in ON";

            // The fixed hidden columns and then the user's hidden parameter columns from the
            // global config are applied after all visibility rules above.
            ShowHideColumnParamGridForm.SetHiddenColumn(dataGridViewParam);
            ShowHideColumnParamGridForm.SetUserHiddenColumns(dataGridViewParam, Program.GlobalConfig.ParamsHiddenColumns);

            // In the alarm grid, column 13 (variable name) is developer-only and column 11 (Modbus
            // address) is always shown. Column 12 (dependence) is developer-only from
            // CondensedTemplate up and always shown below that.
            dataGridViewAlarms.Columns[13].Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            dataGridViewAlarms.Columns[11].Visible = true;
            if (mcxData.ApplicationTypeE >= ApplicationTypeEnum.CondensedTemplate) dataGridViewAlarms.Columns[12].Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            else dataGridViewAlarms.Columns[12].Visible = true;
            
            //Nascondi Column Name Functionalities per evitare confusioni
            dataGridViewFunctionalities.Columns[dataGridViewTextBoxName.Index].Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            //Nascondi Column macro rule dependence per evitare errori di inserimento da utenti
            dataGridViewFunctionalities.Columns[DefineListDepends.Index].Visible = (m_PermissionLevel == PermissionLevelEnum.Developer);
            

            // Appearance is refreshed first, and then read-only colouring is applied to the three
            // editable grids as the last step.
            RefreshAppearanceAfterValueEdit();

            ApplyReadOnlyColor(dataGridViewParam);
            ApplyReadOnlyColor(dataGridViewAlarms);
            ApplyReadOnlyColor(dataGridViewFunctionalities);
        }

        /// <summary>
        /// Shows the AI functions from mcxs_v2 in the virtual AI grid and the AI configuration in
        /// grdAIConfig. GetAllIOFunctions returns every category, so only AI items are copied into
        /// a list of the base item type. Developer level is passed to both grid setups.
        /// </summary>
        private void DrawAIFunctionsGrid(bool bInitMultilanguageColumn)
        {
            if (mcxs_v2 == null) return;

            grdVirtualAI.BackgroundColor = TColorTheme.ColorTheme.TreeMenuBackColor;
            List<TUIMenuItem> IOList = new List<TUIMenuItem>();
            List<TUIMenuItemIO> MyIOlist = mcxs_v2.GetAllIOFunctions();
            foreach (var item in MyIOlist) if (item.IOCategory == IOCategoryEnum.AI) IOList.Add(item);

            grdVirtualAI.SetupVIOGrid(mcxs_v2, IOCategoryEnum.AI, IOList, (m_PermissionLevel == PermissionLevelEnum.Developer));
            // Removing the handler before adding it keeps exactly one subscription across repeated
            // redraws. In C#, removing a handler that is not attached does nothing.
            grdVirtualAI.OnUpdatedItem -= grdVirtualIO_OnUpdatedItem;
            grdVirtualAI.OnUpdatedItem += grdVirtualIO_OnUpdatedItem;

            grdAIConfig.BackgroundColor = TColorTheme.ColorTheme.GridBackColor;
            grdAIConfig.SetupIOConfigGrid(mcxs_v2, IOCategoryEnum.AI, (m_PermissionLevel == PermissionLevelEnum.Developer));
        }

        /// <summary>
        /// Runs when an item in any of the four virtual I/O grids is updated. It repaints the menu
        /// tree and rebuilds the parameter grid so both show the change.
        /// </summary>
        private void grdVirtualIO_OnUpdatedItem(TUIMenuItemDataGrid grd, TUIMenuItem Item)
        {
            tvMenuTree.Refresh();

            DrawParameterGrid();
        }

        /// <summary>
        /// Same steps as DrawAIFunctionsGrid, filtered to AO items and drawn into the AO grids.
        /// </summary>
        private void DrawAOFunctionsGrid(bool bInitMultilanguageColumn)
        {
            if (mcxs_v2 == null) return;

            grdVirtualAO.BackgroundColor = TColorTheme.ColorTheme.TreeMenuBackColor;
            List<TUIMenuItem> IOList = new List<TUIMenuItem>();
            List<TUIMenuItemIO> MyIOlist = mcxs_v2.GetAllIOFunctions();
            foreach (var item in MyIOlist) if (item.IOCategory == IOCategoryEnum.AO) IOList.Add(item);

            grdVirtualAO.SetupVIOGrid(mcxs_v2, IOCategoryEnum.AO, IOList, (m_PermissionLevel == PermissionLevelEnum.Developer));
            grdVirtualAO.OnUpdatedItem -= grdVirtualIO_OnUpdatedItem;
            grdVirtualAO.OnUpdatedItem += grdVirtualIO_OnUpdatedItem;

            grdAOConfig.BackgroundColor = TColorTheme.ColorTheme.GridBackColor;
            grdAOConfig.SetupIOConfigGrid(mcxs_v2, IOCategoryEnum.AO, (m_PermissionLevel == PermissionLevelEnum.Developer));
        }

        /// <summary>
        /// Same steps as DrawAIFunctionsGrid, filtered to DI items and drawn into the DI grids.
        /// </summary>
        private void DrawDIFunctionsGrid(bool bInitMultilanguageColumn)
        {
            if (mcxs_v2 == null) return;

            grdVirtualDI.BackgroundColor = TColorTheme.ColorTheme.TreeMenuBackColor;
            List<TUIMenuItem> IOList = new List<TUIMenuItem>();
            List<TUIMenuItemIO> MyIOlist = mcxs_v2.GetAllIOFunctions();
            foreach (var item in MyIOlist) if (item.IOCategory == IOCategoryEnum.DI) IOList.Add(item);

            grdVirtualDI.SetupVIOGrid(mcxs_v2, IOCategoryEnum.DI, IOList, (m_PermissionLevel == PermissionLevelEnum.Developer));
            grdVirtualDI.OnUpdatedItem -= grdVirtualIO_OnUpdatedItem;
            grdVirtualDI.OnUpdatedItem += grdVirtualIO_OnUpdatedItem;

            grdDIConfig.BackgroundColor = TColorTheme.ColorTheme.GridBackColor;
            grdDIConfig.SetupIOConfigGrid(mcxs_v2, IOCategoryEnum.DI, (m_PermissionLevel == PermissionLevelEnum.Developer));
        }

        /// <summary>
        /// Same steps as DrawAIFunctionsGrid, filtered to DO items and drawn into the DO grids.
        /// </summary>
        private void DrawDOFunctionsGrid(bool bInitMultilanguageColumn)
        {
            if (mcxs_v2 == null) return;

            grdVirtualDO.BackgroundColor = TColorTheme.ColorTheme.TreeMenuBackColor;
            List<TUIMenuItem> IOList = new List<TUIMenuItem>();
            List<TUIMenuItemIO> MyIOlist = mcxs_v2.GetAllIOFunctions();
            foreach (var item in MyIOlist) if (item.IOCategory == IOCategoryEnum.DO) IOList.Add(item);

            grdVirtualDO.SetupVIOGrid(mcxs_v2, IOCategoryEnum.DO, IOList, (m_PermissionLevel == PermissionLevelEnum.Developer));
            grdVirtualDO.OnUpdatedItem -= grdVirtualIO_OnUpdatedItem;
            grdVirtualDO.OnUpdatedItem += grdVirtualIO_OnUpdatedItem;

            grdDOConfig.BackgroundColor = TColorTheme.ColorTheme.GridBackColor;
            grdDOConfig.SetupIOConfigGrid(mcxs_v2, IOCategoryEnum.DO, (m_PermissionLevel == PermissionLevelEnum.Developer));
        }

        /// <summary>
        /// Rebuilds the alarm grid from mcxData.AlarmList: one row per alarm, with fixed columns
        /// 0–18 and one description column per language starting at m_AlarmFirstLanguageCol.
        /// m_ChangeValueGridAlarms is false while the rows are filled and is set to true again once
        /// filling ends.
        /// </summary>
        private void DrawAlarmGrid()
        {
            int numAlarm = 0;

            dataGridViewAlarms.BackgroundColor = TColorTheme.ColorTheme.GridBackColor;
            m_ChangeValueGridAlarms = false;

            // Rebuild
            int numColumns = dataGridViewAlarms.Columns.Count;
            // The grid must end up with exactly m_AlarmFirstLanguageCol + language-count columns.
            // For example, with the first language column at 20, three languages and 21 columns,
            // it adds 3 − (21 − 20) = 2 columns named AlarmGridColumn22 and AlarmGridColumn23.
            if (numColumns < m_AlarmFirstLanguageCol + mcxData.LanguageList.Count)
            {
                for (int i = 0; i < mcxData.LanguageList.Count - (numColumns - m_AlarmFirstLanguageCol); i++)
                {
                    DataGridViewColumn column = new DataGridViewTextBoxColumn();
                    column.Name = "AlarmGridColumn" + (numColumns + 1 + i).ToString();
                    column.HeaderText = "Column" + (numColumns + 1 + i).ToString();
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                    column.Resizable = DataGridViewTriState.True;
                    column.Width = 230;
                    dataGridViewAlarms.Columns.Add(column);
                }
            }
            else if (numColumns > m_AlarmFirstLanguageCol + mcxData.LanguageList.Count)
            {
                // Extra columns are removed by the same naming scheme. For example, with the first
                // column at 20, one language and 23 columns, it removes 2 columns named
                // AlarmGridColumn22 and AlarmGridColumn23.
                for (int j = 0; j < numColumns - (m_AlarmFirstLanguageCol + mcxData.LanguageList.Count); j++)
                {
                    dataGridViewAlarms.Columns.Remove("AlarmGridColumn" + (m_AlarmFirstLanguageCol + 1 + mcxData.LanguageList.Count + j).ToString());
                }
            }
            // Refresh Visible
            for (int j = 0; j < mcxData.LanguageList.Count; j++)
            {
                // Whether the per-language columns show follows the global ShowMLColumn setting.
                dataGridViewAlarms.Columns[m_AlarmFirstLanguageCol + j].Visible = Program.GlobalConfig.ShowMLColumn;
            }
            // Show/Hide Circuits columns
            if (mcxData.ApplicationType == 2)
            {
                // Type 2 applications hide all five circuit columns, 14 to 18.
                dataGridViewAlarms.Columns[14].Visible = false;
                dataGridViewAlarms.Columns[15].Visible = false;
                dataGridViewAlarms.Columns[16].Visible = false;
                dataGridViewAlarms.Columns[17].Visible = false;
                dataGridViewAlarms.Columns[18].Visible = false;
            }
            else
            {
                // Column 14 (circuit or system) shows when at least one of the four circuit
                // columns is shown. Columns 15–18 each follow their own hide flag.
                if (!mcxData.HideAlarmCompressorsColumn || !mcxData.HideAlarmFanPumpEvapColumn || !mcxData.HideAlarmFanPumpCondColumn || !mcxData.HideAlarmHeatersColumn)
                    dataGridViewAlarms.Columns[14].Visible = true;
                else
                    dataGridViewAlarms.Columns[14].Visible = false;
                if (mcxData.HideAlarmCompressorsColumn) dataGridViewAlarms.Columns[15].Visible = false;
                else
                    dataGridViewAlarms.Columns[15].Visible = true;
                if (mcxData.HideAlarmFanPumpEvapColumn) dataGridViewAlarms.Columns[16].Visible = false;
                else
                    dataGridViewAlarms.Columns[16].Visible = true;
                if (mcxData.HideAlarmFanPumpCondColumn) dataGridViewAlarms.Columns[17].Visible = false;
                else
                    dataGridViewAlarms.Columns[17].Visible = true;
                if (mcxData.HideAlarmHeatersColumn) dataGridViewAlarms.Columns[18].Visible = false;
                else
                    dataGridViewAlarms.Columns[18].Visible = true;
            }

            // The priority and info columns need both an application type of CondensedTemplate or
            // above and developer level.
            if (mcxData.ApplicationTypeE >= ApplicationTypeEnum.CondensedTemplate &&
                m_PermissionLevel == PermissionLevelEnum.Developer)
            {
                // Obsavo - Show Column
                colAlarmPriority.Visible = true;
                colAlarmInfo.Visible = true;
            }
            else
            {
                // Non Obsavo - Hide Column
                colAlarmPriority.Visible = false;
                colAlarmInfo.Visible = false;
            }

            // Each language column's header is that language's name, in list order.
            for (int i = 0; i < mcxData.LanguageList.Count; i++)
                dataGridViewAlarms.Columns[m_AlarmFirstLanguageCol + i].HeaderText = mcxData.LanguageList[i].Name;

            // The Modbus address column is never editable. Dependence and variable name are
            // editable only for developers.
            dataGridViewAlarms.Columns[11].ReadOnly = true;
            if (m_PermissionLevel == PermissionLevelEnum.Developer)
            {
                dataGridViewAlarms.Columns[12].ReadOnly = false;
                dataGridViewAlarms.Columns[13].ReadOnly = false;
            }
            else
            {
                dataGridViewAlarms.Columns[12].ReadOnly = true;
                dataGridViewAlarms.Columns[13].ReadOnly = true;
            }

            // numAlarm is still 0 here, so this clears all rows before they are added back one
            // alarm at a time.
            dataGridViewAlarms.RowCount = numAlarm;
            foreach (Alarm alarm in mcxData.AlarmList)
            {
                numAlarm++;
                dataGridViewAlarms.RowCount = numAlarm;

                // Rows whose dependence IsValidForDependence rejects get the disabled style; all
                // others get the normal style.
                switch (UsefulFunctions.IsValidForDependence(mcxData, alarm.Dependence))
                {
                    case true:
                        dataGridViewAlarms.Rows[numAlarm - 1].DefaultCellStyle.ApplyColorToGridStyle(TColorTheme.ColorTheme.NormalParamStyle);
                        break;

                    case false:
                        dataGridViewAlarms.Rows[numAlarm - 1].DefaultCellStyle.ApplyColorToGridStyle(TColorTheme.ColorTheme.DisabledParamStyle);
                        break;
                }

                dataGridViewAlarms[0, numAlarm - 1].Value = alarm.Label;
                dataGridViewAlarms[1, numAlarm - 1].Value = alarm.Description;
                // Columns 2–6 may refer to parameters, so they are formatted through
                // FormatParameterValue against ParamList with 0 as the last argument.
                dataGridViewAlarms[2, numAlarm - 1].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.AlarmEnabled, 0);
                dataGridViewAlarms[3, numAlarm - 1].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.ResetType, 0);
                dataGridViewAlarms[4, numAlarm - 1].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.SemiAutoPeriod, 0);
                dataGridViewAlarms[5, numAlarm - 1].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.StartupDelay, 0);
                dataGridViewAlarms[6, numAlarm - 1].Value = ConversionBasic.FormatParameterValue(mcxData.ParamList, alarm.SteadyDelay, 0);
                dataGridViewAlarms[7, numAlarm - 1].Value = alarm.ActiveWithUnitOff;
                dataGridViewAlarms[8, numAlarm - 1].Value = alarm.AlarmRele;
                dataGridViewAlarms[9, numAlarm - 1].Value = alarm.WarningRele;
                dataGridViewAlarms[10, numAlarm - 1].Value = alarm.Buzzer;

                // Alarms with ModbusIndex 0 or below show "...". With packed-array export and a
                // mask, index 120 and mask "3" give "120 .3".
                if (alarm.ModbusIndex > 0)
                {
                    string strModbusAddr;
                    if (!mcxData.ExportAlarmsAsPackedArray || string.IsNullOrEmpty(alarm.VarMask))  strModbusAddr = alarm.ModbusIndex.ToString();
                    else strModbusAddr = alarm.ModbusIndex.ToString() + " ." + alarm.VarMask;

                    // With the 32-bit address menu checked and the variable found as a
                    // TUIMenuItemAlarm in mcxs_v2, the 32-bit address and a two-digit bit replace
                    // the text, for example "4000 .03".
                    if (mnuShow32BitModbusAddress.Checked)
                    {
                        var item = mcxs_v2.GetItemByName(alarm.VariableName);
                        if (item is TUIMenuItemAlarm)
                        {
                            var par = (TUIMenuItemAlarm)item; strModbusAddr = par.ModbusAddress32.ToString() + " ." + par.ModbusAddressBit32.ToString("00");
                        }
                    }
                    dataGridViewAlarms[11, numAlarm - 1].Value = strModbusAddr;
                }
                else
                {
                    dataGridViewAlarms[11, numAlarm - 1].Value = "...";
                }

                // A null Dependence is replaced by an empty string on the Alarm object itself, not
                // only in the cell.
                if (alarm.Dependence == null) alarm.Dependence = string.Empty;
                dataGridViewAlarms[12, numAlarm - 1].Value = alarm.Dependence;
                dataGridViewAlarms[13, numAlarm - 1].Value = alarm.VariableName;
                dataGridViewAlarms[AlarmGridColumnNotes.Index, numAlarm - 1].Value = alarm.Notes;

                // A fixed AlarmPriority is shown as is. A DynAlarmPriority rule is translated
                // through TranslateRule as a MachineCategory into str, which is passed by ref.
                if (string.IsNullOrEmpty(alarm.DynAlarmPriority)) dataGridViewAlarms[colAlarmPriority.Index, numAlarm - 1].Value = alarm.AlarmPriority.ToString();
                else
                {
                    string str = null; ConversionBasic.TranslateRule(mcxs_v2, alarm.DynAlarmPriority, RuleResultEnum.MachineCategory, ref str);
                    dataGridViewAlarms[colAlarmPriority.Index, numAlarm - 1].Value = str;
                }
                // The info column shows the VarList rule translated as raw data text, or an empty
                // string when there is no rule.
                if (string.IsNullOrEmpty(alarm.VarList)) dataGridViewAlarms[colAlarmInfo.Index, numAlarm - 1].Value = "";
                else dataGridViewAlarms[colAlarmInfo.Index, numAlarm - 1].Value = ConversionBasic.TranslateRule(mcxs_v2, alarm.VarList, RuleResultEnum.RawDataString);

                // Only types 0 and 1 fill the circuit columns. The four action strings in the
                // alarm are first normalised in place: null becomes "-", any text containing "OFF"
                // becomes "OFF", and for compressors any text containing "INTERLOCK" becomes
                // "INTERLOCK". Everything else becomes "-".
                if (mcxData.ApplicationType <= 1)
                {
                    if (alarm.Compressors == null) alarm.Compressors = "-";
                    if (alarm.FanOrPumpEvap == null) alarm.FanOrPumpEvap = "-";
                    if (alarm.FanOrPumpCond == null) alarm.FanOrPumpCond = "-";
                    if (alarm.Heaters == null) alarm.Heaters = "-";

                    // "OFF" is tested before "INTERLOCK", so "Interlock off" (upper-cased to
                    // "INTERLOCK OFF") becomes "OFF".
                    string strTemp = alarm.Compressors.ToUpper();
                    if (strTemp.IndexOf("OFF") >= 0) alarm.Compressors = "OFF";
                    else if (strTemp.IndexOf("INTERLOCK") >= 0) alarm.Compressors = "INTERLOCK";
                    else alarm.Compressors = "-";

                    strTemp = alarm.FanOrPumpEvap.ToUpper();
                    if (strTemp.IndexOf("OFF") >= 0) alarm.FanOrPumpEvap = "OFF";
                    else alarm.FanOrPumpEvap = "-";

                    strTemp = alarm.FanOrPumpCond.ToUpper();
                    if (strTemp.IndexOf("OFF") >= 0) alarm.FanOrPumpCond = "OFF";
                    else alarm.FanOrPumpCond = "-";

                    strTemp = alarm.Heaters.ToUpper();
                    if (strTemp.IndexOf("OFF") >= 0) alarm.Heaters = "OFF";
                    else alarm.Heaters = "-";

                    if (!mcxData.HideAlarmCompressorsColumn || !mcxData.HideAlarmFanPumpEvapColumn || !mcxData.HideAlarmFanPumpCondColumn || !mcxData.HideAlarmHeatersColumn)
                    {
                        // CircuitOrSystem is used directly as the combo item index, so its value
                        // must be below the cell's item count.
                        DataGridViewComboBoxCell Cell = (DataGridViewComboBoxCell)dataGridViewAlarms[14, numAlarm - 1];
                        Cell.Value = Cell.Items[(int)alarm.CircuitOrSystem];
                    }
                    if (!mcxData.HideAlarmCompressorsColumn)
                    {
                        DataGridViewComboBoxCell Cell = (DataGridViewComboBoxCell)dataGridViewAlarms[15, numAlarm - 1];

                        // The normalised text maps to combo positions: "-" is item 0, "OFF" item 1
                        // and "INTERLOCK" item 2.
                        if (alarm.Compressors == "-") Cell.Value = Cell.Items[0];
                        else if (alarm.Compressors == "OFF") Cell.Value = Cell.Items[1];
                        else if (alarm.Compressors == "INTERLOCK") Cell.Value = Cell.Items[2];
                    }
                    if (!mcxData.HideAlarmFanPumpEvapColumn)
                    {
                        DataGridViewComboBoxCell Cell = (DataGridViewComboBoxCell)dataGridViewAlarms[16, numAlarm - 1];

                        if (alarm.FanOrPumpEvap == "-") Cell.Value = Cell.Items[0];
                        else if (alarm.FanOrPumpEvap == "OFF") Cell.Value = Cell.Items[1];
                    }
                    if (!mcxData.HideAlarmFanPumpCondColumn)
                    {
                        DataGridViewComboBoxCell Cell = (DataGridViewComboBoxCell)dataGridViewAlarms[17, numAlarm - 1];

                        if (alarm.FanOrPumpCond == "-") Cell.Value = Cell.Items[0];
                        else if (alarm.FanOrPumpCond == "OFF") Cell.Value = Cell.Items[1];
                    }
                    if (!mcxData.HideAlarmHeatersColumn)
                    {
                        DataGridViewComboBoxCell Cell = (DataGridViewComboBoxCell)dataGridViewAlarms[18, numAlarm - 1];

                        if (alarm.Heaters == "-") Cell.Value = Cell.Items[0];
                        else if (alarm.Heaters == "OFF") Cell.Value = Cell.Items[1];
                    }
                }

                // An alarm with fewer descriptions than the project has languages gets empty cells
                // for the missing ones instead of an index error.
                for (int i = 0; i < mcxData.LanguageList.Count; i++)
                {
                    if (i < alarm.LanguageDescriptionList.Count)
                        dataGridViewAlarms[m_AlarmFirstLanguageCol + i, numAlarm - 1].Value = alarm.LanguageDescriptionList[i].Description;
                    else dataGridViewAlarms[m_AlarmFirstLanguageCol + i, numAlarm - 1].Value = string.Empty;
                }

                // The row's Tag holds the Alarm object, so code working on a row can reach the
                // alarm it shows.
                dataGridViewAlarms.Rows[numAlarm - 1].Tag = alarm;
            }

            // When there is at least one alarm, the current cell moves to the description of the
            // first row.
            if (numAlarm > 0) dataGridViewAlarms.CurrentCell = dataGridViewAlarms[1, 0];
            m_ChangeValueGridAlarms = true;
        }

        /// <summary>
        /// Collects the menus to show at the top of the tree from the children of the root menu's
        /// parent. Non-menu items are skipped, and MNU_internal_Devices is always left out.
        /// MNU_EDF, MNU_ED4 and MNU_ED3 are left out when the EDF menu option is unchecked and the
        /// root menu has sub-items.
        /// </summary>
        private void DrawMenuTreeView()
        {
            tvMenuTree.HideParams = Program.HideParamOnMenuTree;

            List<TUIMenuItem> lstRootMenu = new List<TUIMenuItem>();
            foreach (var item in mcxs_v2.RootMenu.Parent.SubItems)
            {
                if (item.IsMenu)
                {
                    if (item.VariableName == "MNU_internal_Devices") continue;
                    if (!mnuShowEDF.Checked && (mcxs_v2.RootMenu.SubItems.Count > 0) && (item.VariableName == "MNU_EDF" || item.VariableName == "MNU_ED4" || item.VariableName == "MNU_ED3")) continue;
                    lstRootMenu.Add(item);
                }
            }
            tvMenuTree.LoadMenus(mcxs_v2, lstRootMenu);
        }

        /// <summary>
        /// Removes from the tree every menu node with no child nodes and no variables according to
        /// MenuHaveVariables. It walks children from last to first, so RemoveAt does not shift the
        /// nodes still to be visited. It recurses before checking each child, so a menu whose
        /// submenus were all removed becomes empty and is removed as well. Each node's Tag must
        /// hold an int menu ID.
        /// </summary>
        private void RemoveEmptyMenuFromMenuTree(TreeNode node)
        {
            for (int i = node.Nodes.Count - 1; i >= 0; i--)
            {
                RemoveEmptyMenuFromMenuTree(node.Nodes[i]);
                int thisMenuID = (int)node.Nodes[i].Tag;
                if (node.Nodes[i].Nodes.Count == 0 && !UsefulFunctions.MenuHaveVariables(mcxData, thisMenuID)) node.Nodes.RemoveAt(i);
            }
        }

        /// <summary>
        /// Finds the menu by ID (menus only) under the root menu, then the item by ID inside that
        /// menu, and selects them in the tree. theItem may be null. Nothing happens when the menu
        /// is not found or is not a menu. With ColorMenuGroup set, it stores the menu's ItemID and
        /// recolours the parameter grid.
        /// </summary>
        private void SelectMenuOnMenuTree(int MenuID, int ItemID, bool ColorMenuGroup)
        {
            TUIMenuItem theMenu = GetItemByID(mcxs_v2.RootMenu, MenuID, true);
            TUIMenuItem theItem = GetItemByID(theMenu, ItemID, false);

            if (theMenu != null && theMenu.IsMenu)
            {
                tvMenuTree.SelectNode(theMenu, theItem);
                if (ColorMenuGroup)
                {
                    m_SelectedMenuItemID = theMenu.ItemID;
                    this.ColorParameterGrid(0);
                }
            }
        }

        /// <summary>
        /// Depth-first search for the first item with the given ID, checking a node before its
        /// children and each child before that child's own sub-items. With onlyMenuItem set, only
        /// IsMenu items can match, but the search still passes through non-menu items' sub-items.
        /// It returns null when Menu is null or nothing matches.
        /// </summary>
        TUIMenuItem GetItemByID(TUIMenuItem Menu, int ItemID, bool onlyMenuItem)
        {
            if (Menu == null) return null;
            else if (Menu.ItemID == ItemID && (!onlyMenuItem || (onlyMenuItem&&Menu.IsMenu))) return Menu;
            else
            {
                if (Menu.SubItems != null)
                {
                    foreach (var item in Menu.SubItems)
                    {
                        if (item.ItemID == ItemID && (!onlyMenuItem || (onlyMenuItem && item.IsMenu))) return item;
                        var foundItem = GetItemByID(item, ItemID, onlyMenuItem);
                        if (foundItem != null) return foundItem;
                    }
                }
            }
            return null;
        }
        
        #endregion

    }
}
