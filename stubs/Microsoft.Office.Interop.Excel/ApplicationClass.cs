/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The Excel session the callers create with new ApplicationClass().
    /// </summary>
    public class ApplicationClass : Application
    {
        private readonly Workbooks m_Workbooks = new Workbooks();

        /// <summary>
        /// The workbooks of this session; Open loads one.
        /// </summary>
        public Workbooks Workbooks
        {
            get { return m_Workbooks; }
        }

        /// <summary>
        /// There is no Excel process behind this session, so there is nothing to end. Each
        /// workbook is released by its own Close.
        /// </summary>
        public void Quit()
        {
        }
    }
}
