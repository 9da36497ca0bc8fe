/*
 * Enters the serial number written into the BACnet EDE file. The constructor shows the current
 * text; OK accepts only digits that fit an int (the check frmGateway's Apply makes with
 * int.TryParse), stores the value in BacnetEDESerialNumber and closes with DialogResult.OK.
 * Cancel leaves the caller's text unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;


namespace MCXShape
{
    public class frmBACnetEDE : Form
    {
        #region Properties

        /// <summary>
        /// The EDE serial number; set only by OK, so read it after the dialog returns OK.
        /// </summary>
        public int BacnetEDESerialNumber { get; set; }

        #endregion

        #region Costructors

        public frmBACnetEDE(string currentSerial)
        {
            InitializeComponent();
            txtSerialNumber.Text = currentSerial ?? string.Empty;
        }//frmBACnetEDE

        #endregion

        #region Button Commands

        private void btnOk_Click(object sender, EventArgs e)
        {
            // NumberStyles.None takes digits only: no sign, spaces or separators. "12345" passes,
            // "12A", "-5" and an empty text are refused and the dialog stays open.
            int val;
            if (!int.TryParse(txtSerialNumber.Text, NumberStyles.None, CultureInfo.InvariantCulture, out val))
            {
                MessageBox.Show("SN Value not correct - use only number", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                txtSerialNumber.Focus();
                return;
            }
            BacnetEDESerialNumber = val;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }//btnOk_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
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

        private void InitializeComponent()
        {
            this.lblSerialNumber = new Label();
            this.txtSerialNumber = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblSerialNumber
            // 
            this.lblSerialNumber.AutoSize = true;
            this.lblSerialNumber.Location = new Point(12, 15);
            this.lblSerialNumber.Name = "lblSerialNumber";
            this.lblSerialNumber.Size = new Size(110, 13);
            this.lblSerialNumber.TabIndex = 0;
            this.lblSerialNumber.Text = "EDE serial number:";
            // 
            // txtSerialNumber
            // 
            this.txtSerialNumber.Location = new Point(130, 12);
            this.txtSerialNumber.MaxLength = 10;
            this.txtSerialNumber.Name = "txtSerialNumber";
            this.txtSerialNumber.Size = new Size(142, 20);
            this.txtSerialNumber.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(116, 48);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(197, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmBACnetEDE
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(284, 83);
            this.Controls.Add(this.lblSerialNumber);
            this.Controls.Add(this.txtSerialNumber);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBACnetEDE";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "BACnet EDE";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblSerialNumber;
        private TextBox txtSerialNumber;
        private Button btnOk;
        private Button btnCancel;

        #endregion
    }
}
