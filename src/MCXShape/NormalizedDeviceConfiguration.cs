/*
 * Shows a modal tree editor for the normalized-device tags held in an MCXShapeData and writes
 * changes back only when the user confirms with OK. The tree is built recursively from the
 * device's tag definitions, with leaf values and array row counts read from the stored data, and
 * each node carries a TagDefAndValue with its definition, load path and edited value. Value edits,
 * added rows, moved rows and removed rows exist only in the tree and a removal queue while the
 * dialog is open. On OK the queued paths are removed first, then every editable leaf is written
 * under a path rebuilt from its current position, so array rows are renumbered from 1 in display
 * order.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using LandeTec;

namespace MCXShape {
	public class NormalizedDeviceConfiguration : System.Windows.Forms.Form {
		/// <summary>
		/// Payload stored in each TreeNode.Tag. TagValuePath is the path the node was loaded from,
		/// not the path it is saved to. Value holds the edited text. Editable is set only for the
		/// six leaf class types that LoadTree recognizes.
		/// </summary>
		private class TagDefAndValue {
			public NormalizedDeviceServices.TNormalizedDeviceTagDef TagDef;
			public string TagValuePath;
			public string Value;
			public bool Editable;

			public TagDefAndValue(NormalizedDeviceServices.TNormalizedDeviceTagDef TagDef, string TagValuePath) {
				this.TagDef = TagDef; this.TagValuePath = TagValuePath;
			}
		}

		/// <summary>
		/// Array-row paths queued by mnuRemoveItem_Click. They are deleted from mcxData only after
		/// an OK, and always before SaveAllTags runs.
		/// </summary>
		private List<string> RemoveTagsList;
		private MCXShapeData mcxData;
		/// <summary>
		/// Loaded from mcxData on each EditDeviceConfiguration call. It is used to resolve menu
		/// items for node labels, for the selection dialogs and for TranslateRule.
		/// </summary>
		private ShapeInterface_v2 mcxs;
		private System.Windows.Forms.TreeView lstNormalizedDevice;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.ContextMenuStrip mnuDevNorm;
		private System.Windows.Forms.ToolStripMenuItem mnuAddItem;
		private System.Windows.Forms.ToolStripMenuItem mnuRemoveItem;
		private System.Windows.Forms.ToolStripTextBox mnuEditValue;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
		private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
		private System.Windows.Forms.ToolStripMenuItem mnuClear;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.ToolStripMenuItem mnuChange;
		private System.Windows.Forms.ToolStripMenuItem mnuClearTree;
		/// <summary>
		/// A single instance that is reused by every double-click and every Change... action.
		/// </summary>
		private TSelectVariableForm SelectVariableForm = new TSelectVariableForm();

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		public NormalizedDeviceConfiguration() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds the tree and the removal queue on each call, so state from an earlier edit does
		/// not carry over. The return value is the dialog's result; on Cancel, mcxData is left
		/// untouched.
		/// </summary>
		public DialogResult EditDeviceConfiguration(MCXShapeData mcxData) {
			this.mcxData = mcxData;
			mcxs = ShapeInterface_v2.LoadData(mcxData);
			RemoveTagsList = new List<string>();
			// Called before NormalizedDeviceServices.Device is read below.
			NormalizedDeviceServices.GetClassDefinition(null);
			lstNormalizedDevice.Nodes.Clear();
			LoadTree(lstNormalizedDevice.Nodes, NormalizedDeviceServices.Device.TagName, NormalizedDeviceServices.Device, NormalizedDeviceServices.Device.TagName);
			if (lstNormalizedDevice.Nodes.Count >= 1) lstNormalizedDevice.Nodes[0].Expand();

			ShowDialog();
			// Closing a form shown with ShowDialog hides it but does not dispose it, so the tree
			// is still readable here.
			if (DialogResult == DialogResult.OK) {
				// Removals must come before the save. Otherwise, deleting the last row's path
				// would also erase data that SaveAllTags has just written to it.
				foreach (string TagPath in RemoveTagsList) 
					NormalizedDeviceServices.RemoveTagValue(mcxData, TagPath);
				RemoveTagsList.Clear();
					
					if (lstNormalizedDevice.Nodes.Count > 0)
					SaveAllTags(lstNormalizedDevice.Nodes[0], NormalizedDeviceServices.Device.TagName);
			}
			return DialogResult;
		}

		/// <summary>
		/// Walks the children of Root and builds each save path from names and positions, not from
		/// TagValuePath. For an array, each row is first marked with the value "array" at
		/// cPath.Name.N, where N is its 1-based position, and then its subtree is saved under that
		/// path. Example: after moving the third row to the top, its values are saved under .1.
		/// </summary>
		void SaveAllTags(TreeNode Root, string cPath = "") {
			foreach (TreeNode node in Root.Nodes) {
				TagDefAndValue item = (TagDefAndValue)node.Tag;
				if (item.Editable)
					NormalizedDeviceServices.SetTagValue(mcxData, cPath + "." + item.TagDef.TagName, item.Value);
				else if (item.TagDef.IsArray) { // Array
					for (int ARow = 0; ARow < node.Nodes.Count; ARow++) {
                        NormalizedDeviceServices.SetTagValue(mcxData, cPath + "." + item.TagDef.TagName + "." + (ARow + 1), "array");
                        SaveAllTags(node.Nodes[ARow], cPath + "." + item.TagDef.TagName + "." + (ARow + 1));
					}
				} else
					SaveAllTags(node, cPath + "." + item.TagDef.TagName);
			}
		}

		/// <summary>
		/// Adds a node for TagDef under Path and recurses. Example path: Device.Inputs.2.Var. Leaf
		/// types get their stored value, with "" as the default. A known class that is an array
		/// gets one row per stored subtag, and each row uses the class definition itself. A known
		/// class that is not an array expands into its SubTags. An unknown class falls back to the
		/// definition's own SubTags, if any.
		/// </summary>
		void LoadTree(TreeNodeCollection Nodes, string cName, NormalizedDeviceServices.TNormalizedDeviceTagDef TagDef, string Path) {
			TagDefAndValue TagDefAndValue = new TagDefAndValue(TagDef, Path);

			TreeNode node = Nodes.Add(cName);
			node.Tag = TagDefAndValue;
			if (TagDef.TagClassType == "SingleVarRef" || TagDef.TagClassType == "MultipleVarRef" || TagDef.TagClassType == "SingleMenuRef" || TagDef.TagClassType == "GenericValue" || TagDef.TagClassType == "STR" || TagDef.TagClassType == "TVisibilityRule") {
				TagDefAndValue.Value = NormalizedDeviceServices.GetTagValue(mcxData, TagDefAndValue.TagValuePath, "");
				TagDefAndValue.Editable = true;
				RefreshText(node);
			} else {
				NormalizedDeviceServices.TNormalizedDeviceTagDef Class = NormalizedDeviceServices.GetClassDefinition(TagDef.TagClassType);
				if (Class != null) {
					if (TagDef.IsArray) {
						node.Text = node.Text + ": " + Class.TagName + "[]";
						int Max = GetArrayMax(TagDefAndValue.TagValuePath);
						for (int i = 0; i < Max; i++) {
							LoadTree(node.Nodes, (i + 1).ToString(), Class, Path + "." + (i + 1));
						}
					} else {
						node.Text = node.Text + ": " + Class.TagName;
						foreach (NormalizedDeviceServices.TNormalizedDeviceTagDef cTag in Class.SubTags) {
							LoadTree(node.Nodes, cTag.TagName, cTag, Path + "." + cTag.TagName);
						}
					}
				} else {
					if (TagDef.SubTags != null) {
						foreach (NormalizedDeviceServices.TNormalizedDeviceTagDef cTag in TagDef.SubTags) {
							LoadTree(node.Nodes, cTag.TagName, cTag, Path + "." + cTag.TagName);
						}
					}

				}
			}
		}

        /// <summary>
        /// Gives the number of rows stored in mcxData at cPath, or 0 when nothing is stored there.
        /// It does not count rows that exist only in the tree.
        /// </summary>
        int GetArrayMax(string cPath) {
            EDFTagListItem tagValueRef = NormalizedDeviceServices.GetSubTagValueRef(mcxData.GatewayData.NormalizedDevice, cPath);
            if (tagValueRef != null && tagValueRef.SubTags != null)
                return tagValueRef.SubTags.Count;
            return 0;
        }

        /// <summary>
        /// For an array node, this only renumbers the row labels 1..n after a move or removal. For
        /// a leaf, it shows the menu item's EDF description when Value names an item, and the raw
        /// value otherwise.
        /// </summary>
        void RefreshText(TreeNode node) {
			TagDefAndValue item = (TagDefAndValue)node.Tag;
			if (item.TagDef.IsArray) {
				for (int ARow = 0; ARow < node.Nodes.Count; ARow++) {
					node.Nodes[ARow].Text = (ARow + 1).ToString(); }
			} else {
				TUIMenuItem Mnu = mcxs.GetItemByName(item.Value);
				if (Mnu != null)
					node.Text = item.TagDef.TagName + ": " + mcxs.GetDescr(Mnu, "EDF", true);
				else
					node.Text = item.TagDef.TagName + ": " + item.Value;
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOk_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// The dialogs edit item.Value in place through ref. GenericValue, STR and TVisibilityRule
		/// leaves open no dialog here and are edited through the context menu's text box. Labels
		/// are refreshed only after an OK.
		/// </summary>
		private void lstNormalizedDevice_DoubleClick(object sender, System.EventArgs e) {
			if (lstNormalizedDevice.SelectedNode != null && lstNormalizedDevice.SelectedNode.Tag != null) {
				TagDefAndValue item = (TagDefAndValue)lstNormalizedDevice.SelectedNode.Tag;
				DialogResult rc = DialogResult.Cancel;
				SelectVariableForm.NormalizedMenuFirst = true;
				if (item.TagDef.TagClassType == "SingleVarRef") {
					rc = SelectVariableForm.ShowVarListSingleSelection(mcxs, ref item.Value);
				} else if (item.TagDef.TagClassType == "MultipleVarRef") {
					rc = SelectVariableForm.ShowVarListMultipleSelection(mcxs, ref item.Value);
				} else if (item.TagDef.TagClassType == "SingleMenuRef") {
					TUIMenuItem mi = mcxs.GetItemByName("MNU_ED4");
					if (mi != null) rc = SelectVariableForm.ShowMenuListSingleSelection(mcxs, mi, ref item.Value, false);
					else System.Windows.Forms.MessageBox.Show("There is no ED4 menu");
                }
				if (rc == DialogResult.OK) RefreshText(lstNormalizedDevice.SelectedNode);
			}
		}

		/// <summary>
		/// Right-clicking does not select a node by itself, so this makes the context menu act on
		/// the node that was clicked.
		/// </summary>
		private void lstNormalizedDevice_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e) {
			((TreeView)sender).SelectedNode = e.Node;
		}

		/// <summary>
		/// Configures the menu for the selected node. Leaves get the value box, Change... and
		/// Clear; other nodes get Clear tree. Rows of an array get Remove item and bounds-checked
		/// moves. For example, the first of 3 rows can move down but not up. Both branches set
		/// IsEnabled, so the menu is cancelled only when no node is selected.
		/// </summary>
		private void mnuDevNorm_Opening(object sender, System.ComponentModel.CancelEventArgs e) {
			if (lstNormalizedDevice.SelectedNode != null) {
				bool IsEnabled = false;
				TagDefAndValue item = (TagDefAndValue)lstNormalizedDevice.SelectedNode.Tag;

				if (item.Editable) {
					// The value is shown converted with mode 1. mnuDevNorm_Closing converts it
					// back with mode 0.
					string cValue = ConversionBasic.TranslateRule(mcxs, item.Value, 1);
					mnuEditValue.Text = cValue;
					Utils.SetMenuVisibility(mnuChange, true);
					Utils.SetMenuVisibility(mnuEditValue, true);
					Utils.SetMenuVisibility(mnuClear, true);
					Utils.SetMenuVisibility(mnuClearTree, false);
					IsEnabled = true;
				} else {
					Utils.SetMenuVisibility(mnuChange, false);
					Utils.SetMenuVisibility(mnuClear, false);
					Utils.SetMenuVisibility(mnuEditValue, false);
					Utils.SetMenuVisibility(mnuClearTree, true);
					IsEnabled = true;
				}
				TreeNode Parent = lstNormalizedDevice.SelectedNode.Parent;
				if (Parent != null && ((TagDefAndValue)Parent.Tag).TagDef.IsArray) {
					Utils.SetMenuVisibility(mnuRemoveItem, true);
					IsEnabled = true;
					mnuMoveUp.Enabled = lstNormalizedDevice.SelectedNode.Index > 0;
					mnuMoveDown.Enabled = lstNormalizedDevice.SelectedNode.Index < Parent.Nodes.Count - 1;
				} else {
					Utils.SetMenuVisibility(mnuRemoveItem, false);
					mnuMoveUp.Enabled = false; mnuMoveDown.Enabled = false;
				}
				if (item.TagDef.IsArray) {
					Utils.SetMenuVisibility(mnuAddItem, true);
					IsEnabled = true;
				} else Utils.SetMenuVisibility(mnuAddItem, false);

				if (!IsEnabled)
					e.Cancel = true;
			} else {
				e.Cancel = true;
			}
		}

		/// <summary>
		/// For a leaf, whatever is in the text box is written back every time the menu closes,
		/// whichever way it closes.
		/// </summary>
		private void mnuDevNorm_Closing(object sender, ToolStripDropDownClosingEventArgs e) {
			if (lstNormalizedDevice.SelectedNode != null) {
				TagDefAndValue item = (TagDefAndValue)lstNormalizedDevice.SelectedNode.Tag;
				if (item.Editable) {
					string cValue = ConversionBasic.TranslateRule(mcxs, mnuEditValue.Text, 0);
					item.Value = cValue;
					RefreshText(lstNormalizedDevice.SelectedNode);
				}
			}
		}

		/// <summary>
		/// Queues the removed row's load path and the current last row path. Example: with 3 rows,
		/// removing row 2 queues Path.2 and Path.3. The save then rewrites rows 1 and 2, so no
		/// stale third row is left.
		/// </summary>
		private void mnuRemoveItem_Click(object sender, System.EventArgs e) {
			if (lstNormalizedDevice.SelectedNode != null) {
				TreeNode parent = lstNormalizedDevice.SelectedNode.Parent;
				if (parent != null && ((TagDefAndValue)parent.Tag).TagDef.IsArray) {
					TagDefAndValue Tag = (TagDefAndValue)lstNormalizedDevice.SelectedNode.Tag;
					RemoveTagsList.Add(Tag.TagValuePath);
					RemoveTagsList.Add(((TagDefAndValue)parent.Tag).TagValuePath + "." + parent.Nodes.Count);
					lstNormalizedDevice.SelectedNode.Remove();
					RefreshText(parent);
				}
			}
		}

		private void mnuAddItem_Click(object sender, System.EventArgs e) {
			TreeNode node = lstNormalizedDevice.SelectedNode;
			if (node != null) {
				TagDefAndValue TagDefAndValue = (TagDefAndValue)node.Tag;
				if (TagDefAndValue.TagDef.IsArray) {
					NormalizedDeviceServices.TNormalizedDeviceTagDef Class = NormalizedDeviceServices.GetClassDefinition(TagDefAndValue.TagDef.TagClassType);
					if (Class != null) {
						// The new row's path lies past both the current and the stored rows. Example: with 3
						// rows, the new row is "4" at Path.4.
						int NewRow = Math.Max(node.Nodes.Count, GetArrayMax(TagDefAndValue.TagValuePath)) + 1;
						LoadTree(node.Nodes, (node.Nodes.Count + 1).ToString(), Class, TagDefAndValue.TagValuePath + "." + NewRow);
						node.Expand();
					}
				}
			}
		}

		private void mnuMoveUp_Click(object sender, System.EventArgs e) {
			MoveItem(-1);
		}

		private void mnuMoveDown_Click(object sender, System.EventArgs e) {
			MoveItem(1);
		}

		/// <summary>
		/// Dir is -1 or +1, and moves outside the sibling range are ignored. Removing the node
		/// clears the selection, so it is selected again before the labels are renumbered. The new
		/// order takes effect at save time through SaveAllTags' position-based paths.
		/// </summary>
		void MoveItem(int Dir) {
			TreeNode cSel = lstNormalizedDevice.SelectedNode;
			if (cSel == null || cSel.Parent == null) return;
			int NewIndex = cSel.Index + Dir;
			if (NewIndex < 0 || NewIndex >= lstNormalizedDevice.SelectedNode.Parent.Nodes.Count) return;
			TreeNode parent = lstNormalizedDevice.SelectedNode.Parent;
			parent.Nodes.Remove(cSel);
			parent.Nodes.Insert(NewIndex, cSel);
			lstNormalizedDevice.SelectedNode = cSel;
			RefreshText(parent);
		}

		/// <summary>
		/// Only the edited value is emptied. The stored value goes away only when an OK saves the
		/// tree.
		/// </summary>
		private void mnuClear_Click(object sender, System.EventArgs e) {
			TreeNode node = lstNormalizedDevice.SelectedNode;
			if (node != null) {
				TagDefAndValue item = (TagDefAndValue)node.Tag;
				item.Value = "";
				RefreshText(node);
			}
		}

		private void lstNormalizedDevice_AfterSelect(object sender, TreeViewEventArgs e) {
			if (lstNormalizedDevice.SelectedNode != null) {
				TagDefAndValue item = (TagDefAndValue)lstNormalizedDevice.SelectedNode.Tag;
				if (!string.IsNullOrEmpty(item.TagDef.TagDescr)) {
					txtDescription.Text = item.TagDef.TagDescr;
					txtDescription.Visible = true;
				} else {
					txtDescription.Text = "";
					txtDescription.Visible = false;
				}
			} else {
				txtDescription.Text = "";
				txtDescription.Visible = false;
			}
		}

		private void mnuChange_Click(object sender, EventArgs e) {
			lstNormalizedDevice_DoubleClick(sender, e);
		}

		private void mnuClearTree_Click(object sender, EventArgs e) {
			ClearTree(lstNormalizedDevice.SelectedNode);
		}

		/// <summary>
		/// Empties every editable value below node. RefreshText is limited to leaves and arrays
		/// because, for a class node, it would replace the ": ClassName" label with a value.
		/// </summary>
		private void ClearTree(TreeNode node) {
			if (node != null) {
				TagDefAndValue item = (TagDefAndValue)node.Tag;
				if (item.Editable && item.Value != null) item.Value = "";
				foreach (TreeNode childnode in node.Nodes) {
					ClearTree(childnode);
				}
				if (item.Editable || item.TagDef.IsArray) RefreshText(node);
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The context menu is attached to the tree, and mnuEditValue is a text box inside that
		/// menu. Both buttons also carry a DialogResult, and btnCancel is the form's CancelButton,
		/// so Esc cancels.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lstNormalizedDevice = new System.Windows.Forms.TreeView();
			this.mnuDevNorm = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.mnuEditValue = new System.Windows.Forms.ToolStripTextBox();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnuChange = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuClear = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuAddItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuRemoveItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.mnuClearTree = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuDevNorm.SuspendLayout();
			this.SuspendLayout();
			//
			// lstNormalizedDevice
			//
			this.lstNormalizedDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lstNormalizedDevice.ContextMenuStrip = this.mnuDevNorm;
			this.lstNormalizedDevice.Location = new System.Drawing.Point(12, 12);
			this.lstNormalizedDevice.Name = "lstNormalizedDevice";
			this.lstNormalizedDevice.Size = new System.Drawing.Size(481, 347);
			this.lstNormalizedDevice.TabIndex = 0;
			this.lstNormalizedDevice.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstNormalizedDevice_AfterSelect);
			this.lstNormalizedDevice.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.lstNormalizedDevice_NodeMouseClick);
			this.lstNormalizedDevice.DoubleClick += new System.EventHandler(this.lstNormalizedDevice_DoubleClick);
			//
			// mnuDevNorm
			//
			this.mnuDevNorm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnuEditValue,
				this.toolStripSeparator1,
				this.mnuChange,
				this.mnuClearTree,
				this.mnuClear,
				this.mnuAddItem,
				this.mnuRemoveItem,
				this.mnuMoveUp,
				this.mnuMoveDown});
			this.mnuDevNorm.Name = "mnuDevNorm";
			this.mnuDevNorm.Size = new System.Drawing.Size(213, 211);
			this.mnuDevNorm.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.mnuDevNorm_Closing);
			this.mnuDevNorm.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDevNorm_Opening);
			//
			// mnuEditValue
			//
			this.mnuEditValue.Name = "mnuEditValue";
			this.mnuEditValue.Size = new System.Drawing.Size(152, 23);
			this.mnuEditValue.Text = "Edit value";
			this.mnuEditValue.ToolTipText = "Change the value";
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(209, 6);
			//
			// mnuChange
			//
			this.mnuChange.Name = "mnuChange";
			this.mnuChange.Size = new System.Drawing.Size(212, 22);
			this.mnuChange.Text = "Change...";
			this.mnuChange.Click += new System.EventHandler(this.mnuChange_Click);
			//
			// mnuClear
			//
			this.mnuClear.Name = "mnuClear";
			this.mnuClear.Size = new System.Drawing.Size(212, 22);
			this.mnuClear.Text = "Clear";
			this.mnuClear.Click += new System.EventHandler(this.mnuClear_Click);
			//
			// mnuAddItem
			//
			this.mnuAddItem.Name = "mnuAddItem";
			this.mnuAddItem.Size = new System.Drawing.Size(212, 22);
			this.mnuAddItem.Text = "Add item";
			this.mnuAddItem.Click += new System.EventHandler(this.mnuAddItem_Click);
			//
			// mnuRemoveItem
			//
			this.mnuRemoveItem.Name = "mnuRemoveItem";
			this.mnuRemoveItem.Size = new System.Drawing.Size(212, 22);
			this.mnuRemoveItem.Text = "Remove item";
			this.mnuRemoveItem.Click += new System.EventHandler(this.mnuRemoveItem_Click);
			//
			// mnuMoveUp
			//
			this.mnuMoveUp.Name = "mnuMoveUp";
			this.mnuMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Up)));
			this.mnuMoveUp.Size = new System.Drawing.Size(212, 22);
			this.mnuMoveUp.Text = "Move up";
			this.mnuMoveUp.Click += new System.EventHandler(this.mnuMoveUp_Click);
			//
			// mnuMoveDown
			//
			this.mnuMoveDown.Name = "mnuMoveDown";
			this.mnuMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Down)));
			this.mnuMoveDown.Size = new System.Drawing.Size(212, 22);
			this.mnuMoveDown.Text = "Move down";
			this.mnuMoveDown.Click += new System.EventHandler(this.mnuMoveDown_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(418, 380);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 26);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// btnOk
			//
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(12, 380);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 26);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "&Ok";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			//
			// txtDescription
			//
			this.txtDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDescription.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDescription.Location = new System.Drawing.Point(106, 365);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ReadOnly = true;
			this.txtDescription.Size = new System.Drawing.Size(285, 41);
			this.txtDescription.TabIndex = 5;
			this.txtDescription.Visible = false;
			//
			// mnuClearTree
			//
			this.mnuClearTree.Name = "mnuClearTree";
			this.mnuClearTree.Size = new System.Drawing.Size(212, 22);
			this.mnuClearTree.Text = "Clear tree";
			this.mnuClearTree.Click += new System.EventHandler(this.mnuClearTree_Click);
			//
			// NormalizedDeviceConfiguration
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(505, 418);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.lstNormalizedDevice);
			this.Name = "NormalizedDeviceConfiguration";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Normalized device configuration";
			this.mnuDevNorm.ResumeLayout(false);
			this.mnuDevNorm.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
