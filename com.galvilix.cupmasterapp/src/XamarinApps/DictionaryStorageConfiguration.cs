using System.Collections.Generic;
using CupMaster.Commons.Services;

namespace CupMaster.XamarinApps
{
    /// <summary>
    /// Settings store kept in memory; a key never set gives the type's default.
    /// </summary>
    public class DictionaryStorageConfiguration : IConfigurationServices
    {
        private readonly Dictionary<string, object> storage = new Dictionary<string, object> ();

        public T Get<T>(string key)
        {
            object value;
            return storage.TryGetValue (key, out value) ? (T)value : default(T);
        }

        public void Set<T>(string key, T data)
        {
            storage [key] = data;
        }
    }
}
