/*
 * Lets the user edit an export menu tree (EDF, ED3 or ED4 layout) in the shape data through a tree
 * view: adding, copying, creating, removing, reordering and editing menus and parameter
 * references. ShowMenuEditor picks limits from the format number, finds or creates the root menu
 * with CreateEDFMenu, loads it into the tree with LoadMenuIntoTree and shows the form modally. The
 * selection handlers keep SelectedItem and SelectedItemParent in step with the selected node. Each
 * context-menu action reads those two fields, changes the model through mcxs, then patches the
 * matching tree nodes so that node order stays equal to SubItems order. RefreshNumVars rebuilds
 * the shared UniqueVars list, which the ED3-mode duplicate checks and the counter labels depend
 * on, and a nested search form extends the generic search to the items stored in node tags.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LandeTec;
using static MCXShape.TColorTheme;

#endregion

namespace MCXShape
{
    public partial class TEDFMenuEditForm : Form
    {
        /// <summary>
        /// Wires a tree view for dragging nodes. Its handlers track the dragged node and the node
        /// under the pointer, and the drop handler only puts the selection back on the dragged
        /// node.
        /// </summary>
        public class TreeViewReorderWithDragAndDrop {
            TreeView tv;
            /// <summary>
            /// Node under the pointer during a drag, or null when the effect is None or no drag is
            /// running.
            /// </summary>
            TreeNode DragToNode;

            /// <summary>
            /// Node picked up in tv_ItemDrag and reselected on drop.
            /// </summary>
            TreeNode DragNode;

            /// <summary>
            /// Must run before any drag, because it stores the tree view that every handler uses
            /// and subscribes those handlers. Layout is suspended around the changes so the draw
            /// mode switch and the handler wiring are applied in one pass.
            /// </summary>
            private void Setup(TreeView tv)
            {
                tv.SuspendLayout();
                this.tv = tv;
                // Store the tree view object
                
                tv.AllowDrop = true;
                // Set the allow drop property on our tree view
                
                tv.ItemDrag += tv_ItemDrag;
                tv.DragDrop += tv_DragDrop;
                tv.DragOver += tv_DragOver;
                
                // Owner drawing is turned on, but tv_DrawNode sets DrawDefault, so the system
                // still paints every node.
                tv.DrawMode = TreeViewDrawMode.OwnerDrawAll;
                tv.DrawNode += tv_DrawNode;
                tv.ResumeLayout(false);
            } // Setup

            void tv_DrawNode(object sender, DrawTreeNodeEventArgs e)
            {
                e.DrawDefault = true;
            }

            void tv_ItemDrag(object sender, ItemDragEventArgs e)
            {
                // Only left-button drags of a real item start a move, and right-button drags are
                // ignored.
                if (e.Item == null || e.Button != MouseButtons.Left) return;
                // Get the node underneath the mouse.
                this.DragNode = (TreeNode)e.Item;
                // Clears the target from any earlier drag so a stale node is never used.
                this.DragToNode = null;
                // Start the drag operation.
                tv.DoDragDrop(e.Item, DragDropEffects.Move);
            } // ItemDrag

            

            /// <summary>
            /// Restores the selection that tv_DragOver moved onto hovered nodes. No node changes
            /// place here.
            /// </summary>
            void tv_DragDrop(object sender, DragEventArgs e)
            {
                tv.SelectedNode = DragNode;
                this.DragToNode = null;
            }
            
            void tv_DragOver(object sender, DragEventArgs e)
            {
                // Check that there is a TreeNode being dragged
                if (!e.Data.GetDataPresent(typeof(TreeNode)))
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if ((e.KeyState & (1 | 2 | 16)) != 1)
                {
                    e.Effect = DragDropEffects.None;
                }

                // KeyState bit 32 is Alt and bit 8 is Ctrl. An Alt-drag therefore shows Link, a
                // Ctrl-drag shows Copy and a plain drag shows Move, with Alt winning when both
                // keys are held.
                if ((e.KeyState & 32) != 0)
                    e.Effect = DragDropEffects.Link;
                else if ((e.KeyState & 8) != 0)
                    e.Effect = DragDropEffects.Copy;
                else
                    e.Effect = DragDropEffects.Move;

                if (e.Effect != DragDropEffects.None)
                {
                    // Get the node underneath the mouse.
                    Point pt = tv.PointToClient(new Point(e.X, e.Y));
                    // The event gives screen coordinates, so they are turned into client
                    // coordinates before hit-testing. The hovered node is selected as visual
                    // feedback and is null over empty space.
                    DragToNode = tv.GetNodeAt(pt);
                    tv.SelectedNode = DragToNode;
                }
                else
                    DragToNode = null;
            }
        } // TreeViewReorderWithDragAndDrop

        /// <summary>
        /// Shape data passed to ShowMenuEditor. It is also handed to EDFTemplate for the variable
        /// count and read for the application type in mnuEdit_Click.
        /// </summary>
        private MCXShapeData mcxData;
        /// <summary>
        /// Built from mcxData by ShowMenuEditor; every model change goes through it.
        /// </summary>
        private ShapeInterface_v2 mcxs = null;
        /// <summary>
        /// Root menu being edited. A RefreshNumVars call with this item starts a full recount.
        /// </summary>
        private TUIMenuItem EDFMenu = null;
        /// <summary>
        /// Item held in the Tag of the selected node, set by lstMenuTree_AfterSelect; it is null
        /// when a node without a tag is selected.
        /// </summary>
        private TUIMenuItem SelectedItem = null;
        /// <summary>
        /// Model parent of SelectedItem; remove and move actions do nothing while it is null.
        /// </summary>
        private TUIMenuItem SelectedItemParent = null;
        
        private frmSearch SearchForm = new SpecialSearchForm();
        /// <summary>
        /// True for formats 1 to 3 and for unknown formats. It confines groups to root level
        /// without nesting, keeps parameters inside groups and lets a variable appear only once in
        /// the whole menu.
        /// </summary>
        private bool ED3Mode = false;
        private int EDFFormat = 0;
        /// <summary>
        /// Limits set per format in ShowMenuEditor. They are checked after the dialog closes, and
        /// group counts are also checked while adding groups in ED3 mode.
        /// </summary>
        private int MaxGroups = 16;
        private int MaxVars = 300;
        /// <summary>
        /// Distinct variable names reached from EDFMenu through enabled submenus. RefreshNumVars
        /// rebuilds the list and CloneMenu extends it.
        /// </summary>
        private List<string> UniqueVars = new List<string>();
        
        public TEDFMenuEditForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns Cancel without showing the form for an unknown format. Otherwise the dialog runs
        /// and OK is returned however it was closed; going over a limit only produces a warning and
        /// the menu is kept as it is.
        /// </summary>
        public DialogResult ShowMenuEditor(MCXShapeData mcxData, int EDFFormat, string cMenuName)
        {
            this.mcxData = mcxData;
            this.mcxs = ShapeInterface_v2.LoadData(mcxData);
            this.EDFFormat = EDFFormat;
            // Format 1 or 2 gives 16 groups, 300 variables and ED3 rules. Format 3 gives 16 groups
            // and 1000 variables. Format 4 gives 99 groups and 1000 variables and lifts the ED3
            // rules. An empty menu name falls back to the format's default root name.
            switch(EDFFormat)
            {
                case 1: // EDF
                case 2: // EDF Custom
                    MaxGroups = 16;
                    MaxVars = 300;
                    ED3Mode = true;
                    if (string.IsNullOrEmpty(cMenuName))
                        cMenuName = "MNU_EDF";
                    break;
                case 3: // ED3
                    MaxGroups = 16;
                    MaxVars = 1000;
                    ED3Mode = true;
                    if (string.IsNullOrEmpty(cMenuName))
                        cMenuName = "MNU_ED3";
                    break;
                case 4: // ED4
                    MaxGroups = 99;
                    MaxVars = 1000;
                    ED3Mode = false;
                    if (string.IsNullOrEmpty(cMenuName))
                        cMenuName = "MNU_ED4";
                    break;
                default:
                    MaxGroups = 16;
                    MaxVars = 300;
                    ED3Mode = true;
                    if (string.IsNullOrEmpty(cMenuName))
                        cMenuName = "MNU_EDF";
                    return DialogResult.Cancel;
            }

            // CreateEDFMenu builds the root under the format's default name. When a custom name is
            // passed and does not exist, the lookup below still fails and Cancel is returned.
            if(mcxs.GetItemByName(cMenuName) == null)
                CreateEDFMenu(mcxs, EDFFormat);

            EDFMenu = mcxs.GetItemByName(cMenuName);
            if(EDFMenu == null)
              return DialogResult.Cancel;

            // Counters are filled before the tree is built so the labels are already correct when
            // the form appears.
            lstMenuTree.BackColor = ColorTheme.TreeMenuBackColor;
            RefreshNumVars(EDFMenu);
            lstMenuTree.Nodes.Clear();
            LoadMenuIntoTree(lstMenuTree.Nodes, EDFMenu);
            // Only the root is expanded; deeper levels start collapsed.
            if(lstMenuTree.Nodes.Count >0)
                lstMenuTree.Nodes[0].Expand();

            ShowDialog();

            // UniqueVars here reflects the last recount made during editing.
            if (EDFMenu.SubItems != null)
            {
                if (EDFMenu.SubItems.Count > MaxGroups)
                {
                    MessageBox.Show("There are more than " + MaxGroups + " groups. You must delete some of them!");
                }
            }

            if (UniqueVars.Count > MaxVars)
            {
                MessageBox.Show("There are more than " + MaxVars + " variables. You must delete some of them!");
            }

            DialogResult = DialogResult.OK;
            return DialogResult;
        }

        /// <summary>
        /// Recursive. The outer call with EDFMenu clears UniqueVars, the inner calls for submenus
        /// only add to it, and only the outer call updates the labels. Parameters under disabled
        /// submenus are not counted. For example, variable A under two enabled groups and B under a
        /// disabled group leaves UniqueVars holding only A.
        /// </summary>
        private void RefreshNumVars(TUIMenuItem mnu)
        {
            if(mnu == EDFMenu)
                UniqueVars.Clear();

            if (mnu.SubItems != null)
            {
                foreach (TUIMenuItem item in mnu.SubItems)
                {
                    if (item.IsParam)
                    {
                        if(!UniqueVars.Contains(item.VariableName))
                            UniqueVars.Add(item.VariableName);
                    }
                    else if((item.IsMenu) && (item.Menu.Enabled))
                            RefreshNumVars(item);
                }
            }

            if(mnu == EDFMenu)
            {
                UseWaitCursor = true;
                EDFTemplate edft = new EDFTemplate();
                // The "Num vars" label comes from EDFTemplate's own count over the shape data, not
                // from UniqueVars. The second label counts the entries of UniqueVars whose
                // parameter has an AutoHistoryMode above zero.
                int n = edft.CountVariablesInEDF(mcxData, EDFFormat);
                lblNumVars.Text = n.ToString();

                n = 0;
                foreach(string varName in UniqueVars)
                {
                    // Names that no longer resolve to a parameter are skipped rather than counted.
                    TUIMenuItem vItem = mcxs.GetItemByName(varName);
                    if(vItem != null && vItem.IsParam)
                    {
                        if (vItem.Param.AutoHistoryMode > 0)
                            n++;
                    }
                }
                lblAutoHistoryVars.Text = n.ToString();

                UseWaitCursor = false;
            }
        }

        /// <summary>
        /// Sets the result before closing so ShowDialog returns it.
        /// </summary>
        void btnCancel_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handler of the Close button. It sets OK before closing, and ShowMenuEditor sets OK
        /// afterwards in any case.
        /// </summary>
        void btnOk_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Adds one node for Item, tags it with the item, then recurses into SubItems in list
        /// order, so sibling node positions match SubItems indexes; the move handlers rely on that.
        /// Returns the new node, or null for a null item.
        /// </summary>
        private TreeNode LoadMenuIntoTree(TreeNodeCollection Nodes, TUIMenuItem Item)
        {
            if (Item == null)
                return null;

            // The text is left empty here because RefreshNode reads the tag, which must be
            // assigned first.
            TreeNode tn = Nodes.Add("");
            tn.Tag = Item;

            if (Item.IsMenu)
                tn.NodeFont = ColorTheme.TreeMenuFont;
            else if (Item.IsParam)
                tn.NodeFont = ColorTheme.TreeParamFont;

            RefreshNode(tn);

            if (Item.SubItems != null)
                foreach (TUIMenuItem sub in Item.SubItems)
                    LoadMenuIntoTree(tn.Nodes, sub);

            return tn;
        }

        /// <summary>
        /// Adds one group node per kind of virtual I/O, with that kind's functions as children.
        /// </summary>
        private void LoadVIOIntoTree(TreeNodeCollection Nodes, MCXShapeData mcxData)
        {
            LoadVIOIntoTree(Nodes, "VDI - Virtual DI", mcxData.DigitalInputInstance.DIFunctionList);
            LoadVIOIntoTree(Nodes, "VAI - Virtual AI", mcxData.AnalogInputInstance.AIFunctionList);
            LoadVIOIntoTree(Nodes, "VDO - Virtual DO", mcxData.DigitalOutputInstance.DOFunctionList);
            LoadVIOIntoTree(Nodes, "VAO - Virtual AO", mcxData.AnalogOutputInstance.AOFunctionList);
        }

        private void LoadVIOIntoTree(TreeNodeCollection Root, string RootDescr, List<IOFunction> VIOList)
        {
            // Group nodes get a null Tag, so selecting one leaves SelectedItem null and
            // RefreshNode ignores them.
            TreeNode VIONode = Root.Add(RootDescr);
            VIONode.Tag = null;
            VIONode.Checked = false;

            // The loop starts at index 1, so the first entry of each list gets no node. Each child
            // is tagged with a TUIMenuItemIO wrapper.
            for (int index = 1; index < VIOList.Count; index++)
            {
                IOFunction vio = VIOList[index];
                TreeNode tn = VIONode.Nodes.Add(vio.FunctionCode + " - " + vio.FunctionDescription);
                tn.Tag = new TUIMenuItemIO(vio);
                tn.Checked = false;
            }
        }

        void TSelectVariableForm_Shown(object sender, System.EventArgs e)
        {
            // Gives the tree keyboard focus as soon as the form appears.
            lstMenuTree.Focus();
        }

        void mnuRemove_Click(object sender, System.EventArgs e)
        {
            // In ED3 mode the ALL groups created by CreateEDFMenu cannot be removed.
            if(ED3Mode && (SelectedItem != null) && ((SelectedItem.VariableName == "MNU_EDF_ALL") || (SelectedItem.VariableName == "MNU_ED3_ALL")))
            {
                MessageBox.Show("Can't remove this group");
                return;
            }

            // The root has no model parent, so it cannot be removed. Otherwise the item leaves the
            // model and the selected node leaves the tree, then the counters are rebuilt.
            if ((SelectedItemParent == null) || (SelectedItem == null))
                return;

            mcxs.RemoveItemFromMenu(SelectedItemParent, SelectedItem.VariableName);
            lstMenuTree.Nodes.Remove(lstMenuTree.SelectedNode);
            RefreshNumVars(EDFMenu);
        }

        void mnuAddParam_Click(object sender, System.EventArgs e)
        {
            // Parameters go only into a menu, and in ED3 mode not directly into the root.
            if ((SelectedItem == null) || (!SelectedItem.IsMenu))
            {
                MessageBox.Show("Select a menu");
                return;
            }

            if(ED3Mode && (SelectedItem == EDFMenu))
            {
                MessageBox.Show("For EDF menu, you can only add parameters on sub-menus");
                return;
            }

            string cVariableName = null;
            TSelectVariableForm Form = new TSelectVariableForm();

            DialogResult dr = Form.ShowVarListSingleOrMultipleSelection(this.mcxs, ref cVariableName);
            if (dr == DialogResult.OK)
            {
                // The selection dialog returns names joined by ';', and empty pieces are dropped,
                // so "A;;B" gives A and B.
                string[] variables = cVariableName.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                TreeNode newNode = null;

                foreach (string varName in variables)
                {
                    // In ED3 mode each name already in UniqueVars is reported and skipped, while
                    // the remaining names are still added.
                    if(ED3Mode && UniqueVars.Contains(varName))
                    {
                        MessageBox.Show("This parameter is already included in another menu: " + varName);
                        continue;
                    }

                    // A reference to the existing parameter is added rather than a copy. Its node
                    // goes under the selected node, and the last node added ends up selected.
                    TUIMenuItem NewItemRef = mcxs.AddParameterReference(SelectedItem, mcxs.GetItemByName(varName));
                    newNode = LoadMenuIntoTree(lstMenuTree.SelectedNode.Nodes, NewItemRef);
                }

                if (newNode != null)
                    lstMenuTree.SelectedNode = newNode;

                RefreshNumVars(EDFMenu);
            }
        }

        /// <summary>
        /// Adds a copy of an existing menu, chosen from a list, under the selected menu. In ED3
        /// mode this is allowed only at root level.
        /// </summary>
        void mnuAddMenu_Click(object sender, System.EventArgs e)
        {
            if ((SelectedItem == null) || (!SelectedItem.IsMenu))
            {
                MessageBox.Show("Select a menu");
                return;
            }
            
            if(ED3Mode && (SelectedItem != EDFMenu))
            {
                MessageBox.Show("For EDF menu, you can only add menus at root level");
                return;
            }

            string cVariableName = null;
            TSelectVariableForm Form = new TSelectVariableForm();

            DialogResult dr = Form.ShowMenuListSingleSelection(this.mcxs, null, ref cVariableName, true);
            if (dr == DialogResult.OK)
            {
                // A menu that is already a direct child of the target is ignored without a
                // message.
                if(SelectedItem.GetSubItem(cVariableName) == null)
                {
                    TUIMenuItem parent = SelectedItem;
                    // Walks up from the target through its ancestors. Choosing the target itself
                    // or one of its ancestors would put a menu inside itself, so that choice is
                    // refused.
                    while (parent != null)
                    {
                        if(parent.VariableName == cVariableName)
                        {
                            MessageBox.Show("Can't add a menu to one of its child menu");
                            return;
                        }
                        parent = parent.Parent;
                    }

                    if (ED3Mode)
                    {
                        // ED3 limits: the group count must stay below MaxGroups, and a source that
                        // holds submenus would create nested groups.
                        if ((EDFMenu.SubItems != null) && (EDFMenu.SubItems.Count >= MaxGroups))
                        {
                            MessageBox.Show("Can't create more than " + MaxGroups + " groups");
                            return;
                        }
                        TUIMenuItem src = mcxs.GetItemByName(cVariableName);
                        if ((src != null) && (src.SubItems != null) && src.SubItems.Exists(x => x.IsMenu))
                        {
                            MessageBox.Show("Can't create sub-groups");
                            return;
                        }
                    }

                    TUIMenuItem NewItemRef = CloneMenu(cVariableName, SelectedItem);
                    if (NewItemRef != null)
                    {
                        TreeNode newNode = LoadMenuIntoTree(lstMenuTree.SelectedNode.Nodes, NewItemRef);
                        lstMenuTree.SelectedNode =newNode;
                        RefreshNumVars(EDFMenu);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the menu named s into a new menu under SelectedItem; the parameter hides the
        /// field of the same name. Menu properties are assigned from the source, submenus are
        /// cloned recursively in order and parameters are added as references. Returns null when no
        /// item has the name s.
        /// </summary>
        TUIMenuItem CloneMenu(string s, TUIMenuItem SelectedItem)
        {
                TUIMenuItem theSource = mcxs.GetItemByName(s);
                if (theSource == null)
                    return null;

                // Created with a null name, as mnuCreateNewMenu also does.
                TUIMenuItem theNewMenu = mcxs.CreateMenu(SelectedItem, null);
                if (theNewMenu != null)
                {
                    theNewMenu.Menu.Label = theSource.Menu.Label;
                    theNewMenu.Menu.Description = theSource.Menu.Description;
                    theNewMenu.Menu.LanguageDescriptionList = theSource.Menu.LanguageDescriptionList;

                    theNewMenu.Menu.Dependence = theSource.Menu.Dependence;
                    theNewMenu.Menu.Enabled = theSource.Menu.Enabled;
                    theNewMenu.Menu.Level = theSource.Menu.Level;
                    theNewMenu.Menu.OutCodeID = theSource.Menu.OutCodeID;
                    theNewMenu.Menu.Visibility = theSource.Menu.Visibility;
                    
                    if (theSource.SubItems != null)
                    {
                        for (int i = 0; i < theSource.SubItems.Count; i++)
                        {
                            if ((theSource.SubItems[i].IsMenu))
                            {
                                // Each source submenu is looked up again by its VariableName and
                                // copied under the new menu.
                                CloneMenu(theSource.SubItems[i].VariableName, theNewMenu);
                            }
                            else if ((theSource.SubItems[i].IsParam))
                            {
                                // In ED3Mode a parameter already used under the export menu is
                                // skipped with a message, as when parameters are added one by one.
                                string varName = theSource.SubItems[i].VariableName;
                                if (ED3Mode && UniqueVars.Contains(varName))
                                {
                                    MessageBox.Show("This parameter is already included in another menu: " + varName);
                                    continue;
                                }
                                mcxs.AddParameterReference(theNewMenu, mcxs.GetItemByName(varName));
                                // Adding each accepted name to UniqueVars at once means a
                                // parameter repeated later in the same copy is also caught.
                                if (ED3Mode) UniqueVars.Add(varName);
                            }
                        }
                    }
                }

        return theNewMenu;
        }

        /// <summary>
        /// Creates an empty menu under the selected menu, described as "New menu #" plus its
        /// ItemID, so item 57 becomes "New menu #57". In ED3 mode only root-level groups are
        /// allowed, up to MaxGroups.
        /// </summary>
        void mnuCreateNewMenu_Click(object sender, System.EventArgs e)
        {
            if ((SelectedItem == null) || (!SelectedItem.IsMenu))
            {
                MessageBox.Show("Select a menu");
                return;
            }

            if (ED3Mode && (EDFMenu.SubItems.Count >= MaxGroups))
            {
                MessageBox.Show("Can't create more than " + MaxGroups + " groups");
                return;
            }

            if(ED3Mode && (SelectedItem != EDFMenu))
            {
                MessageBox.Show("Can't create sub-groups");
                return;
            }

            TUIMenuItem NewItemRef = mcxs.CreateMenu(SelectedItem, null);
            if (NewItemRef != null)
            {
                mcxs.SetDescr(NewItemRef, "EN", "New menu #" + NewItemRef.ItemID);
                TreeNode node = LoadMenuIntoTree(lstMenuTree.SelectedNode.Nodes, NewItemRef);
                lstMenuTree.SelectedNode = node;
            }
        }

        /// <summary>
        /// Swaps the item with its previous sibling in the model, lets mcxs refresh the order, then
        /// moves the node at the same index in the tree. This works only while tree order matches
        /// SubItems order. For example, an item at index 2 goes to 1, and its node is removed from
        /// position 2 and reinserted at 1. Index 0 and the root node are left in place.
        /// </summary>
        void mnuMoveUp_Click(object sender, System.EventArgs e)
        {
            if ((SelectedItem == null) || (SelectedItemParent == null) || (lstMenuTree.SelectedNode.Parent == null))
                return;

            int index = SelectedItemParent.SubItems.IndexOf(SelectedItem);

            if (index > 0)
            {
                SelectedItemParent.SubItems[index] = SelectedItemParent.SubItems[index - 1];
                SelectedItemParent.SubItems[index - 1] = SelectedItem;
                mcxs.RefreshSubMenuOrder(SelectedItemParent);
                TreeNodeCollection tn = lstMenuTree.SelectedNode.Parent.Nodes;
                TreeNode tnItem = tn[index];
                tn.Remove(tnItem);
                
                tn.Insert(index - 1, tnItem);
                lstMenuTree.SelectedNode = tnItem;
            }
        }

        /// <summary>
        /// Mirror of the move-up handler; the item at index Count - 1 stays where it is.
        /// </summary>
        void mnuMoveDown_Click(object sender, System.EventArgs e)
        {
            if ((SelectedItem == null) || (SelectedItemParent == null) || (lstMenuTree.SelectedNode.Parent == null))
                return;

            int index = SelectedItemParent.SubItems.IndexOf(SelectedItem);

            if (index < SelectedItemParent.SubItems.Count - 1)
            {
                SelectedItemParent.SubItems[index] = SelectedItemParent.SubItems[index + 1];
                SelectedItemParent.SubItems[index + 1] = SelectedItem;
                mcxs.RefreshSubMenuOrder(SelectedItemParent);

                TreeNodeCollection tn = lstMenuTree.SelectedNode.Parent.Nodes;
                TreeNode tnItem = tn[index];

                tn.Remove(tnItem);
                tn.Insert(index + 1, tnItem);
                lstMenuTree.SelectedNode = tnItem;
            }
        }

        /// <summary>
        /// A menu opens the menu dialog and, on OK, every edited field is written back. A parameter
        /// opens the parameter editor. In both cases the node text is refreshed after an OK.
        /// </summary>
        void mnuEdit_Click(object sender, System.EventArgs e)
        {
            if (SelectedItem == null)
                return;

            if (SelectedItem.IsMenu)
            {
                MenuElement currentMenu = SelectedItem.Menu;

                frmMenu f = new frmMenu(currentMenu.MenuID, true, currentMenu, this.mcxs, 4);
                f.Icon = this.Icon;
                // Visibility rules are offered only for second-generation applications and later.
                f.ShowVisibilityRules = this.mcxData.ApplicationTypeE >= MCXApplicationType.kmSwsSecondGeneration;

                DialogResult dr = f.ShowDialog(this);
                if (dr == DialogResult.OK)
                {
                    currentMenu.Label = f.Label;
                    currentMenu.Description = f.Description;
                    currentMenu.OutCodeID = f.OutCode;
                    currentMenu.OutCodeRef = f.OutCodeRef;
                    currentMenu.Level = f.Level;
                    currentMenu.Dependence = f.Dependence;
                    currentMenu.VariableName = f.VariableName;
                    string tmpVisibility = f.Visibility;
                    // An empty visibility string is stored as null.
                    if (string.IsNullOrEmpty(tmpVisibility)) tmpVisibility = null;
                    currentMenu.Visibility = tmpVisibility;
                    currentMenu.Enabled = f.MenuEnabled;
                    // Descriptions are copied by index, so f.LangDesc must hold at least as many
                    // entries as the menu's language list.
                    for (int i = 0; i < currentMenu.LanguageDescriptionList.Count; i++)
                        currentMenu.LanguageDescriptionList[i].Description = f.LangDesc[i];

                    RefreshNode(lstMenuTree.SelectedNode);
                    mcxs.RefreshSubMenuOrder(SelectedItem);
                    // Recounts because Enabled may have changed, and that decides whether this
                    // menu's parameters are counted.
                    RefreshNumVars(EDFMenu);
                }
                f.Dispose();
            }
            else if (SelectedItem.IsParam)
            {
                // Any exception from the parameter editor is reported in a message box and the
                // node is left unchanged.
                try
                {
                    DialogResult dr;

                    frmEditParam frm = new frmEditParam();
                    frm.Icon = this.Icon;
                    if (frm.EditSingleParam(mcxs, SelectedItem, "EDF"))
                        dr = DialogResult.OK;
                    else
                        dr = DialogResult.Cancel;
                    if (dr == DialogResult.OK)
                    {
                        RefreshNode(lstMenuTree.SelectedNode);
                        mcxs.RefreshSubMenuOrder(SelectedItem);
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Can't edit parameter");
                }
            }
        }

        void RefreshNode(TreeNode treeNode)
        {
            // Nodes without a tag, such as virtual I/O groups, keep their text.
            if (treeNode.Tag == null) return;
            
            TUIMenuItem item = (TUIMenuItem)treeNode.Tag;
            // The text is "Label - description" when a label is set and the description alone
            // otherwise, so label "G1" with description "Pumps" gives "G1 - Pumps".
            if (string.IsNullOrEmpty(item.Label))
                treeNode.Text = mcxs.GetDescr(item, "EDF", true);
            else
                treeNode.Text = item.Label + " - " + mcxs.GetDescr(item, "EDF", true);
        }

        void mnuFind_Click(object sender, System.EventArgs e)
        {
            // SearchForm is the SpecialSearchForm created with this form, so its matches are also
            // checked against item fields.
            SearchForm.Search(lstMenuTree);
        }

        /// <summary>
        /// Finds or creates the root menu for an export level and returns it. Levels 1 and 2 share
        /// MNU_EDF, 3 uses MNU_ED3 and 4 uses MNU_ED4, while other levels return null. An existing
        /// menu is returned untouched. New roots are created under mcxs.RootMenu.Parent and
        /// disabled.
        /// </summary>
        public static TUIMenuItem CreateEDFMenu(ShapeInterface_v2 mcxs, int EDF_Level)
        {
            string Edf_menu_name = null;
            if (EDF_Level == 1 || EDF_Level == 2)
                Edf_menu_name = "MNU_EDF";
            else if (EDF_Level == 3)
                Edf_menu_name = "MNU_ED3";
            else if (EDF_Level == 4)
                Edf_menu_name = "MNU_ED4" ;
            else
                return null;

            TUIMenuItem EDFMenu = null;

            if (EDF_Level <= 3)
            {
                EDFMenu = mcxs.GetItemByName(Edf_menu_name);
                if (EDFMenu == null)
                {
                    EDFMenu = mcxs.CreateMenu(mcxs.RootMenu.Parent, Edf_menu_name);
                    EDFMenu.Label = EDF_Level == 3 ? "ED3" : "EDF";
                    mcxs.SetDescr(EDFMenu, "EN", EDFMenu.Label);
                    EDFMenu.Menu.Enabled = false;

                    // Levels up to 3 also get an ALL group named after the root plus "_ALL", such
                    // as MNU_ED3_ALL, which mnuRemove_Click refuses to delete.
                    TUIMenuItem EDF_AllMenu = mcxs.CreateMenu(EDFMenu, Edf_menu_name + "_ALL");
                    EDF_AllMenu.Label = "ALL";
                    string s = EDFTemplate.EDFSpecialGroup_All;
                    // When the group text from EDFTemplate starts with '(', its first and last
                    // characters are dropped and the group gets visibility rule "0".
                    if (s.StartsWith("("))
                    {
                        s = s.Substring(1, s.Length - 2);
                        EDF_AllMenu.VisibilityRule = "0";
                    }
                    mcxs.SetDescr(EDF_AllMenu, "EN", s);
                }
            }
            else if(EDF_Level == 4)
            {
                EDFMenu = mcxs.GetItemByName(Edf_menu_name);
                if (EDFMenu == null)
                {
                    EDFMenu = mcxs.CreateMenu(mcxs.RootMenu.Parent, Edf_menu_name);
                    EDFMenu.Label = "ED4";
                    mcxs.SetDescr(EDFMenu, "EN", EDFMenu.Label);
                    EDFMenu.Menu.Enabled = false;
                }
            }
            return EDFMenu;
        }

        /// <summary>
        /// Copies the node's tag into SelectedItem and that item's model parent into
        /// SelectedItemParent; the context-menu actions read only these fields.
        /// </summary>
        void lstMenuTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeView theTreeView = (TreeView)sender;
            theTreeView.SelectedNode = e.Node;
            SelectedItem = (TUIMenuItem)e.Node.Tag;
            if (SelectedItem != null)
                SelectedItemParent = SelectedItem.Parent;
            else
                SelectedItemParent = null;
        }

        void lstMenuTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A TreeView does not select a node on right-click. Routing every click through the
            // selection handler makes the context-menu actions apply to the clicked node.
            lstMenuTree_AfterSelect(sender, new TreeViewEventArgs(e.Node));
        }

        void TEDFMenuEditForm_Load(object sender, System.EventArgs e)
        {
            // Applies the EDFMenuEditWindowPos setting from the global configuration to this form.
            Program.GlobalConfig.EDFMenuEditWindowPos.SetForm(this);
        }

        void lstMenuTree_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Only parameters open the editor on double-click, so double-clicking a menu just
            // expands or collapses it.
            if (SelectedItem.IsParam)
                mnuEdit_Click(sender, new EventArgs());
        }
        
        /// <summary>
        /// Search form that also looks inside the items stored in tree node tags.
        /// </summary>
        private class SpecialSearchForm : frmSearch
        {
            /// <summary>
            /// When SearchAllChecked is set, a tree node with a tag is matched on its item's
            /// fields, and a matching node is selected in the searched control C. Untagged nodes
            /// use the base match. Items are checked field by field, stopping at the first hit,
            /// with extra fields for parameters. Any other object, such as the field values
            /// themselves, goes to the base match.
            /// </summary>
            override protected bool SearchInItem(object o)
            {
                if (o is TreeNode)
                {
                    TreeNode n = (TreeNode)o;
                    if (SearchAllChecked && (n.Tag != null))
                    {
                        if (SearchInItem(n.Tag))
                        {
                            TreeView tr = (TreeView)C;
                            tr.SelectedNode = (TreeNode)o;
                            return true;
                        }
                        else
                            return false;
                    }
                    else
                        return base.SearchInItem(o);
                }
                else if (o is TUIMenuItem)
                {
                    TUIMenuItem item = (TUIMenuItem)o;
                    if (SearchInItem(item.Description))
                        return true;
                    else if (SearchInItem(item.Label))
                        return true;
                    else if (SearchInItem(item.VisibilityRule))
                        return true;
                    else if (SearchInItem(item.Dependency))
                        return true;
                    else if (SearchInItem(item.VariableName))
                        return true;
                    else
                    {
                        if (item.IsParam)
                        {
                            if (SearchInItem(item.Param.TextValues))
                                return true;
                            if (SearchInItem(item.Param.ModbusIndex))
                                return true;
                            if (SearchInItem(item.Param.Unit))
                                return true;
                            if (SearchInItem(item.Param.CidName))
                                return true;
                            if (SearchInItem(item.Param.VidName))
                                return true;
                            if (SearchInItem(item.DefaultStr))
                                return true;
                            if (SearchInItem(item.Min))
                                return true;
                            if (SearchInItem(item.Max))
                                return true;
                        }
                        return false;
                    }
                }
                else
                    return base.SearchInItem(o);
            }
        }

    }

}
