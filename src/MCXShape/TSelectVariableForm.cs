/*
 * Builds a modal tree picker over a controller shape model and returns the chosen variable or menu
 * names as a semicolon-separated string. Each public Show entry point sets the mode flags and
 * normalises the incoming selection into SelectedItems. It then fills lstSelectVar from mcxs plus
 * the generated VIO, physical I/O and normalized branches, pre-checks the matching nodes and runs
 * ShowDialog. After OK, the checked or highlighted nodes are walked back into the result string.
 * The mode flags, SelectedItems and mcxs are instance state read by every loader and event
 * handler, so an entry point must set them before the tree is loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Xml.XPath;
using System.Xml.Schema;
using LandeTec;


namespace MCXShape
{
    /// <summary>
    /// One instance can be shown more than once, because every Show call clears the tree. The
    /// public EDFMenuFirst, NormalizedMenuFirst and AllowOnlyWritable options keep whatever value
    /// the caller last set.
    /// </summary>
    public class TSelectVariableForm : Form
    {
        /// <summary>
        /// Assigned at the start of each Show call; every Load and Create helper reads the model
        /// through this field, so it must be set before any of them runs.
        /// </summary>
        private ShapeInterface_v2 mcxs;
        /// <summary>
        /// Incoming selection in ";name;name;" form, so a whole-name test is IndexOf(";" + name +
        /// ";") and a name cannot match part of a longer one; an empty string means nothing is
        /// preselected.
        /// </summary>
        private string SelectedItems;

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private LandeTec.TriStateTreeView lstSelectVar;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.ContextMenuStrip mnuTree;
        private System.Windows.Forms.ToolStripMenuItem mnuFind;
        private System.Windows.Forms.Button btnEnableMultiple;
        private System.Windows.Forms.ToolStripMenuItem mnuFindNext;
        private System.Windows.Forms.Label lblNumVars;
        private System.Windows.Forms.Label txtNumVars;
        private System.Windows.Forms.Timer tmrRefresh;
        /// <summary>
        /// When true, the MNU_EDF, MNU_ED3 and MNU_ED4 branches are loaded before the root menu
        /// instead of after the VIO and alarm branches; only the variable list reads it.
        /// </summary>
        public bool EDFMenuFirst = false;
        /// <summary>
        /// When true, the Normalized branch is placed before the root menu instead of at the very
        /// end of the variable list.
        /// </summary>
        public bool NormalizedMenuFirst = false;
        /// <summary>
        /// Read by LoadMenuIntoTree, which then drops every read-only parameter together with its
        /// subtree, in menu mode as well as variable mode.
        /// </summary>
        public bool AllowOnlyWritable = false;

        public TSelectVariableForm()
        {
            InitializeComponent();
        }

        #region Show menu list
        /// <summary>
        /// The result comes back through lstSelected, which ShowMenuList also uses as the
        /// preselection; the empty string only satisfies the ref parameter.
        /// </summary>
        public DialogResult ShowMenuListSingleSelection(ShapeInterface_v2 mcxs, TUIMenuItem RootMenu, List<TUIMenuItem> lstSelected, bool bShowVariables = false)
        {
            string cSelected = "";
            return ShowMenuList(mcxs, RootMenu, ref cSelected, lstSelected, bShowVariables);
        }
        /// <summary>
        /// With no list, the preselection and the result both travel through cSelected.
        /// </summary>
        public DialogResult ShowMenuListSingleSelection(ShapeInterface_v2 mcxs, TUIMenuItem RootMenu, ref string cSelected, bool bShowVariables = false)
        {
            return ShowMenuList(mcxs, RootMenu, ref cSelected, null, bShowVariables);
        }

        /// <summary>
        /// bMultiple true keeps the checkbox images, and the result becomes every checked menu name
        /// rather than the highlighted node.
        /// </summary>
        public DialogResult ShowMenuListMultipleSelection(ShapeInterface_v2 mcxs, TUIMenuItem RootMenu, ref string cSelected, bool bShowVariables = false)
        {
            return ShowMenuList(mcxs, RootMenu, ref cSelected, null, bShowVariables, true);
        }
        #endregion

        #region ShowVarList
        /// <summary>
        /// Hides the checkboxes by clearing StateImageList and reuses the multiple-selection
        /// loader. Resetting FirstSelected lets the first preselected match become the highlighted
        /// node.
        /// </summary>
        public DialogResult ShowVarListSingleSelection(ShapeInterface_v2 mcxs, ref string cSelected)
        {
            FirstSelected = false;
            SingleMode = true;
            AllowMultipleMode = false;
            AllowOnlyAlarms = false;
            lstSelectVar.StateImageList = null;

            DialogResult ret = ShowVarListMultipleSelection(mcxs, ref cSelected);

            // After OK the highlighted node replaces whatever the loader returned. A menu node or
            // a header whose Tag is null, such as "ALR - Alarms", yields "".
            if ((ret == DialogResult.OK) && (lstSelectVar.SelectedNode != null))
            {
                TUIMenuItem selnode = (TUIMenuItem)lstSelectVar.SelectedNode.Tag;
                if ((selnode != null) && (selnode.IsParam || (selnode is TUIMenuItemIO) || (selnode is TUIMenuItemAlarm))) cSelected = selnode.VariableName;
                else cSelected = "";

            }
            return ret;
        }
        /// <summary>
        /// Opens in single mode with the "Multiple selection" button visible. That button closes
        /// the dialog with Retry, and the dialog is then shown again with checkboxes and without
        /// the button.
        /// </summary>
        public DialogResult ShowVarListSingleOrMultipleSelection(ShapeInterface_v2 mcxs, ref string cSelected)
        {
            FirstSelected = false;
            SingleMode = true;
            AllowMultipleMode = true;
            AllowOnlyAlarms = false;
            // Clearing StateImageList removes the checkboxes, so the old list is kept to restore
            // them for the second, multiple-selection showing.
            ImageList lstold = lstSelectVar.StateImageList;
            lstSelectVar.StateImageList = null;

            DialogResult ret = ShowVarListMultipleSelection(mcxs, ref cSelected);
            if (ret == DialogResult.Retry)
            {
                lstSelectVar.StateImageList = lstold;
                AllowMultipleMode = false;
                ret = ShowVarListMultipleSelection(mcxs, ref cSelected);
            }

            // btnEnableMultiple_Click sets SingleMode to false. After a switch to multiple
            // selection, the checked-node string from the second showing is therefore kept as the
            // result.
            if (SingleMode && (ret == DialogResult.OK) && (lstSelectVar.SelectedNode != null))
            {
                TUIMenuItem selnode = (TUIMenuItem)lstSelectVar.SelectedNode.Tag;
                if ((selnode != null) && (selnode.IsParam || (selnode is TUIMenuItemIO) || (selnode is TUIMenuItemAlarm))) cSelected = selnode.VariableName;
                else cSelected = "";
            }

            return ret;
        }

        /// <summary>
        /// Shared loader for all variable and alarm lists. When AllowOnlyAlarms is false the branch
        /// order is: optional EDF menus, optional Normalized, root menu, VIO, alarms, EDF menus,
        /// internal devices, all variables, then Normalized.
        /// </summary>
        public DialogResult ShowVarListMultipleSelection(ShapeInterface_v2 mcxs, ref string cSelected)
        {
            this.mcxs = mcxs;
            MenuMode = false;
            SingleMenu = false;
            // Only ShowVarListSingleOrMultipleSelection sets AllowMultipleMode before calling
            // here, so only that path shows the switch button.
            btnEnableMultiple.Visible = AllowMultipleMode;
            if(SingleMode) this.Text = "Select variable";
            else
            {
                this.Text = "Select variable(s)";
                txtNumVars.Visible = true;
                lblNumVars.Visible = true;
            }
            // "A|B; C" becomes ";A;B;C;". "A;" becomes ";A;;", and the Replace below collapses it
            // to ";A;". An empty input stays "".
            if (string.IsNullOrEmpty(cSelected)) SelectedItems = "";
            else SelectedItems = ";" + cSelected.Replace('|', ';').Replace(" ", "") + ";";
            SelectedItems = SelectedItems.Replace(";;", ";");

            // A wait cursor covers the tree build, which can add many nodes; the old cursor is
            // restored before the dialog opens.
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;


            // BeginUpdate and EndUpdate suppress repainting while nodes are added. MarkSelected
            // runs inside the pair, so the check marks do not repaint one by one.
            lstSelectVar.BeginUpdate();
            lstSelectVar.Nodes.Clear();
            // In alarms-only mode the tree holds just the alarm branch.
            if (!AllowOnlyAlarms)
            {
                if (EDFMenuFirst)
                {
                    LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_EDF"));
                    LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_ED3"));
                    LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_ED4"));
                }

                if(NormalizedMenuFirst)
                {
                    LoadNormIntoTree(lstSelectVar.Nodes);
                }

                LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.RootMenu, false);
                LoadVIOIntoTree(lstSelectVar.Nodes);
                LoadAlarmsIntoTree(lstSelectVar.Nodes);

                if (!EDFMenuFirst)
                {
                    LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_EDF"));
                    LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_ED3"));
                    LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_ED4"));
                }
                LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.GetItemByName("MNU_internal_Devices"));

                // The flat all-variables list repeats variables already shown under menus. The
                // duplicate test in AddSelectedNodes keeps each name once in the result.
                LoadAllVarsIntoTree(lstSelectVar.Nodes);

                if (!NormalizedMenuFirst)
                {
                    LoadNormIntoTree(lstSelectVar.Nodes);
                }
            }
            else
            {
                LoadAlarmsIntoTree(lstSelectVar.Nodes);
            }
            // A variable that appears in several branches is checked in each of them, because the
            // name test is applied to every node.
            MarkSelected(lstSelectVar.Nodes, SelectedItems);
            lstSelectVar.EndUpdate();
            // Only the first root node is expanded; the others stay collapsed until the user opens
            // them.
            if (lstSelectVar.Nodes.Count >= 1) lstSelectVar.Nodes[0].Expand();

            // RefreshNumVars returns at once in single mode, so the count label is filled only for
            // multiple selection.
            RefreshNumVars();
            
            Cursor.Current = oldCursor;
            
            // ShowDialog blocks until a button handler sets DialogResult and closes the form.
            this.ShowDialog();
            if (DialogResult == DialogResult.OK)
            {
                // The leading ";" lets the duplicate test in AddSelectedNodes match the first name
                // too, and Substring(1) removes it: checked A and B give ";A;B;" and then "A;B;",
                // while nothing checked gives "".
                cSelected = ";";
                AddSelectedNodes(lstSelectVar.Nodes, ref cSelected, null);
                cSelected = cSelected.Substring(1);
            }
            return DialogResult;
        }

        /// <summary>
        /// ShowVarListMultipleSelection does not reset AllowOnlyAlarms, so the flag stays true on
        /// this instance until an entry point that clears it runs.
        /// </summary>
        internal DialogResult ShowAlrListMultipleSelection(ShapeInterface_v2 mcxs, ref string cSelected)
        {
            SingleMenu = false;
            AllowOnlyAlarms = true;
            return ShowVarListMultipleSelection(mcxs, ref cSelected);
        }


        /// <summary>
        /// Depth-first walk that checks every node whose variable name occurs in the SelectedItems
        /// field; the cSelected argument is only handed down the recursion. FirstSelected starts
        /// true on a new instance, so a node is highlighted only when an entry point has reset it
        /// to false.
        /// </summary>
        private void MarkSelected(TreeNodeCollection Nodes, string cSelected)
        {
            foreach (TreeNode n in Nodes)
            {
                if (n.Tag is TUIMenuItem)
                {
                    TUIMenuItem par = (TUIMenuItem)n.Tag;
                    if (!string.IsNullOrEmpty(par.VariableName))
                    {
                        if (SelectedItems.IndexOf(";" + par.VariableName + ";") >= 0)
                        {
                            n.Checked = true;
                            if (!FirstSelected)
                            {
                                FirstSelected = true;
                                lstSelectVar.SelectedNode = n;
                            }
                        }
                    }

                }
                MarkSelected(n.Nodes, cSelected);
            }
        }

        /// <summary>
        /// Under Mono a closed dialog's tree view loses its selection with its handle, while the
        /// Show methods read lstSelectVar.SelectedNode after ShowDialog; the selection is put back.
        /// </summary>
        private new DialogResult ShowDialog()
        {
            TreeNode kept = null;
            FormClosingEventHandler keep = delegate { kept = lstSelectVar.SelectedNode; };
            FormClosing += keep;
            DialogResult dr = base.ShowDialog();
            FormClosing -= keep;
            if (kept != null) lstSelectVar.SelectedNode = kept;
            return dr;
        }

        /// <summary>
        /// The Cancel button also carries DialogResult.Cancel and is the form's CancelButton, so
        /// Escape closes the dialog with the same result.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Setting DialogResult before Close makes ShowDialog return OK to the Show method that is
        /// waiting.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        
        /// <summary>
        /// Adds one node per item and recurses into SubItems, storing the item in Tag; other
        /// methods cast Tag back to TUIMenuItem. When SingleMenu is set, only children whose IsMenu
        /// is true are followed, so parameters never reach the tree in menu-only mode.
        /// </summary>
        private void LoadMenuIntoTree(TreeNodeCollection Nodes, TUIMenuItem Menu, bool UseEDFDescr = false)
        {
            if (Menu == null) return;
            // A read-only parameter is left out together with any children it has.
            if (AllowOnlyWritable)
            {
                if (Menu.IsParam && Menu.IsReadOnly) return;
            }
            string cDescr;
            // Label "P1" with Description "Setpoint" gives "P1 - Setpoint"; an empty label gives
            // just "Setpoint". EDF-descended items take their text from mcxs.GetDescr instead.
            if (UseEDFDescr) cDescr = mcxs.GetDescr(Menu, "EDF", true);
            else if (!string.IsNullOrEmpty(Menu.Label)) cDescr = Menu.Label + " - " + Menu.Description;
            else cDescr = Menu.Description;

            TreeNode x = Nodes.Add(cDescr);
            x.Tag = Menu;
            if (Menu.SubItems != null)
            {
                // The flag is raised only after the EDF menu's own node has been added, so that
                // node keeps its label text while all its descendants use the EDF description.
                if ((Menu.VariableName == "MNU_EDF") || (Menu.VariableName == "MNU_ED3") || (Menu.VariableName == "MNU_ED4")) UseEDFDescr = true;
                foreach (TUIMenuItem i in Menu.SubItems)
                {
                    if ((!SingleMenu) || ((bool)i.IsMenu)) LoadMenuIntoTree(x.Nodes, i, UseEDFDescr);
                }
            }

        }
        /// <summary>
        /// Builds a generated MNU_VIO root with AI, DI, AO and DO submenus filled from the model's
        /// I/O function items, then loads it like any other menu.
        /// </summary>
        private void LoadVIOIntoTree(TreeNodeCollection Nodes)
        {
            TUIMenuItem Root;
            Root = new TUIMenuItem(new MenuElement { VariableName = "MNU_VIO", Label = "VIO", Description = "Virtual I/O" });
            Root.IsEnabled = true;

            // The same list is split four ways by category; an item whose category is none of the
            // four does not appear here.
            var allVIO = mcxs.GetAllIOFunctions();

            CreateVIOSubMenu(Root, allVIO, IOCategoryEnum.AI);
            CreateVIOSubMenu(Root, allVIO, IOCategoryEnum.DI);
            CreateVIOSubMenu(Root, allVIO, IOCategoryEnum.AO);
            CreateVIOSubMenu(Root, allVIO, IOCategoryEnum.DO);
            
            LoadMenuIntoTree(Nodes, Root, false);
        }

        /// <summary>
        /// For AI, the names are "MNU_VIO_AI", label "VAI" and description "Virtual AI". The
        /// submenu is added to Root before the loop, so a category with no items still shows an
        /// empty node. Each item placed here is marked enabled.
        /// </summary>
        private void CreateVIOSubMenu(TUIMenuItem Root, List<TUIMenuItemIO> VIOList, IOCategoryEnum cat)
        {
            TUIMenuItem subMenu = new TUIMenuItem(new MenuElement
            {
                VariableName = "MNU_VIO_" + cat.ToString(),
                Label = "V" + cat,
                Description = "Virtual " + cat
            });

            subMenu.IsEnabled = true;
            Root.AddSubItem(subMenu);
            for (int n = 0; n < VIOList.Count; n++)
            {
                if (VIOList[n].IOCategory == cat)
                {
                    VIOList[n].IsEnabled = true;
                    subMenu.AddSubItem(VIOList[n]);
                }
            }
        }

        /// <summary>
        /// Flat branch of alarm leaves. The header's Tag is null, so AddSelectedNodes, MarkSelected
        /// and the double-click handler ignore it. AllowOnlyWritable is not applied here.
        /// </summary>
        private void LoadAlarmsIntoTree(TreeNodeCollection Root)
        {
            TreeNode x = Root.Add("ALR - Alarms");
            x.Tag = null;
            var allAlarms = mcxs.GetAllAlarms();

            foreach (TUIMenuItemAlarm par in allAlarms)
            {
                var node = x.Nodes.Add(par.Label + " - " + par.Description);
                node.Tag = par;
            }
        }

        /// <summary>
        /// Flat branch of every model variable with the same header rule. These nodes sit beside
        /// the menu copies of the same variables, which the duplicate checks account for.
        /// </summary>
        private void LoadAllVarsIntoTree(TreeNodeCollection Root)
        {
            TreeNode x = Root.Add("ALL - All variables");
            x.Tag = null;

            var allPars = mcxs.GetAllVars();

            foreach (TUIMenuItem par in allPars)
            {
                var node = x.Nodes.Add(par.Label + " - " + par.Description);
                node.Tag = par;
            }
        }
        /// <summary>
        /// Recursive collector of checked nodes. In variable mode a node counts when its Param is
        /// set or it is an I/O or alarm item; in menu mode it counts when it is a menu. The Tag
        /// cast runs only after the null check has short-circuited.
        /// </summary>
        private void AddSelectedNodes(TreeNodeCollection Nodes, ref string cSelected, List<TUIMenuItem> lstSelected)
        {
            foreach (TreeNode n in Nodes)
            {
                bool Selected = n.Checked && (n.Tag != null);
                if ((Selected) && (!MenuMode) && ((((TUIMenuItem)n.Tag).Param != null) || (n.Tag is TUIMenuItemIO) || (n.Tag is TUIMenuItemAlarm))) Selected = true; else if ((Selected) && (MenuMode) && (((TUIMenuItem)n.Tag).IsMenu)) Selected = true; else Selected = false;
                
                if(Selected)
                {
                    string cVar = ((TUIMenuItem)n.Tag).VariableName;
                    // The test for ";name;" relies on cSelected starting with ";" and ending every
                    // name with ";", which the callers' seed and this append both keep.
                    if (cSelected.IndexOf(";" + cVar + ";") < 0) cSelected += cVar + ";";
                    if(lstSelected != null) lstSelected.Add((TUIMenuItem)n.Tag);
                }
                // In menu mode a selected menu ends the descent, so its checked submenus are not
                // listed separately. In every other case the children are searched.
                if ((Selected) && (MenuMode))
                {
                    
                }
                else AddSelectedNodes(n.Nodes, ref cSelected, lstSelected);
            }
        }

        #endregion

        /// <summary>
        /// Menu picker. A null RootMenu loads the whole root menu plus the VIO and physical I/O
        /// configuration branches; otherwise only the given subtree is loaded. SingleMenu hides
        /// parameters unless bShowVariables is true.
        /// </summary>
        private DialogResult ShowMenuList(ShapeInterface_v2 mcxs, TUIMenuItem RootMenu, ref string cSelected, List<TUIMenuItem > lstSelected,bool bShowVariables = false, bool bMultiple = false)
        {
            this.mcxs = mcxs;
            MenuMode = true;
            FirstSelected = false;
            SingleMode = bMultiple;
            SingleMenu = !bShowVariables;
            AllowMultipleMode = false;
            AllowOnlyAlarms = false;
            if (!bMultiple) lstSelectVar.StateImageList = null;
            btnEnableMultiple.Visible = false;
            this.Text = "Select menu" + (bMultiple ? "(s)" : "");

            // This is the same normalisation as the variable list, so "M1|M2" becomes ";M1;M2;".
            if (string.IsNullOrEmpty(cSelected)) SelectedItems = "";
            else SelectedItems = ";" + cSelected.Replace('|', ';').Replace(" ", "") + ";";
            SelectedItems = SelectedItems.Replace(";;", ";");

            if (lstSelected != null)
            {
                foreach (TUIMenuItem m in lstSelected)
                {
                    SelectedItems += m.VariableName + ";";
                }
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            lstSelectVar.Nodes.Clear();
            if (RootMenu == null)
            {
                LoadMenuIntoTree(lstSelectVar.Nodes, mcxs.RootMenu);
                LoadVIOIntoTree(lstSelectVar.Nodes);
                LoadPhysicalIOConfig(lstSelectVar.Nodes);
            }
            else LoadMenuIntoTree(lstSelectVar.Nodes, RootMenu);
            MarkSelected(lstSelectVar.Nodes, SelectedItems);
            if (lstSelectVar.Nodes.Count >= 1)  lstSelectVar.Nodes[0].Expand();
            Cursor.Current = oldCursor;

            ShowDialog();

            // With OK but no highlighted node the result is empty, even in multiple mode, because
            // the checked-node walk runs only when some node is highlighted.
            if (DialogResult == DialogResult.OK)
            {
                if (lstSelectVar.SelectedNode != null)
                {
                    if (bMultiple)
                    {
                        cSelected = ";";
                        AddSelectedNodes(lstSelectVar.Nodes, ref cSelected, lstSelected);
                        cSelected = cSelected.Substring(1);
                    }
                    else
                    {
                        // Every node in menu mode comes from LoadMenuIntoTree, which always sets
                        // Tag, so the cast here receives an item. A non-menu choice gives an empty
                        // result and a message, but the method still returns OK.
                        TUIMenuItem x = (TUIMenuItem)lstSelectVar.SelectedNode.Tag;
                        if ((bool)x.IsMenu)
                        {
                            if (lstSelected != null)
                            {
                                lstSelected.Clear();
                                lstSelected.Add(x);
                            }
                            cSelected = x.VariableName;
                        }
                        else
                        {
                            cSelected = "";
                            if (lstSelected != null)
                            {
                                lstSelected.Clear();
                            }
                            MessageBox.Show("Invalid selection");
                        }

                    }
                }
                else cSelected = "";
            }
            return DialogResult;
        }

        /// <summary>
        /// Double-click confirms the dialog only in single mode, and only on a parameter, I/O or
        /// alarm node; double-clicking a menu or header does not close it.
        /// </summary>
        private void lstSelectVar_DoubleClick(object sender, EventArgs e)
        {
            if (SingleMode)
            {
                if ((lstSelectVar.SelectedNode != null) && (lstSelectVar.SelectedNode.Tag != null))
                {
                    TUIMenuItem x = (TUIMenuItem)lstSelectVar.SelectedNode.Tag;
                    if ((x.IsParam) || (x is TUIMenuItemIO) || (x is TUIMenuItemAlarm)) btnOk_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// The counter makes lstSelectVar_AfterCheck return early while the root nodes are
        /// unchecked, so no cascade or timer runs per node. The count is then refreshed once.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            IgnoreClickAction++;
            lstSelectVar.SelectedNode = null;
            foreach (TreeNode n in lstSelectVar.Nodes) n.Checked = false;
            IgnoreClickAction--;
            RefreshNumVars();
        }

        /// <summary>
        /// The tree receives focus once the dialog is visible, so keyboard input goes to it.
        /// </summary>
        private void TSelectVariableForm_Shown(object sender, EventArgs e)
        {
            lstSelectVar.Focus();
        }

        /// <summary>
        /// One frmSearch instance per dialog is kept in SearchFormEDFTags, so Find and Find next
        /// both act through the same object.
        /// </summary>
        private void mnuFind_Click(object sender, EventArgs e)
        {
            SearchFormEDFTags.Search(lstSelectVar);
        }

        private void mnuFindNext_Click(object sender, EventArgs e)
        {
            SearchFormEDFTags.SearchNext();
        }

        /// <summary>
        /// FirstSelected limits highlighting to the first preselected match. SingleMode suppresses
        /// check handling and the counter and enables double-click confirmation. SingleMenu
        /// restricts loading to menus. MenuMode switches AddSelectedNodes to collecting menus.
        /// IgnoreClickAction counts nested suppressions of AfterCheck.
        /// </summary>
        private bool FirstSelected = true;
        private bool SingleMode = false;
        private bool SingleMenu = false;
        private bool MenuMode = false;
        private bool AllowMultipleMode = false;
        private bool AllowOnlyAlarms = false;
        frmSearch SearchFormEDFTags = new frmSearch();
        private int IgnoreClickAction = 0;

        /// <summary>
        /// Closing with Retry hands control back to ShowVarListSingleOrMultipleSelection, which
        /// shows the dialog again. Because SingleMode is already false, the second showing counts
        /// and returns checked variables.
        /// </summary>
        private void btnEnableMultiple_Click(object sender, EventArgs e)
        {
            SingleMode = false;
            txtNumVars.Visible = true;
            lblNumVars.Visible = true;
            RefreshNumVars();

            DialogResult = DialogResult.Retry;
            Close();
        }



        /// <summary>
        /// Builds a generated MNU_PIO_CFG branch. It holds four pin-count parameters, one submenu
        /// per physical pin of each category and a Virtual I/O extras submenu, then loads the
        /// branch through LoadMenuIntoTree.
        /// </summary>
        private void LoadPhysicalIOConfig(TreeNodeCollection Nodes)
        {
            TUIMenuItem Root = new TUIMenuItem(new MenuElement { VariableName = "MNU_PIO_CFG", Label = "PIO", Description = "Physical I/O Config" });

            Root.IsEnabled = true;

            TMCXDevicesInfo.TDeviceInfo dev = mcxs.DeviceInfo;

            TUIMenuItem p = new TUIMenuItem(new Parameter());
            p.VariableName = "VAR_PIO_CFG_NUMAI";
            p.IsEnabled = true;

            p.Label = "AI";
            p.Description = "Number of analog inputs";
            p.VarType = "S8";
            p.Decimals = 0;
            // Max is set equal to Default, so each count is limited to the range from 0 to the
            // device's own pin count; a device with NumAI 8 allows 0 to 8.
            p.Default = dev.NumAI;
            p.Min = 0;
            p.Max = p.Default;
            p.AccLevelW = 4;
            // The four count parameters occupy consecutive addresses 1991 to 1994 in AI, AO, DI,
            // DO order, which differs from the order in which the pin submenus are built.
            p.ModbusAddress = 1991;
            Root.AddSubItem(p);

            p = new TUIMenuItem(new Parameter());
            p.VariableName = "VAR_PIO_CFG_NUMAO";
            p.IsEnabled = true;
            p.Label = "AO";
            p.Description = "Number of analog output";
            p.VarType = "S8";
            p.Decimals = 0;
            p.Default = dev.NumAO;
            p.Min = 0;
            p.Max = p.Default;
            p.AccLevelW = 4;
            p.ModbusAddress = 1992;
            Root.AddSubItem(p);

            p = new TUIMenuItem(new Parameter());
            p.VariableName = "VAR_PIO_CFG_NUMDI";
            p.IsEnabled = true;
            p.Label = "DI";
            p.Description = "Number of digital inputs";
            p.VarType = "S8";
            p.Decimals = 0;
            p.Default = dev.NumDI;
            p.Min = 0;
            p.Max = p.Default;
            p.AccLevelW = 4;
            p.ModbusAddress = 1993;
            Root.AddSubItem(p);

            p = new TUIMenuItem(new Parameter());
            p.VariableName = "VAR_PIO_CFG_NUMDO";
            p.IsEnabled = true;
            p.Label = "DO";
            p.Description = "Number of digital outputs";
            p.VarType = "S8";
            p.Decimals = 0;
            p.Default = dev.NumDO;
            p.Min = 0;
            p.Max = p.Default;
            p.AccLevelW = 4;
            p.ModbusAddress = 1994;
            Root.AddSubItem(p);

            // The I/O function list feeds the Function enum built for every pin and the extras
            // submenu.
            var allVIO = mcxs.GetAllIOFunctions();

            for (int pin = 1; pin <= dev.NumAI; pin++)
            {
                // Positional base addresses map to Status, Fn, SupportedIN, SupportedOUT, Type,
                // Min, Max, Cal, Pol and Override; a zero leaves that item without an address. For
                // AI pin 3 the Function item gets 5300 + 3 = 5303.
                CreatePIOConfiguration(Root, IOCategoryEnum.AI, pin, mcxs.SupportedIOTypes, allVIO, dev, 1004, 5300, 6800, 0, 6072, 6168, 6200, 1090, 0,0);
            }
            for (int pin = 1; pin <= dev.NumDI; pin++)
            {
                // DI pins have no SupportedOUT, Type, Min, Max or Cal address and no Override
                // item; Polarity is a bit item based at 6032.
                CreatePIOConfiguration(Root, IOCategoryEnum.DI, pin, mcxs.SupportedIOTypes, allVIO,dev, 1000, 5120, 6600, 0, 0, 0, 0, 0, 6032,0);
            }
            for (int pin = 1; pin <= dev.NumAO; pin++)
            {
                // AO pins have no SupportedIN, Min, Max or Cal address; Override is a word item at
                // 21670 plus the pin.
                CreatePIOConfiguration(Root, IOCategoryEnum.AO, pin, mcxs.SupportedIOTypes, allVIO,dev, 1036, 6400, 0, 6900, 6330, 0, 0,0,0,21670);
            }
            for (int pin = 1; pin <= dev.NumDO; pin++)
            {
                // DO pins use bit items for Override, Polarity and Status, each addressed at base
                // + 1 with a bit number derived from the pin.
                CreatePIOConfiguration(Root, IOCategoryEnum.DO, pin, mcxs.SupportedIOTypes, allVIO, dev,1002, 5200, 0, 6700, 0, 0, 0, 0, 6068,21634);
            }
            CreateVIOAdditional(Root, allVIO);

            LoadMenuIntoTree(Nodes, Root, false);
        }
        /// <summary>
        /// Adds one submenu per pin, such as "MNU_PIO_CFG_AI2", and fills it with parameters named
        /// "VAR_PIO_CFG_AI2_" plus a suffix. Word-sized items get base + Pin as their address. Bit
        /// items get base + 1 and bit (Pin - 1) ^ 23, so pin 1 gives 23, pin 8 gives 16 and pin 9
        /// gives 31.
        /// </summary>
        private void CreatePIOConfiguration(TUIMenuItem Root, IOCategoryEnum Cat, int Pin, TUIMenuItemEnum IOTypesEnum,List<TUIMenuItemIO> AllVirtualIO, TMCXDevicesInfo.TDeviceInfo dev, int IOConfigBaseIndex_Status,int IOConfigBaseIndex_Fn, int IOConfigBaseIndex_SupportedIN, int IOConfigBaseIndex_SupportedOUT, int IOConfigBaseIndex_Type, int IOConfigBaseIndex_Min, int IOConfigBaseIndex_Max, int IOConfigBaseIndex_Cal,int IOConfigBaseIndex_Pol,int IOConfigBaseIndex_Override)
        {
            string scat;
            scat = Cat.ToString();
            TUIMenuItem subRoot = new TUIMenuItem(new MenuElement());
            subRoot.VariableName = Root.VariableName + "_" + scat + Pin;
            subRoot.IsEnabled = true;
            subRoot.Label = scat + Pin;
            subRoot.Description = scat + " " + Pin;
            subRoot.IsEnabled = true;
            subRoot.SubItems = new List<TUIMenuItem>();
            Root.AddSubItem(subRoot);

            string xls;
            uint SupportedInputs;
            uint SupportedOutputs;
            string cvar;
            string nv;
            string normalizedPathPrefix;
            xls = "";
            // Function enum text in "ID=Description;" pairs covering every virtual I/O item
            // regardless of category, prefixed with "0=---;". It is rebuilt on each call, once per
            // pin.
            for (int m = 0; m < AllVirtualIO.Count; m++)
            {
                xls += AllVirtualIO[m].IOFn.FunctionID.ToString() + "=" + AllVirtualIO[m].Description + ";";
            }
            xls = "0=---;" + xls;
            
            // Both masks start with bit 0 set. A supported type of None sets bit 0 of the inputs,
            // an output or a type value of 32 or more sets its bit in the outputs, and any other
            // type sets its bit in the inputs. Input type 3 with output type 5 gives inputs 9 and
            // outputs 33.
            SupportedInputs = 1;
            SupportedOutputs = 1;
            cvar = "";
            // defType is never changed, so the IOType item defaults to 0, which is the "---" entry
            // added below.
            int defType = 0;
            // With no IO type enum, cvar stays empty and the IOType item is left out.
            if (IOTypesEnum != null)
            {
                int cnt = 0;
                foreach (TUIMenuItemIOType i in IOTypesEnum.SubItems)
                {
                    if (dev.IsIOTypeSupported(Cat, Pin, i.BiosType))
                    {
                        cvar += i.Value + "=" + i.Description + ";";
                        cnt++;
                        if (i.BiosType == BiosIOTypeEnum.ioTypeNone) SupportedInputs |= 1;
                        else if ((int)i.BiosType >= 32 || i.IsOutput) SupportedOutputs |= (uint)(1 << (int)i.BiosType);
                        else SupportedInputs |= (uint)(1 << (int)i.BiosType);
                    }
                }
                cvar = "0=---;" + cvar;
            }


            // "MNU_PIO_CFG_AI2" becomes "VAR_PIO_CFG_AI2", the prefix shared by all of this pin's
            // parameters.
            nv = subRoot.VariableName.Replace("MNU_", "VAR_");
            normalizedPathPrefix = null;
            string s;
            s = null;
            // Normalized path prefix per category. AI pin 2 gives "PublicAnalogueSensor[2]/", and
            // each item appends its own field such as "InputReference[1]".
            if (Cat == IOCategoryEnum.AI) s = "PublicAnalogueSensor";
            else if (Cat == IOCategoryEnum.DI) s = "PublicOnOffContact";
            else if (Cat == IOCategoryEnum.AO) s = "PublicActuatorLevel";
            else if (Cat == IOCategoryEnum.DO) s = "PublicOnOffRelay";
            if (s != null) s += "[" + Pin + "]/";
            normalizedPathPrefix = s;


            TUIMenuItem subItem;
            if (xls != "")
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Fn";
                subItem.IsEnabled = true;
                subItem.Description = "Function";
                subItem.VarType = "S16";

                mcxs.SetEnumDescr(subItem, "EN", xls);
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;
                subItem.NormalizedVarPath = normalizedPathPrefix + "InputReference[1]";
                if (IOConfigBaseIndex_Fn > 0) subItem.ModbusAddress = IOConfigBaseIndex_Fn + Pin;
                subRoot.AddSubItem(subItem);
            }

            subItem = new TUIMenuItem(new Parameter());
            subItem.VariableName = nv + "_SupportedIN";
            subItem.IsEnabled = true;

            subItem.Description = "Supported Inputs";
            subItem.VarType = "U32";
            // Max equals Default, so the only value in range is the mask computed above.
            subItem.Default = SupportedInputs;
            subItem.Min = 0;
            subItem.Max = subItem.Default;
            subItem.AccLevelW = 4;
            if (IOConfigBaseIndex_SupportedIN > 0) subItem.ModbusAddress = IOConfigBaseIndex_SupportedIN + Pin;
            subRoot.AddSubItem(subItem);

            subItem = new TUIMenuItem(new Parameter());
            
            subItem.VariableName = nv + "_SupportedOUT";
            subItem.IsEnabled = true;
            subItem.Description = "Supported Outputs";
            subItem.VarType = "U32";
            subItem.Default = SupportedOutputs;
            subItem.Min = 0;
            subItem.Max = subItem.Default;
            subItem.AccLevelW = 4;
            if (IOConfigBaseIndex_SupportedOUT > 0) subItem.ModbusAddress = IOConfigBaseIndex_SupportedOUT + Pin;
            subRoot.AddSubItem(subItem);

            if (cvar != "")
            {
                subItem = new TUIMenuItem(new Parameter());
               
                subItem.VariableName = nv + "_Type";
                subItem.IsEnabled = true;
                subItem.Description = "IOType";
                subItem.VarType = "U8";
                mcxs.SetEnumDescr(subItem, "EN", cvar);
                subItem.Default = defType;
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;

                // Only analogue pins store a normalized path for IOType; a digital pin's IOType
                // has none.
                if (Cat == IOCategoryEnum.AI || Cat == IOCategoryEnum.AO) subItem.NormalizedVarPath = normalizedPathPrefix + "InputSignal[1]";
                if (IOConfigBaseIndex_Type > 0) subItem.ModbusAddress = IOConfigBaseIndex_Type + Pin;
                subRoot.AddSubItem(subItem);
            }

            // An analogue output override is a persistent float with no practical range limit,
            // written at access level 2.
            if (Cat == IOCategoryEnum.AO)
            {
                subItem = new TUIMenuItem(new Parameter());
                
                subItem.VariableName = nv + "_Override";
                subItem.IsEnabled = true;
                subItem.Description = "Override";
                subItem.VarType = "F32";
                subItem.Decimals = 3;
                subItem.Min = float.MinValue;
                subItem.Max = float.MaxValue;
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;
                subItem.NormalizedVarPath = normalizedPathPrefix + "SetValue[1]";
                
                if (IOConfigBaseIndex_Override > 0)
                {
                    subItem.ModbusAddress = IOConfigBaseIndex_Override + Pin;
                }
                
                subRoot.AddSubItem(subItem);
            }

            // A digital output override is a 0/1 bit shown as OFF or ON. It is not marked
            // persistent, unlike the analogue override.
            if (Cat == IOCategoryEnum.DO)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Override";
                subItem.IsEnabled = true;
                subItem.Description = "Override";
                subItem.VarType = "U1";
                subItem.Decimals = 0;
                subItem.Min = 0;
                subItem.Max = 1;
                subItem.AccLevelW = 2;
                subItem.ConfigLock = true;
                mcxs.SetEnumDescr(subItem, "EN", "0=OFF;1=ON");

                subItem.NormalizedVarPath = normalizedPathPrefix + "SetValue[1]";
                if (IOConfigBaseIndex_Override > 0)
                {
                    subItem.ModbusAddress = IOConfigBaseIndex_Override + 1;
                    subItem.ModbusAddressBit = (Pin - 1) ^ 23;
                }
                
                subRoot.AddSubItem(subItem);
            }

            // Min and Max exist for both analogue categories, but only AI stores the working-range
            // normalized paths.
            if (Cat == IOCategoryEnum.AI || Cat == IOCategoryEnum.AO)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Min";
                subItem.IsEnabled = true;
                subItem.Description = "Min";
                subItem.VarType = "F32";
                subItem.Decimals = 3;
                subItem.Min = float.MinValue;
                subItem.Max = float.MaxValue;
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;
                if (Cat == IOCategoryEnum.AI) subItem.NormalizedVarPath = normalizedPathPrefix + "MinWorkValue[1]";
                if (IOConfigBaseIndex_Min > 0) subItem.ModbusAddress = IOConfigBaseIndex_Min + Pin;
                subRoot.AddSubItem(subItem);

                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Max";
                subItem.IsEnabled = true;
                subItem.Description = "Max";
                subItem.VarType = "F32";
                subItem.Decimals = 3;
                subItem.Min = float.MinValue;
                subItem.Max = float.MaxValue;
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;
                if (Cat == IOCategoryEnum.AI) subItem.NormalizedVarPath = normalizedPathPrefix + "MaxWorkValue[1]";
                if (IOConfigBaseIndex_Max > 0) subItem.ModbusAddress = IOConfigBaseIndex_Max + Pin;
                subRoot.AddSubItem(subItem);
            }

            // Calibration belongs to analogue inputs only and, unlike the other AI settings, is
            // not config-locked.
            if (Cat == IOCategoryEnum.AI)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Cal";
                subItem.IsEnabled = true;
                subItem.Description = "Calibration";
                subItem.VarType = "F32";
                subItem.Decimals = 3;
                subItem.Min = float.MinValue;
                subItem.Max = float.MaxValue;
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.NormalizedVarPath = normalizedPathPrefix + "OffsetAdjustment[1]";
                if (IOConfigBaseIndex_Cal > 0) subItem.ModbusAddress = IOConfigBaseIndex_Cal + Pin;
                subRoot.AddSubItem(subItem);
            }

            // Polarity for a digital input is N.O. or N.C. and shares the bit addressing rule of
            // the other bit items.
            if (Cat == IOCategoryEnum.DI)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Pol";
                subItem.IsEnabled = true;
                subItem.Description = "Polarity";
                subItem.VarType = "U1";
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;
                mcxs.SetEnumDescr(subItem, "EN", "0=N.O.;1=N.C.");
                subItem.NormalizedVarPath = normalizedPathPrefix + "ActiveAt[1]";
                if (IOConfigBaseIndex_Pol > 0)
                {
                    subItem.ModbusAddress = IOConfigBaseIndex_Pol + 1;
                    subItem.ModbusAddressBit = (Pin - 1) ^ 23;
                }
                subRoot.AddSubItem(subItem);
            }
            if (Cat == IOCategoryEnum.DO)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Pol";
                subItem.IsEnabled = true;
                subItem.Description = "Polarity";
                subItem.VarType = "U1";
                subItem.AccLevelW = 2;
                subItem.IsPersistent = true;
                subItem.ConfigLock = true;
                mcxs.SetEnumDescr(subItem, "EN", "0=N.O.;1=N.C.");
                subItem.NormalizedVarPath = normalizedPathPrefix + "ActiveAt[1]";
                if (IOConfigBaseIndex_Pol > 0)
                {
                    subItem.ModbusAddress = IOConfigBaseIndex_Pol + 1;
                    subItem.ModbusAddressBit = (Pin - 1) ^ 23;
                }
                subRoot.AddSubItem(subItem);
            }

            // Analogue status is a float current value with write level 4, the same level as the
            // generated supported-type masks.
            if (Cat == IOCategoryEnum.AI || Cat == IOCategoryEnum.AO)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Status";
                subItem.IsEnabled = true;
                subItem.Description = "Status";
                subItem.VarType = "F32";
                subItem.Decimals = 3;
                subItem.Min = float.MinValue;
                subItem.Max = float.MaxValue;
                subItem.AccLevelW = 4;
                subItem.NormalizedVarPath = normalizedPathPrefix + "CurrentValue[1]";
                if (IOConfigBaseIndex_Status > 0) subItem.ModbusAddress = IOConfigBaseIndex_Status + Pin;
                subRoot.AddSubItem(subItem);
            }

            // Digital status is a single bit labelled INACTIVE/ACTIVE for inputs and OFF/ON for
            // outputs.
            if (Cat == IOCategoryEnum.DI || Cat == IOCategoryEnum.DO)
            {
                subItem = new TUIMenuItem(new Parameter());
                subItem.VariableName = nv + "_Status";

                subItem.IsEnabled = true;
                subItem.Description = "Status";
                subItem.VarType = "U1";
                subItem.Min = 0;
                subItem.Max = 1;
                subItem.AccLevelW = 4;
                subItem.NormalizedVarPath = normalizedPathPrefix + "CurrentValue[1]";
                if (Cat == IOCategoryEnum.DI) mcxs.SetEnumDescr(subItem, "EN", "0=INACTIVE;1=ACTIVE");
                else mcxs.SetEnumDescr(subItem, "EN", "0=OFF;1=ON");
                if (IOConfigBaseIndex_Status > 0)
                {
                    subItem.ModbusAddress = IOConfigBaseIndex_Status + 1;
                    subItem.ModbusAddressBit = (Pin - 1) ^ 23;
                }
                subRoot.AddSubItem(subItem);
            }

        }

        /// <summary>
        /// For each virtual I/O item, AO and DO items get an "_Override" parameter and AI items get
        /// a "_Cal" parameter; DI items add nothing. For an item named X these become "X_Override"
        /// or "X_Cal".
        /// </summary>
        private void CreateVIOAdditional(TUIMenuItem Root, List<TUIMenuItemIO> AllVirtualIO)
        {
            TUIMenuItem subRoot = new TUIMenuItem(new MenuElement { VariableName = "MNU_VIO_EXTRA", Label = "VEX", Description = "Virtual I/O extras" });

            subRoot.IsEnabled = true;
            Root.AddSubItem(subRoot);

            foreach (TUIMenuItemIO i in AllVirtualIO)
            {
                TUIMenuItem subItem;
                if (i.IOCategory == IOCategoryEnum.AO || i.IOCategory == IOCategoryEnum.DO)
                {
                    subItem = new TUIMenuItem(new Parameter());
                    subItem.VariableName = i.VariableName + "_Override";
                    subItem.IsEnabled = true;
                    subItem.Description = i.Description + " override";
                    if (i.IOCategory == IOCategoryEnum.AO)
                    {
                        subItem.VarType = "F32";
                        subItem.Decimals = 3;
                        subItem.Min = float.MinValue;
                        subItem.Max = float.MaxValue;
                    }
                    else if (i.IOCategory == IOCategoryEnum.DO)
                    {
                        subItem.VarType = "U1";
                        subItem.Decimals = 0;
                        subItem.Min = 0;
                        subItem.Max = 1;
                        mcxs.SetEnumDescr(subItem, "EN", "0=OFF;1=ON");
                    }
                    subItem.AccLevelW = 2;
                    subItem.ConfigLock = true;
                    subRoot.AddSubItem(subItem);
                }
                else if (i.IOCategory == IOCategoryEnum.AI)
                {
                    subItem = new TUIMenuItem(new Parameter());
                    subItem.VariableName = i.VariableName + "_Cal";
                    subItem.IsEnabled = true;
                    subItem.Description = i.Description + " calibration";
                    subItem.VarType = "F32";
                    subItem.Decimals = 3;
                    subItem.Min = float.MinValue;
                    subItem.Max = float.MaxValue;
                    subItem.AccLevelW = 2;
                    subItem.IsPersistent = true;
                    subRoot.AddSubItem(subItem);
                }
            }
        }


        /// <summary>
        /// Counts distinct names by rebuilding the result string: ";A;B;" splits to two entries, so
        /// the label shows 2. In single or menu mode it returns early and the label keeps its last
        /// text.
        /// </summary>
        private void RefreshNumVars()
        {
            if (SingleMode || MenuMode) return;
            string cSel = ";";
            AddSelectedNodes(lstSelectVar.Nodes, ref cSel, null);
            string[] ab = cSel.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            txtNumVars.Text = ab.Length.ToString();
        }

        /// <summary>
        /// Unchecking a parameter also unchecks every other node that carries the same variable
        /// name, so a variable listed under several branches does not stay selected elsewhere. The
        /// counter stops the Checked changes made there from re-entering this handler. The recount
        /// is left to the timer, so a burst of check events leads to one refresh.
        /// </summary>
        private void lstSelectVar_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if ((IgnoreClickAction > 0) || (SingleMode) || (SingleMenu)) return;
            IgnoreClickAction++;
            TreeNode n = e.Node;
            if (n != null)
            {
                if(!n.Checked && (n.Tag is TUIMenuItem) && ((TUIMenuItem)n.Tag).IsParam)
                {
                    UnselectVarEverywhere(lstSelectVar.Nodes, (TUIMenuItem)n.Tag);
                }
            }
            tmrRefresh.Enabled = true;
            IgnoreClickAction--;
        }

        /// <summary>
        /// Matches on VariableName and changes only nodes that are still checked. It searches the
        /// children only of nodes whose StateImageIndex is above zero.
        /// </summary>
        private void UnselectVarEverywhere(TreeNodeCollection nodes, TUIMenuItem Var)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Tag is TUIMenuItem && (((TUIMenuItem)n.Tag).VariableName == Var.VariableName) && (n.Checked))
                {
                    n.Checked = false;
                }
                if (n.StateImageIndex > 0) UnselectVarEverywhere(n.Nodes, Var);
            }

        }

        /// <summary>
        /// The timer disables itself before recounting, so each burst of checks yields one refresh
        /// 500 ms after it begins.
        /// </summary>
        private void tmrRefresh_Tick(object sender, EventArgs e)
        {
            tmrRefresh.Enabled = false;
            RefreshNumVars();

        }

        /// <summary>
        /// The Normalized branch is added only when at least one variable has a normalized path,
        /// since SubItems stays null otherwise.
        /// </summary>
        private void LoadNormIntoTree(TreeNodeCollection Nodes)
        {
            TUIMenuItem mnu = new TUIMenuItem(new MenuElement { VariableName = "MNU_NormalizedVars", Label = "NOR", Description = "Normalized" });
            mnu.IsEnabled = true;
            CreateNormalizedMenuTree(mnu, mcxs.GetAllVars());
            if (mnu.SubItems != null)
            {
                LoadMenuIntoTree(Nodes, mnu, false);
            }
        }

        /// <summary>
        /// Builds a tree from each variable's normalized path. "PublicOnOffContact[3]/ActiveAt[1]"
        /// loses its trailing "[1]" and splits into "PublicOnOffContact", "3" and "ActiveAt". The
        /// inner segments become unnamed menu items, and the last segment is the variable itself.
        /// Lookup matches any sub item with the same Description, including a variable placed
        /// earlier; if the last segment already matches, the variable is not added again.
        /// </summary>
        private void CreateNormalizedMenuTree(TUIMenuItem mnu, List<TUIMenuItem> lst)
        {
            foreach(TUIMenuItem var in lst)
            {
                string par = var.NormalizedVarPath;
                if (!string.IsNullOrEmpty(par))
                {
                    // Only a trailing "[1]" is removed. Other index values, and indexes inside the
                    // path, become their own tree level, such as "3" above.
                    if (par.EndsWith("[1]")) par = par.Substring(0, par.Length - 3);
                    var path = par.Split(new char[] { '/','[',']' }, StringSplitOptions.RemoveEmptyEntries);
                    TUIMenuItem mnucurr = mnu;
                    for (int i = 0; i < path.Length; i++)
                    {
                        if (mnucurr.SubItems == null) mnucurr.SubItems = new List<TUIMenuItem>();
                        var submnu = mnucurr.SubItems.Find(mmm => mmm.Description == path[i]);
                        if (submnu == null)
                        {
                            if (i < path.Length - 1) submnu = new TUIMenuItem(new MenuElement { Description = path[i] });
                            else submnu = var;

                            mnucurr.SubItems.Add(submnu);
                        }

                        mnucurr = submnu;
                    }

                }
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The components container owns the context menu and the timer, so disposing it releases
        /// both along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It anchors the buttons and labels to the bottom, wires the AfterCheck
        /// and DoubleClick handlers of the tree, sets the refresh timer to 500 ms and makes Cancel
        /// the form's CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.mnuTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFindNext = new System.Windows.Forms.ToolStripMenuItem();
            this.btnEnableMultiple = new System.Windows.Forms.Button();
            this.lblNumVars = new System.Windows.Forms.Label();
            this.txtNumVars = new System.Windows.Forms.Label();
            this.lstSelectVar = new LandeTec.TriStateTreeView();
            this.tmrRefresh = new System.Windows.Forms.Timer(this.components);
            this.mnuTree.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Location = new System.Drawing.Point(13, 432);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 26);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "&Ok";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(468, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 26);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Location = new System.Drawing.Point(115, 432);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 26);
            this.btnClear.TabIndex = 3;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // mnuTree
            // 
            this.mnuTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFind,
            this.mnuFindNext});
            this.mnuTree.Name = "mnuGrid";
            this.mnuTree.Size = new System.Drawing.Size(147, 48);
            // 
            // mnuFind
            // 
            this.mnuFind.Name = "mnuFind";
            this.mnuFind.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.mnuFind.Size = new System.Drawing.Size(146, 22);
            this.mnuFind.Text = "Find...";
            this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
            // 
            // mnuFindNext
            // 
            this.mnuFindNext.Name = "mnuFindNext";
            this.mnuFindNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.mnuFindNext.Size = new System.Drawing.Size(146, 22);
            this.mnuFindNext.Text = "Find next";
            this.mnuFindNext.Click += new System.EventHandler(this.mnuFindNext_Click);
            // 
            // btnEnableMultiple
            // 
            this.btnEnableMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEnableMultiple.Location = new System.Drawing.Point(244, 432);
            this.btnEnableMultiple.Name = "btnEnableMultiple";
            this.btnEnableMultiple.Size = new System.Drawing.Size(102, 26);
            this.btnEnableMultiple.TabIndex = 4;
            this.btnEnableMultiple.Text = "&Multiple selection";
            this.btnEnableMultiple.UseVisualStyleBackColor = true;
            this.btnEnableMultiple.Visible = false;
            this.btnEnableMultiple.Click += new System.EventHandler(this.btnEnableMultiple_Click);
            // 
            // lblNumVars
            // 
            this.lblNumVars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblNumVars.AutoSize = true;
            this.lblNumVars.Location = new System.Drawing.Point(363, 439);
            this.lblNumVars.Name = "lblNumVars";
            this.lblNumVars.Size = new System.Drawing.Size(55, 13);
            this.lblNumVars.TabIndex = 8;
            this.lblNumVars.Text = "Num vars:";
            this.lblNumVars.Visible = false;
            // 
            // txtNumVars
            // 
            this.txtNumVars.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.txtNumVars.AutoSize = true;
            this.txtNumVars.Location = new System.Drawing.Point(424, 439);
            this.txtNumVars.Name = "txtNumVars";
            this.txtNumVars.Size = new System.Drawing.Size(13, 13);
            this.txtNumVars.TabIndex = 7;
            this.txtNumVars.Text = "0";
            this.txtNumVars.Visible = false;
            // 
            // lstSelectVar
            // 
            this.lstSelectVar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lstSelectVar.ContextMenuStrip = this.mnuTree;
            this.lstSelectVar.HideSelection = false;
            this.lstSelectVar.Location = new System.Drawing.Point(12, 12);
            this.lstSelectVar.Name = "lstSelectVar";
            this.lstSelectVar.Size = new System.Drawing.Size(531, 403);
            this.lstSelectVar.TabIndex = 0;
            this.lstSelectVar.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.lstSelectVar_AfterCheck);
            this.lstSelectVar.DoubleClick += new System.EventHandler(this.lstSelectVar_DoubleClick);
            // 
            // tmrRefresh
            // 
            this.tmrRefresh.Interval = 500;
            this.tmrRefresh.Tick += new System.EventHandler(this.tmrRefresh_Tick);
            // 
            // TSelectVariableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(555, 470);
            this.Controls.Add(this.lblNumVars);
            this.Controls.Add(this.txtNumVars);
            this.Controls.Add(this.btnEnableMultiple);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.lstSelectVar);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Name = "TSelectVariableForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select variable";
            this.Shown += new System.EventHandler(this.TSelectVariableForm_Shown);
            this.mnuTree.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
