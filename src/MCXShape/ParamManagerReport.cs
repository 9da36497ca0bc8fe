/*
 * Turns the project's menu tree into McxsReportParam rows for the parameter report. The
 * constructor walks RootMenu depth first and adds a heading row for each menu whose first child is
 * a listed parameter, then one row per listed parameter. Report type 4 lists only status variables
 * and any other type only the others; type 0 is the layout without the Modbus address column, so
 * its rows leave that column empty. GetParameters then hands out the list.
 */
using System;
using System.Collections.Generic;

namespace MCXShape
{
    public class ParamManagerReport
    {
        private List<McxsReportParam> m_parameters;
        private List<string> m_TextValueList;
        private MCXShapeData m_mcxData;
        private byte m_reportType;

        /// <summary>
        /// reportMode is accepted for the caller's sake and does not change the rows.
        /// </summary>
        public ParamManagerReport(ShapeInterface_v2 mcxs, byte reportMode, byte reportType)
        {
            m_parameters = new List<McxsReportParam>();
            m_mcxData = mcxs.mcxData;
            m_reportType = reportType;
            // Built before the walk, because it numbers the enums shown in the unit column.
            m_TextValueList = UsefulFunctions.GetTextValueListFromParameters(m_mcxData);

            foreach (TUIMenuItem childMenu in mcxs.RootMenu.SubItems)
                AddItem(childMenu);
        }

        /// <summary>
        /// Type 4 keeps only status variables and every other type keeps only the others.
        /// </summary>
        private bool IsListed(TUIMenuItem m)
        {
            if (m_reportType == 4)
                return m.Param.StatusVarSelected;
            return !m.Param.StatusVarSelected;
        }

        /// <summary>
        /// Appends the rows of a menu (heading, then its children in order) or of a parameter.
        /// Items that are neither add nothing.
        /// </summary>
        private void AddItem(TUIMenuItem m)
        {
            if (m.IsMenu && m.SubItems != null)
            {
                // As in the variable report, the heading depends only on the first child.
                if (m.SubItems.Count > 0 && m.SubItems[0].IsParam && IsListed(m.SubItems[0]))
                {
                    string desc = m.Menu.Description;
                    if (m.Parent != null && m.Parent.Menu != null && !string.IsNullOrEmpty(m.Parent.Menu.Description))
                        desc = m.Parent.Menu.Description + " > " + m.Menu.Description;
                    m_parameters.Add(new McxsReportParam(m.Menu.Label, desc, "", "", "", "", "", "", ""));
                }

                foreach (TUIMenuItem subItem in m.SubItems)
                    AddItem(subItem);
                return;
            }

            if (!m.IsParam || !IsListed(m))
                return;

            // RW 0 is shown as "RW" and 1 as "Read"; any other value leaves the column empty.
            string srw = string.Empty;
            if (m.Param.RW == 0)
                srw = "RW";
            else if (m.Param.RW == 1)
                srw = "Read";

            string unit = m.Param.Unit;
            string defaultValue = m.Param.DefaultValue;
            if (!string.IsNullOrEmpty(m.Param.TextValues))
            {
                // Parameters sharing one TextValues string share one enum number, the 1-based
                // position of that string in m_TextValueList ("Enum 3"), as in the enum report.
                int ind = m_TextValueList.FindIndex(itemString => itemString == m.Param.TextValues);
                if (ind >= 0)
                    unit = "Enum " + (ind + 1).ToString();

                // The default is shown as "value - text" when the enum has that value.
                string enumName;
                List<TEnumItem> tValues = UsefulFunctions.GetSplitListEnum(m.Param.TextValues, m_mcxData, out enumName);
                int defPar = m.DefaultInt;
                int indDef = tValues.FindIndex(itemEnum => itemEnum.Value == defPar);
                if (indDef >= 0)
                    defaultValue = tValues[indDef].Value.ToString("0") + " - " + tValues[indDef].Name;
            }

            // Symbolic limits (names of other variables) are shown as written.
            string min = m.DynamicMin ?? m.Min.ToString();
            string max = m.DynamicMax ?? m.Max.ToString();

            // Read and write access levels, as in the "Level (R-W)" grid column.
            string level = m.AccLevelR.ToString() + "-" + m.AccLevelW.ToString();

            string address = string.Empty;
            if (m_reportType != 0)
                address = m.Param.ModbusIndex.ToString("0");

            m_parameters.Add(new McxsReportParam(m.Label, m.Description, min, max, defaultValue, unit, srw, level, address));
        }

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public List<McxsReportParam> GetParameters()
        {
            return m_parameters;
        }
    }
}
