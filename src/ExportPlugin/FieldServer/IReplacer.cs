/*
 * Declares one string-to-string rewrite: Replace takes input text and returns the rewritten text.
 */
namespace ExportPlugin.FieldServer
{
    public interface IReplacer
    {
        string Replace(string input);
    }
}
