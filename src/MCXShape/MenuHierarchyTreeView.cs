/*
 * A Windows Forms user control that shows a tree of TUIMenuItem menus and parameters and lets the
 * user edit it. LoadMenus stores the ShapeInterface_v2 instance and the root list, rebuilds all
 * tree nodes recursively from the items and restores the previous selection by its text path.
 * Refresh reruns that rebuild, so the ShowIcons setter and drag-and-drop edits end by redrawing
 * from the data model. Edits (move up/down, add menu, paste, drop) change the item lists first,
 * then call mcxs.RefreshSubMenuOrder and raise DataChanged. Each node's Tag holds its item and its
 * Name holds the item's VariableName, which the Find lookups rely on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace MCXShape
{
    public class MenuHierarchyTreeView : UserControl
    {
        /// <summary>
        /// Setup compares ApplicationTypeE, cast to int, with this value. At 3 or above, parameter
        /// links and menus holding both parameters and submenus are enabled; at 2 they are not.
        /// </summary>
        const int MinApplicationTypeForParamLink = 3;

        public string LanguageCode = "EN";
        /// <summary>
        /// LoadMenus stores the caller's list reference here without copying it, so the
        /// RootMenus.Add in mnuAddMenu_Click also adds to the caller's list.
        /// </summary>
        List<TUIMenuItem> RootMenus = new List<TUIMenuItem>();
        /// <summary>
        /// A single instance lives as long as the control and is shared by Search and SearchNext.
        /// </summary>
        LandeTec.frmSearch SearchForm = new LandeTec.frmSearch();
        /// <summary>
        /// Setup sets this on every load. lstMenuTree_DragDrop checks it before it creates a
        /// parameter link.
        /// </summary>
        bool AllowParamLink = false;
        [Browsable(true)]
        public event EventHandler NodeMouseClick;
        [Browsable(true)]
        public event EventHandler DataChanged;
        /// <summary>
        /// LoadMenuIntoTree reads this (through ShowIcons) only while it creates nodes. Image keys
        /// and node fonts are set only when it is true.
        /// </summary>
        bool _ShowIcons = false;

        private IContainer components = null;
        private TreeView lstMenuTree;
        private ImageList imgLst;

        public MenuHierarchyTreeView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disable editing of this module
        /// </summary>
        [Browsable(true)]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Set this property to true to enable icons next to each menu item
        /// </summary>
        [Browsable(true)]
        public bool ShowIcons 
        {
            get
            {
                return _ShowIcons;
            }
            set
            {
                _ShowIcons = value;
                if (_ShowIcons)
                    lstMenuTree.ImageList = imgLst;
                else
                    lstMenuTree.ImageList = null;
                // Refresh rebuilds every node, because icons and fonts are assigned only while
                // nodes are created.
                Refresh();
            }
        }

        /// <summary>
        /// Set true to hide parameters inside the tree list
        /// </summary>
        [Browsable(true)]
        public bool HideParams { get; set; }

        /// <summary>
        /// Set this field to allow the addition of parameters to a menu that already has submenus 
        /// It is not allowed to mix parameters and menus in a single menu
        /// </summary>
        public bool AllowMenuWithParamAndSubMenus { get; set; }

        /// <summary>
        /// The color is forwarded to the inner TreeView, which fills the whole control.
        /// </summary>
        public override Color BackColor
        {
            get
            {
                return lstMenuTree.BackColor;
            }
            set
            {
                lstMenuTree.BackColor = value;
            }
        }

        [Browsable(false)]
        public TUIMenuItem SelectedItem
        {
            get
            {
                // LoadMenuIntoTree puts the TUIMenuItem into each node's Tag, so the cast gives
                // back the model item.
                return (lstMenuTree.SelectedNode == null) ? null : (TUIMenuItem)lstMenuTree.SelectedNode.Tag;
            }
        }

        /// <summary>
        /// Set this to true to allow adding menus only to root menus
        /// </summary>
        public bool Disable2ndLevelMenus;

        /// <summary>
        /// Set this to true to disable adding new menus at top level
        /// </summary>
        public bool DisableTopLevelMenus;
        /// <summary>
        /// LoadMenus sets this field. GetNodeText and most edit methods use it, so they need
        /// LoadMenus to have run first with a non-null instance.
        /// </summary>
        ShapeInterface_v2 mcxs = null;
        /// <summary>
        /// Load a new set of menus
        /// </summary>
        /// <param name="Menus">List of root menus to be added to the tree</param>
        public void LoadMenus(ShapeInterface_v2 mcxs, List<TUIMenuItem> Menus)
        {
            this.mcxs = mcxs;
            RootMenus = Menus;
            // Setup has to run after mcxs is assigned, because it reads the application type from
            // mcxs.
            Setup();
            
            // FullPath joins node texts with the TreeView's PathSeparator, which defaults to a
            // backslash. The Split below relies on that default.
            string SelectedNodePath = null;
            if (lstMenuTree.SelectedNode != null)
                SelectedNodePath = lstMenuTree.SelectedNode.FullPath;

            // BeginUpdate stops redrawing until EndUpdate, so the clear and rebuild do not repaint
            // node by node.
            lstMenuTree.BeginUpdate();
            lstMenuTree.Nodes.Clear();
            System.GC.Collect();
            foreach (TUIMenuItem mnu in RootMenus)
                LoadMenuIntoTree(lstMenuTree.Nodes, mnu);

            // The remembered path is walked one level at a time. At each level the first node
            // whose text matches is expanded and selected, and the walk stops at the first level
            // with no match. For example, if "Main\Setup\Temp" was selected and Temp is gone, Main
            // and Setup are expanded and Setup stays selected. Matching is by display text, so a
            // node whose label has changed is not found.
            if (SelectedNodePath != null)
            {
                string[] sNodes = SelectedNodePath.Split('\\');
                //search the node by node name path
                int idx = 0;
                TreeNodeCollection tn = lstMenuTree.Nodes;
                while (idx < sNodes.Length)
                {
                    bool Found = false;
                    foreach (TreeNode n in tn)
                    {
                        if (n.Text == sNodes[idx])
                        {
                            n.Expand();
                            idx++;
                            tn = n.Nodes;
                            lstMenuTree.SelectedNode = n;
                            n.EnsureVisible();
                            Found = true;
                            break;
                        }
                    }
                    if (!Found)
                    {
                        break;
                    }
                }
            }
            else
            if (lstMenuTree.Nodes.Count >= 1)
                lstMenuTree.Nodes[0].Expand();

            lstMenuTree.EndUpdate();
        }

        /// <summary>
        /// This reloads from the stored mcxs and RootMenus. Every Refresh therefore reruns Setup
        /// and rebuilds the whole tree.
        /// </summary>
        public override void Refresh()
        {
            LoadMenus(this.mcxs,RootMenus);
            base.Refresh();
        }


        public void Search()
        {
            SearchForm.Search(lstMenuTree);
        }
        public void SearchNext()
        {
            SearchForm.SearchNext();
        }
        /// <summary>
        /// Only direct subitems are checked. Null or empty SubItems gives false.
        /// </summary>
        public bool MenuHasParams(TUIMenuItem Menu)
        {
            if (Menu.SubItems != null)
            {
                foreach (TUIMenuItem i in Menu.SubItems)
                    if (i.IsParam)
                        return true;
            }
            return false;
        }
        /// <summary>
        /// Find searches the whole tree for nodes named after Menu.VariableName. With Item given,
        /// the direct children of every match are searched. The break leaves only the inner loop,
        /// so when several menu nodes share the name, a child found under a later one replaces an
        /// earlier find. With Item null, the first match is used.
        /// </summary>
        public void SelectNode(TUIMenuItem Menu, TUIMenuItem Item)
        {
            TreeNode tn = null;
            TreeNode[] tArr = lstMenuTree.Nodes.Find(Menu.VariableName, true);
            if (Item != null)
            {
                foreach (TreeNode n in tArr)
                {
                    foreach (TreeNode n1 in n.Nodes)
                    {
                        if (n1.Name == Item.VariableName)
                        {
                            tn = n1;
                            break;
                        }
                    }
                }
            }
            else
                if (tArr.Length != 0)
                    tn = tArr[0];

            // The node is assigned only when it differs from the current selection, so
            // re-selecting the same item does not raise AfterSelect again. A menu is also expanded
            // when it is selected on its own.
            if ((tn != null) && (lstMenuTree.SelectedNode != tn))
            {
                lstMenuTree.SelectedNode = tn;
                lstMenuTree.SelectedNode.EnsureVisible();
                if (Item == null)
                    lstMenuTree.SelectedNode.Expand();
            }
        }

        /// <summary>
        /// Non-menu items are ignored. Expanding opens the whole subtree under the node.
        /// </summary>
        public void ExpandCollapseMenu(TUIMenuItem Menu, bool bExpand)
        {
            if (!Menu.IsMenu)
                return;
            TreeNode tn = GetNode(Menu, null);
            if (tn != null)
                if (bExpand)
                    tn.ExpandAll();
                else
                    tn.Collapse();
        }
        /// <summary>
        /// The item is copied into a new, empty ShapeInterface_v2 and its mcxData is serialized to
        /// XML. The clipboard then gets two formats: the XML under "MCXShapeData" and the node's
        /// display text as Unicode text. A null item leaves the XML null, which clears the
        /// clipboard.
        /// </summary>
        public void CopyToClipboard(TUIMenuItem Item)
        {
            string XMLConfiguration = null;
            if (Item != null)
            {
                ShapeInterface_v2 CopyMcxs = ShapeInterface_v2.CreateNewMCXS();
                if (CopyMcxs == null)
                {
                    MessageBox.Show("Configuration file missing!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                ShapeInterface_v2.CopyMenu(mcxs, Item, CopyMcxs, CopyMcxs.RootMenu, true, true, false);
                XMLConfiguration = LandeTec.Utils.SaveXMLParamsToString(CopyMcxs.mcxData);
            }
            if (String.IsNullOrEmpty(XMLConfiguration))
                Clipboard.Clear();
            else
            {
                DataObject dataObject = new DataObject();
                dataObject.SetData("MCXShapeData", XMLConfiguration);
                dataObject.SetData(DataFormats.UnicodeText, GetNodeText(Item));
                // With true as the second argument, the data stays on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(dataObject, true);
            }
        }
        /// <summary>
        /// Paste is refused when the control is read-only or the destination is not a menu. The
        /// "MCXShapeData" format is preferred. Otherwise plain text is tried as XML.
        /// </summary>
        public void CopyFromClipboard(TUIMenuItem DestMenu, bool CreateNewParameters)
        {
            if (ReadOnly)
                return;
            if ((DestMenu == null) || (!DestMenu.IsMenu))
                return;
            string XMLConfiguration = null;
            if (Clipboard.ContainsData("MCXShapeData"))
                XMLConfiguration = (string)Clipboard.GetData("MCXShapeData");
            else
            if (Clipboard.ContainsText())
                XMLConfiguration = Clipboard.GetText();
            if (!String.IsNullOrEmpty(XMLConfiguration))
            {                
                // A null result means the text could not be used as configuration, and nothing is
                // pasted.
                MCXShapeData CopyData = LandeTec.Utils.LoadXMLParamsFromString<MCXShapeData>(XMLConfiguration, (MCXShapeData)null);
                if (CopyData == null)
                    return;
                ShapeInterface_v2 iCopyMenu = ShapeInterface_v2.LoadData(CopyData);
                // CopyToClipboard copied the item under RootMenu, so each child of the loaded
                // RootMenu is copied into DestMenu.
                foreach (TUIMenuItem Item in iCopyMenu.RootMenu.SubItems)
                    ShapeInterface_v2.CopyMenu(iCopyMenu, Item, mcxs, DestMenu, true, CreateNewParameters, false);
                if (DataChanged != null)
                    DataChanged(this, null);
            }
        }
        #region Up and Down button
        /// <summary>
        /// Root-level nodes have no tree parent and are not moved. The swap assumes the node's
        /// index among its tree siblings equals idx in SubItems.
        /// </summary>
        public void mnuMoveUp_Click(object sender, EventArgs e)
        {
            if ((SelectedItem == null) || (SelectedItemParent == null) || (lstMenuTree.SelectedNode.Parent == null))
                return;
            int idx = SelectedItemParent.SubItems.IndexOf(SelectedItem);
            if (idx > 0)
            {
                // The item is swapped with its previous sibling. For example, [A,B,C] with C
                // selected (idx 2) becomes [A,C,B].
                SelectedItemParent.SubItems[idx] = SelectedItemParent.SubItems[idx - 1];
                SelectedItemParent.SubItems[idx - 1] = SelectedItem;
                // RefreshSubMenuOrder is called after every list reorder in this file, so mcxs
                // sees the new order.
                mcxs.RefreshSubMenuOrder(SelectedItemParent);
                TreeNodeCollection col = lstMenuTree.SelectedNode.Parent.Nodes;
                // col[idx] is the selected node. Removing it drops the selection, so the selection
                // is set again after the insert.
                TreeNode tnTmp = col[idx];
                col.Remove(tnTmp);
                col.Insert(idx - 1, tnTmp);
                lstMenuTree.SelectedNode = tnTmp;
            }
        }
        public void mnuMoveDown_Click(object sender, EventArgs e)
        {
            if ((SelectedItem == null) || (SelectedItemParent == null) || (lstMenuTree.SelectedNode.Parent == null))
                return;
            int idx = SelectedItemParent.SubItems.IndexOf(SelectedItem);
            // The last item cannot move further down, so nothing happens for it.
            if (idx < SelectedItemParent.SubItems.Count - 1)
            {
                SelectedItemParent.SubItems[idx] = SelectedItemParent.SubItems[idx + 1];
                SelectedItemParent.SubItems[idx + 1] = SelectedItem;
                mcxs.RefreshSubMenuOrder(SelectedItemParent);
                TreeNodeCollection col = lstMenuTree.SelectedNode.Parent.Nodes;
                TreeNode tnTmp = col[idx];
                col.Remove(tnTmp);
                col.Insert(idx + 1, tnTmp);
                lstMenuTree.SelectedNode = tnTmp;
            }
        }
        #endregion
        #region Add Menu button
        /// <summary>
        /// The new menu is added under the selected menu, or at the top level when nothing is
        /// selected; then only the top-level restriction is checked.
        /// </summary>
        public void mnuAddMenu_Click(object sender, EventArgs e)
        {
            if ((DisableTopLevelMenus) && (SelectedItem == null))
            {
                MessageBox.Show("Select a menu.");
                return;
            }
            if ((SelectedItem != null) && (!SelectedItem.IsMenu))
            {
                MessageBox.Show("Select a menu.");
                return;
            }
            // With nothing selected, RootMenus.Contains(null) is false, so this check also blocks
            // adding at the top level.
            if ((Disable2ndLevelMenus) && (!RootMenus.Contains(SelectedItem)))
            {
                MessageBox.Show("You can only add menus at root level");
                return;
            }
            List<TUIMenuItem> Items = new List<TUIMenuItem>();
            TSelectVariableForm f = new TSelectVariableForm();
            // The dialog fills Items. Only the first selected entry is used.
            DialogResult dr = f.ShowMenuListSingleSelection(mcxs, null, Items, true);
            // With nothing selected the target is the top level, the parent of the root menu.
            TUIMenuItem Target = (SelectedItem != null) ? SelectedItem : mcxs.RootMenu.Parent;
            if ((dr == DialogResult.OK) && (Items.Count >= 1))
            {
                // If the target already has a subitem with that name, the add is skipped silently.
                if (Target.GetSubItem(Items[0].VariableName) == null)
                {
                    // The walk goes up from the target through every ancestor. If any of them has
                    // the chosen name, adding the menu would place it under itself, so the add is
                    // refused.
                    TUIMenuItem tmp = Target;
                    while (tmp != null)
                    {
                        if (tmp.VariableName == Items[0].VariableName)
                        {
                            MessageBox.Show("Can't add a menu to one of its child menu");
                            return;
                        }
                        tmp = tmp.Parent;
                    }
                    // CloneMenu copies the chosen menu into Target within the same mcxs. A null
                    // result adds nothing.
                    TUIMenuItem Clone = CloneMenu(Items[0], Target);
                    if (Clone != null)
                    {
                        // A top-level add is also appended to RootMenus, so later Refresh rebuilds
                        // keep the new node.
                        if (SelectedItem == null)
                            RootMenus.Add(Clone);
                        TreeNode tn = LoadMenuIntoTree((SelectedItem != null) ? lstMenuTree.SelectedNode.Nodes : lstMenuTree.Nodes, Clone);
                        lstMenuTree.SelectedNode = tn;
                        if (DataChanged != null)
                            DataChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// This is the parent of the selected item, or null when nothing is selected. The move
        /// handlers need it for the sibling list.
        /// </summary>
        protected TUIMenuItem SelectedItemParent { get { return (SelectedItem != null) ? SelectedItem.Parent : null; } }
        #endregion
        #region Selected Item interaction
        #region Interface
        /// <summary>
        /// Setup runs on every LoadMenus, and therefore on every Refresh. When mcxs is set, it
        /// overwrites AllowMenuWithParamAndSubMenus from the application type, so a value set by
        /// the caller is replaced.
        /// </summary>
        private void Setup()
        {
            lstMenuTree.Font = TColorTheme.ColorTheme.TreeParamFont;
            SearchForm.ShowSearchAll = false;
            if (mcxs == null)
                AllowParamLink = false;
            else
            {
                AllowParamLink = (int)mcxs.mcxData.ApplicationTypeE >= MinApplicationTypeForParamLink;
                AllowMenuWithParamAndSubMenus = (int)mcxs.mcxData.ApplicationTypeE >= MinApplicationTypeForParamLink;
            }
        }

        /// <summary>
        /// Load a menu into atree node. This function can be called recursively to load
        /// an entire tree of menus
        /// </summary>
        /// <param name="Nodes">List of nodes where the loaded menu will be added</param>
        /// <param name="Item">Target menu instance</param>
        /// <returns>Instance of the tree node object that contains the menu</returns>
        private TreeNode LoadMenuIntoTree(TreeNodeCollection Nodes, TUIMenuItem Item)
        {
            // A null item adds no node and returns null. Callers such as mnuAddMenu_Click then
            // select null.
            if (Item == null)
                return null;
            // The node key is the VariableName, which Nodes.Find in SelectNode and GetNode
            // searches for.
            TreeNode tn = Nodes.Add(Item.VariableName, "");
            tn.Tag = Item;
            tn.Text = GetNodeText(Item);
            if (ShowIcons)
            {
                // A node gets its own font only when the theme font for its kind differs from the
                // tree's font. Setup sets the tree font to the parameter font.
                if ((Item.IsMenu) && (lstMenuTree.Font != TColorTheme.ColorTheme.TreeMenuFont))
                    tn.NodeFont = TColorTheme.ColorTheme.TreeMenuFont;
                else
                    if ((Item.IsParam) && (lstMenuTree.Font != TColorTheme.ColorTheme.TreeParamFont))
                        tn.NodeFont = TColorTheme.ColorTheme.TreeParamFont;
                string ImgKey;
                // Image keys are chosen in this order: root menus first, then other menus, alarms,
                // I/O items, commands, and finally plain parameters. Each key must match a name
                // added to imgLst.
                if (RootMenus.Contains(Item))
                    ImgKey = "MainMenuSphere.ico";
                else
                    if (Item.IsMenu)
                        ImgKey = "MenuBlue.ico";
                    else
                        if (Item is TUIMenuItemAlarm)
                            ImgKey = "Alarm_16x16.png";
                        else
                            if (Item is TUIMenuItemIO)
                                ImgKey = "I_O_16x16.png";
                            else
                                if (Item.IsCommand)
                                    ImgKey = "CMD_16x16.png";
                                else
                                    ImgKey = "ParamViolet.ico";
                tn.ImageKey = ImgKey;
                tn.SelectedImageKey = ImgKey;
            }

            // Recursion builds the whole subtree. With HideParams set, every non-menu subitem is
            // skipped together with anything under it.
            if (Item.SubItems != null)
            {
                foreach (TUIMenuItem i in Item.SubItems)
                    if ((!HideParams) || (i.IsMenu))
                        LoadMenuIntoTree(tn.Nodes, i);
            }

            return tn;
        }

        void lstMenuTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {

            // MouseDown clears the selection first. Clicking a node selects it here, while
            // clicking empty space leaves nothing selected.
            lstMenuTree.SelectedNode = e.Node;
        }

        private void lstMenuTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (ReadOnly)
                return;
            // Only a left-button drag of an actual node starts drag-and-drop.
            if ((e.Item == null) || (e.Button != MouseButtons.Left))
                return;
            lstMenuTree.DoDragDrop(e.Item, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link);
        }

        private void lstMenuTree_DragDrop(object sender, DragEventArgs e)
        {
            // IsCut and IsLink come from bits 8 and 32 of KeyState. The drop acts on these flags
            // directly, not on the Effect chosen in DragOver.
            Boolean IsLink = false;
            Boolean IsCut = false;
            if ((e.KeyState & 8) != 0) //CTRL Key
                IsCut = true;
            if ((e.KeyState & 32) != 0) //SHIFT Key
                IsLink = true;
            
            if (IsLink && !AllowParamLink)
                return;
            // The drop point comes in screen coordinates and is converted to tree coordinates to
            // find the target node.
            TreeNode tn = lstMenuTree.GetNodeAt(lstMenuTree.PointToClient(new Point(e.X, e.Y)));
            TreeNode tn1 = (TreeNode)e.Data.GetData(typeof(TreeNode));

            TUIMenuItem OldMenu = null;
            TUIMenuItem Item = null;
            TUIMenuItem TargetMenu = null;
            TUIMenuItem TargetItem = null;

            Item = (TUIMenuItem)tn1.Tag;
            if ((tn == null) || ((TUIMenuItem)tn.Tag == null))
                return;
            TargetItem = (TUIMenuItem)tn.Tag;
            OldMenu = Item.Parent;
            // A drop on a menu targets that menu. A drop on any other item targets that item's
            // parent, and TargetItem then marks the position.
            if (TargetItem.IsMenu)
            {
                TargetMenu = TargetItem;
                TargetItem = null;
            }
            else
                TargetMenu = TargetItem.Parent;

            // When mixing is not allowed, a parameter cannot go into a menu that already has
            // subitems but no parameters, which means the menu holds only submenus.
            if (Item.IsParam)
            {
                if (!AllowMenuWithParamAndSubMenus)
                {
                    if ((TargetMenu.SubItems != null) && (TargetMenu.SubItems.Count > 0) && (!MenuHasParams(TargetMenu)))
                    {
                        MessageBox.Show("Here you can not add a parameter!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                if (IsLink)
                {
                    //Create a parameter link
                    mcxs.AddParameterReference(TargetMenu, Item);
                }
                else
                    if (TargetMenu != OldMenu)
                {
                    //Move the parameter in this case
                    mcxs.AddParameterReference(TargetMenu, Item);
                    // A move adds a reference in the new menu, then removes the parameter from the
                    // old one. TargetItem is cleared so no reorder follows.
                    mcxs.RemoveItemFromMenu(OldMenu, Item.VariableName);
                    TargetItem = null;
                }
                else
                {
                    //Reorder the parameters in the menu
                }
                // While TargetItem is still set (a link, or a drop inside the same menu), the item
                // is taken out by name and inserted before the target. For example, [P1,P2,P3]
                // with P3 dropped on P1 becomes [P3,P1,P2]. If the target is not found, the item
                // is appended.
                if (TargetItem != null)
                {
                    int idx = TargetMenu.SubItems.FindIndex((TUIMenuItem x) => { return x.VariableName == Item.VariableName; });
                    if (idx >= 0)
                        TargetMenu.SubItems.RemoveAt(idx);

                    int ti = TargetMenu.SubItems.FindIndex((TUIMenuItem x) => { return x.VariableName == TargetItem.VariableName; });
                    if (ti < 0)
                        TargetMenu.SubItems.Add(Item);
                    else
                        TargetMenu.SubItems.Insert(ti, Item);
                }
            }
            else
                if (Item.IsMenu)
                {
                    // A menu cannot be dropped onto a parameter. It also cannot go into a menu
                    // that has parameters unless IsCut is set.
                    if (((TargetItem != null) && (TargetItem.IsParam)) || ((MenuHasParams(TargetMenu)) && (!IsCut)))
                    {
                        MessageBox.Show("Here you can not add a menu!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    int FoundIdx = -1;
                    if (IsCut)
                    {
                        //move the menu next to the target menu
                        TUIMenuItem TM = (TargetMenu.Parent != null) ? TargetMenu.Parent : mcxs.RootMenu;

                        TUIMenuItem OM = ((Item.Parent != null) ? Item.Parent : mcxs.RootMenu);

                        // i is found by ItemID and iN by VariableName, before any removal. If the
                        // item sat earlier in the same list, removing it shifts the target left.
                        // For example, in [A,B,C], dropping A onto C gives i=2 and iN=0, and the
                        // result is [B,C,A].
                        int i = TM.SubItems.FindIndex((TUIMenuItem x) => { return x.ItemID == TargetMenu.ItemID; });
                        int iN = OM.SubItems.FindIndex((TUIMenuItem x) => { return x.VariableName == Item.VariableName; });
                        // TargetMenu becomes the new parent, so the Parent update and the order
                        // refresh below apply to it.
                        TargetMenu = TM;
                        if ((i < 0) || (iN < 0))
                        {
                            MessageBox.Show("Here you can not move the menu!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        if (iN >= 0)
                            OM.SubItems.RemoveAt(iN);
                        TargetMenu.SubItems.Insert(i, Item);
                    }
                    else
                    {
                        // Without the modifier, the menu becomes a child of the target menu. Any
                        // copy of it already there is removed, so the menu appears once (dropped on
                        // its own parent, it moves to the end). SubItems is created when the target
                        // has none.
                        if (TargetItem != null)
                            FoundIdx = TargetMenu.SubItems.FindIndex((TUIMenuItem x) => { return x.VariableName == TargetItem.VariableName; });
                        int iN = -1;
                        if (TargetMenu.SubItems != null)
                            iN = TargetMenu.SubItems.FindIndex((TUIMenuItem x) => { return x.VariableName == Item.VariableName; });
                        int ii = OldMenu.SubItems.FindIndex((TUIMenuItem x) => { return x.VariableName == Item.VariableName; });
                        if (iN >= 0)
                            TargetMenu.SubItems.RemoveAt(iN);
                        if (ii >= 0 && OldMenu != TargetMenu)
                            OldMenu.SubItems.RemoveAt(ii);
                        if (FoundIdx < 0)
                        {
                            if (TargetMenu.SubItems == null)
                                TargetMenu.SubItems = new List<TUIMenuItem>();
                            TargetMenu.SubItems.Add(Item);
                        }
                        else
                            TargetMenu.SubItems.Insert(FoundIdx, Item);
                    }
                    // Both the in-memory Parent link and the stored ParentID are updated, so the
                    // model and its data agree on the new parent.
                    Item.Parent = TargetMenu;
                    Item.Menu.ParentID = TargetMenu.ItemID;
                }
                else
                    if ((Item is TUIMenuItemEnum) && ((TUIMenuItemEnum)Item).IsEnumValue)
                    {
                        // Inside the same owner, the enum value is re-inserted before the item it
                        // was dropped on. Dropped on the owner itself, it has no position match
                        // and is appended.
                        if (OldMenu == TargetMenu)
                        {
                            //Reorder the enum list
                            OldMenu.RemoveItem(Item);
                            int i = TargetMenu.SubItems.FindIndex((TUIMenuItem x) => { return (x == TargetItem); });
                            if (i >= 0)
                            {
                                TargetMenu.SubItems.Insert(i, Item);
                                Item.Parent = TargetMenu;
                            }
                            else
                                TargetMenu.AddSubItem(Item);
                        }
                        else
                            if ((TargetMenu == null) && (OldMenu == TargetItem))
                            {
                                //Move here the enum element
                                OldMenu.RemoveItem(Item);
                                TargetItem.AddSubItem(Item);
                            }
                            else
                                return;
                    }
            // The order of both the old and the new parent is refreshed. The tree is then rebuilt
            // from the model before listeners are told about the change.
            mcxs.RefreshSubMenuOrder(TargetMenu);
            mcxs.RefreshSubMenuOrder(OldMenu);
            Refresh();
            if (DataChanged != null)
                DataChanged(this, null);

        }

        /// <summary>
        /// Only TreeNode data is accepted. The node under the cursor is selected as feedback, which
        /// raises AfterSelect and NodeMouseClick during the drag. Dropping a node on itself shows
        /// no effect.
        /// </summary>
        private void lstMenuTree_DragOver(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(TreeNode)))
                e.Effect = DragDropEffects.None;
            else
            {
                lstMenuTree.Focus();
                TreeNode tn = (TreeNode)e.Data.GetData(typeof(TreeNode));
                TreeNode dn = lstMenuTree.GetNodeAt(lstMenuTree.PointToClient(new Point(e.X, e.Y)));
                if (dn != null)
                    dn.TreeView.SelectedNode = dn;
                if (dn == tn)
                    e.Effect = DragDropEffects.None;
                else
                    if ((e.KeyState & 32) != 0)
                        e.Effect = DragDropEffects.Link;
                    else
                        e.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// Only the display text is recomputed. Children and icons are left as they are.
        /// </summary>
        private void RefreshNode(TreeNode treeNode)
        {
            if (treeNode.Tag == null)
                return;
            TUIMenuItem it = (TUIMenuItem)treeNode.Tag;
            treeNode.Text = GetNodeText(it);
        }

        /// <summary>
        /// Enum values show as "value = description". Root menus and unlabeled items show the
        /// description only. Others show as "label - description", for example "P01 - Temperature".
        /// </summary>
        string GetNodeText(TUIMenuItem x)
        {
            if (x is TUIMenuItemEnum && ((TUIMenuItemEnum)x).IsEnumValue)
                return ((TUIMenuItemEnum)x).Value.ToString()+" = "+ mcxs.GetDescr(x, LanguageCode, true);
            else
                if (string.IsNullOrEmpty(x.Label) || RootMenus.Contains(x) )
                    return mcxs.GetDescr(x, LanguageCode, true);
                else
                    return x.Label + " - " + mcxs.GetDescr(x, LanguageCode, true);
        }

        /// <summary>
        /// This is the same lookup as in SelectNode, but it returns the node without selecting it.
        /// </summary>
        private TreeNode GetNode(TUIMenuItem Menu, TUIMenuItem Item)
        {
            TreeNode tn = null;
            TreeNode[] tArr = lstMenuTree.Nodes.Find(Menu.VariableName, true);
            if (Item != null)
            {
                foreach (TreeNode n in tArr)
                {
                    foreach (TreeNode n1 in n.Nodes)
                    {
                        if (n1.Name == Item.VariableName)
                        {
                            tn = n1;
                            break;
                        }
                    }
                }
            }
            else
                if (tArr.Length != 0)
                    tn = tArr[0];
            return tn;
        }
        #endregion

        private void lstMenuTree_MouseDown(object sender, MouseEventArgs e)
        {
            lstMenuTree.SelectedNode = null;
        }

        /// <summary>
        /// Every selection change is forwarded, including changes made by LoadMenus, SelectNode and
        /// DragOver.
        /// </summary>
        void lstMenuTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (NodeMouseClick != null)
                NodeMouseClick(this, null);
        }
        #endregion
        #region Context related function
        /// <summary>
        /// A null source or root gives null. Otherwise the copy is made inside the same mcxs, under
        /// Root.
        /// </summary>
        TUIMenuItem CloneMenu(TUIMenuItem Source, TUIMenuItem Root)
        {
            if (Source == null || Root == null)
                return null;

            //Load into a new structure
            return ShapeInterface_v2.CopyMenu(mcxs, Source, mcxs, Root, true, true, false);
        }
        #endregion

        /// <summary>
        /// The ImageList is owned by components, so disposing components releases it along with the
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The loop adds each image under its resource name. The SetKeyName calls that follow set
        /// the same names by index, so their order must match the array. HideSelection is false, so
        /// the selected node stays highlighted when the tree loses focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuHierarchyTreeView));
            this.lstMenuTree = new System.Windows.Forms.TreeView();
            this.imgLst = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lstMenuTree
            // 
            this.lstMenuTree.AllowDrop = true;
            this.lstMenuTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lstMenuTree.HideSelection = false;
            this.lstMenuTree.Location = new System.Drawing.Point(0, 0);
            this.lstMenuTree.Name = "lstMenuTree";
            this.lstMenuTree.Size = new System.Drawing.Size(245, 345);
            this.lstMenuTree.TabIndex = 0;
            this.lstMenuTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lstMenuTree_ItemDrag);
            this.lstMenuTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstMenuTree_AfterSelect);
            this.lstMenuTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.lstMenuTree_NodeMouseClick);
            this.lstMenuTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstMenuTree_DragDrop);
            this.lstMenuTree.DragOver += new System.Windows.Forms.DragEventHandler(this.lstMenuTree_DragOver);
            this.lstMenuTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lstMenuTree_MouseDown);
            // 
            // imgLst
            // 
            // Mono cannot read an ImageListStreamer: the list is filled from the single images of the resources.
            foreach (string key in new string[] { "Mondo.ico", "Casa.ico", "Strada.ICO", "Archivio.ICO", "UtilityText.ico", "repair.ico", "otheroptions.ico", "DALVIREX - GD - Icona MCXShape 16x16.ico", "DALVIREX - GD - Icona menu 16x16..ico", "DALVIREX - GD - Icona parametro 16x16.ico", "MainMenuSphere.ico", "MenuBlue.ico", "ParamViolet.ico", "ParamLink.ico", "Alarm_16x16.png", "I_O_16x16.png", "CMD_16x16.png" }) this.imgLst.Images.Add(key, (System.Drawing.Image)resources.GetObject(key));
            this.imgLst.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLst.Images.SetKeyName(0, "Mondo.ico");
            this.imgLst.Images.SetKeyName(1, "Casa.ico");
            this.imgLst.Images.SetKeyName(2, "Strada.ICO");
            this.imgLst.Images.SetKeyName(3, "Archivio.ICO");
            this.imgLst.Images.SetKeyName(4, "UtilityText.ico");
            this.imgLst.Images.SetKeyName(5, "repair.ico");
            this.imgLst.Images.SetKeyName(6, "otheroptions.ico");
            this.imgLst.Images.SetKeyName(7, "DALVIREX - GD - Icona MCXShape 16x16.ico");
            this.imgLst.Images.SetKeyName(8, "DALVIREX - GD - Icona menu 16x16..ico");
            this.imgLst.Images.SetKeyName(9, "DALVIREX - GD - Icona parametro 16x16.ico");
            this.imgLst.Images.SetKeyName(10, "MainMenuSphere.ico");
            this.imgLst.Images.SetKeyName(11, "MenuBlue.ico");
            this.imgLst.Images.SetKeyName(12, "ParamViolet.ico");
            this.imgLst.Images.SetKeyName(13, "ParamLink.ico");
            this.imgLst.Images.SetKeyName(14, "Alarm_16x16.png");
            this.imgLst.Images.SetKeyName(15, "I_O_16x16.png");
            this.imgLst.Images.SetKeyName(16, "CMD_16x16.png");
            // 
            // MenuHierarchyTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lstMenuTree);
            this.Name = "MenuHierarchyTreeView";
            this.Size = new System.Drawing.Size(245, 345);
            this.ResumeLayout(false);
        }
    }
}
