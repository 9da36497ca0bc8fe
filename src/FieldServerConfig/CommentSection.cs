/*
 * Collects map description sections and serializes them in the order they were added. It also
 * writes comment lines prefixed with "// " to a text writer, including a fixed-width separator
 * line.
 */
using System.Collections.Generic;
using System.IO;

namespace FieldServerConfig
{
    public class MapDescriptionSectionComposer
    {
        private List<IMapDescriptionSection> mapDescriptionSectionList = new List<IMapDescriptionSection>();
        public void Add(IMapDescriptionSection mapDescriptionSection)
        {
            mapDescriptionSectionList.Add(mapDescriptionSection);
        }
        public void Serialize()
        {
            // Each section writes itself, and the composer adds nothing between sections.
            foreach(IMapDescriptionSection section in mapDescriptionSectionList)
            section.Serialize();
        }
        
    }

    public class Comment
    {
        private TextWriter outStreamer;
        readonly char separatorChar = '-';
        readonly int lineLength = 80;
        public Comment(TextWriter outStreamer)
        {
            this.outStreamer = outStreamer;
        }
        public void Write(string commentString)
        {
           outStreamer.WriteLine("// " + commentString);
        }
        public void Write(string[] commentStrings)
        {
            foreach (string commentString in commentStrings)
                outStreamer.WriteLine("// " + commentString);
        }
        public void Separator()
        {
            // Eighty dashes, so with the "// " prefix the written line is 83 characters before the
            // newline.
            string line = new string(separatorChar, lineLength);
            Write(line);
        }
    }
}
