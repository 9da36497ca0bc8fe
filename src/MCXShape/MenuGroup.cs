/*
 * Plain data record for one menu group: IDs, parent link, level, texts, index range, variable
 * name, visibility and per-language descriptions, with no behavior.
 */
using System.Collections.Generic;

namespace MCXShape
{
    internal class MenuGroup
    {
        public int MenuID;
        public string Label;
        public string Description;
        public int ParentID;
        public byte Level;
        public int CodeID;
        public string CodeDefine;
        public int StartIndex;
        public int EndIndex;
        public string VariableName;
        public string Visibility;

        public List<LanguageDescription> LanguageDescriptionList = new List<LanguageDescription>();
    }
}
