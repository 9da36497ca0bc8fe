namespace MCXShape
{
    partial class TEDFMenuEditForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.ContextMenuStrip mnuEditMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuAddParam;
        private System.Windows.Forms.ToolStripMenuItem mnuAddMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuRemove;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.TreeView lstMenuTree;
        private System.Windows.Forms.ToolStripMenuItem mnuCreateNewMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveUp;
        private System.Windows.Forms.ToolStripMenuItem mnuMoveDown;
        private System.Windows.Forms.ToolStripMenuItem mnuFind;
        private System.Windows.Forms.Label lblNumVars;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblAutoHistoryVars;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnOk = new System.Windows.Forms.Button();
            this.mnuEditMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuFind = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddParam = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCreateNewMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.lstMenuTree = new System.Windows.Forms.TreeView();
            this.lblNumVars = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAutoHistoryVars = new System.Windows.Forms.Label();
            this.mnuEditMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.Location = new System.Drawing.Point(12, 368);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 26);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "Close";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // mnuEditMenu
            // 
            this.mnuEditMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.mnuFind,
                this.mnuAddParam,
                this.mnuAddMenu,
                this.mnuCreateNewMenu,
                this.mnuRemove,
                this.mnuMoveUp,
                this.mnuMoveDown,
                this.mnuEdit});
            this.mnuEditMenu.Name = "mnuEditMenu";
            this.mnuEditMenu.Size = new System.Drawing.Size(200, 180);
            // 
            // mnuFind
            // 
            this.mnuFind.Name = "mnuFind";
            this.mnuFind.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
            this.mnuFind.Size = new System.Drawing.Size(199, 22);
            this.mnuFind.Text = "Find...";
            this.mnuFind.Click += new System.EventHandler(this.mnuFind_Click);
            // 
            // mnuAddParam
            // 
            this.mnuAddParam.Name = "mnuAddParam";
            this.mnuAddParam.Size = new System.Drawing.Size(199, 22);
            this.mnuAddParam.Text = "Add parameter";
            this.mnuAddParam.Click += new System.EventHandler(this.mnuAddParam_Click);
            // 
            // mnuAddMenu
            // 
            this.mnuAddMenu.Name = "mnuAddMenu";
            this.mnuAddMenu.Size = new System.Drawing.Size(199, 22);
            this.mnuAddMenu.Text = "Add menu";
            this.mnuAddMenu.Click += new System.EventHandler(this.mnuAddMenu_Click);
            // 
            // mnuCreateNewMenu
            // 
            this.mnuCreateNewMenu.Name = "mnuCreateNewMenu";
            this.mnuCreateNewMenu.Size = new System.Drawing.Size(199, 22);
            this.mnuCreateNewMenu.Text = "Create new menu";
            this.mnuCreateNewMenu.Click += new System.EventHandler(this.mnuCreateNewMenu_Click);
            // 
            // mnuRemove
            // 
            this.mnuRemove.Name = "mnuRemove";
            this.mnuRemove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.mnuRemove.Size = new System.Drawing.Size(199, 22);
            this.mnuRemove.Text = "Remove item";
            this.mnuRemove.Click += new System.EventHandler(this.mnuRemove_Click);
            // 
            // mnuMoveUp
            // 
            this.mnuMoveUp.Name = "mnuMoveUp";
            this.mnuMoveUp.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Up;
            this.mnuMoveUp.Size = new System.Drawing.Size(199, 22);
            this.mnuMoveUp.Text = "Move Up";
            this.mnuMoveUp.Click += new System.EventHandler(this.mnuMoveUp_Click);
            // 
            // mnuMoveDown
            // 
            this.mnuMoveDown.Name = "mnuMoveDown";
            this.mnuMoveDown.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Down;
            this.mnuMoveDown.Size = new System.Drawing.Size(199, 22);
            this.mnuMoveDown.Text = "Move Down";
            this.mnuMoveDown.Click += new System.EventHandler(this.mnuMoveDown_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(199, 22);
            this.mnuEdit.Text = "Edit...";
            this.mnuEdit.Click += new System.EventHandler(this.mnuEdit_Click);
            // 
            // lstMenuTree
            // 
            this.lstMenuTree.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lstMenuTree.ContextMenuStrip = this.mnuEditMenu;
            this.lstMenuTree.HideSelection = false;
            this.lstMenuTree.Location = new System.Drawing.Point(12, 12);
            this.lstMenuTree.Name = "lstMenuTree";
            this.lstMenuTree.Size = new System.Drawing.Size(511, 339);
            this.lstMenuTree.TabIndex = 4;
            this.lstMenuTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.lstMenuTree_AfterSelect);
            this.lstMenuTree.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.lstMenuTree_NodeMouseClick);
            this.lstMenuTree.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.lstMenuTree_NodeMouseDoubleClick);
            // 
            // lblNumVars
            // 
            this.lblNumVars.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblNumVars.AutoSize = true;
            this.lblNumVars.Location = new System.Drawing.Point(167, 375);
            this.lblNumVars.Name = "lblNumVars";
            this.lblNumVars.Size = new System.Drawing.Size(13, 13);
            this.lblNumVars.TabIndex = 5;
            this.lblNumVars.Text = "0";
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(106, 375);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Num vars:";
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(224, 375);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "History autoconfig vars:";
            // 
            // lblAutoHistoryVars
            // 
            this.lblAutoHistoryVars.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.lblAutoHistoryVars.AutoSize = true;
            this.lblAutoHistoryVars.Location = new System.Drawing.Point(348, 375);
            this.lblAutoHistoryVars.Name = "lblAutoHistoryVars";
            this.lblAutoHistoryVars.Size = new System.Drawing.Size(13, 13);
            this.lblAutoHistoryVars.TabIndex = 7;
            this.lblAutoHistoryVars.Text = "0";
            // 
            // TEDFMenuEditForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(535, 406);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblAutoHistoryVars);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblNumVars);
            this.Controls.Add(this.lstMenuTree);
            this.Controls.Add(this.btnOk);
            this.Name = "TEDFMenuEditForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit EDF Menu";
            this.Load += new System.EventHandler(this.TEDFMenuEditForm_Load);
            this.Shown += new System.EventHandler(this.TSelectVariableForm_Shown);
            this.mnuEditMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
