/*
 * Shows supplier pricing and stock for one manufacturer component, plus its historical and
 * lifecycle data in a separately supplied panel. PopulateControl fetches the supplier components
 * through the cloud API and caches them for that component. It turns them into price rows in the
 * preferred currency, optionally filters them, marks the lowest prices and fills the tree list.
 * Selecting a row loads that supplier component's price history, and right-clicking or
 * double-clicking a row opens its detail URL in the browser. AddHistoricalInfoPanel must run
 * before ClearControl, PopulateControl or any row selection, because all of them use the
 * historical panel without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Alnevio.Platform.WinUI;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
    public class CloudSupplyChainProperties : AlnevioUserControl
    {
        private CloudAPILibrary apiLibrary = new CloudAPILibrary(false);

        /// <summary>
        /// Supplier components cached for lastCloudManufacturerComponentObject. Null means nothing
        /// is loaded yet or the last fetch returned null or threw, and the next PopulateControl
        /// then fetches again.
        /// </summary>
        private List<CloudSupplierComponentObject> cloudSupplierComponentObjects;
        
        /// <summary>
        /// Numeric cells are shown with four decimal places, so a price of 0.12345 displays as
        /// 0.1235.
        /// </summary>
        internal readonly AlnevioTreeList priceAndAvailabilityTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.MultipleItem, true, true, false, numberDecimalFormatting:"#0.0000");
       
        /// <summary>
        /// Maps each row type to the columns it renders. Only CloudPriceAvailabilityObject is
        /// registered, so every row in the grid is of that type.
        /// </summary>
        private Dictionary<Type, List<DataSourceRendition>> dataSourceObjectToRenditionMapping = new Dictionary<Type, List<DataSourceRendition>>();

        /// <summary>
        /// Assigned only by AddHistoricalInfoPanel and null until then.
        /// </summary>
        private CloudHistoricalComponentProperties cloudHistoricalComponentProperties;

        /// <summary>
        /// The component whose suppliers are cached. It is compared by reference, so an equal but
        /// separately created object triggers a new fetch.
        /// </summary>
        private CloudManufacturerComponentObject lastCloudManufacturerComponentObject;
        private FilterConfigurationObject lastFilterConfigurationObject;

        /// <summary>
        /// Row under the cursor at the last right-click, used to decide whether the context menu is
        /// shown.
        /// </summary>
        private AtomicObject selectedAtomicObject;
        private AlnevioNContextMenu componentContextMenu;
        private AlnevioNCommand viewSupplierComponentCommand;
        
        public CloudSupplyChainProperties()
        {
            InitializeComponent();

            // In the designer, only the designer-built layout is created and none of the runtime
            // wiring or API-backed setup runs.
            if (WinUIGlobalLibrary.InDesignMode() == true)
            {
                return;
            }

            UpdateAvailabilityHeader();
            
            availabilityPanel.Resize += availabilityPanel_Resize;

            dataSourceObjectToRenditionMapping.Clear();
            dataSourceObjectToRenditionMapping.Add(typeof(CloudPriceAvailabilityObject), CloudPriceAvailabilityObject.dataSourceRendition);

            priceAndAvailabilityTreeList.MouseUp += new MouseEventHandler(treeList_MouseUp);
            priceAndAvailabilityTreeList.DoubleClick += new EventHandler(treeList_DoubleClick);
            
            // Columns must exist before ConfigureColumnHeaders below can configure their headers.
            priceAndAvailabilityTreeList.CreateListColumns(dataSourceObjectToRenditionMapping, false, this.GetType());

            // The component prices and availablity in this grid are fixed since they must reflect the actual purchasable components (Manufacturer and Suppliers etc), hence "includeFilterSelectControls = false".
            priceAndAvailabilityTreeList.ConfigureColumnHeaders(typeof(CloudPriceAvailabilityObject), false);

            availabilityTreeListPanel.Controls.Add(priceAndAvailabilityTreeList);

            // Restores the height saved by compNavSplitter_SplitterMoved.
            availabilityPanel.Height = AlnevioPreferences.SearchPriceAvailabilityPanelHeight;

            priceAndAvailabilityTreeList.selectedNodeChangedEvent += new AlnevioTreeList.SelectedNodeChangedEventHandler(priceAndAvailabilityTreeList_selectedNodeChangedEvent);

            // context menus for the tree lists
            componentContextMenu = new AlnevioNContextMenu();
            // Created once and re-added to the menu on each right-click, so
            // componentContextMenu_CommandClick can identify it by reference.
            viewSupplierComponentCommand = componentContextMenu.CreateCommand(ImageLibrary.webBrowser16, "View On Web");
            componentContextMenu.CommandClick += new CommandEventHandler(componentContextMenu_CommandClick);

        }

        /// <summary>
        /// Builds the group header from the preferred currency. For example, "EUR" with symbol "€"
        /// gives "Pricing &amp;&amp; Availability (EUR €)", while a currency with an empty symbol
        /// gives "Pricing &amp;&amp; Availability (EUR)". It is called again on every populate, so
        /// a change of preferred currency shows up in the header.
        /// </summary>
        private void UpdateAvailabilityHeader()
        {
            StringBuilder headerText = new StringBuilder();
            headerText.Append("Pricing && Availability ");

            if (SupplyChainLibrary.CurrencySymbol(AlnevioPreferences.PreferredCurrency) != String.Empty)
            {
                headerText.Append("(" + AlnevioPreferences.PreferredCurrency + " " + SupplyChainLibrary.CurrencySymbol(AlnevioPreferences.PreferredCurrency) + ")");
            }
            else
            {
                headerText.Append("(" + AlnevioPreferences.PreferredCurrency + ")");
            }

            availabilityGrouper.HeaderItem.Text = headerText.ToString();
        }

        public void AddHistoricalInfoPanel(CloudHistoricalComponentProperties initCloudHistoricalComponentProperties)
        {
            cloudHistoricalComponentProperties = initCloudHistoricalComponentProperties;
            // AddIfNotExists means calling this again with the same panel does not add it twice.
            historicalPanel.Controls.AddIfNotExists(cloudHistoricalComponentProperties);

        }
 
        public void ClearControl()
        {
            // Forgetting the last component forces the next PopulateControl to fetch again, even
            // for the same object.
            lastCloudManufacturerComponentObject = null;
            priceAndAvailabilityTreeList.ClearAllNodes();

            cloudHistoricalComponentProperties.HideComponentProperties("");
           
        }

        private void ShowComponentLoadingInstruction()
        {
            // add an instruction to the user that the component is being loaded
            this.UnpopulatedInstructionLabel = "Component details loading...";

            // show the load instruction
            this.ShowPopulateInstruction();
        }

        /// <summary>
        /// A null component only hides the history and refreshes the header. Otherwise the
        /// suppliers are fetched only when the component changed or nothing is cached. The rows,
        /// filter and lifecycle data are rebuilt on every call, so repeating a call with the same
        /// component re-prices the cached data in the current currency. Any exception is reported
        /// as a soft exception and the control is left as it was.
        /// </summary>
        public void PopulateControl(CloudManufacturerComponentObject cloudManufacturerComponentObject, bool getRealTimeData = false, FilterConfigurationObject filterConfigurationObject = null)
        {
            try
            {
                cloudHistoricalComponentProperties.HideComponentProperties("");
                UpdateAvailabilityHeader();
                
                if (cloudManufacturerComponentObject != null)
                {
                    // don't reload supplier data if a new manufacturer component hasn't been selected - this will stop the pricing matrix from being updated - for example pricing is converted to different currencies
                    if (lastCloudManufacturerComponentObject != cloudManufacturerComponentObject || cloudSupplierComponentObjects == null)
                    {
                        // Show a component load instruction until the data is loaded
                        ShowComponentLoadingInstruction();

                        // Cleared before the fetch so that, if the API call throws, the cache
                        // stays null and the next call retries even though the component was
                        // already recorded.
                        cloudSupplierComponentObjects = null;
                        lastCloudManufacturerComponentObject = cloudManufacturerComponentObject;
                        lastFilterConfigurationObject = filterConfigurationObject;

                        // A null ComponentID makes .Value throw, which ends up in the catch below.
                        cloudSupplierComponentObjects = apiLibrary.GetSupplierComponentsByManufacturerComponentId(new List<long>() { cloudManufacturerComponentObject.ComponentID.Value });
                    }

                    // Only a null result counts as "no data". An empty but non-null list still
                    // goes down the populate path.
                    if (cloudSupplierComponentObjects != null)
                    {
                        CreateAndPopulatePriceAvailabilityObjects(filterConfigurationObject);

                        // Lifecycle data is requested on every call, including when the supplier
                        // list came from the cache.
                        PopulateLifecycleInformation(cloudManufacturerComponentObject);

                        ClearPopulateInstruction(true);
                    }
                    else
                    {
                        // Change the load instruction - no results found etc
                        this.UnpopulatedInstructionLabel = "No supply chain data found";

                        // show the load instruction
                        this.ShowPopulateInstruction();
                    }
                }
            }
            catch (Exception except)
            {
                // Failures are reported without being rethrown, so the caller continues normally.
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_POPULATE_SUPPLY_CHAIN_INFO,
                    associatedException = except
                });
            }
        }

        /// <summary>
        /// Without a filter, every row is shown in the order the factory returned. With a filter,
        /// rows are sorted by supplier name and only authorised rows that pass the filter are kept.
        /// For example, rows from suppliers C (passes), A (unauthorised) and B (passes) become B,
        /// C.
        /// </summary>
        private void CreateAndPopulatePriceAvailabilityObjects(FilterConfigurationObject filterConfigurationObject = null)
        {
            List<CloudPriceAvailabilityObject> cloudSupplierComponentPrices = CloudPriceAvailabilityObject.CreateCloudPriceAvailabilityObjects(cloudSupplierComponentObjects, AlnevioPreferences.PreferredCurrency);

            List<CloudPriceAvailabilityObject> filteredCloudSupplierComponentPrices = cloudSupplierComponentPrices;

            if (filterConfigurationObject != null)
            {
                filteredCloudSupplierComponentPrices = cloudSupplierComponentPrices.OrderBy(x => x.SupplierName).Where(x => x.PassesFilter(filterConfigurationObject)).Where(x => x.IsAuthorised == true).ToList();
            }

            // Lowest prices are detected on the filtered list, so the marked row is the cheapest
            // among the rows actually shown.
            CloudPriceAvailabilityObject.DetectLowestPriceObjects(filteredCloudSupplierComponentPrices);
            PopulatePriceAndAvailabilityMatrix(filteredCloudSupplierComponentPrices);

            // Both panels start hidden in InitializeComponent and are shown once the first data
            // has been placed in the grid.
            availabilityPanel.Visible = true;
            panelSplitter.Visible = true;
        }

        /// <summary>
        /// A null selection hides the historical panel. A supplier component with no historical
        /// prices leaves the panel as it is, which after PopulateControl means hidden.
        /// </summary>
        private void PopulateHistoricalSupplyInformation(CloudPriceAvailabilityObject cloudPriceAvailabilityObject)
        {
            if (cloudPriceAvailabilityObject != null)
            {
                try
                {
                    // A null SupplierComponentID throws here and is reported by the catch.
                    CloudHistoricalSupplierComponentObject cloudHistoricalComponentObject = apiLibrary.GetHistoricalPriceForSupplierComponentById(cloudPriceAvailabilityObject.SupplierComponentID.Value);

                    if (cloudHistoricalComponentObject.HistoricalPrice.Count > 0)
                    {
                        cloudHistoricalComponentProperties.PopulateControl(cloudHistoricalComponentObject);
                    }
                }
                catch (Exception except)
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData()
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_POPULATE_HISTORICAL_INFO,
                        associatedException = except
                    });
                }
            }
            else
            {
                cloudHistoricalComponentProperties.HideComponentProperties("");
            }
        }

        /// <summary>
        /// Fills the same historical panel with lifecycle data. Errors are reported under the same
        /// code as historical-price errors.
        /// </summary>
        private void PopulateLifecycleInformation(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            if (cloudManufacturerComponentObject != null)
            {
                try
                {
                    CloudLifecycleIndicatorObject cloudLifecycleIndicatorObject = apiLibrary.GetLifecycleForManufacturerComponentById(cloudManufacturerComponentObject.ComponentID.Value);
                    cloudHistoricalComponentProperties.PopulateControl(cloudLifecycleIndicatorObject);
                }
                catch (Exception except)
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData()
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_POPULATE_HISTORICAL_INFO,
                        associatedException = except
                    });
                }
            }
            else
            {
                cloudHistoricalComponentProperties.HideComponentProperties("");
            }
        }

        private void PopulatePriceAndAvailabilityMatrix(List<CloudPriceAvailabilityObject> cloudPriceAvailabilityObjects)
        {
            // Clearing first stops rows from an earlier component or filter from building up.
            priceAndAvailabilityTreeList.ClearAllNodes();

            // configure the datagrid view that display the available suppliers and the suplier prices and currencies etc
            priceAndAvailabilityTreeList.AddAtomicObjects(cloudPriceAvailabilityObjects, CloudPriceAvailabilityObject.dataSourceRendition, false, false);
            // Sizes only the first two columns to their content, which relies on the rendition
            // defining at least two columns.
            priceAndAvailabilityTreeList.BestFit(priceAndAvailabilityTreeList.Columns[0]);
            priceAndAvailabilityTreeList.BestFit(priceAndAvailabilityTreeList.Columns[1]);
        }

        public void ResizeControl()
        {
            UpdateVScrollLine();
        }

        private void UpdateVScrollLine()
        {
        }

        /// <summary>
        /// Reapplies the saved panel height, for example after a layout reset elsewhere.
        /// </summary>
        public void RestoreUserLayout()
        {
            availabilityPanel.Height = AlnevioPreferences.SearchPriceAvailabilityPanelHeight;
        }

        private void availabilityPanel_Resize(object sender, EventArgs e)
        {
            ResizeControl();
        }

        private void compNavSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Saves the new height immediately so both the constructor and RestoreUserLayout can
            // restore it.
            AlnevioPreferences.SearchPriceAvailabilityPanelHeight = availabilityPanel.Height;
            AlnevioPreferences.Save();
        }
        
        private void priceAndAvailabilityTreeList_selectedNodeChangedEvent()
        {
            // A null result when no row is selected hides the historical panel.
            PopulateHistoricalSupplyInformation(priceAndAvailabilityTreeList.GetSelectedObject<CloudPriceAvailabilityObject>());
        }

        #region context mentu treelist event handlers and tree list methods

        /// <summary>
        /// The command list is cleared on every right-click, so the menu holds at most the one
        /// command. It appears only when the click hits a node whose object is a price row.
        /// </summary>
        protected void treeList_MouseUp(object sender, MouseEventArgs e)
        {
            if (componentContextMenu != null && e.Button == MouseButtons.Right)
            {
                componentContextMenu.Commands.Clear();
                componentContextMenu.associatedTreeList = (AlnevioTreeList)sender;
               
                if (componentContextMenu.associatedTreeList.notifyTreeListNode != null && componentContextMenu.associatedTreeList.Nodes.NodeHitTest(e.Location))
                {
                    // The clicked node is selected first because OpenSupplierWebPage reads the
                    // selected object rather than the clicked one.
                    componentContextMenu.associatedTreeList.notifyTreeListNode.Selected = true;

                    //We get the object for the selected row.
                    selectedAtomicObject = componentContextMenu.associatedTreeList.notifyTreeListNode.associatedAtomicObject;
 
                    if (selectedAtomicObject != null  && ((Object)selectedAtomicObject).GetType().IsTypeDerivedFromType(typeof(CloudPriceAvailabilityObject)) == true)
                    {
                        componentContextMenu.Commands.Add(viewSupplierComponentCommand);
                        componentContextMenu.Show(Control.MousePosition);
                    }
                }
            }
        }

        private void componentContextMenu_CommandClick(Object sender, CommandEventArgs e)
        {
            if (e.Command == viewSupplierComponentCommand)
            {
                OpenSupplierWebPage();
            }
        }

        /// <summary>
        /// Opens the page for whichever row is selected. If nothing is selected, nothing happens.
        /// </summary>
        protected void treeList_DoubleClick(object sender, EventArgs e)
        {
            OpenSupplierWebPage();
        }

        private void OpenSupplierWebPage()
        {
            try
            {
                // Get the selected Supplier Component.
                CloudPriceAvailabilityObject selectedTreeSupplierObject = priceAndAvailabilityTreeList.GetSelectedObject<CloudPriceAvailabilityObject>();

                // Rows without a supplier component are ignored. Browser errors are reported as
                // soft exceptions.
                if (selectedTreeSupplierObject != null && selectedTreeSupplierObject.associatedCloudSupplierComponentObject != null)
                {
                    WinUIGlobalLibrary.InvokeBrowser(selectedTreeSupplierObject.associatedCloudSupplierComponentObject.DetailURL);
                }
            }
            catch (Exception except)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_SUPPLY_CHAIN_OPEN_SUPPLIER_WEBPAGE,
                    associatedException = except,
                });
            }
        }

        #endregion


        #region Component Designer generated code

        //Required by designer
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Controls are added in the order historical, splitter, availability. WinForms docks the
        /// last-added control first, so availability sits at the top, the splitter sits below it
        /// and the historical panel fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.availabilityPanel = new System.Windows.Forms.Panel();
            this.availabilityGrouper = new Nevron.UI.WinForm.Controls.NGrouper();
            this.availabilityTreeListPanel = new System.Windows.Forms.Panel();
            this.historicalPanel = new System.Windows.Forms.Panel();
            this.panelSplitter = new Nevron.UI.WinForm.Controls.NSplitter();
            this.availabilityPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.availabilityGrouper)).BeginInit();
            this.availabilityGrouper.SuspendLayout();
            this.SuspendLayout();
            // 
            // availabilityPanel
            // 
            this.availabilityPanel.BackColor = System.Drawing.Color.White;
            this.availabilityPanel.Controls.Add(this.availabilityGrouper);
            this.availabilityPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.availabilityPanel.Location = new System.Drawing.Point(0, 0);
            this.availabilityPanel.Name = "availabilityPanel";
            this.availabilityPanel.Padding = new System.Windows.Forms.Padding(5);
            this.availabilityPanel.Size = new System.Drawing.Size(360, 200);
            this.availabilityPanel.TabIndex = 0;
            this.availabilityPanel.Visible = false;
            // 
            // availabilityGrouper
            // 
            this.availabilityGrouper.BackColor = System.Drawing.Color.White;
            this.availabilityGrouper.Controls.Add(this.availabilityTreeListPanel);
            this.availabilityGrouper.Dock = System.Windows.Forms.DockStyle.Fill;
            this.availabilityGrouper.FillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.availabilityGrouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            this.availabilityGrouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            this.availabilityGrouper.FillInfo.SigmaFocus = 1F;
            this.availabilityGrouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.availabilityGrouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Tile;
            this.availabilityGrouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.availabilityGrouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.availabilityGrouper.FooterItem.Enabled = false;
            this.availabilityGrouper.FooterItem.Text = "Footer";
            this.availabilityGrouper.FooterItem.Visible = false;
            this.availabilityGrouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.availabilityGrouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.availabilityGrouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(225)))), ((int)(((byte)(225)))));
            this.availabilityGrouper.HeaderFillInfo.GradientAngle = 0F;
            this.availabilityGrouper.HeaderItem.ImageSize = new Nevron.GraphicsCore.NSize(24, 24);
            this.availabilityGrouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            this.availabilityGrouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, Nevron.GraphicsCore.FontStyleEx.Bold);
            this.availabilityGrouper.HeaderItem.Style.TextFillStyle = new Nevron.GraphicsCore.NColorFillStyle(new Nevron.GraphicsCore.NArgbColor(byte.MaxValue, ((byte)(0)), ((byte)(0)), ((byte)(0))));
            this.availabilityGrouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.GDI;
            this.availabilityGrouper.HeaderItem.Text = "Pricing && Availability";
            this.availabilityGrouper.HeaderStrokeInfo.Draw = false;
            this.availabilityGrouper.Location = new System.Drawing.Point(5, 5);
            this.availabilityGrouper.Name = "availabilityGrouper";
            this.availabilityGrouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.Default;
            this.availabilityGrouper.ShadowInfo.Draw = false;
            this.availabilityGrouper.ShadowInfo.OffsetX = 0;
            this.availabilityGrouper.ShadowInfo.OffsetY = 0;
            this.availabilityGrouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            this.availabilityGrouper.Size = new System.Drawing.Size(350, 190);
            this.availabilityGrouper.StrokeInfo.Draw = false;
            this.availabilityGrouper.TabIndex = 90;
            this.availabilityGrouper.Text = "nGrouper1";
            // 
            // availabilityTreeListPanel
            // 
            this.availabilityTreeListPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.availabilityTreeListPanel.ForeColor = System.Drawing.Color.Black;
            this.availabilityTreeListPanel.Location = new System.Drawing.Point(0, 32);
            this.availabilityTreeListPanel.Name = "availabilityTreeListPanel";
            this.availabilityTreeListPanel.Size = new System.Drawing.Size(348, 157);
            this.availabilityTreeListPanel.TabIndex = 0;
            // 
            // historicalPanel
            // 
            this.historicalPanel.AutoScroll = true;
            this.historicalPanel.BackColor = System.Drawing.Color.White;
            this.historicalPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.historicalPanel.Location = new System.Drawing.Point(0, 205);
            this.historicalPanel.Name = "historicalPanel";
            this.historicalPanel.Size = new System.Drawing.Size(360, 195);
            this.historicalPanel.TabIndex = 91;
            // 
            // panelSplitter
            // 
            this.panelSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSplitter.GripperStyle = Nevron.UI.GripperStyle.Dots;
            this.panelSplitter.Location = new System.Drawing.Point(0, 200);
            this.panelSplitter.MinimumSize = new System.Drawing.Size(34, 5);
            this.panelSplitter.Name = "panelSplitter";
            this.panelSplitter.Size = new System.Drawing.Size(360, 5);
            this.panelSplitter.TabIndex = 90;
            this.panelSplitter.TabStop = false;
            this.panelSplitter.Visible = false;
            this.panelSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.compNavSplitter_SplitterMoved);
            // 
            // CloudSupplyChainProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.historicalPanel);
            this.Controls.Add(this.panelSplitter);
            this.Controls.Add(this.availabilityPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "CloudSupplyChainProperties";
            this.Size = new System.Drawing.Size(360, 400);
            this.availabilityPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.availabilityGrouper)).EndInit();
            this.availabilityGrouper.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.Panel availabilityPanel;
        protected Nevron.UI.WinForm.Controls.NSplitter panelSplitter;
        private Nevron.UI.WinForm.Controls.NGrouper availabilityGrouper;
        private System.Windows.Forms.Panel availabilityTreeListPanel;
        internal System.Windows.Forms.Panel historicalPanel;

        #endregion
    }
}
