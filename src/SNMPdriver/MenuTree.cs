/*
 * Writes an SNMP hierarchy table for the menu tree to "MenuTree.Txt" in the current directory. The
 * recursive Print walks the menu, adding a node to the OidHistory for every item that has
 * sub-items and stepping one level in or out around each child. OidHistory then hands every
 * collected node to the OidHierarchyMapDescriptionSection, which writes them as map descriptor
 * rows.
 */
using System.IO;
using System.Collections.Generic;
using FieldServerConfig;
using FieldServerDataType;
using MCXShape;
using Trees;

namespace SNMPdriver
{
	public class MenuTree
	{
		public MenuTree ()
		{
		}
		
		/// <summary>
		/// Leaf items, whose SubItems is null, add nothing to the history; only items with children
		/// become hierarchy nodes.
		/// </summary>
		private void Print(TUIMenuItem menuItem, TextWriter ostream, int deep, OidHistory oid)
		{
			if (menuItem.SubItems != null)
			{
				oid.Add(menuItem.Label);
				foreach(TUIMenuItem subItem in menuItem.SubItems) 
				{
					// IntoDeep and OutOfDeep bracket each child, so the history's depth and
					// current node return to this item's level before the next sibling.
					oid.IntoDeep ();
					Print(subItem, ostream, deep+1, oid);
					oid.OutOfDeep();
				}
			}
		}
		
		public void Print(MCXShapeData mcxShapeData, ShapeInterface_v2 mcxs_v2)
		{
			using (TextWriter ostream = new StreamWriter("MenuTree.Txt"))
			{
				var node = new Node (ostream);
    			var oidMapDescription = new OidHierarchyMapDescriptionSection (ostream , node);
				var oidHistory = new OidHistory (ostream, oidMapDescription);
				Print( mcxs_v2.RootMenu, ostream, 0, oidHistory);
				oidHistory.Print();
				oidMapDescription.Serialize ();
			}
		}

		
		/// <summary>
		/// Builds the HierarchyObject tree for the menu while numbering nodes per depth. oidTree
		/// holds one counter per depth, and every node hangs under a "parent" root whose OID is 1.
		/// </summary>
		public class OidHistory
		{
			private NTree<HierarchyObject> nTree;
			public List<int> oidTree = new List<int>();
			private const int startupCount = 1;
			private OidHierarchyMapDescriptionSection oidHierarchyMapDescriptionSection;
			private readonly TextWriter ostream;
			private int counter = 0;
			private NTree<HierarchyObject> current = null;
			private int deep = 0;
			
			public OidHistory(TextWriter ostream, OidHierarchyMapDescriptionSection oidHierarchyMapDescriptionSection)
			{
				this.ostream = ostream;
				this.oidHierarchyMapDescriptionSection = oidHierarchyMapDescriptionSection;
				this.current =  this.nTree = new NTree<HierarchyObject>(new HierarchyObject ("parent", "DUMMY", 1, null, "-"));
				oidTree.Add(1);
			}
			/// <summary>
			/// Callback passed to Traverse; it queues each visited node on the hierarchy section.
			/// </summary>
			public void Stampa( HierarchyObject nodeData)
			{
				oidHierarchyMapDescriptionSection.Add (nodeData);
			}
			
			public void Print()
			{
				nTree.Traverse(nTree, Stampa);
			}
			
			public void Add(string name)
			{
				// counter is shared across all depths, so names stay distinct even for equal
				// labels: "Main" then "Setup" become "Main0" and "Setup1".
				var name1 = name + counter.ToString();
				counter++;
				// The child takes the current counter for this depth. The counter then increases
				// and all deeper counters reset to 1, so siblings number 1, 2, 3 and each
				// sibling's children start at 1 again.
				current.AddChild (new HierarchyObject(name1, "DUMMY", oidTree[deep], current.CurrentData(), "-"));
				oidTree[deep]++;
				for (int i=deep+1; i < oidTree.Count; i++)
				{
					oidTree[i] = 1;
				}
			}
			
			public void IntoDeep()
			{
				current = current.Current();
				deep ++;
				// A counter is appended on every step down and none is removed on the way up. The
				// reset in Add is what restarts the deeper counters.
				oidTree.Add(1);
			}
			
			public void OutOfDeep()
			{
				current = current.Parent();
				deep --;
			}
		}

		/// <summary>
		/// Tracks a dotted OID as one counter per depth and prints it. Print writes the counters
		/// from depth 0 to the current depth, joined by dots: [1, 3, 2] at depth 2 prints "1.3.2".
		/// Increment bumps the current depth's counter and resets deeper ones to 1.
		/// </summary>
		public class Oid
		{
			public List<int> oidTree = new List<int>();
			private const int startupCount = 1;
			private readonly TextWriter ostream;
			private int deep = 0;
			
			public Oid(TextWriter ostream)
			{
				this.ostream = ostream;
				oidTree.Add(startupCount);
			}
			
			public void Print()
			{
				bool isFirst = true;
				for (int i=0; i <= deep; i++)
				{
					if (isFirst)
					{
						isFirst = false;
					}
					else
					{
						ostream.Write (".");
					}
					ostream.Write (oidTree[i].ToString());
				}
			}

			public void Increment ()
			{
				oidTree[deep]++;
				for (int i=deep+1; i < oidTree.Count; i++)
				{
					oidTree[i] = startupCount;
				}
				
			}
			
			public void IntoDeep()
			{
				deep ++;
				oidTree.Add(startupCount);
			}
			
			public void OutOfDeep()
			{
				deep --;
			}
		}
	}
}
