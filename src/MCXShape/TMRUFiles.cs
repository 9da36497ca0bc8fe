using System.Collections.Generic;

namespace MCXShape
{
    /// <summary>
    /// The most recently used project files, newest first.
    /// </summary>
    public class TMRUFiles
    {
        const int MaxFiles = 10;
        public List<string> Files = new List<string>();

        public void AddFile(string fileName)
        {
            Files.Remove(fileName);
            Files.Insert(0, fileName);
            if (Files.Count > MaxFiles) Files.RemoveRange(MaxFiles, Files.Count - MaxFiles);
        }
    }
}
