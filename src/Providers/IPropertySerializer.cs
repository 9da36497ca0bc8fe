/*
 * Receives properties as key and value strings through Write.
 */
namespace Providers
{
    public interface IPropertySerializer
    {
        void Write(string key, string value);
    }
}
