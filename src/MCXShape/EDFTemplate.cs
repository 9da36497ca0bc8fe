using System;
using System.Collections.Generic;

namespace MCXShape
{
    /// <summary>
    /// Limits and counts of the ADAP-KOOL device description (EDF, ED3, ED4) of a project.
    /// </summary>
    public class EDFTemplate
    {
        /// <summary>
        /// The longest description written for a variable in the device description (the EDF
        /// language column of the parameter editor).
        /// </summary>
        public const int MaxDescriptionLength = 40;

        /// <summary>
        /// Name of the group that holds every variable. The parentheses mark it as a keyword:
        /// readers drop them for the text and hide the group.
        /// </summary>
        public const string EDFSpecialGroup_All = "(All)";

        /// <summary>
        /// Counts the variables the description of format iFormat (1 EDF, 2 EDF custom, 3 ED3,
        /// 4 ED4) would hold: the distinct parameters in the enabled menus under that format's
        /// menu (the name set in GatewayData, else MNU_EDF, MNU_ED3 or MNU_ED4) that are enabled
        /// and whose dependence holds in this configuration. 0 when the menu does not exist.
        /// </summary>
        public int CountVariablesInEDF(MCXShapeData mcxData, int iFormat)
        {
            string cMenuName = null;
            GatewayConfig gw = mcxData.GatewayData;
            if (iFormat <= 2)
                cMenuName = gw != null && !string.IsNullOrEmpty(gw.EDFMenuName) ? gw.EDFMenuName : "MNU_EDF";
            else if (iFormat == 3)
                cMenuName = gw != null && !string.IsNullOrEmpty(gw.ED3MenuName) ? gw.ED3MenuName : "MNU_ED3";
            else
                cMenuName = gw != null && !string.IsNullOrEmpty(gw.ED4MenuName) ? gw.ED4MenuName : "MNU_ED4";

            ShapeInterface_v2 mcxs = ShapeInterface_v2.LoadData(mcxData);
            TUIMenuItem menu = mcxs.GetItemByName(cMenuName);
            if (menu == null)
                return 0;
            List<string> vars = new List<string>();
            CollectVars(mcxData, menu, vars);
            return vars.Count;
        }

        /// <summary>
        /// Adds the names of the active parameters under mnu to vars, each once; disabled
        /// submenus are skipped with everything below them.
        /// </summary>
        private void CollectVars(MCXShapeData mcxData, TUIMenuItem mnu, List<string> vars)
        {
            if (mnu.SubItems == null)
                return;
            foreach (TUIMenuItem item in mnu.SubItems)
            {
                if (item.IsParam)
                {
                    if (item.Param.Enabled && UsefulFunctions.IsValidForDependence(mcxData, item.Param.Dependence)
                        && !vars.Contains(item.VariableName))
                        vars.Add(item.VariableName);
                }
                else if (item.IsMenu && item.Menu.Enabled)
                    CollectVars(mcxData, item, vars);
            }
        }
    }
}
