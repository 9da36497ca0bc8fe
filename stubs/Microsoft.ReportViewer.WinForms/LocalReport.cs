/*
 * Stand-in for Microsoft.Reporting.WinForms.LocalReport: only the members MCXShape calls. It keeps
 * the report's definition name, data sources and parameters for ReportViewer to show; it neither
 * loads nor needs the RDLC definition and renders no pages.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.Reporting.WinForms
{
    public class LocalReport
    {
        private List<ReportDataSource> m_DataSources = new List<ReportDataSource>();

        private List<ReportParameter> m_Parameters = new List<ReportParameter>();

        /// <summary>
        /// Manifest name of the report definition. Only kept: a missing resource is no error.
        /// </summary>
        public string ReportEmbeddedResource { get; set; }

        public IList<ReportDataSource> DataSources
        {
            get { return m_DataSources; }
        }

        /// <summary>
        /// Parameters set so far, in the order first set; read by ReportViewer.
        /// </summary>
        internal IList<ReportParameter> Parameters
        {
            get { return m_Parameters; }
        }

        /// <summary>
        /// Sets the given parameters; one already set under the same name gets the new value, the
        /// others keep theirs.
        /// </summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            foreach (ReportParameter parameter in parameters)
            {
                int index = m_Parameters.FindIndex(p => p.Name == parameter.Name);
                if (index >= 0)
                    m_Parameters[index] = parameter;
                else
                    m_Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// The stand-in has no report renderer, so this always throws NotSupportedException.
        /// </summary>
        public void Render(string format, string deviceInfo, CreateStreamCallback createStream, out Warning[] warnings)
        {
            throw new NotSupportedException("Rendering a report to \"" + format + "\" is not supported by the ReportViewer stand-in.");
        }
    }
}
