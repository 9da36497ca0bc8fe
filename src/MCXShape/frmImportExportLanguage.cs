/*
 * Writes the device configuration's translatable texts into a copy of an Excel template and reads
 * selected language columns back into the same model objects. The static ExportLanguage and
 * ImportLanguage entry points build a dialog and fill ImportLang with candidate languages. They
 * then either show the dialog or, in automatic mode, run ExportLanguage2 or ImportLanguage2
 * directly; btnOk_Click first drops the unchecked languages from ImportLang. Every worksheet
 * shares one layout: key in column 1, reference text in column 2, one language per odd column from
 * 3, language name in row 1, code plus caption in row 2, data from row 3. Import walks each sheet
 * through ProcessSheet with a per-sheet lookup delegate, then rebuilds value lists and copies
 * missing translations between entries with the same reference text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using Microsoft.Office.Interop.Excel;
using System.Globalization;
using System.IO;
using System.Threading;

namespace MCXShape
{
    public partial class frmImportExportLanguage : Form
    {
        /// <summary>
        /// Marker stored in a description to exclude it from translation. Export writes
        /// DoNotTranslateText in its place, and import never overwrites a description that holds
        /// it.
        /// </summary>
        public const string DoNotTranslateTag = "#";
        /// <summary>
        /// Visible cell text for a marked description; an imported cell holding exactly this text
        /// is skipped.
        /// </summary>
        private const string DoNotTranslateText = "### DO NOT TRANSLATE ###";

        /// <summary>
        /// Excel session, workbook, sheet collection and current sheet. Because they are static,
        /// every instance shares them. ExportLanguage2, ImportLanguage2 and GetLanguagesInXLS each
        /// create them, work through them and set them back to null. ProcessSheet reads
        /// theSheetsLanguage, so it can only run while ImportLanguage2 holds an open workbook.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.Application objExcelLanguage;
        private static Microsoft.Office.Interop.Excel.Workbook theWorkbookLanguage;
        private static Microsoft.Office.Interop.Excel.Sheets theSheetsLanguage;
        private static Microsoft.Office.Interop.Excel.Worksheet worksheetLanguage;

        /// <summary>
        /// Model access; it must be set before mcxData or any export or import step is used.
        /// </summary>
        private ShapeInterface_v2 mcxs;
        /// <summary>
        /// Distinct value lists keyed by their texts with the values removed. Export fills it from
        /// parameters. Import adds one entry per TextValues row, so that the later passes can match
        /// parameters and named enums against it.
        /// </summary>
        private List<Parameter> EnumList;
        /// <summary>
        /// Number of column pairs cleared on the separator rows of the VirtualIO sheet, which
        /// covers even columns 4 to 102.
        /// </summary>
        private const int MaxLanguages = 50;
        /// <summary>
        /// Import reads rows 3 up to 4999 of each sheet; the same value is also the progress
        /// position set before the VirtualIO sheet.
        /// </summary>
        private const int MaxLines = 5000;
        /// <summary>
        /// Five consecutive rows with an empty key end a sheet. Separator rows in VirtualIO come in
        /// pairs, so they never reach this count.
        /// </summary>
        private const int MaxEmptyLines = 5;
        private string ImportExportFile;
        /// <summary>
        /// True when the dialog was opened by ImportLanguage; btnOk_Click uses it to choose the
        /// operation.
        /// </summary>
        private bool ImportMode;
        private string ExcelTemplateFile;
        private bool ExportFailed = false;

        private MCXShapeData mcxData
        {
            get { return mcxs.mcxData; }
        }

        /// <summary>
        /// Languages offered in the list view, in the same order as its items. btnOk_Click removes
        /// the unchecked ones, so afterwards it holds only the selected languages.
        /// </summary>
        private List<LanguageElement> ImportLang = null;
        /// <summary>
        /// Captions read from the designer controls in the constructor, so the export entry point
        /// can derive its label from the import wording.
        /// </summary>
        private string ImportButtonText = null;
        private string ImportLabelText = null;
        private string ExportButtonText = "Export";

        public frmImportExportLanguage()
        {
            InitializeComponent();

            // Both fields are still null at this point, so the designer texts are always captured.
            if (ImportButtonText == null)
                ImportButtonText = btnOk.Text;
            if (ImportLabelText == null)
                ImportLabelText = lblImportText.Text;
        }

        /// <summary>
        /// Export needs the template LanguageModule.xls in ExcelTemplatePath; without it the method
        /// warns and returns. Interactively, the user picks the target file and the languages. With
        /// bAuto, every model language is exported to export_lang.xls in DestinationPath without
        /// showing any dialog.
        /// </summary>
        public static void ExportLanguage(ShapeInterface_v2 mcxs,
            string ExcelTemplatePath,
            string DestinationPath,
            bool bAuto = false)
        {
            frmImportExportLanguage mcxLang = new frmImportExportLanguage();
            mcxLang.mcxs = mcxs;
            mcxLang.btnOk.Text = mcxLang.ExportButtonText;
            // Turns the import prompt into the export prompt. Replace is case-sensitive, so only
            // the lower-case word changes.
            mcxLang.lblImportText.Text = mcxLang.ImportLabelText.Replace("import", "export");
            mcxLang.ImportMode = false;
            mcxLang.ExcelTemplateFile = ExcelTemplatePath + "\\LanguageModule.xls";

            if (!UsefulFunctions.FileExist(mcxLang.ExcelTemplateFile))
            {
                MessageBox.Show("Error: file " + mcxLang.ExcelTemplateFile + " not found!",
                        "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            SaveFileDialog MyFileDialog = new SaveFileDialog();
            if (!bAuto)
            {
                MyFileDialog.InitialDirectory = DestinationPath;
                MyFileDialog.Filter = "XLS files (*.XLS)|*.XLS";
                MyFileDialog.FilterIndex = 2;
                MyFileDialog.RestoreDirectory = true;
                MyFileDialog.FileName = "export_lang";

                if (MyFileDialog.ShowDialog() != DialogResult.OK)
                    return;
            }

            // Starts from all model languages. The list view below is filled in the same order, so
            // checked indices map back to this list.
            mcxLang.ImportLang = new List<LanguageElement>();
            foreach (LanguageElement le in mcxs.mcxData.LanguageList)
                mcxLang.ImportLang.Add(le);

            if (!bAuto)
            {
                mcxLang.listViewLanguages.Items.Clear();
                foreach (LanguageElement le in mcxLang.ImportLang)
                    mcxLang.listViewLanguages.Items.Add(le.Name);
                mcxLang.ImportExportFile = MyFileDialog.FileName;
                mcxLang.progressBar1.Value = 0;
                // The export itself runs from btnOk_Click while this modal dialog is open.
                mcxLang.ShowDialog();
            }
            else
            {
                mcxLang.ImportExportFile = System.IO.Path.Combine(DestinationPath, "export_lang.xls");
                mcxLang.ExportLanguage2();
            }

        }


        /// <summary>
        /// Reads the language codes from the chosen workbook, then either lets the user pick among
        /// them or, with bAuto, imports every recognized language from export_lang.xls in
        /// SourcePath.
        /// </summary>
        public static void ImportLanguage(ShapeInterface_v2 mcxs, string SourcePath, bool bAuto = false)
        {
            frmImportExportLanguage mcxLang = new frmImportExportLanguage();

            mcxLang.mcxs = mcxs;
            mcxLang.btnOk.Text = mcxLang.ImportButtonText;
            mcxLang.lblImportText.Text = mcxLang.ImportLabelText;
            mcxLang.ImportMode = true;

            string sFile;
            if (!bAuto)
            {
                OpenFileDialog MyFileDialog = new OpenFileDialog();
                MyFileDialog.InitialDirectory = SourcePath;
                MyFileDialog.Filter = "XLS files (*.XLS)|*.XLS";
                MyFileDialog.FilterIndex = 2;
                MyFileDialog.RestoreDirectory = true;

                if (MyFileDialog.ShowDialog() != DialogResult.OK)
                    return;
                sFile = MyFileDialog.FileName;
            }
            else
                sFile = System.IO.Path.Combine(SourcePath, "export_lang.xls");

            // The workbook is opened here only to collect language codes; ImportLanguage2 opens it
            // again to read the data.
            mcxLang.ImportLang = mcxLang.GetLanguagesInXLS(mcxs.mcxData, sFile);
            // The warning does not stop the method. In interactive mode the dialog still opens,
            // with an empty list.
            if (mcxLang.ImportLang.Count < 1)
                MessageBox.Show("Import error. Invalid file format!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            mcxLang.listViewLanguages.Items.Clear();
            foreach (LanguageElement le in mcxLang.ImportLang)
                mcxLang.listViewLanguages.Items.Add(le.Name);
            mcxLang.ImportExportFile = sFile;
            mcxLang.progressBar1.Value = 0;
            if (!bAuto)
            {
                mcxLang.ShowDialog();
            }
            else
            {
                mcxLang.ImportLanguage2(mcxs, sFile);
            }
        }


        /// <summary>
        /// Copies the template over the target file, then fills each sheet in turn: Menu,
        /// Parameters, TextValues, Alarms, Strings and the optional VirtualIO. Any exception is
        /// shown in a message box. The thread culture and cursor are restored after the catch, so
        /// they are reset on failure as well as on success.
        /// </summary>
        private void ExportLanguage2()
        {
            Cursor.Current = Cursors.WaitCursor;
            Thread.Sleep(1);

            int[] LangIdList;
            // Excel calls run under en-US culture; the caller's culture is kept in ci and put back
            // at the end.
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
            //e.g. menu: variable MenuElement contain a description for all languages
            //converting ImportLang.IndexOf(iLangElem) to mcxData.LanguageList.IndexOf(iLangElem)
            LangIdList = new int[ImportLang.Count];
            // Example: with model languages EN, DE and FR, and only DE and FR kept, ImportLang is
            // [DE, FR] and LangIdList is [1, 2]. DE then goes to column 3 and FR to column 5 of
            // every sheet.
            for (int iLang = 0; iLang < ImportLang.Count; iLang++)
            {
                LangIdList[iLang] = mcxData.LanguageList.IndexOf(ImportLang[iLang]);
            }

            try
            {
                // Overwrites any existing file at the target path, so every export starts from an
                // unchanged template.
                File.Copy(ExcelTemplateFile, ImportExportFile, true);

                objExcelLanguage = new ApplicationClass();

                // Opened writable (third argument false), so the filled copy can be saved in
                // place.
                theWorkbookLanguage = objExcelLanguage.Workbooks.Open(ImportExportFile, 0, false, 5, "", "",
                                                        true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                                     "\t", false, false, 0, true, 0, 0);

                theSheetsLanguage = theWorkbookLanguage.Worksheets;
                // Rows 1 and 2 are headers. Because row is incremented before each write, the
                // first data row is 3.
                int row = 2;


                // Each sheet starts the bar at a multiple of 1000 and steps it once per item
                // examined.
                progressBar1.Value = 0;

                //Menu tab
                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("Menu");

                // Row 1 gets the language name and row 2 the code followed by a caption. Import
                // reads only the first word of row 2, so the code must come first and contain no
                // space.
                for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                {
                    worksheetLanguage.Cells[1, 3 + iLang * 2] = ImportLang[iLang].Name;
                    worksheetLanguage.Cells[2, 3 + iLang * 2] = ImportLang[iLang].Code + " Description (max 21 characters)";
                }

                foreach (MenuElement item in mcxData.MenuList)
                {
                    // Rows where every selected language is either the first model language or
                    // marked with the tag are left out entirely.
                    if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                        continue;
                    progressBar1.PerformStep();
                    row++;
                    // The key is the variable name, or the numeric ID when there is none. An ID
                    // key does not equal its own item's empty variable name on import, so such
                    // rows are found through column 2 instead.
                    if ((item.VariableName != null) && (item.VariableName != ""))
                        worksheetLanguage.Cells[row, 1] = item.VariableName;
                    else
                        worksheetLanguage.Cells[row, 1] = item.MenuID.ToString();
                    // The leading apostrophe makes Excel store the value as text, so descriptions
                    // that look like numbers or formulas keep their exact characters.
                    worksheetLanguage.Cells[row, 2] = "'" + item.Description;
                    for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                        worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                }

                //Parameters tab
                progressBar1.Value = 1000;

                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("Parameters");
                for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                {
                    worksheetLanguage.Cells[1, 3 + iLang * 2] = ImportLang[iLang].Name;
                    worksheetLanguage.Cells[2, 3 + iLang * 2] = ImportLang[iLang].Code + " Description (max 42 characters)";
                }

                row = 2;
                foreach (Parameter item in mcxData.ParamList)
                {
                    if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                        continue;
                    progressBar1.PerformStep();
                    // Only parameters whose Link is -1 get a row; the progress step has already
                    // been taken for the others.
                    if (item.Link != -1)
                        continue;
                    row++;
                    if ((item.VariableName != null) && (item.VariableName != ""))
                        worksheetLanguage.Cells[row, 1] = item.VariableName;
                    else
                        worksheetLanguage.Cells[row, 1] = item.ParamID.ToString();
                    worksheetLanguage.Cells[row, 2] = "'" + item.Description;
                    for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                        worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                }

                //TextValues tab
                progressBar1.Value = 2000;
                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("TextValues");
                for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                {
                    worksheetLanguage.Cells[1, 3 + iLang * 2] = ImportLang[iLang].Name;
                    worksheetLanguage.Cells[2, 3 + iLang * 2] = ImportLang[iLang].Code + " Description";
                }

                // Collects each distinct value list once, keyed by its English text with the
                // values removed. Identical lists shared by many parameters therefore appear as a
                // single row.
                EnumList = new List<Parameter>();
                foreach (Parameter item in mcxData.ParamList)
                {
                    if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                        continue;
                    progressBar1.PerformStep();
                    if (item.Link >= 0)
                        continue;
                    // Only parameters with a negative Link whose menu item carries an enum reach
                    // the list.
                    TUIMenuItem mi = mcxs.GetItemByName(item.VariableName);
                    if (mi == null)
                        continue;
                    if (!mi.HasEnum)
                        continue;

                    string enum_no_val = EnumListNoValues(mcxs.GetEnumDescr(mi, "EN", false));
                    if (String.IsNullOrEmpty(enum_no_val))
                        continue;
                    // A later parameter with the same text reuses the first one's entry, along
                    // with the translations gathered from it.
                    int idx = EnumList.FindIndex(x => x.TextValues == enum_no_val);
                    if (idx < 0)
                    {
                        Parameter p = new Parameter();
                        p.TextValues = enum_no_val;
                        // Each language's list is read back from the menu item and stripped the
                        // same way. The list is built in the order of item.LanguageTextValueList
                        // and later indexed with LangIdList, so that order must match the model
                        // language list.
                        foreach (LanguageDescription e in item.LanguageTextValueList)
                        {
                            string s = mcxs.GetEnumDescr(mi, e.LanguageID, false);
                            LanguageDescription ld = new LanguageDescription();
                            ld.LanguageID = e.LanguageID;
                            ld.Description = EnumListNoValues(s);
                            p.LanguageTextValueList.Add(ld);
                        }
                        EnumList.Add(p);
                    }
                }

                row = 2;
                foreach (Parameter item in EnumList)
                {
                    row++;
                    // Columns 1 and 2 both carry the English text; import matches these rows by
                    // that text, not by a parameter name.
                    worksheetLanguage.Cells[row, 1] = "'" + item.TextValues;
                    worksheetLanguage.Cells[row, 2] = "'" + item.TextValues;
                    for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                        worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageTextValueList[LangIdList[iLang]].Description);
                }



                //Alarms tab
                progressBar1.Value = 3000;

                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("Alarms");
                for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                {
                    worksheetLanguage.Cells[1, 3 + iLang * 2] = ImportLang[iLang].Name;
                    worksheetLanguage.Cells[2, 3 + iLang * 2] = ImportLang[iLang].Code + " Description (max 42 characters)";
                }

                row = 2;
                foreach (Alarm item in mcxData.AlarmList)
                {
                    if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                        continue;
                    progressBar1.PerformStep();
                    row++;
                    // Alarms without a variable name are keyed by their label, written as text.
                    if ((item.VariableName != null) && (item.VariableName != ""))
                        worksheetLanguage.Cells[row, 1] = item.VariableName;
                    else
                        worksheetLanguage.Cells[row, 1] = "'" + item.Label.ToString();
                    worksheetLanguage.Cells[row, 2] = "'" + item.Description;
                    for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                        worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                }

                //Strings tab
                progressBar1.Value = 4000;
                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("Strings");
                for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                {
                    worksheetLanguage.Cells[1, 3 + iLang * 2] = ImportLang[iLang].Name;
                    worksheetLanguage.Cells[2, 3 + iLang * 2] = ImportLang[iLang].Code + " Description (max 21 characters)";
                }

                row = 2;
                // Application strings use Name as the reference text. On import it is compared
                // exactly, case included, unlike the other sheets.
                foreach (DescriptionStructure item in mcxData.GeneralStringsInstance.AppStringList)
                {
                    if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                        continue;
                    progressBar1.PerformStep();
                    row++;
                    if ((item.VariableName != null) && (item.VariableName != ""))
                        worksheetLanguage.Cells[row, 1] = item.VariableName;
                    else
                        worksheetLanguage.Cells[row, 1] = item.CodeID.ToString();
                    worksheetLanguage.Cells[row, 2] = "'" + item.Name;
                    for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                        worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                }

                //VirtualIO tab
                progressBar1.Value = MaxLines;

                // VirtualIO is optional. get_Item throws for a missing sheet name, and then the
                // whole section is skipped.
                try
                {
                    worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("VirtualIO");
                }
                catch
                {
                    worksheetLanguage = null;
                }
                if (worksheetLanguage != null)
                {
                    for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                    {
                        worksheetLanguage.Cells[1, 3 + iLang * 2] = ImportLang[iLang].Name;
                        worksheetLanguage.Cells[2, 3 + iLang * 2] = ImportLang[iLang].Code + " Description (max 21 characters)";
                    }

                    row = 2;

                    foreach (IOFunction item in mcxData.DigitalInputInstance.DIFunctionList)
                    {
                        if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                            continue;
                        progressBar1.PerformStep();
                        row++;
                        // The first function whose define ends in _Not_Used starts a group: a
                        // blank row and a heading row are written before it, each clearing even
                        // columns 4 to 102. Both rows have an empty column 1, so import counts
                        // them as empty lines. Two such lines in a row stay below MaxEmptyLines.
                        if (item.FunctionDefine.EndsWith("_Not_Used"))
                        {
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "DIGITAL INPUTS";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                        }
                        worksheetLanguage.Cells[row, 1] = item.FunctionDefine;
                        worksheetLanguage.Cells[row, 2] = "'" + item.FunctionDescription;
                        for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                            worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                    }
                    // Analog inputs, digital outputs and analog outputs follow on the same sheet
                    // in this order, each under its own heading. Import looks keys up in DI, DO,
                    // AI, AO order regardless of where the row sits.
                    foreach (IOFunction item in mcxData.AnalogInputInstance.AIFunctionList)
                    {
                        if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                            continue;
                        progressBar1.PerformStep();
                        row++;
                        if (item.FunctionDefine.EndsWith("_Not_Used"))
                        {
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "ANALOG INPUTS";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                        }
                        worksheetLanguage.Cells[row, 1] = item.FunctionDefine;
                        worksheetLanguage.Cells[row, 2] = "'" + item.FunctionDescription;
                        for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                            worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                    }
                    foreach (IOFunction item in mcxData.DigitalOutputInstance.DOFunctionList)
                    {
                        if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                            continue;
                        progressBar1.PerformStep();
                        row++;
                        if (item.FunctionDefine.EndsWith("_Not_Used"))
                        {
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "DIGITAL OUTPUTS";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                        }
                        worksheetLanguage.Cells[row, 1] = item.FunctionDefine;
                        worksheetLanguage.Cells[row, 2] = "'" + item.FunctionDescription;
                        for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                            worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                    }

                    foreach (IOFunction item in mcxData.AnalogOutputInstance.AOFunctionList)
                    {
                        if (DoNotTranslateLine(item.LanguageDescriptionList, LangIdList))
                            continue;
                        progressBar1.PerformStep();
                        row++;
                        if (item.FunctionDefine.EndsWith("_Not_Used"))
                        {
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                            worksheetLanguage.Cells[row, 1] = "";
                            worksheetLanguage.Cells[row, 2] = "ANALOG OUTPUTS";
                            for (int iLang = 0; iLang < MaxLanguages; iLang++)
                                worksheetLanguage.Cells[row, 4 + iLang * 2] = "";
                            row++;
                        }
                        worksheetLanguage.Cells[row, 1] = item.FunctionDefine;
                        worksheetLanguage.Cells[row, 2] = "'" + item.FunctionDescription;
                        for (int iLang = 0; iLang < ImportLang.Count; iLang++)
                            worksheetLanguage.Cells[row, 3 + iLang * 2] = "'" + SkipDoNotTranslate(item.LanguageDescriptionList[LangIdList[iLang]].Description);
                    }

                }




                // Save writes the file, so Close is told not to save again. Quit then ends the
                // Excel process started above.
                theWorkbookLanguage.Save();
                Thread.Sleep(100);

                theWorkbookLanguage.Close(false, "", false);
                Thread.Sleep(100);

                objExcelLanguage.Quit();
                // Clearing the static references drops this class's hold on the COM objects once
                // Excel has quit.
                worksheetLanguage = null;
                theSheetsLanguage = null;
                theWorkbookLanguage = null;
                objExcelLanguage = null;
                progressBar1.Value = progressBar1.Maximum;
                Thread.Sleep(100);



            }
            catch (Exception Ex)
            {
                ExportFailed = true;
                Cursor.Current = Cursors.Default;
                MessageBox.Show(Ex.Message);
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Returns true when a row should be left out: for every selected language, either its
        /// model index is 0 or its description is the tag. With no selected languages, or only the
        /// language at index 0, every row returns true.
        /// </summary>
        private bool DoNotTranslateLine(List<LanguageDescription> languageDescriptionList, int[] LangIdList)
        {
            for (int i = 0; i < ImportLang.Count; i++)
                if ((LangIdList[i] != 0) && (languageDescriptionList[LangIdList[i]].Description != DoNotTranslateTag))
                    return false;
            return true;
        }

        /// <summary>
        /// Replaces the bare tag with the visible marker text. Any other description, including one
        /// that merely contains #, passes through unchanged.
        /// </summary>
        private string SkipDoNotTranslate(string description)
        {
            if (description == DoNotTranslateTag) return DoNotTranslateText;
            return description;
        }


        /// <summary>
        /// Opens the workbook read-only and runs ProcessSheet on each sheet in export order.
        /// Results are combined with &amp;=, so one failing sheet makes the whole import report
        /// failure while the remaining sheets are still read. Afterwards it rebuilds parameter
        /// value lists and named enum items from EnumList, fills missing translations and closes
        /// Excel.
        /// </summary>
        private bool ImportLanguage2(ShapeInterface_v2 dat, string LangFilePath)
        {
            mcxs = dat;

            Cursor.Current = Cursors.WaitCursor;
            Thread.Sleep(1);

            objExcelLanguage = new ApplicationClass();
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
            theWorkbookLanguage = objExcelLanguage.Workbooks.Open(LangFilePath, 0, true, 5, "", "",
                                                            true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                                               "\t", false, false, 0, true, 0, 0);

            theSheetsLanguage = theWorkbookLanguage.Worksheets;

            bool bret = true;

            // Cleared here because ProcessFnTextValues appends one entry per TextValues row.
            EnumList = new List<Parameter>();

            progressBar1.Value = 0;

            bret &= ProcessSheet("Menu",
                new ProcessSheetSpecificFn(this.ProcessFnMenu));

            progressBar1.Value = 1000;
            bret &= ProcessSheet("Parameters",
                new ProcessSheetSpecificFn(this.ProcessFnParams));

            progressBar1.Value = 2000;
            bret &= ProcessSheet("TextValues",
                new ProcessSheetSpecificFn(this.ProcessFnTextValues));

            progressBar1.Value = 3000;
            bret &= ProcessSheet("Alarms",
                new ProcessSheetSpecificFn(this.ProcessFnAlarms));

            progressBar1.Value = 4000;
            bret &= ProcessSheet("Strings",
                new ProcessSheetSpecificFn(this.ProcessFnStrings));

            progressBar1.Value = MaxLines;
            bret &= ProcessSheet("VirtualIO",
                new ProcessSheetSpecificFn(this.ProcessFnVIO));


            // Second pass: for each parameter with a negative Link and its own value list, the
            // TextValues row with the same stripped text supplies the translated items.
            foreach (Parameter item in mcxData.ParamList)
            {
                if (item.Link >= 0)
                    continue;
                if (String.IsNullOrEmpty(item.TextValues))
                    continue;

                TUIMenuItem mi = mcxs.GetItemByName(item.TextValues);
                // Lists that name a named enum are skipped here; the named enum pass below handles
                // them.
                if (mi is TUIMenuItemEnum)
                    continue;

                string enum_no_val = EnumListNoValues(item.TextValues);
                int idx = EnumList.FindIndex(x => x.TextValues == enum_no_val);
                if (idx < 0)
                    continue;

                List<ParamTextValue> parList = Conversion.SplitEnumList(item.TextValues);
                // The same iLang index is used for both lists, so both must follow the model
                // language order. Languages with no imported text are left unchanged.
                for (int iLang = 0; (iLang < EnumList[idx].LanguageTextValueList.Count) && (iLang < item.LanguageTextValueList.Count); iLang++)
                {
                    if (String.IsNullOrEmpty(EnumList[idx].LanguageTextValueList[iLang].Description))
                        continue;

                    // The translated list is trimmed, or padded with the reference items, so its
                    // length always equals parList's; start indexes are then copied from the
                    // reference.
                    List<ParamTextValue> lang = Conversion.SplitEnumList(EnumList[idx].LanguageTextValueList[iLang].Description);
                    
                    //if lang is longer than parList, remove extra element
                    if (lang.Count > parList.Count)
                        lang.RemoveRange(parList.Count, lang.Count - parList.Count);
                    else if (lang.Count < parList.Count)
                        for(int cnt = lang.Count; cnt < parList.Count; cnt++)
                        {
                            ParamTextValue ptv = new ParamTextValue();
                            ptv.StartIndex = parList[cnt].StartIndex;
                            ptv.TextValue = parList[cnt].TextValue;
                            lang.Add(ptv);
                        }


                    //update start indexes to fit tsi
                    for (int i = 0; i < lang.Count; i++)
                        lang[i].StartIndex = parList[i].StartIndex;

                    // Rebuilds the stored string item by item, adding an index prefix only where
                    // an item's start index differs from its position. Example: reference items
                    // Off at 0, On at 1 and Auto at 5, with the translation Aus;Ein, give
                    // Aus;Ein;5=Auto.
                    string s = "";
                    for (int i = 0; i < parList.Count; i++ )
                    {
                        if (i > 0) s += ";";
                        if (parList[i].StartIndex != i)
                            s += parList[i].StartIndex + "=";
                        if (i < lang.Count) s += lang[i].TextValue;
                        else s += parList[i].TextValue;
                    }
                    item.LanguageTextValueList[iLang].Description = s;
                }
            }



            // Third pass: named enums are matched by their English text without values. Each
            // translated item is written to the sub-item at the same position, and extra items on
            // either side are ignored.
            List<TUIMenuItemEnum> mil = mcxs.GetAllNamedEnums();
            foreach (TUIMenuItemEnum item in mil)
            {
                string enum_no_val = EnumListNoValues(mcxs.GetEnumDescr(item, "EN", false));
                if (String.IsNullOrEmpty(enum_no_val))
                    continue;
                int idx = EnumList.FindIndex(x => x.TextValues == enum_no_val);
                if (idx < 0)
                    continue;
                for (int iLang = 0; iLang < mcxs.LanguageList.Count; iLang++)
                {
                    string s = EnumList[idx].LanguageTextValueList[iLang].Description;
                    if (String.IsNullOrEmpty(s))
                        continue;

                    List<ParamTextValue> lang = Conversion.SplitEnumList(s);

                    for (int iSubItem = 0; (iSubItem < lang.Count) && (iSubItem<item.SubItems.Count); iSubItem++ )
                    {
                        mcxs.SetDescr(item.SubItems[iSubItem], mcxs.LanguageList[iLang].Code, lang[iSubItem].TextValue);
                    }
                }
            }


            // Missing translations are filled separately for parameters with a negative Link and
            // for menus, so a text is only borrowed within its own group.
            List<List<LanguageDescription>> llang = new List<List<LanguageDescription>>();
            foreach (Parameter item in mcxData.ParamList)
            {
                if (item.Link >= 0)
                    continue;
                llang.Add(item.LanguageDescriptionList);
            }
            UpdateMissingDescription(llang);
            llang.Clear();
            foreach (MenuElement item in mcxData.MenuList)
                llang.Add(item.LanguageDescriptionList);
            UpdateMissingDescription(llang);




            // Unlike export, the workbook was opened read-only here and is closed without saving.
            progressBar1.Value = progressBar1.Maximum;
            theWorkbookLanguage.Close(false, "", false);
            objExcelLanguage.Quit();
            worksheetLanguage = null;
            theSheetsLanguage = null;
            theWorkbookLanguage = null;
            objExcelLanguage = null;
            Thread.Sleep(1);

            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            Cursor.Current = Cursors.Default;

            return bret;
        }

        /// <summary>
        /// Scans row 2 of the Menu sheet, columns 3 to 102, and returns the model languages whose
        /// code is the first word of a cell, in column order. Every column is checked, not only the
        /// odd ones, and a code found twice is returned twice. A workbook without a Menu sheet
        /// gives an empty list.
        /// </summary>
        private List<LanguageElement> GetLanguagesInXLS(MCXShapeData dat, string LangFilePath)
        {
            List<LanguageElement> retList = new List<LanguageElement>();

            Cursor.Current = Cursors.WaitCursor;
            Thread.Sleep(1);
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            objExcelLanguage = new ApplicationClass();

            theWorkbookLanguage = objExcelLanguage.Workbooks.Open(LangFilePath, 0, true, 5, "", "",
                                                            true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows,
                                               "\t", false, false, 0, true, 0, 0);

            theSheetsLanguage = theWorkbookLanguage.Worksheets;

            try
            {
                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item("Menu");
            }
            catch
            {
                worksheetLanguage = null;
            }
            if (worksheetLanguage != null)
            {
                
                //look for the language Description columns
                for (int iCol = 0; iCol < 100; iCol++)
                {
                    Microsoft.Office.Interop.Excel.Range Col = (worksheetLanguage.Cells[2, 3 + iCol] as Microsoft.Office.Interop.Excel.Range);
                    string lang_code = Col.Text.ToString().Trim();
                    if (lang_code.Length < 2)
                        continue;
                    // Example: the header DE Description (max 21 characters) yields the code DE.
                    string[] words = lang_code.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length < 1)
                        continue;
                    lang_code = words[0];
                    int langIdx = mcxData.LanguageList.FindIndex(l => l.Code == lang_code);
                    if (langIdx == -1)
                        continue;
                    retList.Add(mcxData.LanguageList[langIdx]);
                }
            }


            theWorkbookLanguage.Close(false, "", false);
            objExcelLanguage.Quit();
            worksheetLanguage = null;
            theSheetsLanguage = null;
            theWorkbookLanguage = null;
            objExcelLanguage = null;
            Thread.Sleep(1);
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            Cursor.Current = Cursors.Default;

            return retList;
        }



        /// <summary>
        /// For every language after index 0, an entry with an empty translation takes the
        /// translation from the first entry in the same group that has this translation set and
        /// whose index 0 text is equal ignoring case. Example: parameters Setpoint and SETPOINT,
        /// where only the first has a German text, give the second the same text. Entries without
        /// such a match stay empty.
        /// </summary>
        private void UpdateMissingDescription(List<List<LanguageDescription>> llang)
        {
            for (int iLang = 1; iLang < mcxData.LanguageList.Count; iLang++)
                foreach (List<LanguageDescription> item in llang)
                    if ((item[iLang].Description == null) || (item[iLang].Description == ""))
                    {
                        string ldes = item[0].Description;
                        if (!String.IsNullOrEmpty(ldes))
                            ldes = ldes.ToLower();
                        List<LanguageDescription> altitem = llang.Find(delegate(List<LanguageDescription> x)
                        {
                            return ((x[iLang].Description != null) && (x[iLang].Description != "")
                                && (x[0].Description.ToLower() == ldes));
                        });
                        if ((altitem != null) && (altitem != item))
                            item[iLang].Description = altitem[iLang].Description;
                    }
        }


        /// <summary>
        /// Per-sheet lookup: given the row key and the column 2 text, it returns the description
        /// list to fill, indexed like the model language list, or null to skip the row.
        /// </summary>
        private delegate void ProcessSheetSpecificFn(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list);





        /// <summary>
        /// Returns true when the sheet is missing or ends with MaxEmptyLines blank keys. Returns
        /// false when row 2 holds no known language code, or when rows run up to MaxLines without
        /// that many blanks.
        /// </summary>
        private bool ProcessSheet(string SheetName, ProcessSheetSpecificFn ProcessFn)
        {
            Microsoft.Office.Interop.Excel.Range CurrCell;
            String LongDescription = "";
            try
            {
                worksheetLanguage = (Microsoft.Office.Interop.Excel.Worksheet)theSheetsLanguage.get_Item(SheetName);
            }
            catch
            {
                worksheetLanguage = null;
            }

            if (worksheetLanguage == null)
                return true;

            //get languages ids
            bool languages_id_fail = true;
            // Maps model language index to worksheet column, where 0 means the language is not
            // imported. Example: DE at model index 1, found in column 5 and selected, gives
            // iImportLang[1] = 5.
            int[] iImportLang = new int[mcxData.LanguageList.Count];
            for (int iLangCol = 0; iLangCol < 100; iLangCol++)
            {
                CurrCell = (worksheetLanguage.Cells[2, 3 + iLangCol] as Microsoft.Office.Interop.Excel.Range);
                string lang_code = CurrCell.Text.ToString().Trim();
                if (lang_code.Length < 2)
                    continue;
                string[] words = lang_code.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length < 1)
                    continue;
                lang_code = words[0];
                int langIdx = mcxData.LanguageList.FindIndex(l => l.Code == lang_code);
                if (langIdx < 0)
                    continue;
                // Only selected languages get a column, but any known code counts as a valid
                // header.
                if (ImportLang.FindIndex(l=> l.Code == lang_code)>=0)
                    iImportLang[langIdx] = 3 + iLangCol;
                languages_id_fail = false;
            }

            if (languages_id_fail)
                return false;



            bool bIsEmpty = false;
            int iEmptyLinesCounter = 0;
            // Rows start at 3, below the two header rows written by export.
            for (int row = 3; row < MaxLines; row++)
            {
                progressBar1.PerformStep();
                CurrCell = (worksheetLanguage.Cells[row, 1] as Microsoft.Office.Interop.Excel.Range);
                string VarName = CurrCell.Text.ToString().Trim();
                if (VarName == "")
                {
                    //empty line
                    iEmptyLinesCounter++;
                    if (iEmptyLinesCounter >= MaxEmptyLines)
                    {
                        bIsEmpty = true;
                        break;
                    }
                    continue;
                }
                // A non-empty key resets the count, so only consecutive blanks end the sheet.
                iEmptyLinesCounter = 0;

                CurrCell = (worksheetLanguage.Cells[row, 2] as Microsoft.Office.Interop.Excel.Range);
                LongDescription = CurrCell.Text.ToString().Trim();

                List<LanguageDescription> ml_list;
                ProcessFn(VarName, LongDescription, out ml_list);
                if (ml_list == null)
                    continue;
                // A cell is copied only if it is not the marker text, the stored description is
                // not the tag, and the cell is not empty. An empty cell therefore never erases an
                // existing translation; unlike the key, the text is not trimmed.
                for (int iLang = 0; iLang < iImportLang.Length; iLang++)
                {
                    if (iImportLang[iLang] <= 0)
                        continue;
                    CurrCell = (worksheetLanguage.Cells[row, iImportLang[iLang]] as Microsoft.Office.Interop.Excel.Range);
                    LongDescription = CurrCell.Text.ToString();
                    if ((LongDescription == DoNotTranslateText)||(ml_list[iLang].Description == DoNotTranslateTag))
                        continue;
                    if (LongDescription != "")
                        ml_list[iLang].Description = LongDescription;
                }
            }
            // bIsEmpty is set only when the blank-row limit was reached inside the loop.
            return bIsEmpty;

        }

        /// <summary>
        /// Finds the menu by variable name first, then by reference description ignoring case; the
        /// first match wins when several share a description.
        /// </summary>
        private void ProcessFnMenu(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list)
        {
            int idx = mcxData.MenuList.FindIndex(x => x.VariableName == VarName);
            if (idx < 0)
                idx = mcxData.MenuList.FindIndex(x => x.Description.ToLower() == DefaultDescr.ToLower());
            if (idx < 0)
            {
                ml_list = null;
                return;
            }
            ml_list = mcxData.MenuList[idx].LanguageDescriptionList;

        }

        /// <summary>
        /// Same lookup over parameters, limited to those with a negative Link.
        /// </summary>
        private void ProcessFnParams(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list)
        {
            int idx = mcxData.ParamList.FindIndex(x => (x.Link < 0) && (x.VariableName == VarName));
            if (idx < 0)
                idx = mcxData.ParamList.FindIndex(x => (x.Link < 0) && (x.Description.ToLower() == DefaultDescr.ToLower()));
            if (idx < 0)
            {
                ml_list = null;
                return;
            }
            ml_list = mcxData.ParamList[idx].LanguageDescriptionList;
        }

        /// <summary>
        /// Never returns null. Each row becomes a new EnumList entry holding the column 2 text and
        /// one empty description per model language, which ProcessSheet then fills. Duplicate rows
        /// add duplicate entries, and FindIndex later uses the first.
        /// </summary>
        private void ProcessFnTextValues(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list)
        {
            Parameter p = new Parameter();
            p.TextValues = DefaultDescr;
            p.LanguageTextValueList = new List<LanguageDescription>();
            foreach (LanguageElement le in mcxData.LanguageList)
            {
                LanguageDescription ld = new LanguageDescription();
                ld.LanguageID = le.Code;
                p.LanguageTextValueList.Add(ld);
            }
            EnumList.Add(p);
            ml_list = p.LanguageTextValueList;
        }


        private void ProcessFnAlarms(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list)
        {
            int idx = mcxData.AlarmList.FindIndex(x => x.VariableName == VarName);
            if (idx < 0)
                idx = mcxData.AlarmList.FindIndex(x => x.Description.ToLower() == DefaultDescr.ToLower());
            if (idx < 0)
            {
                ml_list = null;
                return;
            }
            ml_list = mcxData.AlarmList[idx].LanguageDescriptionList;
        }

        private void ProcessFnStrings(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list)
        {
            int idx = mcxData.GeneralStringsInstance.AppStringList.FindIndex(x => x.VariableName == VarName);
            if (idx < 0)
                idx = mcxData.GeneralStringsInstance.AppStringList.FindIndex(x=> x.Name == DefaultDescr);
            if (idx < 0)
            {
                ml_list = null;
                return;
            }
            ml_list = mcxData.GeneralStringsInstance.AppStringList[idx].LanguageDescriptionList;
        }

        /// <summary>
        /// Searches digital inputs, digital outputs, analog inputs and analog outputs in that
        /// order, and returns the first function whose define equals the key.
        /// </summary>
        private void ProcessFnVIO(string VarName, string DefaultDescr, out List<LanguageDescription> ml_list)
        {
            int idx = mcxData.DigitalInputInstance.DIFunctionList.FindIndex(x => (x.FunctionDefine == VarName));
            if (idx >= 0)
            {
                ml_list = mcxData.DigitalInputInstance.DIFunctionList[idx].LanguageDescriptionList;
                return;
            }

            idx = mcxData.DigitalOutputInstance.DOFunctionList.FindIndex(x => (x.FunctionDefine == VarName));
            if (idx >= 0)
            {
                ml_list = mcxData.DigitalOutputInstance.DOFunctionList[idx].LanguageDescriptionList;
                return;
            }

            idx = mcxData.AnalogInputInstance.AIFunctionList.FindIndex(x => (x.FunctionDefine == VarName));
            if (idx >= 0)
            {
                ml_list = mcxData.AnalogInputInstance.AIFunctionList[idx].LanguageDescriptionList;
                return;
            }

            idx = mcxData.AnalogOutputInstance.AOFunctionList.FindIndex(x => (x.FunctionDefine == VarName));
            if (idx >= 0)
            {
                ml_list = mcxData.AnalogOutputInstance.AOFunctionList[idx].LanguageDescriptionList;
                return;
            }

            ml_list = null;
            return;
        }

        /// <summary>
        /// Reduces a value list to its texts joined with semicolons, dropping values and start
        /// indices. If the string is the name of a named enum, that enum's description is used
        /// instead. Returns an empty string when the split gives null or every text is empty, and
        /// callers treat that as no list.
        /// </summary>
        private string EnumListNoValues(string EnumList)
        {
            //in enum list are specified custom values? (NEW 00=Little 10=Large etc) change it to OLD style (Little;Large..)
            TUIMenuItem mi = mcxs.GetItemByName(EnumList);
            if (mi is TUIMenuItemEnum)
                EnumList = mcxs.GetEnumDescr(mi, null, true);

            List<ParamTextValue> ptvl = Conversion.SplitEnumList(EnumList);
            EnumList = "";
            if (ptvl != null)
            {
                bool bEmpty = true;
                for (int i = 0; i < ptvl.Count; i++)
                {
                    if (i > 0)
                        EnumList += ";";
                    EnumList += ptvl[i].TextValue;
                    if (!String.IsNullOrEmpty(ptvl[i].TextValue))
                        bEmpty = false;
                }
                if (bEmpty)
                    EnumList = "";
            }
            return EnumList;
        }


        /// <summary>
        /// Disables both buttons, marks the dialog OK and runs the whole operation on the UI thread
        /// before closing.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            btnOk.Enabled = false;
            btnCancel.Enabled = false;
            progressBar1.Visible = true;
            DialogResult = DialogResult.OK;
            // ImportLang and the list view items share indices, so unchecked entries are removed
            // from the end backwards to keep the remaining indices valid.
            bool[] bSelectedLang = new bool[listViewLanguages.Items.Count];
            foreach (int idx in listViewLanguages.CheckedIndices)
            {
                bSelectedLang[idx] = true;
            }

            for(int iLang = bSelectedLang.Length-1; iLang>=0;iLang--)
                if (!bSelectedLang[iLang])
                    ImportLang.RemoveAt(iLang);

            // Import reports failure when any sheet returned false. Export reports completion
            // only when ExportLanguage2 did not fail; its own errors are shown inside it.
            if (ImportMode)
            {
                bool ret = ImportLanguage2(mcxs, ImportExportFile);
                if (ret)
                    MessageBox.Show("Import completed!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                else MessageBox.Show("Import error. Invalid file format!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                ExportLanguage2();
                if (!ExportFailed)
                    MessageBox.Show("Export completed!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Ignored once OK has been pressed and the buttons are disabled.
            if (!btnOk.Enabled)
                return;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Saves an HTML copy beside the workbook, with .html appended to the full name, so
        /// book.xls becomes book.xls.html. The source is opened read-only under the invariant
        /// culture, and the caller's culture is restored afterwards.
        /// </summary>
        internal static void SaveExcelForCompare(string cExcelFile)
        {
            Microsoft.Office.Interop.Excel.Application excel = new ApplicationClass();
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

            Microsoft.Office.Interop.Excel.Workbook wb = excel.Workbooks.Open(cExcelFile, 0, true, 5, "", "",
                true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, true, 0, 0);
            wb.SaveAs(cExcelFile + ".html", Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlExclusive, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            wb.Close(false, "", false);
            excel.Quit();
            wb = null;
            excel = null;
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
        }

    }
}
