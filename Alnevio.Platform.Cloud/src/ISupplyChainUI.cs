using System;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Delegate based interface for supply chain controls
    /// </summary>
    public interface ISupplyChainUI
    {
        /// <summary>
        /// Retrieve purchase information for the selected item
        /// </summary>
        SupplyChainInfoObject SelectedPurchaseInfoObject { get; }
        
        /// <summary>
        /// Control whether the UI is extended or not
        /// </summary>
        bool ControlExtended {get;set;}

        /// <summary>
        /// Configure gesture/events on controls
        /// </summary>
        void ConfigureControls();
    }
}
