using System.Collections.Generic;
using System.Xml.Serialization;

using Alnevio.Platform.Core;
using CoreExtensions = Alnevio.Platform.Core.CoreExtensions;
using Alnevio.Platform.Resources;
using Nevron.UI.WinForm.Chart;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;


namespace Alnevio.Platform.WinUI
{
    /// <summary>
    /// Holds two pie-chart summaries, component matches and lifecycle summary, as attributes of an
    /// AtomicObject. The static rendition and validator lists define each attribute. The enum
    /// positions tie the properties to attributeData, and the base constructor builds that storage
    /// from the lists.
    /// </summary>
    internal class SpreadsheetBOMStatisticObject : AtomicObject
    {
        // The order here is critical. We want to be able to access the elements by name or index
        public enum index
        {
            cloud_component_matches,
            cloud_lifecycle_summary
        }

        /// <summary>
        /// Static fields are initialized in the order they are written, so this field must stay
        /// above the rendition list that reads it; otherwise the list would receive null.
        /// </summary>
        private static string chartPopulateInstruction = "";

        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition> {
            new DataSourceRendition("CloudComponentMatches",  "Cloud Component Search Result",
                string.Empty, false, 200, (int)index.cloud_component_matches,
                AlnevioUIElements.E_UIType.AlnevioUIPieChart,chartPopulateInstruction,"Component Match Summary"),
            new DataSourceRendition("CloudLifecycleSummary",  "Cloud Component Lifecycle Summary",
				string.Empty, false, 200, (int)index.cloud_lifecycle_summary,
                AlnevioUIElements.E_UIType.AlnevioUIPieChart,chartPopulateInstruction, "Lifecycle Summary")
        };

        internal PieChartDataObject CloudComponentMatches
        {
            // A stored value that is not a PieChartDataObject causes an InvalidCastException here,
            // while null comes back as null.
            get { return (PieChartDataObject)attributeData[(int)index.cloud_component_matches].current; }
            set { attributeData[(int)index.cloud_component_matches].current = value; }
        }

        internal PieChartDataObject CloudLifecycleSummary
        {
            get { return (PieChartDataObject)attributeData[(int)index.cloud_lifecycle_summary].current; }
            set { attributeData[(int)index.cloud_lifecycle_summary].current = value; }
        }

        /// <summary>
        /// Its entries follow the same order as the enum, and each one expects a PieChartDataObject
        /// value.
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>{
            new DataSourceValidator("CloudComponentMatches", typeof(PieChartDataObject),null,null,null,true,true,false,false,false),
            new DataSourceValidator("CloudLifecycleSummary", typeof(PieChartDataObject),null,null,null,true,true,false,false,false)
        };        

        public SpreadsheetBOMStatisticObject()
            : base(dataSourceValidator, dataSourceRendition)
        {
            AssociatedImage16 = ImageLibrary.reportsQueries16;
        }
    }
}
