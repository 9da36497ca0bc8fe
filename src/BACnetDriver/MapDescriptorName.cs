/*
 * Composes a map descriptor name from the SMD prefix, the category, the node name and the label,
 * joined by underscores. For example, PA, 01 and SEt give SMD_PA_01_SEt, with the label's case
 * kept as given.
 */
using static Providers.CSV;

namespace BACnetDriver
{
	public class MapDescriptorName
	{
		private const            string prefix = "SMD";
		private const char       fieldSeparator = '_';
        private readonly string  mapDescriptionCategory;
        private readonly string  nodeName;
        private readonly string  label;

        public MapDescriptorName(string mapDescriptionCategory, string nodeName, string label)
        {
            this.mapDescriptionCategory = mapDescriptionCategory;
            this.nodeName               = nodeName;
            this.label                  = label;
        }


		public override string ToString()
		{
			return new Row(fieldSeparator).Get(new string[] { prefix,  mapDescriptionCategory, nodeName, label });
		}
	}
}
