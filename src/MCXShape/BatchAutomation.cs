using System;
using System.Diagnostics;
using System.IO;

namespace MCXShape
{
    /// <summary>
    /// Runs outside programs and cleans up folders without any window, for the command-line mode.
    /// </summary>
    public static class BatchAutomation
    {
        /// <summary>
        /// Runs cExe with cArgs in cWorkDir and waits for it; its output goes to this program's
        /// console. iTimeoutMs -1 waits without limit. Returns the exit code, or -1 when the
        /// program cannot be started or is stopped at the timeout.
        /// </summary>
        public static int RunCommand(string cExe, string cArgs, string cWorkDir, int iTimeoutMs)
        {
            Process p = new Process();
            p.StartInfo.FileName = cExe;
            p.StartInfo.Arguments = cArgs;
            p.StartInfo.WorkingDirectory = cWorkDir;
            p.StartInfo.UseShellExecute = false;
            try
            {
                p.Start();
            }
            catch (Exception ex)
            {
                Console.WriteLine(cExe + ": " + ex.Message);
                return -1;
            }
            if (!p.WaitForExit(iTimeoutMs))
            {
                p.Kill();
                return -1;
            }
            return p.ExitCode;
        }

        /// <summary>
        /// Deletes the folder with everything in it; a missing folder is skipped.
        /// </summary>
        public static void DeleteDir(string cPath)
        {
            if (Directory.Exists(cPath))
                Directory.Delete(cPath, true);
        }
    }
}
