/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The Excel session as the callers hold it (created as ApplicationClass).
    /// </summary>
    public interface Application
    {
        /// <summary>
        /// The workbooks of this session; Open loads one.
        /// </summary>
        Workbooks Workbooks { get; }

        /// <summary>
        /// Ends the session.
        /// </summary>
        void Quit();
    }
}
