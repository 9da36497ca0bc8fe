namespace MCXShape
{
    partial class frmReport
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
            this.components = new System.ComponentModel.Container();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource1 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource2 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource3 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource4 = new Microsoft.Reporting.WinForms.ReportDataSource();
            Microsoft.Reporting.WinForms.ReportDataSource reportDataSource5 = new Microsoft.Reporting.WinForms.ReportDataSource();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.paramReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.InputOutputReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.alarmReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.allVarReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.enumReportViewer = new Microsoft.Reporting.WinForms.ReportViewer();
            this.McxsReportEnumBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.McxsReportAllVarBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.McxsReportAlarmBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.McxsInputOutputReportBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.McxsReportParamBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportEnumBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportAllVarBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportAlarmBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsInputOutputReportBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportParamBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // paramReportViewer
            // 
            this.paramReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource1.Name = "MCXShape_McxsReportParam";
            reportDataSource1.Value = this.McxsReportParamBindingSource;
            this.paramReportViewer.LocalReport.DataSources.Add(reportDataSource1);
            this.paramReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.ParameterTableReportModbus.rdlc";
            this.paramReportViewer.Location = new System.Drawing.Point(0, 0);
            this.paramReportViewer.Name = "paramReportViewer";
            this.paramReportViewer.Size = new System.Drawing.Size(886, 451);
            this.paramReportViewer.TabIndex = 0;
            // 
            // InputOutputReportViewer
            // 
            this.InputOutputReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource2.Name = "MCXShape_McxsInputOutputReport";
            reportDataSource2.Value = this.McxsInputOutputReportBindingSource;
            this.InputOutputReportViewer.LocalReport.DataSources.Add(reportDataSource2);
            this.InputOutputReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.InputOutputCfgReport.rdlc";
            this.InputOutputReportViewer.Location = new System.Drawing.Point(0, 0);
            this.InputOutputReportViewer.Name = "InputOutputReportViewer";
            this.InputOutputReportViewer.Size = new System.Drawing.Size(886, 451);
            this.InputOutputReportViewer.TabIndex = 1;
            // 
            // alarmReportViewer
            // 
            this.alarmReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource3.Name = "MCXShape_McxsReportAlarm";
            reportDataSource3.Value = this.McxsReportAlarmBindingSource;
            this.alarmReportViewer.LocalReport.DataSources.Add(reportDataSource3);
            this.alarmReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.AlarmListReport.rdlc";
            this.alarmReportViewer.Location = new System.Drawing.Point(0, 0);
            this.alarmReportViewer.Name = "alarmReportViewer";
            this.alarmReportViewer.Size = new System.Drawing.Size(886, 451);
            this.alarmReportViewer.TabIndex = 2;
            // 
            // allVarReportViewer
            // 
            this.allVarReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource4.Name = "MCXShape_McxsReportAllVar";
            reportDataSource4.Value = this.McxsReportAllVarBindingSource;
            this.allVarReportViewer.LocalReport.DataSources.Add(reportDataSource4);
            this.allVarReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.AllVarTableReport.rdlc";
            this.allVarReportViewer.Location = new System.Drawing.Point(0, 0);
            this.allVarReportViewer.Name = "allVarReportViewer";
            this.allVarReportViewer.Size = new System.Drawing.Size(886, 451);
            this.allVarReportViewer.TabIndex = 3;
            // 
            // enumReportViewer
            // 
            this.enumReportViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            reportDataSource5.Name = "MCXShape_McxsReportEnum";
            reportDataSource5.Value = this.McxsReportEnumBindingSource;
            this.enumReportViewer.LocalReport.DataSources.Add(reportDataSource5);
            this.enumReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.EnumListReport.rdlc";
            this.enumReportViewer.Location = new System.Drawing.Point(0, 0);
            this.enumReportViewer.Name = "enumReportViewer";
            this.enumReportViewer.Size = new System.Drawing.Size(886, 451);
            this.enumReportViewer.TabIndex = 4;
            // 
            // McxsReportEnumBindingSource
            // 
            this.McxsReportEnumBindingSource.DataSource = typeof(MCXShape.McxsReportEnum);
            // 
            // McxsReportAllVarBindingSource
            // 
            this.McxsReportAllVarBindingSource.DataSource = typeof(MCXShape.McxsReportAllVar);
            // 
            // McxsReportAlarmBindingSource
            // 
            this.McxsReportAlarmBindingSource.DataSource = typeof(MCXShape.McxsReportAlarm);
            // 
            // McxsInputOutputReportBindingSource
            // 
            this.McxsInputOutputReportBindingSource.DataSource = typeof(MCXShape.McxsInputOutputReport);
            // 
            // McxsReportParamBindingSource
            // 
            this.McxsReportParamBindingSource.DataSource = typeof(MCXShape.McxsReportParam);
            // 
            // frmReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(886, 451);
            this.Controls.Add(this.enumReportViewer);
            this.Controls.Add(this.allVarReportViewer);
            this.Controls.Add(this.alarmReportViewer);
            this.Controls.Add(this.InputOutputReportViewer);
            this.Controls.Add(this.paramReportViewer);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "frmReport";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Parameters Table Report";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.frmReport_Load);
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportEnumBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportAllVarBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportAlarmBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsInputOutputReportBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.McxsReportParamBindingSource)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Microsoft.Reporting.WinForms.ReportViewer paramReportViewer;
        private Microsoft.Reporting.WinForms.ReportViewer InputOutputReportViewer;
        private System.Windows.Forms.BindingSource McxsInputOutputReportBindingSource;
        private Microsoft.Reporting.WinForms.ReportViewer alarmReportViewer;
        private System.Windows.Forms.BindingSource McxsReportAlarmBindingSource;
        private System.Windows.Forms.BindingSource McxsReportParamBindingSource;
        private Microsoft.Reporting.WinForms.ReportViewer allVarReportViewer;
        private System.Windows.Forms.BindingSource McxsReportAllVarBindingSource;
        private Microsoft.Reporting.WinForms.ReportViewer enumReportViewer;
        private System.Windows.Forms.BindingSource McxsReportEnumBindingSource;
    }
}
