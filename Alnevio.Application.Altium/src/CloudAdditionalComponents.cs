/*
 * Shows, in a tree list, the cloud components that are alternatives to or related to one chosen
 * manufacturer component, and lets the user walk outward through the prefix hierarchy behind the
 * related results. SearchAdditionalComponentsInCloud either lists alternatives as flat rows or
 * takes a root relationship object and renders it through RecursivelyProcessModel, which walks
 * heirarchicalCloudManufacturerComponentsRelationshipObjects depth-first from
 * rootCloudManufacturerComponentsRelationshipObject. Clicking the "[...]" row runs LoadParent,
 * which fetches the root's parent prefix and makes it the new root. Selecting a prefix row not yet
 * fetched runs LoadSibbling, which attaches that prefix under its listed parent. Each load
 * rebuilds the whole tree from the shared map, and queriedPrefixIDs keeps prefixes from being
 * fetched twice.
 */
#pragma warning disable CS1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
    public partial class CloudAdditionalComponents : AlnevioUserControl
    {
        #region Variables

        /// <summary>
        /// Every cloud fetch in this control goes through this one instance: the search, the parent
        /// load and the sibling load.
        /// </summary>
        private CloudAPILibrary apiLibrary = new CloudAPILibrary(false);
                
        /// <summary>
        /// Picks the lookup in SearchAdditionalComponentsInCloud: alternatives come back as a flat
        /// component list, related components as a prefix hierarchy rooted at the searched
        /// component.
        /// </summary>
        public enum E_SearchType
        {
            alternative_components,
            related_components,
        }

        /// <summary>
        /// Raised only by the context menu's "Use Component" command, so it never fires when the
        /// control was built with enableContextMenu false and the menu was never created.
        /// </summary>
        internal event Action<CloudManufacturerComponentObject> componentSelectedEvent;
        
        /// <summary>
        /// Created once and reused across searches; each rebuild empties it with ClearAllNodes
        /// rather than replacing it, so the event handlers wired in the constructor stay attached.
        /// </summary>
        private readonly AlnevioTreeList componentMatrixTreeList = new AlnevioTreeList(true, true, Nevron.UI.WinForm.Controls.ItemSelectionMode.MultiFull, true, true, false, 1, null, false, false, true, false, null, new Dictionary<Type, int>() { { typeof(CloudManufacturerComponentObject), 48 } }, typeof(CloudManufacturerComponentParametricsObject));
        /// <summary>
        /// Built anew by each search that returns at least one component, and reused by
        /// AddCloudManufacturerComponentsRelationshipObject for every component row added by later
        /// parent and sibling loads.
        /// </summary>
        private List<DataSourceRendition> cloudManufacturerComponentParametricsDataSourceRendition;
        /// <summary>
        /// Column definitions for CreateListColumns; cleared and refilled with a single entry each
        /// time a search returns components.
        /// </summary>
        private Dictionary<Type, List<DataSourceRendition>> dataSourceObjectToRenditionMapping = new Dictionary<Type, List<DataSourceRendition>>();
        /// <summary>
        /// Adjacency map of the loaded prefix hierarchy: each key is a relationship object and its
        /// list holds the relationship objects loaded beneath it. A node is only visited by
        /// RecursivelyProcessModel if it is reachable from the current root through these lists.
        /// </summary>
        private Dictionary<CloudManufacturerComponentsRelationshipObject, List<CloudManufacturerComponentsRelationshipObject>> heirarchicalCloudManufacturerComponentsRelationshipObjects = new Dictionary<CloudManufacturerComponentsRelationshipObject, List<CloudManufacturerComponentsRelationshipObject>>();
        /// <summary>
        /// A call whose component compares equal to this one skips the whole search, leaving the
        /// tree as it is.
        /// </summary>
        private CloudManufacturerComponentObject lastCloudManufacturerComponentObject;
        /// <summary>
        /// Top of the loaded hierarchy; it starts as the searched component's relationship object
        /// and moves one level up each time LoadParent succeeds. It stays null after an alternative
        /// search.
        /// </summary>
        private CloudManufacturerComponentsRelationshipObject rootCloudManufacturerComponentsRelationshipObject;
        /// <summary>
        /// Object under the cursor at the last right-click that hit a node.
        /// </summary>
        private AtomicObject selectedAtomicObject;
        /// <summary>
        /// Placeholder row that RecursivelyProcessModel adds first on every full rebuild;
        /// treeList_MouseClick hit-tests its node to trigger LoadParent.
        /// </summary>
        private GenericObject loadParentSibblingsObject = new GenericObject("[...]", ImageLibrary.arrowJoin16, true);
        /// <summary>
        /// Relationship objects already turned into rows during the current rebuild; emptied at the
        /// start of each full rebuild so the next pass can add them again.
        /// </summary>
        private List<CloudManufacturerComponentsRelationshipObject> processedCloudManufacturerComponentsRelationshipObjects = new List<CloudManufacturerComponentsRelationshipObject>();
        /// <summary>
        /// Prefix IDs already fetched from the cloud. A child prefix not in this list gets a "
        /// [...]" suffix on its row, and selecting that row triggers LoadSibbling.
        /// </summary>
        private List<long> queriedPrefixIDs = new List<long>();
        
        /// <summary>
        /// Both stay null unless the constructor was asked for a context menu; treeList_MouseUp
        /// checks the menu for null before doing anything.
        /// </summary>
        private AlnevioNContextMenu componentContextMenu;
        private AlnevioNCommand selectComponentCommand;

        #endregion

        /// <summary>
        /// The design-mode check keeps the event wiring, the tree list and the menu out of the
        /// designer, which shows only the empty docked panel.
        /// </summary>
        public CloudAdditionalComponents(bool enableContextMenu = false)
        {
            InitializeComponent();

            if (!WinUIGlobalLibrary.InDesignMode())
            {
                componentMatrixTreeList.MouseUp += treeList_MouseUp;
                componentMatrixTreeList.selectedNodeChangedEvent += treeList_selectedNodeChangedEvent;
                componentMatrixTreeList.nodeExpandedEvent += NodeExpandedCollapsedEvent;
                componentMatrixTreeList.nodeCollapsedEvent += NodeExpandedCollapsedEvent;
                componentMatrixTreeList.MouseClick += treeList_MouseClick;
                componentMatrixTreeList.DoubleClick += treeList_DoubleClick;

                // The tree list is added at runtime into the panel laid out by the designer code,
                // so it fills the control.
                additionalComponentsPanel.Controls.Add(componentMatrixTreeList);
                
                if (enableContextMenu)
                {
                    componentContextMenu = new AlnevioNContextMenu();
                    // Created once; treeList_MouseUp clears the menu's command list on every
                    // right-click and re-adds this command only for component rows.
                    selectComponentCommand = componentContextMenu.CreateCommand(ImageLibrary.addBlue16, "Use Component", false, null, false, false);
                    componentContextMenu.CommandClick += componentContextMenu_CommandClick;
                }
            }
        }

        /// <summary>
        /// Because lastCloudManufacturerComponentObject becomes null, the next search runs even for
        /// the same component it was last given.
        /// </summary>
        public void ClearControl()
        {
            lastCloudManufacturerComponentObject = null;
            rootCloudManufacturerComponentsRelationshipObject = null;
            queriedPrefixIDs.Clear();
            heirarchicalCloudManufacturerComponentsRelationshipObjects.Clear();
            componentMatrixTreeList.ClearAllNodes();
        }

        /// <summary>
        /// The loading text stays until the search either clears the instruction or replaces it
        /// with its no-results message.
        /// </summary>
        private void ShowComponentLoadingInstruction()
        {
            UnpopulatedInstructionLabel = "Component details loading...";
            ShowPopulateInstruction();
        }

        /// <summary>
        /// Works synchronously on the caller's thread between AlnevioBusy and AlnevioIdle. Only a
        /// component different from the last one triggers a fetch; the previous hierarchy, queried
        /// prefixes and root are dropped first. With results, alternatives become one top-level row
        /// each, while related results seed the hierarchy map with the root and render it; with
        /// none, the matching no-results text is shown.
        /// </summary>
        public void SearchAdditionalComponentsInCloud(E_SearchType searchType, CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            // Every error inside the try is caught, so AlnevioIdle is always reached for this
            // method.
            WinUIGlobalLibrary.AlnevioBusy();
            
            try
            {
                // A second call with the same component but the other search type also returns
                // without change, so switching type needs ClearControl first.
                if (cloudManufacturerComponentObject != lastCloudManufacturerComponentObject)
                {
                    string noResultsMessage = string.Empty;

                    ShowComponentLoadingInstruction();

                    rootCloudManufacturerComponentsRelationshipObject = null;
                    queriedPrefixIDs.Clear();
                    heirarchicalCloudManufacturerComponentsRelationshipObjects.Clear();
                    List<CloudManufacturerComponentObject> cloudManufacturerComponentObjects = null;

                    // Recorded before the fetch, so after a caught error the same component still
                    // counts as already searched until ClearControl resets it.
                    lastCloudManufacturerComponentObject = cloudManufacturerComponentObject;

                    switch (searchType)
                    {
                        case E_SearchType.alternative_components:

                            noResultsMessage = "No alternative components found";
                            cloudManufacturerComponentObjects = apiLibrary.GetAlternativeManufacturerComponentsById((long)cloudManufacturerComponentObject.ComponentID);
                            break;

                        case E_SearchType.related_components:

                            noResultsMessage = "No related components found";
                            rootCloudManufacturerComponentsRelationshipObject = apiLibrary.GetRelatedManufacturerComponentsById((long)cloudManufacturerComponentObject.ComponentID, configureDataSourcesHandler: CloudManufacturerComponentParametricsObject.ConfigureDataSources);

                            // Without a PrefixId the component list stays null and the no-results
                            // text is shown, though the root object remains assigned.
                            if (rootCloudManufacturerComponentsRelationshipObject.PrefixId != null)
                            {
                                // Marking the root's own prefix as queried means that when a
                                // parent is loaded later, the root's row under it carries no "
                                // [...]" suffix and selecting it does not refetch it.
                                queriedPrefixIDs.AddUnique((long)rootCloudManufacturerComponentsRelationshipObject.PrefixId);
                                cloudManufacturerComponentObjects = rootCloudManufacturerComponentsRelationshipObject.CloudManufacturerComponentObjects;
                            }
                            break;
                    }

                    List<CloudManufacturerComponentParametricsObject> cloudManufacturerComponentParametricsObjects = null;

                    // Columns are rebuilt only when at least one component came back; a null or
                    // empty list goes straight to the no-results branch.
                    if (cloudManufacturerComponentObjects != null && cloudManufacturerComponentObjects.Count > 0)
                    {
                        cloudManufacturerComponentParametricsObjects = CloudManufacturerComponentParametricsObject.CreateCloudManufacturerComponentParametricsObjects(cloudManufacturerComponentObjects);

                        // Rows get a fresh rendition created from the type's dynamic rendition,
                        // while the column mapping below uses the dynamic rendition itself.
                        cloudManufacturerComponentParametricsDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition);

                        dataSourceObjectToRenditionMapping.Clear();
                        dataSourceObjectToRenditionMapping.Add(typeof(CloudManufacturerComponentParametricsObject), CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition);
                        componentMatrixTreeList.CreateListColumns(dataSourceObjectToRenditionMapping, false, GetType(), freezeFilteringColumn: false);
                        componentMatrixTreeList.ConfigureColumnHeaders(typeof(CloudManufacturerComponentParametricsObject));
                    }

                    // The parametrics list is non-null only if the block above ran, so this branch
                    // runs exactly when at least one component was returned.
                    if (cloudManufacturerComponentObjects != null && cloudManufacturerComponentParametricsObjects != null)
                    {
                        componentMatrixTreeList.ClearAllNodes();

                        if (cloudManufacturerComponentParametricsObjects != null)
                        {
                            // An alternative search leaves the root null, so each component is
                            // added as its own top-level row.
                            if (rootCloudManufacturerComponentsRelationshipObject == null)
                            {
                                foreach (var cloudManufacturerComponentParametricsObject in cloudManufacturerComponentParametricsObjects)
                                {
                                    componentMatrixTreeList.AddAtomicObjects(new List<CloudManufacturerComponentParametricsObject>() { cloudManufacturerComponentParametricsObject }, cloudManufacturerComponentParametricsDataSourceRendition, addAcrossTrees: false, reveal: false, itemCheckStyle: Nevron.UI.WinForm.Controls.ItemCheckStyle.Never);
                                }
                            }
                            else
                            {
                                // The root becomes a key with an empty child list, giving
                                // RecursivelyProcessModel a starting node with nothing loaded
                                // beneath it yet.
                                heirarchicalCloudManufacturerComponentsRelationshipObjects.AddUnique(rootCloudManufacturerComponentsRelationshipObject, new List<CloudManufacturerComponentsRelationshipObject>());
                                RecursivelyProcessModel();
                                componentMatrixTreeList.ReapplyAllFilters();
                                // The first load expands every node; LoadParent later expands only
                                // from the top row, and LoadSibbling restores the saved expansion
                                // state.
                                componentMatrixTreeList.ExpandAll();
                            }

                            // Hides the loading text now that rows exist.
                            ClearPopulateInstruction(true);
                        }
                    }
                    else
                    {
                        UnpopulatedInstructionLabel = noResultsMessage;
                        ShowPopulateInstruction();
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SEARCHING_ADDITIONAL_COMPONENTS, associatedException = e });
            }

            WinUIGlobalLibrary.AlnevioIdle();
        }

        /// <summary>
        /// Does nothing when the current root has no parent prefix. Otherwise it fetches the
        /// parent, records it as queried, lists the old root under it in the map, makes the parent
        /// the new root and rebuilds the tree from it. Example: with root B whose parent is A, the
        /// map gains A with B in its list, the tree shows "[...]" then A, and B's components land
        /// under the B row created as A's child prefix.
        /// </summary>
        private void LoadParent(CloudManufacturerComponentsRelationshipObject cloudManufacturerComponentsRelationshipObject)
        {
            if (cloudManufacturerComponentsRelationshipObject.ParentPrefixId != null)
            {
                WinUIGlobalLibrary.AlnevioBusy();
                
                var parentCloudManufacturerComponentsRelationshipObject = apiLibrary.GetRelatedManufacturerComponentsByPrefixId((long)cloudManufacturerComponentsRelationshipObject.ParentPrefixId);

                // Recording the parent matters once a grandparent is loaded: the parent then
                // appears as a child prefix without " [...]", and selecting it does not fetch it
                // again.
                queriedPrefixIDs.Add((long)parentCloudManufacturerComponentsRelationshipObject.PrefixId);
                heirarchicalCloudManufacturerComponentsRelationshipObjects.AddUnique(parentCloudManufacturerComponentsRelationshipObject, cloudManufacturerComponentsRelationshipObject);
                rootCloudManufacturerComponentsRelationshipObject = parentCloudManufacturerComponentsRelationshipObject;
                RecursivelyProcessModel();
                componentMatrixTreeList.ReapplyAllFilters();
                componentMatrixTreeList.Expand(0, false);

                WinUIGlobalLibrary.AlnevioIdle();
            }
        }

        /// <summary>
        /// Fetches the selected prefix and records it as queried before checking where it belongs.
        /// It is attached only if some loaded relationship object lists that ID among its child
        /// prefixes; the first such object becomes its parent. Otherwise the fetched object is
        /// dropped, yet the ID stays queried, so selecting the row again will not refetch it.
        /// </summary>
        private void LoadSibbling(CloudPrefixObject cloudPrefixObject)
        {
            WinUIGlobalLibrary.AlnevioBusy();
            
            var sibblingCloudManufacturerComponentsRelationshipObject = apiLibrary.GetRelatedManufacturerComponentsByPrefixId((long)cloudPrefixObject.PrefixID);

            queriedPrefixIDs.Add((long)cloudPrefixObject.PrefixID);

            if (heirarchicalCloudManufacturerComponentsRelationshipObjects.Any(x => x.Key.ChildPrefixes.ContainsKey((long)cloudPrefixObject.PrefixID)))
            {
                // The new prefix goes into its parent's child list, and it also becomes a key with
                // an empty list so the recursion treats it as a node in its own right.
                heirarchicalCloudManufacturerComponentsRelationshipObjects.AddUnique(heirarchicalCloudManufacturerComponentsRelationshipObjects.First(x => x.Key.ChildPrefixes.ContainsKey((long)cloudPrefixObject.PrefixID)).Key, sibblingCloudManufacturerComponentsRelationshipObject);
                heirarchicalCloudManufacturerComponentsRelationshipObjects.AddUnique(sibblingCloudManufacturerComponentsRelationshipObject, new List<CloudManufacturerComponentsRelationshipObject>());

                // The rebuild clears every node, so the expansion state is saved first and
                // restored after the rows are recreated.
                componentMatrixTreeList.SaveTreeStates();

                RecursivelyProcessModel();
                componentMatrixTreeList.ReapplyAllFilters();

                componentMatrixTreeList.RestoreTreeStates();

                var cloudPrefixObjects = componentMatrixTreeList.GetAllObjects<CloudPrefixObject>();

                // After the rebuild the new prefix's row is a fresh object, so it is looked up by
                // ID and expanded to show its components.
                if (cloudPrefixObjects.Any(x => x.PrefixID == sibblingCloudManufacturerComponentsRelationshipObject.PrefixId))
                {
                    var cloudPrefixObjectAssociatedNode = cloudPrefixObjects.First(x => x.PrefixID == sibblingCloudManufacturerComponentsRelationshipObject.PrefixId).associatedTreeListNode();
                    cloudPrefixObjectAssociatedNode.Expand();
                }
            }

            WinUIGlobalLibrary.AlnevioIdle();
        }

        /// <summary>
        /// Called with no argument it performs a full rebuild: it clears the tree and the processed
        /// list, adds the "[...]" row first, then starts from the root. From there it walks the map
        /// depth-first, adding each relationship object that has not been processed and descending
        /// into its listed children. A null root after clearing leaves only the placeholder row.
        /// </summary>
        private void RecursivelyProcessModel(CloudManufacturerComponentsRelationshipObject parentCloudManufacturerComponentsRelationshipObject = null)
        {
            if (parentCloudManufacturerComponentsRelationshipObject == null)
            {
                componentMatrixTreeList.ClearAllNodes();
                processedCloudManufacturerComponentsRelationshipObjects.Clear();
                componentMatrixTreeList.AddAtomicObjects(new List<GenericObject>() { loadParentSibblingsObject }, addAcrossTrees: false, reveal: false, itemCheckStyle: Nevron.UI.WinForm.Controls.ItemCheckStyle.Never);
                parentCloudManufacturerComponentsRelationshipObject = rootCloudManufacturerComponentsRelationshipObject;
            }

            if (parentCloudManufacturerComponentsRelationshipObject != null)
            {
                if (!processedCloudManufacturerComponentsRelationshipObjects.Contains(parentCloudManufacturerComponentsRelationshipObject))
                {
                    AddCloudManufacturerComponentsRelationshipObject(parentCloudManufacturerComponentsRelationshipObject);
                    processedCloudManufacturerComponentsRelationshipObjects.Add(parentCloudManufacturerComponentsRelationshipObject);
                }

                if (heirarchicalCloudManufacturerComponentsRelationshipObjects.ContainsKey(parentCloudManufacturerComponentsRelationshipObject))
                {
                    foreach (var childCloudManufacturerComponentsRelationshipObject in heirarchicalCloudManufacturerComponentsRelationshipObjects[parentCloudManufacturerComponentsRelationshipObject])
                    {
                        if (!processedCloudManufacturerComponentsRelationshipObjects.Contains(parentCloudManufacturerComponentsRelationshipObject))
                        {
                            AddCloudManufacturerComponentsRelationshipObject(childCloudManufacturerComponentsRelationshipObject);
                            processedCloudManufacturerComponentsRelationshipObjects.Add(parentCloudManufacturerComponentsRelationshipObject);
                        }
                        
                        // Each child is handled by the recursive call, which adds its rows if they
                        // are not yet processed and then descends into that child's own list.
                        RecursivelyProcessModel(childCloudManufacturerComponentsRelationshipObject);
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the prefix row, then hangs child prefix rows sorted by name and
        /// component rows sorted by part number beneath it. A prefix that already has a row, such
        /// as one created as a child prefix of its parent, reuses that row, so loaded prefixes nest
        /// under their parent instead of appearing at top level. Example: child prefixes
        /// {12:"Resistors", 7:"Capacitors"} with only 12 queried give "Capacitors [...]" then
        /// "Resistors".
        /// </summary>
        private void AddCloudManufacturerComponentsRelationshipObject(CloudManufacturerComponentsRelationshipObject cloudManufacturerComponentsRelationshipObject)
        {
            CloudPrefixObject cloudPrefixObject = null;

            var cloudPrefixObjects = componentMatrixTreeList.GetAllObjects<CloudPrefixObject>();

            if (cloudPrefixObjects.Any(x => x.PrefixID == cloudManufacturerComponentsRelationshipObject.PrefixId))
            {
                cloudPrefixObject = cloudPrefixObjects.First(x => x.PrefixID == cloudManufacturerComponentsRelationshipObject.PrefixId);
            }
            else
            {
                cloudPrefixObject = new CloudPrefixObject((long)cloudManufacturerComponentsRelationshipObject.PrefixId, cloudManufacturerComponentsRelationshipObject.Prefix);
                componentMatrixTreeList.AddAtomicObjects(new List<CloudPrefixObject>() { cloudPrefixObject }, addAcrossTrees: false, reveal: false, itemCheckStyle: Nevron.UI.WinForm.Controls.ItemCheckStyle.Never);
            }
                        
            foreach (var cloudManufacturerComponentsRelationshipObjectChildPrefix in cloudManufacturerComponentsRelationshipObject.ChildPrefixes.OrderBy(x => x.Value))
            {
                StringBuilder childString = new StringBuilder();
                childString.Append(cloudManufacturerComponentsRelationshipObjectChildPrefix.Value);
                
                // Every load rebuilds the tree, so this suffix drops off a prefix's row once that
                // prefix has been fetched.
                if (!queriedPrefixIDs.Contains(cloudManufacturerComponentsRelationshipObjectChildPrefix.Key))
                {
                    childString.Append(" [...]");
                }

                var childCloudPrefixObject = new CloudPrefixObject(cloudManufacturerComponentsRelationshipObjectChildPrefix.Key, childString.ToString());

                cloudPrefixObject.childObjects.AddRange(new List<CloudPrefixObject>() { childCloudPrefixObject }, cloudPrefixObject);

                componentMatrixTreeList.AddAtomicSubObjectsToAtomicObject(cloudPrefixObject, new List<CloudPrefixObject>() { childCloudPrefixObject }, addAcrossTrees: false, itemCheckStyle: Nevron.UI.WinForm.Controls.ItemCheckStyle.Never);
            }

            // Component rows use the rendition set by the last search that returned components, so
            // that search must have run before any hierarchy is rendered.
            var cloudManufacturerComponentParametricsObjects = CloudManufacturerComponentParametricsObject.CreateCloudManufacturerComponentParametricsObjects(cloudManufacturerComponentsRelationshipObject.CloudManufacturerComponentObjects.OrderBy(x => x.ManufacturerPartNumber).ToList());
            cloudPrefixObject.childObjects.AddRange(cloudManufacturerComponentParametricsObjects, cloudPrefixObject);

            componentMatrixTreeList.AddAtomicSubObjectsToAtomicObject(cloudPrefixObject, cloudManufacturerComponentParametricsObjects, cloudManufacturerComponentParametricsDataSourceRendition, addAcrossTrees: false, itemCheckStyle: Nevron.UI.WinForm.Controls.ItemCheckStyle.Never);
        } 

        #region Event Handlers

        /// <summary>
        /// Shows the menu only when it exists, the right button was released, and the pointer is
        /// over a node. The node is selected first because componentContextMenu_CommandClick reads
        /// the selection back. The command is added, and the menu shown, only for objects derived
        /// from CloudManufacturerComponentObject, so right-clicking any other row shows nothing.
        /// </summary>
        protected void treeList_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (componentContextMenu != null)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    componentContextMenu.Commands.Clear();

                    componentContextMenu.associatedTreeList = (AlnevioTreeList)sender;

                    if (componentContextMenu.associatedTreeList.notifyTreeListNode != null)
                    {
                        if (componentContextMenu.associatedTreeList.Nodes.NodeHitTest(e.Location))
                        {
                            componentContextMenu.associatedTreeList.notifyTreeListNode.Selected = true;
                            selectedAtomicObject = componentContextMenu.associatedTreeList.notifyTreeListNode.associatedAtomicObject;

                            if (selectedAtomicObject != null && selectedAtomicObject.GetType().IsTypeDerivedFromType(typeof(CloudManufacturerComponentObject)))
                            {
                                componentContextMenu.Commands.Add(selectComponentCommand);
                                componentContextMenu.Show(System.Windows.Forms.Control.MousePosition);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Raises componentSelectedEvent with the tree's selected component, and only for "Use
        /// Component". Errors are shown to the user and reported along with the command's text.
        /// </summary>
        void componentContextMenu_CommandClick(object sender, Nevron.UI.WinForm.Controls.CommandEventArgs e)
        {
            try
            {
                var cloudManufacturerComponentObject = componentContextMenu.associatedTreeList.GetSelectedObject<CloudManufacturerComponentObject>();

                if ((cloudManufacturerComponentObject != null) && (e.Command == selectComponentCommand))
                {
                    if (componentSelectedEvent != null)
                    {
                        componentSelectedEvent.Invoke(cloudManufacturerComponentObject);
                    }
                }
            }
            catch (Exception exception)
            {
                AlnevioMessageBox.Show("An unexpected error occurred. If you continue to experience this error, please contact support@partsvendor.example.\n\nError details:\n\n" + exception.Message, "Error Executing Menu Action", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CLOUD_SEARCH_MENU, associatedException = exception, associatedValue = e.Command.Properties.Text });
            }
        }

        /// <summary>
        /// Selecting a prefix row whose ID has not been fetched, typically one marked " [...]",
        /// loads it through LoadSibbling; a row already fetched does nothing.
        /// </summary>
        private void treeList_selectedNodeChangedEvent()
        {
            try
            {
                var cloudPrefixObject = componentMatrixTreeList.GetSelectedObject<CloudPrefixObject>();

                if (cloudPrefixObject != null)
                {
                    if (!queriedPrefixIDs.Contains((long)cloudPrefixObject.PrefixID))
                    {
                        LoadSibbling(cloudPrefixObject);
                    }
                }
            }
            catch (Exception exception)
            {
                CoreGlobalLibrary.ReportException(exception);
            }
        }

        private void NodeExpandedCollapsedEvent(AlnevioNTreeListNode treeListNode)
        {
            var atomicObject = treeListNode.associatedAtomicObject;
        }

        /// <summary>
        /// Hit-tests the "[...]" placeholder row; a click on it loads the parent of the current
        /// root. Errors from the fetch or the rebuild are reported rather than thrown.
        /// </summary>
        private void treeList_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (loadParentSibblingsObject.associatedTreeListNode() != null)
                {
                    if (loadParentSibblingsObject.associatedTreeListNode().MouseHitTest(new Nevron.GraphicsCore.NPoint(e.Location)) == Nevron.UI.WinForm.Controls.ItemMouseHitCode.Click)
                    {
                        LoadParent(rootCloudManufacturerComponentsRelationshipObject);
                    }
                }
            }
            catch (Exception exception)
            {
                CoreGlobalLibrary.ReportException(exception);
            }
        }

        /// <summary>
        /// Opens a details dialog for the selected component with this control as owner; Show
        /// returns at once, so the busy state covers only building the dialog.
        /// </summary>
        protected void treeList_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                var cloudManufacturerComponentObject = componentMatrixTreeList.GetSelectedObject<CloudManufacturerComponentObject>();

                if (cloudManufacturerComponentObject != null)
                {
                    WinUIGlobalLibrary.AlnevioBusy();

                    var cloudComponentDetailsDialog = new CloudComponentDetailsDialog(cloudManufacturerComponentObject);                    
                    cloudComponentDetailsDialog.Show(this);
                    
                    WinUIGlobalLibrary.AlnevioIdle();
                }
            }
            catch (Exception exception)
            {
                CoreGlobalLibrary.ReportException(exception);
            }
        }

        #endregion
    }
}
