/*
 * Edits a caller-supplied List<TProductCodeInfo> in a grid running in virtual mode. The grid
 * stores no values: it asks grd_CellValueNeeded for each cell and passes edits to
 * grd_CellValuePushed, which writes straight into the list objects. The caller must assign lst,
 * directly or through SetData, and ProjectPath before the form loads, because frm_Load reads
 * lst.Count and the picture column resolves paths against ProjectPath.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MCXShape.Views
{
    public partial class frmEditProductCodes : Form
    {
        public string ProjectPath;
        public List<TProductCodeInfo> lst;

        public frmEditProductCodes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The handlers are attached before RowCount is set, so the rows that assignment creates
        /// already fetch their values. Adding rows is off, so every row maps to a list item.
        /// </summary>
        private void frm_Load(object sender, EventArgs e)
        {
            grd.AutoGenerateColumns = false;
            grd.VirtualMode = true;

            grd.CellValueNeeded += new DataGridViewCellValueEventHandler(grd_CellValueNeeded);
            grd.CellValuePushed += new DataGridViewCellValueEventHandler(grd_CellValuePushed);
            grd.KeyDown += new KeyEventHandler(grd_KeyDown);

            grd.RowHeadersVisible = false;
            grd.AllowUserToDeleteRows = true;
            grd.AllowUserToAddRows = false;
            grd.AllowUserToResizeRows = false;
            grd.Refresh();
            grd.RowCount = lst.Count;
        }

        /// <summary>
        /// The extra row counted while AllowUserToAddRows is true is the grid's new-row
        /// placeholder; frm_Load later turns adding off and resets the count.
        /// </summary>
        public void SetData(List<TProductCodeInfo> DataSource)
        {
            lst = DataSource;
            if (lst == null)
                return;
            grd.RowCount = lst.Count + (grd.AllowUserToAddRows ? 1 : 0);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Columns are matched by reference, not position, so reordering columns does not change
        /// which field a cell shows.
        /// </summary>
        private void grd_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < lst.Count)
            {
                TProductCodeInfo item = lst[e.RowIndex];
                DataGridViewColumn column = grd.Columns[e.ColumnIndex];
                if (object.ReferenceEquals(column, colProductCode)) e.Value = item.ProductCode;
                else if (object.ReferenceEquals(column, colDescr)) e.Value = item.ProductDescription;
                else if (object.ReferenceEquals(column, colImage)) e.Value = item.ProductImage;

            }
        }

        private void grd_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && e.RowIndex < lst.Count)
            {
                TProductCodeInfo item = lst[e.RowIndex];
                DataGridViewColumn column = grd.Columns[e.ColumnIndex];

                grd.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = null;

                // A non-string value makes the cast throw; the item is left unchanged and a
                // message box reports it.
                try
                {
                    if (object.ReferenceEquals(column, colProductCode)) item.ProductCode = (string)e.Value;
                    else if (object.ReferenceEquals(column, colDescr)) item.ProductDescription = (string)e.Value;
                    else if (object.ReferenceEquals(column, colImage)) item.ProductImage = (string)e.Value;
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid value", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// The picture column is never edited in place, because e.Cancel is always set; a file
        /// dialog picks the path instead. Path.Combine returns the second path unchanged when it is
        /// absolute, so stored absolute paths also open correctly.
        /// </summary>
        private void grd_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == colImage.Index)
            {
                OpenFileDialog dlg = new OpenFileDialog();
                dlg.Filter = "Image files|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tiff|All files|*.*";
                dlg.FilterIndex = 1;
                dlg.Title = "Select image...";

                string Filename = lst[e.RowIndex].ProductImage;
                if (!string.IsNullOrEmpty(Filename))
                {
                    Filename = System.IO.Path.GetFullPath(System.IO.Path.Combine(ProjectPath, lst[e.RowIndex].ProductImage));
                    dlg.InitialDirectory = System.IO.Path.GetDirectoryName(Filename);
                    dlg.FileName = System.IO.Path.GetFileName(Filename);
                }
                else
                    dlg.InitialDirectory = ProjectPath;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    Filename = System.IO.Path.GetFullPath(dlg.FileName);
                    // With ProjectPath "C:\proj" the base is "C:\proj\", so "C:\proj\img\a.png" is
                    // stored as "img\a.png"; a file outside keeps its full path.
                    string BasePath = ProjectPath.TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                    if (Filename.StartsWith(BasePath))
                        Filename = Filename.Substring(BasePath.Length);
                    lst[e.RowIndex].ProductImage = Filename;
                }
                dlg.Dispose();

                e.Cancel = true;
            }
        }

        /// <summary>
        /// Right-click makes the clicked cell current, so the context menu's Remove acts on that
        /// row.
        /// </summary>
        private void grd_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0)
            {
                if (e.Button == MouseButtons.Right)
                {
                    DataGridView dgv;
                    if (sender is DataGridView)
                    {
                        dgv = (DataGridView)sender;
                        DataGridViewCell c = dgv[e.ColumnIndex, e.RowIndex];
                        c.DataGridView.CurrentCell = c;
                    }
                }
            }
        }

        /// <summary>
        /// Only an explicit Yes deletes; the default button is Cancel.
        /// </summary>
        private void mnuDelete_Click(object sender, EventArgs e)
        {
            if (grd.ReadOnly)
                return;
            if (grd.CurrentRow == null)
                return;
            if (MessageBox.Show("Are you sure?", Application.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button3) != DialogResult.Yes)
                return;
            grd.SuspendLayout();
            lst.RemoveAt(grd.CurrentRow.Index);
            grd.RowCount = lst.Count;
            grd.ResumeLayout();
            grd.Refresh();
        }

        /// <summary>
        /// The new item ends up as the last row because adding through the grid is off.
        /// </summary>
        private void mnuAdd_Click(object sender, EventArgs e)
        {
            if (grd.ReadOnly)
                return;
            grd.SuspendLayout();
            lst.Add(new TProductCodeInfo());
            grd.RowCount = lst.Count;
            grd.CurrentCell = grd.Rows[grd.RowCount - 1].Cells[0];
            grd.ResumeLayout();
            grd.Refresh();
        }

        /// <summary>
        /// Delete with no modifier keys clears the current string cell to ""; in virtual mode that
        /// assignment reaches grd_CellValuePushed.
        /// </summary>
        private void grd_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.None && e.KeyCode == Keys.Delete)
            {
                e.SuppressKeyPress = true;
                try
                {
                    if (grd.CurrentRow != null && !grd.CurrentRow.ReadOnly && !grd.CurrentCell.ReadOnly && grd.CurrentCell.Value is string)
                        grd.CurrentCell.Value = "";
                }
                catch { }
            }
        }

    }
}
