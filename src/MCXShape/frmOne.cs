/*
 * Builds a shape model from an Excel workbook opened through Office interop. It also holds the
 * form state that the rest of the editor shares: three independent sets of Excel handles, the
 * column index constants for the parameter and alarm grids, the current shape and application
 * configuration, and the designer control fields. DecodeXlsFile needs theSheets to hold an open
 * workbook that has a sheet named "Generate", and it needs mcxAppCfg and m_XlsImportFilename set
 * before it runs. It replaces mcxData with a new object. It fills the header and lists from the
 * application configuration and gives the gateway settings fixed defaults. It then runs the sheet
 * decoders one after another, advancing a status-bar progress bar between them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Resources;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using System.Threading;
using Microsoft.Reporting.WinForms;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Linq;

namespace MCXShape
{
    public partial class frmOne : System.Windows.Forms.Form
    {
        // Application Info module Data
        Excel.Application objExcel;
        /// <summary>
        /// Handles for the application info workbook. DecodeXlsFile reads its sheets through
        /// theSheets, so that field must already point at an opened workbook's Sheets collection
        /// when an import starts.
        /// </summary>
        Excel.Workbook theWorkbook;
        Excel.Sheets theSheets;
        /// <summary>
        /// DecodeXlsFile sets this to the "Generate" sheet before the sheet decoders run. Because
        /// it is a field, the reference stays set after the import returns, until something else
        /// assigns it.
        /// </summary>
        Excel.Worksheet worksheet;

        // Language List module Data
        Excel.Application objExcelLanguage;
        /// <summary>
        /// A second, separate set of Excel handles for the language list workbook. It can be open
        /// at the same time as the application info set without either overwriting the other's
        /// application, workbook or sheet references.
        /// </summary>
        Excel.Workbook theWorkbookLanguage;
        Excel.Sheets theSheetsLanguage;
        Excel.Worksheet worksheetLanguage;

        // Merge Strings Excel module Data
        Excel.Application objExcelMerge;
        /// <summary>
        /// A third independent set of Excel handles for merging strings from a workbook. Like the
        /// two sets above, each one holds its own application, workbook, sheets and current
        /// worksheet.
        /// </summary>
        Excel.Workbook theWorkbookMerge;
        Excel.Sheets theSheetsMerge;
        Excel.Worksheet worksheetMerge;

        /// <summary>
        /// Row and cell positions kept in fields rather than locals, so their values survive from
        /// one event handler call to the next.
        /// </summary>
        private int p_RowToCopy;
        private int p_RowToPaste;
        private int p_CurrRowParam;
        private int p_CurrColParam;

        #region Columns id in parameter grid
        /// <summary>
        /// Positions of columns in the parameter grid, used as column indexes instead of designer
        /// column names. The values are not contiguous: 10, 12, 16 and 21 have no constant here. A
        /// column added or moved in the designer can therefore shift any later value, and the
        /// constants must be kept in step with the grid's real column order.
        /// </summary>
        public const byte COL_LABEL_ID = 0;
        public const byte COL_DESCRIPTION_ID = 1;
        public const byte COL_MINIMUM_ID = 2;
        public const byte COL_MAXIMUM_ID = 3;
        public const byte COL_DEFAULT_VALUE_ID = 4;
        public const byte COL_UNIT_ID = 5;
        public const byte COL_DECIMALS_ID = 6;
        public const byte COL_LEVEL_ID = 7;
        public const byte COL_RW_MODE_ID = 8;
        public const byte COL_ENABLED_ID = 9;
        /// <summary>
        /// The value jumps from 9 to 11, so index 10 refers to a grid column that has no constant
        /// in this list.
        /// </summary>
        public const byte COL_VISIB_ID = 11;
        public const byte COL_BROADCAST_ID = 13;
        public const byte COL_NOTES_ID = 14;
        /// <summary>
        /// 15 is followed by 17; index 16 is a grid column with no constant here.
        /// </summary>
        public const byte COL_MODBUS_ADU_ID = 15;
        public const byte COL_DATA_TYPE_ID = 17;
        public const byte COL_GATEWAY_ID = 18;
        public const byte COL_FUNCTIONALITY_ID = 19;
        public const byte COL_VARIABLE_NAME_ID = 20;
        /// <summary>
        /// 20 is followed by 22; index 21 is skipped in the same way as 10, 12 and 16 above.
        /// </summary>
        public const byte COL_EDF_GROUP_ID = 22;
        public const byte COL_EDF_RO_ID = 23;
        public const byte COL_XML_TAG_ID = 24;
        public const byte COL_EDF_APPMODE_ID = 25;
        /// <summary>
        /// The constants are typed byte, so an index can go no higher than 255. It converts
        /// implicitly to the int expected by DataGridView column indexers.
        /// </summary>
        public const byte COL_BACKUP_ID = 26;

        #endregion

        #region Columns id in alarm grid
        /// <summary>
        /// Column positions in the alarm grid. Indices 0 to 18 are contiguous, one per fixed alarm
        /// attribute. The language columns then start at the index given by
        /// ALM_COL_START_LANGUAGES_ID.
        /// </summary>
        public const byte ALM_COL_LABEL_ID = 0;
        public const byte ALM_COL_DESCR_ID = 1;
        public const byte ALM_COL_ENABLE_ID = 2;
        public const byte ALM_COL_RESET_TYPE_ID = 3;
        public const byte ALM_COL_SEMIAUTO_PERIOD_ID = 4;
        public const byte ALM_COL_STURTUP_DELAY_ID = 5;
        public const byte ALM_COL_STEADY_DELAY_ID = 6;
        public const byte ALM_COL_ACTIVE_IN_OFF_ID = 7;
        public const byte ALM_COL_ALARM_RELAY_ID = 8;
        public const byte ALM_COL_WARNING_RELAY_ID = 9;
        public const byte ALM_COL_BUZZER_ID = 10;
        public const byte ALM_COL_MODBUS_ADDRESS_ID = 11;
        public const byte ALM_COL_DEPENDENCE_ID = 12;
        public const byte ALM_COL_VARIABLE_NAME_ID = 13;
        public const byte ALM_COL_CIRCUIT_SYSTEM_ID = 14;
        public const byte ALM_COL_COMPRESSORS_ID = 15;
        public const byte ALM_COL_FAN_PUMP_EVAPORATOR_ID = 16;
        public const byte ALM_COL_FAN_PUMP_CONDENSER_ID = 17;
        public const byte ALM_COL_HEATERS_ID = 18;
        /// <summary>
        /// Language text columns begin at 22, leaving 19, 20 and 21 without a constant. Code that
        /// walks the per-language columns can start here and count upward, one column per language.
        /// </summary>
        public const byte ALM_COL_START_LANGUAGES_ID = 22;
        #endregion

        /// <summary>
        /// The shape currently being edited. It is public, and DecodeXlsFile replaces it with a new
        /// instance. Any reference to the previous object held elsewhere keeps pointing at the old
        /// data once an import starts.
        /// </summary>
        public MCXShapeData mcxData;
        private ShapeInterface_v2 mcxs_v2;
        private MemoryStream mcxMemoryCurr;
        private MemoryStream mcxMemoryLast;
        private MCXShapeData mcxMerge;
        /// <summary>
        /// Application configuration that feeds an import. DecodeXlsFile copies its model,
        /// expansion, application type and subtype, language settings, define list, option list,
        /// language list and analog type lists into the new shape. It must therefore be loaded
        /// before an import.
        /// </summary>
        private MCXShapeAppCfg mcxAppCfg;

        private int m_SelectedMenuItemID;
        private int m_SelectedParamID;
        private int m_PermissionLevel;
        private int m_ParamFirstLanguageCol;


        private string LoadFileFromCommandLine = "";
        public  string[] args;
        /// <summary>
        /// Stays 0 unless some other code sets it to the error value.
        /// </summary>
        public int RetCode = 0; // 0=OK   1= Error

        #region Quick settings instantiation
        private TQuickSettingsSupportGrid QuickSettingsGrid;
        #endregion

        #region Form controls
        /// <summary>
        /// Public so that code outside the form can reach the parameter grid. Its cells are
        /// addressed with the COL_* constants declared above.
        /// </summary>
        public System.Windows.Forms.DataGridView dataGridViewParam;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonAbout;
        private System.Windows.Forms.ToolStripButton toolStripButtonHelp;
        private System.Windows.Forms.StatusStrip statusStripOne;
        private System.Windows.Forms.TabPage tabPageDO;
        private System.Windows.Forms.TabPage tabPageAI;
        private System.Windows.Forms.TabPage tabPageDI;
        private System.Windows.Forms.Button btnSaveToC;
        private System.Windows.Forms.TabPage tabPageCompile;
        private System.Windows.Forms.TabPage tabPageAO;
        private System.Windows.Forms.TabPage tabPageAlm;
        private System.Windows.Forms.TabPage tabPageMenu;
        private System.Windows.Forms.GroupBox groupBoxApp;
        private System.Windows.Forms.DataGridView dataGridViewAlarms;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxMcxModel;
        private System.Windows.Forms.TextBox textBoxAppName;
        private System.Windows.Forms.TextBox textBoxAppDescription;
        private System.Windows.Forms.TextBox textBoxAppVersion;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.TabPage tabPageAppStrings;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripMenuItem MenuFile;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxMcxExpansion;
        private System.Windows.Forms.ToolStripMenuItem newProjectToolStripMenuItem;
        private System.Windows.Forms.ComboBox comboBoxLanguages;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAlarms;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlarmsAdd;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlarmsCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlarmsPaste;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlarmsRemove;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ToolStripMenuItem saveAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem ImportFiletoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExportFiletoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlarmsInsert;
        private System.Windows.Forms.ComboBox comboBoxParam;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuAlarmsCopyDesc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem ExportMenutoolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mergeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorMerge;
        private System.Windows.Forms.PictureBox pictureBoxMCX;
        /// <summary>
        /// The progress bar and its status label stay hidden outside an import. DecodeXlsFile shows
        /// them at the start and hides them again once every decoder has returned.
        /// </summary>
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBarImport;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelImport;
        private System.Windows.Forms.ToolStripMenuItem ImportToolStripMenuItem;
        private System.Windows.Forms.Label labelMCX;
        private System.Windows.Forms.Timer timerMCX;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem GatewayConfigtoolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem PrintD_toolStripMenu;
        private System.Windows.Forms.ToolStripMenuItem PrintE_toolStripMenu;
        private System.Windows.Forms.ToolStripMenuItem PrintF_toolStripMenu;
        private System.Windows.Forms.TabPage tabPageFunc;
        private System.Windows.Forms.DataGridView dataGridViewFunctionalities;
        private System.Windows.Forms.Button btn_Upload;
        private System.Windows.Forms.Button btn_Simulator;
        private System.Windows.Forms.Button btn_Myk;
        private System.Windows.Forms.ToolStripMenuItem ProjectOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MyKManagerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton toolStripButtonMyKManager;
        private System.Windows.Forms.TabControl tabControlParamVar;
        private System.Windows.Forms.TabPage tabPageParam;
        private System.Windows.Forms.ToolStripMenuItem mergeXLStoolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorXLS;
        private System.Windows.Forms.ContextMenuStrip contextMenuParameters;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSearchParam;
        private System.Windows.Forms.ToolStripMenuItem PrintG_toolStripMenu;
        private System.Windows.Forms.ToolStripMenuItem PrintC_toolStripMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem PrintV_toolStripMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.SplitContainer splitContainerMenu;
        private System.Windows.Forms.ToolStripMenuItem MenuInfo;
        private System.Windows.Forms.ToolStripMenuItem MenuItemVersionHistory;
        private System.Windows.Forms.ToolStripMenuItem MenuItemInformation;
        private System.Windows.Forms.ListView listViewLanguages;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.Label labelLanguageList;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panelLanguageList;
        private System.Windows.Forms.CheckBox checkBoxMultiLang;
        private System.Windows.Forms.ToolStripButton toolStripButtonCompile;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSelectAllParam;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemUnselectAllParam;
        /// <summary>
        /// The main menu strip and the main tool strip are public, unlike most controls here, so
        /// code outside this class can reach them.
        /// </summary>
        public System.Windows.Forms.MenuStrip menuStripMain;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResetModbusAddressForParameters;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemResetModbusAddressForAlarms;
        private System.Windows.Forms.ToolStripMenuItem mnuEditLanguages;
        private System.Windows.Forms.ToolStripMenuItem mnuEditEDFSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuEditMUnit;
        private System.Windows.Forms.TabControl tabControlMcx;
        private System.Windows.Forms.ToolStripMenuItem mnuShowMLColumns;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuFindAlarm;
        private System.Windows.Forms.ToolStripMenuItem mnuRecentFiles;
        private System.Windows.Forms.ToolStripMenuItem mnuParamsHelp;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxDescription;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxEnabled;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxName;
        private System.Windows.Forms.DataGridViewTextBoxColumn DefineListDepends;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuShowHideColumn;
        private System.Windows.Forms.ToolStripMenuItem mnuShowUnusedParamsGrayed;
        private System.Windows.Forms.ToolStripMenuItem mnuHideUnusedParams;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFunctionalities;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuFindFunct;
        private System.Windows.Forms.ToolStripMenuItem PrintEnum_MenuItem;
        public System.Windows.Forms.ToolStrip toolStripMainMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuCopyAllToClipboard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mnuShowCompileResult;
        private System.Windows.Forms.ToolStripMenuItem MenuItemHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuShowLockedParameters;
        private System.Windows.Forms.ToolStripMenuItem mnuEditVRFunctions;
        private System.Windows.Forms.ToolStripMenuItem mnuImportAK2project;
        /// <summary>
        /// The menu tree, the enums tree and the quick settings tree all use the custom
        /// MenuHierarchyTreeView type rather than the standard TreeView.
        /// </summary>
        private MenuHierarchyTreeView tvMenuTree;
        private System.Windows.Forms.ContextMenuStrip mnuTreeMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuFind;
        private System.Windows.Forms.ToolStripMenuItem mnuAddParam;
        private System.Windows.Forms.ToolStripMenuItem mnuCreateNewMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuCreateNewParameter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandNode;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapseNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuTreeCut;
        private System.Windows.Forms.ToolStripMenuItem mnuTreeCopy;
        private System.Windows.Forms.ToolStripMenuItem mnuTreePaste;
        private System.Windows.Forms.ToolStripMenuItem mnuShowEDF;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
        private System.Windows.Forms.ToolStripMenuItem mnuAddMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuEnableDevMode;
        private System.Windows.Forms.TabPage tabPageEnums;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private MenuHierarchyTreeView tvEnums;
        private System.Windows.Forms.ContextMenuStrip mnuEnumsTree;
        private System.Windows.Forms.ToolStripMenuItem mnuFindEnum;
        private System.Windows.Forms.ToolStripMenuItem mnuFindEnumNext;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.ToolStripMenuItem mnuAddNewEnum;
        private System.Windows.Forms.ToolStripMenuItem mnuAddNewEnumValue;
        private System.Windows.Forms.ToolStripMenuItem mnuRemoveEnum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator26;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem11;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem12;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ContextMenuStrip mnuAlrCellContext;
        private System.Windows.Forms.ToolStripMenuItem mnuSelectVar;
        private System.Windows.Forms.ToolStripMenuItem mnuEditEnum;
        private System.Windows.Forms.ToolStripMenuItem mnuAutoAssignValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn7;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AlarmGridColumn8;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AlarmGridColumn9;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AlarmGridColumn10;
        private System.Windows.Forms.DataGridViewCheckBoxColumn AlarmGridColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridModbusColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumn18;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridVariableNameColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn AlarmGridColumn13;
        private System.Windows.Forms.DataGridViewComboBoxColumn AlarmGridColumn14;
        private System.Windows.Forms.DataGridViewComboBoxColumn AlarmGridColumn15;
        private System.Windows.Forms.DataGridViewComboBoxColumn AlarmGridColumn16;
        private System.Windows.Forms.DataGridViewComboBoxColumn AlarmGridColumn17;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlarmPriority;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAlarmInfo;
        private System.Windows.Forms.DataGridViewTextBoxColumn AlarmGridColumnNotes;
        private System.Windows.Forms.ToolStripMenuItem mnuEditIOTypes;
        /// <summary>
        /// The virtual I/O, strings, I/O configuration and enum item grids use the custom
        /// TUIMenuItemDataGrid view rather than a plain DataGridView.
        /// </summary>
        private MCXShape.Views.TUIMenuItemDataGrid grdVirtualAI;
        private MCXShape.Views.TUIMenuItemDataGrid grdVirtualAO;
        private MCXShape.Views.TUIMenuItemDataGrid grdVirtualDO;
        private MCXShape.Views.TUIMenuItemDataGrid grdVirtualDI;
        private MCXShape.Views.TUIMenuItemDataGrid grdStrings;
        private MCXShape.Views.TUIMenuItemDataGrid grdDIConfig;
        private MCXShape.Views.TUIMenuItemDataGrid grdDOConfig;
        private MCXShape.Views.TUIMenuItemDataGrid grdAIConfig;
        private MCXShape.Views.TUIMenuItemDataGrid grdAOConfig;
        private MCXShape.Views.TUIMenuItemDataGrid grdEnumItems;
        private System.Windows.Forms.TabPage tabPageQS;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private MenuHierarchyTreeView tvQuickSettings;
        private System.Windows.Forms.ContextMenuStrip mnuQuickSettings;
        private System.Windows.Forms.ToolStripMenuItem mnuQSAdd;
        private System.Windows.Forms.ToolStripMenuItem mnuQSDel;
        private System.Windows.Forms.DataGridView grdQuickSettings;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQSParam;
        private System.Windows.Forms.DataGridViewTextBoxColumn colQSValue;
        private System.Windows.Forms.ToolStripMenuItem mnuFullExpressions;
        private System.Windows.Forms.ToolStripMenuItem mnuRenameEnum;
        private System.Windows.Forms.ToolStripTextBox mnuRenameEnumText;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuEnumsMoveUp;
        private System.Windows.Forms.ToolStripMenuItem mnuEnumsMoveDown;
        private System.Windows.Forms.ToolStripMenuItem mnuShow32BitModbusAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDescr;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnParMin;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnParMax;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUnit;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnParDecimals;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnLevel;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnRWMode;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnEnabled;
        private System.Windows.Forms.DataGridViewCheckBoxColumn WritebleInON;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVisibility;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEnumList;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnBroadcast;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNotes;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnModbusAddr;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnStatusVar;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnDataType;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnGateway;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFunctionality;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVarName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnHistory;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnEDFGroup;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnEDFRO;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEDFXmlTag;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEDFAppMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnEDFDescr;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnBackup;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNormalizedDataType;
        private System.Windows.Forms.ToolStripMenuItem mnuEditProductCodes;
        #endregion

        #region Xls import

        /// <summary>
        /// Build a new shape from the opened xls workbook, sheet by sheet
        /// </summary>
        /// <param name="XlsImportType">type of xls import</param>
        private void DecodeXlsFile(int XlsImportType)
        {
            // The import runs on the UI thread, so the window is not repainted until this method
            // returns. Refresh forces the status strip to paint now, so the label and the progress
            // bar appear before the long decoding work begins.
            toolStripStatusLabelImport.Visible = true;
            toolStripProgressBarImport.Visible = true;
            statusStripOne.Refresh();

            // Looks up the sheet by name through the interop Sheets indexer. If the workbook has
            // no sheet called "Generate", the lookup fails before mcxData is touched, and the
            // previous shape stays in place.
            worksheet = (Excel.Worksheet)theSheets["Generate"];

            #region shape header from application config
            // From here on, mcxData is the new, partly built shape. If a later step throws, the
            // form is left holding whatever was filled in up to that point, and the earlier shape
            // is no longer referenced by this field.
            mcxData = new MCXShapeData();
            // The shape version is set to the version of the running program, not read from the
            // workbook. A saved imported shape is therefore marked with the version of the tool
            // that imported it.
            mcxData.McxShapeVersion = Program.ProgramVer;
            mcxData.AppName = mcxAppCfg.AppName;
            // The application version always starts at "1.00" for an imported shape, whatever the
            // workbook holds.
            mcxData.AppVersion = "1.00";
            // The description is taken from the import file path through GetFileFromFileDirPath
            // and then upper-cased. No text from the workbook itself is used for it.
            mcxData.AppDescription = GetFileFromFileDirPath(m_XlsImportFilename).ToUpper();
            // The model, expansion, application type and subtype, multilanguage flag and selected
            // language come straight from mcxAppCfg. Changing the configuration before an import
            // changes these header values.
            mcxData.MCXModel = mcxAppCfg.MCXModel;
            mcxData.MCXExpansion = mcxAppCfg.MCXExpansion;
            mcxData.ApplicationType = mcxAppCfg.ApplicationType;
            mcxData.ApplicationSubtype = mcxAppCfg.ApplicationSubtype;
            mcxData.Multilanguages = mcxAppCfg.Multilanguages;
            mcxData.SelectedLanguage = mcxAppCfg.SelectedLanguage;
            #endregion

            #region default gateway settings
            // The gateway settings get a fresh GatewayConfig instead of anything from the
            // configuration or the workbook. Every file-saving flag set below is false, so an
            // imported shape starts with all of those gateway exports switched off.
            mcxData.GatewayData = new GatewayConfig();
            mcxData.GatewayData.EnableNetBiterFileSaving = false;
            mcxData.GatewayData.EnableLonWorksFileSaving = false;
            mcxData.GatewayData.EnableEWONFileSaving = false;
            mcxData.GatewayData.EnableCanRs485FileSaving = false;
            mcxData.GatewayData.EnableBACnetFileSaving = false;
            mcxData.GatewayData.EnableBACnetEdeFileSaving = false;
            // The EDE serial number and both multi-unit lists start empty, and multi-unit mode is
            // off for both BACnet and LonWorks. Nothing here reads a unit count from the workbook.
            mcxData.GatewayData.BacnetSerialNumberEDE = "";
            mcxData.GatewayData.EnableWebFileSaving = false;
            // The BACnet serial defaults are stored as text. The baud rate is a numeric string.
            // The settings string joins data bits, parity and stop bits with semicolons, so
            // "8;N;1" is the usual 8 data bits, no parity, 1 stop bit, and the connection type is
            // MSTP.
            mcxData.GatewayData.BacnetSerialBaudrate = "19200";
            mcxData.GatewayData.BacnetSerialSettings = "8;N;1";
            mcxData.GatewayData.BacnetTypeOfConnection = "MSTP";
            mcxData.GatewayData.BacnetEnableMultiUnit = false;
            mcxData.GatewayData.BacnetUnitList = string.Empty;
            mcxData.GatewayData.LonWorksEnableMultiUnit = false;
            mcxData.GatewayData.LonWorksUnitList = string.Empty;
            // The eWON selection starts at 0, the same numeric starting point as every other
            // option set in this block.
            mcxData.GatewayData.SWeWonSelection = 0;
            #endregion

            #region lists from application config
            // The define and option lists are assigned from the application configuration, not
            // decoded from any sheet. Any sheet decoder below that reads mcxData.DefineList or
            // OptionList sees the configured contents.
            mcxData.DefineList = mcxAppCfg.DefineList;
            mcxData.OptionList = mcxAppCfg.OptionList;

            // When the configuration has no languages, InitializeLanguageListAppCfg runs first.
            // This check has to stay before the LanguageList assignment below. That way mcxData
            // receives the list after initialization, whether the call fills the existing list or
            // stores a new one in mcxAppCfg.
            if (mcxAppCfg.LanguageList.Count == 0)
                InitializeLanguageListAppCfg();

            mcxData.LanguageList = mcxAppCfg.LanguageList;
            // The available analog input and output type lists also come from the configuration.
            // The analog sheet decoders run later, so these lists are already in place by then.
            mcxData.AvailableAITypeList = mcxAppCfg.AvailableAITypeList;
            mcxData.AvailableAOTypeList = mcxAppCfg.AvailableAOTypeList;
            #endregion

            #region decode sheets
            // The progress value steps through 10, 30, 50, 60, 70, 80, 90 and 100. The menu
            // parameter and alarm sheets each get a step of 20 and every other sheet gets 10.
            // Thread.Sleep(1) only pauses the UI thread briefly and does not process window
            // messages.
            toolStripProgressBarImport.Value = 10;
            Thread.Sleep(1);
            // The menu parameter sheet is decoded first. Its decoder is the only one called
            // without XlsImportType. Every later decoder is passed the import type unchanged, and
            // this method never inspects that value itself.
            DecodeMenuParameterSheet();

            toolStripProgressBarImport.Value = 30;
            Thread.Sleep(1);
            // The decoders run in a fixed order: alarms, then analog inputs, analog outputs,
            // digital inputs, digital outputs, and finally general strings. Each fills its part of
            // the mcxData object created above.
            DecodeAlarmSheet(XlsImportType);

            toolStripProgressBarImport.Value = 50;
            Thread.Sleep(1);
            DecodeAnalogInputSheet(XlsImportType);

            toolStripProgressBarImport.Value = 60;
            Thread.Sleep(1);
            DecodeAnalogOutputSheet(XlsImportType);

            toolStripProgressBarImport.Value = 70;
            Thread.Sleep(1);
            DecodeDigitalInputSheet(XlsImportType);

            toolStripProgressBarImport.Value = 80;
            Thread.Sleep(1);
            DecodeDigitalOutputSheet(XlsImportType);

            toolStripProgressBarImport.Value = 90;
            Thread.Sleep(1);
            // General strings are decoded last, after all the I/O sheets. This is the final
            // decoding step before the progress bar reaches 100.
            DecodeGeneralStringsSheet(XlsImportType);

            // The bar is set to 100 just before it is hidden. The full value may show only
            // briefly, or not at all, before the hide below.
            toolStripProgressBarImport.Value = 100;
            Thread.Sleep(1);
            #endregion

            // These lines run only when every decoder returns normally. An exception from any step
            // skips them and leaves the progress bar and label visible. The final Refresh repaints
            // the status strip at once, for the same reason as the one at the start.
            toolStripProgressBarImport.Visible = false;
            toolStripStatusLabelImport.Visible = false;
            statusStripOne.Refresh();
        }
        #endregion
    }
}
