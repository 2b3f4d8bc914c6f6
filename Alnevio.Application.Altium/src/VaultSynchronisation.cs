namespace Alnevio.Application.Altium
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using global::Altium.Sdk.DxpAppServer;
    using Alnevio.Platform.Analyser;
    using Alnevio.Platform.Cloud;
    using Alnevio.Platform.Core;
    using Alnevio.Platform.WinUI;

    /// <summary>
    /// A convenience wrapper to the vault extension APIs
    /// </summary>
    public class VaultSynchronisation
    {
        /// <summary>
        /// The number of items we download per cloud query
        /// </summary>
        private const int QUERY_CHUNK_SIZE = 100;

        /// <summary>
        /// The release note added to newly created components
        /// </summary>
        private const string VAULT_MIGRATION_RELEASE_NOTE = "Migrated and Released by Alnevio";

        /// <summary>
        /// Gets the private vault connector.
        /// </summary>
        /// <value>The private vault connector.</value>
        private BaseVaultConnector PrivateVaultConnector
        {
            get { return VaultGlobal.PrivateVaultConnector; }
        }

        /// <summary>
        /// Gets the private vault client.
        /// </summary>
        /// <value>The private vault client.</value>
        private VaultClient PrivateVaultClient
        {
            get { return PrivateVaultConnector.ActiveVaultClient; }
        }

        /// <summary>
        /// The cloud API library component handles interaction with the service
        /// </summary>
        private readonly CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(false);

        /// <summary>
        /// The vault model maintains a list of folders and item IDs
        /// </summary>
        private readonly VaultModel vaultModel = new VaultModel();

        // *************************************************************************
        // **************               CONSTRUCTORS                  **************
        // *************************************************************************

        /// <summary>
        /// Initializes a new instance of the <see cref="VaultSynchronisation"/> class.
        /// </summary>
        public VaultSynchronisation()
        {
        }

        /// <summary>
        /// Synchronises the private vault items Alnevio and Altium IDs to revision parameters
        /// </summary>
        public void SynchronisePrivateVaultToAlnevioIDMappings()
        {
            // Check vault connection status and attempt connect
            if (PrivateVaultConnector.IsVaultConnectedAttemptConnect(false, false))
            {
                // Create the vault model
                VaultModelObject vaultModelObject = vaultModel.CreateVaultObjectModel(false);
                SynchronisePrivateVaultToAlnevioIDMappings(vaultModelObject);
            }
        }

        /// <summary>
        /// Synchronises the private vault to alnevio identifier mappings.
        /// </summary>
        /// <param name="vaultModelObject">The vault model object.</param>
        public void SynchronisePrivateVaultToAlnevioIDMappings(VaultModelObject vaultModelObject)
        {
            // Check cloud connection status and attempt connect
            if (CloudGlobal.CloudConnector.IsCloudConnectedAttemptReconnect())
            {
                // Create platform AltiumID to AlnevioID mappings from all the private vault items
                var vaultAltiumIDToAlnevioIDMappings = new List<Tuple<string, string>>();
                // Every revision of every component item is scanned, so an item whose revisions
                // carry the same AlnevioID adds the same pair more than once; each copy is looked
                // up and added separately below.
                foreach (VaultItem privateVaultItem in vaultModelObject.AllVaultItems)
                {
                    foreach (VaultItemRevision privateVaultItemRevision in privateVaultItem.Revisions)
                    {
                        // Only components carry a Alnevio ID
                        if (privateVaultItemRevision.ContentTypeGUID == "CB3C11C4-E317-11DF-B822-12313F0024A2")
                        {
                            // Create a mapping if there is a Alnevio ID present
                            foreach (VaultItemRevisionParameter vaultRevisionParameter in privateVaultItemRevision.RevisionParameters)
                            {
                                if (vaultRevisionParameter.HRID == "AlnevioID")
                                {
                                    // The tuple holds the parameter value first and the item GUID
                                    // second; the matching below compares Item1 with AlnevioId and
                                    // Item2 with AltiumId, so this order must stay as it is.
                                    vaultAltiumIDToAlnevioIDMappings.Add(new Tuple<string, string>(vaultRevisionParameter.ParameterValue, privateVaultItem.GUID));
                                }
                            }
                        }
                    }
                }

                // Retrieve all the platform Altium ID to Alnevio ID mappings in chunks
                var retrievedAltiumIDToAlnevioIDMappings = new List<MelnotroAlnevioMappingItem>();
                bool bLastQueryPage = false;
                int iCurrentQueryIndex = 0;
                while (!bLastQueryPage)
                {
                    // ReSharper disable once SuggestUseVarKeywordEvident
                    List<MelnotroAlnevioMappingItem> retrievedMappingsChunk = cloudAPILibrary.GetAltiumVaultAltiumIDToAlnevioIDMappings(PrivateVaultClient.Guid, iCurrentQueryIndex, QUERY_CHUNK_SIZE);
                    iCurrentQueryIndex += QUERY_CHUNK_SIZE;
                    if (retrievedMappingsChunk.Count > 0)
                    {
                        retrievedAltiumIDToAlnevioIDMappings.AddRange(retrievedMappingsChunk);
                    }
                    else
                    {
                        bLastQueryPage = true;
                    }
                }

                // Create lists to store mappings to create/update and rationalise lists
                var vaultAltiumIDToAlnevioIDMappingsToAdd = new List<Tuple<string, string>>();
                var vaultAltiumIDToAlnevioIDMappingsToUpdate = new List<MelnotroAlnevioMappingItem>();
                foreach (Tuple<string, string> alnevioIDToAltiumIDMappingElement in vaultAltiumIDToAlnevioIDMappings)
                {
                    // A cloud mapping counts as current only when both the Alnevio ID text and the
                    // vault item GUID match; a changed ID on the same item yields one add for the
                    // new pair and one removal for the old.
                    List<MelnotroAlnevioMappingItem> alnevioIDToAltiumIDMappingToSearch = retrievedAltiumIDToAlnevioIDMappings.Where(x => x.AlnevioId.ToString() == alnevioIDToAltiumIDMappingElement.Item1 && x.MelnotroId == alnevioIDToAltiumIDMappingElement.Item2).ToList();
                    if (alnevioIDToAltiumIDMappingToSearch.Count == 0)
                    {
                        // If we can't find anything, add a new mapping
                        vaultAltiumIDToAlnevioIDMappingsToAdd.Add(new Tuple<string, string>(alnevioIDToAltiumIDMappingElement.Item1, alnevioIDToAltiumIDMappingElement.Item2));
                    }
                    else
                    {
                        // If we find a match then it's a current mapping and shouldn't be cleared
                        vaultAltiumIDToAlnevioIDMappingsToUpdate.AddRange(alnevioIDToAltiumIDMappingToSearch);
                    }
                }

                // Add new mappings with long parse
                foreach (var mappingToAdd in vaultAltiumIDToAlnevioIDMappingsToAdd)
                {
                    long iAlnevioId;
                    // IDs that do not parse as a long are skipped, so a malformed AlnevioID
                    // parameter never reaches the cloud and is never added.
                    if (long.TryParse(mappingToAdd.Item1, out iAlnevioId))
                    {
                        cloudAPILibrary.SetAltiumPrivateVaultAltiumIdToAlnevioId(mappingToAdd.Item2, iAlnevioId);
                    }
                }

                // Remove mappings that no longer exist
                List<MelnotroAlnevioMappingItem> lMappingsToRemove = retrievedAltiumIDToAlnevioIDMappings.Except(vaultAltiumIDToAlnevioIDMappingsToUpdate).ToList();
                foreach (var mappingToRemove in lMappingsToRemove)
                {
                    cloudAPILibrary.ClearAltiumPrivateVaultAltiumIdToAlnevioId(mappingToRemove.MelnotroId, mappingToRemove.AlnevioId);
                }
            }
        }

        /// <summary>
        /// Synchronises a project design with a Vault.
        /// </summary>
        /// <param name="designProjectModelObject">The model data representing a project design.</param>
        /// <param name="vaultModelObject">The model data representing the contents of the Vault.</param>
        /// <returns>True: All components successfully released - False: Errors occurred, user cancelled the process</returns>
        internal bool SynchroniseDesignToPrivateVault(DesignProjectModelObject designProjectModelObject, VaultModelObject vaultModelObject)
        {
            bool bDesignUpdateRequired = false;  // Flag to indicate that the design needs to be saved to accomodate changes made during synchronization

            try
            {
                // Check vault connection status and attempt connect
                if (!PrivateVaultConnector.IsVaultConnectedAttemptConnect(false, false))
                {
                    return bDesignUpdateRequired;
                }

                // *********************************************************************************
                // * VAULT NAMING SCHEMES, LIFECYCLE DEFINITIONS, ITEMS & FOLDER DEFINITIONS       *
                // *********************************************************************************

                // Get the default naming scheme and lifecycle definitions by content type
                VaultRevisionNamingScheme vaultComponentNamingScheme = PrivateVaultClient.GetNamingSchemeByContentType("CB3C11C4-E317-11DF-B822-12313F0024A2");
                VaultLifeCycleDefinition vaultComponentLifeCycleDefinition = PrivateVaultClient.GetLifeCycleDefinitionByContentType("CB3C11C4-E317-11DF-B822-12313F0024A2");
                VaultRevisionNamingScheme vaultComponentSymbolNamingScheme = PrivateVaultClient.GetNamingSchemeByContentType("CB22DA24-E317-11DF-B822-12313F0024A2");
                VaultLifeCycleDefinition vaultComponentSymbolLifeCycleDefinition = PrivateVaultClient.GetLifeCycleDefinitionByContentType("CB22DA24-E317-11DF-B822-12313F0024A2");
                VaultRevisionNamingScheme vaultComponentFootprintNamingScheme = PrivateVaultClient.GetNamingSchemeByContentType("CB09A478-E317-11DF-B822-12313F0024A2");
                VaultLifeCycleDefinition vaultComponentFootprintLifeCycleDefinition = PrivateVaultClient.GetLifeCycleDefinitionByContentType("CB09A478-E317-11DF-B822-12313F0024A2");

                // Lookups for the links and the deferred items created while building the script
                var dictSymbolLinkToVaultItemRevision = new Dictionary<string, VaultItemRevisionLink>();
                var dictFootprintLinkToVaultItemRevision = new Dictionary<string, VaultItemRevisionLink>();
                var dictDeferredCreateVaultObjects = new Dictionary<string, List<AlnevioVaultObject>>();

                // Create the main script to release design components and all associate items
                VaultScript vaultScript = new VaultScript { TimeOut = 300000/* milliseconds */ };
                AtomicCommandGroup atomicAllComponentsCommandGroup = vaultScript.AddCommandGroup("Release Component");
                ScriptCommandAddFolder vaultFolderCreationCommand = null;
                VaultFolder vaultComponentFolder = new VaultFolder("Components", "CAEF4CC2-E317-11DF-B822-12313F0024A2", true);
                VaultFolder vaultComponentSymbolFolder = new VaultFolder("Symbols", "CA9FB298-E317-11DF-B822-12313F0024A2", true);
                VaultFolder vaultComponentFootprintFolder = new VaultFolder("Footprints", "CA868FAC-E317-11DF-B822-12313F0024A2", true);

                // Create the required folder structures if not present
                vaultComponentFolder = vaultModel.GetFolder("Components", vaultComponentFolder, vaultModelObject, ref vaultFolderCreationCommand, atomicAllComponentsCommandGroup);
                vaultComponentSymbolFolder = vaultModel.GetFolder("Symbols", vaultComponentSymbolFolder, vaultModelObject, ref vaultFolderCreationCommand, atomicAllComponentsCommandGroup);
                vaultComponentFootprintFolder = vaultModel.GetFolder("Footprints", vaultComponentFootprintFolder, vaultModelObject, ref vaultFolderCreationCommand, atomicAllComponentsCommandGroup);

                // Items created and revisions index
                int iItemsCreated = 0;
                int iRevisionsAdded = 0;

                // Error/other control flows
                bool bCancelUpdate = false;

                // Create a subset of the design components grouped by component (consolidates items from multiple sheets into a whole)
                List<GroupedComponentObject> groupedCompleteComponentObjects = designProjectModelObject.VaultUpdateComponentObjects.Where(x => x.VaultKeyValue() != string.Empty && x.SyncToVaultEnabled).ToList();

                // Remove duplicate components based upon the alnevio ID
                List<GroupedComponentObject> groupedCompleteComponentObjectsFiltered = new List<GroupedComponentObject>();
                foreach (GroupedComponentObject groupedComponentObject in groupedCompleteComponentObjects)
                {
                    // Only the first component with a given numerical Alnevio ID is kept; later
                    // ones with the same ID are dropped, so they get no item, revision or category
                    // folder of their own.
                    if (groupedCompleteComponentObjectsFiltered.Any(x => x.NumericalAlnevioID.Value == groupedComponentObject.NumericalAlnevioID.Value) == false)
                    {
                        groupedCompleteComponentObjectsFiltered.Add(groupedComponentObject);
                    }
                }

                // Validate user actions based upon state of data in the design
                if (groupedCompleteComponentObjectsFiltered.Count == 0)
                {
                    AlnevioMessageBox.Show("There are no components with a Alnevio ID present.\n\nUpdate the design to include Alnevio IDs for components before attempting to synchronize with the Vault.", "No Valid Components To Synchronize", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bCancelUpdate = true;
                }
                else if (designProjectModelObject.VaultUpdateComponentObjects.Any(x => x.AlnevioID == string.Empty))
                {
                    if (AlnevioMessageBox.Show("There are components which do not have associated Alnevio IDs. These components will not be synchronized with the Vault.\n\nDo you want to continue and process components with valid Alnevio IDs?", "Invalid Components Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        bCancelUpdate = true;
                    }
                }

                // This check runs even when the user already cancelled above, so the user may see
                // a second prompt whose answer no longer matters.
                if (designProjectModelObject.VaultUpdateComponentObjects.Any(x => x.DetermineVaultAction() == AlnevioVaultObject.E_VaultItemActionType.error_invalid_ecad || x.DetermineVaultAction() == AlnevioVaultObject.E_VaultItemActionType.failed_to_determine))
                {
                    if (AlnevioMessageBox.Show("There are components which cannot be processed due to errors. These components will not be synchronized with the Vault.\n\nDo you want to continue and process components without errors?", "Component Errors Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        bCancelUpdate = true;
                    }
                }

                // If we're proceeding then build the vault operations
                if (bCancelUpdate == false)
                {
                    // Dictionary to hold taxonomy->source mapping
                    Dictionary<GroupedComponentObject, VaultFolder> folderStructureMapping = new Dictionary<GroupedComponentObject, VaultFolder>();

                    // If we are creating folders from the categories then construct the folder tree
                    if (designProjectModelObject.vaultCreateFoldersFromCategories)
                    {
                        // Components with no entry in this mapping fall back to the top-level
                        // Components folder when their item is created.
                        folderStructureMapping = vaultModel.CreateFolderTaxonomy(vaultComponentFolder, groupedCompleteComponentObjectsFiltered, vaultModelObject, ref vaultFolderCreationCommand, atomicAllComponentsCommandGroup);
                    }

                    // Create the script with the commands to perform vault operations
                    foreach (GroupedComponentObject groupedComponentObject in groupedCompleteComponentObjectsFiltered)
                    {
                        // Create the vault item and the revision(s)
                        VaultItem vaultComponentItem = null;
                        VaultItemRevision vaultComponentItemRevision = new VaultItemRevision(true);
                        VaultItemRevisionLinkList vaultComponentItemRevisionLinks = new VaultItemRevisionLinkList();
                        ScriptCommandAddItem vaultComponentItemAddCommand = atomicAllComponentsCommandGroup.CreateCommandAddItem();
                        ScriptCommandAddRevision vaultComponentRevisionAddCommand = atomicAllComponentsCommandGroup.CreateCommandAddRevision();

                        // Determine the vault action for the item
                        AlnevioVaultObject.E_VaultItemActionType vaultItemActionType = groupedComponentObject.DetermineVaultAction();

                        // This is a new component that doesn't exist in the vault...just add
                        if (vaultItemActionType == AlnevioVaultObject.E_VaultItemActionType.create_new_item)
                        {
                            // Only create the item if it has an HRID
                            if (groupedComponentObject.ItemHRID != string.Empty)
                            {
                                // Create the values for the vault item and add it to the script command
                                string vaultComponentFolderGuid = vaultComponentFolder.GUID;
                                if (folderStructureMapping.ContainsKey(groupedComponentObject))
                                {
                                    vaultComponentFolderGuid = folderStructureMapping[groupedComponentObject].GUID;
                                }

                                vaultComponentItem = new VaultItem(groupedComponentObject.ItemHRID, "CB3C11C4-E317-11DF-B822-12313F0024A2", vaultComponentFolderGuid, vaultComponentLifeCycleDefinition.GUID, vaultComponentNamingScheme.GUID, true);
                                vaultComponentItemRevision.ItemGUID = vaultComponentItem.GUID;
                                vaultComponentItemRevision.ItemHRID = vaultComponentItem.HRID;
                                vaultComponentItemRevision.InitRevisionID(vaultComponentNamingScheme);
                                vaultComponentItem.Revisions.Add(vaultComponentItemRevision);
                                vaultComponentItemAddCommand.AddItem(vaultComponentItem);
                                iItemsCreated++;
                            }
                        }
                        else if (vaultItemActionType == AlnevioVaultObject.E_VaultItemActionType.create_new_revision)
                        {
                            // We are releasing a new revision of an existing component

                            // Associate the vault item revision with the existing vault item and add it to the script command
                            vaultComponentItem = groupedComponentObject.AssociatedVaultItem;
                            vaultComponentItemRevision.ItemGUID = groupedComponentObject.AssociatedVaultItem.GUID;
                            vaultComponentItemRevision.ItemHRID = groupedComponentObject.AssociatedVaultItem.HRID;
                            // The next revision ID is derived from the item's effective revision
                            // using the component naming scheme, so the scheme has to be the one
                            // the existing item was created with.
                            vaultComponentItemRevision.SetNextRevisionID(vaultComponentNamingScheme, vaultComponentItem.EffectiveRevision());
                            vaultComponentRevisionAddCommand.AddRevision(vaultComponentItemRevision);

                            iRevisionsAdded++;
                        }

                        // Only do the following if it's new/updated component
                        if (vaultComponentItem != null)
                        {
                            // Write the parameters from the component to the vault item revision
                            foreach (QuarkObject componentParameter in groupedComponentObject.attributeData)
                            {
                                if (componentParameter.attributeName.Contains("co_ParametricParam"))
                                {
                                    // Only add the parameters we want to....we always want to add Alnevio ID
                                    if (designProjectModelObject.vaultSyncParametricParameterNames.Contains(componentParameter.attributeFriendlyName) || componentParameter.attributeFriendlyName == "AlnevioID")
                                    {
                                        // Parameter names are compared without case, so only the
                                        // first of two attributes differing only in case is
                                        // written.
                                        if (vaultComponentItemRevision.RevisionParameters.Any(x => x.HRID.ToLower() == componentParameter.attributeFriendlyName.ToLower()) == false)
                                        {
                                            VaultItemRevisionParameterList revisionParameters = vaultComponentItemRevision.RevisionParameters;
                                            revisionParameters.Add(new VaultItemRevisionParameter { HRID = componentParameter.attributeFriendlyName, ParameterValue = componentParameter.current.ToStringEx() });
                                        }
                                    }
                                }
                            }

                            // Set the comment to the manufacturer part number if present
                            if (designProjectModelObject.vaultSyncManufacturerPartAsComment)
                            {
                                if (groupedComponentObject.attributeData.Any(x => x.AttributeFriendlyName == "Manufacturer Part Number"))
                                {
                                    vaultComponentItemRevision.Comment = groupedComponentObject.attributeData.Find(x => x.AttributeFriendlyName == "Manufacturer Part Number").current.ToStringEx();
                                }
                            }

                            // Set the description to the part's
                            if (designProjectModelObject.vaultSyncDescription)
                            {
                                vaultComponentItemRevision.ItemDescription = groupedComponentObject.Description;
                                vaultComponentItemRevision.Description = groupedComponentObject.Description;
                            }

                            ProcessChildVaultObjects(groupedComponentObject.VaultSymbols.Cast<AlnevioVaultObject>().ToList(), "CB22DA24-E317-11DF-B822-12313F0024A2", vaultComponentSymbolFolder, vaultComponentSymbolNamingScheme, vaultComponentSymbolLifeCycleDefinition, atomicAllComponentsCommandGroup, vaultComponentItemAddCommand, vaultComponentItemRevision, vaultComponentItemRevisionLinks, dictSymbolLinkToVaultItemRevision, dictDeferredCreateVaultObjects);
                            // Footprints share the deferred dictionary, so a repeated footprint HRID
                            // within one component is deferred until the script has been
                            // committed.
                            ProcessChildVaultObjects(groupedComponentObject.VaultFootprints.Cast<AlnevioVaultObject>().ToList(), "CB09A478-E317-11DF-B822-12313F0024A2", vaultComponentFootprintFolder, vaultComponentFootprintNamingScheme, vaultComponentFootprintLifeCycleDefinition, atomicAllComponentsCommandGroup, vaultComponentItemAddCommand, vaultComponentItemRevision, vaultComponentItemRevisionLinks, dictFootprintLinkToVaultItemRevision, dictDeferredCreateVaultObjects);

                            // Command to release the revision
                            ScriptCommandReleaseItemRevision vaultComponentItemRevisionReleaseCommand = atomicAllComponentsCommandGroup.CreateCommandReleaseItemRevision();
                            vaultComponentItemRevisionReleaseCommand.AddReleaseItem(vaultComponentItemRevision, vaultComponentItemRevisionLinks, string.Empty, VAULT_MIGRATION_RELEASE_NOTE);
                        }
                    }

                    // We have commands for add/update to push to the vault
                    if (iItemsCreated > 0 || iRevisionsAdded > 0)
                    {
                        // Items and revisions are counted separately so the prompt can list
                        // additions and updates on their own lines.
                        if (AlnevioMessageBox.Show("The following updates are ready to be applied to the vault. Confirm that you want to:\n\n" + (iItemsCreated > 0 ? "Add " + iItemsCreated + " component(s)\n" : string.Empty) + (iRevisionsAdded > 0 ? "Update " + iRevisionsAdded + " component(s)\n" : string.Empty), "Confirm Vault Operation", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            try
                            {
                                // Execute the script to write to the vault
                                PrivateVaultClient.ExecuteScript(vaultScript);
                                // The design is marked for update as soon as the main script
                                // succeeds; a failing deferred pass can reset this to false and
                                // suppress the success message.
                                bDesignUpdateRequired = true;

                                // Write the revisions for any component objects which have dependencies
                                if (dictDeferredCreateVaultObjects.Count > 0)
                                {
                                    VaultModelObject vaultRevisionsModelObject = vaultModel.CreateVaultObjectModel(true);
                                    // The model is rebuilt after the commit so the component items
                                    // created by the script can be found when linking deferred
                                    // revisions.
                                    bDesignUpdateRequired = ProcessDeferredCreationVaultObjects(designProjectModelObject, vaultRevisionsModelObject, dictDeferredCreateVaultObjects, vaultComponentSymbolNamingScheme);
                                }

                                if (bDesignUpdateRequired)
                                {
                                    AlnevioMessageBox.Show("All components successfully released to the vault", "Component Release Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            catch (Exception e)
                            {
                                AlnevioMessageBox.Show("Vault script execution failed:\n\n" + e.Message, "Vault Script Execution Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_EXECUTING_VAULT_SCRIPT, associatedException = e });
                            }
                        }
                    }
                    else
                    {
                        // With nothing to release no script is run; answering Yes only marks the
                        // design for saving.
                        if (AlnevioMessageBox.Show("All components already exist in the vault.\n\nDo you want to update vault links in the design and search indexes?", "Design Update", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            bDesignUpdateRequired = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                AlnevioMessageBox.Show("The following error occurred trying to update the hosted vault content:\n\n" + e.Message, "Error Updating Hosted Vault", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_SYNCING_DESIGN_TO_PRIVATE_VAULT, associatedException = e });
            }

            return bDesignUpdateRequired;
        }

        /// <summary>
        /// Processes the child vault objects.
        /// </summary>
        /// <param name="vaultObjects">The vault objects.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="vaultFolder">The vault folder.</param>
        /// <param name="vaultRevisionNamingScheme">The vault revision naming scheme.</param>
        /// <param name="vaultLifeCycleDefinition">The vault life cycle definition.</param>
        /// <param name="atomicCommandGroup">The atomic command group.</param>
        /// <param name="addItemCommand">The add item command.</param>
        /// <param name="parentVaultItemRevision">The parent vault item revision.</param>
        /// <param name="parentVaultItemRevisionLinks">The parent vault item revision links.</param>
        /// <param name="vaultObjectsPendingCreation">Dictionary of item HRID to item revision link</param>
        /// <param name="vaultObjectsDeferredCreation">Objects whose creation is deferred until the script has been committed</param>
        private void ProcessChildVaultObjects(List<AlnevioVaultObject> vaultObjects, string contentType, VaultFolder vaultFolder, VaultRevisionNamingScheme vaultRevisionNamingScheme, VaultLifeCycleDefinition vaultLifeCycleDefinition, AtomicCommandGroup atomicCommandGroup, ScriptCommandAddItem addItemCommand, VaultItemRevision parentVaultItemRevision, VaultItemRevisionLinkList parentVaultItemRevisionLinks, Dictionary<string, VaultItemRevisionLink> vaultObjectsPendingCreation, Dictionary<string, List<AlnevioVaultObject>> vaultObjectsDeferredCreation = null)
        {
            // If there are multiple links in a component, process them
            VaultItem lastVaultItemCreated = null;

            // ReSharper disable once SuggestUseVarKeywordEvident
            Dictionary<string, VaultItemRevisionLink> dictPendingCreateVaultItemRevisionLinks = new Dictionary<string, VaultItemRevisionLink>();
            foreach (AlnevioVaultObject vaultObject in vaultObjects)
            {
                // Do not process a blank HRID..it may not have been released properly last time
                if (vaultObject.ItemHRID != string.Empty)
                {
                    // An HRID already queued by an earlier component reuses that link instead of
                    // creating a second item with the same HRID in the same script.
                    if (!vaultObjectsPendingCreation.ContainsKey(vaultObject.ItemHRID))
                    {
                        VaultItem vaultObjectItem = null;
                        VaultItemRevisionLink vaultObjectItemRevisionLink = null;

                        // Determine the vault action for the item to determine what children we link
                        AlnevioVaultObject.E_VaultItemActionType vaultItemActionType = vaultObject.DetermineVaultAction();
                        if (vaultItemActionType == AlnevioVaultObject.E_VaultItemActionType.no_action)
                        {
                            // The item already exists, link to the existing item revision
                            vaultObjectItemRevisionLink = vaultModel.CreateItemRevisionLink(vaultObject.AssociatedVaultItem.HRID, PrivateVaultClient.Guid, vaultObject.AssociatedVaultItem.EffectiveRevision().GUID, PrivateVaultClient.Guid, parentVaultItemRevision.GUID);
                        }
                        else if (vaultItemActionType == AlnevioVaultObject.E_VaultItemActionType.create_new_item)
                        {
                            // If we have two revisions with the same HRID e.g. two footprints with the same name, we need to defer the
                            // creation of the second item with the same HRID until the script has committed (this way we link to the footprint revision)
                            if (lastVaultItemCreated != null && lastVaultItemCreated.HRID == vaultObject.ItemHRID)
                            {
                                // The duplicate is keyed by the GUID of the item being created in
                                // this script, which only exists in the vault after the script
                                // commits; the deferred pass fetches that item by this key and
                                // releases a further revision of it.
                                vaultObjectsDeferredCreation.AddUnique(lastVaultItemCreated.GUID, vaultObject, false);

                                // ReSharper disable once RedundantJumpStatement
                                continue;  // Partially process the item - we'll finish once we've committed the script - we have to defer it because
                                           // of the HRID collision issue where we need a link to the software node at the time of committing it
                            }
                            else
                            {
                                // Create the item
                                vaultObjectItem = new VaultItem(vaultObject.ItemHRID, contentType, vaultFolder.GUID, vaultLifeCycleDefinition.GUID, vaultRevisionNamingScheme.GUID, true);
                                addItemCommand.AddItem(vaultObjectItem);
                                VaultItemRevision vaultFootprintRevision = new VaultItemRevision(true);
                                vaultFootprintRevision.ItemGUID = vaultObjectItem.GUID;
                                vaultFootprintRevision.ItemHRID = vaultObjectItem.HRID;
                                vaultFootprintRevision.Comment = vaultObject.VaultComment();
                                vaultFootprintRevision.InitRevisionID(vaultRevisionNamingScheme);
                                vaultObjectItem.Revisions.Add(vaultFootprintRevision);

                                // Add the library hash used for checking whether there has been any modification to the source
                                VaultItemRevisionParameterList vaultFootprintRevisionParameters = vaultFootprintRevision.RevisionParameters;
                                // The library file hash is stored on each released symbol or
                                // footprint revision so later changes to the source file can be
                                // detected.
                                vaultFootprintRevisionParameters.Add(new VaultItemRevisionParameter { HRID = "LibraryFileHash", ParameterValue = vaultObject.LibraryFileHash });

                                // Have to release the item immediately to get the revision ID for the link
                                atomicCommandGroup.CreateCommandReleaseItemRevision().AddReleaseItem(vaultFootprintRevision, new VaultItemRevisionLinkList(), vaultModel.GetItemFolder(vaultObject.LibraryFile), VAULT_MIGRATION_RELEASE_NOTE);

                                // Create the link between the component and the item
                                vaultObjectItemRevisionLink = vaultModel.CreateItemRevisionLink(vaultFootprintRevision.ItemHRID, PrivateVaultClient.Guid, vaultFootprintRevision.GUID, PrivateVaultClient.Guid, parentVaultItemRevision.GUID);
                            }
                        }
                        else if (vaultItemActionType == AlnevioVaultObject.E_VaultItemActionType.create_new_revision)
                        {
                            // We are SubReleasing a new revision of an existing item
                            vaultObjectItem = vaultObject.AssociatedVaultItem;
                            VaultItemRevision vaultSubReleaseRevision = new VaultItemRevision(true);
                            vaultSubReleaseRevision.ItemGUID = vaultObject.AssociatedVaultItem.GUID;
                            vaultSubReleaseRevision.ItemHRID = vaultObject.AssociatedVaultItem.HRID;
                            vaultSubReleaseRevision.Comment = vaultObject.VaultComment();
                            vaultSubReleaseRevision.SetNextRevisionID(vaultRevisionNamingScheme, vaultObject.AssociatedVaultItem.EffectiveRevision());
                            atomicCommandGroup.CreateCommandAddRevision().AddRevision(vaultSubReleaseRevision);

                            // Add the library hash used for checking whether there has been any modification to the source
                            VaultItemRevisionParameterList subReleaseParameters = vaultSubReleaseRevision.RevisionParameters;
                            subReleaseParameters.Add(new VaultItemRevisionParameter { HRID = "LibraryFileHash", ParameterValue = vaultObject.LibraryFileHash });

                            // Have to release the item immediately to get the revision ID for the link
                            atomicCommandGroup.CreateCommandReleaseItemRevision().AddReleaseItem(vaultSubReleaseRevision, new VaultItemRevisionLinkList(), vaultModel.GetItemFolder(vaultObject.LibraryFile), VAULT_MIGRATION_RELEASE_NOTE);
                            vaultObjectItemRevisionLink = vaultModel.CreateItemRevisionLink(vaultSubReleaseRevision.ItemHRID, PrivateVaultClient.Guid, vaultSubReleaseRevision.GUID, PrivateVaultClient.Guid, parentVaultItemRevision.GUID);
                        }

                        // If we have a project item then set it to the last VaultItem
                        if (vaultObjectItem != null)
                        {
                            lastVaultItemCreated = vaultObjectItem;
                        }

                        if (vaultObjectItemRevisionLink != null)
                        {
                            // Add to the links for inclusion in the script command at the time of add item revision
                            parentVaultItemRevisionLinks.Add(vaultObjectItemRevisionLink);

                            // Pass back the created revision links for use later
                            dictPendingCreateVaultItemRevisionLinks.AddUnique(vaultObject.ItemHRID, vaultObjectItemRevisionLink, true);
                        }
                    }
                    else
                    {
                        // The item is already being created for another component, reuse its link
                        parentVaultItemRevisionLinks.Add(vaultObjectsPendingCreation[vaultObject.ItemHRID]);
                    }
                }
            }

            // Make {Symbol,Footprint}VaultItemRevisionLink dictionary reusable for parent component usage to prevent duplicated vault items when existing float components are re-created
            vaultObjectsPendingCreation.AddRangeUnique(dictPendingCreateVaultItemRevisionLinks);
        }

        /// <summary>
        /// Releases the revisions of the objects whose creation was deferred until the main script was committed.
        /// </summary>
        /// <param name="designProjectModelObject">The design project model object.</param>
        /// <param name="vaultModelObject">The vault model object.</param>
        /// <param name="vaultObjectsPendingCreation">The vault objects pending creation.</param>
        /// <param name="vaultRevisionNamingScheme">The vault revision naming scheme.</param>
        /// <returns>True when all deferred objects have been processed</returns>
        private bool ProcessDeferredCreationVaultObjects(DesignProjectModelObject designProjectModelObject, VaultModelObject vaultModelObject, Dictionary<string, List<AlnevioVaultObject>> vaultObjectsPendingCreation, VaultRevisionNamingScheme vaultRevisionNamingScheme)
        {
            bool bResult = false;

            try
            {
                bool bUpdateDesign = false;
                // Each pass releases at most one deferred object per key, since further revisions
                // of the same item need the previous one committed first to derive the next
                // revision ID; the loop runs until every list is empty.
                while (bUpdateDesign == false)
                {
                    VaultScript vaultRevisionsScript = new VaultScript { TimeOut = 300000/* milliseconds */ };
                    AtomicCommandGroup atomicAllComponentsRevisionsCommandGroup = vaultRevisionsScript.AddCommandGroup("Release Component Revisions");

                    int iVaultRevisionOperations = 0;
                    foreach (KeyValuePair<string, List<AlnevioVaultObject>> vaultObject in vaultObjectsPendingCreation)
                    {
                        if (vaultObject.Value.Count > 0)
                        {
                            AlnevioVaultObject originalVaultObject = vaultObject.Value.First();
                            // The object is removed before its parent is checked, so an object
                            // with no parent component is dropped instead of being retried
                            // forever.
                            vaultObject.Value.Remove(originalVaultObject);
                            if (originalVaultObject != null)
                            {
                                // Create the link and revision for the vault item
                                GroupedComponentObject parentGroupedComponentObject = designProjectModelObject.GetVaultParentComponentObject(originalVaultObject);
                                if (parentGroupedComponentObject != null)
                                {
                                    VaultItem SubReleaseVaultItem = PrivateVaultClient.GetItemByGuid(vaultObject.Key, new VaultRequestOptions { VaultRequestOption.IncludeRevisions });
                                    // The parent's first revision is looked up by HRID in the
                                    // refreshed model.
                                    VaultItemRevision vaultParentItemRevision = vaultModelObject.AllVaultItems.Find(x => x.HRID == parentGroupedComponentObject.ItemHRID).Revisions.First();

                                    // ReSharper disable once SuggestUseVarKeywordEvident
                                    VaultItemRevision SubReleaseVaultItemRevision = new VaultItemRevision(true);
                                    SubReleaseVaultItemRevision.ItemGUID = SubReleaseVaultItem.GUID;
                                    SubReleaseVaultItemRevision.ItemHRID = SubReleaseVaultItem.HRID;
                                    SubReleaseVaultItemRevision.Comment = originalVaultObject.VaultComment();
                                    SubReleaseVaultItemRevision.SetNextRevisionID(vaultRevisionNamingScheme, SubReleaseVaultItem.EffectiveRevision());
                                    atomicAllComponentsRevisionsCommandGroup.CreateCommandAddRevision().AddRevision(SubReleaseVaultItemRevision);

                                    // Add the library hash used for checking whether there has been any modification to the source
                                    VaultItemRevisionParameterList subReleaseVaultItemRevisionParameters = SubReleaseVaultItemRevision.RevisionParameters;
                                    subReleaseVaultItemRevisionParameters.Add(new VaultItemRevisionParameter { HRID = "LibraryFileHash", ParameterValue = originalVaultObject.LibraryFileHash });

                                    // Have to release the item immediately to get the revision ID for the link
                                    atomicAllComponentsRevisionsCommandGroup.CreateCommandReleaseItemRevision().AddReleaseItem(SubReleaseVaultItemRevision, new VaultItemRevisionLinkList(), vaultModel.GetItemFolder(originalVaultObject.LibraryFile), VAULT_MIGRATION_RELEASE_NOTE);
                                    iVaultRevisionOperations++;
                                }
                            }
                        }
                    }

                    // A pass where every remaining object was skipped runs no script, but the
                    // lists have still shrunk, so the loop ends.
                    if (iVaultRevisionOperations > 0)
                    {
                        PrivateVaultClient.ExecuteScript(vaultRevisionsScript);
                    }

                    // Filter any empty entries
                    vaultObjectsPendingCreation.Where(x => x.Value.Count == 0).ToDictionary(x => x.Key, y => y.Value).Select(x => x.Key).ToList().ForEach(x => vaultObjectsPendingCreation.Remove(x));

                    // Once we get through all empty links we can stop
                    if (vaultObjectsPendingCreation.Count == 0)
                    {
                        bUpdateDesign = true;
                        bResult = true;
                    }
                }
            }
            catch (Exception e)
            {
                AlnevioMessageBox.Show("The following error occurred trying to update the hosted vault content:\n\n" + e.Message, "Error Updating Hosted Vault", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_SYNCING_DESIGN_TO_PRIVATE_VAULT, associatedException = e });
            }

            return bResult;
        }
    }
}
