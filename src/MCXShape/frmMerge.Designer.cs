namespace MCXShape
{
    partial class frmMerge
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkLabels = new System.Windows.Forms.CheckBox();
            this.buttonUnselect = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.checkIODesc = new System.Windows.Forms.CheckBox();
            this.checkDictionaryStrings = new System.Windows.Forms.CheckBox();
            this.checkDictionaryAlarms = new System.Windows.Forms.CheckBox();
            this.checkDictionaryParam = new System.Windows.Forms.CheckBox();
            this.checkDictionaryMenu = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxMergeFile = new System.Windows.Forms.TextBox();
            this.buttonload = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonAdv = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxRW = new System.Windows.Forms.CheckBox();
            this.checkBoxVisibility = new System.Windows.Forms.CheckBox();
            this.checkBoxKappa = new System.Windows.Forms.CheckBox();
            this.checkBoxLevel = new System.Windows.Forms.CheckBox();
            this.checkBoxModbusAddress = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkLabels);
            this.groupBox1.Controls.Add(this.buttonUnselect);
            this.groupBox1.Controls.Add(this.buttonSelect);
            this.groupBox1.Controls.Add(this.checkIODesc);
            this.groupBox1.Controls.Add(this.checkDictionaryStrings);
            this.groupBox1.Controls.Add(this.checkDictionaryAlarms);
            this.groupBox1.Controls.Add(this.checkDictionaryParam);
            this.groupBox1.Controls.Add(this.checkDictionaryMenu);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(491, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(425, 171);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dictionary Options";
            // 
            // checkLabels
            // 
            this.checkLabels.AutoSize = true;
            this.checkLabels.Location = new System.Drawing.Point(20, 143);
            this.checkLabels.Name = "checkLabels";
            this.checkLabels.Size = new System.Drawing.Size(105, 17);
            this.checkLabels.TabIndex = 9;
            this.checkLabels.Text = "Overwrite Labels";
            this.checkLabels.UseVisualStyleBackColor = true;
            // 
            // buttonUnselect
            // 
            this.buttonUnselect.Location = new System.Drawing.Point(241, 120);
            this.buttonUnselect.Name = "buttonUnselect";
            this.buttonUnselect.Size = new System.Drawing.Size(89, 22);
            this.buttonUnselect.TabIndex = 8;
            this.buttonUnselect.Text = "Unselect All";
            this.buttonUnselect.UseVisualStyleBackColor = true;
            this.buttonUnselect.Click += new System.EventHandler(this.buttonUnselect_Click);
            // 
            // buttonSelect
            // 
            this.buttonSelect.Location = new System.Drawing.Point(241, 93);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(89, 22);
            this.buttonSelect.TabIndex = 7;
            this.buttonSelect.Text = "Select All";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // checkIODesc
            // 
            this.checkIODesc.AutoSize = true;
            this.checkIODesc.Location = new System.Drawing.Point(20, 120);
            this.checkIODesc.Name = "checkIODesc";
            this.checkIODesc.Size = new System.Drawing.Size(140, 17);
            this.checkIODesc.TabIndex = 3;
            this.checkIODesc.Text = "Overwrite I/O Dictionary";
            this.checkIODesc.UseVisualStyleBackColor = true;
            // 
            // checkDictionaryStrings
            // 
            this.checkDictionaryStrings.AutoSize = true;
            this.checkDictionaryStrings.Location = new System.Drawing.Point(20, 97);
            this.checkDictionaryStrings.Name = "checkDictionaryStrings";
            this.checkDictionaryStrings.Size = new System.Drawing.Size(156, 17);
            this.checkDictionaryStrings.TabIndex = 6;
            this.checkDictionaryStrings.Text = "Overwrite Strings Dictionary";
            this.checkDictionaryStrings.UseVisualStyleBackColor = true;
            // 
            // checkDictionaryAlarms
            // 
            this.checkDictionaryAlarms.AutoSize = true;
            this.checkDictionaryAlarms.Location = new System.Drawing.Point(20, 74);
            this.checkDictionaryAlarms.Name = "checkDictionaryAlarms";
            this.checkDictionaryAlarms.Size = new System.Drawing.Size(155, 17);
            this.checkDictionaryAlarms.TabIndex = 5;
            this.checkDictionaryAlarms.Text = "Overwrite Alarms Dictionary";
            this.checkDictionaryAlarms.UseVisualStyleBackColor = true;
            // 
            // checkDictionaryParam
            // 
            this.checkDictionaryParam.AutoSize = true;
            this.checkDictionaryParam.Location = new System.Drawing.Point(20, 51);
            this.checkDictionaryParam.Name = "checkDictionaryParam";
            this.checkDictionaryParam.Size = new System.Drawing.Size(177, 17);
            this.checkDictionaryParam.TabIndex = 4;
            this.checkDictionaryParam.Text = "Overwrite Parameters Dictionary";
            this.checkDictionaryParam.UseVisualStyleBackColor = true;
            // 
            // checkDictionaryMenu
            // 
            this.checkDictionaryMenu.AutoSize = true;
            this.checkDictionaryMenu.Location = new System.Drawing.Point(20, 28);
            this.checkDictionaryMenu.Name = "checkDictionaryMenu";
            this.checkDictionaryMenu.Size = new System.Drawing.Size(151, 17);
            this.checkDictionaryMenu.TabIndex = 2;
            this.checkDictionaryMenu.Text = "Overwrite Menu Dictionary";
            this.checkDictionaryMenu.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(134, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Load previous file to merge";
            // 
            // textBoxMergeFile
            // 
            this.textBoxMergeFile.Enabled = false;
            this.textBoxMergeFile.Location = new System.Drawing.Point(8, 60);
            this.textBoxMergeFile.Name = "textBoxMergeFile";
            this.textBoxMergeFile.Size = new System.Drawing.Size(451, 20);
            this.textBoxMergeFile.TabIndex = 1;
            // 
            // buttonload
            // 
            this.buttonload.Location = new System.Drawing.Point(307, 29);
            this.buttonload.Name = "buttonload";
            this.buttonload.Size = new System.Drawing.Size(153, 28);
            this.buttonload.TabIndex = 0;
            this.buttonload.Text = "Load File...";
            this.buttonload.UseVisualStyleBackColor = true;
            this.buttonload.Click += new System.EventHandler(this.buttonload_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(135, 263);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(98, 27);
            this.buttonApply.TabIndex = 1;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(239, 263);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(98, 27);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonAdv
            // 
            this.buttonAdv.Location = new System.Drawing.Point(369, 119);
            this.buttonAdv.Name = "buttonAdv";
            this.buttonAdv.Size = new System.Drawing.Size(83, 40);
            this.buttonAdv.TabIndex = 4;
            this.buttonAdv.Text = "Advanced Options";
            this.buttonAdv.UseVisualStyleBackColor = true;
            this.buttonAdv.Click += new System.EventHandler(this.buttonAdv_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxModbusAddress);
            this.groupBox2.Controls.Add(this.checkBoxRW);
            this.groupBox2.Controls.Add(this.checkBoxVisibility);
            this.groupBox2.Controls.Add(this.checkBoxKappa);
            this.groupBox2.Controls.Add(this.checkBoxLevel);
            this.groupBox2.Location = new System.Drawing.Point(8, 93);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(349, 154);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Merge Options";
            // 
            // checkBoxRW
            // 
            this.checkBoxRW.AutoSize = true;
            this.checkBoxRW.Location = new System.Drawing.Point(43, 96);
            this.checkBoxRW.Name = "checkBoxRW";
            this.checkBoxRW.Size = new System.Drawing.Size(289, 17);
            this.checkBoxRW.TabIndex = 10;
            this.checkBoxRW.Text = "Import \"Mode: RW or Read Only\" Attribute (Parameters)";
            this.checkBoxRW.UseVisualStyleBackColor = true;
            // 
            // checkBoxVisibility
            // 
            this.checkBoxVisibility.AutoSize = true;
            this.checkBoxVisibility.Location = new System.Drawing.Point(43, 73);
            this.checkBoxVisibility.Name = "checkBoxVisibility";
            this.checkBoxVisibility.Size = new System.Drawing.Size(213, 17);
            this.checkBoxVisibility.TabIndex = 9;
            this.checkBoxVisibility.Text = "Import \"Visibility\" Condition (Parameters)";
            this.checkBoxVisibility.UseVisualStyleBackColor = true;
            // 
            // checkBoxKappa
            // 
            this.checkBoxKappa.AutoSize = true;
            this.checkBoxKappa.Location = new System.Drawing.Point(43, 49);
            this.checkBoxKappa.Name = "checkBoxKappa";
            this.checkBoxKappa.Size = new System.Drawing.Size(199, 17);
            this.checkBoxKappa.TabIndex = 8;
            this.checkBoxKappa.Text = "Import \"Enabled\" Value (Parameters)";
            this.checkBoxKappa.UseVisualStyleBackColor = true;
            // 
            // checkBoxLevel
            // 
            this.checkBoxLevel.AutoSize = true;
            this.checkBoxLevel.Location = new System.Drawing.Point(43, 26);
            this.checkBoxLevel.Name = "checkBoxLevel";
            this.checkBoxLevel.Size = new System.Drawing.Size(237, 17);
            this.checkBoxLevel.TabIndex = 7;
            this.checkBoxLevel.Text = "Import \"Level\" Value (Menu and Parameters)";
            this.checkBoxLevel.UseVisualStyleBackColor = true;
            // 
            // checkBoxModbusAddress
            // 
            this.checkBoxModbusAddress.AutoSize = true;
            this.checkBoxModbusAddress.Location = new System.Drawing.Point(43, 128);
            this.checkBoxModbusAddress.Name = "checkBoxModbusAddress";
            this.checkBoxModbusAddress.Size = new System.Drawing.Size(275, 17);
            this.checkBoxModbusAddress.TabIndex = 11;
            this.checkBoxModbusAddress.Text = "Import Modbus Address Value  (Parameters && Alarms)";
            this.checkBoxModbusAddress.UseVisualStyleBackColor = true;
            // 
            // frmMerge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(464, 302);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonAdv);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonload);
            this.Controls.Add(this.textBoxMergeFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMerge";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Merge Function";
            this.Load += new System.EventHandler(this.frmMerge_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxMergeFile;
        private System.Windows.Forms.Button buttonload;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkDictionaryMenu;
        private System.Windows.Forms.CheckBox checkDictionaryAlarms;
        private System.Windows.Forms.CheckBox checkDictionaryParam;
        private System.Windows.Forms.CheckBox checkDictionaryStrings;
        private System.Windows.Forms.CheckBox checkIODesc;
        private System.Windows.Forms.Button buttonUnselect;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.CheckBox checkLabels;
        private System.Windows.Forms.Button buttonAdv;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxVisibility;
        private System.Windows.Forms.CheckBox checkBoxKappa;
        private System.Windows.Forms.CheckBox checkBoxLevel;
        private System.Windows.Forms.CheckBox checkBoxRW;
        private System.Windows.Forms.CheckBox checkBoxModbusAddress;
    }
}
