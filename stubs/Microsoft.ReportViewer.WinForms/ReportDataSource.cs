/*
 * Stand-in for Microsoft.Reporting.WinForms.ReportDataSource: only the members MCXShape calls. A
 * named source of report rows; the Designer sets Value to a BindingSource whose list holds them.
 */
namespace Microsoft.Reporting.WinForms
{
    public class ReportDataSource
    {
        /// <summary>
        /// Data set name the report definition refers to, e.g. "MCXShape_McxsReportAllVar".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The rows: a list, or a BindingSource over one. The viewer shows each row's public
        /// properties as columns.
        /// </summary>
        public object Value { get; set; }
    }
}
