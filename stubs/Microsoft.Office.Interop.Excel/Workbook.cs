/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */
using System;
using System.Globalization;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// An opened workbook, held in memory by NPOI (HSSF for .xls, XSSF for .xlsx) together with the
    /// path it is saved to.
    /// </summary>
    public class Workbook
    {
        private readonly IWorkbook m_Book;
        private bool m_ReadOnly;
        private string m_Path;
        private readonly DataFormatter m_Formatter;
        private IFormulaEvaluator m_Evaluator;

        internal Workbook(IWorkbook book, string path, bool readOnly)
        {
            m_Book = book;
            m_Path = path;
            m_ReadOnly = readOnly;
            // Cells show their text as Excel would in the culture in force when the file is opened.
            m_Formatter = new DataFormatter(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The worksheets of the workbook.
        /// </summary>
        public Sheets Worksheets
        {
            get { return new Sheets(this, m_Book); }
        }

        /// <summary>
        /// Writes the workbook back to the file it was opened from (or last saved as).
        /// </summary>
        public void Save()
        {
            if (m_ReadOnly)
                throw new IOException("'" + m_Path + "' was opened read-only and cannot be saved over.");
            Write(m_Path);
        }

        /// <summary>
        /// Writes the workbook to Filename, which then becomes the file Save writes to (also for a
        /// workbook opened read-only). The format follows the extension, and NPOI writes the
        /// workbook in the format it was read in, so only .xls (for an .xls workbook) or .xlsx
        /// (for an .xlsx workbook) can be written; other names, HTML among them, throw
        /// NotSupportedException. The other arguments are Excel's and do not apply here.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
                           object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode,
                           object ConflictResolution, object AddToMru, object TextCodepage,
                           object TextVisualLayout, object Local)
        {
            string path = (string)Filename;
            string extension = m_Book is HSSFWorkbook ? ".xls" : ".xlsx";
            if (!string.Equals(Path.GetExtension(path), extension, StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("This workbook can only be saved as a " + extension + " file: '" + path + "'.");
            Write(path);
            m_Path = path;
            m_ReadOnly = false;
        }

        /// <summary>
        /// Releases the workbook. With SaveChanges true it is saved first; the callers pass false.
        /// Filename and RouteWorkbook do not apply here.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
                Save();
            m_Book.Close();
        }

        /// <summary>
        /// The displayed text of a cell: its value formatted with the cell's number format, a
        /// formula's result, or "" for an empty or absent cell.
        /// </summary>
        internal string FormatCell(ICell cell)
        {
            if (cell == null)
                return "";
            if (m_Evaluator == null)
                m_Evaluator = m_Book.GetCreationHelper().CreateFormulaEvaluator();
            return m_Formatter.FormatCellValue(cell, m_Evaluator);
        }

        private void Write(string path)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                m_Book.Write(fs, false);
            }
        }
    }
}
