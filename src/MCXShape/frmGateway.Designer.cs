namespace MCXShape
{
    partial class frmGateway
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmGateway));
            this.groupBoxNetBiter = new System.Windows.Forms.GroupBox();
            this.checkNetBiter = new System.Windows.Forms.CheckBox();
            this.groupBoxLonWorks = new System.Windows.Forms.GroupBox();
            this.txtMultiUnitLW = new System.Windows.Forms.TextBox();
            this.checkBoxMultiUnitLW = new System.Windows.Forms.CheckBox();
            this.checkLonWorks = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtMultiUnit = new System.Windows.Forms.TextBox();
            this.checkBoxMultiUnit = new System.Windows.Forms.CheckBox();
            this.textBoxSerailNumberEDE = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxEDEFile = new System.Windows.Forms.CheckBox();
            this.comboStopBits = new System.Windows.Forms.ComboBox();
            this.comboParity = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.radioButtonMSTP = new System.Windows.Forms.RadioButton();
            this.radioButtonIP = new System.Windows.Forms.RadioButton();
            this.comboBaudrate = new System.Windows.Forms.ComboBox();
            this.comboDataBits = new System.Windows.Forms.ComboBox();
            this.checkBACnet = new System.Windows.Forms.CheckBox();
            this.groupBoxEWON = new System.Windows.Forms.GroupBox();
            this.comboBoxEWonSW = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.checkEWON = new System.Windows.Forms.CheckBox();
            this.groupBoxXXX = new System.Windows.Forms.GroupBox();
            this.checkCanRs485 = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonApply = new System.Windows.Forms.Button();
            this.checkWebFile = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmdCalculate = new System.Windows.Forms.Button();
            this.groupBoxNetBiter.SuspendLayout();
            this.groupBoxLonWorks.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBoxEWON.SuspendLayout();
            this.groupBoxXXX.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxNetBiter
            // 
            this.groupBoxNetBiter.Controls.Add(this.checkNetBiter);
            this.groupBoxNetBiter.ForeColor = System.Drawing.Color.Black;
            this.groupBoxNetBiter.Location = new System.Drawing.Point(12, 12);
            this.groupBoxNetBiter.Name = "groupBoxNetBiter";
            this.groupBoxNetBiter.Size = new System.Drawing.Size(277, 83);
            this.groupBoxNetBiter.TabIndex = 0;
            this.groupBoxNetBiter.TabStop = false;
            this.groupBoxNetBiter.Text = "NetBiter Settings";
            // 
            // checkNetBiter
            // 
            this.checkNetBiter.AutoSize = true;
            this.checkNetBiter.Location = new System.Drawing.Point(23, 37);
            this.checkNetBiter.Name = "checkNetBiter";
            this.checkNetBiter.Size = new System.Drawing.Size(220, 17);
            this.checkNetBiter.TabIndex = 0;
            this.checkNetBiter.Text = "Enable Saving NetBiter Configuration File";
            this.checkNetBiter.UseVisualStyleBackColor = true;
            // 
            // groupBoxLonWorks
            // 
            this.groupBoxLonWorks.Controls.Add(this.txtMultiUnitLW);
            this.groupBoxLonWorks.Controls.Add(this.checkBoxMultiUnitLW);
            this.groupBoxLonWorks.Controls.Add(this.checkLonWorks);
            this.groupBoxLonWorks.ForeColor = System.Drawing.Color.Black;
            this.groupBoxLonWorks.Location = new System.Drawing.Point(308, 12);
            this.groupBoxLonWorks.Name = "groupBoxLonWorks";
            this.groupBoxLonWorks.Size = new System.Drawing.Size(277, 119);
            this.groupBoxLonWorks.TabIndex = 1;
            this.groupBoxLonWorks.TabStop = false;
            this.groupBoxLonWorks.Text = "LonWorks Settings";
            // 
            // txtMultiUnitLW
            // 
            this.txtMultiUnitLW.Enabled = false;
            this.txtMultiUnitLW.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMultiUnitLW.Location = new System.Drawing.Point(21, 85);
            this.txtMultiUnitLW.Name = "txtMultiUnitLW";
            this.txtMultiUnitLW.Size = new System.Drawing.Size(231, 23);
            this.txtMultiUnitLW.TabIndex = 17;
            this.txtMultiUnitLW.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxMultiUnitLW
            // 
            this.checkBoxMultiUnitLW.AutoSize = true;
            this.checkBoxMultiUnitLW.Location = new System.Drawing.Point(21, 66);
            this.checkBoxMultiUnitLW.Name = "checkBoxMultiUnitLW";
            this.checkBoxMultiUnitLW.Size = new System.Drawing.Size(106, 17);
            this.checkBoxMultiUnitLW.TabIndex = 16;
            this.checkBoxMultiUnitLW.Text = "Enable Multi-Unit";
            this.checkBoxMultiUnitLW.UseVisualStyleBackColor = true;
            this.checkBoxMultiUnitLW.CheckedChanged += new System.EventHandler(this.checkBoxMultiUnitLW_CheckedChanged);
            // 
            // checkLonWorks
            // 
            this.checkLonWorks.AutoSize = true;
            this.checkLonWorks.Location = new System.Drawing.Point(21, 28);
            this.checkLonWorks.Name = "checkLonWorks";
            this.checkLonWorks.Size = new System.Drawing.Size(231, 17);
            this.checkLonWorks.TabIndex = 0;
            this.checkLonWorks.Text = "Enable Saving LonWorks Configuration File";
            this.checkLonWorks.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdCalculate);
            this.groupBox1.Controls.Add(this.txtMultiUnit);
            this.groupBox1.Controls.Add(this.checkBoxMultiUnit);
            this.groupBox1.Controls.Add(this.textBoxSerailNumberEDE);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.checkBoxEDEFile);
            this.groupBox1.Controls.Add(this.comboStopBits);
            this.groupBox1.Controls.Add(this.comboParity);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.radioButtonMSTP);
            this.groupBox1.Controls.Add(this.radioButtonIP);
            this.groupBox1.Controls.Add(this.comboBaudrate);
            this.groupBox1.Controls.Add(this.comboDataBits);
            this.groupBox1.Controls.Add(this.checkBACnet);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(12, 101);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(277, 364);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "BACnet Settings";
            // 
            // txtMultiUnit
            // 
            this.txtMultiUnit.Enabled = false;
            this.txtMultiUnit.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtMultiUnit.Location = new System.Drawing.Point(23, 321);
            this.txtMultiUnit.Name = "txtMultiUnit";
            this.txtMultiUnit.Size = new System.Drawing.Size(207, 23);
            this.txtMultiUnit.TabIndex = 16;
            this.txtMultiUnit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxMultiUnit
            // 
            this.checkBoxMultiUnit.AutoSize = true;
            this.checkBoxMultiUnit.Location = new System.Drawing.Point(23, 299);
            this.checkBoxMultiUnit.Name = "checkBoxMultiUnit";
            this.checkBoxMultiUnit.Size = new System.Drawing.Size(106, 17);
            this.checkBoxMultiUnit.TabIndex = 15;
            this.checkBoxMultiUnit.Text = "Enable Multi-Unit";
            this.checkBoxMultiUnit.UseVisualStyleBackColor = true;
            this.checkBoxMultiUnit.CheckedChanged += new System.EventHandler(this.checkBoxMultiUnit_CheckedChanged);
            // 
            // textBoxSerailNumberEDE
            // 
            this.textBoxSerailNumberEDE.Location = new System.Drawing.Point(101, 248);
            this.textBoxSerailNumberEDE.Name = "textBoxSerailNumberEDE";
            this.textBoxSerailNumberEDE.Size = new System.Drawing.Size(129, 20);
            this.textBoxSerailNumberEDE.TabIndex = 14;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 248);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Serial Number";
            // 
            // checkBoxEDEFile
            // 
            this.checkBoxEDEFile.AutoSize = true;
            this.checkBoxEDEFile.Location = new System.Drawing.Point(23, 221);
            this.checkBoxEDEFile.Name = "checkBoxEDEFile";
            this.checkBoxEDEFile.Size = new System.Drawing.Size(103, 17);
            this.checkBoxEDEFile.TabIndex = 12;
            this.checkBoxEDEFile.Text = "Enable EDE File";
            this.checkBoxEDEFile.UseVisualStyleBackColor = true;
            // 
            // comboStopBits
            // 
            this.comboStopBits.FormattingEnabled = true;
            this.comboStopBits.Items.AddRange(new object[] {
            "1",
            "2"});
            this.comboStopBits.Location = new System.Drawing.Point(101, 185);
            this.comboStopBits.Name = "comboStopBits";
            this.comboStopBits.Size = new System.Drawing.Size(97, 21);
            this.comboStopBits.TabIndex = 10;
            // 
            // comboParity
            // 
            this.comboParity.FormattingEnabled = true;
            this.comboParity.Items.AddRange(new object[] {
            "Odd",
            "Even",
            "None"});
            this.comboParity.Location = new System.Drawing.Point(101, 158);
            this.comboParity.Name = "comboParity";
            this.comboParity.Size = new System.Drawing.Size(97, 21);
            this.comboParity.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(37, 187);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Stop Bits";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 162);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Parity";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 137);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Data Bits";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Baud Rate";
            // 
            // radioButtonMSTP
            // 
            this.radioButtonMSTP.AutoSize = true;
            this.radioButtonMSTP.Location = new System.Drawing.Point(23, 74);
            this.radioButtonMSTP.Name = "radioButtonMSTP";
            this.radioButtonMSTP.Size = new System.Drawing.Size(157, 17);
            this.radioButtonMSTP.TabIndex = 4;
            this.radioButtonMSTP.Text = "MSTP (RS-485) Connection";
            this.radioButtonMSTP.UseVisualStyleBackColor = true;
            // 
            // radioButtonIP
            // 
            this.radioButtonIP.AutoSize = true;
            this.radioButtonIP.Checked = true;
            this.radioButtonIP.Location = new System.Drawing.Point(23, 51);
            this.radioButtonIP.Name = "radioButtonIP";
            this.radioButtonIP.Size = new System.Drawing.Size(92, 17);
            this.radioButtonIP.TabIndex = 3;
            this.radioButtonIP.TabStop = true;
            this.radioButtonIP.Text = "IP Connection";
            this.radioButtonIP.UseVisualStyleBackColor = true;
            // 
            // comboBaudrate
            // 
            this.comboBaudrate.FormattingEnabled = true;
            this.comboBaudrate.Location = new System.Drawing.Point(101, 104);
            this.comboBaudrate.Name = "comboBaudrate";
            this.comboBaudrate.Size = new System.Drawing.Size(129, 21);
            this.comboBaudrate.TabIndex = 2;
            // 
            // comboDataBits
            // 
            this.comboDataBits.FormattingEnabled = true;
            this.comboDataBits.Items.AddRange(new object[] {
            "7",
            "8"});
            this.comboDataBits.Location = new System.Drawing.Point(101, 131);
            this.comboDataBits.Name = "comboDataBits";
            this.comboDataBits.Size = new System.Drawing.Size(97, 21);
            this.comboDataBits.TabIndex = 1;
            // 
            // checkBACnet
            // 
            this.checkBACnet.AutoSize = true;
            this.checkBACnet.Location = new System.Drawing.Point(23, 28);
            this.checkBACnet.Name = "checkBACnet";
            this.checkBACnet.Size = new System.Drawing.Size(218, 17);
            this.checkBACnet.TabIndex = 0;
            this.checkBACnet.Text = "Enable Saving BACnet Configuration File";
            this.checkBACnet.UseVisualStyleBackColor = true;
            // 
            // groupBoxEWON
            // 
            this.groupBoxEWON.Controls.Add(this.comboBoxEWonSW);
            this.groupBoxEWON.Controls.Add(this.label6);
            this.groupBoxEWON.Controls.Add(this.checkEWON);
            this.groupBoxEWON.ForeColor = System.Drawing.Color.Black;
            this.groupBoxEWON.Location = new System.Drawing.Point(308, 137);
            this.groupBoxEWON.Name = "groupBoxEWON";
            this.groupBoxEWON.Size = new System.Drawing.Size(277, 116);
            this.groupBoxEWON.TabIndex = 3;
            this.groupBoxEWON.TabStop = false;
            this.groupBoxEWON.Text = "EWON Settings";
            // 
            // comboBoxEWonSW
            // 
            this.comboBoxEWonSW.FormattingEnabled = true;
            this.comboBoxEWonSW.Location = new System.Drawing.Point(168, 75);
            this.comboBoxEWonSW.Name = "comboBoxEWonSW";
            this.comboBoxEWonSW.Size = new System.Drawing.Size(59, 21);
            this.comboBoxEWonSW.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label6.Location = new System.Drawing.Point(18, 77);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(118, 16);
            this.label6.TabIndex = 1;
            this.label6.Text = "eWon SW Version";
            // 
            // checkEWON
            // 
            this.checkEWON.AutoSize = true;
            this.checkEWON.Location = new System.Drawing.Point(21, 37);
            this.checkEWON.Name = "checkEWON";
            this.checkEWON.Size = new System.Drawing.Size(216, 17);
            this.checkEWON.TabIndex = 0;
            this.checkEWON.Text = "Enable Saving EWON Configuration File";
            this.checkEWON.UseVisualStyleBackColor = true;
            // 
            // groupBoxXXX
            // 
            this.groupBoxXXX.Controls.Add(this.checkCanRs485);
            this.groupBoxXXX.ForeColor = System.Drawing.Color.Black;
            this.groupBoxXXX.Location = new System.Drawing.Point(310, 263);
            this.groupBoxXXX.Name = "groupBoxXXX";
            this.groupBoxXXX.Size = new System.Drawing.Size(277, 83);
            this.groupBoxXXX.TabIndex = 4;
            this.groupBoxXXX.TabStop = false;
            this.groupBoxXXX.Text = "CAN - RS485 Gateway";
            // 
            // checkCanRs485
            // 
            this.checkCanRs485.AutoSize = true;
            this.checkCanRs485.Location = new System.Drawing.Point(21, 39);
            this.checkCanRs485.Name = "checkCanRs485";
            this.checkCanRs485.Size = new System.Drawing.Size(246, 17);
            this.checkCanRs485.TabIndex = 0;
            this.checkCanRs485.Text = "Enable Saving CAN - RS485 Configuration File";
            this.checkCanRs485.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(310, 486);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(95, 26);
            this.buttonCancel.TabIndex = 41;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonApply
            // 
            this.buttonApply.Location = new System.Drawing.Point(194, 486);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(95, 26);
            this.buttonApply.TabIndex = 40;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // checkWebFile
            // 
            this.checkWebFile.AutoSize = true;
            this.checkWebFile.Location = new System.Drawing.Point(19, 36);
            this.checkWebFile.Name = "checkWebFile";
            this.checkWebFile.Size = new System.Drawing.Size(140, 17);
            this.checkWebFile.TabIndex = 42;
            this.checkWebFile.Text = "Enable Saving Web File";
            this.checkWebFile.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkWebFile);
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(310, 367);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(277, 78);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "MCX Web Template";
            // 
            // cmdCalculate
            // 
            this.cmdCalculate.Image = ((System.Drawing.Image)(resources.GetObject("cmdCalculate.Image")));
            this.cmdCalculate.Location = new System.Drawing.Point(236, 245);
            this.cmdCalculate.Name = "cmdCalculate";
            this.cmdCalculate.Size = new System.Drawing.Size(29, 26);
            this.cmdCalculate.TabIndex = 17;
            this.cmdCalculate.UseVisualStyleBackColor = true;
            this.cmdCalculate.Click += new System.EventHandler(this.cmdCalculate_Click);
            // 
            // frmGateway
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Ivory;
            this.ClientSize = new System.Drawing.Size(615, 524);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.groupBoxXXX);
            this.Controls.Add(this.groupBoxEWON);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBoxLonWorks);
            this.Controls.Add(this.groupBoxNetBiter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGateway";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gateway Setup";
            this.Load += new System.EventHandler(this.frmGateway_Load);
            this.groupBoxNetBiter.ResumeLayout(false);
            this.groupBoxNetBiter.PerformLayout();
            this.groupBoxLonWorks.ResumeLayout(false);
            this.groupBoxLonWorks.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxEWON.ResumeLayout(false);
            this.groupBoxEWON.PerformLayout();
            this.groupBoxXXX.ResumeLayout(false);
            this.groupBoxXXX.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxNetBiter;
        private System.Windows.Forms.CheckBox checkNetBiter;
        private System.Windows.Forms.GroupBox groupBoxLonWorks;
        private System.Windows.Forms.CheckBox checkLonWorks;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBACnet;
        private System.Windows.Forms.GroupBox groupBoxEWON;
        private System.Windows.Forms.CheckBox checkEWON;
        private System.Windows.Forms.GroupBox groupBoxXXX;
        private System.Windows.Forms.CheckBox checkCanRs485;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.ComboBox comboBaudrate;
        private System.Windows.Forms.ComboBox comboDataBits;
        private System.Windows.Forms.RadioButton radioButtonIP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton radioButtonMSTP;
        private System.Windows.Forms.ComboBox comboStopBits;
        private System.Windows.Forms.ComboBox comboParity;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxSerailNumberEDE;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox checkBoxEDEFile;
        private System.Windows.Forms.ComboBox comboBoxEWonSW;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox checkWebFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtMultiUnit;
        private System.Windows.Forms.CheckBox checkBoxMultiUnit;
        private System.Windows.Forms.TextBox txtMultiUnitLW;
        private System.Windows.Forms.CheckBox checkBoxMultiUnitLW;
        private System.Windows.Forms.Button cmdCalculate;
    }
}
