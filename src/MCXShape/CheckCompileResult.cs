using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Drawing;

using LandeTec;

namespace MCXShape
{
    /// <summary>
    /// Class for provide to valorize all param in the structure of frmCheckCompileResult for check result compilation.
    /// </summary>
    public class Tbininfo
    {
        /// <summary>
        /// Fields are public so XmlSerializer can fill them from the bininfo element of app.pk.sym.
        /// </summary>
        public string	binfile;  
        public int		PersistentSize;
        public int		RamSize;
        public int		RomSize;
        public int      Rom0Size;
        public int		PKSize;

        public int      UI_PersistentSize;
        public int      UI_RamSize;
        public int      UI_RomSize;
    }
    /// <summary>
    /// Mcx compilation result class
    /// </summary>
    public class mcxpackage
    {
        public Tbininfo    bininfo   = new Tbininfo();
    }
    /// <summary>
    /// Check compilation result class
    /// </summary>
    internal class CheckCompileResult
    {
        /// <summary>
        /// Procedure for reading the Size tag for valorizating Flash and E2prom size.
        /// </summary>
        /// <param name="curCompilePath">Path of the compiled BIN file.</param>
        /// <param name="valPKSize">Flash value of pk size.</param>
        /// <param name="valRom">Flash value.</param>
        /// <param name="valRom0">Flash value.</param>
        /// <param name="valE2prom">E2Prom value.</param>
        /// <param name="valRam">Ram value.</param>
        /// <param name="valRomMMI">Flash value for mmi in megaframe.</param>
        /// <param name="valE2promMMI">E2Prom for mmi size.</param>
        /// <param name="valRamMMI">Ram value for mmi.</param>
        private void Get_Flash_E2prom_Ram_FromPackage(string curCompilePath, out int valPKSize, out int valRom, out int valRom0, out int valE2prom, out int valRam, out int valRomMMI, out int valE2promMMI, out int valRamMMI)
        {
            string sxmlPath = String.Empty; 
            mcxpackage    packageInfo = new mcxpackage();
            
            valPKSize = 0;
			valRom = 0;
			valRom0 = 0;
			valE2prom = 0;
			valRam = 0;
			valRomMMI = 0;
			valE2promMMI= 0;
			valRamMMI = 0;


			// All outputs stay zero when the symbol file is absent, and no message is shown in
			// that case, so the dialog then reports zero usage.
			sxmlPath = curCompilePath + @"\app.pk.sym";
			
			if ( !UsefulFunctions.FileExist(sxmlPath) )
            {
                return;
            }
            
            XmlTextReader xD = null;

            try
            {
                xD = new XmlTextReader(sxmlPath);
                // A null resolver stops the reader from fetching external DTDs or entities
                // referenced by the file.
                xD.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(mcxpackage));
                // If the root element does not match mcxpackage, an error is shown and the outputs
                // keep their zero values.
                if (serializer.CanDeserialize(xD))
                {
                    packageInfo = ( mcxpackage) serializer.Deserialize(xD);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("File " + sxmlPath + " not found or not compatible!", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
            }
            catch (FileNotFoundException)
            {
                System.Windows.Forms.MessageBox.Show("File " + sxmlPath + "  not found", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return;
            }
            finally
            {
                // The reader is created first inside the try, so if its construction throws, xD is
                // still null when this line runs.
                xD.Close(); //Always close a file handle when finished
            }

            // Fields absent from the XML keep their int default of zero after deserialization.
            valPKSize = packageInfo.bininfo.PKSize;
			valRom = packageInfo.bininfo.RomSize;
			valRom0 = packageInfo.bininfo.Rom0Size;
			valE2prom = packageInfo.bininfo.PersistentSize;
			valRam = packageInfo.bininfo.RamSize;
			valRomMMI = packageInfo.bininfo.UI_RomSize;
			valE2promMMI = packageInfo.bininfo.UI_PersistentSize;
			valRamMMI = packageInfo.bininfo.UI_RamSize;

        }

        /// <summary>
        /// Procedure for reading the Devices.ini file for valorizating the MMI available value.
        /// </summary>
        /// <param name="curDeviceIniPath">Path of the compiled Device.ini file.</param>
        /// <param name="avFlashMMI">Available Flash value for MMI in megaframe.</param>
        /// <param name="avE2PromMMI">Available E2Prom value for MMI.</param>
        /// <param name="avRamMMI">Available RAM for MMI</param>
        private void GetMMIAvailableValueFromDeviceIni(string curDeviceIniPath, out int avFlashMMI, out int avFlashMMIv1, out int avE2PromMMI, out int avE2PromMMIv1, out int avRamMMI, out int avRamMMIv1)
        {
            string sSection = string.Empty;
            string sValueName = string.Empty;

            // Each key falls back to the given default when the section or key is missing, so a
            // missing Devices.ini still yields limits, e.g. 168960 flash bytes for mmigrs2.
            TIniFile iniDevice = new TIniFile(curDeviceIniPath);

            sSection = "mmigrs2";
            sValueName = "rom";
            avFlashMMI = iniDevice.GetINIInt(sSection, sValueName, 168960);

            sValueName = "e2p";
            avE2PromMMI = iniDevice.GetINIInt(sSection, sValueName, 896);

            sValueName = "ram";
            avRamMMI = iniDevice.GetINIInt(sSection, sValueName, 6144);

            sSection = "mmigrs_256";
            sValueName = "rom";
            avFlashMMIv1 = iniDevice.GetINIInt(sSection, sValueName, 126976);

            sValueName = "e2p";
            avE2PromMMIv1 = iniDevice.GetINIInt(sSection, sValueName, 896);

            sValueName = "ram";
            avRamMMIv1 = iniDevice.GetINIInt(sSection, sValueName, 5120);
        } 
		
		/// <summary>
		/// Procedure for provide to valorize all param in the structure of frmCheckCompileResult for check result compilation.
		/// </summary>
		/// 
        /// <param name="curWorkDirectory">Path of the current working directory.</param>
        /// <param name="curCompilePath">Path where are packaged the curent compiled application.</param>
        /// <param name="mainName">Name of the application ( don't use the os method path.GetFileName(sFilePath), not useful in Compact Framework).</param>
        /// <param name="uiName">Name of the MMI ( don't use the os method path.GetFileName(sFilePath), not useful in Compact Framework).</param>
        /// <param name="mcxModel">MCX model ( mcx100HW, mcx100HWv1... ).</param>
		public void CheckCompileResultProcedure( string curWorkDirectory, string curCompilePath, string mainName, 
			                                     string uiName, string mcxModel, List<DeviceSettings> deviceList)
		{
			// Search order is App, Bin, MykFiles, then the compile root; the first existing app.pk
			// wins, and if none exists the last candidate is kept so the Exists test below fails.
			string sAppPackagePath = curCompilePath + @"\App\app.pk";

			if (!UsefulFunctions.FileExist(sAppPackagePath))
				sAppPackagePath = curCompilePath + @"\Bin\app.pk";
			
			if (!UsefulFunctions.FileExist(sAppPackagePath))
				sAppPackagePath = curCompilePath + @"\MykFiles\app.pk";

			if (!UsefulFunctions.FileExist(sAppPackagePath))
				sAppPackagePath = curCompilePath + @"\app.pk";

			FileInfo sAppPackageInfo = new FileInfo( sAppPackagePath );
			
			if ( sAppPackageInfo.Exists )
			{
				int             intAvPKSize   = 0;
				int				intAvRom      = 0;
				int 			intAvE2prom   = 0;
				int 			intAvRam      = 0;

				int				valRomMMIv2, valE2promMMIv2, valRamMMIv2,
					            valRomMMIv1, valE2promMMIv1, valRamMMIv1;
				int             valPKSize, valRom, valRom0, valE2prom, valRam,
					            valRomMMI, valE2promMMI, valRamMMI;
				int             valRomToCheck;

				//Get Mmi availables values
				GetMMIAvailableValueFromDeviceIni( curWorkDirectory + @"\Devices.ini", 
												   out valRomMMIv2, out valRomMMIv1, 
												   out valE2promMMIv2, out valE2promMMIv1,
												   out valRamMMIv2, out valRamMMIv1);
									
				//Get the informations about compiled file.
				Get_Flash_E2prom_Ram_FromPackage( 
                    sAppPackageInfo.DirectoryName, 
					out valPKSize,            
					out valRom, out valRom0, out valE2prom, out valRam, 
					out valRomMMI, out valE2promMMI, out valRamMMI);

				// These three models are checked against Rom0Size; every other model uses RomSize.
				// The comparison ignores case.
				if ( (mcxModel.ToLower() == "mcx20b") || 
					 (mcxModel.ToLower() == "mcx15b") ||
					 (mcxModel.ToLower() == "mcx08m")  )
				{
					valRomToCheck = valRom0;
				}
				else
				{
					valRomToCheck = valRom;
				}

                string sDevice = mcxModel;

				// The model string is compared exactly here, unlike the case-insensitive ROM
				// choice above, so a model differing only in case gets no limits and every
				// available value stays zero.
				int deviceIndex = deviceList.FindIndex(r => (r.Code == sDevice));
				if (deviceIndex >= 0)
				{
					intAvPKSize = deviceList[deviceIndex].PkFileMaxLength;
					intAvE2prom = deviceList[deviceIndex].E2Prom;
					intAvRam = deviceList[deviceIndex].AvailableRAM;
					intAvRom = deviceList[deviceIndex].AvailableROM;
				}

                frmCheckSize f = new frmCheckSize(sDevice, 
					valPKSize, valE2prom, valRam,
                    valRomToCheck,
                    intAvPKSize, intAvE2prom, intAvRam, intAvRom,
                    valRomMMI, valE2promMMI, valRamMMI,
					valRomMMIv2, valE2promMMIv2, valRamMMIv2,
					valRomMMIv1, valE2promMMIv1, valRamMMIv1
					);
				f.ShowDialog();
			}
			else
			{
				MessageBox.Show("Attention please: packaged file not found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			
		}		
    }
}
