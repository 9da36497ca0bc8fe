/*
 * Edits EDF group names in a grid. Column 1 holds the name. Boolean column 4 is true when the name
 * is stored as typed and false when it is stored wrapped in parentheses. Renaming a group rewrites
 * EDFGroup on every parameter in mcxData.ParamList that held the old name.
 */
using System;
using System.Windows.Forms;

namespace MCXShape
{
  public class TEditListFnEDFGroups : TEditListFn
  {
    public override object CreateNewItem(DataGridView grd)
    {
      return "Group #" + grd.RowCount;
    }

    public override object LoadDataFromRow(DataGridViewRow row, object o)
    { 
      bool WithinParentheses = (bool)row.Cells[4].Value;
      string group = (string)row.Cells[1].Value;

      // For example, "Temp" with the flag false is stored as "(Temp)", while a name that already
      // starts with "(" and ends with ")" is kept as it is.
      if (!WithinParentheses && !string.IsNullOrEmpty(group) )
      {   
        //Add parentheses 
        if (!group.StartsWith("(") || !group.EndsWith(")"))
          group = "(" + group + ")";
      }
      
      // check if this group was changed.
      if (o != null)  //object prev
      {
        string prevgroup = (string)o; 
        // An empty old or new name skips the rename, so parameters are never moved to or from an
        // empty group.
        if (prevgroup != null && prevgroup != "" && group != null && group != "")
        {
          foreach (Parameter p in mcxData.ParamList)
          {
            if (p.EDFGroup == prevgroup)
              p.EDFGroup = group;
          }
        }
      
      }
     
      return group;
    }


    public override void LoadDataInRow(DataGridViewRow row, object o) 
    {
      string group = (string)o;
      // With Length > 3, "(A)" keeps its parentheses and is shown with the flag true, while "(AB)"
      // is shown as "AB" with the flag false.
      if (group.StartsWith("(") && group.EndsWith(")") && group.Length > 3) 
      {
        group = group.Substring(1,group.Length -2);   //remove first and last parenthesis
        row.Cells[4].Value = false;
      }
      else
        row.Cells[4].Value = true;
      row.Cells[1].Value = group;
    }



  }
}
