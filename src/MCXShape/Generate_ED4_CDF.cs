using System;
using System.Text;
using System.IO;
using LandeTec;
using System.Windows.Forms;
using MCXShape;

namespace MCXShape
{
    internal class Generate_ED4_CDF
    {


        public static bool CreateED4Package(ShapeInterface_v2 mcxs, string cEDFModel, string cOutputPath)
        {
            if (string.IsNullOrEmpty(cOutputPath)) cOutputPath = ".";
            // --- ED4 Creation -----
            string str = Path.Combine(GetStandardExeFolder(), "dvmcc.exe");
            string str2 = "-g -c VisibilityRules_main.c -o Visib.vr";

            string support_agf_path = @"..\support_agf.h";
            if (File.Exists(Path.Combine(cOutputPath, support_agf_path)) == false)
            {
                support_agf_path = "support_agf.h";
                if (File.Exists(Path.Combine(cOutputPath, support_agf_path)) == false)
                {
                    File.WriteAllText(Path.Combine(cOutputPath, "support_agf.h"), @"
                        #define BOOL unsigned char
                        #define true 1
                        #define TRUE 1
                        #define false 0
                        #define FALSE 0
                    ");

                }
            }

            File.WriteAllText(Path.Combine(cOutputPath, "VisibilityRules_main.c"), @"

                        #include ""sysdef.lib""
                        #include ""TAKSM850VarRequester.lib""

                        TAKSM850VarRequester ParamVal;


                        #include """ + support_agf_path + @"""   // this is not needed on new projects, but we leave it here for backward compatibility
                        #include ""AGF_Define4EDF.c""
                        #include ""AGF_Visibility4EDF.c""

                        void Main()
                        {
                            long id;
                            id = AKSM850_VisibilityRulesInterface(1);   // get the ID of the rule to be evaluated

                            long ret;
                            ret = CheckVisibilityRules(id);
                            AKSM850_VisibilityRulesInterface(2, ret);     // set the response value
                        }

                        ");


            int result;
            if (Program.CommandLineMode)
            {
                result = BatchAutomation.RunCommand(str, str2, cOutputPath, -1);
                if (result >= 2) return false;
            }
            else
            {
                TCmdConsoleForm commandConsole = new TCmdConsoleForm();
                result = commandConsole.Run(str, str2, cOutputPath, -1);

                if (result >= 2)
                {
                    commandConsole.WaitFormClose();
                    return false;
                }
                else
                {
                    commandConsole.Close();
                }
            }
            if (result < 0)
                return false;
            BatchAutomation.DeleteDir(Path.Combine(cOutputPath, "temp_zip"));
            Directory.CreateDirectory(Path.Combine(cOutputPath, "temp_zip"));
            File.Copy(cOutputPath + @"\Visib.vr", cOutputPath + @"\temp_zip\Visib.vr");
            File.Copy(cOutputPath + @"\ADAP-KOOL\edf\Info.txt", cOutputPath + @"\temp_zip\Info.txt");
            File.Copy(cOutputPath + @"\ADAP-KOOL\edf\edffile.ed3", cOutputPath + @"\temp_zip\edffile.ed3");


            ZipArchive zipArchive = new ZipArchive();
            zipArchive.CreateZip(cOutputPath + @"\ADAP-KOOL\edf\" + cEDFModel + ".ed4", Path.Combine(cOutputPath, "temp_zip"), null);

            foreach (TProductCodeInfo iInfo in mcxs.GetProductCodes())
            {
                if (string.IsNullOrEmpty(iInfo.ProductCode)) continue;
                string cDescription;
                if (string.IsNullOrEmpty(iInfo.ProductDescription))
                    cDescription = mcxs.Description;
                else
                    cDescription = iInfo.ProductDescription;

                string[] asResult = File.ReadAllLines(cOutputPath + @"\temp_zip\edffile.ed3", Encoding.UTF8);
                for (int i = 0; i < asResult.Length; i++)
                    if (asResult[i].StartsWith("<MODEL> "))
                    {
                        asResult[i] = "<MODEL> " + iInfo.ProductCode;
                        break;
                    }
                File.WriteAllLines(cOutputPath + @"\temp_zip\edffile.ed3", asResult, Encoding.UTF8);

                asResult = File.ReadAllLines(cOutputPath + @"\ADAP-KOOL\edf\Info.txt", Encoding.UTF8);
                for (int i = 0; i < asResult.Length; i++)
                {
                    if (asResult[i].StartsWith("<MODEL>"))
                    {
                        asResult[i] = "<MODEL>" + iInfo.ProductCode;
                    }
                    else if (asResult[i].StartsWith("<INFO>"))
                    {
                        asResult[i] = asResult[i].Replace("(" + cEDFModel + ") ", "(" + iInfo.ProductCode + ") ");
                    }
                }
                File.WriteAllLines(cOutputPath + @"\temp_zip\Info.txt", asResult, Encoding.UTF8);

                zipArchive.CreateZip(cOutputPath + @"\ADAP-KOOL\edf\" + iInfo.ProductCode + ".ed4", Path.Combine(cOutputPath, "temp_zip"), null);
            }

            BatchAutomation.DeleteDir(Path.Combine(cOutputPath, "temp_zip"));
            File.Delete(cOutputPath + @"\VisibilityRules_main.c");
            File.Delete(cOutputPath + @"\Visib.vr");
            File.Delete(cOutputPath + @"\Visib.vr.sym");

            if (!Error)
                return true;

            return false;
        }


        public static bool CreateCDFPackage(ShapeInterface_v2 mcxs, string cOutputPath)
        {
            if (string.IsNullOrEmpty(cOutputPath)) cOutputPath = ".";
            // --- CDF creation -----
            string cAppName = mcxs.AppName;
            string cTargetPath_Temp = Path.Combine(cOutputPath, "ADAP-KOOL\\cdf");
            BatchAutomation.DeleteDir(cTargetPath_Temp);
            if (!ProcessCDF(mcxs, cTargetPath_Temp))
                return false;

            if (Directory.Exists(cTargetPath_Temp))
            {
                ZipArchive zipArchive = new ZipArchive();
                zipArchive.CreateZip(cOutputPath + @"\ADAP-KOOL\edf\" + cAppName + ".cdf", cTargetPath_Temp, null);
                return true;
            }
            return false;
        }

        private static bool ProcessCDF(ShapeInterface_v2 mcxs, string cOutputPath)
        {
            GenerateCDF g = new GenerateCDF();
            g.Generate(mcxs);
            Utils.EnsurePathExist(cOutputPath);
            g.SaveOutputFiles(cOutputPath);
            return true; 
        }



        private static string GetStandardExeFolder()
        {
            string installFolder = TProgramInfo.GetAppExeFolder();
            return installFolder;
        }

        private static bool Error = false;

    }
}
