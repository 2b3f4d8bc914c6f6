using Nevron.UI.WinForm.Controls;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;
using Nevron.GraphicsCore;
using Alnevio.Platform.Resources;
using System.Timers;
using System.Linq;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Derives from the base navigator, whose baseTreeList, filter controls, context menu and
    /// subscription hooks this class fills in or overrides; the designer part at the end builds the
    /// control tree that the constructor then wires up.
    /// </summary>
    public class CloudSearchNavigator : AlnevioNavigator
    {
        #region Variables
        /// <summary>
        /// Picks which search rows DisplayMatrixSearchResults keeps by their IsEvaluationKit flag;
        /// the explicit values 0, 1 and 2 fix the numbering.
        /// </summary>
        private enum E_EvalKitSearchResultStatus { include_evaluation_kits = 0, exclude_evaluation_kits = 1, evaluation_kits_only = 2 };

        /// <summary>
        /// Static, so ConfigureVaultSettings sets these once for every navigator instance;
        /// privateVaultGUID is passed with each private vault identifier that PopulateFavourites
        /// attaches, so it has to be configured before favourites load or null goes along with
        /// them.
        /// </summary>
        private static string contentVaultGUID;
        private static string privateVaultGUID;

        /// <summary>
        /// Helpers for vault reads, component placement and the favourites store; each navigator
        /// creates its own instances.
        /// </summary>
        private readonly VaultContent vaultContent = new VaultContent();
        private readonly VaultAcquisition vaultAcquisition = new VaultAcquisition();
        private readonly FavouritesLibrary favouritesLibrary = new FavouritesLibrary();
        /// <summary>
        /// Created in the constructor rather than at declaration and docked into
        /// componentDetailsPanel; it receives each selected component and holds the filter combo
        /// box used when filters are supported.
        /// </summary>
        private readonly CloudComponentDetails cloudComponentDetails;
        
        /// <summary>
        /// The search, favourites and suggestions lists are built with identical arguments and key
        /// their type dictionary on CloudManufacturerComponentObject, so they display the same kind
        /// of parametrics rows; only the search list is also wired as baseTreeList and given an
        /// image column.
        /// </summary>
        internal readonly AlnevioTreeList searchResultsTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.Single, true, true, false, 1, null, false, false, true, false, null, new Dictionary<Type, int> { { typeof(CloudManufacturerComponentObject), 48 } }, null);
        internal readonly AlnevioTreeList favouritesTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.Single, true, true, false, 1, null, false, false, true, false, null, new Dictionary<Type, int> { { typeof(CloudManufacturerComponentObject), 48 } }, null);
        internal readonly AlnevioTreeList suggestionsTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.Single, true, true, false, 1, null, false, false, true, false, null, new Dictionary<Type, int> { { typeof(CloudManufacturerComponentObject), 48 } }, null);
        /// <summary>
        /// Differs from the other three lists by passing null instead of 1 as the seventh argument
        /// and keying its dictionary on GenericObject, since it holds vault generics rather than
        /// cloud parametrics rows.
        /// </summary>
        internal readonly AlnevioTreeList genericsTreeList = new AlnevioTreeList(true, true, ItemSelectionMode.Single, true, true, false, null, null, false, false, true, false, null, new Dictionary<Type, int> { { typeof(GenericObject), 48 } }, null);

        /// <summary>
        /// One menu whose command objects are created once in the constructor; each right-click
        /// clears it and re-adds the subset that fits the clicked row, and
        /// componentContextMenu_CommandClick tells the commands apart by reference.
        /// </summary>
        private AlnevioNContextMenu searchNavigatorContextMenu;
        private AlnevioNCommand acquireAndPlaceComponentCommand;
        private AlnevioNCommand placeContentVaultComponentCommand;
        private AlnevioNCommand placePrivateVaultComponentCommand;
        private AlnevioNCommand addToFavouritesCommand;
        private AlnevioNCommand removeFromFavouritesCommand;
        private AlnevioNCommand jumpToWebComponentCommand;
        
        /// <summary>
        /// Remembers the tab handled by the last SelectedTabChanged so a repeated event for the
        /// same tab does no reloading; it starts null so the first real tab change is handled.
        /// </summary>
        private NTabPage lastSelectedTabPage = null;

        /// <summary>
        /// Search and favourites each keep their raw cloud component list next to the parametrics
        /// wrappers built from it; a null search parametrics list is what the search treats as no
        /// results.
        /// </summary>
        private List<CloudManufacturerComponentObject> cloudManufacturerComponentObjects = null;
        private List<CloudManufacturerComponentParametricsObject> cloudManufacturerComponentParametricsObjects = null;
        private List<CloudManufacturerComponentObject> cloudFavouritesManufacturerComponentObjects = null;
        private List<CloudManufacturerComponentParametricsObject> cloudFavouritesManufacturerComponentParametricsObjects = null;

        /// <summary>
        /// Column renditions created afresh for each successful search or favourites load and
        /// passed both to CreateListColumns and to AddAtomicObjects, so columns and row values come
        /// from the same list.
        /// </summary>
        private List<DataSourceRendition> cloudManufacturerComponentParametricsDataSourceRendition;
        private List<DataSourceRendition> cloudFavouritesManufacturerComponentParametricsDataSourceRendition;

        private ImageList cloudSearchNavigatorImageList = new ImageList();

        // Context menu handling variables.
        private AtomicObject selectedAtomicObject;

        /// <summary>
        /// Read by DisplayMatrixSearchResults to filter rows; both assignments in this class choose
        /// include_evaluation_kits, which lets every row through.
        /// </summary>
        private E_EvalKitSearchResultStatus evalKitSearchResultStatus = E_EvalKitSearchResultStatus.include_evaluation_kits;
        /// <summary>
        /// Last cloud component shown in the details panel, set from a list selection or from the
        /// details control's own componentSelectedEvent; RepopulateSupplyChainInformation reuses
        /// it, and it keeps its old value when a selection yields no cloud component.
        /// </summary>
        internal CloudManufacturerComponentObject lastSelectedCloudManufacturerComponentObject = null;
        private CloudAPILibrary apiLibrary = new CloudAPILibrary();
        private AutoCompleteStringCollection partNumberSuggestions;
        /// <summary>
        /// Owned drop-down form positioned under the search box; its SuggestionSearch result
        /// decides whether it is shown, and being hidden with Return as its last key starts a
        /// search.
        /// </summary>
        private AutocompleteDialog autocompleteDialog;
        /// <summary>
        /// These expression-bodied properties read the global connectors on every access, so a
        /// connector replaced globally is picked up on the next menu build.
        /// </summary>
        private BaseVaultConnector PrivateVaultConenctor => VaultGlobal.PrivateVaultConnector;
        private BaseVaultConnector ContentVaultConnector => VaultGlobal.ContentVaultConnector;
        private static BaseCloudConnector CloudConnector => CloudGlobal.CloudConnector;

        /// <summary>
        /// Set true around programmatic writes to the search box so the synchronous TextChanged
        /// handler hides the drop-down instead of restarting the autocomplete timer.
        /// </summary>
        private bool blockAutocomplete;
        /// <summary>
        /// Set true only while StartAutocomplete refocuses the search box, because the GotFocus
        /// handler calls HideAutocomplete and would otherwise close the drop-down that was just
        /// shown.
        /// </summary>
        private bool blockAutocompleteHide;
        /// <summary>
        /// Cleared by LockLayout; while false, ForceHorizontalLayout and ForceVerticalLayout do
        /// nothing, so the dock stays as it was.
        /// </summary>
        private bool enableManageLayout = true;
        /// <summary>
        /// Set before the first PopulateFavourites call from the tab handler, so later visits to
        /// the favourites tab only refresh the details panel.
        /// </summary>
        private bool favouritesInitialised;
        internal bool InMatrixViewMode => true;
        /// <summary>
        /// A System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
        /// OnAutocompleteTimer marshals to the UI thread before touching controls.
        /// </summary>
        private System.Timers.Timer autocompleteTimer;
        /// <summary>
        /// Stays false until a generics load returns at least one item, so an empty or failed load
        /// is retried the next time the generics tab is selected.
        /// </summary>
        private bool genericsPopulatedSuccessfully;

        /// <summary>
        /// Instruction labels that ManagePanelVisibility swaps in place of each tree list; docked
        /// to fill and centred so the text sits in the middle of the empty content panel.
        /// </summary>
        private Label searchInstructionLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private Label suggestionsInstructionLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private Label favouritesInstructionLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        private Label genericsInstructionLabel = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };
        /// <summary>
        /// One entry per tree list: Item1 is the host content panel, Item2 the list, Item3 its
        /// instruction label, Item4 the instruction text and Item5 the no-results text;
        /// ManagePanelVisibility finds the entry by list reference.
        /// </summary>
        private List<Tuple<Panel, AlnevioTreeList, Label, string, string>> panelConfigurations = new List<Tuple<Panel, AlnevioTreeList, Label, string, string>>();

        // Panel management methods and state.
        private Func<bool> getPanelLayout;
        /// <summary>
        /// Host-supplied delegates: getPanelLayout returns true when the details panel should sit
        /// on the right, and setPanelLayout stores the choice after a toggle; ManageLayout does
        /// nothing until both are set.
        /// </summary>
        private Action<bool> setPanelLayout;
        private SplitterEventHandler splitterMovedHandler = null;
        #endregion

        #region Designer Variables
        /// <summary>
        /// Designer container released in Dispose only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        internal Panel componentDetailsPanel;
        private Panel componentPanel;
        /// <summary>
        /// Sits between the list area and componentDetailsPanel and is re-docked with it on every
        /// layout switch; its SplitterMoved event is forwarded to the optional host handler.
        /// </summary>
        internal NSplitter mainPanelSplitter;
        internal NTabControl componentTabControl;
        internal NTabPage searchTabPage;
        private Panel componentSearchPanel;
        private AlnevioGrouperGradient searchResultsGrouper;
        private Panel searchResultsContentPanel;
        private TableLayoutPanel tableLayoutPanel1;
        private AlnevioGrouperGradient searchGrouper;
        private TableLayoutPanel tableLayoutPanel2;
        internal Button changeLayoutButton;
        private PictureBox searchPictureBox;
        private AlnevioTextBox cloudSearchTextBox;
        internal NTabPage favouritesTabPage;
        private Panel favouritesPanel;
        private AlnevioGrouperGradient favouritesGrouper;
        private Panel favouritesContentPanel;
        private TableLayoutPanel tableLayoutPanel3;
        internal Button changeLayoutButton2;
        private NTabPage suggestionsTabPage;
        private Panel suggestionsPanel;
        private AlnevioGrouperGradient suggestionsGrouper;
        private Panel suggestionsContentPanel;
        private TableLayoutPanel tableLayoutPanel4;
        internal Button changeLayoutButton3;
        internal Button refreshFavourtiesButton;
        private NTabPage genericsTabPage;
        private Panel genericsPanel;
        private AlnevioGrouperGradient genericsGrouper;
        private Panel genericsContentPanel;
        private TableLayoutPanel tableLayoutPanel5;
        internal Button changeLayoutButton4;
        internal Button clearSearchFilterButton;
        internal Button clearFavouritesFilterButton;
        internal Button clearSuggestionsFilterButton;
        internal Button clearGenericsFilterButton;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the designer controls and then, outside design mode, wires the details panel,
        /// tree lists, context menu, autocomplete and layout handlers before subscribing to global
        /// events. The enableComponentDetailsContextMenu flag goes to the details control and, when
        /// true, relays that control's component selections through this navigator's
        /// componentSelectedEvent.
        /// </summary>
        public CloudSearchNavigator(bool enableComponentDetailsContextMenu = false)
        {
            // Must run first, because every designer field touched below is created here.
            InitializeComponent();

            // In the designer only the control tree is needed, so runtime wiring, connection
            // checks and global subscriptions are skipped.
            if (WinUIGlobalLibrary.InDesignMode()) { return; }

            // Disposed undoes the global subscriptions made by SubscribeToEvents at the end of the
            // constructor, so a disposed navigator stops receiving favourites and connection
            // callbacks.
            Disposed += CloudSearchNavigator_Disposed;

            // Register key events.
            cloudSearchTextBox.KeyDown += CloudSearchTextBox_KeyDown;

            // Assign the tree list.
            baseTreeList = searchResultsTreeList;
            // The search list becomes the inherited baseTreeList, which clearFilters_Click and the
            // base class act on; data table shadowing is switched on for this list only.
            searchResultsTreeList.EnableDataTableShadowing = true;

            // Initialise the libraries.
            cloudComponentDetails = new CloudComponentDetails();

            // Add items to peripheral panels.
            cloudComponentDetails.Dock = DockStyle.Fill;
            // The details control is added to its panel before Initialise, which receives the same
            // flag that decides below whether its selection event is relayed.
            componentDetailsPanel.Controls.Add(cloudComponentDetails);
            cloudComponentDetails.Initialise(enableComponentDetailsContextMenu);
            if (enableComponentDetailsContextMenu) { cloudComponentDetails.componentSelectedEvent += CloudAdditionalComponentsSelected; }

            // Add tree list events.
            searchResultsTreeList.MouseUp += treeList_MouseUp;
            // All four lists share the overridden treeList_MouseUp, which uses the sender to know
            // which list the context menu belongs to.
            favouritesTreeList.MouseUp += treeList_MouseUp;
            suggestionsTreeList.MouseUp += treeList_MouseUp;
            genericsTreeList.MouseUp += treeList_MouseUp;

            // Only the search list gets the image column delegate, so only it shows the
            // vault-presence icon column.
            searchResultsTreeList.getImageColumnDefintions = GetImageColumnDefintions;

            // Initialise the UI state.
            InitialiseNavigator(FilterConfigurator.SupportsFilters(GetType()) ? cloudComponentDetails.filterSelectionComboBox : null, FilterConfigurator.SupportsFilters(GetType()) ? cloudComponentDetails.editActiveFilters : null, null, null, RepopulateSupplyChainInformation, componentPanel);
            // Filter controls and the active filter label are shown only when FilterConfigurator
            // supports this runtime type, matching the controls handed to InitialiseNavigator just
            // above, where RepopulateSupplyChainInformation is also passed as a callback.
            editActiveFilters.Visible = filterSelectionComboBox.Visible = cloudComponentDetails.activeFilterLabel.Visible = FilterConfigurator.SupportsFilters(GetType());
            // Gives the details control the inherited filterConfigurationObject after
            // InitialiseNavigator; the ConfigureSelectedFilter override repeats the same call.
            cloudComponentDetails.SetFilterConfigurationObject(filterConfigurationObject);
            cloudComponentDetails.ConfigureLayout(CloudComponentDetails.E_Layout.layout_horizontal);

            evalKitSearchResultStatus = E_EvalKitSearchResultStatus.include_evaluation_kits;

            #region Component Context Menu Configuration
            // Configuration.
            searchNavigatorContextMenu = new AlnevioNContextMenu();

            // Both place commands carry the same icon and text, so the user sees a single entry;
            // which of the two is added on right-click decides whether the private or the content
            // vault placement runs.
            placeContentVaultComponentCommand = searchNavigatorContextMenu.CreateCommand(ImageLibrary.altiumComponent16, "Place In Schematic");
            placePrivateVaultComponentCommand = searchNavigatorContextMenu.CreateCommand(ImageLibrary.altiumComponent16, "Place In Schematic");
            acquireAndPlaceComponentCommand = searchNavigatorContextMenu.CreateCommand(ImageLibrary.altiumComponent16, "Acquire && Place In Schematic");

            // At most one of these two is added per menu, chosen by FavouritesLibrary.IsFavourite
            // for the clicked component.
            addToFavouritesCommand = searchNavigatorContextMenu.CreateCommand(ImageLibrary.addBlue16, "Add To Favourites");
            removeFromFavouritesCommand = searchNavigatorContextMenu.CreateCommand(ImageLibrary.delete16, "Remove From Favourites");

            jumpToWebComponentCommand = searchNavigatorContextMenu.CreateCommand(ImageLibrary.webBrowser16, "View On Web");

            // Register the context menu.
            searchNavigatorContextMenu.CommandClick += componentContextMenu_CommandClick;

            // Set up the autocomplete text box.
            cloudSearchTextBox.AutoCompleteMode = AutoCompleteMode.Suggest;
            cloudSearchTextBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
            partNumberSuggestions = new AutoCompleteStringCollection();
            cloudSearchTextBox.AutoCompleteCustomSource = partNumberSuggestions;
            // TextChanged drives the debounced drop-down; the text box's built-in Suggest mode
            // reads its list from partNumberSuggestions.
            cloudSearchTextBox.TextChanged += cloudSearchTextBox_TextChanged;
            #endregion

            clearSearchFilterButton.Click += clearSearchFilterButton_Click;
            clearFavouritesFilterButton.Click += clearFavouritesFilterButton_Click;
            clearSuggestionsFilterButton.Click += clearSuggestionsFilterButton_Click;
            clearGenericsFilterButton.Click += clearGenericsFilterButton_Click;
            // All four layout buttons share one handler, since ManageLayout toggles the single
            // details panel whichever tab is active.
            changeLayoutButton.Click += changeLayoutButton_Click;
            changeLayoutButton2.Click += changeLayoutButton_Click;
            changeLayoutButton3.Click += changeLayoutButton_Click;
            changeLayoutButton4.Click += changeLayoutButton_Click;
            refreshFavourtiesButton.Click += refreshFavourtiesButton_Click;
            searchPictureBox.Click += searchPictureBox_Click;

            // Configure the autocomplete helper.
            autocompleteDialog = new AutocompleteDialog { ShowInTaskbar = false };
            // Closing the dialog is how a chosen suggestion comes back: the VisibleChanged handler
            // runs a search when Return closed it with an item selected.
            autocompleteDialog.VisibleChanged += autocompleteDialog_VisibleChanged;

            // Focus returning to the search box hides the drop-down unless blockAutocompleteHide
            // is set.
            cloudSearchTextBox.GotFocus += cloudSearchTextBox_GotFocus;

            // Each list has its own wrapper so SelectedNodeChangedEvent knows which list to read;
            // generics selections do not update the details panel.
            searchResultsTreeList.selectedNodeChangedEvent += searchResultsTreeList_selectedNodeChangedEvent;
            favouritesTreeList.selectedNodeChangedEvent += favouritesTreeList_selectedNodeChangedEvent;
            suggestionsTreeList.selectedNodeChangedEvent += suggestionsTreeList_selectedNodeChangedEvent;
            genericsTreeList.selectedNodeChangedEvent += genericsTreeList_selectedNodeChangedEvent;

            // Tab switches reload the details panel for that tab's list and start the deferred
            // favourites and generics loads.
            componentTabControl.SelectedTabChanged += componentSelectTabControl_SelectedTabChanged;

            // Configure and force off the timer at construction time.
            autocompleteTimer = new System.Timers.Timer();
            // Stopped explicitly so nothing fires before the first keystroke.
            autocompleteTimer.Stop();
            // A 700 ms debounce: each keystroke stops and restarts the timer, so typing five
            // characters with gaps under 700 ms produces one lookup 700 ms after the last key.
            autocompleteTimer.Interval = 700;
            // AutoReset false makes each Start fire Elapsed once; OnAutocompleteTimer stops it
            // again as well.
            autocompleteTimer.AutoReset = false;
            autocompleteTimer.Elapsed += OnAutocompleteTimer;

            // Add panel configurations.
            mainPanelSplitter.SplitterMoved += mainPanelSplitter_SplitterMoved;
            // Entries must exist before the ManagePanelVisibility calls below, which look each
            // list up here and do nothing for a list that is not registered.
            panelConfigurations.Add(new Tuple<Panel, AlnevioTreeList, Label, string, string>(searchResultsContentPanel, searchResultsTreeList, searchInstructionLabel, "Enter a description or part number in the text box above to search", "No search results found"));
            panelConfigurations.Add(new Tuple<Panel, AlnevioTreeList, Label, string, string>(suggestionsContentPanel, suggestionsTreeList, suggestionsInstructionLabel, "Loading suggestions...", "No suggestions found"));
            panelConfigurations.Add(new Tuple<Panel, AlnevioTreeList, Label, string, string>(favouritesContentPanel, favouritesTreeList, favouritesInstructionLabel, "Loading favorites...", "No favorites found"));
            panelConfigurations.Add(new Tuple<Panel, AlnevioTreeList, Label, string, string>(genericsContentPanel, genericsTreeList, genericsInstructionLabel, "Loading generics...", "No generics found"));
            
            // Visibility and configuration.
            ManagePanelVisibility(searchResultsTreeList);
            // Each list starts out showing its instruction label, or the services-unavailable text
            // if the cloud is not connected at this point.
            ManagePanelVisibility(favouritesTreeList);
            ManagePanelVisibility(suggestionsTreeList);
            ManagePanelVisibility(genericsTreeList);

            // On load handling.
            Load += CloudSearchNavigator_Load;

            // Called last so callbacks can only arrive once the panels and lists they update
            // exist; being an override, it runs the base subscriptions first.
            SubscribeToEvents();
        }
        #endregion

        #region Configuration
        /// <summary>
        /// Sets the shared vault identifiers for all navigators; call it before favourites load, as
        /// PopulateFavourites reads privateVaultGUID.
        /// </summary>
        public static void ConfigureVaultSettings(string initContentVaultGUID, string initPrivateVaultGUID)
        {
            contentVaultGUID = initContentVaultGUID;
            privateVaultGUID = initPrivateVaultGUID;
        }
        #endregion

        #region Panel Management
        /// <summary>
        /// The host owns the stored layout: ManageLayout reads and writes it through these
        /// delegates, and the splitter handler, which may be null, receives forwarded SplitterMoved
        /// events.
        /// </summary>
        public void ConfigurePanelLayoutHandlers(Func<bool> getPanelLayoutMethod, Action<bool> setPanelLayoutMethod, SplitterEventHandler splitterMovedHandlerMethod = null)
        {
            getPanelLayout = getPanelLayoutMethod;
            setPanelLayout = setPanelLayoutMethod;
            splitterMovedHandler = splitterMovedHandlerMethod;
        }

        public void InitialiseVisuals()
        {
            // Configure the initial size.
            componentDetailsPanel.Height = AlnevioPreferences.SearchPeripheralPanelHeight;
            // Sets the details panel height from the stored preference and puts the
            // select-a-component prompt in it.
            cloudComponentDetails.ShowSelectComponentInstruction();
        }
        #endregion

        #region Image Columns
        /// <summary>
        /// Supplies the search list's image columns: one named column paired with the callback that
        /// picks its icon per row.
        /// </summary>
        List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>> GetImageColumnDefintions()
        {
            var result = new List<Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>>();

            result.Add(new Tuple<AlnevioNTreeListImageColumn, AlnevioTreeList.GetImageForImageColumnDelegate>(new AlnevioNTreeListImageColumn(searchResultsTreeList) { Name = "altiumVaultContentPresentColumn" }, GetAltiumVaultComponentExistsImage));

            return result;
        }

        /// <summary>
        /// Returns the component's own vault-presence image for cloud component rows, which include
        /// parametrics rows since that type derives from the cloud component type, and a
        /// transparent image for any other row so the cell stays blank.
        /// </summary>
        Image GetAltiumVaultComponentExistsImage(AtomicObject atomicObject)
        {
            if (atomicObject.GetType().IsTypeDerivedFromType(typeof(CloudManufacturerComponentObject)))
            {
                return ((CloudManufacturerComponentObject)atomicObject).GetAltiumVaultComponentExistsImage();
            }

            return ImageLibrary.transparent16;
        }
        #endregion

        #region Instruction Logic
        /// <summary>
        /// Shows either the tree list or its instruction label inside the list's content panel,
        /// never both, by removing one and adding the other. Disconnection wins over the flags and
        /// gives the label the services-unavailable text. With showInstruction true the label shows
        /// Item4, or Item5 when showNoResults is also true; with it false the list replaces the
        /// label. For example, no cached favourites pass true, true and show the no-favorites text,
        /// while cached favourites that produced no rows pass true, false and keep the loading
        /// text.
        /// </summary>
        private void ManagePanelVisibility(AlnevioTreeList treeList, bool showInstruction = true, bool showNoResults = false)
        {
            // Lists not registered in panelConfigurations are ignored.
            if (panelConfigurations.Any(x => x.Item2 == treeList))
            {
                var panelConfiguration = panelConfigurations.First(x => x.Item2 == treeList);

                // Checked on every call, so a connection lost since construction shows the
                // unavailable text even when results were asked for.
                if (!CloudConnector.IsCloudConnected())
                {
                    panelConfiguration.Item1.Controls.RemoveIfExists(panelConfiguration.Item2);
                    panelConfiguration.Item1.Controls.AddIfNotExists(panelConfiguration.Item3);
                    panelConfiguration.Item3.Text = "Alnevio Services Unavailable";
                    return;
                }

                if (showInstruction)
                {
                    panelConfiguration.Item1.Controls.RemoveIfExists(panelConfiguration.Item2);
                    panelConfiguration.Item1.Controls.AddIfNotExists(panelConfiguration.Item3);
                    panelConfiguration.Item3.Text = panelConfiguration.Item4;
                    if (showNoResults) { panelConfiguration.Item3.Text = panelConfiguration.Item5; }
                }
                else
                {
                    panelConfiguration.Item1.Controls.RemoveIfExists(panelConfiguration.Item3);
                    panelConfiguration.Item1.Controls.AddIfNotExists(panelConfiguration.Item2);
                }
            }
        }

        /// <summary>
        /// Connection status callbacks may come from another thread; BeginInvoke queues the update
        /// on the UI thread and returns without waiting for it.
        /// </summary>
        private void ManagePanelsOnConnectionChangeThreadSafe()
        {
            // Delegate to the UI thread if necessary.
            if (InvokeRequired)
            {
                BeginInvoke(WinUIGlobalLibrary.CreateMethodInvoker(() => { ManagePanelsOnConnectionChange(); }));
                return;
            }

            ManagePanelsOnConnectionChange();
        }

        /// <summary>
        /// Only rewrites label text and swaps no controls, so a panel already showing its list
        /// keeps it, and a reconnect restores the instruction text even where a no-results text had
        /// been shown.
        /// </summary>
        private void ManagePanelsOnConnectionChange()
        {
            var serviceState = ConnectionManager.GetAlnevioServicesConnectionState();

            foreach (var panelConfiguration in panelConfigurations)
            {
                if (serviceState == ServiceConnectionObject.E_ConnectionState.connected) { panelConfiguration.Item3.Text = panelConfiguration.Item4; }
                else { panelConfiguration.Item3.Text = "Alnevio Services Unavailable"; }
            }
        }
        #endregion

        #region Search Text Box Key Handling
        /// <summary>
        /// Escape and Return are consumed so the text box neither beeps nor inserts them; Down
        /// opens the suggestions if needed and moves focus into the dialog.
        /// </summary>
        private void CloudSearchTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                HideAutocomplete();

                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            if (e.KeyCode == Keys.Return)
            {
                HideAutocomplete();
                // Return always searches from the first result with a page of 20; the text is
                // trimmed, so the three-character minimum counts only the inner text.
                SearchManufacturerComponentInCloudByDescription(cloudSearchTextBox.Text.Trim(), 0, 20);

                e.Handled = true;
                e.SuppressKeyPress = true;
                return;
            }

            if (e.KeyCode == Keys.Down)
            {
                if (!autocompleteDialog.Visible)
                {
                    // A hidden dialog is shown only when SuggestionSearch finds matches; focus
                    // then moves to the dialog and its first item is selected whether or not it
                    // was shown.
                    if (autocompleteDialog.SuggestionSearch(cloudSearchTextBox.Text)) { ShowAutocomplete(); }
                }
                autocompleteDialog.Focus();
                autocompleteDialog.SelectFirstItem();
            }
        }
        #endregion

        #region Component Searching
        /// <summary>
        /// Searches the cloud by descriptive keyword query, and displays the results in the list of search results, selecting the first result if there is one.
        /// If there are no results, the user is informed and the list is left as it was.
        /// </summary>
        public void SearchManufacturerComponentInCloudByDescription(string searchDescription, int start = 0, int limit = 20)
        {
            // The busy state is set before the try and cleared after the catch, so it ends whether
            // the search succeeds, finds nothing or throws.
            WinUIGlobalLibrary.AlnevioBusy();

            try
            {
                // Check if we're actually connected.
                if (CloudConnector.IsCloudConnectedAttemptReconnect())
                {
                    // Make sure the search description is 3 characters or more.
                    if (searchDescription.Length < 3)
                    {
                        // For example, '  ab ' arrives trimmed as 'ab', length 2, so no API call
                        // is made and the results list stays as it was.
                        AlnevioMessageBox.Show("Please specify a search term of 3 characters or more.", "Invalid Search Term", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Update the text box without triggering autocomplete.
                        if (cloudSearchTextBox.Text != searchDescription)
                        {
                            // Blocking around the assignment keeps the synchronous TextChanged
                            // from scheduling a suggestion lookup for text that is already being
                            // searched; the write happens only when the given text differs from
                            // the box, such as a trimmed value or a call from outside.
                            blockAutocomplete = true;
                            cloudSearchTextBox.Text = searchDescription;
                            blockAutocomplete = false;
                        }

                        // Reset peripheral panels.
                        cloudComponentDetails.ClearPeripheralPanels();

                        // Execute the search.
                        cloudManufacturerComponentObjects = apiLibrary.GetManufacturerComponentsByDescriptiveSearchForAltiumByVault(searchDescription, start, limit);

                        // Initialise the component parameter lists.
                        cloudManufacturerComponentParametricsObjects = null;

                        // A zero count leaves the parametrics list null, which produces the
                        // no-results message below without clearing the tree list; a null
                        // component list throws here and is reported as a soft exception.
                        if (cloudManufacturerComponentObjects.Count > 0)
                        {
                            // Parametrics wrappers are built before the component list is
                            // reversed, and the rows added to the tree come from the wrapper list,
                            // not from cloudManufacturerComponentObjects.
                            cloudManufacturerComponentParametricsObjects = CloudManufacturerComponentParametricsObject.CreateCloudManufacturerComponentParametricsObjects(cloudManufacturerComponentObjects);

                            // Create the datasource.
                            cloudManufacturerComponentParametricsDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition);

                            // Reverse the order of the components so that custom parameters appear first, placing the primary ones
                            // at the end.
                            cloudManufacturerComponentObjects.Reverse();

                            // Create the simple configuration.
                            var dataSourceRenditionDictionary = new Dictionary<Type, List<DataSourceRendition>>();
                            // Columns are rebuilt on every successful search from a fresh
                            // rendition, keyed by the parametrics type that the rows use.
                            dataSourceRenditionDictionary.Add(typeof(CloudManufacturerComponentParametricsObject), cloudManufacturerComponentParametricsDataSourceRendition);

                            searchResultsTreeList.CreateListColumns(dataSourceRenditionDictionary, false, GetType(), false, false, "", true);
                            searchResultsTreeList.ConfigureColumnHeaders(typeof(CloudManufacturerComponentParametricsObject));
                        }

                        // Update the UI.
                        if (cloudManufacturerComponentParametricsObjects != null) { DisplayMatrixSearchResults(); }
                        else { AlnevioMessageBox.Show("Search term did not return any results.\n\nPlease modify the search term and try again.", "No Results", MessageBoxButtons.OK, MessageBoxIcon.Information); }
                    }
                }
                else
                {
                    // With no connection the search list is put back behind its label, which
                    // ManagePanelVisibility fills with the unavailable text, before the message
                    // appears.
                    ManagePanelVisibility(searchResultsTreeList);
                    WinUIGlobalLibrary.ShowAlnevioServicesUnavailableMessage();
                }
            }
            catch (Exception exception) { ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SEARCHING_CLOUD_BY_DESCRIPTION, associatedException = exception }); }

            WinUIGlobalLibrary.AlnevioIdle();
        }

        /// <summary>
        /// Replaces the search list's rows with the stored parametrics objects, filtered by
        /// evalKitSearchResultStatus, selects the first row and shows the list in place of its
        /// label. A null list only clears the rows and leaves the panel as it was.
        /// </summary>
        private void DisplayMatrixSearchResults()
        {
            // Clear up the UI.
            searchResultsTreeList.ClearAllNodes();

            // Execute the data.
            if (cloudManufacturerComponentParametricsObjects != null)
            {

                // Add the component parametrics objects to the tree list.
                foreach (var cloudManufacturerComponentParametricsObject in cloudManufacturerComponentParametricsObjects)
                {
                    // Since && binds tighter than ||, a row is kept when it is a kit and only kits
                    // are wanted, when it is not a kit and kits are excluded, or in every case
                    // under include_evaluation_kits; for example, under exclude a kit row fails
                    // all three tests and is skipped.
                    if (cloudManufacturerComponentParametricsObject.IsEvaluationKit.Value && evalKitSearchResultStatus == E_EvalKitSearchResultStatus.evaluation_kits_only ||
                        !cloudManufacturerComponentParametricsObject.IsEvaluationKit.Value && evalKitSearchResultStatus == E_EvalKitSearchResultStatus.exclude_evaluation_kits ||
                        evalKitSearchResultStatus == E_EvalKitSearchResultStatus.include_evaluation_kits)
                    {
                        // Rows are added one at a time, each with the shared rendition, so only
                        // rows that passed the filter reach the list.
                        searchResultsTreeList.AddAtomicObjects(new List<CloudManufacturerComponentParametricsObject> { cloudManufacturerComponentParametricsObject } , cloudManufacturerComponentParametricsDataSourceRendition);
                    }
                }

                // Present the UI for the first search node (if we found some).
                if (searchResultsTreeList.Nodes.Count > 0) { searchResultsTreeList.Nodes[0].Selected = true; }

                // Finally, show the columns we have and hide everything else.
                ManagePanelVisibility(searchResultsTreeList, false);
            }
        }
        #endregion

        #region Filter Configuration
        /// <summary>
        /// Keeps the details control on the same filter configuration object as the base navigator.
        /// </summary>
        public override void ConfigureSelectedFilter()
        {
            cloudComponentDetails.SetFilterConfigurationObject(filterConfigurationObject);
        }

        /// <summary>
        /// Repopulates the supply chain when there has been a model change or updated data.
        /// </summary>
        public void RepopulateSupplyChainInformation()
        {
            // Refreshes supply chain data for the last selected component; this method is the
            // repopulate callback given to InitialiseNavigator.
            cloudComponentDetails.PopulateSupplyChainInformation(lastSelectedCloudManufacturerComponentObject, false);
        }
        #endregion

        #region Autocomplete Handling

        /// <summary>
        /// Shows the Autocomplete dialog using the dialog's set parameters and dimensions.
        /// </summary>
        void ShowAutocomplete()
        {
            // Position and size are set only when the dialog is hidden, so an open dialog keeps
            // its place while its results update.
            if (autocompleteDialog.Visible == false)
            {
                // The text box location is in searchGrouper's coordinates, so the grouper's
                // PointToScreen maps it; adding 21, the text box height set in the designer, puts
                // the dialog just below, e.g. a box at (8, 37) gives (8, 58) before conversion.
                autocompleteDialog.Location = searchGrouper.PointToScreen(new System.Drawing.Point(cloudSearchTextBox.Location.X, cloudSearchTextBox.Location.Y + 21));
                // Same width as the text box with a fixed height of 100 pixels.
                autocompleteDialog.Size = new System.Drawing.Size(cloudSearchTextBox.Width, 100);
                autocompleteDialog.Show(this);
            }
        }

        /// <summary>
        /// Hides the Autocomplete dialog unless hiding is currently blocked, and stops any pending autocomplete.
        /// </summary>
        void HideAutocomplete()
        {
            // The timer is stopped even when hiding is blocked, so a lookup that has not fired yet
            // is cancelled on Escape, Return or a refocus.
            autocompleteTimer.Stop();
            if (autocompleteDialog.Visible == true && blockAutocompleteHide == false)
            {
                autocompleteDialog.Hide();
            }
        }
        #endregion

        #region Panel Population and Reconfiguration
        /// <summary>
        /// Loads the cached favourite ids, fetches their cloud components, attaches the private
        /// vault identifiers mapped to each id and fills the favourites list. It is also the
        /// favourites-refreshed callback registered in SubscribeToEvents, and the busy state
        /// brackets it like the search.
        /// </summary>
        private void PopulateFavourites()
        {
            WinUIGlobalLibrary.AlnevioBusy();

            try
            {
                // Create a control variable to check whether the favorites were populated or not.
                var success = false;

                // Clear the node before we start.
                favouritesTreeList.ClearAllNodes();

                // Get the cached favourites.
                var cachedFavouritesList = favouritesLibrary.GetCachedFavourites();

                // An empty cache skips the API and leaves success false, so the panel shows the
                // no-favorites text.
                if (cachedFavouritesList.Count > 0)
                {
                    // At this point we should retrieve cloud objects for each favourite including private vault objects.
                    cloudFavouritesManufacturerComponentObjects = apiLibrary.GetManufacturerComponentsById(cachedFavouritesList, null, CloudManufacturerComponentParametricsObject.ConfigureDataSources);

                    // Maps a favourite's ComponentID to its private vault component identifiers;
                    // ids missing from the map get no private vault entries.
                    var cachedFavouriteToPrivateVaultMappings =  favouritesLibrary.GetCachedFavouriteToPrivateVaultMappings();
                    
                    // Populate the cloud objects with associated private vault components.
                    // We add string identifiers rather than atomic vault component objects as we require source and path information (in addition to just the GUID) to enable downloading.
                    foreach (var cloudFavouritesManufacturerComponentObject in cloudFavouritesManufacturerComponentObjects)
                    {
                        // Check whether there are any associated vault components and if so, append these to the component.
                        if (cachedFavouriteToPrivateVaultMappings.ContainsKey(cloudFavouritesManufacturerComponentObject.ComponentID.Value))
                        {
                            // Each identifier is attached together with the static
                            // privateVaultGUID; a component that gets entries here later receives
                            // the private vault place command on right-click.
                            cachedFavouriteToPrivateVaultMappings[cloudFavouritesManufacturerComponentObject.ComponentID.Value].ToList().ForEach(x => cloudFavouritesManufacturerComponentObject.AddAssociatedAltiumPrivateVaultComponent(privateVaultGUID, x));
                        }
                    }

                    // Initialise the component parameter lists.
                    cloudFavouritesManufacturerComponentParametricsObjects = null;

                    // Create the simple configuration.
                    if (cloudFavouritesManufacturerComponentObjects.Count > 0)
                    {
                        // Wrappers are built only from a non-empty component list, so the null
                        // check below also covers an API call that returned no components.
                        cloudFavouritesManufacturerComponentParametricsObjects = CloudManufacturerComponentParametricsObject.CreateCloudManufacturerComponentParametricsObjects(cloudFavouritesManufacturerComponentObjects);
                    }

                    // With at least one parametrics row the list gets fresh columns, all rows at
                    // once and a first-row selection, and success becomes true so the list
                    // replaces its label.
                    if (cloudFavouritesManufacturerComponentParametricsObjects != null && cloudFavouritesManufacturerComponentParametricsObjects.Count > 0)
                    {
                        // Create the datasource.
                        cloudFavouritesManufacturerComponentParametricsDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition);

                        // Create the simple configuration.
                        var dataSourceRenditionDictionary = new Dictionary<Type, List<DataSourceRendition>>();
                        dataSourceRenditionDictionary.Add(typeof(CloudManufacturerComponentParametricsObject), cloudFavouritesManufacturerComponentParametricsDataSourceRendition);

                        favouritesTreeList.CreateListColumns(dataSourceRenditionDictionary, false, GetType(), false, false, "", true);
                        favouritesTreeList.ConfigureColumnHeaders(typeof(CloudManufacturerComponentParametricsObject));

                        // Populate the favourites.
                        favouritesTreeList.AddAtomicObjects(cloudFavouritesManufacturerComponentParametricsObjects, cloudFavouritesManufacturerComponentParametricsDataSourceRendition);

                        // Ensure the favourites display is correct
                        favouritesTreeList.Nodes[0].Selected = true;

                        // Update the success variable.
                        success = true;
                    }
                }

                // Reached only when nothing above threw; an exception skips this call, so the
                // panel keeps whatever it showed before.
                ManagePanelVisibility(favouritesTreeList, !success, cachedFavouritesList.Count == 0);
            }
            catch (Exception exception) { ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_POPULATING_FAVOURITES, associatedException = exception }); }

            WinUIGlobalLibrary.AlnevioIdle();
        }

        /// <summary>
        /// Fills the suggestions list from wrappers and renditions supplied by the caller. The
        /// parameter names shadow the search fields of the same names, so this method reads and
        /// changes none of the stored search results.
        /// </summary>
        public void PopulateSuggestions(List<CloudManufacturerComponentParametricsObject> cloudManufacturerComponentParametricsObjects, List<DataSourceRendition> cloudManufacturerComponentDataSourceRendition)
        {
            WinUIGlobalLibrary.AlnevioBusy();

            try
            {
                // Create a control variable to check whether suggestion lookup was successfull or not.
                var success = false;

                // Reset peripheral panels.
                cloudComponentDetails.ClearPeripheralPanels();

                // Null or empty input skips population and leads to the no-suggestions text.
                if (cloudManufacturerComponentParametricsObjects != null && cloudManufacturerComponentParametricsObjects.Count > 0)
                {
                    // Populate the parameter panel with suggestions data.
                    var dataSourceRenditionDictionary = new Dictionary<Type, List<DataSourceRendition>>();

                    // Make oure the suggested component column is shown.
                    cloudManufacturerComponentDataSourceRendition[14].ShowInView();
                    // The rendition at index 14 is made visible before columns are created, so the
                    // list must hold at least 15 renditions; a shorter list throws and the
                    // exception is reported as a soft exception.
                    dataSourceRenditionDictionary.Add(typeof(CloudManufacturerComponentParametricsObject), cloudManufacturerComponentDataSourceRendition);

                    // Clear up the UI.
                    suggestionsTreeList.ClearAllNodes();

                    // Old rows are cleared and columns rebuilt from the caller's renditions on
                    // every call.
                    suggestionsTreeList.CreateListColumns(dataSourceRenditionDictionary, false, GetType(), false, false, "", true);
                    suggestionsTreeList.ConfigureColumnHeaders(typeof(CloudManufacturerComponentParametricsObject));

                    suggestionsTreeList.AddAtomicObjects(cloudManufacturerComponentParametricsObjects, cloudManufacturerComponentDataSourceRendition);

                    // Ensure the suggetions display is correct
                    suggestionsTreeList.Nodes[0].Selected = true;

                    // Update the success variable.
                    success = true;
                }

                // On success the list replaces the label; otherwise the input was null or empty,
                // which is exactly when the no-suggestions text is chosen.
                ManagePanelVisibility(suggestionsTreeList, !success, cloudManufacturerComponentParametricsObjects == null || cloudManufacturerComponentParametricsObjects.Count == 0);
            }
            catch (Exception exception) { ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_POPULATING_SUGGESTIONS, associatedException = exception }); }

            WinUIGlobalLibrary.AlnevioIdle();
        }

        /// <summary>
        /// Loads the content vault generics into a one-column Description list on the first
        /// successful call; later calls do nothing, while an empty result leaves the flag false so
        /// the next tab visit tries again.
        /// </summary>
        public void PopulateGenerics()
        {
            WinUIGlobalLibrary.AlnevioBusy();

            // The busy state surrounds the whole check, so even a call that does nothing toggles
            // it; an empty result shows the instruction text rather than a no-results text because
            // showNoResults is left false.
            try
            {
                // Check if we haven't already successfully populated the generics.
                if (!genericsPopulatedSuccessfully)
                {
                    // Reset peripheral panels.
                    cloudComponentDetails.ClearPeripheralPanels();

                    // Execute the search.
                    var vaultGenericObjects = vaultContent.GetContentVaultGenerics();

                    // If we have results, populate.
                    if (vaultGenericObjects.Count > 0)
                    {
                        // Clear up the UI.
                        genericsTreeList.ClearAllNodes();

                        // Create the simple configuration.
                        genericsTreeList.CreateSimpleConfiguration<GenericVaultComponentObject>("Description");

                        // Add the generic objects to the tree list.
                        genericsTreeList.AddAtomicObjects(vaultGenericObjects);

                        // Ensure the generics display is correct
                        genericsTreeList.Nodes[0].Selected = true;

                        // Mark the population as complete.
                        genericsPopulatedSuccessfully = true;
                    }
                    
                    // Show the columns we have and hide everything else.
                    ManagePanelVisibility(genericsTreeList, vaultGenericObjects.Count == 0);
                }
            }
            catch (Exception exception) { ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_POPULATING_GENERIC_COMPONENTS, associatedException = exception }); }

            WinUIGlobalLibrary.AlnevioIdle();
        }

        /// <summary>
        /// Removes the generics tab.
        /// </summary>
        public void DisableGenericsTab()
        {
            // RemoveIfExists makes repeated calls do nothing once the page is gone.
            componentTabControl.Controls.RemoveIfExists(genericsTabPage);
        }

        /// <summary>
        /// Removes the suggestions tab.
        /// </summary>
        public void DisableSuggestionsTab()
        {
            componentTabControl.Controls.RemoveIfExists(suggestionsTabPage);
        }

        /// <summary>
        /// Switch focus to the suggestions tab.
        /// </summary>
        public void FocusSuggestionsTab()
        {
            componentTabControl.SelectedTab = suggestionsTabPage;
        }

        /// <summary>
        /// Swithces back to the search tab.
        /// </summary>
        public void FocusSearchTab()
        {
            componentTabControl.SelectedTab = searchTabPage;
        }
        
        /// <summary>
        /// Locks the layout so the control displays horizontally.  Used for altium provider window where vertical isn't preferable.
        /// </summary>
        public void LockLayout()
        {
            // With enableManageLayout false the Force methods do nothing and all four layout
            // buttons are hidden, so the current dock stays; ManageLayout may still pass that dock
            // to setPanelLayout.
            enableManageLayout = false;
            changeLayoutButton.Visible = false;
            changeLayoutButton2.Visible = false;
            changeLayoutButton3.Visible = false;
            changeLayoutButton4.Visible = false;
        }
        #endregion

        #region Selected Node Changed Events
        private void searchResultsTreeList_selectedNodeChangedEvent()
        {
            SelectedNodeChangedEvent(searchResultsTreeList);
        }

        private void favouritesTreeList_selectedNodeChangedEvent()
        {
            SelectedNodeChangedEvent(favouritesTreeList);
        }

        private void suggestionsTreeList_selectedNodeChangedEvent()
        {
            SelectedNodeChangedEvent(suggestionsTreeList);
        }

        private void genericsTreeList_selectedNodeChangedEvent()
        {
            
        }

        /// <summary>
        /// Handler for a selected node changing in any of the nodes.
        /// </summary>
        void SelectedNodeChangedEvent(AlnevioTreeList treeList)
        {
            // Clearing and showing the prompt first means a selection with no cloud component, or
            // no selection at all, leaves the panel with just the prompt.
            WinUIGlobalLibrary.AlnevioBusy();

            // Reset peripheral panels.
            cloudComponentDetails.ClearPeripheralPanels();
            cloudComponentDetails.ShowSelectComponentInstruction();

            // The current selected component will be from the parametrics object as this is what contains cloud manufacturer parameter information (i.e. parameters that are not listed in the selected vault atomic object).
            var cloudManufacturerComponentParametricsObject = treeList.GetSelectedObject<CloudManufacturerComponentParametricsObject>();

            // Only parametrics rows reach the details panel; because the parametrics type derives
            // from the cloud component type, the row is stored directly as the last selection.
            if (cloudManufacturerComponentParametricsObject != null)
            {
                lastSelectedCloudManufacturerComponentObject = cloudManufacturerComponentParametricsObject;
                cloudComponentDetails.PopulateSelectedTab(lastSelectedCloudManufacturerComponentObject);
            }

            WinUIGlobalLibrary.AlnevioIdle();
        }
        #endregion

        #region UI Events
        private void CloudSearchNavigator_Load(object sender, EventArgs e)
        {
            // On load the layout comes from the host's stored preference instead of being toggled;
            // without delegates nothing happens.
            ManageLayout(forceLayout: true);
        }

        private void mainPanelSplitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            // Forwarded only when the host supplied a handler.
            if (splitterMovedHandler != null) { splitterMovedHandler(sender, e); }
        }

        private void componentSelectTabControl_SelectedTabChanged(object sender, EventArgs e)
        {
            // The guard drops repeated notifications for the tab that is already current.
            if (lastSelectedTabPage != componentTabControl.SelectedTab)
            {
                // If we've selected the component search panel, select the node after the fact - just reload whatever was there before.
                if (componentTabControl.SelectedTab == searchTabPage) { SelectedNodeChangedEvent(searchResultsTreeList); }

                // Same for favourites.
                else if (componentTabControl.SelectedTab == favouritesTabPage)
                {
                    // The flag is set before loading, so this first-visit load runs once even if
                    // it fails.
                    if (!favouritesInitialised)
                    {
                        favouritesInitialised = true;
                        PopulateFavourites();
                    }

                    // Runs after the load so the details panel shows the favourite that the load
                    // selected.
                    SelectedNodeChangedEvent(favouritesTreeList);
                }

                // Same for suggestions.
                else if (componentTabControl.SelectedTab == suggestionsTabPage) { SelectedNodeChangedEvent(suggestionsTreeList); }

                // Finally, handle the generics tab.
                else if (componentTabControl.SelectedTab == genericsTabPage) { PopulateGenerics(); }

                // Update our state.
                lastSelectedTabPage = componentTabControl.SelectedTab;
            }
        }

        #region Context Menu Handling
        /// <summary>
        /// Builds the right-click menu for the row under the cursor in whichever list raised the
        /// event. The base handler runs first and may fill its own menu; this one is built only
        /// when that menu has no commands. The commands chosen depend on the row type, the vault
        /// links on the component, vault connection state and favourite status.
        /// </summary>
        protected override void treeList_MouseUp(object sender, MouseEventArgs e)
        {
            // Execute the base behaviour.
            base.treeList_MouseUp(sender, e);

            // We need to validate that the right button was pressed.
            if (e.Button == MouseButtons.Right)
            {
                // Firstly, clear the context menu from the previous run.
                searchNavigatorContextMenu.Commands.Clear();
                // Commands are cleared on every right click before the base menu is checked, so
                // stale commands never carry over.
                if (alnevioContextMenu.Commands.Count == 0)
                {
                    // Get the selected node and the selected altium object by searching first.
                    searchNavigatorContextMenu.associatedTreeList = (AlnevioTreeList)sender;
                    // The hit test on the click point means right-clicking empty space below the
                    // rows opens no menu; the node is then selected so the command handler can
                    // read it as the selection.
                    if (searchNavigatorContextMenu.associatedTreeList.notifyTreeListNode != null && searchNavigatorContextMenu.associatedTreeList.Nodes.NodeHitTest(e.Location))
                    {
                        // Mark the node as selected.
                        searchNavigatorContextMenu.associatedTreeList.notifyTreeListNode.Selected = true;

                        // Retrieve the selected object.
                        selectedAtomicObject = searchNavigatorContextMenu.associatedTreeList.notifyTreeListNode.associatedAtomicObject;
                        // A row with no associated object gets no menu.
                        if (selectedAtomicObject != null)
                        {
                            // Check if we actually have any associated components - and determine how to display these. If we have some - add the commands. Firstly, we check for private vault components and if present, we assume
                            // that the component is also present in the content vault (since a condition for acquisition as a private vault component is that the component is first acquired to the content vault)..
                            if (selectedAtomicObject.GetType().IsTypeDerivedFromType(typeof(CloudManufacturerComponentObject)))
                            {
                                // Best case scenario is the part is a private vault component.
                                if (((CloudManufacturerComponentObject)selectedAtomicObject).associatedPrivateAltiumVaultComponents.Count > 0)
                                {
                                    // A part linked to the private vault is offered for placement
                                    // only when that vault connects without a forced attempt or
                                    // error dialog; otherwise no place command is added and the
                                    // content vault is not tried.
                                    if (PrivateVaultConenctor.IsVaultConnectedAttemptConnect(forceConnectAttempt: false, reportConnectionError: false))
                                    {
                                        searchNavigatorContextMenu.Commands.Add(placePrivateVaultComponentCommand);
                                    }
                                }
                                // If not we check that the component exists in the content library. In this case we have to acquire it.
                                else if (((CloudManufacturerComponentObject)selectedAtomicObject).associatedAltiumVaultComponents.Count > 0)
                                {
                                    // Handle opened/closed logic (attempt connect for private vault closed case).
                                    if (PrivateVaultConenctor.IsVaultConnectedAttemptConnect(forceConnectAttempt: false, reportConnectionError: false))
                                    {
                                        // Content vault parts are acquired into the private vault
                                        // when it is reachable and placed straight from the
                                        // content vault otherwise; with neither reachable no
                                        // placement command appears.
                                        searchNavigatorContextMenu.Commands.Add(acquireAndPlaceComponentCommand);
                                    }
                                    else if (ContentVaultConnector.IsVaultConnectedAttemptConnect(forceConnectAttempt: false, reportConnectionError: false))
                                    {
                                        searchNavigatorContextMenu.Commands.Add(placeContentVaultComponentCommand);
                                    }
                                }

                                // Add/Remove to/from favourites
                                if (!favouritesLibrary.IsFavourite(((CloudManufacturerComponentObject)selectedAtomicObject).ComponentID.Value))
                                {
                                    // Favourite state is looked up by ComponentID each time the
                                    // menu opens, so it reflects additions and removals made
                                    // through this menu.
                                    searchNavigatorContextMenu.Commands.Add(addToFavouritesCommand);
                                }
                                else
                                {
                                    searchNavigatorContextMenu.Commands.Add(removeFromFavouritesCommand);
                                }

                                // Add the web component command.
                                searchNavigatorContextMenu.Commands.Add(jumpToWebComponentCommand);
                                
                                // Handle generic copy text configuration.
                                searchNavigatorContextMenu.associatedTreeList.CreateTextCopyMenuItems(searchNavigatorContextMenu);
                                // Copy entries for the clicked list are appended last, then the
                                // menu opens at the cursor's screen position.
                                searchNavigatorContextMenu.Show(Control.MousePosition);
                            }

                            // Generic vault component objects are special since they don't derive from cloud component objects.
                            if (selectedAtomicObject.GetType().IsTypeDerivedFromType(typeof(GenericVaultComponentObject)) && ContentVaultConnector.IsVaultConnectedAttemptConnect(forceConnectAttempt : false, reportConnectionError: false))
                            {
                                // Generic rows get only the content vault place command, and only
                                // when the content vault connects; the cloud branch above does not
                                // apply to them.
                                searchNavigatorContextMenu.Commands.Add(placeContentVaultComponentCommand);
                                searchNavigatorContextMenu.Show(Control.MousePosition);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches a clicked command by reference against the stored command objects, using the
        /// current selection of the list that opened the menu. Cloud rows go to vault placement,
        /// favourites or the browser, with any other command treated as a copy entry; generic rows
        /// answer only the content vault place command.
        /// </summary>
        private void componentContextMenu_CommandClick(object sender, CommandEventArgs e)
        {
            try
            {
                // Execute a command to place a component in schematic.
                var cloudManufacturerComponentObject = searchNavigatorContextMenu.associatedTreeList.GetSelectedObject<CloudManufacturerComponentObject>();
                // The cloud lookup is tried first; a generic row yields null here and falls
                // through to the else branch.
                if (cloudManufacturerComponentObject != null)
                {
                    if (e.Command == placePrivateVaultComponentCommand)
                    {
                        vaultAcquisition.PlacePrivateVaultComponent(cloudManufacturerComponentObject);
                    }
                    else if (e.Command == placeContentVaultComponentCommand)
                    {
                        vaultAcquisition.PlaceContentVaultComponent(cloudManufacturerComponentObject);
                    }
                    else if (e.Command == acquireAndPlaceComponentCommand)
                    {
                        vaultAcquisition.AcquireAndPlaceVaultComponent(cloudManufacturerComponentObject);
                    }
                    else if (e.Command == addToFavouritesCommand)
                    {
                        // Favourites are written to and removed from the list named default, the
                        // same list the refresh button refreshes.
                        favouritesLibrary.CreateFavourite(cloudManufacturerComponentObject.ComponentID.Value, "default");
                    }
                    else if (e.Command == removeFromFavouritesCommand)
                    {
                        favouritesLibrary.DeleteFavourite(cloudManufacturerComponentObject.ComponentID.Value, "default");
                    }
                    else if (e.Command == jumpToWebComponentCommand)
                    {
                        // An empty page URL opens nothing.
                        if (cloudManufacturerComponentObject.ComponentPageURL != string.Empty) { WinUIGlobalLibrary.InvokeBrowser(cloudManufacturerComponentObject.ComponentPageURL); }
                    }
                    else
                    {
                        // Copy entries come from CreateTextCopyMenuItems, so anything not matched
                        // above goes to the list along with the inherited lastMouseUpLocation to
                        // pick the cell.
                        searchNavigatorContextMenu.associatedTreeList.ProcessCopyCommandMenuClick(e.Command, lastMouseUpLocation);
                    }
                }
                else
                {
                    var genericVaultComponentObject = searchNavigatorContextMenu.associatedTreeList.GetSelectedObject<GenericVaultComponentObject>();
                    if (genericVaultComponentObject != null)
                    {
                        // Only the place command is handled for generic rows, as their menu holds
                        // no other command.
                        if (e.Command == placeContentVaultComponentCommand)
                        {
                            vaultAcquisition.PlaceVaultComponent(genericVaultComponentObject);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The user sees the exception message, and the soft report records which command
                // failed by its text.
                AlnevioMessageBox.Show("An unexpected error occurred. If you continue to experience this error, please contact support@vendor.example.\n\nError details:\n\n" + exception.Message, "Error Executing Menu Action", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CLOUD_SEARCH_MENU, associatedException = exception, associatedValue = e.Command.Properties.Text });
            }
        }
        #endregion

        #region Filtering Methods
        /// <summary>
        /// Clears column filters on baseTreeList, which the constructor set to the search list.
        /// </summary>
        public void clearFilters_Click(object sender, CommandEventArgs e)
        {
            baseTreeList.ClearColumnFilters();
        }
        #endregion

        /// <summary>
        /// Runs the same search as Return, without hiding the drop-down first.
        /// </summary>
        private void searchPictureBox_Click(object sender, EventArgs e)
        {
            // Search with the set text.
            SearchManufacturerComponentInCloudByDescription(cloudSearchTextBox.Text.Trim(), 0, 20);
        }
        #endregion

        #region Autocomplete Events
        /// <summary>
        /// Every change stops the timer, and it restarts only for unblocked text of three or more
        /// characters: 'ab' hides the drop-down while 'abc' schedules a lookup 700 ms later.
        /// Exceptions are reported instead of leaving the event.
        /// </summary>
        private void cloudSearchTextBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Always reset the autocomplete timer.
                autocompleteTimer.Stop();

                // Check we're not blocking control and are > 3.
                if (!blockAutocomplete && cloudSearchTextBox.Text.Length >= 3)
                {
                    // Start the timer off again.
                    autocompleteTimer.Start();
                }
                else
                {
                    HideAutocomplete();
                }
            }catch (Exception exception) { CoreGlobalLibrary.ReportException(exception); }
        }

        /// <summary>
        /// Runs on a timer thread; the lookup itself is queued to the UI thread with BeginInvoke.
        /// </summary>
        private void OnAutocompleteTimer(object source, ElapsedEventArgs e)
        {
            autocompleteTimer.Stop();

            // Delegate to the UI thread if necessary.
            if (InvokeRequired)
            {
                BeginInvoke(WinUIGlobalLibrary.CreateMethodInvoker(() => { StartAutocomplete(); }));
                return;
            }

            StartAutocomplete();
        }

        /// <summary>
        /// Queries the dialog with the current text; on a match the dialog is shown if hidden and
        /// focus returns to the text box so typing can continue, otherwise the dialog is hidden so
        /// earlier results do not linger.
        /// </summary>
        void StartAutocomplete()
        {
            // Search for matches in our suggestion dictionary.
            if (autocompleteDialog.SuggestionSearch(cloudSearchTextBox.Text))
            {
                // Show the autocomplete form including updating the results.
                if (autocompleteDialog.Visible == false) { ShowAutocomplete(); }

                // We need to regain focus to the text box otherwise if the dialog's shown (with an empty result set) we cant continue to type.
                blockAutocompleteHide = true;
                // The flag must be true during Focus, because the GotFocus handler calls
                // HideAutocomplete synchronously and checks it.
                cloudSearchTextBox.Focus();
                blockAutocompleteHide = false;

                return;
            }

            // If we got to this point we should hide autocomplete, otherwise the dialog will remain from the last time we searched.
            HideAutocomplete();
        }

        /// <summary>
        /// Only a hide caused by Return with a selected item searches; any other hide just closes
        /// the dialog. The chosen text is written with blockAutocomplete set so the change
        /// schedules no new lookup, then searched trimmed from the first page of 20.
        /// </summary>
        void autocompleteDialog_VisibleChanged(object sender, EventArgs e)
        {
            // Check if the dialog is visible.
            if (!autocompleteDialog.Visible)
            {
                // Check if the last key pressed into the dialog was return.
                if (autocompleteDialog.LastKey != null && autocompleteDialog.LastKey == Keys.Return)
                {
                    // If we have a value, indicate the search.
                    if (autocompleteDialog.SelectedItemText() != null)
                    {
                        // Item wasnt null so set the selected part number and search.
                        blockAutocomplete = true;
                        cloudSearchTextBox.Text = autocompleteDialog.SelectedItemText();
                        blockAutocomplete = false;

                        SearchManufacturerComponentInCloudByDescription(cloudSearchTextBox.Text.Trim(), 0, 20);
                    }
                }
            }
        }

        /// <summary>
        /// Clicking or tabbing back into the box closes open suggestions and cancels a pending
        /// lookup.
        /// </summary>
        void cloudSearchTextBox_GotFocus(object sender, EventArgs e)
        {
            HideAutocomplete();
        }
        #endregion

        #region Layout Handling
        /// <summary>
        /// Toggles the layout from whichever tab's button was pressed, with the busy state shown
        /// during the change.
        /// </summary>
        private void changeLayoutButton_Click(object sender, EventArgs e)
        {
            WinUIGlobalLibrary.AlnevioBusy();
            ManageLayout();
            WinUIGlobalLibrary.AlnevioIdle();
        }
        #endregion
        
        #region Favourites
        /// <summary>
        /// Only asks the library to refresh the default list; this handler does not reload the tree
        /// list, and PopulateFavourites is registered separately as the favourites-refreshed
        /// callback.
        /// </summary>
        private void refreshFavourtiesButton_Click(object sender, EventArgs e)
        {
            WinUIGlobalLibrary.AlnevioBusy();
            favouritesLibrary.RefreshAllFavourites("default");
            WinUIGlobalLibrary.AlnevioIdle();
        }
        #endregion

        /// <summary>
        /// Each clear-filter button clears only its own list's column filters.
        /// </summary>
        private void clearSearchFilterButton_Click(object sender, EventArgs e)
        {
            searchResultsTreeList.ClearColumnFilters();
        }

        private void clearFavouritesFilterButton_Click(object sender, EventArgs e)
        {
            favouritesTreeList.ClearColumnFilters();
        }

        private void clearSuggestionsFilterButton_Click(object sender, EventArgs e)
        {
            suggestionsTreeList.ClearColumnFilters();
        }

        private void clearGenericsFilterButton_Click(object sender, EventArgs e)
        {
            genericsTreeList.ClearColumnFilters();
        }


        #region Layout Handling
        /// <summary>
        /// Handles changing the view based on the passed parameter.  Used to sync between tabbed components.
        /// </summary>   
        /// <param name="forceLayout">Whether to force the layout without detecting what mode is active.</param>
        public void ManageLayout(bool forceLayout = false)
        {
            // Without forceLayout the current dock decides: Bottom switches to vertical, Right to
            // horizontal, and setPanelLayout then stores true for Right. With forceLayout the
            // host's stored value is applied instead, true meaning vertical, and nothing is
            // written back. A dock matching neither case changes nothing, and exceptions are
            // reported rather than thrown.
            try
            {
                // Ensure we have delegates before we even bother trying to do something - otherwise it's a waste of time.
                if (getPanelLayout != null && setPanelLayout != null)
                {
                    // Toggle state.
                    if ((componentDetailsPanel.Dock == DockStyle.Bottom && !forceLayout) || (forceLayout && getPanelLayout.Invoke()))
                    {
                        ForceVerticalLayout();
                    }
                    else if ((componentDetailsPanel.Dock == DockStyle.Right && !forceLayout) || (forceLayout && !getPanelLayout.Invoke()))
                    {
                        ForceHorizontalLayout();
                    }

                    // Set the panel layout state.
                    if (!forceLayout) { setPanelLayout(componentDetailsPanel.Dock == DockStyle.Right); }
                }
            }
            catch (Exception exception) { CoreGlobalLibrary.ReportException(exception); }
        }

        /// <summary>
        /// Forces a configuration of the horizontal mode.
        /// </summary>
        public void ForceHorizontalLayout()
        {
            // Docks the details panel and splitter to the bottom and gives the panel a third of
            // the parent's height, e.g. 600 pixels gives 200; only the search and favourites
            // layout buttons get the horizontal icon.
            if (enableManageLayout)
            {
                componentDetailsPanel.Dock = DockStyle.Bottom;
                mainPanelSplitter.Dock = DockStyle.Bottom;
                componentDetailsPanel.Height = ((Control)this).Parent.Height / 3;
                changeLayoutButton2.Image = changeLayoutButton.Image = ImageLibrary.tileHorizontal16;
                cloudComponentDetails.ConfigureLayout(CloudComponentDetails.E_Layout.layout_horizontal);
            }
        }

        /// <summary>
        /// Forces a configuration of the vertical mode.
        /// </summary>
        public void ForceVerticalLayout(int peripheralPanelWidthDivisor = 2)
        {
            // Docks to the right and sets the width to the parent's width divided by
            // peripheralPanelWidthDivisor with integer division, e.g. 550 with the default 2 gives
            // 275; a divisor of 0 throws DivideByZeroException.
            if (enableManageLayout)
            {
                componentDetailsPanel.Dock = DockStyle.Right;
                mainPanelSplitter.Dock = DockStyle.Right;
                componentDetailsPanel.Width = ((Control)this).Parent.Width / peripheralPanelWidthDivisor;
                changeLayoutButton2.Image = changeLayoutButton.Image = ImageLibrary.tileVertical16;
                cloudComponentDetails.ConfigureLayout(CloudComponentDetails.E_Layout.layout_vertical);
            }
        }
        #endregion

        #region Additional Component Handlers
        /// <summary>
        /// Relays a component picked inside the details control: it becomes the last selection and
        /// is raised through componentSelectedEvent when there are subscribers.
        /// </summary>
        private void CloudAdditionalComponentsSelected(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            lastSelectedCloudManufacturerComponentObject = cloudManufacturerComponentObject;
            if (componentSelectedEvent != null) { componentSelectedEvent(cloudManufacturerComponentObject); }
        }
        #endregion
        
        #region Events
        /// <summary>
        /// Raised only from CloudAdditionalComponentsSelected, which is wired only when the
        /// constructor flag is true.
        /// </summary>
        internal event Action<CloudManufacturerComponentObject> componentSelectedEvent = null;
        #endregion

        #region Dialog Closing Events
        /// <summary>
        /// Each registration here has a matching removal in UnsubscribeFromEvents, which Disposed
        /// triggers.
        /// </summary>
        protected override void SubscribeToEvents()
        {
            // Make sure anything inherited subscribes.
            base.SubscribeToEvents();

            // Ensure we register the events for updated settings.
            SynchronousEvents.filterConfigurationUpdatedEvent += base.SynchronousEvents_filterConfigurationUpdatedEvent;
            FavouritesLibrary.RegisterFavouritesRefreshed(PopulateFavourites);
            ConnectionManager.RegisterServiceConnectionStatusChanged(ManagePanelsOnConnectionChangeThreadSafe);
        }

        /// <summary>
        /// Mirrors SubscribeToEvents one for one, base first.
        /// </summary>
        protected override void UnsubscribeFromEvents()
        {
            // Make sure anything inherited unregisters.
            base.UnsubscribeFromEvents();

            // Ensure we unregister the events for updated settings.
            SynchronousEvents.filterConfigurationUpdatedEvent -= base.SynchronousEvents_filterConfigurationUpdatedEvent;
            FavouritesLibrary.DeRegisterFavouritesRefreshed(PopulateFavourites);
            ConnectionManager.DeRegisterServiceConnectionStatusChanged(ManagePanelsOnConnectionChangeThreadSafe);
        }

        void CloudSearchNavigator_Disposed(object sender, EventArgs e)
        {
            UnsubscribeFromEvents();
        }
        #endregion

        #region Search Tab Control
        /// <summary>
        /// Sets 25 pixels of bottom padding on the tab control, the same value the designer gives
        /// it; the PaddingChanged handler keeps it there.
        /// </summary>
        private void searchTabControl_Load(object sender, EventArgs e)
        {
            // Add some padding to compensate for the removal of up/down controls.
            ((Control)sender).Padding = new Padding(0, 0, 0, 25);
        }

        /// <summary>
        /// When the padding is modified, we need to trigger a redraw to guarantee that the up/down buttons are hidden.
        /// </summary>
        private void searchTabControl_PaddingChanged(object sender, EventArgs e)
        {
            var senderControl = (Control)sender;
            // Any other padding is reset to the 25-pixel bottom value; the comparison stops
            // recursion, because the PaddingChanged raised by the reset sees the expected value
            // and does nothing.
            if (senderControl.Padding != new Padding(0, 0, 0, 25))
            {
                senderControl.Padding = new Padding(0, 0, 0, 25);
            }
        }
        #endregion

        #region Component Designer
        /// <summary>
        /// Releases the designer container when disposing; base.Dispose then raises Disposed, where
        /// the event subscriptions are removed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Applies the shared appearance of the header groupers.
        /// </summary>
        private static void ConfigureGrouper(AlnevioGrouperGradient grouper, string name, string headerText, DockStyle dock, System.Drawing.Point location, System.Drawing.Size size, int tabIndex)
        {
            // Applies fill, header, font, shadow and stroke settings in one place so all five
            // groupers share a white header with a light grey gradient; only name, header text,
            // dock, location, size and tab index differ between them.
            grouper.BackColor = System.Drawing.Color.White;
            grouper.Dock = dock;
            grouper.FillInfo.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            grouper.FillInfo.FillStyle = Nevron.UI.WinForm.Controls.FillStyle.Solid;
            grouper.FillInfo.HatchStyle = System.Drawing.Drawing2D.HatchStyle.LightUpwardDiagonal;
            grouper.FillInfo.SigmaFocus = 1F;
            grouper.FillInfo.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            grouper.FillInfo.TextureMode = Nevron.UI.WinForm.Controls.TextureMode.Stretch;
            grouper.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grouper.FooterItem.ContentAlign = System.Drawing.ContentAlignment.MiddleRight;
            grouper.FooterItem.Enabled = false;
            grouper.FooterItem.Text = "Footer";
            grouper.FooterItem.Visible = false;
            grouper.HeaderFillInfo.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            grouper.HeaderFillInfo.Gradient1 = System.Drawing.Color.FromArgb(255, 255, 255);
            grouper.HeaderFillInfo.Gradient2 = System.Drawing.Color.FromArgb(225, 225, 225);
            grouper.HeaderFillInfo.GradientAngle = 0F;
            grouper.HeaderItem.ImageSize = new NSize(24, 24);
            grouper.HeaderItem.Padding = new Nevron.UI.NPadding(4, 5, 7, 4);
            grouper.HeaderItem.Style.FontInfo = new Nevron.UI.NThemeFontInfo("Tahoma", 8.25F, FontStyleEx.Bold);
            grouper.HeaderItem.Style.TextFillStyle = new NColorFillStyle(new NArgbColor(255, 0, 0, 0));
            grouper.HeaderItem.Style.TextRenderMode = Nevron.UI.TextRenderMode.Default;
            grouper.HeaderItem.Text = headerText;
            grouper.HeaderStrokeInfo.Draw = false;
            grouper.Location = location;
            grouper.Name = name;
            grouper.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            grouper.ShadowInfo.Draw = false;
            grouper.ShadowInfo.OffsetX = 0;
            grouper.ShadowInfo.OffsetY = 0;
            grouper.ShadowInfo.Style = Nevron.UI.WinForm.Controls.ShadowStyle.Solid;
            grouper.Size = size;
            grouper.StrokeInfo.Draw = false;
            grouper.TabIndex = tabIndex;
            grouper.Text = "nGrouper1";
        }

        /// <summary>
        /// Applies the shared appearance of the small flat header buttons.
        /// </summary>
        private static void ConfigureToolButton(Button button, string name, System.Drawing.Image image, System.Drawing.Point location, int tabIndex)
        {
            // Every header button becomes a borderless 21 by 20 flat button on a transparent
            // background, with hover and press colours taken from the system caption colours.
            button.BackColor = System.Drawing.Color.Transparent;
            button.FlatAppearance.BorderColor = System.Drawing.Color.DarkGray;
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            button.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.InactiveCaption;
            button.FlatStyle = FlatStyle.Flat;
            button.Image = image;
            button.Location = location;
            button.Name = name;
            button.Size = new System.Drawing.Size(21, 20);
            button.TabIndex = tabIndex;
            button.UseVisualStyleBackColor = false;
        }

        /// <summary>
        /// Applies the shared appearance of the grouper content panels.
        /// </summary>
        private static void ConfigureContentPanel(Panel panel, string name, System.Drawing.Size size, int tabIndex)
        {
            panel.AutoScroll = true;
            panel.BackColor = System.Drawing.Color.White;
            panel.Dock = DockStyle.Fill;
            // Content panels fill their grouper below a 25-pixel header offset;
            // ManagePanelVisibility later puts either a tree list or a label into them.
            panel.Location = new System.Drawing.Point(0, 25);
            panel.Name = name;
            panel.Padding = new Padding(3);
            panel.Size = size;
            panel.TabIndex = tabIndex;
        }

        /// <summary>
        /// Builds the control tree: layout is suspended and the groupers and picture box begin
        /// initialisation before any property is set, then resumed in matching order at the end.
        /// The navigator adds componentPanel first, then the splitter, then componentDetailsPanel,
        /// so the bottom-docked panel and splitter claim their space first and the filled component
        /// panel takes the rest. Each tab's header table places its buttons in fixed 30-pixel
        /// columns to the right of a 100 percent column.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CloudSearchNavigator));
            componentDetailsPanel = new Panel();
            mainPanelSplitter = new NSplitter();
            componentPanel = new Panel();
            componentTabControl = new NTabControl();
            searchTabPage = new NTabPage();
            componentSearchPanel = new Panel();
            searchResultsGrouper = new AlnevioGrouperGradient();
            searchResultsContentPanel = new Panel();
            tableLayoutPanel1 = new TableLayoutPanel();
            searchGrouper = new AlnevioGrouperGradient();
            tableLayoutPanel2 = new TableLayoutPanel();
            cloudSearchTextBox = new AlnevioTextBox();
            favouritesTabPage = new NTabPage();
            favouritesPanel = new Panel();
            favouritesGrouper = new AlnevioGrouperGradient();
            favouritesContentPanel = new Panel();
            tableLayoutPanel3 = new TableLayoutPanel();
            suggestionsTabPage = new NTabPage();
            suggestionsPanel = new Panel();
            suggestionsGrouper = new AlnevioGrouperGradient();
            suggestionsContentPanel = new Panel();
            tableLayoutPanel4 = new TableLayoutPanel();
            genericsTabPage = new NTabPage();
            genericsPanel = new Panel();
            genericsGrouper = new AlnevioGrouperGradient();
            genericsContentPanel = new Panel();
            tableLayoutPanel5 = new TableLayoutPanel();
            clearSearchFilterButton = new Button();
            changeLayoutButton = new Button();
            searchPictureBox = new PictureBox();
            refreshFavourtiesButton = new Button();
            changeLayoutButton2 = new Button();
            changeLayoutButton3 = new Button();
            changeLayoutButton4 = new Button();
            clearFavouritesFilterButton = new Button();
            clearSuggestionsFilterButton = new Button();
            clearGenericsFilterButton = new Button();
            componentPanel.SuspendLayout();
            componentTabControl.SuspendLayout();
            searchTabPage.SuspendLayout();
            componentSearchPanel.SuspendLayout();
            ((ISupportInitialize)searchResultsGrouper).BeginInit();
            searchResultsGrouper.SuspendLayout();
            ((ISupportInitialize)searchGrouper).BeginInit();
            searchGrouper.SuspendLayout();
            tableLayoutPanel2.SuspendLayout();
            favouritesTabPage.SuspendLayout();
            favouritesPanel.SuspendLayout();
            ((ISupportInitialize)favouritesGrouper).BeginInit();
            favouritesGrouper.SuspendLayout();
            tableLayoutPanel3.SuspendLayout();
            suggestionsTabPage.SuspendLayout();
            suggestionsPanel.SuspendLayout();
            ((ISupportInitialize)suggestionsGrouper).BeginInit();
            suggestionsGrouper.SuspendLayout();
            tableLayoutPanel4.SuspendLayout();
            genericsTabPage.SuspendLayout();
            genericsPanel.SuspendLayout();
            ((ISupportInitialize)genericsGrouper).BeginInit();
            genericsGrouper.SuspendLayout();
            tableLayoutPanel5.SuspendLayout();
            ((ISupportInitialize)searchPictureBox).BeginInit();
            SuspendLayout();

            // Component details panel.
            componentDetailsPanel.AutoScroll = true;
            componentDetailsPanel.BackColor = System.Drawing.Color.White;
            componentDetailsPanel.Dock = DockStyle.Bottom;
            componentDetailsPanel.Location = new System.Drawing.Point(0, 369);
            componentDetailsPanel.Name = "componentDetailsPanel";
            componentDetailsPanel.Size = new System.Drawing.Size(550, 231);
            componentDetailsPanel.TabIndex = 90;

            // Main panel splitter.
            mainPanelSplitter.Dock = DockStyle.Bottom;
            mainPanelSplitter.GripperStyle = Nevron.UI.GripperStyle.Lines;
            mainPanelSplitter.Location = new System.Drawing.Point(0, 364);
            mainPanelSplitter.MinimumSize = new System.Drawing.Size(34, 5);
            mainPanelSplitter.Name = "mainPanelSplitter";
            mainPanelSplitter.Size = new System.Drawing.Size(550, 5);
            mainPanelSplitter.TabIndex = 91;
            mainPanelSplitter.TabStop = false;

            // Component panel.
            componentPanel.Controls.Add(componentTabControl);
            componentPanel.Dock = DockStyle.Fill;
            componentPanel.Location = new System.Drawing.Point(0, 0);
            componentPanel.Name = "componentPanel";
            componentPanel.Size = new System.Drawing.Size(550, 364);
            componentPanel.TabIndex = 92;

            // Component tab control.
            componentTabControl.CloseTabOnMiddleClick = false;
            componentTabControl.Controls.Add(searchTabPage);
            componentTabControl.Controls.Add(favouritesTabPage);
            componentTabControl.Controls.Add(suggestionsTabPage);
            componentTabControl.Controls.Add(genericsTabPage);
            componentTabControl.Dock = DockStyle.Fill;
            componentTabControl.Location = new System.Drawing.Point(0, 0);
            componentTabControl.Margin = new Padding(0);
            componentTabControl.Name = "componentTabControl";
            componentTabControl.Padding = new Padding(0, 0, 0, 25);
            componentTabControl.Palette.BaseScheme = ColorScheme.Custom;
            componentTabControl.Palette.BlendStyle = Nevron.UI.BlendStyle.Solid;
            componentTabControl.Palette.Border = System.Drawing.SystemColors.ControlDark;
            componentTabControl.Palette.Caption = System.Drawing.SystemColors.ControlDarkDark;
            componentTabControl.Palette.CaptionText = System.Drawing.Color.White;
            componentTabControl.Palette.CheckedDark = System.Drawing.Color.FromArgb(208, 232, 255);
            componentTabControl.Palette.CheckedLight = System.Drawing.Color.FromArgb(208, 232, 255);
            componentTabControl.Palette.ControlBorder = System.Drawing.Color.FromArgb(146, 146, 146);
            componentTabControl.Palette.ControlDark = System.Drawing.Color.FromArgb(208, 208, 208);
            componentTabControl.Palette.ControlLight = System.Drawing.Color.FromArgb(241, 241, 241);
            componentTabControl.Palette.Highlight = System.Drawing.SystemColors.Highlight;
            componentTabControl.Palette.HighlightDark = System.Drawing.Color.FromArgb(175, 215, 255);
            componentTabControl.Palette.HighlightLight = System.Drawing.Color.FromArgb(175, 215, 255);
            componentTabControl.Palette.Menu = System.Drawing.Color.FromArgb(248, 248, 248);
            componentTabControl.Palette.PressedLight = System.Drawing.Color.FromArgb(193, 224, 255);
            componentTabControl.Palette.SelectedBorder = System.Drawing.Color.FromArgb(0, 51, 102);
            componentTabControl.Palette.Window = System.Drawing.SystemColors.Window;
            componentTabControl.PaletteInheritance = Nevron.UI.WinForm.Controls.PaletteInheritance.None;
            componentTabControl.Selectable = true;
            componentTabControl.SelectedIndex = 0;
            componentTabControl.ShowFocusRect = false;
            componentTabControl.Size = new System.Drawing.Size(550, 364);
            componentTabControl.TabAlign = TabAlign.Bottom;
            componentTabControl.TabCurveWidth = 2;
            componentTabControl.TabIndex = 94;
            componentTabControl.Load += searchTabControl_Load;
            componentTabControl.PaddingChanged += searchTabControl_PaddingChanged;

            // Search tab page.
            searchTabPage.Controls.Add(componentSearchPanel);
            searchTabPage.ImageIndex = 0;
            searchTabPage.Location = new System.Drawing.Point(0, 0);
            searchTabPage.Margin = new Padding(0);
            searchTabPage.Name = "searchTabPage";
            searchTabPage.Size = new System.Drawing.Size(550, 339);
            searchTabPage.TabIndex = 1;
            searchTabPage.Text = "Search";

            // Component search panel.
            componentSearchPanel.Controls.Add(searchResultsGrouper);
            componentSearchPanel.Controls.Add(searchGrouper);
            componentSearchPanel.Dock = DockStyle.Fill;
            componentSearchPanel.Location = new System.Drawing.Point(0, 0);
            componentSearchPanel.Margin = new Padding(0);
            componentSearchPanel.Name = "componentSearchPanel";
            componentSearchPanel.Size = new System.Drawing.Size(550, 339);
            componentSearchPanel.TabIndex = 94;

            // Search results grouper.
            searchResultsGrouper.Controls.Add(searchResultsContentPanel);
            searchResultsGrouper.Controls.Add(tableLayoutPanel1);
            ConfigureGrouper(searchResultsGrouper, "searchResultsGrouper", "Search Results", DockStyle.Fill, new System.Drawing.Point(0, 71), new System.Drawing.Size(550, 268), 96);

            // Search results content panel.
            ConfigureContentPanel(searchResultsContentPanel, "searchResultsContentPanel", new System.Drawing.Size(551, 244), 90);

            // Table layout panel 1.
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(550, 26);
            tableLayoutPanel1.TabIndex = 89;

            // Search grouper.
            searchGrouper.Controls.Add(tableLayoutPanel2);
            searchGrouper.Controls.Add(searchPictureBox);
            searchGrouper.Controls.Add(cloudSearchTextBox);
            ConfigureGrouper(searchGrouper, "searchGrouper", "Description or Part Number", DockStyle.Top, new System.Drawing.Point(0, 0), new System.Drawing.Size(550, 71), 94);

            // Table layout panel 2.
            tableLayoutPanel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel2.ColumnCount = 3;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel2.Controls.Add(clearSearchFilterButton, 1, 0);
            tableLayoutPanel2.Controls.Add(changeLayoutButton, 2, 0);
            tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel2.Size = new System.Drawing.Size(550, 26);
            tableLayoutPanel2.TabIndex = 90;

            // Cloud search text box.
            cloudSearchTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cloudSearchTextBox.Location = new System.Drawing.Point(8, 37);
            cloudSearchTextBox.Name = "cloudSearchTextBox";
            cloudSearchTextBox.Size = new System.Drawing.Size(534, 21);
            cloudSearchTextBox.TabIndex = 0;

            // Favourites tab page.
            favouritesTabPage.Controls.Add(favouritesPanel);
            favouritesTabPage.ImageIndex = 1;
            favouritesTabPage.Location = new System.Drawing.Point(4, 4);
            favouritesTabPage.Margin = new Padding(0);
            favouritesTabPage.Name = "favouritesTabPage";
            favouritesTabPage.Size = new System.Drawing.Size(542, 331);
            favouritesTabPage.TabIndex = 2;
            favouritesTabPage.Text = "Favorites";

            // Favourites panel.
            favouritesPanel.BackColor = System.Drawing.Color.White;
            favouritesPanel.Controls.Add(favouritesGrouper);
            favouritesPanel.Dock = DockStyle.Fill;
            favouritesPanel.Location = new System.Drawing.Point(0, 0);
            favouritesPanel.Margin = new Padding(0);
            favouritesPanel.Name = "favouritesPanel";
            favouritesPanel.Size = new System.Drawing.Size(542, 331);
            favouritesPanel.TabIndex = 47;

            // Favourites grouper.
            favouritesGrouper.Controls.Add(favouritesContentPanel);
            favouritesGrouper.Controls.Add(tableLayoutPanel3);
            ConfigureGrouper(favouritesGrouper, "favouritesGrouper", "Favorites", DockStyle.Fill, new System.Drawing.Point(0, 0), new System.Drawing.Size(542, 331), 95);

            // Favourites content panel.
            ConfigureContentPanel(favouritesContentPanel, "favouritesContentPanel", new System.Drawing.Size(543, 307), 91);

            // Table layout panel 3.
            tableLayoutPanel3.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel3.ColumnCount = 4;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel3.Controls.Add(clearFavouritesFilterButton, 2, 0);
            tableLayoutPanel3.Controls.Add(refreshFavourtiesButton, 1, 0);
            tableLayoutPanel3.Controls.Add(changeLayoutButton2, 3, 0);
            tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 1;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Size = new System.Drawing.Size(542, 26);
            tableLayoutPanel3.TabIndex = 90;

            // Suggestions tab page.
            suggestionsTabPage.Controls.Add(suggestionsPanel);
            suggestionsTabPage.Location = new System.Drawing.Point(4, 4);
            suggestionsTabPage.Name = "suggestionsTabPage";
            suggestionsTabPage.Size = new System.Drawing.Size(542, 331);
            suggestionsTabPage.TabIndex = 3;
            suggestionsTabPage.Text = "Suggestions";

            // Suggestions panel.
            suggestionsPanel.BackColor = System.Drawing.Color.White;
            suggestionsPanel.Controls.Add(suggestionsGrouper);
            suggestionsPanel.Dock = DockStyle.Fill;
            suggestionsPanel.Location = new System.Drawing.Point(0, 0);
            suggestionsPanel.Margin = new Padding(0);
            suggestionsPanel.Name = "suggestionsPanel";
            suggestionsPanel.Size = new System.Drawing.Size(542, 331);
            suggestionsPanel.TabIndex = 48;

            // Suggestions grouper.
            suggestionsGrouper.Controls.Add(suggestionsContentPanel);
            suggestionsGrouper.Controls.Add(tableLayoutPanel4);
            ConfigureGrouper(suggestionsGrouper, "suggestionsGrouper", "Suggestions", DockStyle.Fill, new System.Drawing.Point(0, 0), new System.Drawing.Size(542, 331), 95);

            // Suggestions content panel.
            ConfigureContentPanel(suggestionsContentPanel, "suggestionsContentPanel", new System.Drawing.Size(543, 307), 91);

            // Table layout panel 4.
            tableLayoutPanel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel4.ColumnCount = 3;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel4.Controls.Add(clearSuggestionsFilterButton, 1, 0);
            tableLayoutPanel4.Controls.Add(changeLayoutButton3, 2, 0);
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Size = new System.Drawing.Size(542, 26);
            tableLayoutPanel4.TabIndex = 90;

            // Generics tab page.
            genericsTabPage.Controls.Add(genericsPanel);
            genericsTabPage.Location = new System.Drawing.Point(4, 4);
            genericsTabPage.Name = "genericsTabPage";
            genericsTabPage.Size = new System.Drawing.Size(542, 331);
            genericsTabPage.TabIndex = 4;
            genericsTabPage.Text = "Generics";

            // Generics panel.
            genericsPanel.BackColor = System.Drawing.Color.White;
            genericsPanel.Controls.Add(genericsGrouper);
            genericsPanel.Dock = DockStyle.Fill;
            genericsPanel.Location = new System.Drawing.Point(0, 0);
            genericsPanel.Margin = new Padding(0);
            genericsPanel.Name = "genericsPanel";
            genericsPanel.Size = new System.Drawing.Size(542, 331);
            genericsPanel.TabIndex = 49;

            // Generics grouper.
            genericsGrouper.Controls.Add(genericsContentPanel);
            genericsGrouper.Controls.Add(tableLayoutPanel5);
            ConfigureGrouper(genericsGrouper, "genericsGrouper", "Generic Components", DockStyle.Fill, new System.Drawing.Point(0, 0), new System.Drawing.Size(542, 331), 95);

            // Generics content panel.
            ConfigureContentPanel(genericsContentPanel, "genericsContentPanel", new System.Drawing.Size(543, 307), 91);

            // Table layout panel 5.
            tableLayoutPanel5.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            tableLayoutPanel5.ColumnCount = 3;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tableLayoutPanel5.Controls.Add(clearGenericsFilterButton, 1, 0);
            tableLayoutPanel5.Controls.Add(changeLayoutButton4, 2, 0);
            tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 1;
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel5.Size = new System.Drawing.Size(542, 26);
            tableLayoutPanel5.TabIndex = 90;

            // Header buttons.
            ConfigureToolButton(clearSearchFilterButton, "clearSearchFilterButton", Alnevio.Platform.Resources.Properties.Resources.Filter_Delete_16, new System.Drawing.Point(493, 3), 10);
            ConfigureToolButton(changeLayoutButton, "changeLayoutButton", Alnevio.Platform.Resources.Properties.Resources.Tile_Horizontal, new System.Drawing.Point(523, 3), 9);

            // Search picture box.
            searchPictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            searchPictureBox.Cursor = Cursors.Hand;
            searchPictureBox.Image = (System.Drawing.Image)resources.GetObject("searchPictureBox.Image");
            searchPictureBox.Location = new System.Drawing.Point(522, 38);
            searchPictureBox.Name = "searchPictureBox";
            searchPictureBox.Size = new System.Drawing.Size(19, 19);
            searchPictureBox.TabIndex = 1;
            searchPictureBox.TabStop = false;

            ConfigureToolButton(refreshFavourtiesButton, "refreshFavourtiesButton", Alnevio.Platform.Resources.Properties.Resources.Refresh, new System.Drawing.Point(455, 3), 10);
            ConfigureToolButton(changeLayoutButton2, "changeLayoutButton2", Alnevio.Platform.Resources.Properties.Resources.Tile_Horizontal, new System.Drawing.Point(515, 3), 9);
            ConfigureToolButton(changeLayoutButton3, "changeLayoutButton3", Alnevio.Platform.Resources.Properties.Resources.Tile_Horizontal, new System.Drawing.Point(515, 3), 9);
            ConfigureToolButton(changeLayoutButton4, "changeLayoutButton4", Alnevio.Platform.Resources.Properties.Resources.Tile_Horizontal, new System.Drawing.Point(515, 3), 9);
            ConfigureToolButton(clearFavouritesFilterButton, "clearFavouritesFilterButton", Alnevio.Platform.Resources.Properties.Resources.Filter_Delete_16, new System.Drawing.Point(485, 3), 11);
            ConfigureToolButton(clearSuggestionsFilterButton, "clearSuggestionsFilterButton", Alnevio.Platform.Resources.Properties.Resources.Filter_Delete_16, new System.Drawing.Point(485, 3), 12);
            ConfigureToolButton(clearGenericsFilterButton, "clearGenericsFilterButton", Alnevio.Platform.Resources.Properties.Resources.Filter_Delete_16, new System.Drawing.Point(485, 3), 13);

            // Navigator.
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            Controls.Add(componentPanel);
            Controls.Add(mainPanelSplitter);
            Controls.Add(componentDetailsPanel);
            Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            Name = "CloudSearchNavigator";
            Size = new System.Drawing.Size(550, 600);

            componentPanel.ResumeLayout(false);
            componentTabControl.ResumeLayout(false);
            searchTabPage.ResumeLayout(false);
            componentSearchPanel.ResumeLayout(false);
            ((ISupportInitialize)searchResultsGrouper).EndInit();
            searchResultsGrouper.ResumeLayout(false);
            ((ISupportInitialize)searchGrouper).EndInit();
            searchGrouper.ResumeLayout(false);
            searchGrouper.PerformLayout();
            tableLayoutPanel2.ResumeLayout(false);
            favouritesTabPage.ResumeLayout(false);
            favouritesPanel.ResumeLayout(false);
            ((ISupportInitialize)favouritesGrouper).EndInit();
            favouritesGrouper.ResumeLayout(false);
            tableLayoutPanel3.ResumeLayout(false);
            suggestionsTabPage.ResumeLayout(false);
            suggestionsPanel.ResumeLayout(false);
            ((ISupportInitialize)suggestionsGrouper).EndInit();
            suggestionsGrouper.ResumeLayout(false);
            tableLayoutPanel4.ResumeLayout(false);
            genericsTabPage.ResumeLayout(false);
            genericsPanel.ResumeLayout(false);
            ((ISupportInitialize)genericsGrouper).EndInit();
            genericsGrouper.ResumeLayout(false);
            tableLayoutPanel5.ResumeLayout(false);
            ((ISupportInitialize)searchPictureBox).EndInit();
            ResumeLayout(false);
        }
        #endregion
    }
}
