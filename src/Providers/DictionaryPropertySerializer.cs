/*
 * Stores written key-value properties in a dictionary, where Dictionary.Add throws on a repeated
 * key or a null key.
 */
using System.Collections.Generic;

namespace Providers
{
    public class DictionaryPropertySerializer : IPropertySerializer
    {
        private Dictionary<string, string> propertyMap = new Dictionary<string,string>();
        public void Write(string key, string value)
        {
            propertyMap.Add(key,value);
        }
    }
}
