using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Base of the configuration managers: reads and writes the list parameters kept as single
    /// strings in the preferences. A list is "entry;entry;..." and a keyed list "key=value;key=value;..."
    /// (values in invariant culture).
    /// </summary>
    public class CoreConfigurationManager
    {
        private const char entrySeparator = ';';
        private const char keyValueSeparator = '=';

        /// <summary>
        /// Reads a keyed list parameter; null or empty gives an empty dictionary, and entries that are
        /// not "key=value" or whose value does not convert to T are skipped.
        /// </summary>
        public static Dictionary<string, T> ReadListConfigParams<T>(string configParams)
        {
            Dictionary<string, T> listConfigParams = new Dictionary<string, T>();

            foreach (string entry in ReadListConfigParams(configParams))
            {
                int separator = entry.IndexOf(keyValueSeparator);
                if (separator > 0)
                {
                    try
                    {
                        listConfigParams[entry.Substring(0, separator)] = (T)Convert.ChangeType(entry.Substring(separator + 1), typeof(T), CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // not a T: the entry is left out
                    }
                }
            }

            return listConfigParams;
        }

        /// <summary>
        /// Writes a keyed list parameter, read back by ReadListConfigParams&lt;T&gt;.
        /// </summary>
        public static string CreateListConfigParams<T>(Dictionary<string, T> listConfigParams)
        {
            return string.Join(entrySeparator.ToString(), listConfigParams.Select(x => x.Key + keyValueSeparator + Convert.ToString(x.Value, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Reads the entries of a list parameter; null or empty gives none.
        /// </summary>
        public static IEnumerable<string> ReadListConfigParams(string configParams)
        {
            return (configParams ?? string.Empty).Split(new[] { entrySeparator }, StringSplitOptions.RemoveEmptyEntries);
        }
    }
}
