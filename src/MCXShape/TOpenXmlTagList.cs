/*
 * Holds tag items in one list, created empty with each instance.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MCXShape
{
    public class TOpenXmlTagList
    {
        public List<TOpenXmlTagItem> Tags = new List<TOpenXmlTagItem>();
    }
}
