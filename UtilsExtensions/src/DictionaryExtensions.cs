/*
 * Builds a string-to-string dictionary from the configuration key/value elements found among a
 * dictionary's values, ignoring the source dictionary's own keys.
 */
using System.Collections.Generic;
using System.Configuration;

namespace UtilsExtensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Add value i K,V format
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static Dictionary<string, string> ToDictionaryString(this Dictionary<string, object> source)
        {
            var result = new Dictionary<string, string>();
            foreach (var item in source.Values)
            {
                // Exact type match, so subclasses and other value types are skipped; a null value
                // throws here.
                if(item.GetType() == typeof(KeyValueConfigurationElement))
                {
                    var value = (KeyValueConfigurationElement)item;
                    // Add throws if two elements share a Key.
                    result.Add(value.Key, value.Value );
                }
            }

            return result;
        }
    }
}
