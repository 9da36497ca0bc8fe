/*
 * Tool and option handlers for the main form. Permissions come from the run mode in
 * GetLevelPermissions and drive which menus ApplyUserPermissions shows, so the level must be set
 * before menus are applied. The menu tree is written to an Excel copy of a template, and an Excel
 * workbook is opened read-only and handed to DecodeXlsFile. Parameter values in the grid are
 * edited through one shared combo box: ComboboxOnCellManager fills it and records its cell, and
 * the combo's change handler writes the chosen text back to that cell. Language changes and the
 * gateway and project option dialogs update the shared mcxData object, followed by a redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Web;
using LandeTec;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;

namespace MCXShape
{
    public partial class frmOne : Form
    {


        /// <summary>
        /// Runs MyKManager.exe from the work directory, with an import command for the given
        /// folder, and waits up to 300000 ms (five minutes) for it to finish. Returns the process
        /// exit code. Returns -1 after showing a message if starting or reading the exit code
        /// throws, for example when the process has not exited when the wait ends.
        /// </summary>
        public int CopyFilesToMyk(string path2Files, string myKFilesPath)
        {
            Process myK = new Process();

            myK.StartInfo.UseShellExecute = false;
            myK.StartInfo.FileName = m_CurrentWorkDirectory + "\\MyKManager.exe";
            myK.StartInfo.WorkingDirectory = path2Files;
            // A null or blank target path falls back to "0:/MyKFiles", the same default
            // ProjectOptionsToolStripMenuItem_Click stores in mcxData.
            if (myKFilesPath == null || myKFilesPath.Trim() == String.Empty) myKFilesPath = "0:/MyKFiles";
            // Embedded quotes are stripped before the path is wrapped in quotes. A trailing
            // backslash is doubled so the closing quote is not read as an escaped quote. For
            // example, C:\out\ becomes "C:\out\\".
            string quotedPath = "\"" + myKFilesPath.Replace("\"", String.Empty) + (myKFilesPath.EndsWith("\\") ? "\\" : String.Empty) + "\"";
            myK.StartInfo.Arguments = "-import MyKFiles " + quotedPath;

            try
            {
                myK.Start();
                myK.WaitForExit(300000);
                return myK.ExitCode;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return -1;
        }

        /// <summary>
        /// Developer level is granted when running in the designer or when Program reports
        /// developer mode. Otherwise the level is 0.
        /// </summary>
        private void GetLevelPermissions()
        {
            if (Program.IsRunningIntoDesign || Program.RunningAsDeveloper) m_PermissionLevel = PermissionLevelEnum.Developer;
            else m_PermissionLevel = 0;

        }

        /// <summary>
        /// Sets menu visibility and read-only state from m_PermissionLevel, so GetLevelPermissions
        /// must run first. Most items are shown only at Developer level.
        /// </summary>
        private void ApplyUserPermissions()
        {
            newProjectToolStripMenuItem.Enabled = m_PermissionLevel == PermissionLevelEnum.Developer;
            textBoxAppName.ReadOnly = (m_PermissionLevel != PermissionLevelEnum.Developer);
            tvMenuTree.ReadOnly = (m_PermissionLevel != PermissionLevelEnum.Developer);

            // For application types from BOARD_V1 upward, the menu-editing commands are
            // developer-only. Older types show them to everyone.
            if (mcxData.ApplicationTypeE >= ApplicationType.BOARD_V1)
            {
                Utils.SetMenuVisibility(mnuAddParam, m_PermissionLevel == PermissionLevelEnum.Developer);
                Utils.SetMenuVisibility(mnuCreateNewMenu, m_PermissionLevel == PermissionLevelEnum.Developer);
                Utils.SetMenuVisibility(mnuCreateNewParameter, m_PermissionLevel == PermissionLevelEnum.Developer);
                Utils.SetMenuVisibility(mnuEdit, m_PermissionLevel == PermissionLevelEnum.Developer);
                Utils.SetMenuVisibility(mnuRemove, m_PermissionLevel == PermissionLevelEnum.Developer);
            }
            else
            {
                Utils.SetMenuVisibility(mnuAddParam, true);
                Utils.SetMenuVisibility(mnuCreateNewMenu, true);
                Utils.SetMenuVisibility(mnuCreateNewParameter, true);
                Utils.SetMenuVisibility(mnuEdit, true);
                Utils.SetMenuVisibility(mnuRemove, true);
            }

            // This re-applies mnuAddParam after the block above. On types older than BOARD_V1 the
            // item ends up hidden, even though the else branch showed it.
            if (mcxData.ApplicationTypeE >= ApplicationType.BOARD_V1) Utils.SetMenuVisibility(mnuAddParam, m_PermissionLevel == PermissionLevelEnum.Developer);
            else Utils.SetMenuVisibility(mnuAddParam, false);

            // The import and merge-XLS items are hidden at every permission level.
            Utils.SetMenuVisibility(ImportToolStripMenuItem, false);
            Utils.SetMenuVisibility(mergeXLStoolStripMenuItem, false);

            Utils.SetMenuVisibility(toolStripMenuItemResetModbusAddressForParameters, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuItemResetModbusAddressForAlarms, m_PermissionLevel == PermissionLevelEnum.Developer);

            Utils.SetMenuVisibility(toolStripMenuAlarmsAdd, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuAlarmsInsert, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuAlarmsCopy, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuAlarmsPaste, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuAlarmsRemove, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuAlarmsCopyDesc, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(toolStripMenuItemResetModbusAddressForAlarms, m_PermissionLevel == PermissionLevelEnum.Developer);

            Utils.SetMenuVisibility(mnuEditEDFSettings, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(mnuEditMUnit, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(mnuEditLanguages, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(mnuEditVRFunctions, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(mnuEditIOTypes, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(mnuEditProductCodes, m_PermissionLevel == PermissionLevelEnum.Developer);
            Utils.SetMenuVisibility(mnuShowEDF, m_PermissionLevel == PermissionLevelEnum.Developer);

            // The enable-developer-mode command is the reverse of the others: it is visible only
            // when the user is not already at Developer level.
            Utils.SetMenuVisibility(mnuEnableDevMode, m_PermissionLevel != PermissionLevelEnum.Developer);
            // Showing this command needs both level 4 and a true result from
            // Dorrevia.IsDorreviaPC().
            Utils.SetMenuVisibility(mnuImportAK2project, (m_PermissionLevel == 4 && Dorrevia.IsDorreviaPC()));
        }


        // EXPORT FILE -----------------------------------------------------------------------
        private void ExportFiletoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A project whose MenuList holds at most one menu is treated as not loaded. The
            // export, import, menu export and gateway commands all stop with this same message.
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            frmImportExportLanguage.ExportLanguage(mcxs_v2, m_CurrentWorkDirectory, m_CurrentCompilePath, false);
        }


        // IMPORT FILE -----------------------------------------------------------------------
        private void ImportFiletoolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // After a language import, the menu selection is reset to 0. The tree, model view and
            // IO configuration count are then redrawn so the imported texts appear.
            frmImportExportLanguage.ImportLanguage(mcxs_v2, m_CurrentCompilePath, false);
            m_SelectedMenuItemID = 0;
            DrawMcxData();
            UpdateMCXModelExp();
            SetNumberIOConfig();
        }


        // EXPORT MENU -----------------------------------------------------------------------
        private void ExportMenutoolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExportMenuStructureToExcel();
        }

        /// <summary>
        /// Copies MenuStructure.xls from the work directory to a user-chosen path. It then fills
        /// the copy's "Menu" sheet with the menu tree, one row per menu or parameter, and saves it.
        /// </summary>
        private void ExportMenuStructureToExcel()
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string pathFileName;

            string pathFileNameTemplate = m_CurrentWorkDirectory + "\\MenuStructure.xls";

            if (!(UsefulFunctions.FileExist(pathFileNameTemplate)))
            {
                MessageBox.Show("Error: file " + pathFileNameTemplate + " not found!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The current culture is captured before the try, so both the success path and the
            // catch can restore it.
            CultureInfo Old_ci = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.InitialDirectory = m_CurrentCompilePath;
                dlg.Filter = "XLS files (*.XLS)|*.XLS";
                dlg.FilterIndex = 2;
                dlg.RestoreDirectory = true;

                // Cancelling the save dialog returns before any file is copied or Excel is
                // started.
                if (dlg.ShowDialog() != DialogResult.OK) return;

                this.Cursor = Cursors.WaitCursor;
                // Refresh repaints the form so the wait cursor appears before the blocking Excel
                // work begins.
                this.Refresh();
                Thread.Sleep(1);

                pathFileName = dlg.FileName;

                string path2File = pathFileName;
                // The template overwrites any existing file at the chosen path. All writing is
                // then done on that copy, leaving the template unchanged.
                File.Copy(pathFileNameTemplate, path2File, true);


                objExcelLanguage = new Excel.ApplicationClass();

                // The thread culture is switched to en-US while Excel is driven, and the old
                // culture is restored after Quit. If an exception is thrown, the catch restores
                // the culture and tries to close the workbook and quit Excel.
                System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

                // The third argument (ReadOnly) is false here because the copy is saved
                // afterwards. ImportXls passes true instead.
                theWorkbookLanguage = objExcelLanguage.Workbooks.Open(path2File,
                                        0, false, 5, "", "", true,
                                        Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t",
                                        false, false, 0, true, 0, 0);

                theSheetsLanguage = theWorkbookLanguage.Worksheets;

                // The template must contain a sheet named "Menu". get_Item throws otherwise, which
                // lands in the catch below.
                worksheetLanguage = (Excel.Worksheet)theSheetsLanguage.get_Item("Menu");

                if (mcxs_v2.RootMenu.SubItems != null)
                {
                    // Output starts at row 3 of the sheet, and top-level items go in column 1. The
                    // row counter is passed by reference, so every recursive call advances the
                    // same counter.
                    int rowNumber = 3;

                    foreach (TUIMenuItem itemMenu in mcxs_v2.RootMenu.SubItems)
                    {
                        menuStrCreation(itemMenu, ref worksheetLanguage, ref rowNumber, 1);
                    }
                }

                theWorkbookLanguage.Save();
                // The workbook is closed without further saving, since Save already ran. Excel is
                // then quit before the culture is restored.
                theWorkbookLanguage.Close(false, "", false);
                objExcelLanguage.Quit();
                System.Threading.Thread.CurrentThread.CurrentCulture = Old_ci;

                this.Cursor = Cursors.Default;
                MessageBox.Show("Export completed!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The workbook and Excel may not exist yet when the failure happened. Each cleanup
                // call is wrapped separately, so a failing Close does not prevent Quit.
                try
                {
                    theWorkbookLanguage.Close(false, "", false);
                }
                catch (Exception)
                {
                }

                try
                {
                    objExcelLanguage.Quit();
                }
                catch (Exception)
                {
                }

                System.Threading.Thread.CurrentThread.CurrentCulture = Old_ci;
                this.Cursor = Cursors.Default;
                MessageBox.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Writes one item and, for menus, its whole subtree depth-first, indenting each nesting
        /// level one column to the right. For example, a top menu "Setup" goes at row 3 column 1,
        /// and its parameter P01 "Temp" goes at row 4 column 2 as "P01 - Temp".
        /// </summary>
        private void menuStrCreation(TUIMenuItem m, ref Excel.Worksheet theWorkbookLanguage, ref int rowNumber, int columN)
        {
            // A menu with null SubItems writes nothing and uses no row. The same is true of an
            // item that is neither a menu nor a parameter.
            if (m.IsMenu && m.SubItems != null)
            {
                theWorkbookLanguage.Cells[rowNumber++, columN] = m.Description;

                foreach (TUIMenuItem subm in m.SubItems)
                {
                    menuStrCreation(subm, ref theWorkbookLanguage, ref rowNumber, columN + 1);
                }
            }
            else if (m.IsParam)
            {
                theWorkbookLanguage.Cells[rowNumber++, columN] = m.Label + " - " + m.Description;
            }
        }

        #region ------------- Datagridview parameters callbacks ------------

        /// <summary>
        /// Entering a cell only loads the combo for that cell (IsEditting false), so the combo
        /// stays hidden.
        /// </summary>
        private void dataGridViewParam_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            ComboboxOnCellManager(e.RowIndex, e.ColumnIndex, false);
        }

        private void dataGridViewParam_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // The floating combo is positioned in pixels over a cell. Any column resize or scroll
            // would leave it misplaced, so it is hidden instead.
            comboBoxParam.Visible = false;
        }

        private void dataGridViewParam_Scroll(object sender, ScrollEventArgs e)
        {
            comboBoxParam.Visible = false;
        }

        /// <summary>
        /// Double-clicking in the first two columns navigates to the row's item in the menu tree.
        /// The row Tag holds the item id: a negative Tag is a menu id with its sign flipped, a
        /// positive Tag is a parameter id, and 0 means the row has no target.
        /// </summary>
        private void dataGridViewParam_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex > 1 || e.RowIndex < 0) return;
            int idVar = (int)dataGridViewParam.Rows[e.RowIndex].Tag;

            if (idVar == 0) return;

            if (idVar < 0)
            {
                // For example, a Tag of -7 selects menu 7.
                m_SelectedMenuItemID = -idVar;
            }
            else if (idVar > 0)
            {
                Parameter tmpParam = mcxData.getParameterFromID(idVar);

                if (tmpParam != null)
                {
                    MenuElement tmpMenu = null;
                    // The owning menu is the first one whose SubItemsOrder lists the parameter's
                    // variable name.
                    tmpMenu = mcxData.MenuList.Find(delegate(MenuElement mE)
                    {
                        return mE.SubItemsOrder.Contains(tmpParam.VariableName);
                    });

                    m_SelectedMenuItemID = tmpMenu.MenuID;
                }

                // A parameter with Link >= 0 points at another parameter, and the selection goes
                // to that linked parameter's id instead of its own.
                if (tmpParam.Link >= 0)
                    m_SelectedParamID = mcxData.getLinkedParameter(tmpParam).ParamID;
                else
                    m_SelectedParamID = idVar;
            }

            // The tree is updated only when a positive menu id was found.
            if (m_SelectedMenuItemID > 0)
            {
                SelectMenuOnMenuTree(m_SelectedMenuItemID, m_SelectedParamID, false);
            }
        }

        private void dataGridViewParam_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right click makes the clicked cell current, as a left click would. This applies
            // only to data cells, not headers.
            if (e.Button == MouseButtons.Right)
            {
                DataGridView dataGrid = (DataGridView)sender;
                if ((e.RowIndex >= 0) && (e.ColumnIndex >= 0))
                    dataGrid.CurrentCell = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];

            }

            // Row -1 is the column header row.
            if (e.RowIndex == -1) comboBoxParam.Visible = false;
        }
        #endregion

        /// <summary>
        /// Fills comboBoxParam with the enumerated values of the parameter in the given row,
        /// selects the one matching the cell's current text, and records the cell. When IsEditting
        /// is true the combo is also placed over the cell. Returns false when the cell is not an
        /// editable value cell of a parameter row, or when the parameter has no enumerated values.
        /// </summary>
        private bool ComboboxOnCellManager(int rowIndex, int colIndex, bool IsEditting)
        {
            if (mcxData.ParamList.Count <= 0 || rowIndex < 0 || colIndex != ColumnValue.Index)
            {
                comboBoxParam.Visible = false;
                return false;
            }
            else if (dataGridViewParam.Columns[colIndex].ReadOnly || dataGridViewParam.Rows[rowIndex].Cells[colIndex].ReadOnly)
            {
                comboBoxParam.Visible = false;
                return false;

            }

            int varID = (int)dataGridViewParam.Rows[rowIndex].Tag;

            // Menu rows (negative Tag) and empty rows (Tag 0) have no parameter value to choose.
            if (varID <= 0)
            {
                comboBoxParam.Visible = false;
                return false;
            }

            int idParam = mcxData.ParamList.FindIndex(
                                                delegate(Parameter param)
                                                {
                                                    return param.ParamID == varID;
                                                }
                                                    );


            // When no parameter matches, false is returned without changing the combo's
            // visibility.
            if (idParam < 0) return false;

            Parameter p = mcxData.ParamList[idParam];

            string textValue = p.TextValues;
            // TextValues may name an enum item in mcxs_v2. In that case the enum's description
            // text is split instead of the raw string.
            TUIMenuItem val = mcxs_v2.GetItemByName(p.TextValues);
            if (val is TUIMenuItemEnum)
                textValue = mcxs_v2.GetEnumDescr(val, null, true);

            List<ParamTextValue> textList = Conversion.SplitEnumList(textValue);
            if (textList == null || textList.Count == 0)
            {
                comboBoxParam.Visible = false;
                return false;
            }
            // While this flag is set, comboBoxParam_SelectedIndexChanged ignores the selection
            // changes caused by filling the list below.
            m_IsLoadingParamCombo = true;
            int refValue = 0;
            try
            {
                // The default value is parsed as a float and truncated, so "2.0" is read as 2. A
                // value that cannot be parsed is reported and replaced by "0" in the parameter
                // itself.
                refValue = (int)Convert.ToSingle(p.DefaultValue);
            }
            catch (Exception)
            {
                MessageBox.Show("Default value for parameter \"" + p.Description + "\" (" + p.VariableName + ") is not valid", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                p.DefaultValue = "0";
            }


            string actualStr = string.Empty;
            if (dataGridViewParam[ColumnValue.Index, rowIndex].Value != null)
            {
                actualStr = (string)dataGridViewParam[ColumnValue.Index, rowIndex].Value;
                int separatorIdx = actualStr.IndexOf("=");
                // The cell text has the form "N = text", the same form written at 440. For "3 =
                // On" or "3=On", the text before the separator, trimmed, gives "3", so entry 3
                // gets selected.
                if (separatorIdx > 0)
                    refValue = (int)Convert.ToSingle(actualStr.Substring(0, separatorIdx).Trim());
                else
                    refValue = 0;
            }
            else
                refValue = 0;



            // Each entry is written as "N = text", the form the change handler later copies into
            // the cell.
            comboBoxParam.Items.Clear();
            foreach (ParamTextValue ptv in textList)
            {
                comboBoxParam.Items.Add(ptv.StartIndex.ToString() + " = " + ptv.TextValue);
                // The entry whose StartIndex equals the value read from the cell is selected.
                if (ptv.StartIndex == refValue) comboBoxParam.SelectedIndex = comboBoxParam.Items.Count - 1;
            }
            // When no entry matches, for example when the cell is empty and no entry starts at 0,
            // the first entry is selected.
            if (comboBoxParam.SelectedIndex < 0) comboBoxParam.SelectedIndex = 0;

           m_IsLoadingParamCombo = false;


            // The target cell is stored so comboBoxParam_SelectedIndexChanged knows where to
            // write, even after the grid's current cell moves.
            p_CurrRowParam = rowIndex;
            p_CurrColParam = colIndex;

            if (IsEditting)
            {
                // The combo is sized to the cell's display rectangle, the row height and the value
                // column width, so it sits exactly over the cell.
                Rectangle oRectangle = dataGridViewParam.GetCellDisplayRectangle(colIndex, rowIndex, false);
                comboBoxParam.Left = oRectangle.Left;
                comboBoxParam.Top = oRectangle.Top;
                comboBoxParam.Height = dataGridViewParam.Rows[rowIndex].Height;
                comboBoxParam.Width = dataGridViewParam.Columns[ColumnValue.Index].Width;
                comboBoxParam.Visible = true;
            }
            else
            {
                comboBoxParam.Visible = false;
            }

            return true;
        }

        /// <summary>
        /// Copies the chosen "N = text" entry into the recorded cell. It does nothing while grid
        /// value changes are disabled, when no cell is recorded, when the list is empty, or while
        /// the list is being filled.
        /// </summary>
        private void comboBoxParam_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!m_ChangeValueGridParameters) return;

            if (!(p_CurrRowParam >= 0 && p_CurrColParam >= 0))
                return;

            if (comboBoxParam.Items.Count <= 0) return;


            if(m_IsLoadingParamCombo) return;


            dataGridViewParam.CurrentCell = dataGridViewParam[p_CurrColParam, p_CurrRowParam];
            dataGridViewParam.CurrentCell.Value = comboBoxParam.Text;

           // Reloading with IsEditting false hides the combo and reselects the entry parsed back
           // from the new cell text.
           ComboboxOnCellManager(p_CurrRowParam, p_CurrColParam, false);
       }



        /// <summary>
        /// Steps the displayed image index through 0 to 6, then wraps to 0, so the images repeat in
        /// a cycle of seven.
        /// </summary>
        private void timerMCX_Tick(object sender, EventArgs e)
        {
            if (m_CurrentImageMCX < 6)
                m_CurrentImageMCX++;
            else
                m_CurrentImageMCX = 0;

            SelectImageMCX(m_CurrentImageMCX);

        }

        private void comboBoxLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            int idxLang = comboBoxLanguages.SelectedIndex;
            SelectNewLanguage(idxLang);
        }

        /// <summary>
        /// Returns true without doing anything when the index equals the current language.
        /// Otherwise it reloads the data class, stores the index as a byte in both the form and
        /// mcxData, redraws, reloads and redraws again, recounts IO configuration, and returns
        /// false.
        /// </summary>
        private bool SelectNewLanguage(int idxLang)
        {
            if (idxLang == m_CurrentDescriptionLanguage) return true;



            GetMcxDataClass();


            m_CurrentDescriptionLanguage = (byte)idxLang;

            mcxData.SelectedLanguage = m_CurrentDescriptionLanguage;
            DrawMcxData();

                GetMcxDataClass();
                DrawMcxData();
                SetNumberIOConfig();
            return false;
        }

        /// <summary>
        /// Selects a language by its code, falling back to "EN" when the code is not in the list.
        /// If neither is found, nothing changes.
        /// </summary>
        public void SelectNewLanguage(string landCode)
        {

            int idxLang = -1;

            idxLang = FindLanguageIndex(landCode, idxLang);

            if (idxLang == -1)
            {
                idxLang = FindLanguageIndex("EN", idxLang);
            }

            if (idxLang != -1)
            {
                bool frmReload = SelectNewLanguage(idxLang);
                // The int overload returns true only when the language was already current. A
                // redraw is then forced here, since no reload happened inside it.
                if (frmReload) DrawMcxData();
            }
        }

        /// <summary>
        /// Returns the position of the first LanguageElement whose Code equals landCode exactly. If
        /// there is no match or mcxData is null, the incoming idxLang is returned unchanged, so
        /// callers pass -1 as the "not found" value. For example, with languages EN, IT, DE and
        /// code "IT" the result is 1.
        /// </summary>
        private int FindLanguageIndex(string landCode, int idxLang)
        {
            int cnt = 0;

            if (mcxData != null)
            {

                foreach (LanguageElement lang in mcxData.LanguageList)
                {
                    if (landCode.Equals(lang.Code))
                    {
                        idxLang = cnt;
                        break;
                    }

                    cnt++;
                }
            }

            return idxLang;
        }

        /// <summary>
        /// Copies the selected language's texts into the working Description, TextValues and Name
        /// fields of menus, parameters, alarms and application strings. The rest of the UI reads
        /// those fields.
        /// </summary>
        private void SetAllDescriptionForLanguage()
        {
            if (mcxData.MenuList.Count > 1)
            {
                // Menus are indexed by SelectedLanguage without a count check, so every menu must
                // have a description entry for each language index that can be selected.
                for (int i = 0; i < mcxData.MenuList.Count; i++)
                    mcxData.MenuList[i].Description = mcxData.MenuList[i].LanguageDescriptionList[mcxData.SelectedLanguage].Description;
            }

            if (mcxData.ParamList.Count > 0)
            {
                for (int i = 0; i < mcxData.ParamList.Count; i++)
                {
                    Parameter param = mcxData.ParamList[i];
                    // When a parameter is linked, the texts come from the linked parameter's
                    // language lists. The result is still written into the original list entry.
                    Parameter realParam = mcxData.getLinkedParameter(param);
                    if (realParam != null) param = realParam;

                    if (mcxData.SelectedLanguage < param.LanguageDescriptionList.Count)
                        mcxData.ParamList[i].Description = param.LanguageDescriptionList[mcxData.SelectedLanguage].Description;

                    // Per-language text values are copied only in multilanguage projects.
                    // Otherwise each parameter keeps its single TextValues string.
                    if (mcxData.Multilanguages && param.LanguageTextValueList != null && mcxData.SelectedLanguage < param.LanguageTextValueList.Count)
                        mcxData.ParamList[i].TextValues = param.LanguageTextValueList[mcxData.SelectedLanguage].Description;
                }
            }

            if (mcxData.AlarmList.Count > 0)
            {
                for (int i = 0; i < mcxData.AlarmList.Count; i++)
                {
                    if (mcxData.SelectedLanguage < mcxData.AlarmList[i].LanguageDescriptionList.Count)
                        mcxData.AlarmList[i].Description = mcxData.AlarmList[i].LanguageDescriptionList[mcxData.SelectedLanguage].Description;
                }
            }
            if (mcxData.GeneralStringsInstance.AppStringList.Count > 0)
            {
                for (int i = 0; i < mcxData.GeneralStringsInstance.AppStringList.Count; i++)
                {
                    if (mcxData.SelectedLanguage < mcxData.GeneralStringsInstance.AppStringList[i].LanguageDescriptionList.Count)
                        mcxData.GeneralStringsInstance.AppStringList[i].Name = mcxData.GeneralStringsInstance.AppStringList[i].LanguageDescriptionList[mcxData.SelectedLanguage].Description;
                }
            }
        }

        private void GatewayConfigtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The gateway settings are copied into a GatewayConfig that seeds the dialog. They are
            // written back only when the user confirms with OK, so Cancel leaves
            // mcxData.GatewayData unchanged.
            GatewayConfig cfg = new GatewayConfig();

            cfg.EnableNetBiterFileSaving = mcxData.GatewayData.EnableNetBiterFileSaving;
            cfg.EnableLonWorksFileSaving = mcxData.GatewayData.EnableLonWorksFileSaving;
            cfg.EnableEWONFileSaving = mcxData.GatewayData.EnableEWONFileSaving;
            cfg.EnableCanRs485FileSaving = mcxData.GatewayData.EnableCanRs485FileSaving;
            cfg.EnableBACnetFileSaving = mcxData.GatewayData.EnableBACnetFileSaving;
            cfg.EnableBACnetEdeFileSaving = mcxData.GatewayData.EnableBACnetEdeFileSaving;
            cfg.EnableWebFileSaving = mcxData.GatewayData.EnableWebFileSaving;

            cfg.BacnetSerialNumberEDE = mcxData.GatewayData.BacnetSerialNumberEDE;
            cfg.SWeWonSelection = mcxData.GatewayData.SWeWonSelection;
            cfg.BacnetTypeOfConnection = mcxData.GatewayData.BacnetTypeOfConnection;
            cfg.BacnetSerialBaudrate = mcxData.GatewayData.BacnetSerialBaudrate;
            cfg.BacnetSerialSettings = mcxData.GatewayData.BacnetSerialSettings;
            cfg.BacnetEnableMultiUnit = mcxData.GatewayData.BacnetEnableMultiUnit;
            // The unit lists are passed as references, not rebuilt element by element.
            cfg.BacnetUnitList = mcxData.GatewayData.BacnetUnitList;
            cfg.LonWorksEnableMultiUnit = mcxData.GatewayData.LonWorksEnableMultiUnit;
            cfg.LonWorksUnitList = mcxData.GatewayData.LonWorksUnitList;

            frmGateway frmLGW = new frmGateway(cfg);

            DialogResult dlgResult = frmLGW.ShowDialog(this);

            if (dlgResult == DialogResult.OK)
            {
                mcxData.GatewayData.EnableNetBiterFileSaving = frmLGW.EnableNetBiterFileSaving;
                mcxData.GatewayData.EnableLonWorksFileSaving = frmLGW.EnableLonWorksFileSaving;
                mcxData.GatewayData.EnableEWONFileSaving = frmLGW.EnableEWONFileSaving;
                mcxData.GatewayData.EnableCanRs485FileSaving = frmLGW.EnableCanRs485FileSaving;
                mcxData.GatewayData.EnableBACnetFileSaving = frmLGW.EnableBACnetFileSaving;
                mcxData.GatewayData.EnableBACnetEdeFileSaving = frmLGW.EnableBACnetEdeFileSaving;
                mcxData.GatewayData.EnableWebFileSaving = frmLGW.EnableWebFileSaving;

                mcxData.GatewayData.BacnetSerialNumberEDE = frmLGW.BacnetSerialNumberEDE;
                mcxData.GatewayData.SWeWonSelection = frmLGW.SWeWonSelection;
                mcxData.GatewayData.BacnetTypeOfConnection = frmLGW.BacnetTypeOfConnection;
                mcxData.GatewayData.BacnetSerialBaudrate = frmLGW.BacnetSerialBaudrate;
                mcxData.GatewayData.BacnetSerialSettings = frmLGW.BacnetSerialSettings;
                mcxData.GatewayData.BacnetEnableMultiUnit = frmLGW.BacnetEnableMultiUnit;
                mcxData.GatewayData.BacnetUnitList = frmLGW.BacnetUnitList;
                mcxData.GatewayData.LonWorksEnableMultiUnit = frmLGW.LonWorksEnableMultiUnit;
                mcxData.GatewayData.LonWorksUnitList = frmLGW.LonWorksUnitList;
            }
        }

        private void ProjectOptionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The default path is written into mcxData before the dialog opens, so it stays even
            // if the dialog is cancelled.
            if (mcxData.MyKFilesPath == null || mcxData.MyKFilesPath.Trim() == String.Empty) mcxData.MyKFilesPath = "0:/MyKFiles";

            // The project stores "multilanguage enabled" while the dialog works with "disable
            // multilanguage". The flag is inverted here and inverted again on OK.
            bool disableMultilanguage = !mcxData.Multilanguages;
            frmProjectOptions frmPO = new frmProjectOptions(mcxData.MyKFilesPath, disableMultilanguage, m_PermissionLevel, m_OptionsCompileBatchFileName, mcxData);
            DialogResult dlgResult = frmPO.ShowDialog(this);

            if (dlgResult == DialogResult.OK)
            {
                mcxData.MyKFilesPath = frmPO.MyKFilesPath;
                mcxData.Multilanguages = !frmPO.DisableMultilanguage;

                m_OptionsCompileBatchFileName = frmPO.CompileBatchFileName;

                // The language list view is reloaded after OK because the multilanguage setting
                // may have changed.
                LoadLanguagesToListView();
            }
        }

        private void MyKManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LaunchMyKManager();
        }

        private void toolStripButtonMyKManager_Click(object sender, EventArgs e)
        {
            LaunchMyKManager();
        }

        /// <summary>
        /// Starts MyKManager.exe from the work directory with the compile path as its working
        /// directory and returns at once without waiting, unlike CopyFilesToMyk. Start failures are
        /// shown as a message.
        /// </summary>
        private void LaunchMyKManager()
        {
            Process myK = new Process();

            myK.StartInfo.UseShellExecute = false;
            myK.StartInfo.FileName = m_CurrentWorkDirectory + "\\MyKManager.exe";
            myK.StartInfo.WorkingDirectory = m_CurrentCompilePath;

            try
            {
                myK.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens an Excel workbook read-only and passes its sheets to DecodeXlsFile, using the
        /// decode type from the project's configuration file. Returns 0 on success, -2 when the
        /// configuration could not be loaded, and -1 after any Excel or decoding exception.
        /// </summary>
        private int ImportXls(string filename)
        {
            int iExit = 0;
            // The project file name is the import file name returned by RemoveExtFromFileDirPath
            // with ".mcxs" appended. That file name and the compile path derived from it become
            // the form's current paths before anything is opened.
            m_XlsImportFilename = RemoveExtFromFileDirPath(filename);
            m_CurrentXmlFile = m_XlsImportFilename + ".mcxs";

            m_CurrentCompilePath = GetDirPathFromFilePath(m_CurrentXmlFile);
            // The configuration must be loaded before Excel starts, because DecodeXlsFile reads
            // mcxAppCfg.DecodeXlsType. A result of 0 from LoadCfgFile stops the import with -2.
            if (LoadCfgFile(m_CurrentCompilePath + "\\MCXShapeAppCfg.xml") == 0)
            {
                return -2;
            }

            try
            {
                objExcel = new Excel.ApplicationClass();

                theWorkbook = objExcel.Workbooks.Open(filename,
                                        0, true, 5, "", "", true,
                                        Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t",
                                        false, false, 0, true, 0, 0);


                // theSheets is stored in a form field instead of passed as an argument, which is
                // how DecodeXlsFile gets the open workbook's sheets.
                theSheets = theWorkbook.Worksheets;

                DecodeXlsFile(mcxAppCfg.DecodeXlsType);

                // The workbook is closed without saving and Excel is quit on the normal path. The
                // catch repeats both steps, each in its own try, in case the failure left them
                // open.
                theWorkbook.Close(false, "", false);
                objExcel.Quit();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "MCXShape");

                try
                {
                    theWorkbook.Close(false, "", false);
                }
                catch (Exception)
                {
                }

                try
                {
                    objExcel.Quit();
                }
                catch (Exception)
                {
                }

                iExit = -1;
            }

            return iExit;
        }

    }
}
