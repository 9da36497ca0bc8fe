/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The worksheet interface that callers cast a Worksheet to.
    /// </summary>
    public interface _Worksheet
    {
        /// <summary>
        /// All cells of the sheet; Cells[row, column] is 1-based.
        /// </summary>
        Range Cells { get; }
    }
}
