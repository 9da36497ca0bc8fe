/*
 * A TreeView whose check boxes are the three images of a StateImageList that the constructor
 * creates: 0 unchecked, 1 checked, 2 partly checked (the node or some node below it is checked,
 * but not all). CheckBoxes stays false; TreeNode.Checked and the BeforeCheck/AfterCheck events
 * work as usual, and clicking a box or pressing Space toggles Checked. A change of Checked, from
 * the user or from code, sets the whole subtree to the same value, sets each ancestor to checked
 * only when all its children are, and redraws the images up to the root, so StateImageIndex > 0
 * means "this node or something below it is checked". A node gets its first image when it is
 * painted. With StateImageList set to null the view behaves as a plain TreeView.
 * Under Mono, setting Checked to the value it already has raises no events, so setting a partly
 * checked node (Checked false) to false from code changes nothing there.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace LandeTec
{
	public class TriStateTreeView : TreeView {
		private const int WM_PAINT = 0x000F;

		// Nodes now copying their value down to their children: their own image and parents are
		// brought up to date once, after the last child.
		private HashSet<TreeNode> m_SettingChildren = new HashSet<TreeNode>();
		// Nodes whose Checked is being set from their children: their children are left alone.
		private HashSet<TreeNode> m_SettingFromChildren = new HashSet<TreeNode>();

		public TriStateTreeView() {
			ImageList images = new ImageList();
			images.ImageSize = new Size( 16, 16 );
			images.ColorDepth = ColorDepth.Depth32Bit;
			images.Images.Add( CreateCheckImage( 0 ) );
			images.Images.Add( CreateCheckImage( 1 ) );
			images.Images.Add( CreateCheckImage( 2 ) );
			StateImageList = images;
		}

		private static Bitmap CreateCheckImage( int state ) {
			Bitmap bmp = new Bitmap( 16, 16 );
			using( Graphics g = Graphics.FromImage( bmp ) ) {
				g.Clear( Color.Transparent );
				Rectangle r = new Rectangle( 1, 1, 13, 13 );
				ControlPaint.DrawCheckBox( g, r, ( state == 1 ? ButtonState.Checked : ButtonState.Normal ) | ButtonState.Flat );
				// Partly checked: an empty box with a grey square inside.
				if( state == 2 ) {
					g.FillRectangle( Brushes.Gray, 4, 4, 7, 7 );
				}
			}
			return bmp;
		}

		protected override void OnAfterCheck( TreeViewEventArgs e ) {
			TreeNode n = e.Node;
			if( StateImageList != null && n != null ) {
				if( !m_SettingFromChildren.Contains( n ) ) {
					SetChildren( n );
				}
				UpdateImage( n );
				UpdateParents( n.Parent );
			}
			base.OnAfterCheck( e );
		}

		protected override void OnMouseDown( MouseEventArgs e ) {
			if( StateImageList != null && e.Button == MouseButtons.Left ) {
				TreeViewHitTestInfo info = HitTest( e.X, e.Y );
				if( info.Node != null && info.Location == TreeViewHitTestLocations.StateImage ) {
					info.Node.Checked = !info.Node.Checked;
				}
			}
			base.OnMouseDown( e );
		}

		protected override void OnKeyDown( KeyEventArgs e ) {
			if( StateImageList != null && e.KeyCode == Keys.Space && SelectedNode != null ) {
				SelectedNode.Checked = !SelectedNode.Checked;
				e.Handled = true;
			}
			base.OnKeyDown( e );
		}

		protected override void WndProc( ref Message m ) {
			// Nodes added since the last paint still have no image (-1), which draws no box at
			// all; they get theirs just before the tree paints them.
			if( m.Msg == WM_PAINT && StateImageList != null ) {
				SetMissingImages( Nodes );
			}
			base.WndProc( ref m );
		}

		private void SetMissingImages( TreeNodeCollection nodes ) {
			foreach( TreeNode n in nodes ) {
				if( n.StateImageIndex < 0 ) {
					UpdateImage( n );
				}
				if( n.IsExpanded ) {
					SetMissingImages( n.Nodes );
				}
			}
		}

		/// <summary>
		/// Gives the whole subtree of n the value of n.Checked. A child that already has it is not
		/// set again (that would raise no AfterCheck under Mono), but its own subtree is still
		/// walked, since a partly checked child has Checked false with checked nodes below it.
		/// </summary>
		private void SetChildren( TreeNode n ) {
			m_SettingChildren.Add( n );
			foreach( TreeNode c in n.Nodes ) {
				if( c.Checked != n.Checked ) {
					c.Checked = n.Checked;
				} else if( c.Nodes.Count > 0 ) {
					SetChildren( c );
					UpdateImage( c );
				}
			}
			m_SettingChildren.Remove( n );
		}

		/// <summary>
		/// Walks up from p while the parents are not themselves busy with their children. A parent
		/// whose Checked changes continues the walk from its own AfterCheck.
		/// </summary>
		private void UpdateParents( TreeNode p ) {
			while( p != null && !m_SettingChildren.Contains( p ) ) {
				bool all = true;
				foreach( TreeNode c in p.Nodes ) {
					if( !c.Checked ) {
						all = false;
						break;
					}
				}
				if( p.Checked != all ) {
					m_SettingFromChildren.Add( p );
					p.Checked = all;
					m_SettingFromChildren.Remove( p );
					return;
				}
				if( !UpdateImage( p ) ) {
					return;
				}
				p = p.Parent;
			}
		}

		/// <summary>
		/// Sets the node's image from its own Checked and its children's images; true when the
		/// image changed.
		/// </summary>
		private bool UpdateImage( TreeNode n ) {
			int state = n.Checked ? 1 : 0;
			if( n.Nodes.Count > 0 ) {
				bool all = n.Checked;
				bool any = n.Checked;
				foreach( TreeNode c in n.Nodes ) {
					int s = ( c.StateImageIndex >= 0 ) ? c.StateImageIndex : ( c.Checked ? 1 : 0 );
					all = all && ( s == 1 );
					any = any || ( s > 0 );
				}
				state = all ? 1 : ( any ? 2 : 0 );
			}
			bool changed = ( n.StateImageIndex != state );
			// Assigned even when unchanged: setting Checked may have redrawn the native box.
			n.StateImageIndex = state;
			return changed;
		}
	}
}
