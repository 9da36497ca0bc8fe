/*
 * Stand-in for Microsoft.Reporting.WinForms.ReportViewer: only the members MCXShape calls. Instead
 * of rendering the RDLC definition, RefreshReport shows the title (parameter Report_Title, else the
 * form's text) and the other parameters above a read-only grid of the first data source's rows,
 * one column per public property of the row objects.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public class ReportViewer : UserControl
    {
        private LocalReport m_LocalReport = new LocalReport();

        private Label m_TitleLabel;

        private Label m_ParametersLabel;

        private DataGridView m_Grid;

        public ReportViewer()
        {
            m_Grid = new DataGridView();
            m_Grid.Dock = DockStyle.Fill;
            m_Grid.ReadOnly = true;
            m_Grid.AllowUserToAddRows = false;
            m_Grid.AllowUserToDeleteRows = false;
            m_Grid.BackgroundColor = Color.White;

            m_ParametersLabel = new Label();
            m_ParametersLabel.Dock = DockStyle.Top;
            m_ParametersLabel.AutoSize = true;
            m_ParametersLabel.Padding = new Padding(4);

            m_TitleLabel = new Label();
            m_TitleLabel.Dock = DockStyle.Top;
            m_TitleLabel.AutoSize = true;
            m_TitleLabel.Padding = new Padding(4);
            m_TitleLabel.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);

            // Docking lays out the last added control first, so the title ends up on top and the
            // grid fills what is left.
            Controls.Add(m_Grid);
            Controls.Add(m_ParametersLabel);
            Controls.Add(m_TitleLabel);
        }

        public LocalReport LocalReport
        {
            get { return m_LocalReport; }
        }

        /// <summary>
        /// The stand-in has no page view: both modes show the same grid, so this changes nothing.
        /// </summary>
        public void SetDisplayMode(DisplayMode mode)
        {
        }

        /// <summary>
        /// Shows the current parameters and rows. Call it after the data and parameters are set.
        /// </summary>
        public void RefreshReport()
        {
            string title = null;
            StringBuilder lines = new StringBuilder();
            foreach (ReportParameter parameter in m_LocalReport.Parameters)
            {
                if (parameter.Name == "Report_Title")
                    title = parameter.Value;
                else
                    lines.AppendLine(parameter.Name + ": " + parameter.Value);
            }

            if (title == null)
            {
                Form form = FindForm();
                title = (form != null) ? form.Text : "";
            }

            m_TitleLabel.Text = title;
            m_ParametersLabel.Text = lines.ToString().TrimEnd();

            // Each viewer of MCXShape registers a single data source.
            m_Grid.DataSource = null;
            if (m_LocalReport.DataSources.Count > 0)
                m_Grid.DataSource = m_LocalReport.DataSources[0].Value;
            m_Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        }
    }
}
