namespace MCXShape
{
    partial class frmAbout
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.btnOK = new System.Windows.Forms.Button();
            this.labelVer = new System.Windows.Forms.Label();
            this.picDorrevia = new System.Windows.Forms.PictureBox();
            this.lblNewVer = new System.Windows.Forms.Label();
            this.btnCheckNew = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picDorrevia)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(310, 481);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(62, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // labelVer
            // 
            this.labelVer.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelVer.Location = new System.Drawing.Point(240, 449);
            this.labelVer.Name = "labelVer";
            this.labelVer.Size = new System.Drawing.Size(193, 20);
            this.labelVer.TabIndex = 4;
            this.labelVer.Text = "Release 1.01   BETA";
            this.labelVer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // picDorrevia
            // 
            this.picDorrevia.ErrorImage = null;
            this.picDorrevia.Image = ((System.Drawing.Image)(resources.GetObject("picDorrevia.Image")));
            this.picDorrevia.Location = new System.Drawing.Point(1, 1);
            this.picDorrevia.Name = "picDorrevia";
            this.picDorrevia.Size = new System.Drawing.Size(653, 442);
            this.picDorrevia.TabIndex = 23;
            this.picDorrevia.TabStop = false;
            this.picDorrevia.WaitOnLoad = true;
            // 
            // lblNewVer
            // 
            this.lblNewVer.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNewVer.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNewVer.ForeColor = System.Drawing.Color.Red;
            this.lblNewVer.Location = new System.Drawing.Point(439, 449);
            this.lblNewVer.Name = "lblNewVer";
            this.lblNewVer.Size = new System.Drawing.Size(202, 20);
            this.lblNewVer.TabIndex = 25;
            this.lblNewVer.Text = "New version available!";
            this.lblNewVer.Visible = false;
            this.lblNewVer.Click += new System.EventHandler(this.lblNewVer_Click);
            // 
            // btnCheckNew
            // 
            this.btnCheckNew.Location = new System.Drawing.Point(442, 481);
            this.btnCheckNew.Name = "btnCheckNew";
            this.btnCheckNew.Size = new System.Drawing.Size(170, 23);
            this.btnCheckNew.TabIndex = 24;
            this.btnCheckNew.Text = "Check for new version";
            this.btnCheckNew.UseVisualStyleBackColor = true;
            this.btnCheckNew.Visible = false;
            this.btnCheckNew.Click += new System.EventHandler(this.btnCheckNew_Click);
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(653, 516);
            this.Controls.Add(this.lblNewVer);
            this.Controls.Add(this.btnCheckNew);
            this.Controls.Add(this.picDorrevia);
            this.Controls.Add(this.labelVer);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "  INFO";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picDorrevia)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label labelVer;
        private System.Windows.Forms.PictureBox picDorrevia;
        private System.Windows.Forms.Label lblNewVer;
        private System.Windows.Forms.Button btnCheckNew;
    }
}
