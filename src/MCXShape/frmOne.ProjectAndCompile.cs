/*
 * Saves and loads the project as XML through XmlSerializer and keeps a serialized copy in
 * mcxMemoryLast after each save or successful load. After a load it fills in defaults, runs the
 * format conversions and redraws the form. Changing the device or expansion combos recomputes the
 * I/O counts and redraws the I/O grids. Generating runs in this order: I/O check with an optional
 * confirm dialog, AGF conversion, gateway template files, the compile batch file, post-processing
 * of the BACnet FieldServer file, and a result report. Other buttons start the simulator or upload
 * batch files, or copy output to the MyK path.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using System.Globalization;
using System.Threading;
using System.IO;
using LandeTec;
using ExportPlugin.FieldServer;


namespace MCXShape
{
    public partial class frmOne : Form
    {
        /// <summary>
        /// FixMissingDescriptions changes mcxData before it is written. The result is false only
        /// when SaveXMLParams returns a negative value.
        /// </summary>
        internal static bool SaveProjectFile(MCXShapeData mcxData, string cFile)
        {
            ConvertFromOlderFormat.FixMissingDescriptions(mcxData);

            if (Utils.SaveXMLParams(cFile, mcxData) < 0)
                return false;
            else
                return true;
        }

        void SaveClassToXml(string filename)
        {
            // The thread culture is set to en-US during serialization so numbers are written the
            // same way on every machine. It is restored at the end, including after a caught
            // error.
            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);

            XmlTextWriter textWriter = null;
            try
            {
                textWriter = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
                textWriter.Formatting = Formatting.Indented;
                textWriter.Indentation = 4;
                XmlSerializer serializer = new XmlSerializer(typeof(MCXShapeData));

                serializer.Serialize(textWriter, mcxData);
                // store latest sent values
                XmlSerializer serializer2 = new XmlSerializer(typeof(MCXShapeData));
                // A second serialization into a new MemoryStream keeps a copy of the data just
                // saved. The stream is left positioned at its end.
                mcxMemoryLast = new MemoryStream();
                serializer2.Serialize(mcxMemoryLast, mcxData);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Serialize: " + exc.Message);
            }
            finally
            {
                // The writer is closed in finally even when serialization fails, releasing the
                // file handle.
                if (textWriter != null) textWriter.Close();
            }

            Thread.CurrentThread.CurrentCulture = ci;
        }

        private void processMCXShapeFile()
        {
            // Runs after every load attempt. It resets the menu selection and completes the data
            // before anything is drawn.
            m_SelectedMenuItemID = 0;

            // A project without gateway data gets every gateway file output turned off and BACnet
            // serial defaults of 19200 baud, 8;N;1 and MSTP.
            if (mcxData.GatewayData == null)
            {
                mcxData.GatewayData = new GatewayConfig();
                mcxData.GatewayData.EnableNetBiterFileSaving = false;
                mcxData.GatewayData.EnableLonWorksFileSaving = false;
                mcxData.GatewayData.EnableEWONFileSaving = false;
                mcxData.GatewayData.EnableCanRs485FileSaving = false;
                mcxData.GatewayData.EnableBACnetFileSaving = false;
                mcxData.GatewayData.EnableBACnetEdeFileSaving = false;
                mcxData.GatewayData.BacnetSerialNumberEDE = "";
                mcxData.GatewayData.BacnetSerialBaudrate = "19200";
                mcxData.GatewayData.BacnetSerialSettings = "8;N;1";
                mcxData.GatewayData.BacnetTypeOfConnection = "MSTP";
                mcxData.GatewayData.BacnetEnableMultiUnit = false;
                mcxData.GatewayData.BacnetUnitList = string.Empty;
                mcxData.GatewayData.LonWorksEnableMultiUnit = false;
                mcxData.GatewayData.LonWorksUnitList = string.Empty;
                mcxData.GatewayData.SWeWonSelection = 0;
            }
            // An empty language list is taken from the application config.
            if (mcxData.LanguageList.Count == 0)
                mcxData.LanguageList = mcxAppCfg.LanguageList;

            // In design mode the AI type list is always replaced from the config. The AO list is
            // only filled for application types before EKC.
            if (mcxData.AvailableAITypeList.Count == 0 || Program.IsRunningIntoDesign)
                mcxData.AvailableAITypeList = mcxAppCfg.AvailableAITypeList;
            if ((int)mcxData.ApplicationTypeE < (int)ConversionTypeEnum.EKC)
            {
                if (mcxData.AvailableAOTypeList.Count == 0 || Program.IsRunningIntoDesign)
                    mcxData.AvailableAOTypeList = mcxAppCfg.AvailableAOTypeList;
            }

            if (Program.IsRunningIntoDesign)
                if (!mcxData.MCXDesignApp)
                    mcxData.MCXDesignApp = true;

            LoadDeviceAndExpansionCombo();

            InitLockedFromDependence();
            // Projects older than 1.9.0 go through CheckAndConvertMcxData first. Every project
            // then goes through the V3 conversion, so the older conversion always runs before it.
            if (ConvertFromOlderFormat.GetVersionValue(mcxData.McxShapeVersion, 2) < ConvertFromOlderFormat.GetVersionValue("1.9.0", 2))
            {
                CheckAndConvertMcxData();
            }

            ConvertFromOlderFormat.CheckAndConvertMcxDataToV3(mcxData);

            LoadLanguagesToListView();
            // With 3000 or more parameters, the parameter list is drawn as a single group and
            // visibility rules are not applied on the menu tree.
            if (mcxData.ParamList.Count >= 3000)
            {
                SingleGroupParamList = true;
                DisableVisibilityRulesOnMenuTree = true;
            }
            else
            {
                SingleGroupParamList = false;
                DisableVisibilityRulesOnMenuTree = false;
            }
            // Drawing comes last so the grids show the converted and completed data.
            DrawMcxData();
        }
        private void LoadXmlFile(string filename)
        {
            XmlTextReader textReader = null;

            try
            {
                // Setting XmlResolver to null stops the reader from resolving external DTDs and
                // entities named in the file.
                textReader = new XmlTextReader(filename);
                textReader.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(MCXShapeData));
                // CanDeserialize checks that the root element matches MCXShapeData. A mismatch
                // shows the same message as an exception.
                if (serializer.CanDeserialize(textReader))
                {
                    // A failed read is reported as below and leaves mcxData as it was; loading
                    // continues with it.
                    mcxData = (MCXShapeData)serializer.Deserialize(textReader);

                    // store latest sent values
                    XmlSerializer serializer2 = new XmlSerializer(typeof(MCXShapeData));
                    mcxMemoryLast = new MemoryStream();
                    serializer2.Serialize(mcxMemoryLast, mcxData);
                }
                else
                    MessageBox.Show("File not found or not compatible!");
            }
            catch (Exception)
            {
                MessageBox.Show("File not found or not compatible!");
            }
            finally
            {
                textReader.Close();
            }

            // An MCXType project whose folder holds AKPC550AntBuild.xml is switched to
            // PC550Family.
            if (mcxData.ApplicationTypeE == ConversionTypeEnum.MCXType)
                if (DirectoryExist(GetDirPathFromFilePath(filename)) && File.Exists(GetDirPathFromFilePath(filename) + "\\AKPC550AntBuild.xml"))
                    mcxData.ApplicationTypeE = ConversionTypeEnum.PC550Family;

            // A NormalizedDeviceDef.cfg next to the project file is loaded if present; it is
            // optional.
            string NormalizedDeviceDefFilename = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(filename), "NormalizedDeviceDef.cfg");
            if (File.Exists(NormalizedDeviceDefFilename))
                NormalizedDeviceServices.LoadTagDefinition(NormalizedDeviceDefFilename);

            // Called even when the read failed, with the project data that was loaded before.
            processMCXShapeFile();
        }

        /// <summary>
        /// Returns 1 only when the config deserializes and 0 otherwise; mcxAppCfg is replaced only
        /// on success. IO, XML and InvalidOperation exceptions become 0, and XmlSerializer reports
        /// bad content as InvalidOperationException. Any other exception type leaves the method.
        /// </summary>
        private int LoadCfgFile(string filename)
        {
            int res = 0;
            XmlTextReader textReader = null;

            try
            {
                textReader = new XmlTextReader(filename);
                textReader.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(MCXShapeAppCfg));
                if (serializer.CanDeserialize(textReader))
                {
                    res = 1;
                    mcxAppCfg = (MCXShapeAppCfg)serializer.Deserialize(textReader);
                }
                else
                {
                    res = 0;
                }
            }
            catch (IOException)
            {
                res = 0;
            }
            catch (XmlException)
            {
                res = 0;
            }
            catch (InvalidOperationException)
            {
                res = 0;
            }
            finally
            {
                textReader.Close();
            }
            return res;
        }
        
        
       

        /// <summary>
        /// Writes the config with indented UTF-8. The thread culture is not changed, unlike in
        /// SaveClassToXml, and errors are shown in a message box.
        /// </summary>
        void SaveCfgToXml(string filename)
        {
            XmlTextWriter textWriter = null;
            try
            {
                textWriter = new XmlTextWriter(filename, System.Text.Encoding.UTF8);
                textWriter.Formatting = Formatting.Indented;
                textWriter.Indentation = 4;
                XmlSerializer serializer = new XmlSerializer(typeof(MCXShapeAppCfg));
                serializer.Serialize(textWriter, mcxAppCfg);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Serialize: " + exc.Message);
            }
            finally
            {
                if (textWriter != null) textWriter.Close();
            }
        }

        private void comboBoxMcxExpansion_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag is set while the combo is being filled, so filling it does not store a
            // value or redraw.
            if (m_IsLoadingExpansionCombo)
                return;

            // The chosen text is stored first, because SetNumberIOConfig and the redraws work from
            // the project data.
            mcxData.MCXExpansion = comboBoxMcxExpansion.Text;
            SetNumberIOConfig();

            DrawAIFunctionsGrid(true);
            DrawAOFunctionsGrid(true);
            DrawDIFunctionsGrid(true);
            DrawDOFunctionsGrid(true);
        }

        private void comboBoxMcxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_IsLoadingDeviceCombo)
                return;

            mcxData.MCXModel = comboBoxMcxModel.Text;
            SetNumberIOConfig();

            DrawAIFunctionsGrid(true);
            DrawAOFunctionsGrid(true);
            DrawDIFunctionsGrid(true);
            DrawDOFunctionsGrid(true);
        }

        public virtual void GenerateAndCompileProcedure()
        {
            // A project needs more than one menu to generate. The project is saved before any
            // check, so it is saved even if generation is cancelled later.
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SaveXmlFile();

            m_IOCheckAI1 = false;
            m_IOCheckAI2 = false;
            m_IOCheckAO1 = false;
            m_IOCheckAO2 = false;
            m_IOCheckDI = false;
            m_IOCheckDO = false;

            // numio is the 1-based channel number. AI1 is set when a channel above m_numTotAI has
            // a type other than "NO". AI2 is set when a channel within range fails
            // AnalogInputTypeVerify. With m_numTotAI = 4, channel 5 set to any type but "NO" sets
            // AI1.
            int numio = 0;
            foreach (AnalogInputConfig mcxAI in mcxData.AnalogInputInstance.AIConfigList)
            {
                ++numio;
                if ((numio > m_numTotAI) && (mcxAI.TypeCode != "NO"))
                    m_IOCheckAI1 = true;
                if (numio <= m_numTotAI && (AnalogInputTypeVerify(numio, mcxAI.TypeCode) == 0))
                    m_IOCheckAI2 = true;
            }
            numio = 0;
            foreach (AnalogOutputConfig mcxAO in mcxData.AnalogOutputInstance.AOConfigList)
            {
                ++numio;
                if ((numio > m_numTotAO) && (mcxAO.TypeCode != "NO"))
                    m_IOCheckAO1 = true;
                if (numio <= m_numTotAO && (AnalogOutputTypeVerify(numio, mcxAO.TypeCode) == 0))
                    m_IOCheckAO2 = true;
            }
            numio = 0;
            // A digital channel above the count raises the flag only when its variable differs
            // from the FunctionDefine of the first entry in the function list.
            foreach (DigitalIOConfig mcxDI in mcxData.DigitalInputInstance.DIConfigList)
            {
                ++numio;
                if ((numio > m_numTotDI) && (mcxDI.VariableName != mcxData.DigitalInputInstance.DIFunctionList[0].FunctionDefine))
                    m_IOCheckDI = true;
            }
            numio = 0;
            foreach (DigitalIOConfig mcxDO in mcxData.DigitalOutputInstance.DOConfigList)
            {
                ++numio;
                if ((numio > m_numTotDO) && (mcxDO.VariableName != mcxData.DigitalOutputInstance.DOFunctionList[0].FunctionDefine))
                    m_IOCheckDO = true;
            }
            // Any raised flag shows frmResult. Cancel stops before any file is generated; any
            // other answer continues.
            if (m_IOCheckAI1 || m_IOCheckAI2 || m_IOCheckAO1 || m_IOCheckAO2 || m_IOCheckDI || m_IOCheckDO)
            {
                frmResult fRes = new frmResult(m_IOCheckAI1, m_IOCheckAI2, m_IOCheckAO1, m_IOCheckAO2, m_IOCheckDI, m_IOCheckDO);
                DialogResult dr = fRes.ShowDialog(this);
                if (dr == DialogResult.Cancel)
                    return;
            }

            Conversion cnv;
            // Types from AK2PC onward use GenerateAGF in place of the base Conversion. Both get
            // the same settings below.
            if ((int)mcxData.ApplicationTypeE < (int)ConversionTypeEnum.AK2PC)
                cnv = new Conversion();
            else
                cnv = new GenerateAGF();

            cnv.IsMultiLanguages = IsMultilanguageForCompiling();
            cnv.LanguageIndex = comboBoxLanguages.SelectedIndex;

            // agf_output_path, when set, overrides the path derived from the compile path. The
            // folder must exist or generation stops.
            string pathAGF = UsefulFunctions.GetAGFPath(m_CurrentCompilePath);
            if (agf_output_path != null)
                pathAGF = agf_output_path;

            if (!(DirectoryExist(pathAGF)))
            {
                MessageBox.Show("The folder " + pathAGF + " does not exist!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            cnv.ConversionPath = pathAGF;
            cnv.ConversionType = mcxData.ApplicationType;
            cnv.ConversionSubtype = mcxData.ApplicationSubtype;
            cnv.MultilanguagesConversionType = mcxData.MultilanguagesConversionType;
            // With DisableDefaultAGF set, only ConversionA is skipped; gateway files are still
            // generated.
            if (!DisableDefaultAGF)
                cnv.ConversionA(mcxData);

            // Generate Gateway configuration files
            CultureInfo currCulture = Thread.CurrentThread.CurrentCulture;
            bool gatewayTemplateConfigExists = false;
            // A GatewayTemplateConfig.xml in the compile path is used when present; otherwise a
            // template is built from the project.
            string pathTemplateConfig = m_CurrentCompilePath + "\\GatewayTemplateConfig.xml";

            if (UsefulFunctions.FileExist(pathTemplateConfig))
                gatewayTemplateConfigExists = true;
            NetBiterTemplate.NetBiterTemplateConfig config;
            if (gatewayTemplateConfigExists)
            {
                config = Utils.LoadXMLParams<NetBiterTemplate.NetBiterTemplateConfig>(pathTemplateConfig, new NetBiterTemplate.NetBiterTemplateConfig());
            }
            else
            {
                config = CommonTemplateGenerator.GetGatewayTemplateClass(mcxData);
            }
            // A negative result only shows a warning, and no warning in command-line mode. The
            // compile step still runs.
            if (GenerateTemplate(true, config, pathAGF) < 0)
            {
                if (!CommandlineMode)
                    MessageBox.Show("Error generating AGF files", "MCXShape", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // The thread culture is set to Program.OriginalCurrentCulture here, whatever culture
            // the generation steps left.
            Thread.CurrentThread.CurrentCulture = Program.OriginalCurrentCulture;

            // No batch file name configured means generation ends here without compiling.
            if (m_OptionsCompileBatchFileName == string.Empty) 
                return;

            // Execute external program
            Process CompileProcess = new Process();

            if (!(UsefulFunctions.FileExist(m_CurrentCompilePath + "\\" + m_OptionsCompileBatchFileName)))
            {
                MessageBox.Show("The file " + m_CurrentCompilePath + "\\" + m_OptionsCompileBatchFileName + " does not exist!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CompileProcess.Dispose();
                return;
            }
            // The batch file runs directly, without the shell, in the compile folder, and gets the
            // quoted work directory as its only argument.
            CompileProcess.StartInfo.UseShellExecute = false;
            CompileProcess.StartInfo.FileName = m_CurrentCompilePath + "\\" + m_OptionsCompileBatchFileName;
            CompileProcess.StartInfo.Arguments = "\"" + m_CurrentWorkDirectory + "\"";
            CompileProcess.StartInfo.WorkingDirectory = m_CurrentCompilePath;
            try
            {
                CompileProcess.Start();
                // Waits at most 300000 ms, five minutes. After that the code continues whether or
                // not the process has ended.
                CompileProcess.WaitForExit(300000);

                // If the compile left a temporary FieldServer config under BACnet, it is rewritten
                // into the final config file through Converter with a CrcPlaceHolderReplacer, and
                // the temporary file is deleted.
                FieldServerConfigurationFilename fieldServerConfigurationFilename = new FieldServerConfigurationFilename(pathAGF + "\\BACnet");
                FieldServerTempConfigurationFilename fieldServerTempConfigurationFilename = new FieldServerTempConfigurationFilename(fieldServerConfigurationFilename);
                if (File.Exists(fieldServerTempConfigurationFilename.ToString()))
                {
                    CrcPlaceHolderReplacer crcPh = new CrcPlaceHolderReplacer(1234);
                    Converter converter = new Converter(crcPh);
                    using (StreamWriter sw = new StreamWriter(fieldServerConfigurationFilename.ToString()))
                    {
                        StreamReader sr = new StreamReader(fieldServerTempConfigurationFilename.ToString());
                        converter.Iterate(sr, sw);
                        sr.Dispose();
                    }
                    File.Delete(fieldServerTempConfigurationFilename.ToString());
                }
                // AK2 and EKC devices only show "Done!". Other devices have their compile result
                // checked in design mode, or when ShowCompileResult is on.
                if (UsefulFunctions.isAK2Device(mcxData) || UsefulFunctions.isEKCDevice(mcxData))
                    MessageBox.Show("Done!",
                        Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                else
                    if (Program.IsRunningIntoDesign || (!Program.IsRunningIntoDesign && Program.GlobalConfig.ShowCompileResult))
                    {
                        CheckCompileResult checkCompileResult = new CheckCompileResult();
                        checkCompileResult.CheckCompileResultProcedure(m_CurrentWorkDirectory, m_CurrentCompilePath, mcxData.CompileData.MainAppName, mcxData.CompileData.UserInterfaceName,
                            comboBoxMcxModel.Text, m_DeviceSettingList);
                    }
            }
            catch (Exception exc)
            {
                // Any error from starting the process or post-processing is shown as a warning.
                // The process object is disposed in every case.
                MessageBox.Show(exc.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                CompileProcess.Dispose();
            }
        }

        private void btnSaveToC_Click(object sender, EventArgs e)
        {
            // The wait cursor stays on for the whole run, including any dialogs it opens.
            this.UseWaitCursor = true;
            GenerateAndCompileProcedure();
            this.UseWaitCursor = false;
        }

        private void toolStripButtonCompile_Click(object sender, EventArgs e)
        {
            this.UseWaitCursor = true;
            GenerateAndCompileProcedure();
            this.UseWaitCursor = false;
        }

        private void btn_Simulator_Click(object sender, EventArgs e)
        {
            // Simulator.bat from the compile path is started with the quoted work directory and
            // not waited for. A project with one menu or fewer is rejected first.
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ProcessStartInfo StartInfo = new ProcessStartInfo();
            StartInfo.WorkingDirectory = m_CurrentCompilePath;
            StartInfo.FileName = m_CurrentCompilePath + "\\Simulator.bat";
            StartInfo.Arguments = "\"" + m_CurrentWorkDirectory + "\"";
            if (!(UsefulFunctions.FileExist(StartInfo.FileName)))
            {
                MessageBox.Show("The file " + StartInfo.FileName + " does not exist!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            System.Diagnostics.Process.Start(StartInfo);
        }
        private void btn_Upload_Click(object sender, EventArgs e)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ProcessStartInfo StartInfo = new ProcessStartInfo();
            StartInfo.WorkingDirectory = m_CurrentCompilePath;
            StartInfo.FileName = m_CurrentCompilePath + "\\Upload.bat";
            StartInfo.Arguments = "\"" + m_CurrentWorkDirectory + "\"";
            if (!(UsefulFunctions.FileExist(StartInfo.FileName)))
            {
                MessageBox.Show("The file " + StartInfo.FileName + " does not exist!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Starts Upload.bat with the same arguments as the simulator and does not wait or
            // check its result.
            System.Diagnostics.Process.Start(StartInfo);
        }

        private void btn_Myk_Click(object sender, EventArgs e)
        {
            if (mcxData.MenuList.Count <= 1)
            {
                MessageBox.Show("No valid project!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // CopyFilesToMyk returns 0 on success. Any other value is shown to the user as the
            // error code.
            int result = CopyFilesToMyk(m_CurrentCompilePath, mcxData.MyKFilesPath);
            if (result != 0)
            {
                MessageBox.Show("Error in Copy Procedure! Error Code = " + result, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
