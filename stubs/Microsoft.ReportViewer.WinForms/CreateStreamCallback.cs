/*
 * Stand-in for Microsoft.Reporting.WinForms.CreateStreamCallback: the delegate LocalReport.Render
 * takes to get one stream per rendered page, with the signature MCXShape's CreateStream has.
 */
using System.IO;
using System.Text;

namespace Microsoft.Reporting.WinForms
{
    public delegate Stream CreateStreamCallback(string name, string extension, Encoding encoding, string mimeType, bool willSeek);
}
