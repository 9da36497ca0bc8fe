/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */
using NPOI.SS;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// One worksheet of an opened workbook.
    /// </summary>
    public class Worksheet : _Worksheet
    {
        private readonly Workbook m_Workbook;
        private readonly ISheet m_Sheet;

        internal Worksheet(Workbook workbook, ISheet sheet)
        {
            m_Workbook = workbook;
            m_Sheet = sheet;
        }

        /// <summary>
        /// All cells of the sheet; Cells[row, column] is 1-based.
        /// </summary>
        public Range Cells
        {
            get
            {
                SpreadsheetVersion version = m_Sheet.Workbook.SpreadsheetVersion;
                return new Range(m_Workbook, m_Sheet, 1, 1, version.MaxRows, version.MaxColumns);
            }
        }
    }
}
