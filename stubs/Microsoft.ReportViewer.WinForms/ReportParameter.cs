/*
 * Stand-in for Microsoft.Reporting.WinForms.ReportParameter: only the members MCXShape calls. One
 * named text value handed to LocalReport.SetParameters.
 */
namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }

        public string Value { get; private set; }
    }
}
