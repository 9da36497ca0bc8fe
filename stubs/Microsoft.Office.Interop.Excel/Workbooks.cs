/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The workbooks of a session.
    /// </summary>
    public class Workbooks
    {
        internal Workbooks()
        {
        }

        /// <summary>
        /// Loads the .xls or .xlsx file Filename into memory and returns it as a workbook. Only
        /// Filename and ReadOnly are used: a workbook opened with ReadOnly true cannot be saved
        /// over its file. The other arguments are Excel's and do not apply here.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
                             object Password, object WriteResPassword, object IgnoreReadOnlyRecommended,
                             object Origin, object Delimiter, object Editable, object Notify,
                             object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            IWorkbook book;
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                book = WorkbookFactory.Create(fs, false);
            }
            return new Workbook(book, Filename, ReadOnly is bool && (bool)ReadOnly);
        }
    }
}
