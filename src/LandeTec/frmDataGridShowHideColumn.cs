/*
 * Lets the user choose which columns of a DataGridView are shown. Columns are known by Name.
 * SetHiddenColumn records the columns the program itself keeps hidden (those not visible at that
 * moment and not hidden by the user); they are never offered. SetUserHiddenColumns hides the
 * columns the user hid before (the saved HiddenColumns list). OpenForm shows a modal checked list
 * of the other columns, checked for visible ones; OK applies the checks to the grid and makes the
 * unchecked names the new HiddenColumns, which the caller saves (a List<string>, so it serialises
 * to XML as it is).
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LandeTec
{
	public class frmDataGridShowHideColumn : Form {
		private CheckedListBox m_lstColumns;
		private Button m_btnOk;
		private Button m_btnCancel;
		private List<string> m_HiddenColumns = new List<string>();
		private List<string> m_ProgramHiddenColumns = new List<string>();

		public frmDataGridShowHideColumn() {
			m_lstColumns = new CheckedListBox();
			m_btnOk = new Button();
			m_btnCancel = new Button();
			SuspendLayout();

			m_lstColumns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			m_lstColumns.CheckOnClick = true;
			m_lstColumns.IntegralHeight = false;
			m_lstColumns.Location = new Point( 12, 12 );
			m_lstColumns.Name = "lstColumns";
			m_lstColumns.Size = new Size( 236, 300 );
			m_lstColumns.TabIndex = 0;

			m_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_btnOk.DialogResult = DialogResult.OK;
			m_btnOk.Location = new Point( 92, 322 );
			m_btnOk.Name = "btnOk";
			m_btnOk.Size = new Size( 75, 23 );
			m_btnOk.TabIndex = 1;
			m_btnOk.Text = "OK";

			m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			m_btnCancel.DialogResult = DialogResult.Cancel;
			m_btnCancel.Location = new Point( 173, 322 );
			m_btnCancel.Name = "btnCancel";
			m_btnCancel.Size = new Size( 75, 23 );
			m_btnCancel.TabIndex = 2;
			m_btnCancel.Text = "Cancel";

			AcceptButton = m_btnOk;
			CancelButton = m_btnCancel;
			ClientSize = new Size( 260, 357 );
			Controls.Add( m_lstColumns );
			Controls.Add( m_btnOk );
			Controls.Add( m_btnCancel );
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmDataGridShowHideColumn";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Show/hide columns";
			ResumeLayout( false );
		}

		/// <summary>
		/// Names of the columns the user has hidden.
		/// </summary>
		public List<string> HiddenColumns {
			get { return m_HiddenColumns; }
		}

		/// <summary>
		/// Records the columns hidden now, other than the user's, as hidden by the program.
		/// </summary>
		public void SetHiddenColumn( DataGridView grd ) {
			m_ProgramHiddenColumns = new List<string>();
			foreach( DataGridViewColumn col in grd.Columns ) {
				if( !col.Visible && !m_HiddenColumns.Contains( col.Name ) ) {
					m_ProgramHiddenColumns.Add( col.Name );
				}
			}
		}

		/// <summary>
		/// Hides the columns named in saved and takes saved as HiddenColumns; null hides nothing.
		/// </summary>
		public void SetUserHiddenColumns( DataGridView grd, List<string> saved ) {
			m_HiddenColumns = ( saved != null ) ? new List<string>( saved ) : new List<string>();
			foreach( DataGridViewColumn col in grd.Columns ) {
				if( m_HiddenColumns.Contains( col.Name ) ) {
					col.Visible = false;
				}
			}
		}

		public void OpenForm( DataGridView grd ) {
			List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
			foreach( DataGridViewColumn col in grd.Columns ) {
				if( !m_ProgramHiddenColumns.Contains( col.Name ) ) {
					cols.Add( col );
				}
			}
			cols.Sort( ( a, b ) => a.DisplayIndex.CompareTo( b.DisplayIndex ) );

			m_lstColumns.Items.Clear();
			foreach( DataGridViewColumn col in cols ) {
				m_lstColumns.Items.Add( col.HeaderText, col.Visible );
			}

			if( ShowDialog( grd.FindForm() ) == DialogResult.OK ) {
				List<string> hidden = new List<string>();
				for( int i = 0; i < cols.Count; i++ ) {
					cols[i].Visible = m_lstColumns.GetItemChecked( i );
					if( !cols[i].Visible ) {
						hidden.Add( cols[i].Name );
					}
				}
				m_HiddenColumns = hidden;
			}
		}
	}
}
