/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The worksheets of a workbook, looked up by name or by 1-based position.
    /// </summary>
    public class Sheets
    {
        /// <summary>
        /// The error Excel reports for a sheet that is not there (DISP_E_BADINDEX).
        /// </summary>
        private const int DISP_E_BADINDEX = unchecked((int)0x8002000B);

        private readonly Workbook m_Workbook;
        private readonly IWorkbook m_Book;

        internal Sheets(Workbook workbook, IWorkbook book)
        {
            m_Workbook = workbook;
            m_Book = book;
        }

        /// <summary>
        /// The Worksheet named Index (a string) or at 1-based position Index (an int). A sheet that
        /// is not there throws COMException, as Excel does.
        /// </summary>
        [IndexerName("_Default")]
        public object this[object Index]
        {
            get { return get_Item(Index); }
        }

        /// <summary>
        /// The Worksheet named Index (a string) or at 1-based position Index (an int). A sheet that
        /// is not there throws COMException, as Excel does.
        /// </summary>
        public object get_Item(object Index)
        {
            ISheet sheet = null;
            if (Index is string)
                sheet = m_Book.GetSheet((string)Index);
            else if (Index is int && (int)Index >= 1 && (int)Index <= m_Book.NumberOfSheets)
                sheet = m_Book.GetSheetAt((int)Index - 1);
            if (sheet == null)
                throw new COMException("Invalid index: no sheet " + Index + ".", DISP_E_BADINDEX);
            return new Worksheet(m_Workbook, sheet);
        }
    }
}
