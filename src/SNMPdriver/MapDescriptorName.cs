/*
 * Builds map descriptor names from the "SMD" prefix, the category, the node name and a parameter
 * label. The parts are joined by a Row whose field separator is an underscore.
 */
using static Providers.CSV;

namespace SNMPdriver
{
    public class MapDescriptorName
    {
        private const string prefix = "SMD";
        private readonly char fieldSeparator = '_';
        private readonly string mapDescriptionCategory;
        private readonly string nodeName;

        public MapDescriptorName(
            string mapDescriptionCategory,
            string nodeName)
        {
            this.mapDescriptionCategory = mapDescriptionCategory;
            this.nodeName = nodeName;
        }

        public string Get(string parameterLabel)
        {
            var row = new Row(fieldSeparator);
            return row.Get(new[] { prefix, mapDescriptionCategory, nodeName, parameterLabel });
        }
    }
}
