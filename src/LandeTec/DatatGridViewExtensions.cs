/*
 * Extension helpers wire behaviour onto WinForms DataGridViews through static event handlers and
 * one small per-grid helper object. A show/hide menu is built once from the visible columns, and
 * its items carry their column in Tag so later clicks can toggle that column. The right-click and
 * Delete-key helpers detach their handler before optionally re-attaching, so repeated calls never
 * stack handlers. The invisible-row patch keeps per-grid state across mouse-down, validation,
 * value-change and selection events, which must fire in that order for it to work.
 */
using System.Windows.Forms;
using System.Text;
using System;

namespace LandeTec
{
	public static class DatatGridViewExtensions {
		public static void SetColumnSortMode( this DataGridView dataGridView, DataGridViewColumnSortMode sortMode ) {
			foreach( DataGridViewColumn col in dataGridView.Columns ) {
				col.SortMode = sortMode;
			}
		}

		/// <summary>
		/// The first call with an empty menu adds one pre-checked item per currently visible
		/// column; hidden columns get no item. Every later call instead pushes each item's checked
		/// state onto its column.
		/// </summary>
		public static void UpdateShowHideMenu( this DataGridView dataGridView, ToolStripMenuItem mnu ) {
			if( mnu.DropDownItems.Count == 0 ) {
				foreach( DataGridViewColumn col in dataGridView.Columns ) {
					if( col.Visible ) {
						ToolStripMenuItem item = new ToolStripMenuItem( col.HeaderText );
						item.Tag = col;
						item.Checked = true;
						// Checked is set before the handler is attached, so building the menu does
						// not itself fire the visibility toggle.
						item.CheckedChanged += new System.EventHandler( mnuShowHideColumn_CheckedChanged );
						item.CheckOnClick = true;
						mnu.DropDownItems.Add( item );
					}
				}
			} else {
				foreach( ToolStripMenuItem item in mnu.DropDownItems ) {
					DataGridViewColumn col = (DataGridViewColumn)item.Tag;
					col.Visible = item.Checked;
				}
			}
		}
		public static void RestoreVisibleColumns( this DataGridView dataGridView, ToolStripMenuItem mnu ) {
			foreach( ToolStripMenuItem item in mnu.DropDownItems ) {
				DataGridViewColumn col = (DataGridViewColumn)item.Tag;
				col.Visible = true;
			}
		}


		static void mnuShowHideColumn_CheckedChanged( object sender, System.EventArgs e ) {
			if( sender is ToolStripMenuItem ) {
				ToolStripMenuItem mnu = (ToolStripMenuItem)sender;
				DataGridViewColumn col = (DataGridViewColumn)mnu.Tag;
				col.Visible = mnu.Checked;
			}
		}

		/// <summary>
		/// A colour left as Color.Empty in Style means the existing colour in CellStyle is kept.
		/// </summary>
		public static void ApplyColorToGridStyle( this DataGridViewCellStyle CellStyle, DataGridViewCellStyle Style ) {
			if( !( Style.ForeColor.IsEmpty ) ) {
				CellStyle.ForeColor = Style.ForeColor;
			}
			if( !( Style.BackColor.IsEmpty ) ) {
				CellStyle.BackColor = Style.BackColor;
			}
		}

		public static void SetSelectCellOnMouseDown( this DataGridView grd, bool On ) {
			// Removing a handler that was never attached does nothing, so calling this twice with
			// true still leaves a single subscription.
			grd.CellMouseDown -= grd_CellMouseDown;
			if( On ) {
				grd.CellMouseDown += grd_CellMouseDown;
			}
		}

		static void grd_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e ) {
			if( e.Button == MouseButtons.Right ) {
				DataGridView grd = (DataGridView)sender;

				// Header clicks report -1 for the row or column index and are ignored.
				if( e.RowIndex >= 0 && e.ColumnIndex >= 0 ) {
					grd.CurrentCell = grd.Rows[e.RowIndex].Cells[e.ColumnIndex ];
				}
			}
		}
		
		public static void SetClearCellOnDel( this DataGridView grd, bool On ) {
			grd.KeyDown -= grd_KeyDown;
			if( On ) {
				grd.KeyDown += grd_KeyDown;
			}
		}

		static void grd_KeyDown( object sender, KeyEventArgs e ) {
			DataGridView grd = (DataGridView)sender;

			if( grd.CurrentCell == null ) {
				return;
			}

			if( e.Modifiers == 0 && e.KeyCode == Keys.Delete ) {
				if( !(grd.CurrentCell.ReadOnly) ) {
					// The key press is suppressed only for editable cells; read-only cells and
					// other keys pass through untouched.
					e.SuppressKeyPress = true;

					try {
						// The case is chosen by the runtime type of the value first, so a null
						// value falls through to the checks on cell type. Failures from assigning
						// a value are swallowed by the empty catch.
						if( grd.CurrentCell.Value is string ) {
							grd.CurrentCell.Value = "";
						} else if( grd.CurrentCell.Value is int ) {
							grd.CurrentCell.Value = 0;
						} else if( grd.CurrentCell.Value is double ) {
							grd.CurrentCell.Value = 0.0;
						} else if( grd.CurrentCell is DataGridViewCheckBoxCell ) {
							grd.CurrentCell.Value = false;
							// RefreshEdit makes an open check-box editor show the new false value.
							grd.RefreshEdit();
						} else if( grd.CurrentCell is DataGridViewComboBoxCell ) {
							( (DataGridViewComboBoxCell)grd.CurrentCell ).Value = null;
						}

					} catch {
					}
				}
			}
		}

		public static void DisableWordWrapOnGridHeaders(Control f ) {
			foreach( Control t in f.Controls ) {
				if( t is DataGridView ) {
					DataGridView grd = (DataGridView)t;
					grd.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
				}
				// Recursion reaches grids nested inside panels or group boxes at any depth.
				DisableWordWrapOnGridHeaders( t );
			}
		}

		public static void CopyAllToClipboard(DataGridView grd) {
			StringBuilder str = new StringBuilder();

			for(int c = 0; c < grd.Columns.Count; ++c) {
				DataGridViewColumn grdCol = grd.Columns[c];

				if( grdCol.Visible ) {
					// Every field, including the last, is followed by a tab, so two visible
					// columns "A" and "B" give "A\tB\t" and then a newline.
					str.Append( grdCol.HeaderText + "\t" );
				}
			}
			str.AppendLine();

			for( int r = 0; r < grd.Rows.Count; ++r ) {
				DataGridViewRow grdRow = grd.Rows[r];
				
				if( grdRow.Visible ) {
					for( int c = 0; c < grd.Columns.Count; ++c ) {
						if( grd.Columns[c].Visible ) {
							object val = grdRow.Cells[c].Value ?? "";
							str.Append( val.ToString() + "\t" );
						}
					}
					str.AppendLine();
				}
			}

			Clipboard.SetText( str.ToString() );
		}


		/// <summary>
		/// Index of the cell's value in the items of its combo box, -1 when it is not one of them.
		/// </summary>
		public static int GetComboBoxSelectedIndex( this DataGridViewCell cell ) {
			return ( (DataGridViewComboBoxCell)cell ).Items.IndexOf( cell.Value );
		}

		public static void SetComboBoxSelectedIndex( this DataGridViewCell cell, int index ) {
			cell.Value = ( (DataGridViewComboBoxCell)cell ).Items[index];
		}

		public static void PatchForInvisibleRowSelection(this DataGridView grd) {
			// The instance is reachable only through the grid's event subscriptions, which keep it
			// alive as long as the grid is.
			new TPatchForInvisibleRowSelection( grd );
		}

		private class TPatchForInvisibleRowSelection {
			DataGridViewCell RevertToCell;
			int TargetRow = -1;
			public TPatchForInvisibleRowSelection(DataGridView grd) {
				grd.CellMouseDown += grd_CellMouseDown;
				grd.SelectionChanged += grd_SelectionChanged;
				grd.RowValidating += grd_RowValidating;
				grd.CellValueChanged += grd_CellValueChanged;
			}

			void grd_CellValueChanged( object sender, DataGridViewCellEventArgs e ) {
				DataGridView grd = (DataGridView)sender;

				// Remembers the edited cell so the next selection change can return focus to it.
				RevertToCell = grd.CurrentCell;
			}

			void grd_CellMouseDown( object sender, DataGridViewCellMouseEventArgs e ) {
				TargetRow = e.RowIndex;
				RevertToCell = null;
			}

			void grd_RowValidating( object sender, DataGridViewCellCancelEventArgs e ) {
				DataGridView grd = (DataGridView)sender;

				// A mouse-down on a hidden row makes that row visible while the current row
				// validates, so the click can land on it.
				if( TargetRow >= 0 && !( grd.Rows[TargetRow].Visible ) ) {
					grd.Rows[TargetRow].Visible = true;
				}else {
					TargetRow = -1;
				}
			}

			void grd_SelectionChanged( object sender, System.EventArgs e ) {
				DataGridView grd = (DataGridView)sender;

				int HiddenRow = TargetRow;
				TargetRow = -1;
				// The target row is hidden again only when an edit recorded a cell to revert to;
				// otherwise it stays visible. The cell is forgotten before it is made current, as
				// that raises this event again, and a cell whose row a redraw removed is skipped.
				DataGridViewCell cell = RevertToCell;
				RevertToCell = null;
				if( cell != null && cell.DataGridView == grd ) {
					grd.CurrentCell = cell;
				}else {
					HiddenRow = -1;
				}
				if( HiddenRow >= 0 ) {
					grd.Rows[HiddenRow].Visible = false;
				}
			}
		}
}
}
