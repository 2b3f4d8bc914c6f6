/*
 * Places vault components on the current schematic document, and copies components from the
 * content vault into the private vault. Placement turns an item GUID into that item's first full
 * revision, using the installed vault that the client's vault manager finds by GUID, and then runs
 * a schematic placement command with the vault and revision GUIDs. Acquisition gets an acquisition
 * tree for a content revision and gives each component, symbol and footprint node a lifecycle,
 * naming scheme, generated part number and folder. It then runs the tree and releases a new
 * component revision linked to its symbol and footprint children. The two installed vault handles
 * are cached in fields between calls, and all methods share the cloud library and vault model
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;
using Altium.Sdk.DxpAppServer;
using Altium.Sdk.DxpAppServer.DataAcquisitionServiceProxy;
using DXP;
using DXP.EDMSPublicSchema;
using DXP.IULBSchema;
using System.Windows.Forms;
using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    public class VaultAcquisition
    {
        #region Constant Fields

        /// <summary>
        /// Document kind passed to StartServer when no schematic server is running yet.
        /// </summary>
        const string SCHEMATIC_DOC_TYPE = "SCH";
        /// <summary>
        /// Note attached to the release of the new component revision after acquisition.
        /// </summary>
        const string VAULT_ACQUISITION_NOTE = "Acquired By Alnevio";
        /// <summary>
        /// Source vault service address sent with the acquisition data request, alongside the
        /// content vault GUID and session.
        /// </summary>
        const string CONTENT_VAULT_SERVICE_URL = "http://vault.live.altium.com/vault/?cls=soap";

        /// <summary>
        /// These content-type GUIDs decide which acquired nodes get a generated part number and a
        /// target folder, and they are the keys of the prefix map at the end of the class.
        /// </summary>
        const string COMPONENT_CONTENT_TYPE_GUID = "CB3C11C4-E317-11DF-B822-12313F0024A2";
        const string SYMBOL_CONTENT_TYPE_GUID = "CB22DA24-E317-11DF-B822-12313F0024A2";
        const string FOOTPRINT_CONTENT_TYPE_GUID = "CB09A478-E317-11DF-B822-12313F0024A2";

        /// <summary>
        /// Folder GUIDs used to build the default top-level folder for each content type in
        /// GetTargetFolderForPartAcquisition.
        /// </summary>
        const string COMPONENTS_FOLDER_GUID = "CAEF4CC2-E317-11DF-B822-12313F0024A2";
        const string SYMBOLS_FOLDER_GUID = "CA9FB298-E317-11DF-B822-12313F0024A2";
        const string FOOTPRINTS_FOLDER_GUID = "CA868FAC-E317-11DF-B822-12313F0024A2";

        #endregion

        #region Synchronous

        #region Private Members

        /// <summary>
        /// Private vault handle, found by GUID on the first placement that needs it and reused
        /// afterwards while it is non-null.
        /// </summary>
        DXP.IEDMS_Vault installedPrivateVaultClient = null;

        /// <summary>
        /// Content vault handle, set by placement or acquisition; placement clears it after an
        /// exception so the next call looks it up again.
        /// </summary>
        DXP.IEDMS_Vault installedContentVaultClient = null;

        /// <summary>
        /// Both connectors come from static global state, so every instance of this class works
        /// against the same vault sessions.
        /// </summary>
        BaseVaultConnector PrivateVaultConenctor
        {
            get { return VaultGlobal.PrivateVaultConnector; }
        }
        ContentVaultConnector ContentVaultConnector
        {
            get { return VaultGlobal.ContentVaultConnector; }
        }

        /// <summary>
        /// The active clients can be null; placement checks for null before it looks up the
        /// installed vaults.
        /// </summary>
        VaultClient PrivateVaultClient
        {
            get { return PrivateVaultConenctor.ActiveVaultClient; }
        }

        VaultClient ContentVaultClient
        {
            get { return ContentVaultConnector.ActiveVaultClient; }
        }

        string PrivateVaultName
        {
            get { return AltiumConfigurationManager.PrivateVaultName; }

        }
        string DataAcquisitionServiceURL
        {
            get { return AltiumConfigurationManager.DataAcquisitionServiceURL; }
        }


        #endregion

        #region Constructor

        public VaultAcquisition()
        {

        }

        #endregion

        #region Public Methods




        #region Query Vault

        /// <summary>
        /// Used after a release to store the link between the private vault item and the cloud
        /// component ID.
        /// </summary>
        CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(false);
        /// <summary>
        /// Builds the folder tree for acquisition targets and creates revision links for the
        /// released component.
        /// </summary>
        VaultModel vaultModel = new VaultModel();
        #endregion

        #region Acquire Component

        /// <summary>
        /// Places the private vault item right away if the cloud component has one. Otherwise it
        /// takes the first content vault item, acquires it into the private vault and places the
        /// GUID that comes back. If neither exists, nothing happens. A failed acquisition returns
        /// an empty string, and placement only goes ahead for a non-empty GUID.
        /// </summary>
        public void AcquireAndPlaceVaultComponent(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            string vaultItemGUID = cloudManufacturerComponentObject.GetFirstAssociatedAltiumPrivateVaultComponent();

            //Try Private Vault
            if (vaultItemGUID != null)
            {
                PlaceVaultComponentByItem(vaultItemGUID, true);
            }
            //Try Content Vault
            else if ((vaultItemGUID = cloudManufacturerComponentObject.GetFirstAssociatedAltiumContentVaultComponent(true)) != null)
            {
                string acquiredVaultItemGUID = AcquirePartFromContentVaultToPrivateVault(cloudManufacturerComponentObject, vaultItemGUID);
                PlaceVaultComponentByItem(acquiredVaultItemGUID, true);
            }
        }

        #endregion

        #region Place Vault Component

        /// <summary>
        /// Places straight from the content vault, without copying anything into the private vault.
        /// </summary>
        public void PlaceContentVaultComponent(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            string contentVaultComponentGUID = cloudManufacturerComponentObject.GetFirstAssociatedAltiumContentVaultComponent(true);
            PlaceVaultComponentByItem(contentVaultComponentGUID, false);
        }

        /// <summary>
        /// Places the first private vault item linked to the cloud component, using the private
        /// vault handle.
        /// </summary>
        public void PlacePrivateVaultComponent(CloudManufacturerComponentObject cloudManufacturerComponentObject)
        {
            string contentVaultComponentGUID = cloudManufacturerComponentObject.GetFirstAssociatedAltiumPrivateVaultComponent();
            PlaceVaultComponentByItem(contentVaultComponentGUID, true);
        }

        /// <summary>
        /// Passes false, so the lookup uses the content vault handle.
        /// </summary>
        public void PlaceVaultComponent(GenericVaultComponentObject genericVaultComponentObject)
        {
            PlaceVaultComponentByItem(genericVaultComponentObject.associatedVaultItemRevision.ItemGUID, false);
        }

        /// <summary>
        /// Picks the private or content handle by the flag, looks the item up by GUID with full
        /// revision and files, and places its first revision. A null partID becomes part 1 further
        /// down. Any exception is reported as a soft exception and not rethrown.
        /// </summary>
        public void PlaceVaultComponentByItem(string vaultItemGUID, bool privateNotContent, int? partID = null )
        {
            try
            {
                //To escape from previous crash with an exception being thrown
                if (vaultItemGUID.ToStringEx() != string.Empty)
                {
                    // Each handle is looked up only while its field is null, so later calls reuse
                    // it even if the connector's active client changes.
                    if (installedPrivateVaultClient == null && PrivateVaultClient != null)
                    {
                        DXP.IEDMS_VaultManager vaultManager = EDP.Utils.GetVaultManager();
                        installedPrivateVaultClient = DXP.IEDMS_VaultManagerHelper.GetInstalledVaultByGUID(vaultManager, PrivateVaultClient.Guid);
                    }
                    if (installedContentVaultClient == null && ContentVaultClient != null)
                    {
                        DXP.IEDMS_VaultManager vaultManager = EDP.Utils.GetVaultManager();
                        installedContentVaultClient = DXP.IEDMS_VaultManagerHelper.GetInstalledVaultByGUID(vaultManager, ContentVaultClient.Guid);
                    }
                    // If the chosen vault is not installed in the client, the else branch shows a
                    // message explaining how to add it.
                    DXP.IEDMS_Vault clientToUse = privateNotContent ? installedPrivateVaultClient : installedContentVaultClient;
                    if (clientToUse != null)
                    {
                        // Only the first revision of the lookup result is used; if the item is not
                        // found, nothing is placed and no message is shown.
                        DXP.TEDMS_GetOptionSet getOptions = new TEDMS_GetOptionSet(DXP.TEDMS_GetOption.eGET_FULL_ITEM_REVISION);
                        DXP.TEDMS_VaultFlagSet vaultFlags = new TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.eVAULTFLAG_SHOW_FILES);
                        DXP.IULB_ItemRevision vaultItemRevision = DXP.IULB_ItemsResultHelper.GetFirstItemRevision(DXP.IEDMS_VaultHelper.GetItemsByGUID(clientToUse, vaultItemGUID, getOptions, vaultFlags, null));

                        if (vaultItemRevision != null)
                        {
                            PlaceVaultComponentByVaultAndRevision(clientToUse.GetVaultGUID(), vaultItemRevision.GetGUID(), partID);
                        }
                    }
                    else
                    {
                        if (privateNotContent)
                        {
                            AlnevioMessageBox.Show("Cannot access the vault '" + PrivateVaultName + "' to place the component.\n\nPlease ensure the content vault is configured in your preferences.\n\nDXP > Preferences > Data Management > Vaults > Add Altium Content Vault", "Private Vault Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            AlnevioMessageBox.Show("Cannot access the Altium Content Vault to place the component.\n\nPlease ensure the content vault is configured in your preferences.\n\nDXP > Preferences > Data Management > Vaults > Add Altium Content Vault", "Content Vault Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the content handle is cleared here, which forces a new lookup next time;
                // the private handle stays cached.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_PLACING_VAULT_COMPONENT, associatedException = ex });
                installedContentVaultClient = null;
            }
        }

        /// <summary>
        /// Makes sure a schematic server exists, needs a current schematic document, and then runs
        /// the placement command with pipe-separated arguments. For example, a null partID with
        /// vault V and revision R gives "PartId=1|VaultGUID=V|RevisionGUID=R".
        /// </summary>
        void PlaceVaultComponentByVaultAndRevision(string vaultGUID, string itemRevisionGUID, int? partID = null)
        {
            SCH.ISch_ServerInterface schServer = SCH.GlobalVars.SchServer;
            if (schServer == null)
            {
                // If the server cannot be started, the failure is reported, schServer stays null,
                // and nothing is placed.
                if (DXP.GlobalVars.Client.StartServer(SCHEMATIC_DOC_TYPE))
                {
                    schServer = SCH.GlobalVars.SchServer;
                }
                else
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_STARTING_DXP_SCHEMATIC_SERVER });
                }
            }
            if (schServer != null)
            {
                // Placement targets the current document; without one, the user gets an
                // information message instead.
                if (SCH.ISch_ServerInterfaceHelper.GetCurrentSchDocument(schServer) != null)
                {
                    StringBuilder commandArguments = new StringBuilder();
                    commandArguments.Append("PartId=");
                    commandArguments.Append(partID.HasValue ? partID.Value.ToString() : "1");
                    commandArguments.Append("|VaultGUID=");
                    commandArguments.Append(vaultGUID);
                    commandArguments.Append("|RevisionGUID=");
                    commandArguments.Append(itemRevisionGUID);
                    DXP.Utils.RunCommand("Sch:PlaceIntegratedComponentFromVault", commandArguments.ToString());
                }
                else
                {
                    AlnevioMessageBox.Show("Please select a schematic document to place the component", "No Schematic Document Selected", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Acquire a Part from the Altium Content Vault into the private vault, given the content vault item GUID
        /// </summary>
        internal string AcquirePartFromContentVaultToPrivateVault(CloudManufacturerComponentObject cloudManufacturerComponentObject, string vaultItemGUID)
        {
            // Returns the private vault GUID of the acquired component item. It stays empty if
            // there is no GUID, no connection, no revision, no node to acquire or no component
            // node. A null vaultItemGUID skips all the work.
            string privatePartNumber = string.Empty;
            if (vaultItemGUID != null)
            {
                try
                {
                    // Connecting to both vaults is attempted. If either fails, the method returns
                    // the empty string without any message.
                    if (this.ContentVaultConnector.IsVaultConnectedAttemptConnect() && PrivateVaultConenctor.IsVaultConnectedAttemptConnect())
                    {
                        if (installedContentVaultClient == null && ContentVaultClient.Guid != null)
                        {
                            DXP.IEDMS_VaultManager vaultManager = EDP.Utils.GetVaultManager();
                            installedContentVaultClient = DXP.IEDMS_VaultManagerHelper.GetInstalledVaultByGUID(vaultManager, ContentVaultClient.Guid);
                        }
                        if (installedContentVaultClient != null)
                        {
                            DXP.TEDMS_GetOptionSet getOptions = new TEDMS_GetOptionSet(DXP.TEDMS_GetOption.eGET_FULL_ITEM_REVISION);
                            DXP.TEDMS_VaultFlagSet vaultFlags = new TEDMS_VaultFlagSet(DXP.TEDMS_VaultFlag.eVAULTFLAG_SHOW_FILES);
                            // The content item's first full revision is the only revision GUID
                            // sent to the acquisition service.
                            DXP.IULB_ItemRevision vaultItemRevision = DXP.IULB_ItemsResultHelper.GetFirstItemRevision(DXP.IEDMS_VaultHelper.GetItemsByGUID(installedContentVaultClient, vaultItemGUID, getOptions, vaultFlags, null));

                            if (vaultItemRevision != null)
                            {
                                AutoPartNumberGeneration autoPartNumberGeneration = new AutoPartNumberGeneration(null);

                                AcquisitionTree AcquisitionTree;
                                // The private session is set on the client, and both sessions are
                                // passed so the service can read from the content vault and write
                                // to the private vault.
                                DataAcquisitionClient DataAcquisitionClient = new DataAcquisitionClient(DataAcquisitionServiceURL);
                                DataAcquisitionClient.SessionID = PrivateVaultClient.SessionID;


                                DataAcquisitionClient.GetAcquisitionData(out AcquisitionTree, CONTENT_VAULT_SERVICE_URL, ContentVaultClient.Guid, ContentVaultClient.SessionID, PrivateVaultClient.SessionID, new string[] { vaultItemRevision.GetGUID() });


                                // Work goes on only when at least one node is not in the Normal
                                // state. If all nodes are Normal, nothing runs, the model is not
                                // refreshed and the result stays empty.
                                if (AcquisitionTree.Items.Any(x => x.State != AcquisitionNodeState.Normal))
                                {
                                    {
                                        List<AcquisitionNodeOfALU_ItemVaultItem> acquisitionNodes = new List<AcquisitionNodeOfALU_ItemVaultItem>();
                                        List<string> generatedPartNumbers = new List<string>();
                                        // Every item node gets the private vault's lifecycle and
                                        // naming scheme for its content type. Component, symbol
                                        // and footprint nodes also get a generated part number and
                                        // a folder.
                                        foreach (AcquisitionNodeItem item in AcquisitionTree.Items)
                                        {
                                            if (item.Kind == AcquisitionNodeKind.Item && item != null)
                                            {
                                                AcquisitionNodeOfALU_ItemVaultItem vaultItem = item as AcquisitionNodeOfALU_ItemVaultItem;
                                                vaultItem.TargetVaultData.LifeCycleDefinitionGUID = PrivateVaultClient.GetLifeCycleDefinitionByContentType(vaultItem.TargetVaultData.ContentTypeGUID).GUID;
                                                vaultItem.TargetVaultData.RevisionNamingSchemeGUID = PrivateVaultClient.GetNamingSchemeByContentType(vaultItem.TargetVaultData.ContentTypeGUID).GUID;

                                                //Assign to Part Number Generator if Applicable
                                                if (vaultItem.TargetVaultData.ContentTypeGUID == COMPONENT_CONTENT_TYPE_GUID
                                                    || vaultItem.TargetVaultData.ContentTypeGUID == SYMBOL_CONTENT_TYPE_GUID
                                                    || vaultItem.TargetVaultData.ContentTypeGUID == FOOTPRINT_CONTENT_TYPE_GUID)
                                                {
                                                    string generatedPartNumber = null;

                                                    VaultFolder vaultFolder = null;
                                                    // The numbers issued earlier in this loop are passed
                                                    // in and each new one is added after it. The
                                                    // content-type check above ensures the prefix map
                                                    // has the key, for example CMP- for a component.
                                                    autoPartNumberGeneration.GenerateNewHRID(PersistentVaultModel.PersistentPrivateVaultModelObject, ref generatedPartNumber, generatedPartNumbers
                                                        , vaultContentTypeToPrefixMapping[vaultItem.TargetVaultData.ContentTypeGUID]);

                                                    generatedPartNumbers.Add(generatedPartNumber);
                                                    vaultItem.TargetVaultData.HRID = generatedPartNumber;

                                                    // The folder GUID is set only when the lookup
                                                    // succeeded and returned a folder; otherwise the
                                                    // node keeps the target folder it came with.
                                                    if (GetTargetFolderForPartAcquisition(ref vaultFolder, vaultItem.TargetVaultData.ContentTypeGUID, cloudManufacturerComponentObject.FirstCategory))
                                                    {
                                                        if (vaultFolder != null)
                                                        {
                                                            vaultItem.TargetVaultData.FolderGUID = vaultFolder.GUID;
                                                        }
                                                    }
                                                    // If the tree holds more than one component node,
                                                    // the GUID of the last one is kept.
                                                    if (vaultItem.TargetVaultData.ContentTypeGUID == COMPONENT_CONTENT_TYPE_GUID)
                                                    {
                                                        privatePartNumber = vaultItem.TargetVaultData.GUID;
                                                    }

                                                    acquisitionNodes.Add(item as AcquisitionNodeOfALU_ItemVaultItem);
                                                }

                                            }
                                            else
                                            {
                                                acquisitionNodes.Add(item as AcquisitionNodeOfALU_ItemVaultItem);
                                            }
                                        }

                                        // Runs the tree with the changed target data, which
                                        // creates the items in the private vault.
                                        DataAcquisitionClient.ExecuteTree(ContentVaultClient.SessionID, PrivateVaultClient.SessionID, AcquisitionTree);

                                        // Release steps follow only when a component node was
                                        // found in the tree.
                                        if (privatePartNumber != string.Empty)
                                        {
                                            VaultScript vaultScript = new VaultScript();
                                            vaultScript.TimeOut = 300000;

                                            AtomicCommandGroup releaseComponentRevisions = vaultScript.AddCommandGroup("Release Component Revisions");

                                            // Loads the newly acquired item from the private vault
                                            // with its child objects, so its effective revision
                                            // can be copied.
                                            VaultItem acquiredItem = PrivateVaultClient.GetItemByGuid(privatePartNumber, new VaultRequestOptions { VaultRequestOption.IncludeAllChildObjects });

                                            //Create the next revision of the acquired component, carrying over its comment and description
                                            VaultItemRevision newRevision = new VaultItemRevision(true);
                                            newRevision.ItemGUID = acquiredItem.GUID;
                                            newRevision.ItemHRID = acquiredItem.HRID;
                                            newRevision.Comment = VaultTypesHelper.EffectiveRevision(acquiredItem).Comment;
                                            newRevision.Description = VaultTypesHelper.EffectiveRevision(acquiredItem).Description;
                                            // The next revision ID comes from the component naming
                                            // scheme and the current effective revision.
                                            newRevision.SetNextRevisionID(PrivateVaultClient.GetNamingSchemeByContentType(COMPONENT_CONTENT_TYPE_GUID), VaultTypesHelper.EffectiveRevision(acquiredItem));

                                            VaultItemRevisionParameterList revisionParameters = newRevision.RevisionParameters;
                                            VaultItemRevisionParameter alnevioIdParameter = new VaultItemRevisionParameter();
                                            alnevioIdParameter.HRID = "AlnevioID";
                                            // Reading Value throws when ComponentID has no value.
                                            // The outer catch then reports it, and the method
                                            // still returns the GUID already stored.
                                            alnevioIdParameter.ParameterValue = cloudManufacturerComponentObject.ComponentID.Value.ToStringEx();
                                            revisionParameters.Add(alnevioIdParameter);

                                            releaseComponentRevisions.CreateCommandAddRevision().AddRevision(newRevision);

                                            //Link the symbol and footprint revisions of the acquired component to the new revision
                                            VaultItemRevisionLinkList revisionLinks = new VaultItemRevisionLinkList();
                                            // Picks the links whose parent is the current
                                            // effective revision. Only their symbol and footprint
                                            // children are linked to the new revision, with both
                                            // ends in the private vault.
                                            string linkFilter = string.Format("PARENTITEMREVISIONGUID = '{0}'", VaultTypesHelper.EffectiveRevision(acquiredItem).GUID);
                                            foreach (VaultItemRevisionLink existingLink in PrivateVaultClient.GetItemRevisionLinks(linkFilter, new VaultRequestOptions { VaultRequestOption.IncludeItemRevisionLinks }))
                                            {
                                                VaultItemRevision childRevision = PrivateVaultClient.GetItemRevisionByGuid(existingLink.ChildItemRevisionGUID, new VaultRequestOptions { VaultRequestOption.IncludeParameters });
                                                if (childRevision.ContentTypeGUID == SYMBOL_CONTENT_TYPE_GUID || childRevision.ContentTypeGUID == FOOTPRINT_CONTENT_TYPE_GUID)
                                                {
                                                    revisionLinks.Add(vaultModel.CreateItemRevisionLink(childRevision.ItemHRID, PrivateVaultClient.Guid, childRevision.GUID, PrivateVaultClient.Guid, newRevision.GUID));
                                                }
                                            }

                                            // The release carries the links, an empty string
                                            // argument and the acquisition note.
                                            releaseComponentRevisions.CreateCommandReleaseItemRevision().AddReleaseItem(newRevision, revisionLinks, "", VAULT_ACQUISITION_NOTE);

                                            // The add and release commands share one command group
                                            // and are run by a single script call.
                                            PrivateVaultClient.ExecuteScript(vaultScript);

                                            // After the release, the private GUID is linked to the
                                            // cloud ID, added to the cloud component object, and
                                            // its external update hook is called.
                                            cloudAPILibrary.SetAltiumPrivateVaultAltiumIdToAlnevioId(privatePartNumber, cloudManufacturerComponentObject.ComponentID.Value);
                                            cloudManufacturerComponentObject.AddAssociatedAltiumPrivateVaultComponent(PrivateVaultClient.Guid, privatePartNumber);
                                            cloudManufacturerComponentObject.OnExternalUpdate();
                                        }


                                    }
                                    // Refreshes the shared model so it sees the new items and
                                    // folders. This runs whenever the tree had nodes that were not
                                    // Normal, even if no component node was found.
                                    PersistentVaultModel.RefreshPersistentVaultModel();
                                }
                            }
                        }
                        else
                        {
                            // Shown when the connections succeeded but the installed content vault
                            // could not be found.
                            AlnevioMessageBox.Show("Cannot access the Altium Content Vault to acquire the component.\n\nPlease ensure the content vault is configured in your preferences.\n\nDXP > Preferences > Data Management > Vaults > Add Altium Content Vault", "Content Vault Unavailable", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is reported, and the method returns whatever privatePartNumber
                    // held when it failed.
                    ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ACQUIRING_PARTS_FROM_CONTENT_VAULT, associatedException = ex });
                }
            }

            return privatePartNumber;
        }


        /// <summary>
        /// Returns true on a succesful run, and false on exception or another critical failure.
        /// </summary>
        bool GetTargetFolderForPartAcquisition(ref VaultFolder vaultFolder, string contentTypeGUID, string categoryPath = null)
        {
            // The result is true when a folder was found and nothing had to be created, or when
            // the folder creation script ran. It is false when the script threw, or when the
            // content type has no folder.
            bool setFolderParameter = false;

            VaultScript vaultScript = new VaultScript();
            vaultScript.TimeOut = 300000;

            AtomicCommandGroup createFolders = vaultScript.AddCommandGroup("Create Folders");

            ScriptCommandAddFolder scriptCommandAddFolder = null;
            VaultModelObject vaultModelObject = new VaultModelObject();
            // Loads the private vault's current folders into a new model object on each call, so
            // lookups reflect the vault as it is now.
            vaultModel.AddFoldersToModel(PrivateVaultClient, vaultModelObject, false);

            if (contentTypeGUID == COMPONENT_CONTENT_TYPE_GUID)
            {
                VaultFolder componentFolder = new VaultFolder("Components", COMPONENTS_FOLDER_GUID, true);
                // GetFolder may leave scriptCommandAddFolder non-null; when any of these calls
                // does, the queued script is run below.
                componentFolder = vaultModel.GetFolder("Components", componentFolder, vaultModelObject, ref scriptCommandAddFolder, createFolders);

                // Category subfolders under the components folder are used only when the
                // preference is on and the category path is non-empty. Symbols and footprints
                // always go to their top-level folders.
                if (AlnevioPreferences.UseCategoryTaxonomyPartAcquisition && categoryPath.ToStringEx() != string.Empty)
                {
                    vaultFolder = vaultModel.CreateCategoryFolders(categoryPath, componentFolder, vaultModelObject, ref scriptCommandAddFolder, createFolders);
                }
                else
                {
                    vaultFolder = componentFolder;
                }

            }
            else if (contentTypeGUID == SYMBOL_CONTENT_TYPE_GUID)
            {
                vaultFolder = new VaultFolder("Symbols", SYMBOLS_FOLDER_GUID, true);
                vaultFolder = vaultModel.GetFolder("Symbols", vaultFolder, vaultModelObject, ref scriptCommandAddFolder, createFolders);
            }
            else if (contentTypeGUID == FOOTPRINT_CONTENT_TYPE_GUID)
            {
                vaultFolder = new VaultFolder("Footprints", FOOTPRINTS_FOLDER_GUID, true);
                vaultFolder = vaultModel.GetFolder("Footprints", vaultFolder, vaultModelObject, ref scriptCommandAddFolder, createFolders);
            }

            // If the script throws, vaultFolder is still assigned but the result is false, so the
            // caller does not use it.
            if (scriptCommandAddFolder != null)
            {
                try
                {
                    PrivateVaultClient.ExecuteScript(vaultScript);
                    setFolderParameter = true;
                }
                catch (Exception ex)
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_EXECUTING_VAULT_SCRIPT_CREATE_CATEGORY_FOLDERS, associatedException = ex });
                }
            }
            else if (vaultFolder != null)
            {
                setFolderParameter = true;
            }

            return setFolderParameter;
        }
        #endregion


        /// <summary>
        /// Part number prefixes keyed by content-type GUID. Only these three types are ever looked
        /// up, which matches the check in the acquisition loop.
        /// </summary>
        static Dictionary<string, string> vaultContentTypeToPrefixMapping = new Dictionary<string, string>()
        {
            { COMPONENT_CONTENT_TYPE_GUID, "CMP-" },
            { SYMBOL_CONTENT_TYPE_GUID, "SYM-" },
            { FOOTPRINT_CONTENT_TYPE_GUID, "PCC-" }
        };

        #endregion
        #endregion

    }
}
