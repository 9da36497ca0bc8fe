/*
 * Hides and shows tab pages of a TabControl. WinForms has no Visible switch for a TabPage, so a
 * hidden page is removed from TabPages and inserted again when shown. The first HidePage on a
 * TabControl records the order of all its pages at that moment; ShowPage puts a page back before
 * the first present page that came after it in that order, so the page returns to its original
 * position whatever else is hidden.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace LandeTec
{
	public class THideTab {
		private Dictionary<TabControl, List<TabPage>> m_Order = new Dictionary<TabControl, List<TabPage>>();

		public void HidePage( TabControl tab, TabPage page ) {
			if( !m_Order.ContainsKey( tab ) ) {
				List<TabPage> order = new List<TabPage>();
				foreach( TabPage p in tab.TabPages ) {
					order.Add( p );
				}
				m_Order.Add( tab, order );
			}
			if( tab.TabPages.Contains( page ) ) {
				tab.TabPages.Remove( page );
			}
		}

		public void ShowPage( TabControl tab, TabPage page ) {
			if( tab.TabPages.Contains( page ) ) {
				return;
			}
			List<TabPage> order;
			// A page never hidden through this object has no recorded place and goes to the end.
			if( !m_Order.TryGetValue( tab, out order ) || order.IndexOf( page ) < 0 ) {
				tab.TabPages.Add( page );
				return;
			}
			int pos = order.IndexOf( page );
			for( int i = 0; i < tab.TabPages.Count; i++ ) {
				if( order.IndexOf( tab.TabPages[i] ) > pos ) {
					tab.TabPages.Insert( i, page );
					return;
				}
			}
			tab.TabPages.Add( page );
		}
	}
}
