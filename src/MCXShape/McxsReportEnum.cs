/*
 * Builds the rows of a report's enum pages from shape data. The EnumReport constructor does all
 * the work: each text-value list taken from the parameters becomes a header row named "Enum n",
 * with its function name in parentheses when there is one, followed by one row per item holding
 * the item's value and name. GetEnums then hands back that flat row list, and McxsReportEnum is
 * the read-only row type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MCXShape
{
	/// <summary>
	/// Used for generate the enum pages on the report
	/// </summary>
	public class McxsReportEnum
    {
        private string m_Code;
        private string m_Value;
        private string m_Description;

		/// <summary>
		/// Header rows fill code and description with an empty value, while item rows leave code
		/// empty and fill value and the item name.
		/// </summary>
		public McxsReportEnum(string code, string value, string desc)
		{
            m_Code = code;
            m_Value = value;
            m_Description = desc;
		}

        public string Code {
            get { return m_Code; }
        }
        public string Value {
            get { return m_Value;  }
        }
        public string Description {
            get { return m_Description; }
        }

    }

    public class EnumReport
    {
        private List<string> m_TextValueList;
        private List<McxsReportEnum> m_enums;

        public EnumReport(MCXShapeData mcxDataReport)
        {
            m_enums = new List<McxsReportEnum>();

            //First clear the array
            m_enums.Clear();
            //Then fill the array with Enums
            m_TextValueList = UsefulFunctions.GetTextValueListFromParameters(mcxDataReport);
            McxsReportEnum mcxReportEnum;
            int id = 0; 
            // Numbering is 1-based and follows list order, so the third text-value list becomes
            // "Enum 3" whether or not it yields items.
            foreach (string Enum in m_TextValueList)
            {   //One Enum
                // Enumerator name = Enum x where x is an integer (starting from 1)
                // Only Enums and Functions have a name.
                string m_Code = "Enum " + (id + 1).ToString();
                string FunctionName = string.Empty;

                List<TEnumItem> SplitList = UsefulFunctions.GetSplitListEnum(Enum, mcxDataReport, out FunctionName);
                string m_Description = string.Empty;
                // An empty function name leaves the header description empty.
                if (FunctionName != string.Empty)
                {
                    m_Description = "(" + FunctionName + ")";
                }

                mcxReportEnum = new McxsReportEnum(m_Code, "", m_Description);
                this.m_enums.Add(mcxReportEnum);

                // The header row is already added, so an enum with no items still appears as a
                // lone header.
                if (SplitList.Count > 0)
                {
                    for (int i = 0; i < SplitList.Count; i++)
                    {
                        string m_Value = SplitList[i].Value.ToString();
                        string m_Text = SplitList[i].Name;
                        mcxReportEnum = new McxsReportEnum("", m_Value, m_Text);
                        this.m_enums.Add(mcxReportEnum);
                    }
                }

                id++;
            }                      
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller alter this report's
        /// rows.
        /// </summary>
        public List<McxsReportEnum> GetEnums()
        {
            return this.m_enums;
        }
    }  
}
