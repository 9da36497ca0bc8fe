/*
 * Merges settings from another project file into the project open in mcxData. MergeXmlFile asks
 * frmMerge for a file and a set of overwrite options and keeps those options in the m_Merge*
 * fields. It then deserializes the file into mcxMerge and calls MergeProcedure. MergeProcedure
 * checks the application name and format version, then walks the model, menu, parameters, alarms,
 * strings, analog and digital I/O, and defines, copying from mcxMerge into mcxData as the stored
 * options allow and renumbering Modbus addresses when asked. It ends by redrawing the form,
 * writing a timestamped log of missing, clamped and changed parameters, and opening that log in
 * Notepad.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;

namespace MCXShape
{
    public partial class frmOne : System.Windows.Forms.Form
    {
        #region Procedure Menu file
        /// <summary>
        /// Starts a merge from a spreadsheet file chosen by the user; the merge work itself is done
        /// by MergeWithExcelFile.
        /// </summary>
        private void mergeXLStoolStripMenuItem_Click(object sender, EventArgs e)
        {
            //se non c'è un progetto non posso fare un merge
            if (mcxData.MenuList.Count <= 1)
            {
                // A menu list with one element or fewer is treated as no loaded project, so there
                // is nothing to merge into.
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //questa è una shortcut alla directory corrente
            OpenFileDialog cdoFile = new OpenFileDialog();
            // The dialog opens in the current compile folder, and RestoreDirectory puts the
            // process working directory back after the dialog closes.
            cdoFile.InitialDirectory = m_CurrentCompilePath;
            cdoFile.Filter = "XLS files (*.XLS)|*.XLS";
            cdoFile.FilterIndex = 2;
            cdoFile.RestoreDirectory = true;
            // Cancelling the dialog leaves the project untouched and the cursor unchanged.
            if (cdoFile.ShowDialog() != DialogResult.OK) return;
            // The wait cursor is set, the form repainted and the thread yielded briefly, so the
            // cursor change is visible before the blocking merge call runs on the UI thread.
            this.Cursor = Cursors.WaitCursor;
            this.Refresh();
            System.Threading.Thread.Sleep(1);
            MergeWithExcelFile(cdoFile.FileName);
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Collects the merge options, loads the chosen project file into mcxMerge and runs
        /// MergeProcedure only when that load succeeded.
        /// </summary>
        private void MergeXmlFile()
        {
            // The dialog receives the compile path and whether parameter Modbus addresses are
            // editable, so it can offer only the options that apply.
            frmMerge frm = new frmMerge(m_CurrentCompilePath, mcxData.ParameterModbusAddressEditable);
            DialogResult frmOutput = frm.ShowDialog(this);
            if (frmOutput == DialogResult.OK)
            {
                // These fields carry the user's choices to MergeProcedure, which reads them rather
                // than taking parameters, so they must be set before it runs.
                m_MergeXmlFile = frm.MergeFileName;
                m_MergeOverwriteMenuDescriptions = frm.OverwriteMenuDescriptions;
                m_MergeOverwriteParamsDescriptions = frm.OverwriteParamsDescriptions;
                m_MergeOverwriteAlarmsDescriptions = frm.OverwriteAlarmsDescriptions;
                m_MergeOverwriteStringsDescriptions = frm.OverwriteStringsDescriptions;
                m_MergeOverwriteIODescriptions = frm.OverwriteIODescriptions;
                m_MergeOverwriteLabels = frm.OverwriteLabels;
                m_MergeOverwriteLevel = frm.OverwriteLevel;
                m_MergeOverwriteKappa = frm.OverwriteKappa;
                m_MergeOverwriteVisibility = frm.OverwriteVisibility;
                m_MergeOverwriteRW = frm.OverwriteRW;
                m_MergeOverwriteModbusAddress = frm.OverwriteModbusAddress;

                // bLoaded separates a successful read from every failure path, so the merge is
                // skipped whenever any of the handlers below caught an error.
                XmlTextReader xmlReader = null;
                bool bLoaded = false;
                try
                {
                    xmlReader = new XmlTextReader(m_MergeXmlFile);
                    // With no resolver, the reader does not fetch external entities or DTDs
                    // referenced by the file.
                    xmlReader.XmlResolver = null;
                    XmlSerializer mySerializer = new XmlSerializer(typeof(MCXShapeData));
                    // CanDeserialize checks whether the reader is positioned on a root element the
                    // MCXShapeData serializer recognises; files with another root get a message
                    // instead of an exception.
                    if (mySerializer.CanDeserialize(xmlReader))
                    {
                        mcxMerge = (MCXShapeData)mySerializer.Deserialize(xmlReader);
                        bLoaded = true;
                    }
                    else
                        MessageBox.Show("File not found or not compatible", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (System.IO.FileNotFoundException)
                {
                    // A missing file gets its own message. The filtered handler below turns I/O,
                    // access, malformed XML and serializer errors into a generic incompatibility
                    // message; other exception types are not caught here.
                    MessageBox.Show("File not found", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException || ex is InvalidOperationException)
                {
                    MessageBox.Show("File not found or not compatible", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                finally
                {
                    // The reader is closed whether or not deserialization succeeded, and before
                    // the merge starts.
                    if (xmlReader != null) xmlReader.Close();
                }
                // Only the reading is guarded above; the merge itself runs once the file is read.
                if (bLoaded)
                    MergeProcedure();
            }
        }

        /// <summary>
        /// Computes the Modbus register and bit slot for the alarm at a given zero-based position,
        /// for the three alarm export layouts. Example with base 100: unpacked, counter 3 gives
        /// address 104 and bit -1. Packed, counter 20 gives address 102 and bit (4 + 8) % 16 = 12.
        /// Packed with RBit, counter 20 gives 20 / 16 = 1, odd so 0, and address 101 with bit 4.
        /// </summary>
        private void CalculateNextAlarmModbusAddress(
            bool ExportAlarmsAsPackedArray, 
            bool ExportAlarmsAsPackedArrayRBit,
            int ModbusBaseAddress, 
            int alarmCounter, 
            out int nextModbusAddress, 
            out int nextBitPos)
        {
            // In packed mode 16 alarms share one register, so the register offset is counter / 16
            // and the bit comes from counter % 16.
            if (ExportAlarmsAsPackedArray)
            {
                // RBit layout swaps each pair of registers: offsets 0 and 1 trade places, then 2
                // and 3, and so on. Counter 5 gives 0, even so 1, and address base + 2.
                if (ExportAlarmsAsPackedArrayRBit)
                {
                    int moduloAlmCnt = (int)(alarmCounter / 16);
                    //se pari incremento, se dispari decremento
                    if ((moduloAlmCnt % (int)2) == 0)
                        moduloAlmCnt++;
                    else
                        moduloAlmCnt--;
                    
                    nextModbusAddress = ModbusBaseAddress + moduloAlmCnt + 1;

                    // In RBit mode the bit position is the plain position within the 16-bit group,
                    // with no byte swap.
                    int moduloBitpos = (int)(alarmCounter % 16);

                    nextBitPos = moduloBitpos;
                }
                else
                {
                    // Without RBit the register order is kept, but the two bytes are swapped in
                    // the bit position below.
                    nextModbusAddress = ModbusBaseAddress + (int)(alarmCounter / 16) + 1;

                    // Adding 8 and wrapping at 16 maps bits 0–7 to 8–15 and bits 8–15 to 0–7. For
                    // example, counter 10 gives 18, which wraps to 2.
                    int modulo = (int)(alarmCounter % 16) + 8;
                    if (modulo > 15) modulo %= 16;

                    nextBitPos = modulo;
                }
            }
            else
            {
                // Unpacked alarms each take a whole register; -1 tells the caller there is no bit
                // mask, and the caller then clears VarMask.
                nextModbusAddress = ModbusBaseAddress + alarmCounter + 1;
                nextBitPos = -1;
            }
        }

        /// <summary>
        /// Builds a new Alarm with the listed fields of sourceAlarm assigned one by one.
        /// LanguageDescriptionList is assigned directly, not rebuilt element by element. Used to
        /// add alarms that exist only in the merge file.
        /// </summary>
        private Alarm CopyAlarmItem(Alarm sourceAlarm)
        {
            Alarm alarmBack = new Alarm();

            alarmBack.Label = sourceAlarm.Label;
            alarmBack.Description = sourceAlarm.Description;
            alarmBack.LanguageDescriptionList = sourceAlarm.LanguageDescriptionList;
            
            alarmBack.AlarmEnabled = sourceAlarm.AlarmEnabled;
            alarmBack.ResetType = sourceAlarm.ResetType;
            alarmBack.SemiAutoPeriod = sourceAlarm.SemiAutoPeriod;
            alarmBack.StartupDelay = sourceAlarm.StartupDelay;
            alarmBack.SteadyDelay = sourceAlarm.SteadyDelay;
            alarmBack.ActiveWithUnitOff = sourceAlarm.ActiveWithUnitOff;
            alarmBack.AlarmRele = sourceAlarm.AlarmRele;
            alarmBack.WarningRele = sourceAlarm.WarningRele;
            alarmBack.Buzzer = sourceAlarm.Buzzer;
            alarmBack.CircuitOrSystem = sourceAlarm.CircuitOrSystem;
            alarmBack.Compressors = sourceAlarm.Compressors;
            alarmBack.FanOrPumpEvap = sourceAlarm.FanOrPumpEvap;
            alarmBack.FanOrPumpCond = sourceAlarm.FanOrPumpCond;
            alarmBack.Heaters = sourceAlarm.Heaters;
            
            alarmBack.ModbusIndex = sourceAlarm.ModbusIndex;
            alarmBack.VarMask = sourceAlarm.VarMask;
            
            alarmBack.VariableName = sourceAlarm.VariableName;
            alarmBack.Dependence = sourceAlarm.Dependence;
            alarmBack.VarType = sourceAlarm.VarType;

            return alarmBack;
        }

        /// <summary>
        /// Applies mcxMerge onto mcxData section by section, using the m_Merge* options set by
        /// MergeXmlFile, then redraws the form and writes and opens a merge log. Entries are
        /// matched by name (VariableName, CodeID, FunctionDefine or Name), except the I/O
        /// configuration lists, which are matched by position.
        /// </summary>
        private void MergeProcedure()
        {
            // Files from a different application are rejected before anything in mcxData is
            // changed.
            if (mcxMerge.AppName != mcxData.AppName)
            {
                MessageBox.Show("File to merge is not compatible with the source file!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A merge file written by a newer tool version is rejected here, also before any
            // change.
            if (!CheckMcxShapeVersion(mcxMerge.McxShapeVersion))
            {
                MessageBox.Show("File is not compatible whit the current version of MCXShape! Please, install a newer version of MCXShape. Download it from www.controller-vendor.example/mcx.", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //controllo se la versione del file non è l'ultima
            if (ConvertFromOlderFormat.GetVersionValue(mcxMerge.McxShapeVersion, 2) < ConvertFromOlderFormat.GetVersionValue("1.9.0", 2))
                CheckAndConvertMcxMerge();

            #region app-model-expansion
            // From here on mcxData is modified. The model text is upgraded on mcxMerge first, so
            // the renamed model is the one copied into mcxData and shown in the combo box.
            mcxData.AppDescription = mcxMerge.AppDescription;
            //l'MCX08 viene sostituito con l'MCX08M
            if (mcxMerge.MCXModel == "MCX08") mcxMerge.MCXModel = "MCX08M";
            //l'MCX15 viene sostituito con l'MCX15B
            else if (mcxMerge.MCXModel == "MCX15") mcxMerge.MCXModel = "MCX15B";
            //l'MCX20 viene sostituito con l'MCX20B
            else if (mcxMerge.MCXModel == "MCX20") mcxMerge.MCXModel = "MCX20B";
            // Model and expansion are copied unconditionally, whatever options were chosen.
            mcxData.MCXModel = mcxMerge.MCXModel;
            mcxData.MCXExpansion = mcxMerge.MCXExpansion;
            //il percorso dei K files lo prendiamo solo se c'è un valore nel file di merge (the appname remains the same!)
            if(mcxMerge.MyKFilesPath != null && mcxMerge.MyKFilesPath.Trim() != string.Empty)
                mcxData.MyKFilesPath = mcxMerge.MyKFilesPath;
            // The form controls are refreshed right away, and SetNumberIOConfig runs after the
            // model and expansion have been set.
            textBoxAppDescription.Text = mcxData.AppDescription;
            comboBoxMcxModel.Text = mcxData.MCXModel;
            comboBoxMcxExpansion.Text = mcxData.MCXExpansion;

            SetNumberIOConfig();

            // The project is saved at this point, after the model section and before the menu,
            // parameter and other sections below are merged.
            SaveXmlFile();
            #endregion

            #region menu
            // Menu entries are matched by VariableName; the first matching merge entry wins
            // because of the break. Level, label and description are copied only when their
            // options are on.
            foreach (MenuElement item in mcxData.MenuList)
            {
                //non andranno cercate corrispondenze con gli elementi senza variabile associata
                if (item.VariableName == null || item.VariableName == string.Empty) continue;

                foreach (MenuElement itemMerge in mcxMerge.MenuList)
                {
                    if (itemMerge.VariableName != null)
                    {
                        if (itemMerge.VariableName == item.VariableName)
                        {
                            if (m_MergeOverwriteLevel) item.Level = itemMerge.Level;
                            if (m_MergeOverwriteLabels)
                            {
                                item.Label = itemMerge.Label;
                            }
                            if (m_MergeOverwriteMenuDescriptions)
                            {
                                item.Description = itemMerge.Description;
                                item.LanguageDescriptionList = itemMerge.LanguageDescriptionList;
                            }
                            break;
                        }
                    }
                }
            }
            #endregion

            #region parameters
            // These lists collect parameters for the log: paramOutOfRangeList for defaults clamped
            // into range, paramLimitChangedList for defaults that differ from the merged value.
            List<Parameter> paramOutOfRangeList = new List<Parameter>();
            paramOutOfRangeList.Clear();
            List<Parameter> paramLimitChangedList = new List<Parameter>();
            paramLimitChangedList.Clear();
            // Tracks the highest Modbus index taken from the merge file, so parameters left
            // without an index can be numbered after it.
            int modbusIndexMaxForHoles = 0;
            foreach (Parameter param in mcxData.ParamList)
            {
                // Linked parameters (Link >= 0) and status variables are skipped on both sides and
                // keep their existing values, including their Modbus index.
                if (param.Link >= 0) continue;
                if (param.StatusVarSelected) continue; //devono essere ignorate le variabili di stato non le combobox
                // The index of every considered parameter is cleared before matching. It gets a
                // value again only in the Modbus overwrite branch below or in the hole filling
                // after the loop.
                param.ModbusIndex = 0;
                foreach (Parameter paramItemMerge in mcxMerge.ParamList)
                {
                    if (paramItemMerge.Link >= 0) continue;
                    if (paramItemMerge.StatusVarSelected) continue; //devono essere ignorate le variabili di stato non le combobox
                    if (paramItemMerge.VariableName == param.VariableName)
                    {
                        if (m_MergeOverwriteLabels)
                        {
                            param.Label = paramItemMerge.Label;
                        }
                        if (m_MergeOverwriteParamsDescriptions)
                        {
                            param.Description = paramItemMerge.Description;
                            param.LanguageDescriptionList = paramItemMerge.LanguageDescriptionList;
                        }
                        // Only parameters without text values take Min and Max from the merge
                        // file; text-valued ones keep their own limits, and their default is
                        // clamped into those limits further down.
                        if (param.TextValues == string.Empty)
                        {
                            //no text values for this variable
                            param.Min = paramItemMerge.Min;
                            param.Max = paramItemMerge.Max;
                        }

                        string newDefaultValue = paramItemMerge.DefaultValue;
                        // The current culture's decimal separator is replaced with a dot, so a
                        // default such as "1,5" becomes "1.5". Comparing after this conversion
                        // keeps an equal value from being logged as changed.
                        newDefaultValue = newDefaultValue.Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, "."); //per avere il formato del file C del compilatore
                        if (param.DefaultValue != newDefaultValue)
                            paramLimitChangedList.Add(param);
                        param.DefaultValue = newDefaultValue;

                        // For text-valued parameters the default is read as a 16-bit integer and
                        // clamped to Min or Max. Each clamp adds the parameter to the out-of-range
                        // list.
                        if (param.TextValues != string.Empty)
                        {
                            //text values variable
                            if (Convert.ToInt16(param.DefaultValue) < Convert.ToInt16(param.Min))
                            {
                                param.DefaultValue = param.Min;
                                paramOutOfRangeList.Add(param);
                            }
                            if (Convert.ToInt16(param.DefaultValue) > Convert.ToInt16(param.Max))
                            {
                                param.DefaultValue = param.Max;
                                paramOutOfRangeList.Add(param);
                            }
                        }

                        // Decimals is always copied; level, enabling, RW, visibility and Modbus
                        // index depend on their options, and enabling is never changed for
                        // parameters with EnablingLocked.
                        param.Decimals = paramItemMerge.Decimals;
                        if (m_MergeOverwriteLevel) param.Level = paramItemMerge.Level;
                        if (m_MergeOverwriteKappa) if(!param.EnablingLocked) param.Enabled = paramItemMerge.Enabled;
                        if (m_MergeOverwriteRW) param.RW = paramItemMerge.RW;
                        if (m_MergeOverwriteVisibility) param.Visibility = paramItemMerge.Visibility;
                        if (m_MergeOverwriteModbusAddress)
                        {
                            param.ModbusIndex = paramItemMerge.ModbusIndex;
                            if (param.ModbusIndex > modbusIndexMaxForHoles)
                                modbusIndexMaxForHoles = param.ModbusIndex;
                        }
                        break;
                    }//fine - i parametri hanno lo stesso nome (potrebbero non essere stati trovati)
                }//fine - ricerca di un parametro nel file mergiato
            }
            // Parameters still at index 0 after the merge are given consecutive indices after the
            // highest merged one, in list order. For example, with a highest merged index of 40
            // and two such parameters, they get 41 and 42.
            if (m_MergeOverwriteModbusAddress)
            {
                int holeCounter = 0;
                foreach (Parameter param in mcxData.ParamList)
                {
                    if (param.Link >= 0) continue;
                    if (param.StatusVarSelected) continue; //devono essere ignorate le variabili di stato non le combobox
                    if (param.ModbusIndex == 0)
                    {
                        holeCounter++;
                        param.ModbusIndex = modbusIndexMaxForHoles + holeCounter;
                    }
                }
            }
            #endregion

            #region alarms
            // Counts every merge alarm, found or not, so a missing alarm is inserted at the same
            // position it has in the merge list. With merge [A,B,C] and source [B], A goes to
            // index 0 and C to index 2, giving [A,B,C].
            int firstAlarmAdded = 0;

            foreach (Alarm itemMerge in mcxMerge.AlarmList)
            {
                int indexOfAlarm = mcxData.AlarmList.FindIndex( 
                    delegate(Alarm itemAlm)
                {
                    return itemAlm.VariableName == itemMerge.VariableName;
                }
                );
                if (indexOfAlarm < 0)
                {
                    Alarm alarm = new Alarm();
                    alarm = CopyAlarmItem(itemMerge);

                    // Imported alarms are added disabled and marked through Dependence, so they
                    // are present but take no effect until edited.
                    alarm.AlarmEnabled = "0";
                    alarm.Dependence = "IMPORTED_FOR_COMPATIBILITY";

                    mcxData.AlarmList.Insert(firstAlarmAdded, alarm);//inserisco questi nuovi alarms all'inizio
                }
                firstAlarmAdded++;
            }

            // Starts at -1 so that, after counting every alarm that keeps a merged Modbus index,
            // it holds the zero-based position of the last one. New positions then continue from
            // there.
            int alarmsLenght = -1;
            foreach (Alarm itemSource in mcxData.AlarmList)
            {
                // Every alarm's address and mask are cleared first. Only a matching merge entry
                // with the Modbus option on restores them, so with the option off all alarms end
                // with index 0 and an empty mask.
                itemSource.ModbusIndex = 0;
                itemSource.VarMask = "";
                int indexEntryInMergedList = mcxMerge.AlarmList.FindIndex(delegate(Alarm itemAlm)
                {
                    return itemAlm.VariableName == itemSource.VariableName;
                }
                );
                if (indexEntryInMergedList >= 0)
                {
                    Alarm itemMerge = new Alarm();
                    itemMerge = mcxMerge.AlarmList[indexEntryInMergedList];

                    if (m_MergeOverwriteLabels)
                    {
                        itemSource.Label = itemMerge.Label;
                    }
                    if (m_MergeOverwriteAlarmsDescriptions)
                    {
                        itemSource.Description = itemMerge.Description;
                        itemSource.LanguageDescriptionList = itemMerge.LanguageDescriptionList;
                    }
                    // Alarm behaviour fields are copied for every match, whatever options were
                    // chosen; only label, description and Modbus data depend on options.
                    itemSource.AlarmEnabled = itemMerge.AlarmEnabled;
                    itemSource.ResetType = itemMerge.ResetType;
                    itemSource.SemiAutoPeriod = itemMerge.SemiAutoPeriod;
                    itemSource.StartupDelay = itemMerge.StartupDelay;
                    itemSource.SteadyDelay = itemMerge.SteadyDelay;
                    itemSource.ActiveWithUnitOff = itemMerge.ActiveWithUnitOff;
                    itemSource.AlarmRele = itemMerge.AlarmRele;
                    itemSource.WarningRele = itemMerge.WarningRele;
                    itemSource.Buzzer = itemMerge.Buzzer;
                    itemSource.CircuitOrSystem = itemMerge.CircuitOrSystem;
                    itemSource.Compressors = itemMerge.Compressors;
                    itemSource.FanOrPumpEvap = itemMerge.FanOrPumpEvap;
                    itemSource.FanOrPumpCond = itemMerge.FanOrPumpCond;
                    itemSource.Heaters = itemMerge.Heaters;
                    if (m_MergeOverwriteModbusAddress)
                    {
                        itemSource.ModbusIndex = itemMerge.ModbusIndex;
                        itemSource.VarMask = itemMerge.VarMask;
                    }
                }
                // Only alarms that got a merged address are counted here; unaddressed ones are
                // numbered in the loop below.
                if (itemSource.ModbusIndex > 0) alarmsLenght++;
            } //fine ModbusIndex originale
            if (m_MergeOverwriteModbusAddress)
            {
                //alarms modus indicies recalculation
                foreach (Alarm itemSource in mcxData.AlarmList)
                {
                    if (itemSource.ModbusIndex == 0)
                    {
                        // Each unaddressed alarm takes the next position in list order. Its
                        // address and bit come from the export layout of the project being merged
                        // into, not from the merge file.
                        alarmsLenght++;

                        int nextMbAddr = 0, nextBitPos = 0;
                        CalculateNextAlarmModbusAddress(mcxData.ExportAlarmsAsPackedArray,
                            mcxData.ExportAlarmsAsPackedArrayRBit,
                            mcxData.BaseAlarmIndex,
                            alarmsLenght,
                            out nextMbAddr,
                            out nextBitPos);

                        itemSource.ModbusIndex = nextMbAddr;
                        // Bit positions are written as two digits, for example 4 becomes "04";
                        // unpacked layouts get an empty mask.
                        if (nextBitPos >= 0)
                            itemSource.VarMask = nextBitPos.ToString("00");
                        else
                            itemSource.VarMask = string.Empty;
                    }
                }
            }
            #endregion

            #region strings
            //strings
            if (m_MergeOverwriteStringsDescriptions)
            {
                // Application strings are matched by CodeID. There is no break, so if several
                // merge strings share a CodeID the last one wins.
                foreach (DescriptionStructure itemSourceStr in mcxData.GeneralStringsInstance.AppStringList)
                {
                    foreach (DescriptionStructure itemMergeStr in mcxMerge.GeneralStringsInstance.AppStringList)
                    {
                        if (itemMergeStr.CodeID == itemSourceStr.CodeID)
                        {
                            itemSourceStr.Name = itemMergeStr.Name;
                            itemSourceStr.LanguageDescriptionList = itemMergeStr.LanguageDescriptionList;
                        }
                    }
                }
            }
            #endregion

            #region AI
            //Label e Descrizioni nella funzione
            if (m_MergeOverwriteIODescriptions || m_MergeOverwriteLabels)
            {
                // Analog input functions are matched by FunctionDefine. FunctionCode follows the
                // labels option and the description fields follow the I/O descriptions option.
                foreach (IOFunction item in mcxData.AnalogInputInstance.AIFunctionList)
                {
                    foreach (IOFunction itemFromMerge in mcxMerge.AnalogInputInstance.AIFunctionList)
                    {
                        if (itemFromMerge.FunctionDefine == item.FunctionDefine) //corrispondenza tra funzioni
                        {
                            if(m_MergeOverwriteLabels) item.FunctionCode = itemFromMerge.FunctionCode;
                            if (m_MergeOverwriteIODescriptions)
                            {
                                item.FunctionDescription = itemFromMerge.FunctionDescription;
                                item.LanguageDescriptionList = itemFromMerge.LanguageDescriptionList;
                            }
                        } //fine - corrispondenza tra funzioni
                    }
                }
            }

            //AI config
            for (int i = 0; i < mcxMerge.AnalogInputInstance.AIConfigList.Count; i++)
            {
                if (i >= mcxData.AnalogInputInstance.AIConfigList.Count) break;

                bool functionFoundInSourceFile = false;
                foreach (IOFunction funItem in mcxData.AnalogInputInstance.AIFunctionList)
                {
                    if (funItem.FunctionDefine == mcxMerge.AnalogInputInstance.AIConfigList[i].VariableName)
                    {
                        functionFoundInSourceFile = true;
                        break;
                    }
                }
                if (functionFoundInSourceFile)
                    mcxData.AnalogInputInstance.AIConfigList[i] = mcxMerge.AnalogInputInstance.AIConfigList[i];
                else
                {
                    //teoricamente in questo caso dovrebbe bastare mettere il not used
                    mcxData.AnalogInputInstance.AIConfigList[i].TypeCode = "NO";
                    mcxData.AnalogInputInstance.AIConfigList[i].VariableName = "AI_Not_Used";
                    mcxData.AnalogInputInstance.AIConfigList[i].MinValue = "0";
                    mcxData.AnalogInputInstance.AIConfigList[i].MaxValue = "100";
                    mcxData.AnalogInputInstance.AIConfigList[i].DecimalNumber = 0;
                    mcxData.AnalogInputInstance.AIConfigList[i].RangeMinPerc = 0;
                    mcxData.AnalogInputInstance.AIConfigList[i].RangeMaxPerc = 100;
                    mcxData.AnalogInputInstance.AIConfigList[i].Overrange = false;
                    mcxData.AnalogInputInstance.AIConfigList[i].Filter = 1;
                }
            }
            #endregion

            #region AO
            //Descrizioni nella funzione
            if (m_MergeOverwriteIODescriptions || m_MergeOverwriteLabels)
            {
                // Analog outputs follow the same rules as analog inputs: functions by
                // FunctionDefine, configurations by position with a not-used fallback.
                foreach (IOFunction item in mcxData.AnalogOutputInstance.AOFunctionList)
                {
                    foreach (IOFunction itemFromMerge in mcxMerge.AnalogOutputInstance.AOFunctionList)
                    {
                        if (itemFromMerge.FunctionDefine == item.FunctionDefine) //corrispondenza tra funzioni
                        {
                            if (m_MergeOverwriteLabels) item.FunctionCode = itemFromMerge.FunctionCode;
                            if (m_MergeOverwriteIODescriptions)
                            {
                                item.FunctionDescription = itemFromMerge.FunctionDescription;
                                item.LanguageDescriptionList = itemFromMerge.LanguageDescriptionList;
                            }
                        } //fine - corrispondenza tra funzioni
                    }
                }
            }

            //AO config
            for (int i = 0; i < mcxMerge.AnalogOutputInstance.AOConfigList.Count; i++)
            {
                if (i >= mcxData.AnalogOutputInstance.AOConfigList.Count) break;

                bool functionFoundInSourceFile = false;
                foreach (IOFunction funItem in mcxData.AnalogOutputInstance.AOFunctionList)
                {
                    if (funItem.FunctionDefine == mcxMerge.AnalogOutputInstance.AOConfigList[i].VariableName)
                    {
                        functionFoundInSourceFile = true;
                        break;
                    }
                }
                if (functionFoundInSourceFile)
                    mcxData.AnalogOutputInstance.AOConfigList[i] = mcxMerge.AnalogOutputInstance.AOConfigList[i];
                else
                {
                    //teoricamente in questo caso dovrebbe bastare mettere il not used
                    mcxData.AnalogOutputInstance.AOConfigList[i].TypeCode = "NO";
                    // An unknown analog output function only resets the type code and variable
                    // name; its other settings stay as they were.
                    mcxData.AnalogOutputInstance.AOConfigList[i].VariableName = "AO_Not_Used";
                }
            }
            #endregion

            #region DI
            //Descrizioni nella funzione
            if (m_MergeOverwriteIODescriptions || m_MergeOverwriteLabels)
            {
                // Digital inputs are merged the same way; an unknown function resets polarity and
                // marks the input not used.
                foreach (IOFunction item in mcxData.DigitalInputInstance.DIFunctionList)
                {
                    foreach (IOFunction itemFromMerge in mcxMerge.DigitalInputInstance.DIFunctionList)
                    {
                        if (itemFromMerge.FunctionDefine == item.FunctionDefine) //corrispondenza tra funzioni
                        {
                            if (m_MergeOverwriteLabels) item.FunctionCode = itemFromMerge.FunctionCode;
                            if (m_MergeOverwriteIODescriptions)
                            {
                                item.FunctionDescription = itemFromMerge.FunctionDescription;
                                item.LanguageDescriptionList = itemFromMerge.LanguageDescriptionList;
                            }
                        } //fine - corrispondenza tra funzioni
                    }
                }
            }

            //DI config
            for (int i = 0; i < mcxMerge.DigitalInputInstance.DIConfigList.Count; i++)
            {
                if (i >= mcxData.DigitalInputInstance.DIConfigList.Count) break;

                bool functionFoundInSourceFile = false;
                foreach (IOFunction funItem in mcxData.DigitalInputInstance.DIFunctionList)
                {
                    if (funItem.FunctionDefine == mcxMerge.DigitalInputInstance.DIConfigList[i].VariableName)
                    {
                        functionFoundInSourceFile = true;
                        break;
                    }
                }
                if (functionFoundInSourceFile)
                    mcxData.DigitalInputInstance.DIConfigList[i] = mcxMerge.DigitalInputInstance.DIConfigList[i];
                else
                {
                    mcxData.DigitalInputInstance.DIConfigList[i].Polarity = 0;
                    mcxData.DigitalInputInstance.DIConfigList[i].VariableName = "DI_Not_Used";
                }
            }
            #endregion

            #region DO
            //Descrizioni nella funzione
            if (m_MergeOverwriteIODescriptions || m_MergeOverwriteLabels)
            {
                // Digital outputs are merged the same way as digital inputs.
                foreach (IOFunction item in mcxData.DigitalOutputInstance.DOFunctionList)
                {
                    foreach (IOFunction itemFromMerge in mcxMerge.DigitalOutputInstance.DOFunctionList)
                    {
                        if (itemFromMerge.FunctionDefine == item.FunctionDefine) //corrispondenza tra funzioni
                        {
                            if (m_MergeOverwriteLabels) item.FunctionCode = itemFromMerge.FunctionCode;
                            if (m_MergeOverwriteIODescriptions)
                            {
                                item.FunctionDescription = itemFromMerge.FunctionDescription;
                                item.LanguageDescriptionList = itemFromMerge.LanguageDescriptionList;
                            }
                        } //fine - corrispondenza tra funzioni
                    }
                }
            }

            //DO config
            for (int i = 0; i < mcxMerge.DigitalOutputInstance.DOConfigList.Count; i++)
            {
                if (i >= mcxData.DigitalOutputInstance.DOConfigList.Count) break;

                bool functionFoundInSourceFile = false;
                foreach (IOFunction funItem in mcxData.DigitalOutputInstance.DOFunctionList)
                {
                    if (funItem.FunctionDefine == mcxMerge.DigitalOutputInstance.DOConfigList[i].VariableName)
                    {
                        functionFoundInSourceFile = true;
                        break;
                    }
                }
                if (functionFoundInSourceFile)
                    mcxData.DigitalOutputInstance.DOConfigList[i] = mcxMerge.DigitalOutputInstance.DOConfigList[i];
                else
                {
                    mcxData.DigitalOutputInstance.DOConfigList[i].Polarity = 0;
                    mcxData.DigitalOutputInstance.DOConfigList[i].VariableName = "DO_Not_Used";
                }
            }
            #endregion

            #region Define
            // Defines are matched by Name, first match wins. Enabled is always copied; Value is
            // copied only when both sides already have a non-empty value, so a define without a
            // value never gets one from the merge.
            foreach (DefineElement itemDef in mcxData.DefineList)
            {
                foreach (DefineElement itemDefMerged in mcxMerge.DefineList)
                {
                    if (itemDefMerged.Name == itemDef.Name)
                    {
                        itemDef.Enabled = itemDefMerged.Enabled;
                        if (itemDef.Value != null && itemDef.Value != string.Empty)
                        {
                            if (itemDefMerged.Value != null && itemDefMerged.Value != string.Empty)
                            {
                                itemDef.Value = itemDefMerged.Value;
                            }

                        }
                        break;
                    }
                }
            }
            #endregion
            // The selection is reset before redrawing, so the form shows the first menu from the
            // merged data.
            m_SelectedMenuItemID = 0;
            //a questo punto i dati del file caricato in memoria vanno riesposti così da visualizzare il menu iniziale non modificato dopo il merge
            DrawMcxData();

            #region Report
            // Lists parameters of the merge file whose VariableName no longer exists in this
            // project, for the log below.
            List<Parameter> paramNotPresentList = new List<Parameter>();
            paramNotPresentList.Clear();
            foreach (Parameter itemMerge in mcxMerge.ParamList)
            {
                int findEntryInActualList = mcxData.ParamList.FindIndex(delegate(Parameter param)
                {
                    return param.VariableName == itemMerge.VariableName;
                }
                );
                if (findEntryInActualList < 0) paramNotPresentList.Add(itemMerge);
            }
            StreamWriter sw = null;
            string stringNotePad = string.Empty;
            DateTime dt = DateTime.Now;
            // The log name is Merge_ plus the year, then two-digit month, day, hour, minute and
            // second, with a .log extension, in the compile folder. Two merges in the same second
            // write to the same file.
            string fileNamePath = m_CurrentCompilePath + @"\Merge_";
            fileNamePath += dt.Year.ToString() + dt.Month.ToString("00") + dt.Day.ToString("00") + "_";
            fileNamePath += dt.Hour.ToString("00") + dt.Minute.ToString("00") + dt.Second.ToString("00") + ".log";
            // The file is opened with append set to false, so an existing file with the same name
            // is overwritten.
            sw = new StreamWriter(fileNamePath, false);
            if (sw != null)
            {
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                //File nuovo e vecchio
                stringNotePad = "New File: " + m_CurrentXmlFile;
                sw.WriteLine(stringNotePad);
                stringNotePad = "Old File: " + m_MergeXmlFile;
                sw.WriteLine(stringNotePad);
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                //Elenco delle variabili mancanti
                if (paramNotPresentList.Count > 0)
                {
                    stringNotePad = "The following parameters are not present in the new file:";
                    sw.WriteLine(stringNotePad);
                    stringNotePad = string.Empty;
                    sw.WriteLine(stringNotePad);
                    foreach (Parameter item in paramNotPresentList)
                    {
                        stringNotePad = item.Label + " - " + item.Description;
                        // Label and description are padded to 50 characters so the bracketed
                        // variable names line up in a column.
                        FillString(ref stringNotePad, 50);
                        stringNotePad += "[" + item.VariableName + "]";
                        sw.WriteLine(stringNotePad);
                    }
                }
                else
                {
                    stringNotePad = "All the parameters are present in the new file.";
                    sw.WriteLine(stringNotePad);
                    stringNotePad = string.Empty;
                    sw.WriteLine(stringNotePad);
                }
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                //Elenco variabili non selezionabili
                if (paramOutOfRangeList.Count > 0)
                {
                    stringNotePad = "The value of these parameters can not be selected into the new file:";
                    sw.WriteLine(stringNotePad);
                    stringNotePad = string.Empty;
                    sw.WriteLine(stringNotePad);
                    foreach (Parameter item in paramOutOfRangeList)
                    {
                        stringNotePad = item.Label + " - " + item.Description;
                        FillString(ref stringNotePad, 50);
                        stringNotePad += "[" + item.VariableName + "]";
                        sw.WriteLine(stringNotePad);
                    }
                }
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                //Elenco variabili il cui limite è cambiato
                if (paramLimitChangedList.Count > 0)
                {
                    stringNotePad = "The value of the following parameters are changed after this operation:";
                    sw.WriteLine(stringNotePad);
                    stringNotePad = string.Empty;
                    sw.WriteLine(stringNotePad);
                    foreach (Parameter item in paramLimitChangedList)
                    {
                        stringNotePad = item.Label + " - " + item.Description;
                        FillString(ref stringNotePad, 50);
                        stringNotePad += "[" + item.VariableName + "]";
                        sw.WriteLine(stringNotePad);
                    }
                }
                stringNotePad = string.Empty;
                sw.WriteLine(stringNotePad);
                sw.Close();
            }

            // The log is opened in Notepad with its path in quotes, so paths with spaces work. If
            // the launch fails, only the error message is shown; the merge is already done.
            try
            {
                Process notePad = new Process();
                notePad.StartInfo.UseShellExecute = false;
                notePad.StartInfo.FileName = @"notepad.exe";
                notePad.StartInfo.WorkingDirectory = m_CurrentCompilePath;
                notePad.StartInfo.Arguments = "\"" + fileNamePath + "\"";
                notePad.Start();
            }
            catch (System.Exception error)
            {
                MessageBox.Show(error.Message);
            }
            #endregion
        }

        /// <summary>
        /// Appends spaces until s is len characters long. For example, a 14-character string gets
        /// 36 spaces for len 50; strings already that long or longer are left unchanged.
        /// </summary>
        private void FillString(ref string s, int len)
        {
            if (s.Length >= len) return;
            int nrSpaceToFill = len - (byte)s.Length;
            for (int i = 0; i < nrSpaceToFill; i++)
                s += " ";
        }
        #endregion

        #region Properties
        /// <summary>
        /// Path of the project file currently loaded, as kept in m_CurrentXmlFile.
        /// </summary>
        public string CurrentMCXSFile
        {
            get { return m_CurrentXmlFile; }
        }

        /// <summary>
        /// Reports the program-wide Program.CommandLineMode flag; the form keeps no copy of it.
        /// </summary>
        public bool CommandlineMode
        {
            get { return Program.CommandLineMode; }
        }
        #endregion
    }
}
