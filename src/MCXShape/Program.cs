using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LandeTec;

namespace MCXShape
{
    static class Program
    {
        public static string ProgramVer;
        public static string ProgramShortVer;
        public static string ProgramName = "MCXShape";
        public static CultureInfo OriginalCurrentCulture = CultureInfo.CurrentCulture;
        public static bool IsRunningIntoDesign = false;
        public static bool RunningAsDeveloper = false;
        public static bool CommandLineMode = false;
        public static bool EnableSaveAfterConversion = false;
        public static bool HideStatusVar = false;
        public static bool HideParamOnMenuTree = false;
        public static TGlobalConfig GlobalConfig = new TGlobalConfig();

        /// <summary>
        /// The user's settings file, kept per user.
        /// </summary>
        static string GlobalConfigFile
        {
            get { return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ProgramName), "MCXShapeGlobalConfig.xml"); }
        }

        static Program()
        {
            Version v = typeof(Program).Assembly.GetName().Version;
            ProgramVer = v.Major + "." + v.Minor.ToString("00") + "." + v.Build.ToString("00");
            ProgramShortVer = v.Major + "." + v.Minor.ToString("00");
        }

        /// <summary>
        /// The command line names at most a project file to open; the program has no switches.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            OriginalCurrentCulture = Thread.CurrentThread.CurrentCulture;

            GlobalConfig = Utils.LoadXMLParams<TGlobalConfig>(GlobalConfigFile, new TGlobalConfig());
            // The EDF tag lists, for the dialogs that list them before any tag is looked up.
            EDFUtils.LoadOpenXmlTagList();

            frmOne f = new frmOne();
            f.args = args;
            Application.Run(f);

            Utils.EnsureFilePathExist(GlobalConfigFile);
            Utils.SaveXMLParams(GlobalConfigFile, GlobalConfig);
            return f.RetCode;
        }
    }
}
