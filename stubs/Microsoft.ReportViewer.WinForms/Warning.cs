/*
 * Stand-in for Microsoft.Reporting.WinForms.Warning: MCXShape only declares an array of it as the
 * out argument of LocalReport.Render and never reads it, so it carries nothing.
 */
namespace Microsoft.Reporting.WinForms
{
    public class Warning
    {
    }
}
