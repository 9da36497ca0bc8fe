/*
 * Asks what to do with a project file written by an older major version (before 3.00.00).
 * Yes: keep a "_V2.mcxs" copy of the file and convert it; No: open the file with the old program
 * at MCXShape2Path instead; Cancel: do not open it. The caller does the copying, starting and
 * aborting from the DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MCXShape
{
    public class frmOldVersionCheck : Form
    {
        #region Properties

        /// <summary>
        /// Until the setter runs, lblPath keeps its designer text "Old program:".
        /// </summary>
        private string m_MCXShape2Path = string.Empty;

        /// <summary>
        /// Full path of the old program's executable, shown in the dialog; the caller starts it on
        /// No when the file exists.
        /// </summary>
        public string MCXShape2Path
        {
            get { return m_MCXShape2Path; }
            set
            {
                m_MCXShape2Path = value;
                // The label is rewritten on each set; AutoEllipsis cuts a path too long for the
                // label's width.
                lblPath.Text = "Old program: " + value;
            }
        }

        #endregion

        #region Costructors

        public frmOldVersionCheck()
        {
            InitializeComponent();
        }//frmOldVersionCheck

        #endregion

        #region Button Commands

        /// <summary>
        /// btnYes is also the AcceptButton, so pressing Enter chooses Convert.
        /// </summary>
        private void btnYes_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Yes;
            this.Close();
        }//btnYes_Click

        /// <summary>
        /// The dialog only reports No; the caller decides what to do with it.
        /// </summary>
        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
            this.Close();
        }//btnNo_Click

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Esc gives the same result, because btnCancel is the form's CancelButton.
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
        /// The fixed border and the absence of minimize and maximize boxes keep the layout at its
        /// designed size of 484 by 179.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.lblPath = new Label();
            this.btnYes = new Button();
            this.btnNo = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(460, 104);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text =
                "This file was created with an older version of the program (before 3.00.00).\r\n\r\n" +
                "Convert: a copy of the original is kept as <name>_V2.mcxs and the file is converted to the current format.\r\n" +
                "Open with old version: the file is opened with the old program, and this program closes.\r\n" +
                "Cancel: the file is not opened.";
            // 
            // lblPath
            // 
            this.lblPath.AutoEllipsis = true;
            this.lblPath.Location = new Point(12, 118);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new Size(460, 16);
            this.lblPath.TabIndex = 1;
            this.lblPath.Text = "Old program:";
            // 
            // btnYes
            // 
            this.btnYes.Location = new Point(144, 144);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new Size(100, 23);
            this.btnYes.TabIndex = 2;
            this.btnYes.Text = "Convert";
            this.btnYes.UseVisualStyleBackColor = true;
            this.btnYes.Click += new EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Location = new Point(250, 144);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new Size(141, 23);
            this.btnNo.TabIndex = 3;
            this.btnNo.Text = "Open with old version";
            this.btnNo.UseVisualStyleBackColor = true;
            this.btnNo.Click += new EventHandler(this.btnNo_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(397, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmOldVersionCheck
            // 
            this.AcceptButton = this.btnYes;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(484, 179);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOldVersionCheck";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Old file version";
            this.ResumeLayout(false);
        }

        private Label lblMessage;
        private Label lblPath;
        private Button btnYes;
        private Button btnNo;
        private Button btnCancel;

        #endregion
    }
}
