using System;
using System.IO;
using System.Windows.Forms;
using LandeTec;
using ExportPlugin.FieldServer;


namespace MCXShape
{
    public partial class frmOne : Form
    {
        /// <summary>
        /// Writes the gateway and export files whose flag is set in the project's GatewayData
        /// (and the MCX Touch files when GenerateTouchConfigFile is set), each into its own folder
        /// under pathAGF, with config for the gateway templates. Every output is tried even when
        /// an earlier one fails. Returns -1 when any failed, else 1; with bShowErrors each failure
        /// is also shown, except in command-line mode.
        /// </summary>
        public int GenerateTemplate(bool bShowErrors, NetBiterTemplate.NetBiterTemplateConfig config, string pathAGF)
        {
            GatewayConfig gw = mcxData.GatewayData;
            ShapeInterface_v2 mcxs = ShapeInterface_v2.LoadData(mcxData);
            string cXmlName = mcxData.AppName + ".xml";
            int iResult = 1;

            // Runs one generator in its folder (created first); a result < 0 or an exception
            // counts as a failure.
            void Generate(string cOutput, string cFolder, Func<int> fnGenerate)
            {
                string cError = null;
                try
                {
                    Utils.EnsurePathExist(cFolder);
                    if (fnGenerate() < 0)
                        cError = "";
                }
                catch (Exception ex)
                {
                    cError = ": " + ex.Message;
                }
                if (cError == null)
                    return;
                iResult = -1;
                if (bShowErrors && !CommandlineMode)
                    MessageBox.Show("Error generating " + cOutput + cError, "MCXShape", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            if (gw.EnableNetBiterFileSaving)
            {
                if (gw.EnableCanRs485FileSaving)
                    Utils.EnsurePathExist(pathAGF + "\\CAN_RS485");
                Generate("NetBiter template", pathAGF + "\\NetBiter",
                    () => new NetBiterTemplate { Config = config, Pack = !gw.NotCompactedNetBiterFile }.SaveToXml(mcxs, pathAGF, cXmlName, cXmlName));
            }
            if (gw.EnableEWONFileSaving)
                Generate("eWON template", pathAGF + "\\eWON",
                    () => new eWonTemplate { Config = config }.SaveToeWon(mcxs, pathAGF + "\\eWON"));
            if (gw.EnableLonWorksFileSaving)
                Generate("LonWorks template", pathAGF + "\\LonWorks",
                    () => new LonWorksTemplate { Config = config }.SaveToLonWorks(mcxData, pathAGF + "\\LonWorks\\config.csv"));
            if (gw.EnableWebFileSaving)
                Generate("MCX Web template", pathAGF + "\\Web",
                    () => new MCXWebTemplate { Config = config }.SaveMCXWeb(mcxs, pathAGF + "\\Web", cXmlName, ""));
            if (GenerateTouchConfigFile)
                Generate("MCX Touch files", pathAGF + "\\Touch",
                    () => new MCXTouchTemplate { Config = config }.Save(mcxs, pathAGF + "\\Touch"));
            if (gw.EnableApplicationModelFileSaving)
                Generate("application model", pathAGF + "\\AppModel",
                    () => new TAppModelTemplate { Config = config }.Save(mcxData, pathAGF + "\\AppModel"));
            if (gw.EnableEdfFileSaving)
            {
                string cEdfPath = pathAGF + "\\ADAP-KOOL\\edf";
                Generate("CDF package", cEdfPath, () => Generate_ED4_CDF.CreateCDFPackage(mcxs, pathAGF) ? 1 : -1);
                // The ED4 package is built around the device description files, when they are there.
                if (File.Exists(cEdfPath + "\\edffile.ed3") && File.Exists(cEdfPath + "\\Info.txt"))
                    Generate("ED4 package", cEdfPath,
                        () => Generate_ED4_CDF.CreateED4Package(mcxs, EDFUtils.GetEDFDeviceSpecificTag(mcxData, "MODEL"), pathAGF) ? 1 : -1);
            }
            if (gw.EnableBACnetFileSaving)
            {
                // The temporary file is finished (CRC filled in) after the compile script has run.
                FieldServerConfigurationFilename fsName = new FieldServerConfigurationFilename(pathAGF + "\\BACnet");
                Generate("BACnet configuration", fsName.folder, () =>
                {
                    new FieldServerConfiguration(mcxData, new FieldServerTempConfigurationFilename(fsName).ToString()).Generate();
                    return 1;
                });
            }
            return iResult;
        }
    }
}
