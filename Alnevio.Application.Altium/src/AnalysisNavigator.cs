/*
 * Shows a design project's manufacturer component analysis as rows in a tree list and keeps the
 * cost summary and property panel in step with it. PopulateAnalysisResults rebuilds the columns
 * and rows for the current view from the stored design project. It then refreshes the summary
 * through the statistics library. Changes to view, row height, currency or batch size go through
 * that rebuild or through a summary update. A right-click builds a context menu for the clicked
 * row and cell. The command handler then opens a component search dialog, a browser page or a copy
 * action, using the search term and supplier saved by the right-click.
 */
#region "Using Directives"
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using System.Drawing;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

using Alnevio.Platform.Resources;
#endregion

namespace Alnevio.Application.Altium
{
    public class AnalysisNavigator : AlnevioNavigator
    {
        #region Private Libraries
        readonly DesignProjectLibrary designProjectLibrary = new DesignProjectLibrary();
        readonly SupplyChainLibrary supplyChainLibrary = new SupplyChainLibrary();
        /// <summary>
        /// Computes the summary figures in UpdateSummaryData.
        /// </summary>
        readonly StatisticsLibrary statisticsLibrary = new StatisticsLibrary();
        /// <summary>
        /// Supplies search suggestions and applies the component chosen from the change dialog.
        /// </summary>
        readonly AnalyserLibrary analyserLibrary = new AnalyserLibrary(false);
        readonly CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(false);
        #endregion

        #region Private Fields
        /// <summary>
        /// Assigned only in the constructor after the design-mode check, so it stays null when the
        /// control is hosted in the designer.
        /// </summary>
        readonly AlnevioTreeList analysisResultsMatrixTreeList;
        /// <summary>
        /// Rebuilt on every populate with a single entry, which maps the analysis row type to the
        /// columns for the current view.
        /// </summary>
        Dictionary<Type, List<DataSourceRendition>> dataSourceObjectToRenditionMapping = new Dictionary<Type, List<DataSourceRendition>>();
        DesignProjectModelObject designProjectModelObject;
        AlnevioNContextMenu analysisNavigatorContextMenu;
        AlnevioNCommand searchManufacturerComponentCommand;
        AlnevioNCommand searchUsingAttributeValueCommand;
        AlnevioNCommand jumpToWebComponentCommand;
        AlnevioNCommand jumpToDatasheetCommand;
        AlnevioNCommand jumpToSupplierWebsiteCommand;
        /// <summary>
        /// The row under the cursor at the last right-click.
        /// </summary>
        AtomicObject selectedAtomicObject;
        /// <summary>
        /// The supplier entry that the "View On ... Website" command opens. Only a right-click on a
        /// supplier cell sets it.
        /// </summary>
        SupplyChainInfoObject focussedSupplyChainInfoObject;
        public AnalysisProperties associatedAnalysisProperties;
        /// <summary>
        /// Passed with resultLimit to the design project when rows are fetched. A non-null filter
        /// also stops tree states being restored.
        /// </summary>
        string resultFilter;
        int? resultLimit;

        /// <summary>
        /// The text of the right-clicked cell. The attribute search command uses it as its query.
        /// </summary>
        string lastSearchTerm = string.Empty;
        /// <summary>
        /// The view last shown through ConfigureView. It starts equal to currentView, so setting
        /// CurrentView to supply_chain first does not trigger a rebuild.
        /// </summary>
        CloudManufacturerComponentAnalysisObject.E_View lastView = CloudManufacturerComponentAnalysisObject.E_View.supply_chain;
        public bool ShowMoreNotLessDetails { get; private set; }
        /// <summary>
        /// Read from the global connector on each access, not cached.
        /// </summary>
        BaseCloudConnector CloudConnector { get { return CloudGlobal.CloudConnector; } }
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the tree list in code rather than in InitializeComponent and wires the
        /// right-click menu to it.
        /// </summary>
        public AnalysisNavigator()
        {
            // Call designer generated code
            InitializeComponent();

            // Exit is designer mode
            if (WinUIGlobalLibrary.InDesignMode()) return;

            // Register event handler for when closed
            Disposed += AnalysisNavigator_Disposed;

            // The saved row-size preference picks the analysis row height below: 128 when large,
            // 64 otherwise.
            ShowMoreNotLessDetails = AlnevioPreferences.UseLargeRows;

            analysisResultsMatrixTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.Standard, true, true, false, 4, null, false, false, true, false, null, new Dictionary<Type, int>() { { typeof(CloudManufacturerComponentAnalysisObject), ShowMoreNotLessDetails ? 128 : 64 } });

            // Hands the tree list to the base navigator, whose mouse handling and context menu
            // work on baseTreeList.
            baseTreeList = analysisResultsMatrixTreeList;

            analysisResultsMatrixTreeList.EnableDataTableShadowing = true;
            analysisResultsMatrixTreeList.GridInfo = new NTreeListGridInfo(TreeListGridLineHStyle.Dot, TreeListGridLineVStyle.Dot);

            analysisResultsMatrixTreeList.Dock = DockStyle.Fill;
            analysisResultsPanel.Controls.Add(analysisResultsMatrixTreeList);

            //Create context menu objects
            analysisNavigatorContextMenu = new AlnevioNContextMenu();
            // The commands are created once here. Each right-click re-adds only the ones that
            // apply to the clicked cell.
            searchManufacturerComponentCommand = analysisNavigatorContextMenu.CreateCommand(ImageLibrary.cloudSearchResults16, "Change Manufacturer Component");
            searchUsingAttributeValueCommand = analysisNavigatorContextMenu.CreateCommand(ImageLibrary.cloudSearchResults16, "Search Using Attribute");
            jumpToWebComponentCommand = analysisNavigatorContextMenu.CreateCommand(ImageLibrary.webBrowser16, "View On Web");
            jumpToDatasheetCommand = analysisNavigatorContextMenu.CreateCommand(ImageLibrary.datasheet16, "View Datasheet");
            jumpToSupplierWebsiteCommand = analysisNavigatorContextMenu.CreateCommand(ImageLibrary.webBrowser16, "View On Supplier Website");

            //Register event handlers
            analysisNavigatorContextMenu.CommandClick += analysisNavigatorContextMenu_CommandClick;
            analysisResultsMatrixTreeList.MouseUp += treeList_MouseUp;
        }
        #endregion

        public void HideAnalysisResults()
        {
            analysisResultsMatrixTreeList.Visible = false;
        }

        /// <summary>
        /// Both values are stored but not applied; they take effect on the next
        /// PopulateAnalysisResults.
        /// </summary>
        public void ConfigureAnalysisResultsFilter(string initResultFilter = null, int? initResultLimit = null)
        {
            resultFilter = initResultFilter;
            resultLimit = initResultLimit;
        }

        internal string GetActiveResultsFilter()
        {
            // Example: filter "top" with limit 10 gives "top10". A null filter gives "showall"
            // even when a limit is set.
            if (resultFilter != null) return resultFilter + (resultLimit.HasValue ? resultLimit.ToString() : string.Empty);
            return "showall";
        }

        #region Analysis Navigator Methods

        /// <summary>
        /// Passing null reuses the project from the previous call. If no project was ever given,
        /// nothing is shown.
        /// </summary>
        public void PopulateAnalysisResults(DesignProjectModelObject initDesignProjectModelObject = null)
        {
            // The busy cursor is cleared after the catch block, so it is also reset when the
            // rebuild throws.
            WinUIGlobalLibrary.AlnevioBusy();
            try
            {
                if (initDesignProjectModelObject != null) designProjectModelObject = initDesignProjectModelObject;
                if (designProjectModelObject != null)
                {
                    // The selection and expanded states are captured before ClearAllNodes wipes
                    // them, so they can be put back after the rows are re-added.
                    AtomicObject oldSelection = analysisResultsMatrixTreeList.GetSelectedObject();
                    analysisResultsMatrixTreeList.SaveTreeStates();
                    analysisResultsMatrixTreeList.Visible = true;
                    analysisResultsMatrixTreeList.ClearAllNodes();
                    // Columns depend on currentView, so each view switch calls this whole method
                    // again.
                    List<DataSourceRendition> dataSourceRenditions = CloudManufacturerComponentAnalysisObject.CreateDataSourceRenditionForView(currentView, designProjectModelObject);
                    dataSourceObjectToRenditionMapping.Clear();
                    dataSourceObjectToRenditionMapping.Add(typeof(CloudManufacturerComponentAnalysisObject), dataSourceRenditions);
                    analysisResultsMatrixTreeList.CreateListColumns(dataSourceObjectToRenditionMapping, false, GetType(), false, false, "");
                    analysisResultsMatrixTreeList.ConfigureColumnHeaders(typeof(CloudManufacturerComponentAnalysisObject));
                    List<CloudManufacturerComponentAnalysisObject> cloudManufacturerComponentAnalysisObjects = designProjectModelObject.GetCloudManufacturerComponentAnalysisObjects(resultFilter, resultLimit);
                    analysisResultsMatrixTreeList.AddAtomicObjects(cloudManufacturerComponentAnalysisObjects, dataSourceRenditions);

                    // Update [BatchSizeControlEnabled] form control
                    designProjectModelObject.AssociatedAnalysisSummaryObject.SuspendExternalUpdateEvents();
                    // Summary update events are suspended first, so this change does not fire
                    // UpdateSummaryData before the rows are complete.
                    designProjectModelObject.AssociatedAnalysisSummaryObject.batchSizeControlEnabled = currentView == CloudManufacturerComponentAnalysisObject.E_View.supply_chain;

                    // Update Supply Chain Information
                    if (currentView == CloudManufacturerComponentAnalysisObject.E_View.supply_chain)
                    {
                        foreach (CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject in cloudManufacturerComponentAnalysisObjects)
                        {
                            // Only rows with a chosen component have supply chain entries to
                            // refresh.
                            if(cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject!=null)
                                cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetSupplyChainInfoObjects().ForEach(x => x.OnExternalUpdate());
                        }
                    }

                    // Perform update on external modification of Summary Data
                    designProjectModelObject.AssociatedAnalysisSummaryObject.RegisterExternalUpdateEvent(UpdateSummaryData);
                    // Perform restore tree state operation if the string filter isn's set
                    if (resultFilter == null) analysisResultsMatrixTreeList.RestoreTreeStates();
                    // Reapplies the selection captured before the nodes were cleared.
                    analysisResultsMatrixTreeList.SetSelectedObject(oldSelection);
                    designProjectModelObject.AssociatedAnalysisSummaryObject.ResumeExternalUpdateEvents();
                    // Events are resumed first, then the summary is recomputed once with the
                    // costing summary included.
                    UpdateSummaryData(true);
                }
            }
            catch (Exception err)
            {
                CoreGlobalLibrary.ReportException(err);
            }
            WinUIGlobalLibrary.AlnevioIdle();
        }

        public void RefreshAnalysisResults()
        {
            // Asks every analysis row in the tree to redraw its values, without rebuilding columns
            // or rows.
            analysisResultsMatrixTreeList.GetAllObjects<CloudManufacturerComponentAnalysisObject>().ForEach(x => x.OnExternalUpdate());
        }

        public void ToggleMoreOrLess()
        {
            // The new setting is saved to preferences, so the next navigator created starts with
            // the same row height.
            ShowMoreNotLessDetails = !ShowMoreNotLessDetails;
            AlnevioPreferences.UseLargeRows = ShowMoreNotLessDetails;
            AlnevioPreferences.Save();
            analysisResultsMatrixTreeList.ConfigureNodeHeightOption(typeof(CloudManufacturerComponentAnalysisObject), ShowMoreNotLessDetails ? 128 : 64);
            // The height is set on the tree before the rebuild so the new rows use it.
            PopulateAnalysisResults();
        }

        /// <summary>
        /// Parameterless form registered as the summary's external update callback. It skips the
        /// costing summary.
        /// </summary>
        void UpdateSummaryData() { UpdateSummaryData(false); }
        /// <summary>
        /// The statistics library recomputes the project's summary. The attached property panel, if
        /// any, is then refilled. Errors are reported and not rethrown.
        /// </summary>
        void UpdateSummaryData(bool updateCostingSumamary)
        {
            try
            {
                statisticsLibrary.UpdateSummaryData(designProjectModelObject, updateCostingSumamary);
                if (associatedAnalysisProperties != null) associatedAnalysisProperties.PopulateControlThreadSafe(designProjectModelObject);
            }
            catch (Exception err)
            {
                CoreGlobalLibrary.ReportException(err);
            }
        }

        /// <summary>
        /// Assumes a project has already been populated; designProjectModelObject is dereferenced
        /// without a check.
        /// </summary>
        public void SetPreferredCurrency(AlnevioExchangeRate exchangeRate)
        {
            designProjectModelObject.AssociatedAnalysisSummaryObject.SuspendExternalUpdateEvents();
            designProjectModelObject.ActiveExchangeRate = exchangeRate;
            // Invalidate(true) repaints child controls as well, so every visible price redraws in
            // the new currency.
            analysisResultsMatrixTreeList.Invalidate(true);
            designProjectModelObject.AssociatedAnalysisSummaryObject.ResumeExternalUpdateEvents();
            // A currency change recomputes the costing summary. A batch size change below does
            // not.
            UpdateSummaryData(true);
        }

        /// <summary>
        /// Same suspend, change, repaint, resume order as SetPreferredCurrency, so the summary
        /// recomputes once after the change and not during it.
        /// </summary>
        public void ProcessUpdatedBatchSize(int newBatchSize)
        {
            designProjectModelObject.AssociatedAnalysisSummaryObject.SuspendExternalUpdateEvents();
            designProjectModelObject.BatchSize = newBatchSize;
            analysisResultsMatrixTreeList.Invalidate(true);
            designProjectModelObject.AssociatedAnalysisSummaryObject.ResumeExternalUpdateEvents();
            UpdateSummaryData();
        }

        #endregion

        #region Event Handlers

        void AnalysisNavigator_Disposed(object sender, EventArgs e)
        {
            // Detaches event subscriptions through the base navigator when the control is
            // disposed.
            UnsubscribeFromEvents();
        }

        /// <summary>
        /// Read by PopulateAnalysisResults to choose columns and to decide whether supply chain
        /// handling runs.
        /// </summary>
        CloudManufacturerComponentAnalysisObject.E_View currentView = CloudManufacturerComponentAnalysisObject.E_View.supply_chain;

        public CloudManufacturerComponentAnalysisObject.E_View CurrentView
        {
            get { return currentView; }
            set 
            {
                // The field is set before ConfigureView so the rebuild reads the new view.
                currentView = value;
                ConfigureView(); 
            }
        }

        void ConfigureView()
        {
            // Comparing with lastView means setting the same view twice rebuilds only once.
            if (lastView != currentView)
            {
                lastView = currentView;
                // PopulateAnalysisResults also sets busy and idle itself, so this adds an outer
                // bracket around it.
                WinUIGlobalLibrary.AlnevioBusy();
                PopulateAnalysisResults();
                WinUIGlobalLibrary.AlnevioIdle();
            }
        }

        public void ClearFilters()
        {
            analysisResultsMatrixTreeList.ClearColumnFilters();
        }

        /// <summary>
        /// Runs the base handling first. Its own menu is shown only when the base menu has no
        /// commands for this click.
        /// </summary>
        protected override void treeList_MouseUp(object sender, MouseEventArgs e)
        {
            base.treeList_MouseUp(sender, e);
            if (e.Button == MouseButtons.Right)
            {
                // Commands from the previous right-click are dropped, so only the ones that fit
                // this cell are shown.
                analysisNavigatorContextMenu.Commands.Clear();
                if (alnevioContextMenu.Commands.Count == 0)
                {
                    // Requires both a notified node and a hit on a node at the click point. Clicks
                    // on empty space show nothing.
                    if (analysisResultsMatrixTreeList.notifyTreeListNode != null && ((NTreeViewEx)analysisResultsMatrixTreeList).Nodes.NodeHitTest(e.Location))
                    {
                        ((NLightUIItem)analysisResultsMatrixTreeList.notifyTreeListNode).Selected = true;
                        selectedAtomicObject = analysisResultsMatrixTreeList.notifyTreeListNode.associatedAtomicObject;
                        // Only analysis rows get this menu. Other row types fall through with no
                        // menu.
                        if (selectedAtomicObject != null && selectedAtomicObject.GetType().IsTypeDerivedFromType(typeof(CloudManufacturerComponentAnalysisObject)))
                        {
                            analysisNavigatorContextMenu.Commands.Add(searchManufacturerComponentCommand);
                            AlnevioNTreeListColumn columnAtMousePoint = analysisResultsMatrixTreeList.GetTreeListColumnMousePosition();
                            if (columnAtMousePoint != null)
                            {
                                QuarkObject cellObject = selectedAtomicObject.GetQuarkObject(columnAtMousePoint);
                                if (cellObject != null)
                                {
                                    // Saved even when no search command is added, because the cell
                                    // text is read before the checks.
                                    lastSearchTerm = cellObject.current.ToStringEx();
                                    
                                    // The attribute search is offered for design-parameter
                                    // attributes or one of a fixed set of field indices, and only
                                    // when the cell has text.
                                    if ((cellObject.attributeName.Contains("cmcao_DesignParam") || cellObject.associatedFieldIndex == 21 || cellObject.associatedFieldIndex == 22 || cellObject.associatedFieldIndex == 19 || cellObject.associatedFieldIndex == 3) && lastSearchTerm!=string.Empty)
                                    {
                                        // The label shows at most 20 characters of the term. The
                                        // search itself uses the full lastSearchTerm.
                                        searchUsingAttributeValueCommand.SetCommandText("Search Using '" + lastSearchTerm.Truncate(20) + "'");
                                        analysisNavigatorContextMenu.Commands.Add(searchUsingAttributeValueCommand);
                                    }
                                    else if (cellObject.current != null && cellObject.current.GetType()==typeof(List<SupplyChainInfoObject>))
                                    {
                                        List<SupplyChainInfoObject> supplyChainInfoObjects = (List<SupplyChainInfoObject>)cellObject.current;
                                        if (supplyChainInfoObjects.Count>0)
                                        {
                                            // Re-queries the purchase options by the first entry's
                                            // supplier name. The first match supplies the name and
                                            // link for the website command.
                                            supplyChainInfoObjects = supplyChainInfoObjects.First().associatedPurchaseOptionsObject.GetSupplyChainInfoObjects(supplyChainInfoObjects.First().SupplierName, true);
                                            if (supplyChainInfoObjects.Count>0)
                                            {
                                                focussedSupplyChainInfoObject = supplyChainInfoObjects.First();
                                                jumpToSupplierWebsiteCommand.SetCommandText("View On " + focussedSupplyChainInfoObject.SupplierName + " Website");
                                                analysisNavigatorContextMenu.Commands.Add(jumpToSupplierWebsiteCommand);
                                            }
                                        }

                                    }
                                }
                            }
                            // The cast holds because the type check above admitted only this type
                            // or subclasses.
                            CloudManufacturerComponentAnalysisObject selectedCloudManufacturerComponentAnalysisObject = (CloudManufacturerComponentAnalysisObject)selectedAtomicObject;
                            // Web page and datasheet links come from the chosen component, so they
                            // are offered only when one is selected.
                            if (selectedCloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject != null)
                            {
                                analysisNavigatorContextMenu.Commands.Add(jumpToWebComponentCommand);
                                analysisNavigatorContextMenu.Commands.Add(jumpToDatasheetCommand);
                            }
                            analysisResultsMatrixTreeList.CreateTextCopyMenuItems(analysisNavigatorContextMenu);
                            // Shown at the screen cursor position, not the tree-relative
                            // e.Location.
                            analysisNavigatorContextMenu.Show(Control.MousePosition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copy commands are handled first. Every other command needs a selected analysis row and a
        /// cloud connection, with one reconnect attempt made.
        /// </summary>
        void analysisNavigatorContextMenu_CommandClick(object sender, CommandEventArgs e)
        {
            try
            {
                CloudManufacturerComponentAnalysisObject selectedCloudManufacturerComponentAnalysisObject = analysisResultsMatrixTreeList.GetSelectedObject<CloudManufacturerComponentAnalysisObject>();
                // ProcessCopyCommandMenuClick returns true when it handled a copy item, which
                // skips the cloud commands.
                if (selectedCloudManufacturerComponentAnalysisObject != null && !analysisResultsMatrixTreeList.ProcessCopyCommandMenuClick(e.Command, lastMouseUpLocation))
                {
                    if (CloudConnector.IsCloudConnectedAttemptReconnect())
                    {
                        if (e.Command == searchManufacturerComponentCommand || e.Command == searchUsingAttributeValueCommand)
                        {
                            WinUIGlobalLibrary.AlnevioBusy();
                            // Cleared before the modal dialog opens so the menu can accept clicks
                            // again afterward.
                            analysisNavigatorContextMenu.ResetClickInProgress();
                            ChangeManufacturerComponentDialog changeManufacturerComponentDialog = new ChangeManufacturerComponentDialog();
                            if (e.Command == searchManufacturerComponentCommand)
                            {
                                // The "Change Manufacturer Component" path fills the suggestions
                                // tab from the row's candidate components.
                                List<CloudManufacturerComponentParametricsObject> suggestedManufacturerComponentObjects = analyserLibrary.GetCompleteDataForSuggestedManufacturerComponents(designProjectModelObject, selectedCloudManufacturerComponentAnalysisObject.cloudManufacturerComponentObjects, out List<DataSourceRendition> dataSourceRenditions);
                                changeManufacturerComponentDialog.cloudSearchNavigator.PopulateSuggestions(suggestedManufacturerComponentObjects, dataSourceRenditions);
                                changeManufacturerComponentDialog.cloudSearchNavigator.FocusSuggestionsTab();
                            }
                            else if (e.Command == searchUsingAttributeValueCommand)
                            {
                                // The attribute path runs a description search with the saved cell
                                // text and opens the search tab instead.
                                changeManufacturerComponentDialog.cloudSearchNavigator.SearchManufacturerComponentInCloudByDescription(lastSearchTerm, 0, 20);
                                changeManufacturerComponentDialog.cloudSearchNavigator.FocusSearchTab();
                            }
                            // Idle is set before ShowDialog, so the busy cursor does not stay up
                            // while the user works in the dialog.
                            WinUIGlobalLibrary.AlnevioIdle();
                            if (changeManufacturerComponentDialog.ShowDialog() == DialogResult.OK && changeManufacturerComponentDialog.SelectedCloudManufacturerComponentObject != null)
                            {
                                // A component picked by hand with no match types is recorded as
                                // match type 100 with a confidence rating of 100.
                                if (changeManufacturerComponentDialog.SelectedCloudManufacturerComponentObject.MatchType.Count==0)
                                {
                                    changeManufacturerComponentDialog.SelectedCloudManufacturerComponentObject.MatchType = new List<int> { 100 };
                                    changeManufacturerComponentDialog.SelectedCloudManufacturerComponentObject.ConfidenceRating = 100;
                                }
                                // Suspended so applying the new component does not fire summary
                                // updates midway. The rebuild then refreshes rows and summary
                                // together.
                                designProjectModelObject.AssociatedAnalysisSummaryObject.SuspendExternalUpdateEvents();
                                analyserLibrary.SelectManufacturerComponentGetCompleteData(designProjectModelObject, selectedCloudManufacturerComponentAnalysisObject, changeManufacturerComponentDialog.SelectedCloudManufacturerComponentObject);
                                designProjectModelObject.AssociatedAnalysisSummaryObject.ResumeExternalUpdateEvents();
                                PopulateAnalysisResults();
                            }
                        }
                        else if (e.Command == jumpToWebComponentCommand)
                        {
                            // An empty URL shows a message instead of opening the browser.
                            if (selectedCloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ComponentPageURL != string.Empty)
                                WinUIGlobalLibrary.InvokeBrowser(selectedCloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ComponentPageURL);
                            else
                                AlnevioMessageBox.Show("There is no web page available for this component", "Webpage Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (e.Command == jumpToDatasheetCommand)
                        {
                            if (selectedCloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.DatasheetURL != string.Empty)
                                WinUIGlobalLibrary.InvokeBrowser(selectedCloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.DatasheetURL);
                            else
                                AlnevioMessageBox.Show("There is no datasheet available for this component", "Datasheet Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else if (e.Command == jumpToSupplierWebsiteCommand)
                        {
                            // Does nothing if no supplier cell has yet been right-clicked.
                            if (focussedSupplyChainInfoObject != null)
                                WinUIGlobalLibrary.InvokeBrowser(focussedSupplyChainInfoObject.SupplierURL);
                        }
                    }
                    else
                        WinUIGlobalLibrary.ShowAlnevioServicesUnavailableMessage();
                }
            }
            catch (Exception err)
            {
                // Resets the busy cursor that the search path may have left set when it threw
                // before reaching AlnevioIdle.
                WinUIGlobalLibrary.AlnevioIdle();
                AlnevioMessageBox.Show("An unexpected error occurred. If you continue to experience this error, please contact support@helpdesk.example.\n\nError details:\n\n" + err.Message, "Error Executing Menu Action", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The failing command's text is sent with the report to show which menu action
                // failed.
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_ANALYSIS_NAVIGATOR_CONTEXT_MENU, associatedException = err, associatedValue = e.Command.Properties.Text });
            }
        }

        #endregion

        #region Component Initialization
        /// <summary>
        /// Stays null because InitializeComponent creates no components, so Dispose skips it and
        /// only the base disposal runs.
        /// </summary>
        IContainer components = null;
        Panel analysisResultsPanel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds only the filling panel. The tree list is created in the constructor and placed
        /// inside this panel there.
        /// </summary>
        void InitializeComponent()
        {
            this.analysisResultsPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // analysisResultsPanel
            // 
            this.analysisResultsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisResultsPanel.Location = new System.Drawing.Point(0, 0);
            this.analysisResultsPanel.Margin = new System.Windows.Forms.Padding(0);
            this.analysisResultsPanel.Name = "analysisResultsPanel";
            this.analysisResultsPanel.Size = new System.Drawing.Size(938, 622);
            this.analysisResultsPanel.TabIndex = 2;
            // 
            // AnalysisNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.analysisResultsPanel);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "AnalysisNavigator";
            this.Size = new System.Drawing.Size(938, 622);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
