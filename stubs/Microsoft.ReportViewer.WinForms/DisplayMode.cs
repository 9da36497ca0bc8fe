/*
 * Stand-in for Microsoft.Reporting.WinForms.DisplayMode: only the values MCXShape uses. The
 * stand-in viewer has no page view, so both modes show the same grid.
 */
namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode
    {
        Normal,
        PrintLayout
    }
}
