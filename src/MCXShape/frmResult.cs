/*
 * Warns about the I/O configuration before a compile. The caller passes one flag per check that
 * failed; the dialog lists a line for each set flag. Continue returns DialogResult.OK and the
 * compile goes on; Cancel returns DialogResult.Cancel and the caller stops.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MCXShape
{
    public class frmResult : Form
    {
        #region Costructors

        /// <summary>
        /// AI1/AO1: analog inputs/outputs assigned beyond the number the device has;
        /// AI2/AO2: an analog input/output type that its pin does not support;
        /// DI/DO: digital inputs/outputs assigned beyond the number the device has.
        /// </summary>
        public frmResult(bool AI1, bool AI2, bool AO1, bool AO2, bool DI, bool DO)
        {
            // InitializeComponent has to run first: it creates lstWarnings, which the loop below
            // fills, so filling it earlier would dereference null.
            InitializeComponent();

            // Messages follow the parameter order, so with AI1 and DO set the list shows the
            // analog-input count line first and the digital-output line last; with no flag set it
            // stays empty.
            List<string> lines = new List<string>();
            if (AI1) lines.Add("Analog inputs are assigned beyond the number of analog inputs of the selected device.");
            if (AI2) lines.Add("An analog input has a type that its pin on the selected device does not support.");
            if (AO1) lines.Add("Analog outputs are assigned beyond the number of analog outputs of the selected device.");
            if (AO2) lines.Add("An analog output has a type that its pin on the selected device does not support.");
            if (DI) lines.Add("Digital inputs are assigned beyond the number of digital inputs of the selected device.");
            if (DO) lines.Add("Digital outputs are assigned beyond the number of digital outputs of the selected device.");

            // The list box has SelectionMode.None, so these lines can be read but not selected.
            foreach (string s in lines)
                lstWarnings.Items.Add(s);
        }//frmResult

        #endregion

        #region Button Commands

        private void btnOk_Click(object sender, EventArgs e)
        {
            // ShowDialog returns the DialogResult set here, which the caller reads to go on with
            // the compile.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }//btnOk_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Escape also reaches this handler, since btnCancel is the form's CancelButton; its
            // own DialogResult of Cancel gives the same outcome.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }//btnCancel_Click

        #endregion

        #region Windows Form Designer generated code

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Anchors let lstWarnings stretch with the form while the question label and buttons stay
        /// pinned to the bottom edge; MinimumSize stops the form shrinking below 400 by 200.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.lstWarnings = new ListBox();
            this.lblQuestion = new Label();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(250, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "The I/O configuration does not match the selected device:";
            // 
            // lstWarnings
            // 
            this.lstWarnings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstWarnings.HorizontalScrollbar = true;
            this.lstWarnings.IntegralHeight = false;
            this.lstWarnings.Location = new Point(12, 28);
            this.lstWarnings.Name = "lstWarnings";
            this.lstWarnings.SelectionMode = SelectionMode.None;
            this.lstWarnings.Size = new Size(500, 110);
            this.lstWarnings.TabIndex = 1;
            // 
            // lblQuestion
            // 
            this.lblQuestion.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblQuestion.AutoSize = true;
            this.lblQuestion.Location = new Point(12, 147);
            this.lblQuestion.Name = "lblQuestion";
            this.lblQuestion.Size = new Size(250, 13);
            this.lblQuestion.TabIndex = 2;
            this.lblQuestion.Text = "Continue with the compile anyway?";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new Point(356, 170);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "Continue";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(437, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmResult
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(524, 205);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.lstWarnings);
            this.Controls.Add(this.lblQuestion);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 200);
            this.Name = "frmResult";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "I/O configuration check";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblInfo;
        private ListBox lstWarnings;
        private Label lblQuestion;
        private Button btnOk;
        private Button btnCancel;

        #endregion
    }
}
