/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.OpenXml4Net.Exceptions;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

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
        /// over its file. A file that is no workbook is opened as text, as Excel does: with Format 5
        /// (no delimiter), the one the callers pass, each line lands in the first column of one
        /// sheet named after the file. The other arguments are Excel's and do not apply here.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
                             object Password, object WriteResPassword, object IgnoreReadOnlyRecommended,
                             object Origin, object Delimiter, object Editable, object Notify,
                             object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            IWorkbook book;
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                try
                {
                    book = WorkbookFactory.Create(fs, false);
                }
                catch (InvalidFormatException)
                {
                    book = null;
                }
            }
            if (book == null)
            {
                book = new HSSFWorkbook();
                ISheet sheet = book.CreateSheet(WorkbookUtil.CreateSafeSheetName(Path.GetFileNameWithoutExtension(Filename)));
                string[] lines = File.ReadAllLines(Filename);
                for (int i = 0; i < lines.Length; i++)
                    if (lines[i].Length > 0)
                        sheet.CreateRow(i).CreateCell(0).SetCellValue(lines[i]);
            }
            return new Workbook(book, Filename, ReadOnly is bool && (bool)ReadOnly);
        }
    }
}
