/*
 * Looks up values by key and pushes its properties to a given serializer.
 */
namespace Providers
{
    public interface IPropertyProvider
    {
        string Get(string key);

        void Serialize(IPropertySerializer propertySerializer);
    }
}
