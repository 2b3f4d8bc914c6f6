/*
 * Bar chart data: legend strings by key, per-series decimal values sorted by integer key, and a
 * flag to suppress graph warnings.
 */
namespace Alnevio.Platform.Core
{
    using System.Collections.Generic;

    public class BarChartDataObject
    {
        #region Public Fields

        public Dictionary<string, string> legendInfo = new Dictionary<string, string>();
        public Dictionary<string, SortedDictionary<int, decimal>> dataSeries = new Dictionary<string, SortedDictionary<int, decimal>>();
        public bool suppressGraphWarnings = false;

        #endregion Public Fields
    }
}
