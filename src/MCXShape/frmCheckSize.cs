/*
 * Shows the memory a compiled application uses against the limits of its device: package size,
 * flash, E2PROM and RAM of the controller, and flash, E2PROM and RAM of the user interface part
 * against the two display generations (v2 = mmigrs2, v1 = mmigrs_256 in Devices.ini). A row whose
 * use exceeds a known limit is marked; a limit of 0 means unknown and is not checked. Information
 * only: the dialog has a single Close button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MCXShape
{
    public class frmCheckSize : Form
    {
        #region Costructors

        /// <summary>
        /// Sizes in bytes. The used values come from the compiled package (romToCheck is the flash
        /// figure that applies to the model), the available ones from the device settings and
        /// Devices.ini.
        /// </summary>
        public frmCheckSize(string device, int pkSize, int e2prom, int ram, int romToCheck,
                            int avPK, int avE2prom, int avRam, int avRom,
                            int romMMI, int e2promMMI, int ramMMI,
                            int romMMIv2, int e2promMMIv2, int ramMMIv2,
                            int romMMIv1, int e2promMMIv1, int ramMMIv1)
        {
            InitializeComponent();

            lblDevice.Text = "Device: " + device;

            bool overflow = false;
            overflow |= AddRow("Package (pk file)", pkSize, avPK);
            overflow |= AddRow("Flash", romToCheck, avRom);
            overflow |= AddRow("E2PROM", e2prom, avE2prom);
            overflow |= AddRow("RAM", ram, avRam);
            overflow |= AddRow("User interface flash (v2)", romMMI, romMMIv2);
            overflow |= AddRow("User interface E2PROM (v2)", e2promMMI, e2promMMIv2);
            overflow |= AddRow("User interface RAM (v2)", ramMMI, ramMMIv2);
            overflow |= AddRow("User interface flash (v1)", romMMI, romMMIv1);
            overflow |= AddRow("User interface E2PROM (v1)", e2promMMI, e2promMMIv1);
            overflow |= AddRow("User interface RAM (v1)", ramMMI, ramMMIv1);

            if (overflow)
            {
                lblResult.Text = "Attention: the marked sizes exceed the available memory!";
                lblResult.ForeColor = Color.Red;
            }
            else
            {
                lblResult.Text = "All sizes are within the available memory.";
            }
        }//frmCheckSize

        #endregion

        #region Private methods

        /// <summary>
        /// Adds one row: used, available, free and the use in percent of the available size.
        /// </summary>
        /// <returns>true if the use exceeds a known (non-zero) limit</returns>
        private bool AddRow(string name, int used, int available)
        {
            bool exceeded = available > 0 && used > available;
            string free = available > 0 ? (available - used).ToString() : "-";
            string percent = available > 0 ? (100.0 * used / available).ToString("0.0") + " %" : "-";
            string status = available <= 0 ? "" : (exceeded ? "OVERFLOW" : "OK");

            int i = grdSize.Rows.Add(name, used.ToString(), available > 0 ? available.ToString() : "-", free, percent, status);
            if (exceeded)
                grdSize.Rows[i].DefaultCellStyle.BackColor = TColorTheme.ColorTheme.InvalidValue;
            return exceeded;
        }//AddRow

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }//btnClose_Click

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
            this.lblDevice = new Label();
            this.grdSize = new DataGridView();
            this.colMemory = new DataGridViewTextBoxColumn();
            this.colUsed = new DataGridViewTextBoxColumn();
            this.colAvailable = new DataGridViewTextBoxColumn();
            this.colFree = new DataGridViewTextBoxColumn();
            this.colPercent = new DataGridViewTextBoxColumn();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.lblResult = new Label();
            this.btnClose = new Button();
            ((ISupportInitialize)(this.grdSize)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.Location = new Point(12, 9);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new Size(44, 13);
            this.lblDevice.TabIndex = 0;
            this.lblDevice.Text = "Device:";
            // 
            // colMemory
            // 
            this.colMemory.HeaderText = "Memory";
            this.colMemory.Name = "colMemory";
            this.colMemory.Width = 170;
            // 
            // colUsed
            // 
            this.colUsed.HeaderText = "Used";
            this.colUsed.Name = "colUsed";
            this.colUsed.Width = 75;
            this.colUsed.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // 
            // colAvailable
            // 
            this.colAvailable.HeaderText = "Available";
            this.colAvailable.Name = "colAvailable";
            this.colAvailable.Width = 75;
            this.colAvailable.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // 
            // colFree
            // 
            this.colFree.HeaderText = "Free";
            this.colFree.Name = "colFree";
            this.colFree.Width = 75;
            this.colFree.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // 
            // colPercent
            // 
            this.colPercent.HeaderText = "Use";
            this.colPercent.Name = "colPercent";
            this.colPercent.Width = 65;
            this.colPercent.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Width = 75;
            // 
            // grdSize
            // 
            this.grdSize.AllowUserToAddRows = false;
            this.grdSize.AllowUserToDeleteRows = false;
            this.grdSize.AllowUserToResizeRows = false;
            this.grdSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.grdSize.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grdSize.Columns.AddRange(new DataGridViewColumn[] {
                this.colMemory,
                this.colUsed,
                this.colAvailable,
                this.colFree,
                this.colPercent,
                this.colStatus});
            this.grdSize.Location = new Point(12, 28);
            this.grdSize.MultiSelect = false;
            this.grdSize.Name = "grdSize";
            this.grdSize.ReadOnly = true;
            this.grdSize.RowHeadersVisible = false;
            this.grdSize.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdSize.Size = new Size(560, 260);
            this.grdSize.TabIndex = 1;
            // 
            // lblResult
            // 
            this.lblResult.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblResult.Location = new Point(12, 297);
            this.lblResult.Name = "lblResult";
            this.lblResult.Size = new Size(470, 23);
            this.lblResult.TabIndex = 2;
            this.lblResult.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(497, 297);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // frmCheckSize
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(584, 332);
            this.Controls.Add(this.lblDevice);
            this.Controls.Add(this.grdSize);
            this.Controls.Add(this.lblResult);
            this.Controls.Add(this.btnClose);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(400, 250);
            this.Name = "frmCheckSize";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Compile result";
            ((ISupportInitialize)(this.grdSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Label lblDevice;
        private DataGridView grdSize;
        private DataGridViewTextBoxColumn colMemory;
        private DataGridViewTextBoxColumn colUsed;
        private DataGridViewTextBoxColumn colAvailable;
        private DataGridViewTextBoxColumn colFree;
        private DataGridViewTextBoxColumn colPercent;
        private DataGridViewTextBoxColumn colStatus;
        private Label lblResult;
        private Button btnClose;

        #endregion
    }
}
