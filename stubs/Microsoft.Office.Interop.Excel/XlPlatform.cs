/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The platform a text file comes from (an argument of Workbooks.Open); only the member MCXShape uses, with Excel's value.
    /// </summary>
    public enum XlPlatform
    {
        xlWindows = 2
    }
}
