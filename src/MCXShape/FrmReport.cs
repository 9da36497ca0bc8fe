/*
 * Picks one of five report viewers by ReportType when the form loads, fills its binding source
 * from the matching report builder, and passes the file name and, for some types, a title as
 * report parameters. Printing is a separate two-step path. Export renders the local report to EMF
 * pages, and CreateStream collects them as one memory stream per page in m_streams. Print then
 * replays those streams through a PrintDocument, where PrintPage draws one page per call and
 * advances m_currentPageIndex. Export must run before Print, which throws when m_streams is null
 * or empty, and in both a mode of 1 means landscape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO;

namespace MCXShape
{
    public partial class frmReport : Form
    {
        /// <summary>
        /// Read on load: 0 is the plain parameter table, 1 and 4 the ParameterTableReportModbus
        /// layout, 2 inputs/outputs, 3 alarms, 5 all variables and 6 enumerations; any other value
        /// changes no viewer's visibility and binds no data.
        /// </summary>
        public byte ReportType { get; set; }

        /// <summary>
        /// Passed only to ParamManagerReport; the other builders never receive it.
        /// </summary>
        public byte ReportMode { get; set; }

        /// <summary>
        /// Feeds the input/output, alarm, all-variable and enumeration builders, while the
        /// parameter builder reads mcxDataReport_v2 instead.
        /// </summary>
        public MCXShapeData mcxDataReport { get; set; }

        public ShapeInterface_v2 mcxDataReport_v2 { get; set; }

        /// <summary>
        /// Sent to every report as its McxsFileName parameter.
        /// </summary>
        public String McxsReportFileName {get; set;}

        private ParamManagerReport m_ParamManagerReport;

        private InputOutputReport m_InputOutputReport;

        private AlarmManagerReport m_AlarmManagerReport;

        private AllVarManagerReport m_AllVarManagerReport;

        private EnumReport m_EnumReport;

        /// <summary>
        /// Index into m_streams of the next page PrintPage draws; Print resets it to 0 before each
        /// job.
        /// </summary>
        private int m_currentPageIndex;

        /// <summary>
        /// Holds one EMF page per stream, filled by CreateStream during Export and read back in
        /// order by PrintPage.
        /// </summary>
        private IList<Stream> m_streams;

        private bool m_Background;

        public frmReport()
        {
            InitializeComponent();

            m_Background = false;
        }

        public frmReport(bool background)
        {
            InitializeComponent();

            m_Background = background;
        }

        /// <summary>
        /// Runs when the form first loads, so the public properties must be assigned before it is
        /// shown. The first chain chooses the visible viewer and its embedded report definition;
        /// the second supplies that viewer's data and parameters, then refreshes it.
        /// </summary>
        private void frmReport_Load(object sender, EventArgs e)
        {
            // All five builders are created on every load, though only the one matching ReportType
            // is queried below.
            m_ParamManagerReport = new ParamManagerReport(mcxDataReport_v2, ReportMode, ReportType);
            m_InputOutputReport = new InputOutputReport(mcxDataReport);
            m_AlarmManagerReport = new AlarmManagerReport(mcxDataReport);
            m_AllVarManagerReport = new AllVarManagerReport(mcxDataReport, ReportType);
            m_EnumReport = new EnumReport(mcxDataReport);

            if (ReportType == 0)
            {
                paramReportViewer.Visible = true;
                paramReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                InputOutputReportViewer.Visible = false;
                alarmReportViewer.Visible = false;
                allVarReportViewer.Visible = false;
                // The definition is chosen before the parameters below are set, since those
                // parameter names must exist in the loaded definition.
                paramReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.ParameterTableReport.rdlc";
                enumReportViewer.Visible = false;
            }
            else if (ReportType == 1 || ReportType == 4)
            {
                paramReportViewer.Visible = true;
                paramReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                InputOutputReportViewer.Visible = false;
                alarmReportViewer.Visible = false;
                allVarReportViewer.Visible = false;
                // Types 1 and 4 share this layout and one builder; they differ only in the
                // Report_Title set below.
                paramReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.ParameterTableReportModbus.rdlc";
                enumReportViewer.Visible = false;
            }
            else if (ReportType == 2)
            {
                paramReportViewer.Visible = false;
                InputOutputReportViewer.Visible = true;
                InputOutputReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                alarmReportViewer.Visible = false;
                allVarReportViewer.Visible = false;
                InputOutputReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.InputOutputCfgReport.rdlc";
                enumReportViewer.Visible = false;
            }
            else if (ReportType == 3)
            {
                paramReportViewer.Visible = false;
                InputOutputReportViewer.Visible = false;
                alarmReportViewer.Visible = true;
                alarmReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                allVarReportViewer.Visible = false;
                alarmReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.AlarmListReport.rdlc";
                enumReportViewer.Visible = false;
            }
            else if (ReportType == 5)
            {
                paramReportViewer.Visible = false;
                InputOutputReportViewer.Visible = false;
                alarmReportViewer.Visible = false;
                allVarReportViewer.Visible = true;
                allVarReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                allVarReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.AllVarTableReport.rdlc";
                enumReportViewer.Visible = false;
            }
            else if (ReportType == 6)
            {
                paramReportViewer.Visible = false;
                InputOutputReportViewer.Visible = false;
                alarmReportViewer.Visible = false;
                allVarReportViewer.Visible = false;
                enumReportViewer.Visible = true;
                enumReportViewer.SetDisplayMode(DisplayMode.PrintLayout);
                enumReportViewer.LocalReport.ReportEmbeddedResource = "MCXShape.EnumListReport.rdlc";
            }

            // Type 0 sets only McxsFileName, while types 1 and 4 also set a title.
            if (ReportType == 0 || ReportType == 1 || ReportType == 4)
            {
                // The binding source is the value of the report data source the viewer registered
                // at initialisation, so assigning the list here supplies the report's rows.
                McxsReportParamBindingSource.DataSource = m_ParamManagerReport.GetParameters();
                ReportParameter rParam = new ReportParameter("McxsFileName", McxsReportFileName);
                paramReportViewer.LocalReport.SetParameters(new ReportParameter[] { rParam });

                if (ReportType == 1)
                {
                    ReportParameter title = new ReportParameter("Report_Title", "PARAMETER LIST");
                    // Each SetParameters call sets only the parameters in its array, so
                    // McxsFileName from the earlier call keeps its value.
                    paramReportViewer.LocalReport.SetParameters(new ReportParameter[] { title });
                }
                else if (ReportType == 4)
                {
                    ReportParameter title = new ReportParameter("Report_Title", "STATUS VARIABLES");
                    paramReportViewer.LocalReport.SetParameters(new ReportParameter[] { title });
                }

                // Renders again now that data and parameters are in place.
                paramReportViewer.RefreshReport();
            }
            else if (ReportType == 2)
            {
                McxsInputOutputReportBindingSource.DataSource = m_InputOutputReport.GetInputOutputList();
                ReportParameter rParam = new ReportParameter("McxsFileName", McxsReportFileName);
                InputOutputReportViewer.LocalReport.SetParameters(new ReportParameter[] { rParam });
                InputOutputReportViewer.RefreshReport();
            }
            else if (ReportType == 3)
            {
                McxsReportAlarmBindingSource.DataSource = m_AlarmManagerReport.GetAlarms();
                ReportParameter rParam = new ReportParameter("McxsFileName", McxsReportFileName);
                alarmReportViewer.LocalReport.SetParameters(new ReportParameter[] { rParam });
                alarmReportViewer.RefreshReport();
            }
            else if (ReportType == 5)
            {
                McxsReportAllVarBindingSource.DataSource = m_AllVarManagerReport.GetAllVariables();
                ReportParameter rFileName = new ReportParameter("McxsFileName", McxsReportFileName);
                allVarReportViewer.LocalReport.SetParameters(new ReportParameter[] { rFileName });
                ReportParameter title = new ReportParameter("Report_Title", "VARIABLE LIST");
                allVarReportViewer.LocalReport.SetParameters(new ReportParameter[] { title });
                allVarReportViewer.RefreshReport();
            }
            else if (ReportType == 6)
            {
                McxsReportEnumBindingSource.DataSource = m_EnumReport.GetEnums();
                ReportParameter rParam = new ReportParameter("McxsFileName", McxsReportFileName);
                enumReportViewer.LocalReport.SetParameters(new ReportParameter[] { rParam });
                ReportParameter title = new ReportParameter("Report_Title", "ENUM LIST");
                enumReportViewer.LocalReport.SetParameters(new ReportParameter[] { title });
                enumReportViewer.RefreshReport();
            }
        }

        #region Print

        /// <summary>
        /// Called by PrintDocument once per sheet. Graphics starts at the printable area's corner,
        /// so the rectangle is shifted left and up by the hard margins to cover the whole paper.
        /// Example: PageBounds 827x1169 with hard margins 25 and 20 gives a rectangle at (-25,-20)
        /// of size 827x1169, matching the paper edges.
        /// </summary>
        private void PrintPage(object sender, PrintPageEventArgs ev)
        {
            using (Metafile pageImage = new Metafile(m_streams[m_currentPageIndex]))
            {
            Rectangle adjustedRect = new Rectangle(
               ev.PageBounds.Left - (int)ev.PageSettings.HardMarginX,
               ev.PageBounds.Top - (int)ev.PageSettings.HardMarginY,
               ev.PageBounds.Width,
               ev.PageBounds.Height);
            ev.Graphics.FillRectangle(Brushes.White, adjustedRect);
            ev.Graphics.DrawImage(pageImage, adjustedRect);
            }
            m_currentPageIndex++;
            // With 3 streams the index becomes 1, 2, 3 over three calls, and HasMorePages turns
            // false on the third.
            ev.HasMorePages = (m_currentPageIndex < m_streams.Count);
        }

        /// <summary>
        /// Callback that LocalReport.Render invokes for each page it produces; every page gets a
        /// fresh MemoryStream appended to m_streams, whatever name, extension, encoding, MIME type
        /// or seek flag is passed.
        /// </summary>
        private Stream CreateStream(string name,
            string fileNameExtension, Encoding encoding,
            string mimeType, bool willSeek)
        {
            Stream stream = new MemoryStream();
            m_streams.Add(stream);
            return stream;
        }

        /// <summary>
        /// Renders the report as EMF images on an A4 page with 1 cm margins; a mode of 1 swaps to a
        /// 29.7 by 21 cm landscape page, and any other value keeps portrait.
        /// </summary>
        private void Export(LocalReport report, byte mode)
        {
            String deviceInfo = @"<DeviceInfo>
                <OutputFormat>EMF</OutputFormat>
                <Orientation>Portrait</Orientation>
                <PageWidth>21cm</PageWidth>
                <PageHeight>29.7cm</PageHeight>
                <MarginTop>1cm</MarginTop>
                <MarginLeft>1cm</MarginLeft>
                <MarginRight>1cm</MarginRight>
                <MarginBottom>1cm</MarginBottom>
                </DeviceInfo>";

            if (mode == 1) // landscape
            {
                deviceInfo = @"<DeviceInfo>
                <OutputFormat>EMF</OutputFormat>
                <Orientation>Landscape</Orientation>
                <PageWidth>29.7cm</PageWidth>
                <PageHeight>21cm</PageHeight>
                <MarginTop>1cm</MarginTop>
                <MarginLeft>1cm</MarginLeft>
                <MarginRight>1cm</MarginRight>
                <MarginBottom>1cm</MarginBottom>
                </DeviceInfo>";
            }

            // A new list is made before rendering, so pages from an earlier export are dropped
            // rather than appended.
            m_streams = new List<Stream>();
            Warning[] warnings;
            report.Render("Image", deviceInfo, CreateStream, out warnings);

            // Writing leaves each stream positioned at its end, so rewinding lets PrintPage read
            // every page from the start.
            foreach (Stream stream in m_streams)
                stream.Position = 0;
        }

        /// <summary>
        /// Sends the pages from the last Export to the default printer. The mode sets only the
        /// printer's orientation, while the page images keep whatever orientation Export rendered.
        /// </summary>
        private void Print(byte mode)
        {
            // Reached when Export was never called or rendered no pages.
            if (m_streams == null || m_streams.Count == 0)
                throw new Exception("Error: no stream to print.");
            PrintDocument printDoc = new PrintDocument();

            if (mode == 1)
                printDoc.DefaultPageSettings.Landscape = true;
            else
                printDoc.DefaultPageSettings.Landscape = false;

            if (!printDoc.PrinterSettings.IsValid)
            {
                throw new Exception("Error: cannot find the default printer.");
            }
            else
            {
                // A new PrintDocument is made per call, so the handler is attached once per job.
                printDoc.PrintPage += new PrintPageEventHandler(PrintPage);
                // Resetting here makes a repeated Print start again from the first page.
                m_currentPageIndex = 0;
                printDoc.Print();
            }
        }
        #endregion
    }
}
