/*
 * Shows a tabbed detail view for one cloud manufacturer component, with Technical, Supply Chain,
 * ECAD, Alternatives and Related tabs. Initialise creates the child control for each tab and docks
 * it into the matching content panel from the designer half of the class. Call Initialise before
 * the populate, clear and layout methods, then call ConfigureLayout to place an ECAD control, then
 * PopulateSelectedTab with a component. Only the visible tab is filled. The component is
 * remembered, so switching tabs fills the new tab from the same object. A pick in the alternatives
 * or related list is passed out through componentSelectedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;

using Nevron.UI.WinForm.Controls;

namespace Alnevio.Application.Altium
{
    public partial class CloudComponentDetails : AlnevioUserControl
    {
        #region Variables

        /// <summary>
        /// Child detail controls that get the shared instruction text in
        /// ShowSelectComponentInstruction. It is empty until Initialise runs, and the historical
        /// control and the core ECAD control are never added to it.
        /// </summary>
        private List<AlnevioUserControl> allChildComponentDetailControls = new List<AlnevioUserControl>();

        /// <summary>
        /// Chooses which of the two ECAD controls ConfigureLayout puts into ecadContentPanel.
        /// </summary>
        public enum E_Layout
        {
            layout_horizontal,
            layout_vertical
        }

        /// <summary>
        /// These fields are set only in Initialise. Until then they are null, so
        /// ClearPeripheralPanels and the populate paths would throw NullReferenceException.
        /// </summary>
        private CloudTechnicalDetailsProperties cloudTechnicalDetailsProperties;
        private CloudSupplyChainProperties cloudSupplyChainProperties;
        private CloudHistoricalComponentProperties cloudHistoricalComponentProperties;
        /// <summary>
        /// Never added to a panel. PopulateECADModels uses it to fill the picture boxes of both the
        /// horizontal and the vertical ECAD control in one call.
        /// </summary>
        private CloudECADProperties cloudECADProperties;
        private CloudECADPropertiesVertical cloudECADPropertiesVertical;
        private CloudECADPropertiesHorizontal cloudECADPropertiesHorizontal;
        private CloudAdditionalComponents cloudRelatedComponents;
        private CloudAdditionalComponents cloudAlternativeComponents;

        /// <summary>
        /// The component last passed to PopulateSelectedTab, which may be null. It is reused when
        /// the user switches tabs, so the new tab shows the same component.
        /// </summary>
        private CloudManufacturerComponentObject lastCloudManufacturerComponentObject = null;

        /// <summary>
        /// Passed to supply chain population and null until SetFilterConfigurationObject is called.
        /// It is read on each populate call, so a later set takes effect on the next one.
        /// </summary>
        private FilterConfigurationObject filterConfigurationObject = null;

        /// <summary>
        /// Raised when a component is picked in either the alternatives or the related list.
        /// </summary>
        internal event Action<CloudManufacturerComponentObject> componentSelectedEvent;

        #endregion

        #region Constructors

        public CloudComponentDetails()
        {
            InitializeComponent();

            WinUIGlobalLibrary.InDesignMode();
        }

        #endregion

        #region Programmer Methods

        /// <summary>
        /// Adds technical details, supply chain and ECAD panels to their respective tab pages. Activates the relevant event handlers
        /// </summary>
        /// <param name="enableComponentDetailsContextMenu">Enable component details context menu</param>
        public void Initialise(bool enableComponentDetailsContextMenu = false)
        {
            // Build controls
            // Technical 
            cloudTechnicalDetailsProperties = new CloudTechnicalDetailsProperties();
            // Each child is docked to fill its content panel, added to that panel, and tracked in
            // the list so that it also receives the instruction text.
            cloudTechnicalDetailsProperties.Dock = DockStyle.Fill;
            this.technicalContentPanel.Controls.Add(cloudTechnicalDetailsProperties);
            this.allChildComponentDetailControls.Add(cloudTechnicalDetailsProperties);

            // Supply Chain
            cloudSupplyChainProperties = new CloudSupplyChainProperties();
            cloudSupplyChainProperties.Dock = DockStyle.Fill;
            this.supplyChainContentPanel.Controls.Add(cloudSupplyChainProperties);
            this.allChildComponentDetailControls.Add(cloudSupplyChainProperties);

            // Historical Component
            cloudHistoricalComponentProperties = new CloudHistoricalComponentProperties();
            cloudHistoricalComponentProperties.Dock = DockStyle.Fill;

            // The historical control is hosted inside the supply chain control rather than on its
            // own tab. It is left out of allChildComponentDetailControls and
            // ClearPeripheralPanels.
            cloudSupplyChainProperties.AddHistoricalInfoPanel(cloudHistoricalComponentProperties);

            // ECAD
            cloudECADProperties = new CloudECADProperties();

            // Both ECAD orientations are built here, but neither is added to ecadContentPanel. The
            // ECAD tab stays empty until ConfigureLayout places one of them.
            cloudECADPropertiesVertical = new CloudECADPropertiesVertical();
            cloudECADPropertiesHorizontal = new CloudECADPropertiesHorizontal();
            cloudECADPropertiesVertical.Dock = DockStyle.Fill;
            cloudECADPropertiesHorizontal.Dock = DockStyle.Fill;
            this.allChildComponentDetailControls.Add(cloudECADPropertiesVertical);
            this.allChildComponentDetailControls.Add(cloudECADPropertiesHorizontal);

            // Alternative Components
            cloudAlternativeComponents = new CloudAdditionalComponents(enableComponentDetailsContextMenu);
            cloudAlternativeComponents.Dock = DockStyle.Fill;
            // Both lists share this one handler, so a pick from either is relayed through the same
            // componentSelectedEvent.
            cloudAlternativeComponents.componentSelectedEvent += CloudAdditionalComponentsSelected;
            this.alternativeComponentsContentPanel.Controls.Add(cloudAlternativeComponents);
            this.allChildComponentDetailControls.Add(cloudAlternativeComponents);

            // Related Components
            cloudRelatedComponents = new CloudAdditionalComponents(enableComponentDetailsContextMenu);
            cloudRelatedComponents.Dock = DockStyle.Fill;
            cloudRelatedComponents.componentSelectedEvent += CloudAdditionalComponentsSelected;
            this.relatedComponentsContentPanel.Controls.Add(cloudRelatedComponents);
            this.allChildComponentDetailControls.Add(cloudRelatedComponents);

            // Events
            this.peripheralTabControl.SelectedTabChanged += new System.EventHandler(peripheralTabControl_SelectedTabChanged);
        }

        public void ShowSelectComponentInstruction()
        {
            // Sets the text first and then shows it. Before Initialise the list is empty and both
            // calls do nothing.
            this.allChildComponentDetailControls.ForEach(x => x.UnpopulatedInstructionLabel = "Select component to view details");
            this.allChildComponentDetailControls.ForEach(x => x.ShowPopulateInstruction());
        }

        /// <summary>
        /// Configures ECAD panel layout to horizontal or vertical
        /// </summary>
        /// <param name="layout">Layout type</param>
        public void ConfigureLayout(E_Layout layout)
        {
            // For example, moving from vertical to horizontal takes the vertical control out of
            // ecadContentPanel and puts the horizontal one in, so only one orientation is shown.
            // Both orientations are filled on every ECAD populate, so a switch needs no
            // repopulate.
            switch (layout)
            {
                case E_Layout.layout_horizontal:
                    this.ecadContentPanel.Controls.RemoveIfExists(this.cloudECADPropertiesVertical);
                    this.ecadContentPanel.Controls.AddIfNotExists(this.cloudECADPropertiesHorizontal);

                    break;
                case E_Layout.layout_vertical:
                    this.ecadContentPanel.Controls.RemoveIfExists(this.cloudECADPropertiesHorizontal);
                    this.ecadContentPanel.Controls.AddIfNotExists(this.cloudECADPropertiesVertical);

                    break;
                // Any other value leaves the panel unchanged.
                default:
                    break;
            }
        }

        public void PopulateSelectedTab(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            // Only the selected tab's panel is refreshed. Other tabs keep older content until they
            // are selected, when peripheralTabControl_SelectedTabChanged calls back in here with
            // the stored component. Supply chain is filled with getRealTimeData left at false.
            if (this.peripheralTabControl.SelectedTab == this.technicalTabPage)
                this.PopulateTechnicalInformation(cloudManufacturerComponentObject);
            else if (this.peripheralTabControl.SelectedTab == this.supplyChainTabPage)
                this.PopulateSupplyChainInformation(cloudManufacturerComponentObject);
            else if (this.peripheralTabControl.SelectedTab == this.ecadTabPage)
                this.PopulateECADModels(cloudManufacturerComponentObject);
            else if (this.peripheralTabControl.SelectedTab == this.alternativesTabPage)
                this.PopulateAlternativeComponents(cloudManufacturerComponentObject);
            else if (this.peripheralTabControl.SelectedTab == this.relatedTabPage)
                this.PopulateRelatedComponents(cloudManufacturerComponentObject);

            // Stored even when null. A later tab switch with nothing selected then leaves the
            // panels as they are, since each populate method ignores null.
            this.lastCloudManufacturerComponentObject = cloudManufacturerComponentObject;
        }

        /// <summary>
        /// Clears all peripheral panels
        /// </summary>
        public void ClearPeripheralPanels()
        {
            // Clears the hidden core ECAD control as well as both orientations. The historical
            // control is not cleared here.
            this.cloudTechnicalDetailsProperties.ClearControl();
            this.cloudSupplyChainProperties.ClearControl();
            this.cloudECADProperties.ClearControl();
            this.cloudECADPropertiesHorizontal.ClearControl();
            this.cloudECADPropertiesVertical.ClearControl();
            this.cloudAlternativeComponents.ClearControl();
            this.cloudRelatedComponents.ClearControl();
        }

        public void SetFilterConfigurationObject(FilterConfigurationObject initFilterConfigurationObject)
        {
            this.filterConfigurationObject = initFilterConfigurationObject;
        }

        #region Populate

        /// <summary>
        /// Populates parameters panel with selected manufacturerComponentObject details
        /// </summary>
        /// <param name="cloudManufacturerComponentObject">CloudManufacturerComponentObject object</param>
        public void PopulateTechnicalInformation(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            // A null component is ignored rather than clearing the panel, so the previous contents
            // stay visible.
            if (cloudManufacturerComponentObject != null)
                cloudTechnicalDetailsProperties.PopulateControl(cloudManufacturerComponentObject);
        }

        /// <summary>
        /// Populates supply chain panel with selected manufacturerComponentObject details
        /// </summary>
        /// <param name="cloudManufacturerComponentObject">CloudManufacturerComponentObject object</param>
        public void PopulateSupplyChainInformation(CloudManufacturerComponentObject cloudManufacturerComponentObject, bool getRealTimeData = false)
        {
            // getRealTimeData is passed on unchanged. The filter is null if
            // SetFilterConfigurationObject was never called.
            if (cloudManufacturerComponentObject != null)
                cloudSupplyChainProperties.PopulateControl(cloudManufacturerComponentObject, getRealTimeData, filterConfigurationObject);
        }

        /// <summary>
        /// Populates ECAD panel with selected manufacturerComponentObject details
        /// </summary>
        /// <param name="cloudManufacturerComponentObject">CloudManufacturerComponentObject object</param>
        void PopulateECADModels(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            if (cloudManufacturerComponentObject != null)
            {
                // Both orientations show a loading message first, then are resolved together by
                // one call. The first list holds the two symbol boxes and the second the two
                // footprint boxes, each in horizontal then vertical order.
                cloudECADPropertiesHorizontal.ShowComponentLoadingInstruction();
                cloudECADPropertiesVertical.ShowComponentLoadingInstruction();

                if (cloudECADProperties.PopulateControl(cloudManufacturerComponentObject, new List<AlnevioPictureBox> { cloudECADPropertiesHorizontal.symbolPictureBox, cloudECADPropertiesVertical.symbolPictureBox }, new List<AlnevioPictureBox> { cloudECADPropertiesHorizontal.footprintPictureBox, cloudECADPropertiesVertical.footprintPictureBox }))
                {
                    // A true result means data was found, so the instruction overlay is removed
                    // from both controls.
                    cloudECADPropertiesHorizontal.ClearPopulateInstruction();
                    cloudECADPropertiesVertical.ClearPopulateInstruction();
                }
                else
                {
                    // On false, both controls show a message in place of empty pictures.
                    cloudECADPropertiesHorizontal.UnpopulatedInstructionLabel = "No ECAD data found";
                    cloudECADPropertiesHorizontal.ShowPopulateInstruction();
                    cloudECADPropertiesVertical.UnpopulatedInstructionLabel = "No ECAD found";
                    cloudECADPropertiesVertical.ShowPopulateInstruction();
                }
            }
        }

        /// <summary>
        /// Populates alternative components panel with selected manufacturerComponentObject details
        /// </summary>
        /// <param name="cloudManufacturerComponentObject">CloudManufacturerComponentObject object</param>
        private void PopulateAlternativeComponents(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            // Starts a cloud search for alternatives to this component. The results and any pick
            // are handled by the additional components control.
            if (cloudManufacturerComponentObject != null)
                cloudAlternativeComponents.SearchAdditionalComponentsInCloud(CloudAdditionalComponents.E_SearchType.alternative_components, cloudManufacturerComponentObject);
        }

        /// <summary>
        /// Populates related components panel with selected manufacturerComponentObject details
        /// </summary>
        /// <param name="cloudManufacturerComponentObject">CloudManufacturerComponentObject object</param>
        private void PopulateRelatedComponents(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            if (cloudManufacturerComponentObject != null)
                cloudRelatedComponents.SearchAdditionalComponentsInCloud(CloudAdditionalComponents.E_SearchType.related_components, cloudManufacturerComponentObject);
        }

        #endregion

        #region Event

        private void peripheralTabControl_Load(object sender, EventArgs e)
        {
            NTabControl nTabControl = (NTabControl)sender;

            // Once the control loads, replaces the designer padding of (4, 4, 4, 29) with a
            // bottom-only padding of 25.
            nTabControl.Padding = new Padding(0, 0, 0, 25);
        }

        private void peripheralTabControl_PaddingChanged(object sender, EventArgs e)
        {
            NTabControl nTabControl = (NTabControl)sender;

            // Holds the padding at (0, 0, 0, 25) against any later change. The reassignment raises
            // PaddingChanged again, but the values then match, so the handler stops after one
            // extra round.
            if (nTabControl.Padding != new Padding(0, 0, 0, 25))
            {
                nTabControl.Padding = new Padding(0, 0, 0, 25);
            }
        }

        /// <summary>
        /// Occurs when peripheral tab tab changes on properties panel
        /// </summary>
        /// <param name="sender">NTabControl peripheralTabControl</param>
        /// <param name="e">Generic args</param>
        private void peripheralTabControl_SelectedTabChanged(object sender, EventArgs e)
        {
            // Marks the application busy around the repopulate, which may run a cloud search on
            // the alternatives and related tabs.
            WinUIGlobalLibrary.AlnevioBusy();

            this.PopulateSelectedTab(this.lastCloudManufacturerComponentObject);

            WinUIGlobalLibrary.AlnevioIdle();
        }

    private void CloudAdditionalComponentsSelected(CloudManufacturerComponentObject cloudManufacturerComponentObject)
    {
      // With no subscribers, a pick does nothing.
      if (componentSelectedEvent != null)
        componentSelectedEvent(cloudManufacturerComponentObject);
    }

    #endregion

    #endregion
  }
}
