/*
 * Stand-in for Excel's interop (Microsoft.Office.Interop.Excel) over NPOI: only the members MCXShape
 * calls. Excel itself is not started; the workbooks are read and written by NPOI.
 */
using System;
using System.Globalization;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// A block of cells of a worksheet: m_Rows rows by m_Columns columns from the 1-based cell
    /// (m_Row, m_Column).
    /// </summary>
    public class Range
    {
        private readonly Workbook m_Workbook;
        private readonly ISheet m_Sheet;
        private readonly int m_Row;
        private readonly int m_Column;
        private readonly int m_Rows;
        private readonly int m_Columns;
        /// <summary>
        /// What Count gives for the ranges that Rows and Columns return; null for the cell count.
        /// </summary>
        private readonly int? m_Count;

        internal Range(Workbook workbook, ISheet sheet, int row, int column, int rows, int columns, int? count = null)
        {
            m_Workbook = workbook;
            m_Sheet = sheet;
            m_Row = row;
            m_Column = column;
            m_Rows = rows;
            m_Columns = columns;
            m_Count = count;
        }

        /// <summary>
        /// The one cell at RowIndex, ColumnIndex (1-based, counted from the range's first cell),
        /// as a Range. Setting it writes the value into that cell as Excel does: a string that
        /// starts with an apostrophe is stored as the text after it, another string that reads as
        /// a number (in the current culture) as that number, "" or null empties the cell, any
        /// other string is stored as text, and a number as a number.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            get
            {
                return new Range(m_Workbook, m_Sheet, m_Row + Convert.ToInt32(RowIndex) - 1,
                                 m_Column + Convert.ToInt32(ColumnIndex) - 1, 1, 1);
            }
            set
            {
                int rowIndex = m_Row + Convert.ToInt32(RowIndex) - 2;
                int columnIndex = m_Column + Convert.ToInt32(ColumnIndex) - 2;
                IRow row = m_Sheet.GetRow(rowIndex) ?? m_Sheet.CreateRow(rowIndex);
                ICell cell = row.GetCell(columnIndex) ?? row.CreateCell(columnIndex);

                string text = value as string;
                double number;
                if (value == null || text == "")
                    cell.SetCellType(CellType.Blank);
                else if (text == null)
                    cell.SetCellValue(Convert.ToDouble(value, CultureInfo.CurrentCulture));
                else if (text.StartsWith("'"))
                    cell.SetCellValue(text.Substring(1));
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out number))
                    cell.SetCellValue(number);
                else
                    cell.SetCellValue(text);
            }
        }

        /// <summary>
        /// The same cells; Cells[row, column] is 1-based from the range's first cell.
        /// </summary>
        public Range Cells
        {
            get { return new Range(m_Workbook, m_Sheet, m_Row, m_Column, m_Rows, m_Columns); }
        }

        /// <summary>
        /// The rows of the range; its Count is the number of rows.
        /// </summary>
        public Range Rows
        {
            get { return new Range(m_Workbook, m_Sheet, m_Row, m_Column, m_Rows, m_Columns, m_Rows); }
        }

        /// <summary>
        /// The columns of the range; its Count is the number of columns.
        /// </summary>
        public Range Columns
        {
            get { return new Range(m_Workbook, m_Sheet, m_Row, m_Column, m_Rows, m_Columns, m_Columns); }
        }

        /// <summary>
        /// The number (1-based) of the range's first column.
        /// </summary>
        public int Column
        {
            get { return m_Column; }
        }

        /// <summary>
        /// The number of cells, or of rows (for Rows) or columns (for Columns).
        /// </summary>
        public int Count
        {
            get { return m_Count ?? checked(m_Rows * m_Columns); }
        }

        /// <summary>
        /// The text the first cell shows (a string): its value in the cell's number format, a
        /// formula's result, or "" when the cell is empty.
        /// </summary>
        public object Text
        {
            get
            {
                IRow row = m_Sheet.GetRow(m_Row - 1);
                return m_Workbook.FormatCell(row == null ? null : row.GetCell(m_Column - 1));
            }
        }
    }
}
