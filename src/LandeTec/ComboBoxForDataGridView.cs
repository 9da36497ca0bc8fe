/*
 * A drop-down editor laid over the current cell of a DataGridView, for grids whose cells are
 * plain text but whose values come from a list. Values are what gets written to the cell; Texts,
 * when given (same count), are what the list shows for them. The list opens with the cell's value
 * (or text) selected. Picking an item, or Enter, writes the matching value to the cell through
 * cell.Value (so a virtual-mode grid receives it in CellValuePushed) and removes the editor;
 * Escape or leaving the editor removes it without writing. OpenListBox allows only the listed
 * items; OpenComboBox also accepts typed text, which is written as it is unless it equals one of
 * the texts. Only one editor is open at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LandeTec
{
	public static class ComboBoxForDataGridView {
		private static ComboBox m_Combo;
		private static DataGridView m_Grid;
		private static DataGridViewCell m_Cell;
		private static List<string> m_Values;
		private static List<string> m_Texts;
		private static int m_StartIndex;

		public static void OpenComboBox( DataGridView grd, List<string> Values, List<string> Texts ) {
			Open( grd, Values, Texts, ComboBoxStyle.DropDown );
		}

		public static void OpenListBox( DataGridView grd, List<string> Values, List<string> Texts ) {
			Open( grd, Values, Texts, ComboBoxStyle.DropDownList );
		}

		private static void Open( DataGridView grd, List<string> Values, List<string> Texts, ComboBoxStyle style ) {
			CloseEditor( true );
			if( grd.CurrentCell == null || Values == null ) {
				return;
			}
			m_Grid = grd;
			m_Cell = grd.CurrentCell;
			m_Values = Values;
			m_Texts = ( Texts != null && Texts.Count == Values.Count ) ? Texts : Values;

			ComboBox cmb = new ComboBox();
			cmb.DropDownStyle = style;
			cmb.Font = grd.Font;
			cmb.Items.AddRange( m_Texts.ToArray() );
			string current = Convert.ToString( m_Cell.Value );
			m_StartIndex = m_Values.IndexOf( current );
			if( m_StartIndex < 0 ) {
				m_StartIndex = m_Texts.IndexOf( current );
			}
			cmb.SelectedIndex = m_StartIndex;
			if( m_StartIndex < 0 && style == ComboBoxStyle.DropDown ) {
				cmb.Text = current;
			}
			cmb.Bounds = grd.GetCellDisplayRectangle( m_Cell.ColumnIndex, m_Cell.RowIndex, false );
			cmb.DropDownClosed += cmb_DropDownClosed;
			cmb.KeyDown += cmb_KeyDown;
			cmb.Leave += cmb_Leave;
			m_Combo = cmb;

			// Shown once the grid has finished the event that asked for the editor (usually a
			// cancelled CellBeginEdit), so the grid does not take the focus back.
			grd.BeginInvoke( (MethodInvoker)delegate {
				if( m_Combo != cmb ) {
					return;
				}
				grd.Controls.Add( cmb );
				cmb.Focus();
				cmb.DroppedDown = true;
			} );
		}

		static void cmb_DropDownClosed( object sender, EventArgs e ) {
			if( sender != m_Combo ) {
				return;
			}
			if( m_Combo.SelectedIndex >= 0 && m_Combo.SelectedIndex != m_StartIndex ) {
				Commit( m_Values[m_Combo.SelectedIndex] );
			} else if( m_Combo.DropDownStyle == ComboBoxStyle.DropDownList ) {
				CloseEditor( true );
			}
		}

		static void cmb_KeyDown( object sender, KeyEventArgs e ) {
			if( sender != m_Combo ) {
				return;
			}
			if( e.KeyCode == Keys.Escape ) {
				e.Handled = true;
				CloseEditor( true );
			} else if( e.KeyCode == Keys.Enter ) {
				e.Handled = true;
				int i = m_Texts.IndexOf( m_Combo.Text );
				if( i >= 0 ) {
					Commit( m_Values[i] );
				} else if( m_Combo.DropDownStyle == ComboBoxStyle.DropDown ) {
					Commit( m_Combo.Text );
				} else {
					CloseEditor( true );
				}
			}
		}

		static void cmb_Leave( object sender, EventArgs e ) {
			// The focus is already on its way elsewhere, so the grid does not take it.
			if( sender == m_Combo ) {
				CloseEditor( false );
			}
		}

		private static void Commit( string value ) {
			DataGridView grd = m_Grid;
			DataGridViewCell cell = m_Cell;
			CloseEditor( true );
			cell.Value = value;
			grd.InvalidateCell( cell );
		}

		/// <summary>
		/// Removes the editor, giving the focus back to the grid when focusGrid is set; the editor
		/// is disposed after the event that closed it has finished.
		/// </summary>
		private static void CloseEditor( bool focusGrid ) {
			ComboBox cmb = m_Combo;
			DataGridView grd = m_Grid;
			m_Combo = null;
			m_Grid = null;
			m_Cell = null;
			if( cmb == null ) {
				return;
			}
			if( grd.Controls.Contains( cmb ) ) {
				grd.Controls.Remove( cmb );
			}
			if( focusGrid ) {
				grd.Focus();
			}
			grd.BeginInvoke( (MethodInvoker)delegate {
				cmb.Dispose();
			} );
		}
	}
}
