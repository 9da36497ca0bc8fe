/*
 * A small modal find box for a TreeView (TriStateTreeView included), a DataGridView or a ListBox.
 * Search(c) remembers the control in C, asks for the text and looks for it; SearchNext looks for
 * the same text again. The search starts just after the current item (the selected node in
 * depth-first order, the current cell in row-major order over visible rows and columns in display
 * order, the selected list item), or at the first item when nothing is current, and stops at the
 * end with a "not found" message; a match becomes the selected node, current cell or selected
 * item. SearchInItem decides whether an item matches: a case-insensitive substring test on the
 * node text, the cell's formatted value, or the object's text. The "Search all fields" check box
 * is shown while ShowSearchAll is true (the default); the base search does not read it,
 * subclasses that search more than the displayed text read it through SearchAllChecked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LandeTec
{
	public class frmSearch : Form {
		private Label m_lblText;
		private TextBox m_txtText;
		private CheckBox m_chkSearchAll;
		private Button m_btnFind;
		private Button m_btnClose;
		private string m_SearchText = "";
		private bool m_ShowSearchAll = true;

		/// <summary>
		/// The control being searched, set by Search.
		/// </summary>
		protected Control C;

		public frmSearch() {
			m_lblText = new Label();
			m_txtText = new TextBox();
			m_chkSearchAll = new CheckBox();
			m_btnFind = new Button();
			m_btnClose = new Button();
			SuspendLayout();

			m_lblText.AutoSize = true;
			m_lblText.Location = new Point( 12, 15 );
			m_lblText.Name = "lblText";
			m_lblText.Text = "Find what:";

			m_txtText.Location = new Point( 80, 12 );
			m_txtText.Name = "txtText";
			m_txtText.Size = new Size( 190, 20 );
			m_txtText.TabIndex = 0;

			m_chkSearchAll.AutoSize = true;
			m_chkSearchAll.Location = new Point( 80, 40 );
			m_chkSearchAll.Name = "chkSearchAll";
			m_chkSearchAll.TabIndex = 1;
			m_chkSearchAll.Text = "Search all fields";

			m_btnFind.DialogResult = DialogResult.OK;
			m_btnFind.Location = new Point( 280, 10 );
			m_btnFind.Name = "btnFind";
			m_btnFind.Size = new Size( 80, 23 );
			m_btnFind.TabIndex = 2;
			m_btnFind.Text = "Find";

			m_btnClose.DialogResult = DialogResult.Cancel;
			m_btnClose.Location = new Point( 280, 39 );
			m_btnClose.Name = "btnClose";
			m_btnClose.Size = new Size( 80, 23 );
			m_btnClose.TabIndex = 3;
			m_btnClose.Text = "Close";

			AcceptButton = m_btnFind;
			CancelButton = m_btnClose;
			ClientSize = new Size( 372, 72 );
			Controls.Add( m_lblText );
			Controls.Add( m_txtText );
			Controls.Add( m_chkSearchAll );
			Controls.Add( m_btnFind );
			Controls.Add( m_btnClose );
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "frmSearch";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Find";
			ResumeLayout( false );
			PerformLayout();
		}

		public bool ShowSearchAll {
			set { m_ShowSearchAll = value; }
		}

		protected bool SearchAllChecked {
			get { return m_ShowSearchAll && m_chkSearchAll.Checked; }
		}

		/// <summary>
		/// Asks for the text to find in c; Find looks for it at once, Close only closes the box.
		/// </summary>
		public void Search( Control c ) {
			C = c;
			m_chkSearchAll.Visible = m_ShowSearchAll;
			m_txtText.Text = m_SearchText;
			m_txtText.SelectAll();
			ActiveControl = m_txtText;
			if( ShowDialog( c.FindForm() ) == DialogResult.OK ) {
				m_SearchText = m_txtText.Text;
				if( m_SearchText != "" ) {
					FindNext();
				}
			}
		}

		/// <summary>
		/// Looks for the last text again after the current item; without a text yet it opens the
		/// find box.
		/// </summary>
		public void SearchNext() {
			if( C == null ) {
				return;
			}
			if( m_SearchText == "" ) {
				Search( C );
			} else {
				FindNext();
			}
		}

		private void FindNext() {
			bool found = false;
			if( C is TreeView ) {
				found = FindInTree( (TreeView)C );
			} else if( C is DataGridView ) {
				found = FindInGrid( (DataGridView)C );
			} else if( C is ListBox ) {
				found = FindInList( (ListBox)C );
			}
			if( !found ) {
				MessageBox.Show( "\"" + m_SearchText + "\" not found.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information );
			}
		}

		private bool FindInTree( TreeView tv ) {
			List<TreeNode> nodes = new List<TreeNode>();
			AddNodes( tv.Nodes, nodes );
			int start = ( tv.SelectedNode == null ) ? 0 : nodes.IndexOf( tv.SelectedNode ) + 1;
			for( int i = start; i < nodes.Count; i++ ) {
				if( SearchInItem( nodes[i] ) ) {
					tv.SelectedNode = nodes[i];
					nodes[i].EnsureVisible();
					return true;
				}
			}
			return false;
		}

		private static void AddNodes( TreeNodeCollection from, List<TreeNode> nodes ) {
			foreach( TreeNode n in from ) {
				nodes.Add( n );
				AddNodes( n.Nodes, nodes );
			}
		}

		private bool FindInGrid( DataGridView grd ) {
			List<DataGridViewColumn> cols = new List<DataGridViewColumn>();
			foreach( DataGridViewColumn col in grd.Columns ) {
				if( col.Visible ) {
					cols.Add( col );
				}
			}
			cols.Sort( ( a, b ) => a.DisplayIndex.CompareTo( b.DisplayIndex ) );
			int row = 0;
			int c = 0;
			if( grd.CurrentCell != null ) {
				row = grd.CurrentCell.RowIndex;
				c = cols.IndexOf( grd.Columns[grd.CurrentCell.ColumnIndex] ) + 1;
			}
			for( ; row < grd.RowCount; row++, c = 0 ) {
				if( row == grd.NewRowIndex || ( grd.Rows.GetRowState( row ) & DataGridViewElementStates.Visible ) == 0 ) {
					continue;
				}
				for( ; c < cols.Count; c++ ) {
					DataGridViewCell cell = grd[cols[c].Index, row];
					if( SearchInItem( cell ) ) {
						grd.CurrentCell = cell;
						return true;
					}
				}
			}
			return false;
		}

		private bool FindInList( ListBox lst ) {
			for( int i = lst.SelectedIndex + 1; i < lst.Items.Count; i++ ) {
				if( SearchInItem( lst.GetItemText( lst.Items[i] ) ) ) {
					lst.SelectedIndex = i;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when the text of o contains the searched text, ignoring case: TreeNode.Text, a
		/// cell's formatted value, otherwise o.ToString(). Null never matches.
		/// </summary>
		protected virtual bool SearchInItem( object o ) {
			object val = o;
			if( o is TreeNode ) {
				val = ( (TreeNode)o ).Text;
			} else if( o is DataGridViewCell ) {
				val = ( (DataGridViewCell)o ).FormattedValue;
			}
			if( val == null ) {
				return false;
			}
			return val.ToString().IndexOf( m_SearchText, StringComparison.CurrentCultureIgnoreCase ) >= 0;
		}
	}
}
