using System.Collections.Generic;
using LandeTec;

namespace MCXShape
{
    /// <summary>
    /// The user's settings, kept across sessions (Program.GlobalConfig).
    /// </summary>
    public class TGlobalConfig
    {
        public TMRUFiles MRUFiles = new TMRUFiles();
        public bool ShowMLColumn = true;
        public bool ShowLockedParameters = false;
        public bool ShowCompileResult = true;
        public List<string> ParamsHiddenColumns = new List<string>();
        public TSaveWindowPosition EDFMenuEditWindowPos = new TSaveWindowPosition();
    }
}
