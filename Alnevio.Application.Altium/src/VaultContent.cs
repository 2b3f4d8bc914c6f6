/*
 * Reads component content from the content vault through the Altium vault client and fills objects
 * that the add-component dialog and release code use. GetComponentECADData follows each revision
 * of a component item to its linked child revisions and downloads the symbol and footprint child
 * files into temp files. The two crawl methods walk fixed folder-name chains below the root
 * folders and load each matching folder's items through VaultModel.AddItemsToModel. Both crawlers
 * read the static VaultGlobal.ContentVaultConnector, which is null until VaultGlobal.Initialise
 * has run; the resulting exception would be caught and reported.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Net;

using Altium.Sdk.DxpAppServer;

using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;
using Alnevio.Platform.Resources;
using Alnevio.Platform.Analyser;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Handles all functions in the Alnevio Solutions Vault that does not pertain to specific components or options
    /// </summary>
    public class VaultContent
    {        
        #region COMPONENT ITEM
        /// <summary>
        /// Gets the ECAD data from the related component to the component being released
        /// </summary>
        /// <param name="componentItemGUID">The GUID of the parent component to the 3D model.</param>
        public VaultContentObject GetComponentECADData(string componentItemGUID, VaultClient vaultClient)
        {
            // Stays null when vaultClient is null, so callers get null both for a missing client
            // and for any failure.
            VaultContentObject ecadDataObject = null;
            try
            {
                if (vaultClient != null)
                {
                    // One web client serves every download in this call.
                    WebClient webClient = WebClientProxy.CreateProxyAwareWebClient();
                    ecadDataObject = new VaultContentObject(componentItemGUID);
                
                    // Revisions are walked in the order the vault returns them, and each later
                    // symbol or footprint child overwrites the fields. For example, if two
                    // revisions each link a symbol, two temp files are written and the object
                    // keeps the second path and GUID.
                    foreach (VaultItemRevision vaultItemRevision in vaultClient.GetItemByGuid(componentItemGUID, new VaultRequestOptions(VaultRequestOption.ItemRevisions)).Revisions)
                    {
                        // Selects the links whose parent is this revision, so each one yields one
                        // child revision to inspect.
                        foreach (VaultItemRevisionLink vaultItemRevisionLink in vaultClient.GetItemRevisionLinks(string.Format("PARENTITEMREVISIONGUID = '{0}'", vaultItemRevision.GUID), new VaultRequestOptions(VaultRequestOption.SubFolders)))
                        {
                            // Reset for each link; it stays empty for any content type other than
                            // the two below, and then the download is skipped.
                            string tempECADFileLocation = String.Empty;
                            VaultItemRevision childItemRevision = vaultClient.GetItemRevisionByGuid(vaultItemRevisionLink.ChildItemRevisionGUID, new VaultRequestOptions(VaultRequestOption.ContentTypes));

                            // The first GUID fills the symbol fields and the second fills the
                            // footprint fields.
                            switch (childItemRevision.ContentTypeGUID)
                            {
                                case "CB22DA24-E317-11DF-B822-12313F0024A2":
                                    // The chained assignment gives the object field and the local
                                    // the same temp path. Path.GetTempFileName creates an empty
                                    // file, so the path is valid even if nothing is written to it.
                                    ecadDataObject.SymbolItemFileLocation = tempECADFileLocation = Path.GetTempFileName();
                                    ecadDataObject.SymbolItemRevisionGUID = childItemRevision.GUID;
                                    break;
                                case "CB09A478-E317-11DF-B822-12313F0024A2":
                                    ecadDataObject.FootprintItemFileLocation =tempECADFileLocation = Path.GetTempFileName();
                                    ecadDataObject.FootprintItemRevisionGUID = childItemRevision.GUID;
                                    break;
                                
                                default:
                                    break;
                            }
                            
                            if(tempECADFileLocation != String.Empty)
                            {
                                string downloadURL = vaultClient.GetItemRevisionDownloadUrl(childItemRevision.GUID);
                                byte[] downloadData = webClient.DownloadData(new Uri(downloadURL));

                                // If no data comes back, the temp file stays empty but its path is
                                // still kept on the object.
                                if (downloadData != null)
                                {
                                    File.WriteAllBytes(tempECADFileLocation, downloadData);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Discards any partially filled object; temp files already written stay on disk.
                ecadDataObject = null;
                AlnevioMessageBox.Show("The following error occurred trying to get ECAD data:" + "\n\n" + err.Message, "Error Getting ECAD Data", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GETTING_ECAD_DATA, associatedException = err });
            }
            return ecadDataObject;
        }

        #region GENERIC COMPONENTS
        /// <summary>
        /// Method that runs the Content vault crawler, that loads the generic models into memory
        /// Called on load of the the AddComponentFromVault dialog
        /// </summary>
        public List<GenericVaultComponentObject> GetContentVaultGenerics()
        {
            List<GenericVaultComponentObject> genericVaultComponentObjects = new List<GenericVaultComponentObject>();
            try
            {
                // Returns the empty list without crawling when the content vault is not connected.
                if (VaultGlobal.ContentVaultConnector.IsVaultConnectedAttemptConnect(false, false))
                {                    
                    VaultModel vaultModel = new VaultModel();
                    VaultModelObject contentModel = new VaultModelObject("CMP");

                    // Lists the folders whose parent GUID is empty, which is where the name chain
                    // starts.
                    foreach (VaultFolder vaultFolder in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", string.Empty), null))
                    {
                        // Names are lower-cased, so matching ignores case, unlike
                        // CrawlContentVaultForGenerics.
                        if (vaultFolder.HRID.ToLower() == "unified components")
                        {
                            foreach (VaultFolder subFolder in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", vaultFolder.GUID), null))
                            {
                                if (subFolder.HRID.ToLower() == "components - generic")
                                {
                                    foreach (VaultFolder subFolder2 in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", subFolder.GUID), null))
                                    {
                                        // Only the resistors and capacitors branches are followed,
                                        // each down to its "generic chip" subfolder.
                                        if (subFolder2.HRID.ToLower() == "resistors" || subFolder2.HRID.ToLower() == "capacitors")
                                        {
                                            foreach (VaultFolder subFolder3 in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", subFolder2.GUID), null))
                                            {
                                                if (subFolder3.HRID.ToLower() == "generic chip")
                                                {
                                                    // The folder is registered first, then
                                                    // AddItemsToModel queries items by this folder's
                                                    // GUID and adds each one under it in contentModel.
                                                    contentModel.AddVaultFolder(subFolder3, null);
                                                    vaultModel.AddItemsToModel(VaultGlobal.ContentVaultConnector.ActiveVaultClient, contentModel, subFolder3);
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }

                    foreach (VaultItem item in contentModel.AllVaultItems)
                    {
                        // Items without revisions are skipped; otherwise the first revision in the
                        // list supplies the description and the revision object.
                        if (item.Revisions.Count > 0)
                        {
                            VaultItemRevision itemRevision = item.Revisions[0];

                            //Find the relevant icon
                            Image icon = ImageLibrary.transparent16;
                            // Capacitor is tested before resistor, so a description containing
                            // both words gets the capacitor icon; one containing neither keeps the
                            // transparent icon.
                            if (itemRevision.Description.ToLower().Contains("capacitor"))
                            {
                                icon = ImageLibrary.capacitorSymbol;
                            }
                            else if (itemRevision.Description.ToLower().Contains("resistor"))
                            {
                                icon = ImageLibrary.resistorSymbol;
                            }

                            genericVaultComponentObjects.Add(new GenericVaultComponentObject(itemRevision.Description, itemRevision, icon, true));
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The error is only reported, and the list built up to that point is still
                // returned.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CRAWLING_VAULT_FOR_GENERICS, associatedException = err });
            }
            return genericVaultComponentObjects;
        }

        /// <summary>
        /// Crawls the supplied content vault model and writes it to file
        /// </summary>
        /// <param name="vaultModel"></param>
        public void CrawlContentVaultForGenerics(VaultModel vaultModel)
        {            
            // Busy is set before the try and idle is set after the catch, so the idle call also
            // runs when an exception has been caught.
            WinUIGlobalLibrary.AlnevioBusy();
            
            try
            {
                if (VaultGlobal.ContentVaultConnector.IsVaultConnectedAttemptConnect(false, false))
                {
                    VaultModelObject contentModel = new VaultModelObject("CMP");
                    VaultModelObject itemModel = new VaultModelObject("CMP");

                    foreach (VaultFolder TopLevelFolder in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", string.Empty), null))
                    {
                        // Unlike GetContentVaultGenerics, names here must match exactly, case
                        // included.
                        if (TopLevelFolder.HRID == "Unified Components")
                        {
                            foreach (VaultFolder UnifiedComponentsFolder in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", TopLevelFolder.GUID), null))
                            {
                                if (UnifiedComponentsFolder.HRID == "Components")
                                {
                                    foreach (VaultFolder ComponentsFolder in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", UnifiedComponentsFolder.GUID), null))
                                    {
                                        if (ComponentsFolder.HRID == "Basic Passives")
                                        {
                                            // Every direct subfolder of "Basic Passives" is taken,
                                            // with no name filter; deeper subfolders are not
                                            // visited.
                                            foreach (VaultFolder BasicPassivesFolder in VaultGlobal.ContentVaultConnector.ActiveVaultClient.GetFolders(string.Format("PARENTFOLDERGUID = '{0}'", ComponentsFolder.GUID), null))
                                            {
                                                contentModel.AddVaultFolder(BasicPassivesFolder, null);
                                                // Items are fetched through the vaultModel argument
                                                // but stored in the local contentModel.
                                                vaultModel.AddItemsToModel(VaultGlobal.ContentVaultConnector.ActiveVaultClient, contentModel, BasicPassivesFolder);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The collected model is written to a fixed path on the local drive.
                    contentModel.WriteModelToFile(@"c:\temp\BasicPassives.txt");
                }
            }
            catch (Exception err)
            {
                CoreGlobalLibrary.ReportException(err);
            }

            WinUIGlobalLibrary.AlnevioIdle();
        }
        #endregion
        #endregion
    }
}
