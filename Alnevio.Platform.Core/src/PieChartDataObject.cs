using System;
using System.Collections.Generic;

namespace Alnevio.Platform.Core
{
	/// <summary>
	/// The keys are the legend text and the values the slice sizes, so legend entries cannot
	/// repeat.
	/// </summary>
	public class PieChartDataObject
	{
        /// <summary>
        /// Determines whether the legend has to be displayed
        /// </summary>
        public Boolean showLegend;

        /// <summary>
        /// Dictionary containing the data points and legend item descriptions
        /// </summary>
        public Dictionary<String, Int32> dataSeries = new Dictionary<String, Int32>();
	}
}
