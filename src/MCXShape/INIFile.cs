using LandeTec;

namespace MCXShape
{
    /// <summary>
    /// Reads single values from an INI file such as Devices.ini. The file is read once, when the
    /// object is created; a missing file reads as empty, so Read returns its default.
    /// </summary>
    public class INIFile
    {
        private TIniFile m_Ini;

        public INIFile(string cFilePath)
        {
            FilePath = cFilePath;
            m_Ini = new TIniFile(cFilePath);
        }

        /// <summary>
        /// The path given to the constructor.
        /// </summary>
        public string FilePath { get; private set; }

        public string Read(string cSection, string cKey, string cDefault)
        {
            return m_Ini.GetINIString(cSection, cKey, cDefault);
        }
    }
}
