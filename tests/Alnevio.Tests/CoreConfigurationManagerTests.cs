/*
 * Checks that a keyed list survives the round trip through the single preference string that
 * stores it, and how entries that do not fit are read.
 */
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The list parameters kept as one preference string (dialog sizes, enabled suppliers).
    /// </summary>
    public class CoreConfigurationManagerTests
    {
        [Fact]
        public void KeyedListParametersAreWrittenAndReadBack()
        {
            // An empty string reads back as an empty dictionary.
            Dictionary<string, int> heights = CoreConfigurationManager.ReadListConfigParams<int>(string.Empty);
            Assert.Empty(heights);
            CoreExtensions.AddUnique(heights, "FilterDialog", 420, true);
            CoreExtensions.AddUnique(heights, "ViewDialog", 380, true);
            // FilterDialog is added twice but stays one key, so the stored string holds two
            // entries.
            CoreExtensions.AddUnique(heights, "FilterDialog", 450, true);

            string stored = CoreConfigurationManager.CreateListConfigParams<int>(heights);

            Assert.Equal(heights, CoreConfigurationManager.ReadListConfigParams<int>(stored));
        }

        [Fact]
        public void ListEntriesThatAreNotOfTheTypeAreSkipped()
        {
            // "wide" does not parse as int, "noValue" has no '=', and "=5" has an empty key; only
            // FilterDialog=420 is kept.
            Dictionary<string, int> read = CoreConfigurationManager.ReadListConfigParams<int>("FilterDialog=420;ViewDialog=wide;noValue;=5");

            Assert.Equal(new Dictionary<string, int> { { "FilterDialog", 420 } }, read);
            // The untyped overload splits on ';' and drops the empty entry after the trailing
            // separator.
            Assert.Equal(new[] { "Arrow", "Mouse" }, CoreConfigurationManager.ReadListConfigParams("Arrow;Mouse;"));
            Assert.Empty(CoreConfigurationManager.ReadListConfigParams(null));
        }
    }
}
