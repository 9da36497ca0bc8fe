/*
 * Describes one tag: its name, descriptions, value kind, enumeration list and category.
 */
using System;
using System.Windows.Forms;

namespace MCXShape
{
    public class TOpenXmlTagItem
    {
        public string TagName;
        public string TagDescr;
        public int TagType; //0 - explicit text; 1 - enum
        public int AvailableInEDFFormat;//[01]
        public string TagDetailedDescr;
        public String TagEnum; //for TagType==1 enumeration list Abbr1|Abbr2....
        public Int32 ApplyToCategory = -1;
        /// <summary>
        /// String conversion, such as list display, shows only the tag's name.
        /// </summary>
        public override string ToString()
        {
            return TagName;
        }
    }    
}
