using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using MCXShape.Views;

namespace MCXShape

{
	public partial class frmOne : System.Windows.Forms.Form
	{
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOne));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
			this.menuStripMain = new System.Windows.Forms.MenuStrip();
			this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.newProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRecentFiles = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.printToolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintV_toolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.PrintD_toolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintC_toolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.PrintE_toolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintF_toolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintG_toolStripMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.PrintEnum_MenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.mergeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuImportAK2project = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorMerge = new System.Windows.Forms.ToolStripSeparator();
			this.ImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mergeXLStoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorXLS = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowHideColumn = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowMLColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowUnusedParamsGrayed = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuHideUnusedParams = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowLockedParameters = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShowCompileResult = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEnableDevMode = new System.Windows.Forms.ToolStripMenuItem();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.MyKManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuEditLanguages = new System.Windows.Forms.ToolStripMenuItem();
			this.ImportFiletoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ExportFiletoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.ExportMenutoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.ProjectOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.GatewayConfigtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditEDFSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuEditMUnit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditVRFunctions = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditIOTypes = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuInfo = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemVersionHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.MenuItemInformation = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMainMenu = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonCompile = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonMyKManager = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripButtonAbout = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonHelp = new System.Windows.Forms.ToolStripButton();
			this.statusStripOne = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelImport = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBarImport = new System.Windows.Forms.ToolStripProgressBar();
			this.tabPageDO = new System.Windows.Forms.TabPage();
			this.splitContainer3 = new System.Windows.Forms.SplitContainer();
			this.grdDOConfig = new MCXShape.Views.TUIMenuItemDataGrid();
			this.grdVirtualDO = new MCXShape.Views.TUIMenuItemDataGrid();
			this.tabPageAI = new System.Windows.Forms.TabPage();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.grdAIConfig = new MCXShape.Views.TUIMenuItemDataGrid();
			this.grdVirtualAI = new MCXShape.Views.TUIMenuItemDataGrid();
			this.tabPageDI = new System.Windows.Forms.TabPage();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.grdDIConfig = new MCXShape.Views.TUIMenuItemDataGrid();
			this.grdVirtualDI = new MCXShape.Views.TUIMenuItemDataGrid();
			this.btnSaveToC = new System.Windows.Forms.Button();
			this.tabControlMcx = new System.Windows.Forms.TabControl();
			this.tabPageCompile = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.checkBoxMultiLang = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.panelLanguageList = new System.Windows.Forms.Panel();
			this.listViewLanguages = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.btn_Myk = new System.Windows.Forms.Button();
			this.labelLanguageList = new System.Windows.Forms.Label();
			this.btn_Upload = new System.Windows.Forms.Button();
			this.btn_Simulator = new System.Windows.Forms.Button();
			this.comboBoxLanguages = new System.Windows.Forms.ComboBox();
			this.labelMCX = new System.Windows.Forms.Label();
			this.pictureBoxMCX = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.tabPageMenu = new System.Windows.Forms.TabPage();
			this.splitContainerMenu = new System.Windows.Forms.SplitContainer();
			this.tvMenuTree = new MenuHierarchyTreeView();
			this.mnuTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCreateNewMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCreateNewParameter = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAddMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAddParam = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuTreeCut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTreeCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuTreePaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuExpandNode = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCollapseNode = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuShowEDF = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControlParamVar = new System.Windows.Forms.TabControl();
			this.tabPageParam = new System.Windows.Forms.TabPage();
			this.comboBoxParam = new System.Windows.Forms.ComboBox();
			this.dataGridViewParam = new System.Windows.Forms.DataGridView();
			this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnParMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mnuAlrCellContext = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuSelectVar = new System.Windows.Forms.ToolStripMenuItem();
			this.ColumnParMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnParDecimals = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.ColumnLevel = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.ColumnRWMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.ColumnEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.WritebleInON = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnVisibility = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEnumList = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnBroadcast = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.ColumnNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnModbusAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnStatusVar = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnDataType = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.ColumnGateway = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnFunctionality = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnVarName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnHistory = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnEDFGroup = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.ColumnEDFRO = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.ColumnEDFXmlTag = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEDFAppMode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnEDFDescr = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnBackup = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colNormalizedDataType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuParameters = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemSearchParam = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemSelectAllParam = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUnselectAllParam = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemResetModbusAddressForParameters = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuParamsHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuCopyAllToClipboard = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPageAlm = new System.Windows.Forms.TabPage();
			this.dataGridViewAlarms = new System.Windows.Forms.DataGridView();
			this.AlarmGridColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn8 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.AlarmGridColumn9 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.AlarmGridColumn10 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.AlarmGridColumn11 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.AlarmGridModbusColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn18 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridVariableNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumn13 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.AlarmGridColumn14 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.AlarmGridColumn15 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.AlarmGridColumn16 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.AlarmGridColumn17 = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.colAlarmPriority = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAlarmInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.AlarmGridColumnNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStripAlarms = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuFindAlarm = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAlarmsAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAlarmsInsert = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAlarmsCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAlarmsPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAlarmsRemove = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuAlarmsCopyDesc = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemResetModbusAddressForAlarms = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuShow32BitModbusAddress = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPageAO = new System.Windows.Forms.TabPage();
			this.splitContainer4 = new System.Windows.Forms.SplitContainer();
			this.grdAOConfig = new MCXShape.Views.TUIMenuItemDataGrid();
			this.grdVirtualAO = new MCXShape.Views.TUIMenuItemDataGrid();
			this.tabPageAppStrings = new System.Windows.Forms.TabPage();
			this.grdStrings = new MCXShape.Views.TUIMenuItemDataGrid();
			this.tabPageFunc = new System.Windows.Forms.TabPage();
			this.dataGridViewFunctionalities = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewCheckBoxEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.dataGridViewTextBoxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DefineListDepends = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.contextMenuStripFunctionalities = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuFindFunct = new System.Windows.Forms.ToolStripMenuItem();
			this.tabPageEnums = new System.Windows.Forms.TabPage();
			this.splitContainer5 = new System.Windows.Forms.SplitContainer();
			this.tvEnums = new MenuHierarchyTreeView();
			this.mnuEnumsTree = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuFindEnum = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFindEnumNext = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuAutoAssignValue = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRenameEnum = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRenameEnumText = new System.Windows.Forms.ToolStripTextBox();
			this.mnuAddNewEnum = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAddNewEnumValue = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEditEnum = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemoveEnum = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuEnumsMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuEnumsMoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.grdEnumItems = new MCXShape.Views.TUIMenuItemDataGrid();
			this.tabPageQS = new System.Windows.Forms.TabPage();
			this.splitContainer6 = new System.Windows.Forms.SplitContainer();
			this.tvQuickSettings = new MenuHierarchyTreeView();
			this.mnuQuickSettings = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuQSAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuQSDel = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuFullExpressions = new System.Windows.Forms.ToolStripMenuItem();
			this.grdQuickSettings = new System.Windows.Forms.DataGridView();
			this.colQSParam = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colQSValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.groupBoxApp = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.comboBoxMcxExpansion = new System.Windows.Forms.ComboBox();
			this.textBoxAppDescription = new System.Windows.Forms.TextBox();
			this.textBoxAppVersion = new System.Windows.Forms.TextBox();
			this.textBoxAppName = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.comboBoxMcxModel = new System.Windows.Forms.ComboBox();
			this.timerMCX = new System.Windows.Forms.Timer(this.components);
			this.mnuEditProductCodes = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStripMain.SuspendLayout();
			this.toolStripMainMenu.SuspendLayout();
			this.statusStripOne.SuspendLayout();
			this.tabPageDO.SuspendLayout();
			this.splitContainer3.Panel1.SuspendLayout();
			this.splitContainer3.Panel2.SuspendLayout();
			this.splitContainer3.SuspendLayout();
			this.tabPageAI.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tabPageDI.SuspendLayout();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.tabControlMcx.SuspendLayout();
			this.tabPageCompile.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panelLanguageList.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMCX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.tabPageMenu.SuspendLayout();
			this.splitContainerMenu.Panel1.SuspendLayout();
			this.splitContainerMenu.Panel2.SuspendLayout();
			this.splitContainerMenu.SuspendLayout();
			this.mnuTreeMenu.SuspendLayout();
			this.tabControlParamVar.SuspendLayout();
			this.tabPageParam.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewParam)).BeginInit();
			this.mnuAlrCellContext.SuspendLayout();
			this.contextMenuParameters.SuspendLayout();
			this.tabPageAlm.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewAlarms)).BeginInit();
			this.contextMenuStripAlarms.SuspendLayout();
			this.tabPageAO.SuspendLayout();
			this.splitContainer4.Panel1.SuspendLayout();
			this.splitContainer4.Panel2.SuspendLayout();
			this.splitContainer4.SuspendLayout();
			this.tabPageAppStrings.SuspendLayout();
			this.tabPageFunc.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFunctionalities)).BeginInit();
			this.contextMenuStripFunctionalities.SuspendLayout();
			this.tabPageEnums.SuspendLayout();
			this.splitContainer5.Panel1.SuspendLayout();
			this.splitContainer5.Panel2.SuspendLayout();
			this.splitContainer5.SuspendLayout();
			this.mnuEnumsTree.SuspendLayout();
			this.tabPageQS.SuspendLayout();
			this.splitContainer6.Panel1.SuspendLayout();
			this.splitContainer6.Panel2.SuspendLayout();
			this.splitContainer6.SuspendLayout();
			this.mnuQuickSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdQuickSettings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			this.groupBoxApp.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStripMain
			// 
			this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuFile,
			this.mnuView,
			this.toolsToolStripMenuItem,
			this.MenuInfo});
			this.menuStripMain.Location = new System.Drawing.Point(0, 0);
			this.menuStripMain.Name = "menuStripMain";
			this.menuStripMain.Size = new System.Drawing.Size(1004, 24);
			this.menuStripMain.TabIndex = 1;
			this.menuStripMain.Text = "menuStrip1";
			// 
			// MenuFile
			// 
			this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.newProjectToolStripMenuItem,
			this.openToolStripMenuItem,
			this.saveToolStripMenuItem,
			this.saveAsToolStripMenuItem,
			this.mnuRecentFiles,
			this.toolStripSeparator1,
			this.printToolStripMenu,
			this.toolStripSeparator12,
			this.mergeToolStripMenuItem,
			this.mnuImportAK2project,
			this.toolStripSeparatorMerge,
			this.ImportToolStripMenuItem,
			this.mergeXLStoolStripMenuItem,
			this.toolStripSeparatorXLS,
			this.exitToolStripMenuItem});
			this.MenuFile.Name = "MenuFile";
			this.MenuFile.Size = new System.Drawing.Size(37, 20);
			this.MenuFile.Text = "File";
			// 
			// newProjectToolStripMenuItem
			// 
			this.newProjectToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newProjectToolStripMenuItem.Image")));
			this.newProjectToolStripMenuItem.Name = "newProjectToolStripMenuItem";
			this.newProjectToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.newProjectToolStripMenuItem.Text = "New Project";
			this.newProjectToolStripMenuItem.Click += new System.EventHandler(this.newProjectToolStripMenuItem_Click);
			// 
			// openToolStripMenuItem
			// 
			this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
			this.openToolStripMenuItem.Name = "openToolStripMenuItem";
			this.openToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.openToolStripMenuItem.Text = "Open...";
			this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
			// 
			// saveToolStripMenuItem
			// 
			this.saveToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripMenuItem.Image")));
			this.saveToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
			this.saveToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.saveToolStripMenuItem.Text = "Save";
			this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
			// 
			// saveAsToolStripMenuItem
			// 
			this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
			this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.saveAsToolStripMenuItem.Text = "Save as...";
			this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
			// 
			// mnuRecentFiles
			// 
			this.mnuRecentFiles.Name = "mnuRecentFiles";
			this.mnuRecentFiles.Size = new System.Drawing.Size(189, 22);
			this.mnuRecentFiles.Text = "Recent projects";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(186, 6);
			// 
			// printToolStripMenu
			// 
			this.printToolStripMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.PrintV_toolStripMenu,
				this.toolStripSeparator13,
				this.PrintD_toolStripMenu,
				this.PrintC_toolStripMenu,
				this.toolStripSeparator10,
				this.PrintE_toolStripMenu,
				this.PrintF_toolStripMenu,
				this.PrintG_toolStripMenu,
				this.PrintEnum_MenuItem});
			this.printToolStripMenu.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenu.Image")));
			this.printToolStripMenu.Name = "printToolStripMenu";
			this.printToolStripMenu.Size = new System.Drawing.Size(189, 22);
			this.printToolStripMenu.Text = "Print";
			// 
			// PrintV_toolStripMenu
			// 
			this.PrintV_toolStripMenu.Name = "PrintV_toolStripMenu";
			this.PrintV_toolStripMenu.Size = new System.Drawing.Size(361, 22);
			this.PrintV_toolStripMenu.Text = "Print Variable List";
			this.PrintV_toolStripMenu.Click += new System.EventHandler(this.PrintV_toolStripMenu_Click);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(358, 6);
			// 
			// PrintD_toolStripMenu
			// 
			this.PrintD_toolStripMenu.Name = "PrintD_toolStripMenu";
			this.PrintD_toolStripMenu.Size = new System.Drawing.Size(361, 22);
			this.PrintD_toolStripMenu.Text = "Print Parameter List";
			this.PrintD_toolStripMenu.Click += new System.EventHandler(this.PrintD_toolStripMenu_Click);
			// 
			// PrintC_toolStripMenu
			// 
			this.PrintC_toolStripMenu.Name = "PrintC_toolStripMenu";
			this.PrintC_toolStripMenu.Size = new System.Drawing.Size(361, 22);
			this.PrintC_toolStripMenu.Text = "Print Parameter List Without Modbus Address Column";
			this.PrintC_toolStripMenu.Click += new System.EventHandler(this.PrintC_toolStripMenu_Click);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(358, 6);
			// 
			// PrintE_toolStripMenu
			// 
			this.PrintE_toolStripMenu.Name = "PrintE_toolStripMenu";
			this.PrintE_toolStripMenu.Size = new System.Drawing.Size(361, 22);
			this.PrintE_toolStripMenu.Text = "Print Input/Output Configuration";
			this.PrintE_toolStripMenu.Click += new System.EventHandler(this.PrintE_toolStripMenu_Click);
			// 
			// PrintF_toolStripMenu
			// 
			this.PrintF_toolStripMenu.Name = "PrintF_toolStripMenu";
			this.PrintF_toolStripMenu.Size = new System.Drawing.Size(361, 22);
			this.PrintF_toolStripMenu.Text = "Print Alarm List";
			this.PrintF_toolStripMenu.Click += new System.EventHandler(this.PrintF_toolStripMenu_Click);
			// 
			// PrintG_toolStripMenu
			// 
			this.PrintG_toolStripMenu.Name = "PrintG_toolStripMenu";
			this.PrintG_toolStripMenu.Size = new System.Drawing.Size(361, 22);
			this.PrintG_toolStripMenu.Text = "Print Status Variable List";
			this.PrintG_toolStripMenu.Click += new System.EventHandler(this.PrintG_toolStripMenu_Click);
			// 
			// PrintEnum_MenuItem
			// 
			this.PrintEnum_MenuItem.Name = "PrintEnum_MenuItem";
			this.PrintEnum_MenuItem.Size = new System.Drawing.Size(361, 22);
			this.PrintEnum_MenuItem.Text = "Print Enum List";
			this.PrintEnum_MenuItem.Click += new System.EventHandler(this.PrintEnum_MenuItem_Click);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(186, 6);
			// 
			// mergeToolStripMenuItem
			// 
			this.mergeToolStripMenuItem.Name = "mergeToolStripMenuItem";
			this.mergeToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.mergeToolStripMenuItem.Text = "Merge...";
			this.mergeToolStripMenuItem.Click += new System.EventHandler(this.mergeToolStripMenuItem_Click);
			// 
			// mnuImportAK2project
			// 
			this.mnuImportAK2project.Name = "mnuImportAK2project";
			this.mnuImportAK2project.Size = new System.Drawing.Size(189, 22);
			this.mnuImportAK2project.Text = "Import external data...";
			this.mnuImportAK2project.Click += new System.EventHandler(this.mnuImportAK2project_Click);
			// 
			// toolStripSeparatorMerge
			// 
			this.toolStripSeparatorMerge.Name = "toolStripSeparatorMerge";
			this.toolStripSeparatorMerge.Size = new System.Drawing.Size(186, 6);
			// 
			// ImportToolStripMenuItem
			// 
			this.ImportToolStripMenuItem.Name = "ImportToolStripMenuItem";
			this.ImportToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.ImportToolStripMenuItem.Text = "Import XLS File...";
			this.ImportToolStripMenuItem.Click += new System.EventHandler(this.ImportToolStripMenuItem_Click);
			// 
			// mergeXLStoolStripMenuItem
			// 
			this.mergeXLStoolStripMenuItem.Name = "mergeXLStoolStripMenuItem";
			this.mergeXLStoolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.mergeXLStoolStripMenuItem.Text = "Merge with XLS File...";
			this.mergeXLStoolStripMenuItem.Click += new System.EventHandler(this.mergeXLStoolStripMenuItem_Click);
			// 
			// toolStripSeparatorXLS
			// 
			this.toolStripSeparatorXLS.Name = "toolStripSeparatorXLS";
			this.toolStripSeparatorXLS.Size = new System.Drawing.Size(186, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// mnuView
			// 
			this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuShowHideColumn,
			this.mnuShowMLColumns,
			this.mnuShowUnusedParamsGrayed,
			this.mnuHideUnusedParams,
			this.mnuShowLockedParameters,
			this.mnuShowCompileResult,
			this.mnuEnableDevMode});
			this.mnuView.Name = "mnuView";
			this.mnuView.Size = new System.Drawing.Size(44, 20);
			this.mnuView.Text = "View";
			this.mnuView.DropDownOpening += new System.EventHandler(this.mnuView_DropDownOpening);
			// 
			// mnuShowHideColumn
			// 
			this.mnuShowHideColumn.Name = "mnuShowHideColumn";
			this.mnuShowHideColumn.Size = new System.Drawing.Size(247, 22);
			this.mnuShowHideColumn.Text = "Show/Hide column..";
			this.mnuShowHideColumn.Click += new System.EventHandler(this.mnuShowHideColumn_Click);
			// 
			// mnuShowMLColumns
			// 
			this.mnuShowMLColumns.Checked = true;
			this.mnuShowMLColumns.CheckOnClick = true;
			this.mnuShowMLColumns.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mnuShowMLColumns.Name = "mnuShowMLColumns";
			this.mnuShowMLColumns.Size = new System.Drawing.Size(247, 22);
			this.mnuShowMLColumns.Text = "Show multilanguage columns";
			this.mnuShowMLColumns.Click += new System.EventHandler(this.mnuShowUnusedParamsGrayed_Click);
			// 
			// mnuShowUnusedParamsGrayed
			// 
			this.mnuShowUnusedParamsGrayed.CheckOnClick = true;
			this.mnuShowUnusedParamsGrayed.Name = "mnuShowUnusedParamsGrayed";
			this.mnuShowUnusedParamsGrayed.Size = new System.Drawing.Size(247, 22);
			this.mnuShowUnusedParamsGrayed.Text = "Show unused params grayed out";
			this.mnuShowUnusedParamsGrayed.Click += new System.EventHandler(this.mnuShowUnusedParamsGrayed_Click);
			// 
			// mnuHideUnusedParams
			// 
			this.mnuHideUnusedParams.CheckOnClick = true;
			this.mnuHideUnusedParams.Name = "mnuHideUnusedParams";
			this.mnuHideUnusedParams.Size = new System.Drawing.Size(247, 22);
			this.mnuHideUnusedParams.Text = "Hide unused params";
			this.mnuHideUnusedParams.Click += new System.EventHandler(this.mnuShowUnusedParamsGrayed_Click);
			// 
			// mnuShowLockedParameters
			// 
			this.mnuShowLockedParameters.CheckOnClick = true;
			this.mnuShowLockedParameters.Name = "mnuShowLockedParameters";
			this.mnuShowLockedParameters.Size = new System.Drawing.Size(247, 22);
			this.mnuShowLockedParameters.Text = "Show locked parameters";
			this.mnuShowLockedParameters.Click += new System.EventHandler(this.mnuShowUnusedParamsGrayed_Click);
			// 
			// mnuShowCompileResult
			// 
			this.mnuShowCompileResult.CheckOnClick = true;
			this.mnuShowCompileResult.Name = "mnuShowCompileResult";
			this.mnuShowCompileResult.Size = new System.Drawing.Size(247, 22);
			this.mnuShowCompileResult.Text = "Show compile result";
			this.mnuShowCompileResult.Click += new System.EventHandler(this.mnuShowCompileResult_Click);
			// 
			// mnuEnableDevMode
			// 
			this.mnuEnableDevMode.Name = "mnuEnableDevMode";
			this.mnuEnableDevMode.Size = new System.Drawing.Size(247, 22);
			this.mnuEnableDevMode.Text = "Enable developer mode";
			this.mnuEnableDevMode.Visible = false;
			this.mnuEnableDevMode.Click += new System.EventHandler(this.mnuEnableDevMode_Click);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.MyKManagerToolStripMenuItem,
				this.toolStripSeparator6,
				this.mnuEditLanguages,
				this.ImportFiletoolStripMenuItem,
				this.ExportFiletoolStripMenuItem,
				this.toolStripSeparator8,
				this.ExportMenutoolStripMenuItem,
				this.toolStripSeparator11,
				this.ProjectOptionsToolStripMenuItem,
				this.GatewayConfigtoolStripMenuItem,
				this.mnuEditEDFSettings,
				this.toolStripSeparator7,
				this.mnuEditMUnit,
				this.mnuEditVRFunctions,
				this.mnuEditIOTypes,
				this.mnuEditProductCodes});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.toolsToolStripMenuItem.Text = "Tools";
			// 
			// MyKManagerToolStripMenuItem
			// 
			this.MyKManagerToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("MyKManagerToolStripMenuItem.Image")));
			this.MyKManagerToolStripMenuItem.Name = "MyKManagerToolStripMenuItem";
			this.MyKManagerToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.MyKManagerToolStripMenuItem.Text = "Launch MyK Manager";
			this.MyKManagerToolStripMenuItem.Click += new System.EventHandler(this.MyKManagerToolStripMenuItem_Click);
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(205, 6);
			// 
			// mnuEditLanguages
			// 
			this.mnuEditLanguages.Name = "mnuEditLanguages";
			this.mnuEditLanguages.Size = new System.Drawing.Size(208, 22);
			this.mnuEditLanguages.Text = "Edit Languages...";
			this.mnuEditLanguages.Click += new System.EventHandler(this.mnuEditLanguages_Click);
			// 
			// ImportFiletoolStripMenuItem
			// 
			this.ImportFiletoolStripMenuItem.Name = "ImportFiletoolStripMenuItem";
			this.ImportFiletoolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.ImportFiletoolStripMenuItem.Text = "Import Language File ...";
			this.ImportFiletoolStripMenuItem.Click += new System.EventHandler(this.ImportFiletoolStripMenuItem_Click);
			// 
			// ExportFiletoolStripMenuItem
			// 
			this.ExportFiletoolStripMenuItem.Name = "ExportFiletoolStripMenuItem";
			this.ExportFiletoolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.ExportFiletoolStripMenuItem.Text = "Export Language File...";
			this.ExportFiletoolStripMenuItem.Click += new System.EventHandler(this.ExportFiletoolStripMenuItem_Click);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(205, 6);
			// 
			// ExportMenutoolStripMenuItem
			// 
			this.ExportMenutoolStripMenuItem.Name = "ExportMenutoolStripMenuItem";
			this.ExportMenutoolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.ExportMenutoolStripMenuItem.Text = "Export menu structure...";
			this.ExportMenutoolStripMenuItem.Click += new System.EventHandler(this.ExportMenutoolStripMenuItem_Click);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(205, 6);
			// 
			// ProjectOptionsToolStripMenuItem
			// 
			this.ProjectOptionsToolStripMenuItem.Name = "ProjectOptionsToolStripMenuItem";
			this.ProjectOptionsToolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.ProjectOptionsToolStripMenuItem.Text = "Project Options...";
			this.ProjectOptionsToolStripMenuItem.Click += new System.EventHandler(this.ProjectOptionsToolStripMenuItem_Click);
			// 
			// GatewayConfigtoolStripMenuItem
			// 
			this.GatewayConfigtoolStripMenuItem.Name = "GatewayConfigtoolStripMenuItem";
			this.GatewayConfigtoolStripMenuItem.Size = new System.Drawing.Size(208, 22);
			this.GatewayConfigtoolStripMenuItem.Text = "Gateway Configuration";
			this.GatewayConfigtoolStripMenuItem.Click += new System.EventHandler(this.GatewayConfigtoolStripMenuItem_Click);
			// 
			// mnuEditEDFSettings
			// 
			this.mnuEditEDFSettings.Name = "mnuEditEDFSettings";
			this.mnuEditEDFSettings.Size = new System.Drawing.Size(208, 22);
			this.mnuEditEDFSettings.Text = "Edit EDF settings...";
			this.mnuEditEDFSettings.Visible = false;
			this.mnuEditEDFSettings.Click += new System.EventHandler(this.mnuEditEDFSettings_Click);
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(205, 6);
			// 
			// mnuEditMUnit
			// 
			this.mnuEditMUnit.Name = "mnuEditMUnit";
			this.mnuEditMUnit.Size = new System.Drawing.Size(208, 22);
			this.mnuEditMUnit.Text = "Edit measurement units...";
			this.mnuEditMUnit.Click += new System.EventHandler(this.mnuEditMUnit_Click);
			// 
			// mnuEditVRFunctions
			// 
			this.mnuEditVRFunctions.Name = "mnuEditVRFunctions";
			this.mnuEditVRFunctions.Size = new System.Drawing.Size(208, 22);
			this.mnuEditVRFunctions.Text = "Edit VR functions...";
			this.mnuEditVRFunctions.Click += new System.EventHandler(this.mnuEditVRFunctions_Click);
			// 
			// mnuEditIOTypes
			// 
			this.mnuEditIOTypes.Name = "mnuEditIOTypes";
			this.mnuEditIOTypes.Size = new System.Drawing.Size(208, 22);
			this.mnuEditIOTypes.Text = "Edit I/O types...";
			this.mnuEditIOTypes.Click += new System.EventHandler(this.mnuEditIOTypes_Click);
			// 
			// MenuInfo
			// 
			this.MenuInfo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.MenuItemHelp,
			this.MenuItemVersionHistory,
			this.MenuItemInformation});
			this.MenuInfo.Name = "MenuInfo";
			this.MenuInfo.Size = new System.Drawing.Size(24, 20);
			this.MenuInfo.Text = "?";
			// 
			// MenuItemHelp
			// 
			this.MenuItemHelp.Name = "MenuItemHelp";
			this.MenuItemHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.MenuItemHelp.Size = new System.Drawing.Size(154, 22);
			this.MenuItemHelp.Text = "&Help";
			this.MenuItemHelp.Click += new System.EventHandler(this.MenuItemHelp_Click);
			// 
			// MenuItemVersionHistory
			// 
			this.MenuItemVersionHistory.Name = "MenuItemVersionHistory";
			this.MenuItemVersionHistory.Size = new System.Drawing.Size(154, 22);
			this.MenuItemVersionHistory.Text = "Version History";
			this.MenuItemVersionHistory.Click += new System.EventHandler(this.MenuItemVersionHistory_Click);
			// 
			// MenuItemInformation
			// 
			this.MenuItemInformation.Image = ((System.Drawing.Image)(resources.GetObject("MenuItemInformation.Image")));
			this.MenuItemInformation.Name = "MenuItemInformation";
			this.MenuItemInformation.Size = new System.Drawing.Size(154, 22);
			this.MenuItemInformation.Text = "Information";
			this.MenuItemInformation.Click += new System.EventHandler(this.MenuItemInformation_Click);
			// 
			// toolStripMainMenu
			// 
			this.toolStripMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripButtonOpen,
			this.toolStripButtonSave,
			this.toolStripButtonPrint,
			this.toolStripSeparator15,
			this.toolStripButtonCompile,
			this.toolStripSeparator16,
			this.toolStripButtonMyKManager,
			this.toolStripSeparator17,
			this.toolStripButtonAbout,
			this.toolStripButtonHelp});
			this.toolStripMainMenu.Location = new System.Drawing.Point(0, 24);
			this.toolStripMainMenu.Name = "toolStripMainMenu";
			this.toolStripMainMenu.Size = new System.Drawing.Size(1004, 25);
			this.toolStripMainMenu.TabIndex = 2;
			this.toolStripMainMenu.Text = "toolStrip1";
			// 
			// toolStripButtonOpen
			// 
			this.toolStripButtonOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonOpen.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOpen.Image")));
			this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonOpen.Name = "toolStripButtonOpen";
			this.toolStripButtonOpen.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonOpen.Text = "toolStripButton1";
			this.toolStripButtonOpen.ToolTipText = "Open Configuration File";
			this.toolStripButtonOpen.Click += new System.EventHandler(this.toolStripButtonOpen_Click);
			// 
			// toolStripButtonSave
			// 
			this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonSave.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSave.Image")));
			this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonSave.Name = "toolStripButtonSave";
			this.toolStripButtonSave.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonSave.Text = "toolStripButtonSave";
			this.toolStripButtonSave.ToolTipText = "Save Configuration File";
			this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
			// 
			// toolStripButtonPrint
			// 
			this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrint.Image")));
			this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonPrint.Text = "toolStripButton1";
			this.toolStripButtonPrint.ToolTipText = "Print Variable List";
			this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonCompile
			// 
			this.toolStripButtonCompile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonCompile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCompile.Image")));
			this.toolStripButtonCompile.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonCompile.Name = "toolStripButtonCompile";
			this.toolStripButtonCompile.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonCompile.Text = "Generate and Compile";
			this.toolStripButtonCompile.Click += new System.EventHandler(this.toolStripButtonCompile_Click);
			// 
			// toolStripSeparator16
			// 
			this.toolStripSeparator16.Name = "toolStripSeparator16";
			this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonMyKManager
			// 
			this.toolStripButtonMyKManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonMyKManager.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonMyKManager.Image")));
			this.toolStripButtonMyKManager.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonMyKManager.Name = "toolStripButtonMyKManager";
			this.toolStripButtonMyKManager.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonMyKManager.Text = "Launch MyK Manager";
			this.toolStripButtonMyKManager.Click += new System.EventHandler(this.toolStripButtonMyKManager_Click);
			// 
			// toolStripSeparator17
			// 
			this.toolStripSeparator17.Name = "toolStripSeparator17";
			this.toolStripSeparator17.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripButtonAbout
			// 
			this.toolStripButtonAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonAbout.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAbout.Image")));
			this.toolStripButtonAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonAbout.Name = "toolStripButtonAbout";
			this.toolStripButtonAbout.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonAbout.Text = "toolStripButton2";
			this.toolStripButtonAbout.ToolTipText = "Information";
			this.toolStripButtonAbout.Click += new System.EventHandler(this.toolStripButtonAbout_Click);
			// 
			// toolStripButtonHelp
			// 
			this.toolStripButtonHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButtonHelp.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonHelp.Image")));
			this.toolStripButtonHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonHelp.Name = "toolStripButtonHelp";
			this.toolStripButtonHelp.Size = new System.Drawing.Size(23, 22);
			this.toolStripButtonHelp.Text = "toolStripButton3";
			this.toolStripButtonHelp.ToolTipText = "Help";
			this.toolStripButtonHelp.Visible = false;
			this.toolStripButtonHelp.Click += new System.EventHandler(this.toolStripButtonHelp_Click);
			// 
			// statusStripOne
			// 
			this.statusStripOne.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabelImport,
			this.toolStripProgressBarImport});
			this.statusStripOne.Location = new System.Drawing.Point(0, 672);
			this.statusStripOne.Name = "statusStripOne";
			this.statusStripOne.Size = new System.Drawing.Size(1004, 22);
			this.statusStripOne.TabIndex = 3;
			this.statusStripOne.Text = "statusStrip1";
			// 
			// toolStripStatusLabelImport
			// 
			this.toolStripStatusLabelImport.BackColor = System.Drawing.Color.Transparent;
			this.toolStripStatusLabelImport.Name = "toolStripStatusLabelImport";
			this.toolStripStatusLabelImport.Size = new System.Drawing.Size(84, 17);
			this.toolStripStatusLabelImport.Text = "Import Status: ";
			this.toolStripStatusLabelImport.Visible = false;
			// 
			// toolStripProgressBarImport
			// 
			this.toolStripProgressBarImport.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.toolStripProgressBarImport.Name = "toolStripProgressBarImport";
			this.toolStripProgressBarImport.Size = new System.Drawing.Size(200, 16);
			this.toolStripProgressBarImport.Visible = false;
			// 
			// tabPageDO
			// 
			this.tabPageDO.Controls.Add(this.splitContainer3);
			this.tabPageDO.Location = new System.Drawing.Point(4, 22);
			this.tabPageDO.Name = "tabPageDO";
			this.tabPageDO.Size = new System.Drawing.Size(986, 475);
			this.tabPageDO.TabIndex = 3;
			this.tabPageDO.Text = "Digital Output";
			this.tabPageDO.UseVisualStyleBackColor = true;
			// 
			// splitContainer3
			// 
			this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer3.Location = new System.Drawing.Point(0, 0);
			this.splitContainer3.Name = "splitContainer3";
			// 
			// splitContainer3.Panel1
			// 
			this.splitContainer3.Panel1.Controls.Add(this.grdDOConfig);
			// 
			// splitContainer3.Panel2
			// 
			this.splitContainer3.Panel2.Controls.Add(this.grdVirtualDO);
			this.splitContainer3.Size = new System.Drawing.Size(986, 475);
			this.splitContainer3.SplitterDistance = 327;
			this.splitContainer3.TabIndex = 20;
			// 
			// grdDOConfig
			// 
			this.grdDOConfig.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdDOConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDOConfig.Location = new System.Drawing.Point(0, 0);
			this.grdDOConfig.Name = "grdDOConfig";
			this.grdDOConfig.Size = new System.Drawing.Size(327, 475);
			this.grdDOConfig.TabIndex = 0;
			// 
			// grdVirtualDO
			// 
			this.grdVirtualDO.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdVirtualDO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdVirtualDO.Location = new System.Drawing.Point(0, 0);
			this.grdVirtualDO.Name = "grdVirtualDO";
			this.grdVirtualDO.Size = new System.Drawing.Size(655, 475);
			this.grdVirtualDO.TabIndex = 0;
			// 
			// tabPageAI
			// 
			this.tabPageAI.Controls.Add(this.splitContainer1);
			this.tabPageAI.Location = new System.Drawing.Point(4, 22);
			this.tabPageAI.Name = "tabPageAI";
			this.tabPageAI.Size = new System.Drawing.Size(986, 475);
			this.tabPageAI.TabIndex = 2;
			this.tabPageAI.Text = "Analog Input";
			this.tabPageAI.UseVisualStyleBackColor = true;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.grdAIConfig);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.grdVirtualAI);
			this.splitContainer1.Size = new System.Drawing.Size(986, 475);
			this.splitContainer1.SplitterDistance = 512;
			this.splitContainer1.TabIndex = 17;
			// 
			// grdAIConfig
			// 
			this.grdAIConfig.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdAIConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdAIConfig.Location = new System.Drawing.Point(0, 0);
			this.grdAIConfig.Name = "grdAIConfig";
			this.grdAIConfig.Size = new System.Drawing.Size(512, 475);
			this.grdAIConfig.TabIndex = 17;
			// 
			// grdVirtualAI
			// 
			this.grdVirtualAI.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdVirtualAI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdVirtualAI.Location = new System.Drawing.Point(0, 0);
			this.grdVirtualAI.Name = "grdVirtualAI";
			this.grdVirtualAI.Size = new System.Drawing.Size(470, 475);
			this.grdVirtualAI.TabIndex = 0;
			// 
			// tabPageDI
			// 
			this.tabPageDI.Controls.Add(this.splitContainer2);
			this.tabPageDI.Location = new System.Drawing.Point(4, 22);
			this.tabPageDI.Name = "tabPageDI";
			this.tabPageDI.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageDI.Size = new System.Drawing.Size(986, 475);
			this.tabPageDI.TabIndex = 1;
			this.tabPageDI.Text = "Digital Input";
			this.tabPageDI.UseVisualStyleBackColor = true;
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(3, 3);
			this.splitContainer2.Name = "splitContainer2";
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.grdDIConfig);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.grdVirtualDI);
			this.splitContainer2.Size = new System.Drawing.Size(980, 469);
			this.splitContainer2.SplitterDistance = 340;
			this.splitContainer2.TabIndex = 19;
			// 
			// grdDIConfig
			// 
			this.grdDIConfig.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdDIConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdDIConfig.Location = new System.Drawing.Point(0, 0);
			this.grdDIConfig.Name = "grdDIConfig";
			this.grdDIConfig.Size = new System.Drawing.Size(340, 469);
			this.grdDIConfig.TabIndex = 19;
			// 
			// grdVirtualDI
			// 
			this.grdVirtualDI.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdVirtualDI.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdVirtualDI.Location = new System.Drawing.Point(0, 0);
			this.grdVirtualDI.Name = "grdVirtualDI";
			this.grdVirtualDI.Size = new System.Drawing.Size(636, 469);
			this.grdVirtualDI.TabIndex = 0;
			// 
			// btnSaveToC
			// 
			this.btnSaveToC.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveToC.Image")));
			this.btnSaveToC.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSaveToC.Location = new System.Drawing.Point(256, 51);
			this.btnSaveToC.Name = "btnSaveToC";
			this.btnSaveToC.Size = new System.Drawing.Size(187, 42);
			this.btnSaveToC.TabIndex = 28;
			this.btnSaveToC.Text = "Generate  &&  Compile";
			this.btnSaveToC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSaveToC.UseVisualStyleBackColor = true;
			this.btnSaveToC.Click += new System.EventHandler(this.btnSaveToC_Click);
			// 
			// tabControlMcx
			// 
			this.tabControlMcx.Controls.Add(this.tabPageCompile);
			this.tabControlMcx.Controls.Add(this.tabPageMenu);
			this.tabControlMcx.Controls.Add(this.tabPageAlm);
			this.tabControlMcx.Controls.Add(this.tabPageDI);
			this.tabControlMcx.Controls.Add(this.tabPageAI);
			this.tabControlMcx.Controls.Add(this.tabPageDO);
			this.tabControlMcx.Controls.Add(this.tabPageAO);
			this.tabControlMcx.Controls.Add(this.tabPageAppStrings);
			this.tabControlMcx.Controls.Add(this.tabPageFunc);
			this.tabControlMcx.Controls.Add(this.tabPageEnums);
			this.tabControlMcx.Controls.Add(this.tabPageQS);
			this.tabControlMcx.Location = new System.Drawing.Point(6, 160);
			this.tabControlMcx.Name = "tabControlMcx";
			this.tabControlMcx.SelectedIndex = 0;
			this.tabControlMcx.Size = new System.Drawing.Size(994, 501);
			this.tabControlMcx.TabIndex = 0;
			this.tabControlMcx.Click += new System.EventHandler(this.tabControlMcx_Click);
			// 
			// tabPageCompile
			// 
			this.tabPageCompile.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.tabPageCompile.Controls.Add(this.groupBox1);
			this.tabPageCompile.Controls.Add(this.labelMCX);
			this.tabPageCompile.Controls.Add(this.pictureBoxMCX);
			this.tabPageCompile.Controls.Add(this.pictureBox2);
			this.tabPageCompile.Location = new System.Drawing.Point(4, 22);
			this.tabPageCompile.Name = "tabPageCompile";
			this.tabPageCompile.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageCompile.Size = new System.Drawing.Size(986, 475);
			this.tabPageCompile.TabIndex = 6;
			this.tabPageCompile.Text = "Compile & Upload";
			this.tabPageCompile.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.checkBoxMultiLang);
			this.groupBox1.Controls.Add(this.label9);
			this.groupBox1.Controls.Add(this.panelLanguageList);
			this.groupBox1.Controls.Add(this.btnSaveToC);
			this.groupBox1.Controls.Add(this.btn_Myk);
			this.groupBox1.Controls.Add(this.labelLanguageList);
			this.groupBox1.Controls.Add(this.btn_Upload);
			this.groupBox1.Controls.Add(this.btn_Simulator);
			this.groupBox1.Controls.Add(this.comboBoxLanguages);
			this.groupBox1.Location = new System.Drawing.Point(508, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(464, 287);
			this.groupBox1.TabIndex = 51;
			this.groupBox1.TabStop = false;
			// 
			// checkBoxMultiLang
			// 
			this.checkBoxMultiLang.AutoSize = true;
			this.checkBoxMultiLang.Checked = true;
			this.checkBoxMultiLang.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxMultiLang.Location = new System.Drawing.Point(31, 56);
			this.checkBoxMultiLang.Name = "checkBoxMultiLang";
			this.checkBoxMultiLang.Size = new System.Drawing.Size(92, 17);
			this.checkBoxMultiLang.TabIndex = 52;
			this.checkBoxMultiLang.Text = "Multilanguage";
			this.checkBoxMultiLang.UseVisualStyleBackColor = true;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(29, 12);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(170, 13);
			this.label9.TabIndex = 42;
			this.label9.Text = "Select working language";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panelLanguageList
			// 
			this.panelLanguageList.BackColor = System.Drawing.Color.Gainsboro;
			this.panelLanguageList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelLanguageList.Controls.Add(this.listViewLanguages);
			this.panelLanguageList.Location = new System.Drawing.Point(31, 90);
			this.panelLanguageList.Name = "panelLanguageList";
			this.panelLanguageList.Size = new System.Drawing.Size(170, 191);
			this.panelLanguageList.TabIndex = 51;
			// 
			// listViewLanguages
			// 
			this.listViewLanguages.BackColor = System.Drawing.Color.Beige;
			this.listViewLanguages.CheckBoxes = true;
			this.listViewLanguages.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1});
			this.listViewLanguages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listViewLanguages.Location = new System.Drawing.Point(3, 3);
			this.listViewLanguages.Name = "listViewLanguages";
			this.listViewLanguages.Size = new System.Drawing.Size(162, 183);
			this.listViewLanguages.TabIndex = 49;
			this.listViewLanguages.UseCompatibleStateImageBehavior = false;
			this.listViewLanguages.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Language";
			this.columnHeader1.Width = 130;
			// 
			// btn_Myk
			// 
			this.btn_Myk.Image = ((System.Drawing.Image)(resources.GetObject("btn_Myk.Image")));
			this.btn_Myk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_Myk.Location = new System.Drawing.Point(256, 195);
			this.btn_Myk.Name = "btn_Myk";
			this.btn_Myk.Size = new System.Drawing.Size(187, 42);
			this.btn_Myk.TabIndex = 46;
			this.btn_Myk.TabStop = false;
			this.btn_Myk.Text = "Copy Application To MyK";
			this.btn_Myk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Myk.UseVisualStyleBackColor = true;
			this.btn_Myk.Click += new System.EventHandler(this.btn_Myk_Click);
			// 
			// labelLanguageList
			// 
			this.labelLanguageList.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelLanguageList.Location = new System.Drawing.Point(29, 74);
			this.labelLanguageList.Name = "labelLanguageList";
			this.labelLanguageList.Size = new System.Drawing.Size(169, 16);
			this.labelLanguageList.TabIndex = 50;
			this.labelLanguageList.Text = "Select one or more languages";
			this.labelLanguageList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btn_Upload
			// 
			this.btn_Upload.Image = ((System.Drawing.Image)(resources.GetObject("btn_Upload.Image")));
			this.btn_Upload.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_Upload.Location = new System.Drawing.Point(256, 147);
			this.btn_Upload.Name = "btn_Upload";
			this.btn_Upload.Size = new System.Drawing.Size(187, 42);
			this.btn_Upload.TabIndex = 45;
			this.btn_Upload.TabStop = false;
			this.btn_Upload.Text = "Upload Into Device";
			this.btn_Upload.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Upload.UseVisualStyleBackColor = true;
			this.btn_Upload.Click += new System.EventHandler(this.btn_Upload_Click);
			// 
			// btn_Simulator
			// 
			this.btn_Simulator.Image = ((System.Drawing.Image)(resources.GetObject("btn_Simulator.Image")));
			this.btn_Simulator.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btn_Simulator.Location = new System.Drawing.Point(256, 99);
			this.btn_Simulator.Name = "btn_Simulator";
			this.btn_Simulator.Size = new System.Drawing.Size(187, 42);
			this.btn_Simulator.TabIndex = 44;
			this.btn_Simulator.Text = "Start PC Simulator";
			this.btn_Simulator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btn_Simulator.UseVisualStyleBackColor = true;
			this.btn_Simulator.Click += new System.EventHandler(this.btn_Simulator_Click);
			// 
			// comboBoxLanguages
			// 
			this.comboBoxLanguages.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLanguages.FormattingEnabled = true;
			this.comboBoxLanguages.Location = new System.Drawing.Point(31, 27);
			this.comboBoxLanguages.Name = "comboBoxLanguages";
			this.comboBoxLanguages.Size = new System.Drawing.Size(170, 21);
			this.comboBoxLanguages.TabIndex = 40;
			this.comboBoxLanguages.SelectedIndexChanged += new System.EventHandler(this.comboBoxLanguages_SelectedIndexChanged);
			// 
			// labelMCX
			// 
			this.labelMCX.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMCX.Location = new System.Drawing.Point(380, 442);
			this.labelMCX.Name = "labelMCX";
			this.labelMCX.Size = new System.Drawing.Size(211, 11);
			this.labelMCX.TabIndex = 43;
			this.labelMCX.Text = "- MCX08 -";
			this.labelMCX.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pictureBoxMCX
			// 
			this.pictureBoxMCX.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxMCX.Image")));
			this.pictureBoxMCX.Location = new System.Drawing.Point(380, 295);
			this.pictureBoxMCX.Name = "pictureBoxMCX";
			this.pictureBoxMCX.Size = new System.Drawing.Size(211, 141);
			this.pictureBoxMCX.TabIndex = 40;
			this.pictureBoxMCX.TabStop = false;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox2.ErrorImage = null;
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(6, 8);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(496, 281);
			this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 39;
			this.pictureBox2.TabStop = false;
			// 
			// tabPageMenu
			// 
			this.tabPageMenu.Controls.Add(this.splitContainerMenu);
			this.tabPageMenu.Location = new System.Drawing.Point(4, 22);
			this.tabPageMenu.Name = "tabPageMenu";
			this.tabPageMenu.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageMenu.Size = new System.Drawing.Size(986, 475);
			this.tabPageMenu.TabIndex = 0;
			this.tabPageMenu.Text = "Menu & Parameters";
			this.tabPageMenu.UseVisualStyleBackColor = true;
			// 
			// splitContainerMenu
			// 
			this.splitContainerMenu.Location = new System.Drawing.Point(0, 0);
			this.splitContainerMenu.Name = "splitContainerMenu";
			// 
			// splitContainerMenu.Panel1
			// 
			this.splitContainerMenu.Panel1.Controls.Add(this.tvMenuTree);
			// 
			// splitContainerMenu.Panel2
			// 
			this.splitContainerMenu.Panel2.Controls.Add(this.tabControlParamVar);
			this.splitContainerMenu.Size = new System.Drawing.Size(992, 475);
			this.splitContainerMenu.SplitterDistance = 329;
			this.splitContainerMenu.TabIndex = 17;
			// 
			// tvMenuTree
			// 
			this.tvMenuTree.AllowMenuWithParamAndSubMenus = false;
			this.tvMenuTree.ContextMenuStrip = this.mnuTreeMenu;
			this.tvMenuTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvMenuTree.HideParams = false;
			this.tvMenuTree.Location = new System.Drawing.Point(0, 0);
			this.tvMenuTree.Name = "tvMenuTree";
			this.tvMenuTree.ReadOnly = false;
			this.tvMenuTree.ShowIcons = true;
			this.tvMenuTree.Size = new System.Drawing.Size(329, 475);
			this.tvMenuTree.TabIndex = 14;
			this.tvMenuTree.NodeMouseClick += new System.EventHandler(this.tvMenuTree_NodeMouseClick);
			this.tvMenuTree.DataChanged += new System.EventHandler(this.tvMenuTree_DataChanged);
			// 
			// mnuTreeMenu
			// 
			this.mnuTreeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFind,
			this.toolStripSeparator23,
			this.mnuCreateNewMenu,
			this.mnuCreateNewParameter,
			this.mnuAddMenu,
			this.mnuAddParam,
			this.mnuEdit,
			this.mnuRemove,
			this.toolStripSeparator3,
			this.mnuTreeCut,
			this.mnuTreeCopy,
			this.mnuTreePaste,
			this.toolStripSeparator4,
			this.mnuExpandNode,
			this.mnuCollapseNode,
			this.toolStripSeparator24,
			this.mnuMoveUp,
			this.mnuMoveDown,
			this.toolStripSeparator9,
			this.mnuShowEDF});
			this.mnuTreeMenu.Name = "mnuEditMenu";
			this.mnuTreeMenu.Size = new System.Drawing.Size(211, 364);
			// 
			// mnuFind
			// 
			this.mnuFind.Name = "mnuFind";
			this.mnuFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.mnuFind.Size = new System.Drawing.Size(210, 22);
			this.mnuFind.Text = "Find...";
			this.mnuFind.Click += new System.EventHandler(this.mnuFindInTree_Click);
			// 
			// toolStripSeparator23
			// 
			this.toolStripSeparator23.Name = "toolStripSeparator23";
			this.toolStripSeparator23.Size = new System.Drawing.Size(207, 6);
			// 
			// mnuCreateNewMenu
			// 
			this.mnuCreateNewMenu.Name = "mnuCreateNewMenu";
			this.mnuCreateNewMenu.Size = new System.Drawing.Size(210, 22);
			this.mnuCreateNewMenu.Text = "Add new menu...";
			this.mnuCreateNewMenu.Click += new System.EventHandler(this.mnuCreateNewMenu_Click);
			// 
			// mnuCreateNewParameter
			// 
			this.mnuCreateNewParameter.Name = "mnuCreateNewParameter";
			this.mnuCreateNewParameter.Size = new System.Drawing.Size(210, 22);
			this.mnuCreateNewParameter.Text = "Add new parameter...";
			this.mnuCreateNewParameter.Click += new System.EventHandler(this.mnuCreateNewParameter_Click);
			// 
			// mnuAddMenu
			// 
			this.mnuAddMenu.Name = "mnuAddMenu";
			this.mnuAddMenu.Size = new System.Drawing.Size(210, 22);
			this.mnuAddMenu.Text = "Add menu...";
			this.mnuAddMenu.Click += new System.EventHandler(this.mnuAddMenu_Click);
			// 
			// mnuAddParam
			// 
			this.mnuAddParam.Name = "mnuAddParam";
			this.mnuAddParam.Size = new System.Drawing.Size(210, 22);
			this.mnuAddParam.Text = "Add parameter...";
			this.mnuAddParam.Click += new System.EventHandler(this.mnuAddParam_Click);
			// 
			// mnuEdit
			// 
			this.mnuEdit.Name = "mnuEdit";
			this.mnuEdit.Size = new System.Drawing.Size(210, 22);
			this.mnuEdit.Text = "Edit...";
			this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
			// 
			// mnuRemove
			// 
			this.mnuRemove.Name = "mnuRemove";
			this.mnuRemove.Size = new System.Drawing.Size(210, 22);
			this.mnuRemove.Text = "Remove menu/parameter";
			this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(207, 6);
			// 
			// mnuTreeCut
			// 
			this.mnuTreeCut.Name = "mnuTreeCut";
			this.mnuTreeCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.mnuTreeCut.Size = new System.Drawing.Size(210, 22);
			this.mnuTreeCut.Text = "Cut";
			this.mnuTreeCut.Click += new System.EventHandler(this.mnuTreeCut_Click);
			// 
			// mnuTreeCopy
			// 
			this.mnuTreeCopy.Name = "mnuTreeCopy";
			this.mnuTreeCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.mnuTreeCopy.Size = new System.Drawing.Size(210, 22);
			this.mnuTreeCopy.Text = "Copy";
			this.mnuTreeCopy.Click += new System.EventHandler(this.mnuTreeCopy_Click);
			// 
			// mnuTreePaste
			// 
			this.mnuTreePaste.Name = "mnuTreePaste";
			this.mnuTreePaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.mnuTreePaste.Size = new System.Drawing.Size(210, 22);
			this.mnuTreePaste.Text = "Paste";
			this.mnuTreePaste.Click += new System.EventHandler(this.mnuTreePaste_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(207, 6);
			// 
			// mnuExpandNode
			// 
			this.mnuExpandNode.Name = "mnuExpandNode";
			this.mnuExpandNode.Size = new System.Drawing.Size(210, 22);
			this.mnuExpandNode.Text = "Expand Selected Node";
			this.mnuExpandNode.Click += new System.EventHandler(this.mnuExpandNode_Click);
			// 
			// mnuCollapseNode
			// 
			this.mnuCollapseNode.Name = "mnuCollapseNode";
			this.mnuCollapseNode.Size = new System.Drawing.Size(210, 22);
			this.mnuCollapseNode.Text = "Collapse Selected Node";
			this.mnuCollapseNode.Click += new System.EventHandler(this.mnuCollapseNode_Click);
			// 
			// toolStripSeparator24
			// 
			this.toolStripSeparator24.Name = "toolStripSeparator24";
			this.toolStripSeparator24.Size = new System.Drawing.Size(207, 6);
			// 
			// mnuMoveUp
			// 
			this.mnuMoveUp.Name = "mnuMoveUp";
			this.mnuMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
						| System.Windows.Forms.Keys.Space)
						| System.Windows.Forms.Keys.Alt)));
			this.mnuMoveUp.Size = new System.Drawing.Size(210, 22);
			this.mnuMoveUp.Text = "Move Up";
			this.mnuMoveUp.Click += new System.EventHandler(this.mnuMoveUp_Click);
			// 
			// mnuMoveDown
			// 
			this.mnuMoveDown.Name = "mnuMoveDown";
			this.mnuMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
						| System.Windows.Forms.Keys.Alt)));
			this.mnuMoveDown.Size = new System.Drawing.Size(210, 22);
			this.mnuMoveDown.Text = "Move Down";
			this.mnuMoveDown.Click += new System.EventHandler(this.mnuMoveDown_Click);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(207, 6);
			// 
			// mnuShowEDF
			// 
			this.mnuShowEDF.Name = "mnuShowEDF";
			this.mnuShowEDF.Size = new System.Drawing.Size(210, 22);
			this.mnuShowEDF.Text = "Show EDF menu";
			this.mnuShowEDF.Click += new System.EventHandler(this.mnuShowEDF_Click);
			// 
			// tabControlParamVar
			// 
			this.tabControlParamVar.Controls.Add(this.tabPageParam);
			this.tabControlParamVar.Location = new System.Drawing.Point(3, 3);
			this.tabControlParamVar.Name = "tabControlParamVar";
			this.tabControlParamVar.SelectedIndex = 0;
			this.tabControlParamVar.Size = new System.Drawing.Size(334, 285);
			this.tabControlParamVar.TabIndex = 16;
			// 
			// tabPageParam
			// 
			this.tabPageParam.Controls.Add(this.comboBoxParam);
			this.tabPageParam.Controls.Add(this.dataGridViewParam);
			this.tabPageParam.Location = new System.Drawing.Point(4, 22);
			this.tabPageParam.Name = "tabPageParam";
			this.tabPageParam.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageParam.Size = new System.Drawing.Size(326, 259);
			this.tabPageParam.TabIndex = 0;
			this.tabPageParam.Text = "Parameters";
			this.tabPageParam.UseVisualStyleBackColor = true;
			// 
			// comboBoxParam
			// 
			this.comboBoxParam.BackColor = System.Drawing.Color.White;
			this.comboBoxParam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxParam.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.comboBoxParam.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxParam.ForeColor = System.Drawing.Color.Black;
			this.comboBoxParam.FormattingEnabled = true;
			this.comboBoxParam.Location = new System.Drawing.Point(114, 74);
			this.comboBoxParam.Name = "comboBoxParam";
			this.comboBoxParam.Size = new System.Drawing.Size(95, 21);
			this.comboBoxParam.TabIndex = 15;
			this.comboBoxParam.Visible = false;
			this.comboBoxParam.SelectedIndexChanged += new System.EventHandler(this.comboBoxParam_SelectedIndexChanged);
			// 
			// dataGridViewParam
			// 
			this.dataGridViewParam.AllowUserToAddRows = false;
			this.dataGridViewParam.AllowUserToDeleteRows = false;
			this.dataGridViewParam.AllowUserToResizeRows = false;
			this.dataGridViewParam.BackgroundColor = System.Drawing.Color.MintCream;
			this.dataGridViewParam.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			this.dataGridViewParam.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewParam.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewParam.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewParam.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.ColumnLabel,
			this.ColumnDescr,
			this.ColumnParMin,
			this.ColumnParMax,
			this.ColumnValue,
			this.ColumnUnit,
			this.ColumnParDecimals,
			this.ColumnLevel,
			this.ColumnRWMode,
			this.ColumnEnabled,
			this.WritebleInON,
			this.ColumnVisibility,
			this.ColumnEnumList,
			this.ColumnBroadcast,
			this.ColumnNotes,
			this.ColumnModbusAddr,
			this.ColumnStatusVar,
			this.ColumnDataType,
			this.ColumnGateway,
			this.ColumnFunctionality,
			this.ColumnVarName,
			this.ColumnHistory,
			this.ColumnEDFGroup,
			this.ColumnEDFRO,
			this.ColumnEDFXmlTag,
			this.ColumnEDFAppMode,
			this.ColumnEDFDescr,
			this.ColumnBackup,
			this.colNormalizedDataType});
			this.dataGridViewParam.ContextMenuStrip = this.contextMenuParameters;
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewParam.DefaultCellStyle = dataGridViewCellStyle9;
			this.dataGridViewParam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewParam.Location = new System.Drawing.Point(3, 3);
			this.dataGridViewParam.MultiSelect = false;
			this.dataGridViewParam.Name = "dataGridViewParam";
			this.dataGridViewParam.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewParam.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
			this.dataGridViewParam.RowHeadersVisible = false;
			this.dataGridViewParam.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridViewParam.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridViewParam.Size = new System.Drawing.Size(320, 253);
			this.dataGridViewParam.TabIndex = 14;
			this.dataGridViewParam.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewParam_CellBeginEdit);
			this.dataGridViewParam.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewParam_CellEnter);
			this.dataGridViewParam.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewParam_CellMouseDoubleClick);
			this.dataGridViewParam.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewParam_CellMouseDown);
			this.dataGridViewParam.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewParam_CellValueChanged);
			this.dataGridViewParam.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewParam_ColumnWidthChanged);
			this.dataGridViewParam.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewParam_CurrentCellDirtyStateChanged);
			this.dataGridViewParam.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridViewParam_Scroll);
			this.dataGridViewParam.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewParam_KeyDown);
			// 
			// ColumnLabel
			// 
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.ColumnLabel.DefaultCellStyle = dataGridViewCellStyle11;
			this.ColumnLabel.Frozen = true;
			this.ColumnLabel.HeaderText = "Label";
			this.ColumnLabel.MaxInputLength = 4;
			this.ColumnLabel.Name = "ColumnLabel";
			this.ColumnLabel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnLabel.Width = 50;
			// 
			// ColumnDescr
			// 
			this.ColumnDescr.Frozen = true;
			this.ColumnDescr.HeaderText = "Description";
			this.ColumnDescr.Name = "ColumnDescr";
			this.ColumnDescr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnDescr.Width = 210;
			// 
			// ColumnParMin
			// 
			this.ColumnParMin.ContextMenuStrip = this.mnuAlrCellContext;
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnParMin.DefaultCellStyle = dataGridViewCellStyle12;
			this.ColumnParMin.HeaderText = "Min";
			this.ColumnParMin.Name = "ColumnParMin";
			this.ColumnParMin.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnParMin.Width = 50;
			// 
			// mnuAlrCellContext
			// 
			this.mnuAlrCellContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuSelectVar});
			this.mnuAlrCellContext.Name = "mnuCellContext";
			this.mnuAlrCellContext.Size = new System.Drawing.Size(134, 26);
			// 
			// mnuSelectVar
			// 
			this.mnuSelectVar.Name = "mnuSelectVar";
			this.mnuSelectVar.Size = new System.Drawing.Size(133, 22);
			this.mnuSelectVar.Text = "Select var...";
			this.mnuSelectVar.Click += new System.EventHandler(this.mnuSelectVar_Click);
			// 
			// ColumnParMax
			// 
			this.ColumnParMax.ContextMenuStrip = this.mnuAlrCellContext;
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnParMax.DefaultCellStyle = dataGridViewCellStyle13;
			this.ColumnParMax.HeaderText = "Max";
			this.ColumnParMax.Name = "ColumnParMax";
			this.ColumnParMax.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnParMax.Width = 50;
			// 
			// ColumnValue
			// 
			dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnValue.DefaultCellStyle = dataGridViewCellStyle14;
			this.ColumnValue.HeaderText = "Value";
			this.ColumnValue.Name = "ColumnValue";
			this.ColumnValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColumnValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnValue.Width = 90;
			// 
			// ColumnUnit
			// 
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnUnit.DefaultCellStyle = dataGridViewCellStyle15;
			this.ColumnUnit.HeaderText = "Unit";
			this.ColumnUnit.Name = "ColumnUnit";
			this.ColumnUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnUnit.Width = 50;
			// 
			// ColumnParDecimals
			// 
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnParDecimals.DefaultCellStyle = dataGridViewCellStyle16;
			this.ColumnParDecimals.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.ColumnParDecimals.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ColumnParDecimals.HeaderText = "Decimals";
			this.ColumnParDecimals.Items.AddRange(new object[] {
			"0",
			"1",
			"2"});
			this.ColumnParDecimals.Name = "ColumnParDecimals";
			this.ColumnParDecimals.Width = 60;
			// 
			// ColumnLevel
			// 
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnLevel.DefaultCellStyle = dataGridViewCellStyle17;
			this.ColumnLevel.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.ColumnLevel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ColumnLevel.HeaderText = "Level (R - W)";
			this.ColumnLevel.Name = "ColumnLevel";
			this.ColumnLevel.Width = 80;
			// 
			// ColumnRWMode
			// 
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnRWMode.DefaultCellStyle = dataGridViewCellStyle18;
			this.ColumnRWMode.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.ColumnRWMode.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ColumnRWMode.HeaderText = "R/W Mode";
			this.ColumnRWMode.Name = "ColumnRWMode";
			this.ColumnRWMode.Width = 80;
			// 
			// ColumnEnabled
			// 
			this.ColumnEnabled.HeaderText = "Enabled";
			this.ColumnEnabled.Name = "ColumnEnabled";
			this.ColumnEnabled.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColumnEnabled.Width = 50;
			// 
			// WritebleInON
			// 
			this.WritebleInON.HeaderText = "Writeb. in ON";
			this.WritebleInON.Name = "WritebleInON";
			this.WritebleInON.Width = 80;
			// 
			// ColumnVisibility
			// 
			this.ColumnVisibility.HeaderText = "Visibility";
			this.ColumnVisibility.Name = "ColumnVisibility";
			this.ColumnVisibility.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColumnEnumList
			// 
			this.ColumnEnumList.HeaderText = "Enumeration";
			this.ColumnEnumList.Name = "ColumnEnumList";
			this.ColumnEnumList.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColumnEnumList.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEnumList.Width = 150;
			// 
			// ColumnBroadcast
			// 
			this.ColumnBroadcast.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.ColumnBroadcast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ColumnBroadcast.HeaderText = "Broadcast";
			this.ColumnBroadcast.Items.AddRange(new object[] {
			"0",
			"1"});
			this.ColumnBroadcast.Name = "ColumnBroadcast";
			this.ColumnBroadcast.Width = 60;
			// 
			// ColumnNotes
			// 
			this.ColumnNotes.HeaderText = "Notes";
			this.ColumnNotes.Name = "ColumnNotes";
			this.ColumnNotes.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnNotes.Width = 200;
			// 
			// ColumnModbusAddr
			// 
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnModbusAddr.DefaultCellStyle = dataGridViewCellStyle19;
			this.ColumnModbusAddr.HeaderText = "Modbus Address (ADU)";
			this.ColumnModbusAddr.Name = "ColumnModbusAddr";
			this.ColumnModbusAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnModbusAddr.Width = 130;
			// 
			// ColumnStatusVar
			// 
			this.ColumnStatusVar.HeaderText = "Status Var";
			this.ColumnStatusVar.Name = "ColumnStatusVar";
			this.ColumnStatusVar.Width = 80;
			// 
			// ColumnDataType
			// 
			this.ColumnDataType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.ColumnDataType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ColumnDataType.HeaderText = "Type";
			this.ColumnDataType.Name = "ColumnDataType";
			this.ColumnDataType.Width = 80;
			// 
			// ColumnGateway
			// 
			this.ColumnGateway.HeaderText = "Gateway";
			this.ColumnGateway.Name = "ColumnGateway";
			this.ColumnGateway.Width = 80;
			// 
			// ColumnFunctionality
			// 
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.ColumnFunctionality.DefaultCellStyle = dataGridViewCellStyle20;
			this.ColumnFunctionality.HeaderText = "Functionality";
			this.ColumnFunctionality.Name = "ColumnFunctionality";
			this.ColumnFunctionality.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnFunctionality.Width = 160;
			// 
			// ColumnVarName
			// 
			this.ColumnVarName.HeaderText = "Variable Name";
			this.ColumnVarName.Name = "ColumnVarName";
			this.ColumnVarName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnVarName.Width = 160;
			// 
			// ColumnHistory
			// 
			this.ColumnHistory.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.ColumnHistory.HeaderText = "History";
			this.ColumnHistory.Name = "ColumnHistory";
			this.ColumnHistory.ThreeState = true;
			this.ColumnHistory.ToolTipText = "Check to log variable automatically, make it gray to disable logging for this var" +
			"iable.";
			this.ColumnHistory.Visible = false;
			// 
			// ColumnEDFGroup
			// 
			this.ColumnEDFGroup.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
			this.ColumnEDFGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.ColumnEDFGroup.HeaderText = "EDF Group";
			this.ColumnEDFGroup.Name = "ColumnEDFGroup";
			this.ColumnEDFGroup.Visible = false;
			this.ColumnEDFGroup.Width = 66;
			// 
			// ColumnEDFRO
			// 
			this.ColumnEDFRO.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
			this.ColumnEDFRO.HeaderText = "EDF r/o";
			this.ColumnEDFRO.Name = "ColumnEDFRO";
			this.ColumnEDFRO.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.ColumnEDFRO.Visible = false;
			// 
			// ColumnEDFXmlTag
			// 
			this.ColumnEDFXmlTag.HeaderText = "XML Tag";
			this.ColumnEDFXmlTag.Name = "ColumnEDFXmlTag";
			this.ColumnEDFXmlTag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEDFXmlTag.Visible = false;
			// 
			// ColumnEDFAppMode
			// 
			this.ColumnEDFAppMode.HeaderText = "EDF AppMode";
			this.ColumnEDFAppMode.Name = "ColumnEDFAppMode";
			this.ColumnEDFAppMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEDFAppMode.Visible = false;
			// 
			// ColumnEDFDescr
			// 
			this.ColumnEDFDescr.HeaderText = "EDF Description";
			this.ColumnEDFDescr.Name = "ColumnEDFDescr";
			this.ColumnEDFDescr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.ColumnEDFDescr.Visible = false;
			// 
			// ColumnBackup
			// 
			this.ColumnBackup.HeaderText = "CopyType";
			this.ColumnBackup.Items.AddRange(new object[] {
			"Don\'t Copy",
			"Clone",
			"Copy"});
			this.ColumnBackup.Name = "ColumnBackup";
			this.ColumnBackup.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			// 
			// colNormalizedDataType
			// 
			this.colNormalizedDataType.HeaderText = "Norm. data type";
			this.colNormalizedDataType.Name = "colNormalizedDataType";
			this.colNormalizedDataType.ReadOnly = true;
			this.colNormalizedDataType.Visible = false;
			// 
			// contextMenuParameters
			// 
			this.contextMenuParameters.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuItemSearchParam,
			this.toolStripSeparator20,
			this.toolStripMenuItemSelectAllParam,
			this.toolStripMenuItemUnselectAllParam,
			this.toolStripSeparator21,
			this.toolStripMenuItemResetModbusAddressForParameters,
			this.mnuParamsHelp,
			this.toolStripSeparator2,
			this.mnuCopyAllToClipboard});
			this.contextMenuParameters.Name = "contextMenuParameters";
			this.contextMenuParameters.Size = new System.Drawing.Size(290, 154);
			// 
			// toolStripMenuItemSearchParam
			// 
			this.toolStripMenuItemSearchParam.Name = "toolStripMenuItemSearchParam";
			this.toolStripMenuItemSearchParam.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.toolStripMenuItemSearchParam.Size = new System.Drawing.Size(289, 22);
			this.toolStripMenuItemSearchParam.Text = "Find...";
			this.toolStripMenuItemSearchParam.Click += new System.EventHandler(this.toolStripMenuItemSearchParam_Click);
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(286, 6);
			// 
			// toolStripMenuItemSelectAllParam
			// 
			this.toolStripMenuItemSelectAllParam.Name = "toolStripMenuItemSelectAllParam";
			this.toolStripMenuItemSelectAllParam.Size = new System.Drawing.Size(289, 22);
			this.toolStripMenuItemSelectAllParam.Text = "Select All Parameters for Gateway";
			this.toolStripMenuItemSelectAllParam.Click += new System.EventHandler(this.toolStripMenuItemSelectAllParam_Click);
			// 
			// toolStripMenuItemUnselectAllParam
			// 
			this.toolStripMenuItemUnselectAllParam.Name = "toolStripMenuItemUnselectAllParam";
			this.toolStripMenuItemUnselectAllParam.Size = new System.Drawing.Size(289, 22);
			this.toolStripMenuItemUnselectAllParam.Text = "Unselect All Parameters for Gateway";
			this.toolStripMenuItemUnselectAllParam.Click += new System.EventHandler(this.toolStripMenuItemUnselectAllParam_Click);
			// 
			// toolStripSeparator21
			// 
			this.toolStripSeparator21.Name = "toolStripSeparator21";
			this.toolStripSeparator21.Size = new System.Drawing.Size(286, 6);
			// 
			// toolStripMenuItemResetModbusAddressForParameters
			// 
			this.toolStripMenuItemResetModbusAddressForParameters.Name = "toolStripMenuItemResetModbusAddressForParameters";
			this.toolStripMenuItemResetModbusAddressForParameters.Size = new System.Drawing.Size(289, 22);
			this.toolStripMenuItemResetModbusAddressForParameters.Text = "Reset Modbus Address for all Parameters";
			this.toolStripMenuItemResetModbusAddressForParameters.Click += new System.EventHandler(this.toolStripMenuItemResetModbusAddressForParameters_Click);
			// 
			// mnuParamsHelp
			// 
			this.mnuParamsHelp.Name = "mnuParamsHelp";
			this.mnuParamsHelp.Size = new System.Drawing.Size(289, 22);
			this.mnuParamsHelp.Text = "Help";
			this.mnuParamsHelp.Visible = false;
			this.mnuParamsHelp.Click += new System.EventHandler(this.mnuParamsHelp_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(286, 6);
			// 
			// mnuCopyAllToClipboard
			// 
			this.mnuCopyAllToClipboard.Name = "mnuCopyAllToClipboard";
			this.mnuCopyAllToClipboard.Size = new System.Drawing.Size(289, 22);
			this.mnuCopyAllToClipboard.Text = "Copy all to clipboard";
			this.mnuCopyAllToClipboard.Click += new System.EventHandler(this.mnuCopyAllToClipboard_Click);
			// 
			// tabPageAlm
			// 
			this.tabPageAlm.Controls.Add(this.dataGridViewAlarms);
			this.tabPageAlm.Location = new System.Drawing.Point(4, 22);
			this.tabPageAlm.Name = "tabPageAlm";
			this.tabPageAlm.Size = new System.Drawing.Size(986, 475);
			this.tabPageAlm.TabIndex = 8;
			this.tabPageAlm.Text = "Alarms";
			this.tabPageAlm.UseVisualStyleBackColor = true;
			// 
			// dataGridViewAlarms
			// 
			this.dataGridViewAlarms.AllowDrop = true;
			this.dataGridViewAlarms.AllowUserToAddRows = false;
			this.dataGridViewAlarms.AllowUserToDeleteRows = false;
			this.dataGridViewAlarms.AllowUserToResizeRows = false;
			this.dataGridViewAlarms.BackgroundColor = System.Drawing.Color.MintCream;
			this.dataGridViewAlarms.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			this.dataGridViewAlarms.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewAlarms.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewAlarms.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewAlarms.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.AlarmGridColumn1,
			this.AlarmGridColumn2,
			this.AlarmGridColumn3,
			this.AlarmGridColumn4,
			this.AlarmGridColumn5,
			this.AlarmGridColumn6,
			this.AlarmGridColumn7,
			this.AlarmGridColumn8,
			this.AlarmGridColumn9,
			this.AlarmGridColumn10,
			this.AlarmGridColumn11,
			this.AlarmGridModbusColumn,
			this.AlarmGridColumn18,
			this.AlarmGridVariableNameColumn,
			this.AlarmGridColumn13,
			this.AlarmGridColumn14,
			this.AlarmGridColumn15,
			this.AlarmGridColumn16,
			this.AlarmGridColumn17,
			this.colAlarmPriority,
			this.colAlarmInfo,
			this.AlarmGridColumnNotes});
			this.dataGridViewAlarms.ContextMenuStrip = this.contextMenuStripAlarms;
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewAlarms.DefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewAlarms.Location = new System.Drawing.Point(1, 2);
			this.dataGridViewAlarms.MultiSelect = false;
			this.dataGridViewAlarms.Name = "dataGridViewAlarms";
			this.dataGridViewAlarms.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle24.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle24.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle24.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle24.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle24.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle24.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewAlarms.RowHeadersDefaultCellStyle = dataGridViewCellStyle24;
			this.dataGridViewAlarms.RowHeadersVisible = false;
			this.dataGridViewAlarms.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridViewAlarms.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridViewAlarms.Size = new System.Drawing.Size(986, 469);
			this.dataGridViewAlarms.TabIndex = 17;
			this.dataGridViewAlarms.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewSelectCell_CellMouseDown);
			this.dataGridViewAlarms.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAlarms_CellValueChanged);
			// 
			// AlarmGridColumn1
			// 
			this.AlarmGridColumn1.Frozen = true;
			this.AlarmGridColumn1.HeaderText = "Code";
			this.AlarmGridColumn1.Name = "AlarmGridColumn1";
			this.AlarmGridColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn1.Width = 50;
			// 
			// AlarmGridColumn2
			// 
			this.AlarmGridColumn2.HeaderText = "Description";
			this.AlarmGridColumn2.Name = "AlarmGridColumn2";
			this.AlarmGridColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn2.Width = 230;
			// 
			// AlarmGridColumn3
			// 
			this.AlarmGridColumn3.HeaderText = "Enable";
			this.AlarmGridColumn3.Name = "AlarmGridColumn3";
			this.AlarmGridColumn3.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.AlarmGridColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn3.Width = 60;
			// 
			// AlarmGridColumn4
			// 
			this.AlarmGridColumn4.ContextMenuStrip = this.mnuAlrCellContext;
			this.AlarmGridColumn4.HeaderText = "Reset Type";
			this.AlarmGridColumn4.Name = "AlarmGridColumn4";
			this.AlarmGridColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn4.Width = 60;
			// 
			// AlarmGridColumn5
			// 
			this.AlarmGridColumn5.HeaderText = "Period";
			this.AlarmGridColumn5.Name = "AlarmGridColumn5";
			this.AlarmGridColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn5.Width = 60;
			// 
			// AlarmGridColumn6
			// 
			this.AlarmGridColumn6.ContextMenuStrip = this.mnuAlrCellContext;
			this.AlarmGridColumn6.HeaderText = "Startup Delay";
			this.AlarmGridColumn6.Name = "AlarmGridColumn6";
			this.AlarmGridColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn6.Width = 60;
			// 
			// AlarmGridColumn7
			// 
			this.AlarmGridColumn7.ContextMenuStrip = this.mnuAlrCellContext;
			this.AlarmGridColumn7.HeaderText = "Steady Delay";
			this.AlarmGridColumn7.Name = "AlarmGridColumn7";
			this.AlarmGridColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn7.Width = 60;
			// 
			// AlarmGridColumn8
			// 
			this.AlarmGridColumn8.HeaderText = "Active in OFF";
			this.AlarmGridColumn8.Name = "AlarmGridColumn8";
			this.AlarmGridColumn8.Width = 80;
			// 
			// AlarmGridColumn9
			// 
			this.AlarmGridColumn9.HeaderText = "Alarm Relay";
			this.AlarmGridColumn9.Name = "AlarmGridColumn9";
			this.AlarmGridColumn9.Width = 80;
			// 
			// AlarmGridColumn10
			// 
			this.AlarmGridColumn10.HeaderText = "Warning Relay";
			this.AlarmGridColumn10.Name = "AlarmGridColumn10";
			this.AlarmGridColumn10.Width = 80;
			// 
			// AlarmGridColumn11
			// 
			this.AlarmGridColumn11.HeaderText = "Buzzer";
			this.AlarmGridColumn11.Name = "AlarmGridColumn11";
			this.AlarmGridColumn11.Width = 80;
			// 
			// AlarmGridModbusColumn
			// 
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.AlarmGridModbusColumn.DefaultCellStyle = dataGridViewCellStyle25;
			this.AlarmGridModbusColumn.HeaderText = "Modbus Address (ADU)";
			this.AlarmGridModbusColumn.Name = "AlarmGridModbusColumn";
			this.AlarmGridModbusColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridModbusColumn.Width = 160;
			// 
			// AlarmGridColumn18
			// 
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.AlarmGridColumn18.DefaultCellStyle = dataGridViewCellStyle23;
			this.AlarmGridColumn18.HeaderText = "Functionality";
			this.AlarmGridColumn18.Name = "AlarmGridColumn18";
			this.AlarmGridColumn18.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumn18.Width = 160;
			// 
			// AlarmGridVariableNameColumn
			// 
			this.AlarmGridVariableNameColumn.HeaderText = "Variable Name";
			this.AlarmGridVariableNameColumn.Name = "AlarmGridVariableNameColumn";
			this.AlarmGridVariableNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridVariableNameColumn.Width = 160;
			// 
			// AlarmGridColumn13
			// 
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.BackColor = System.Drawing.Color.Lavender;
			this.AlarmGridColumn13.DefaultCellStyle = dataGridViewCellStyle5;
			this.AlarmGridColumn13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AlarmGridColumn13.HeaderText = "Circuit/System";
			this.AlarmGridColumn13.Items.AddRange(new object[] {
			"NO",
			"SYSTEM",
			"CIRCUIT",
			"CIRCUIT 1",
			"CIRCUIT 2",
			"CIRCUIT 3",
			"CIRCUIT 4",
			"CIRCUIT 5",
			"CIRCUIT 6",
			"CIRCUIT 7",
			"CIRCUIT 8"});
			this.AlarmGridColumn13.Name = "AlarmGridColumn13";
			this.AlarmGridColumn13.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.AlarmGridColumn13.Width = 110;
			// 
			// AlarmGridColumn14
			// 
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.BackColor = System.Drawing.Color.Lavender;
			this.AlarmGridColumn14.DefaultCellStyle = dataGridViewCellStyle6;
			this.AlarmGridColumn14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AlarmGridColumn14.HeaderText = "Compressors";
			this.AlarmGridColumn14.Items.AddRange(new object[] {
			"-",
			"OFF",
			"INTERLOCK"});
			this.AlarmGridColumn14.Name = "AlarmGridColumn14";
			this.AlarmGridColumn14.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.AlarmGridColumn14.Width = 110;
			// 
			// AlarmGridColumn15
			// 
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle7.BackColor = System.Drawing.Color.Lavender;
			this.AlarmGridColumn15.DefaultCellStyle = dataGridViewCellStyle7;
			this.AlarmGridColumn15.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AlarmGridColumn15.HeaderText = "Fan/Pump Evap.";
			this.AlarmGridColumn15.Items.AddRange(new object[] {
			"-",
			"OFF"});
			this.AlarmGridColumn15.Name = "AlarmGridColumn15";
			this.AlarmGridColumn15.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.AlarmGridColumn15.Width = 110;
			// 
			// AlarmGridColumn16
			// 
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle8.BackColor = System.Drawing.Color.Lavender;
			this.AlarmGridColumn16.DefaultCellStyle = dataGridViewCellStyle8;
			this.AlarmGridColumn16.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AlarmGridColumn16.HeaderText = "Fan/Pump Cond.";
			this.AlarmGridColumn16.Items.AddRange(new object[] {
			"-",
			"OFF"});
			this.AlarmGridColumn16.Name = "AlarmGridColumn16";
			this.AlarmGridColumn16.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.AlarmGridColumn16.Width = 110;
			// 
			// AlarmGridColumn17
			// 
			dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle28.BackColor = System.Drawing.Color.Lavender;
			this.AlarmGridColumn17.DefaultCellStyle = dataGridViewCellStyle28;
			this.AlarmGridColumn17.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AlarmGridColumn17.HeaderText = "Heaters";
			this.AlarmGridColumn17.Items.AddRange(new object[] {
			"-",
			"OFF"});
			this.AlarmGridColumn17.Name = "AlarmGridColumn17";
			this.AlarmGridColumn17.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			this.AlarmGridColumn17.Width = 110;
			// 
			// colAlarmPriority
			// 
			this.colAlarmPriority.ContextMenuStrip = this.mnuAlrCellContext;
			this.colAlarmPriority.HeaderText = "Priority";
			this.colAlarmPriority.Name = "colAlarmPriority";
			this.colAlarmPriority.Visible = false;
			// 
			// colAlarmInfo
			// 
			this.colAlarmInfo.ContextMenuStrip = this.mnuAlrCellContext;
			this.colAlarmInfo.HeaderText = "AlarmInfo";
			this.colAlarmInfo.Name = "colAlarmInfo";
			this.colAlarmInfo.Visible = false;
			// 
			// AlarmGridColumnNotes
			// 
			this.AlarmGridColumnNotes.HeaderText = "Notes";
			this.AlarmGridColumnNotes.Name = "AlarmGridColumnNotes";
			this.AlarmGridColumnNotes.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.AlarmGridColumnNotes.Width = 200;
			// 
			// contextMenuStripAlarms
			// 
			this.contextMenuStripAlarms.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuFindAlarm,
			this.toolStripMenuAlarmsAdd,
			this.toolStripMenuAlarmsInsert,
			this.toolStripMenuAlarmsCopy,
			this.toolStripMenuAlarmsPaste,
			this.toolStripMenuAlarmsRemove,
			this.toolStripMenuAlarmsCopyDesc,
			this.toolStripSeparator22,
			this.toolStripMenuItemResetModbusAddressForAlarms,
			this.toolStripSeparator14,
			this.toolStripMenuItem2,
			this.mnuShow32BitModbusAddress});
			this.contextMenuStripAlarms.Name = "contextMenuStripGrid";
			this.contextMenuStripAlarms.Size = new System.Drawing.Size(268, 236);
			// 
			// toolStripMenuFindAlarm
			// 
			this.toolStripMenuFindAlarm.Name = "toolStripMenuFindAlarm";
			this.toolStripMenuFindAlarm.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.toolStripMenuFindAlarm.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuFindAlarm.Text = "Find...";
			this.toolStripMenuFindAlarm.Click += new System.EventHandler(this.toolStripMenuFindAlarm_Click);
			// 
			// toolStripMenuAlarmsAdd
			// 
			this.toolStripMenuAlarmsAdd.Name = "toolStripMenuAlarmsAdd";
			this.toolStripMenuAlarmsAdd.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuAlarmsAdd.Text = "Add Row";
			this.toolStripMenuAlarmsAdd.Click += new System.EventHandler(this.toolStripMenuAlarmsAdd_Click);
			// 
			// toolStripMenuAlarmsInsert
			// 
			this.toolStripMenuAlarmsInsert.Name = "toolStripMenuAlarmsInsert";
			this.toolStripMenuAlarmsInsert.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuAlarmsInsert.Text = "Insert && Copy Row";
			this.toolStripMenuAlarmsInsert.Click += new System.EventHandler(this.toolStripMenuAlarmsInsert_Click);
			// 
			// toolStripMenuAlarmsCopy
			// 
			this.toolStripMenuAlarmsCopy.Name = "toolStripMenuAlarmsCopy";
			this.toolStripMenuAlarmsCopy.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuAlarmsCopy.Text = "Copy Row";
			this.toolStripMenuAlarmsCopy.Click += new System.EventHandler(this.toolStripMenuAlarmsCopy_Click);
			// 
			// toolStripMenuAlarmsPaste
			// 
			this.toolStripMenuAlarmsPaste.Name = "toolStripMenuAlarmsPaste";
			this.toolStripMenuAlarmsPaste.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuAlarmsPaste.Text = "Paste Row";
			this.toolStripMenuAlarmsPaste.Click += new System.EventHandler(this.toolStripMenuAlarmsPaste_Click);
			// 
			// toolStripMenuAlarmsRemove
			// 
			this.toolStripMenuAlarmsRemove.Name = "toolStripMenuAlarmsRemove";
			this.toolStripMenuAlarmsRemove.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuAlarmsRemove.Text = "Remove Row";
			this.toolStripMenuAlarmsRemove.Click += new System.EventHandler(this.toolStripMenuAlarmsRemove_Click);
			// 
			// toolStripMenuAlarmsCopyDesc
			// 
			this.toolStripMenuAlarmsCopyDesc.Name = "toolStripMenuAlarmsCopyDesc";
			this.toolStripMenuAlarmsCopyDesc.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuAlarmsCopyDesc.Text = "Copy Description To Fields";
			this.toolStripMenuAlarmsCopyDesc.Click += new System.EventHandler(this.toolStripMenuAlarmsCopyDesc_Click);
			// 
			// toolStripSeparator22
			// 
			this.toolStripSeparator22.Name = "toolStripSeparator22";
			this.toolStripSeparator22.Size = new System.Drawing.Size(264, 6);
			// 
			// toolStripMenuItemResetModbusAddressForAlarms
			// 
			this.toolStripMenuItemResetModbusAddressForAlarms.Name = "toolStripMenuItemResetModbusAddressForAlarms";
			this.toolStripMenuItemResetModbusAddressForAlarms.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuItemResetModbusAddressForAlarms.Text = "Reset Modbus Address for all Alarms";
			this.toolStripMenuItemResetModbusAddressForAlarms.Click += new System.EventHandler(this.toolStripMenuItemResetModbusAddressForAlarms_Click);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(264, 6);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(267, 22);
			this.toolStripMenuItem2.Text = "Copy all to clipboard";
			this.toolStripMenuItem2.Click += new System.EventHandler(this.mnuCopyAllToClipboard_Click);
			// 
			// mnuShow32BitModbusAddress
			// 
			this.mnuShow32BitModbusAddress.Name = "mnuShow32BitModbusAddress";
			this.mnuShow32BitModbusAddress.Size = new System.Drawing.Size(267, 22);
			this.mnuShow32BitModbusAddress.Text = "Show 32bit modbus address";
			this.mnuShow32BitModbusAddress.Click += new System.EventHandler(this.mnuShow32BitModbusAddress_Click);
			// 
			// tabPageAO
			// 
			this.tabPageAO.Controls.Add(this.splitContainer4);
			this.tabPageAO.Location = new System.Drawing.Point(4, 22);
			this.tabPageAO.Name = "tabPageAO";
			this.tabPageAO.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageAO.Size = new System.Drawing.Size(986, 475);
			this.tabPageAO.TabIndex = 7;
			this.tabPageAO.Text = "Analog Output";
			this.tabPageAO.UseVisualStyleBackColor = true;
			// 
			// splitContainer4
			// 
			this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer4.Location = new System.Drawing.Point(3, 3);
			this.splitContainer4.Name = "splitContainer4";
			// 
			// splitContainer4.Panel1
			// 
			this.splitContainer4.Panel1.Controls.Add(this.grdAOConfig);
			// 
			// splitContainer4.Panel2
			// 
			this.splitContainer4.Panel2.Controls.Add(this.grdVirtualAO);
			this.splitContainer4.Size = new System.Drawing.Size(980, 469);
			this.splitContainer4.SplitterDistance = 325;
			this.splitContainer4.TabIndex = 18;
			// 
			// grdAOConfig
			// 
			this.grdAOConfig.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdAOConfig.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdAOConfig.Location = new System.Drawing.Point(0, 0);
			this.grdAOConfig.Name = "grdAOConfig";
			this.grdAOConfig.Size = new System.Drawing.Size(325, 469);
			this.grdAOConfig.TabIndex = 18;
			// 
			// grdVirtualAO
			// 
			this.grdVirtualAO.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdVirtualAO.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdVirtualAO.Location = new System.Drawing.Point(0, 0);
			this.grdVirtualAO.Name = "grdVirtualAO";
			this.grdVirtualAO.Size = new System.Drawing.Size(651, 469);
			this.grdVirtualAO.TabIndex = 0;
			// 
			// tabPageAppStrings
			// 
			this.tabPageAppStrings.Controls.Add(this.grdStrings);
			this.tabPageAppStrings.Location = new System.Drawing.Point(4, 22);
			this.tabPageAppStrings.Name = "tabPageAppStrings";
			this.tabPageAppStrings.Size = new System.Drawing.Size(986, 475);
			this.tabPageAppStrings.TabIndex = 9;
			this.tabPageAppStrings.Text = "Application Strings";
			this.tabPageAppStrings.UseVisualStyleBackColor = true;
			// 
			// grdStrings
			// 
			this.grdStrings.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdStrings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdStrings.Location = new System.Drawing.Point(0, 0);
			this.grdStrings.Name = "grdStrings";
			this.grdStrings.Size = new System.Drawing.Size(986, 475);
			this.grdStrings.TabIndex = 0;
			// 
			// tabPageFunc
			// 
			this.tabPageFunc.Controls.Add(this.dataGridViewFunctionalities);
			this.tabPageFunc.Location = new System.Drawing.Point(4, 22);
			this.tabPageFunc.Name = "tabPageFunc";
			this.tabPageFunc.Size = new System.Drawing.Size(986, 475);
			this.tabPageFunc.TabIndex = 10;
			this.tabPageFunc.Text = "Functionalities";
			this.tabPageFunc.UseVisualStyleBackColor = true;
			// 
			// dataGridViewFunctionalities
			// 
			this.dataGridViewFunctionalities.AllowDrop = true;
			this.dataGridViewFunctionalities.AllowUserToAddRows = false;
			this.dataGridViewFunctionalities.AllowUserToDeleteRows = false;
			this.dataGridViewFunctionalities.AllowUserToResizeRows = false;
			this.dataGridViewFunctionalities.BackgroundColor = System.Drawing.Color.Ivory;
			this.dataGridViewFunctionalities.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
			this.dataGridViewFunctionalities.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle21.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle21.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle21.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle21.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle21.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle21.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewFunctionalities.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle21;
			this.dataGridViewFunctionalities.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewFunctionalities.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.dataGridViewTextBoxDescription,
			this.dataGridViewCheckBoxEnabled,
			this.dataGridViewTextBoxValue,
			this.dataGridViewTextBoxName,
			this.DefineListDepends});
			this.dataGridViewFunctionalities.ContextMenuStrip = this.contextMenuStripFunctionalities;
			dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle29.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle29.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle29.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle29.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle29.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.dataGridViewFunctionalities.DefaultCellStyle = dataGridViewCellStyle29;
			this.dataGridViewFunctionalities.Location = new System.Drawing.Point(3, 3);
			this.dataGridViewFunctionalities.MultiSelect = false;
			this.dataGridViewFunctionalities.Name = "dataGridViewFunctionalities";
			this.dataGridViewFunctionalities.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle26.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle26.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle26.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle26.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle26.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle26.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.dataGridViewFunctionalities.RowHeadersDefaultCellStyle = dataGridViewCellStyle26;
			this.dataGridViewFunctionalities.RowHeadersVisible = false;
			this.dataGridViewFunctionalities.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dataGridViewFunctionalities.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.dataGridViewFunctionalities.Size = new System.Drawing.Size(986, 415);
			this.dataGridViewFunctionalities.TabIndex = 18;
			this.dataGridViewFunctionalities.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewFunctionalities_CellContentClick);
			this.dataGridViewFunctionalities.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewSelectCell_CellMouseDown);
			// 
			// dataGridViewTextBoxDescription
			// 
			this.dataGridViewTextBoxDescription.HeaderText = "Description";
			this.dataGridViewTextBoxDescription.Name = "dataGridViewTextBoxDescription";
			this.dataGridViewTextBoxDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxDescription.Width = 400;
			// 
			// dataGridViewCheckBoxEnabled
			// 
			this.dataGridViewCheckBoxEnabled.HeaderText = "Selected";
			this.dataGridViewCheckBoxEnabled.Name = "dataGridViewCheckBoxEnabled";
			this.dataGridViewCheckBoxEnabled.Width = 80;
			// 
			// dataGridViewTextBoxValue
			// 
			dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxValue.DefaultCellStyle = dataGridViewCellStyle22;
			this.dataGridViewTextBoxValue.HeaderText = "Value";
			this.dataGridViewTextBoxValue.Name = "dataGridViewTextBoxValue";
			this.dataGridViewTextBoxValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxValue.Width = 200;
			// 
			// dataGridViewTextBoxName
			// 
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.dataGridViewTextBoxName.DefaultCellStyle = dataGridViewCellStyle27;
			this.dataGridViewTextBoxName.HeaderText = "Functionality Define";
			this.dataGridViewTextBoxName.Name = "dataGridViewTextBoxName";
			this.dataGridViewTextBoxName.ReadOnly = true;
			this.dataGridViewTextBoxName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.dataGridViewTextBoxName.Width = 250;
			// 
			// DefineListDepends
			// 
			dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.DefineListDepends.DefaultCellStyle = dataGridViewCellStyle30;
			this.DefineListDepends.HeaderText = "Depends on the functionality";
			this.DefineListDepends.Name = "DefineListDepends";
			this.DefineListDepends.Width = 250;
			// 
			// contextMenuStripFunctionalities
			// 
			this.contextMenuStripFunctionalities.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripMenuFindFunct});
			this.contextMenuStripFunctionalities.Name = "contextMenuStripFunctionalities";
			this.contextMenuStripFunctionalities.Size = new System.Drawing.Size(147, 26);
			// 
			// toolStripMenuFindFunct
			// 
			this.toolStripMenuFindFunct.Name = "toolStripMenuFindFunct";
			this.toolStripMenuFindFunct.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.toolStripMenuFindFunct.Size = new System.Drawing.Size(146, 22);
			this.toolStripMenuFindFunct.Text = "Find...";
			this.toolStripMenuFindFunct.Click += new System.EventHandler(this.toolStripMenuFindFunct_Click);
			// 
			// tabPageEnums
			// 
			this.tabPageEnums.Controls.Add(this.splitContainer5);
			this.tabPageEnums.Location = new System.Drawing.Point(4, 22);
			this.tabPageEnums.Name = "tabPageEnums";
			this.tabPageEnums.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageEnums.Size = new System.Drawing.Size(986, 475);
			this.tabPageEnums.TabIndex = 11;
			this.tabPageEnums.Text = "Enums";
			this.tabPageEnums.UseVisualStyleBackColor = true;
			this.tabPageEnums.Enter += new System.EventHandler(this.tabPageEnums_Enter);
			// 
			// splitContainer5
			// 
			this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer5.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer5.Location = new System.Drawing.Point(3, 3);
			this.splitContainer5.Name = "splitContainer5";
			// 
			// splitContainer5.Panel1
			// 
			this.splitContainer5.Panel1.Controls.Add(this.tvEnums);
			// 
			// splitContainer5.Panel2
			// 
			this.splitContainer5.Panel2.Controls.Add(this.grdEnumItems);
			this.splitContainer5.Size = new System.Drawing.Size(980, 469);
			this.splitContainer5.SplitterDistance = 326;
			this.splitContainer5.TabIndex = 0;
			// 
			// tvEnums
			// 
			this.tvEnums.AllowMenuWithParamAndSubMenus = false;
			this.tvEnums.ContextMenuStrip = this.mnuEnumsTree;
			this.tvEnums.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvEnums.HideParams = false;
			this.tvEnums.Location = new System.Drawing.Point(0, 0);
			this.tvEnums.Name = "tvEnums";
			this.tvEnums.ReadOnly = false;
			this.tvEnums.ShowIcons = false;
			this.tvEnums.Size = new System.Drawing.Size(326, 469);
			this.tvEnums.TabIndex = 0;
			this.tvEnums.NodeMouseClick += new System.EventHandler(this.tvEnums_NodeMouseClick);
			// 
			// mnuEnumsTree
			// 
			this.mnuEnumsTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuFindEnum,
			this.mnuFindEnumNext,
			this.toolStripSeparator25,
			this.mnuAutoAssignValue,
			this.mnuRenameEnum,
			this.mnuAddNewEnum,
			this.mnuAddNewEnumValue,
			this.mnuEditEnum,
			this.mnuRemoveEnum,
			this.toolStripSeparator26,
			this.toolStripMenuItem11,
			this.toolStripMenuItem12,
			this.toolStripMenuItem13,
			this.toolStripSeparator5,
			this.mnuEnumsMoveUp,
			this.mnuEnumsMoveDown});
			this.mnuEnumsTree.Name = "mnuEditMenu";
			this.mnuEnumsTree.Size = new System.Drawing.Size(200, 308);
			this.mnuEnumsTree.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.mnuEnumsTree_Closed);
			this.mnuEnumsTree.Opening += new System.ComponentModel.CancelEventHandler(this.mnuEnumsTree_Opening);
			// 
			// mnuFindEnum
			// 
			this.mnuFindEnum.Name = "mnuFindEnum";
			this.mnuFindEnum.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
			this.mnuFindEnum.Size = new System.Drawing.Size(199, 22);
			this.mnuFindEnum.Text = "Find...";
			this.mnuFindEnum.Click += new System.EventHandler(this.mnuFindEnum_Click);
			// 
			// mnuFindEnumNext
			// 
			this.mnuFindEnumNext.Name = "mnuFindEnumNext";
			this.mnuFindEnumNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
			this.mnuFindEnumNext.Size = new System.Drawing.Size(199, 22);
			this.mnuFindEnumNext.Text = "Find next";
			this.mnuFindEnumNext.Click += new System.EventHandler(this.mnuFindEnumNext_Click);
			// 
			// toolStripSeparator25
			// 
			this.toolStripSeparator25.Name = "toolStripSeparator25";
			this.toolStripSeparator25.Size = new System.Drawing.Size(196, 6);
			// 
			// mnuAutoAssignValue
			// 
			this.mnuAutoAssignValue.Name = "mnuAutoAssignValue";
			this.mnuAutoAssignValue.Size = new System.Drawing.Size(199, 22);
			this.mnuAutoAssignValue.Text = "Auto-assign value...";
			this.mnuAutoAssignValue.Click += new System.EventHandler(this.mnuAutoAssignValue_Click);
			// 
			// mnuRenameEnum
			// 
			this.mnuRenameEnum.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuRenameEnumText});
			this.mnuRenameEnum.Name = "mnuRenameEnum";
			this.mnuRenameEnum.Size = new System.Drawing.Size(199, 22);
			this.mnuRenameEnum.Text = "Rename";
			// 
			// mnuRenameEnumText
			// 
			this.mnuRenameEnumText.Name = "mnuRenameEnumText";
			this.mnuRenameEnumText.Size = new System.Drawing.Size(100, 23);
			// 
			// mnuAddNewEnum
			// 
			this.mnuAddNewEnum.Name = "mnuAddNewEnum";
			this.mnuAddNewEnum.Size = new System.Drawing.Size(199, 22);
			this.mnuAddNewEnum.Text = "Add new enum";
			this.mnuAddNewEnum.Visible = false;
			// 
			// mnuAddNewEnumValue
			// 
			this.mnuAddNewEnumValue.Name = "mnuAddNewEnumValue";
			this.mnuAddNewEnumValue.Size = new System.Drawing.Size(199, 22);
			this.mnuAddNewEnumValue.Text = "Add new value";
			this.mnuAddNewEnumValue.Visible = false;
			// 
			// mnuEditEnum
			// 
			this.mnuEditEnum.Name = "mnuEditEnum";
			this.mnuEditEnum.Size = new System.Drawing.Size(199, 22);
			this.mnuEditEnum.Text = "Edit enum...";
			this.mnuEditEnum.Click += new System.EventHandler(this.mnuEditEnum_Click);
			// 
			// mnuRemoveEnum
			// 
			this.mnuRemoveEnum.Name = "mnuRemoveEnum";
			this.mnuRemoveEnum.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.mnuRemoveEnum.Size = new System.Drawing.Size(199, 22);
			this.mnuRemoveEnum.Text = "Remove";
			this.mnuRemoveEnum.Click += new System.EventHandler(this.mnuRemoveEnum_Click);
			// 
			// toolStripSeparator26
			// 
			this.toolStripSeparator26.Name = "toolStripSeparator26";
			this.toolStripSeparator26.Size = new System.Drawing.Size(196, 6);
			this.toolStripSeparator26.Visible = false;
			// 
			// toolStripMenuItem11
			// 
			this.toolStripMenuItem11.Name = "toolStripMenuItem11";
			this.toolStripMenuItem11.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
			this.toolStripMenuItem11.Size = new System.Drawing.Size(199, 22);
			this.toolStripMenuItem11.Text = "Cut";
			this.toolStripMenuItem11.Visible = false;
			// 
			// toolStripMenuItem12
			// 
			this.toolStripMenuItem12.Name = "toolStripMenuItem12";
			this.toolStripMenuItem12.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
			this.toolStripMenuItem12.Size = new System.Drawing.Size(199, 22);
			this.toolStripMenuItem12.Text = "Copy";
			this.toolStripMenuItem12.Visible = false;
			// 
			// toolStripMenuItem13
			// 
			this.toolStripMenuItem13.Name = "toolStripMenuItem13";
			this.toolStripMenuItem13.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
			this.toolStripMenuItem13.Size = new System.Drawing.Size(199, 22);
			this.toolStripMenuItem13.Text = "Paste";
			this.toolStripMenuItem13.Visible = false;
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(196, 6);
			// 
			// mnuEnumsMoveUp
			// 
			this.mnuEnumsMoveUp.Name = "mnuEnumsMoveUp";
			this.mnuEnumsMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
						| System.Windows.Forms.Keys.Space)
						| System.Windows.Forms.Keys.Alt)));
			this.mnuEnumsMoveUp.Size = new System.Drawing.Size(199, 22);
			this.mnuEnumsMoveUp.Text = "Move Up";
			this.mnuEnumsMoveUp.Click += new System.EventHandler(this.mnuEnumsMoveUp_Click);
			// 
			// mnuEnumsMoveDown
			// 
			this.mnuEnumsMoveDown.Name = "mnuEnumsMoveDown";
			this.mnuEnumsMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
						| System.Windows.Forms.Keys.Alt)));
			this.mnuEnumsMoveDown.Size = new System.Drawing.Size(199, 22);
			this.mnuEnumsMoveDown.Text = "Move Down";
			this.mnuEnumsMoveDown.Click += new System.EventHandler(this.mnuEnumsMoveDown_Click);
			// 
			// grdEnumItems
			// 
			this.grdEnumItems.BackgroundColor = System.Drawing.SystemColors.Control;
			this.grdEnumItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdEnumItems.Location = new System.Drawing.Point(0, 0);
			this.grdEnumItems.Name = "grdEnumItems";
			this.grdEnumItems.Size = new System.Drawing.Size(650, 469);
			this.grdEnumItems.TabIndex = 1;
			// 
			// tabPageQS
			// 
			this.tabPageQS.Controls.Add(this.splitContainer6);
			this.tabPageQS.Location = new System.Drawing.Point(4, 22);
			this.tabPageQS.Name = "tabPageQS";
			this.tabPageQS.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageQS.Size = new System.Drawing.Size(986, 475);
			this.tabPageQS.TabIndex = 12;
			this.tabPageQS.Text = "QuickSettings";
			this.tabPageQS.UseVisualStyleBackColor = true;
			this.tabPageQS.Enter += new System.EventHandler(this.tabPageQS_Enter);
			// 
			// splitContainer6
			// 
			this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer6.Location = new System.Drawing.Point(3, 3);
			this.splitContainer6.Name = "splitContainer6";
			// 
			// splitContainer6.Panel1
			// 
			this.splitContainer6.Panel1.Controls.Add(this.tvQuickSettings);
			// 
			// splitContainer6.Panel2
			// 
			this.splitContainer6.Panel2.Controls.Add(this.grdQuickSettings);
			this.splitContainer6.Size = new System.Drawing.Size(980, 469);
			this.splitContainer6.SplitterDistance = 326;
			this.splitContainer6.TabIndex = 0;
			// 
			// tvQuickSettings
			// 
			this.tvQuickSettings.AllowMenuWithParamAndSubMenus = false;
			this.tvQuickSettings.ContextMenuStrip = this.mnuQuickSettings;
			this.tvQuickSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tvQuickSettings.HideParams = false;
			this.tvQuickSettings.Location = new System.Drawing.Point(0, 0);
			this.tvQuickSettings.Name = "tvQuickSettings";
			this.tvQuickSettings.ReadOnly = false;
			this.tvQuickSettings.ShowIcons = false;
			this.tvQuickSettings.Size = new System.Drawing.Size(326, 469);
			this.tvQuickSettings.TabIndex = 0;
			this.tvQuickSettings.NodeMouseClick += new System.EventHandler(this.tvQuickSettings_NodeMouseClick);
			// 
			// mnuQuickSettings
			// 
			this.mnuQuickSettings.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnuQSAdd,
			this.mnuQSDel,
			this.mnuFullExpressions});
			this.mnuQuickSettings.Name = "mnuQuickSettings";
			this.mnuQuickSettings.Size = new System.Drawing.Size(175, 70);
			// 
			// mnuQSAdd
			// 
			this.mnuQSAdd.Name = "mnuQSAdd";
			this.mnuQSAdd.Size = new System.Drawing.Size(174, 22);
			this.mnuQSAdd.Text = "Add parameter...";
			this.mnuQSAdd.Click += new System.EventHandler(this.mnuQSAdd_Click);
			// 
			// mnuQSDel
			// 
			this.mnuQSDel.Name = "mnuQSDel";
			this.mnuQSDel.Size = new System.Drawing.Size(174, 22);
			this.mnuQSDel.Text = "Remove parameter";
			this.mnuQSDel.Click += new System.EventHandler(this.mnuQSDel_Click);
			// 
			// mnuFullExpressions
			// 
			this.mnuFullExpressions.Name = "mnuFullExpressions";
			this.mnuFullExpressions.Size = new System.Drawing.Size(174, 22);
			this.mnuFullExpressions.Text = "Enable expressions";
			this.mnuFullExpressions.Click += new System.EventHandler(this.mnuSelectEnum_Click);
			// 
			// grdQuickSettings
			// 
			this.grdQuickSettings.AllowUserToAddRows = false;
			this.grdQuickSettings.AllowUserToDeleteRows = false;
			this.grdQuickSettings.AllowUserToResizeRows = false;
			this.grdQuickSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.grdQuickSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colQSParam,
			this.colQSValue});
			this.grdQuickSettings.ContextMenuStrip = this.mnuQuickSettings;
			this.grdQuickSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdQuickSettings.Location = new System.Drawing.Point(0, 0);
			this.grdQuickSettings.MultiSelect = false;
			this.grdQuickSettings.Name = "grdQuickSettings";
			this.grdQuickSettings.RowHeadersVisible = false;
			this.grdQuickSettings.Size = new System.Drawing.Size(650, 469);
			this.grdQuickSettings.TabIndex = 1;
			this.grdQuickSettings.VirtualMode = true;
			// 
			// colQSParam
			// 
			this.colQSParam.HeaderText = "Parameter";
			this.colQSParam.Name = "colQSParam";
			this.colQSParam.ReadOnly = true;
			this.colQSParam.Width = 200;
			// 
			// colQSValue
			// 
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.colQSValue.DefaultCellStyle = dataGridViewCellStyle3;
			this.colQSValue.HeaderText = "Value";
			this.colQSValue.Name = "colQSValue";
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxLogo.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = new System.Drawing.Point(7, 55);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(95, 99);
			this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxLogo.TabIndex = 4;
			this.pictureBoxLogo.TabStop = false;
			// 
			// groupBoxApp
			// 
			this.groupBoxApp.Controls.Add(this.label5);
			this.groupBoxApp.Controls.Add(this.comboBoxMcxExpansion);
			this.groupBoxApp.Controls.Add(this.textBoxAppDescription);
			this.groupBoxApp.Controls.Add(this.textBoxAppVersion);
			this.groupBoxApp.Controls.Add(this.textBoxAppName);
			this.groupBoxApp.Controls.Add(this.label8);
			this.groupBoxApp.Controls.Add(this.label7);
			this.groupBoxApp.Controls.Add(this.label4);
			this.groupBoxApp.Controls.Add(this.label3);
			this.groupBoxApp.Controls.Add(this.comboBoxMcxModel);
			this.groupBoxApp.Location = new System.Drawing.Point(109, 64);
			this.groupBoxApp.Name = "groupBoxApp";
			this.groupBoxApp.Size = new System.Drawing.Size(887, 81);
			this.groupBoxApp.TabIndex = 36;
			this.groupBoxApp.TabStop = false;
			this.groupBoxApp.Text = "Application Data";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(369, 19);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 13);
			this.label5.TabIndex = 50;
			this.label5.Text = "Expansion";
			// 
			// comboBoxMcxExpansion
			// 
			this.comboBoxMcxExpansion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMcxExpansion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxMcxExpansion.FormattingEnabled = true;
			this.comboBoxMcxExpansion.Items.AddRange(new object[] {
			"NO",
			"EXC06D",
			"EXC12M",
			"MCX08M",
			"MCX15B",
			"MCX20B"});
			this.comboBoxMcxExpansion.Location = new System.Drawing.Point(372, 37);
			this.comboBoxMcxExpansion.Name = "comboBoxMcxExpansion";
			this.comboBoxMcxExpansion.Size = new System.Drawing.Size(88, 22);
			this.comboBoxMcxExpansion.TabIndex = 49;
			this.comboBoxMcxExpansion.SelectedIndexChanged += new System.EventHandler(this.comboBoxMcxExpansion_SelectedIndexChanged);
			// 
			// textBoxAppDescription
			// 
			this.textBoxAppDescription.BackColor = System.Drawing.Color.White;
			this.textBoxAppDescription.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxAppDescription.Location = new System.Drawing.Point(466, 37);
			this.textBoxAppDescription.Name = "textBoxAppDescription";
			this.textBoxAppDescription.Size = new System.Drawing.Size(415, 22);
			this.textBoxAppDescription.TabIndex = 48;
			// 
			// textBoxAppVersion
			// 
			this.textBoxAppVersion.BackColor = System.Drawing.Color.White;
			this.textBoxAppVersion.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxAppVersion.Location = new System.Drawing.Point(186, 37);
			this.textBoxAppVersion.Name = "textBoxAppVersion";
			this.textBoxAppVersion.Size = new System.Drawing.Size(84, 22);
			this.textBoxAppVersion.TabIndex = 47;
			// 
			// textBoxAppName
			// 
			this.textBoxAppName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxAppName.Location = new System.Drawing.Point(9, 37);
			this.textBoxAppName.Name = "textBoxAppName";
			this.textBoxAppName.Size = new System.Drawing.Size(172, 22);
			this.textBoxAppName.TabIndex = 46;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(463, 19);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(60, 13);
			this.label8.TabIndex = 45;
			this.label8.Text = "Description";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ForeColor = System.Drawing.Color.Black;
			this.label7.Location = new System.Drawing.Point(183, 19);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(42, 13);
			this.label7.TabIndex = 44;
			this.label7.Text = "Version";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 21);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 13);
			this.label4.TabIndex = 40;
			this.label4.Text = "Name";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(273, 21);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(62, 13);
			this.label3.TabIndex = 39;
			this.label3.Text = "MCX Model";
			// 
			// comboBoxMcxModel
			// 
			this.comboBoxMcxModel.BackColor = System.Drawing.SystemColors.Window;
			this.comboBoxMcxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMcxModel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxMcxModel.FormattingEnabled = true;
			this.comboBoxMcxModel.Items.AddRange(new object[] {
			"MCX20",
			"MCX15",
			"MCX08",
			"MCX06D",
			"MCX06C",
			"LCX06C",
			"CSTFR1",
			"MCX061V"});
			this.comboBoxMcxModel.Location = new System.Drawing.Point(276, 37);
			this.comboBoxMcxModel.Name = "comboBoxMcxModel";
			this.comboBoxMcxModel.Size = new System.Drawing.Size(90, 22);
			this.comboBoxMcxModel.TabIndex = 38;
			this.comboBoxMcxModel.SelectedIndexChanged += new System.EventHandler(this.comboBoxMcxModel_SelectedIndexChanged);
			// 
			// timerMCX
			// 
			this.timerMCX.Enabled = true;
			this.timerMCX.Interval = 3000;
			this.timerMCX.Tick += new System.EventHandler(this.timerMCX_Tick);
			// 
			// mnuEditProductCodes
			// 
			this.mnuEditProductCodes.Name = "mnuEditProductCodes";
			this.mnuEditProductCodes.Size = new System.Drawing.Size(208, 22);
			this.mnuEditProductCodes.Text = "Edit product codes...";
			this.mnuEditProductCodes.Click += new System.EventHandler(this.mnuEditProductCodes_Click);
			// 
			// frmOne
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(1004, 694);
			this.Controls.Add(this.statusStripOne);
			this.Controls.Add(this.toolStripMainMenu);
			this.Controls.Add(this.menuStripMain);
			this.Controls.Add(this.pictureBoxLogo);
			this.Controls.Add(this.tabControlMcx);
			this.Controls.Add(this.groupBoxApp);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStripMain;
			this.Name = "frmOne";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "MCX Shape";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmOne_FormClosing);
			this.Load += new System.EventHandler(this.frmOne_Load);
			this.Resize += new System.EventHandler(this.frmOne_Resize);
			this.menuStripMain.ResumeLayout(false);
			this.menuStripMain.PerformLayout();
			this.toolStripMainMenu.ResumeLayout(false);
			this.toolStripMainMenu.PerformLayout();
			this.statusStripOne.ResumeLayout(false);
			this.statusStripOne.PerformLayout();
			this.tabPageDO.ResumeLayout(false);
			this.splitContainer3.Panel1.ResumeLayout(false);
			this.splitContainer3.Panel2.ResumeLayout(false);
			this.splitContainer3.ResumeLayout(false);
			this.tabPageAI.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.tabPageDI.ResumeLayout(false);
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.tabControlMcx.ResumeLayout(false);
			this.tabPageCompile.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.panelLanguageList.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMCX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.tabPageMenu.ResumeLayout(false);
			this.splitContainerMenu.Panel1.ResumeLayout(false);
			this.splitContainerMenu.Panel2.ResumeLayout(false);
			this.splitContainerMenu.ResumeLayout(false);
			this.mnuTreeMenu.ResumeLayout(false);
			this.tabControlParamVar.ResumeLayout(false);
			this.tabPageParam.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewParam)).EndInit();
			this.mnuAlrCellContext.ResumeLayout(false);
			this.contextMenuParameters.ResumeLayout(false);
			this.tabPageAlm.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewAlarms)).EndInit();
			this.contextMenuStripAlarms.ResumeLayout(false);
			this.tabPageAO.ResumeLayout(false);
			this.splitContainer4.Panel1.ResumeLayout(false);
			this.splitContainer4.Panel2.ResumeLayout(false);
			this.splitContainer4.ResumeLayout(false);
			this.tabPageAppStrings.ResumeLayout(false);
			this.tabPageFunc.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewFunctionalities)).EndInit();
			this.contextMenuStripFunctionalities.ResumeLayout(false);
			this.tabPageEnums.ResumeLayout(false);
			this.splitContainer5.Panel1.ResumeLayout(false);
			this.splitContainer5.Panel2.ResumeLayout(false);
			this.splitContainer5.ResumeLayout(false);
			this.mnuEnumsTree.ResumeLayout(false);
			this.tabPageQS.ResumeLayout(false);
			this.splitContainer6.Panel1.ResumeLayout(false);
			this.splitContainer6.Panel2.ResumeLayout(false);
			this.splitContainer6.ResumeLayout(false);
			this.mnuQuickSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdQuickSettings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			this.groupBoxApp.ResumeLayout(false);
			this.groupBoxApp.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
