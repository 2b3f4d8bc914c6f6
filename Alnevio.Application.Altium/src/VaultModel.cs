using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

using Altium.Sdk.DxpAppServer;

using Alnevio.Platform.Analyser;
using Alnevio.Platform.Resources;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Class that builds a model of Altium's Private Vault from its PWS functions and commands.
    /// </summary>
    public class VaultModel
    {
        #region Private Accessors
            /// <summary>
            /// Read through VaultGlobal on every use, so it follows the current UseNetworkVault
            /// preference.
            /// </summary>
            private VaultClient PrivateVaultClient {
                get
                {
                    return VaultGlobal.PrivateVaultConnector.ActiveVaultClient;
                }
            }

        #endregion

        #region Crawl Item model
            #region Model Creation Functions
                #region CreateVaultObjectModel
                    /// <summary>
                    /// Creates a model of the Vault which contains all folders, relationships and items within the vault from the top level folder down.
                    /// </summary>
                    /// <returns></returns>
                    public VaultModelObject CreateVaultObjectModel(bool includeItemToFolderStructure = true)
                    {
                        //Create a new model to store the iteams in
                        VaultModelObject vaultModelObject = new VaultModelObject();

                        // On failure the partly built model is still returned, not null.
                        try
                        {
                            //Only add the items returned from the vault to our folder structure, where we have existing Folders
                            if (includeItemToFolderStructure)
                            {
                                // Items are fetched per folder while recursing, so only items
                                // inside known folders are added.
                                AddFoldersToModel(PrivateVaultClient, vaultModelObject, true);
                            }
                            else
                            {
                                // Items are fetched once across the whole vault with a null
                                // folder. AddVaultFolderItem is given null, so mapping those items
                                // to folders is left to the model.
                                AddFoldersToModel(PrivateVaultClient, vaultModelObject, false);
                                AddItemsToModel(PrivateVaultClient, vaultModelObject, null);
                            }
                            //Add the Item Child->Parent Links to the model
                            AddItemLinksToModel(PrivateVaultClient, vaultModelObject);
                        }
                        catch (Exception err)
                        {
                            ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_VAULT_MODEL, associatedException = err });
                        }
                        return vaultModelObject;
                    }

                    /// <summary>
                    /// Updates the Items in an existing Vault Object Model
                    /// </summary>
                    /// <param name="vaultModelObject">The model to update</param>
                    public void UpdateItemsInVaultObjectModel(VaultModelObject vaultModelObject)
                    {
                        // If the reload throws after the clears, the model is left with no items
                        // rather than its old ones.
                        try
                        {
                            //Clear the Items from our vaul model
                            vaultModelObject.vaultFolderItems.Clear();
                            // Both the item list and the item-to-folder mapping are cleared
                            // together so that neither holds stale entries after the reload.
                            vaultModelObject.vaultItemToFolderMapping.Clear();

                            //Add the items back to the vault model
                            AddItemsToModel(PrivateVaultClient, vaultModelObject, null);
                        }
                        catch (Exception err)
                        {
                            CoreGlobalLibrary.ReportException(err);
                        }
                    }

                    /// <summary>
                    /// Adds all folders, and Items if option is true, to the supplied VaultModelObject
                    /// </summary>
                    /// <param name="vaultClient">A connected vault client</param>
                    /// <param name="vaultModelObject">The vault model to add to</param>
                    public void AddFoldersToModel(VaultClient vaultClient, VaultModelObject vaultModelObject, bool getItemsInFolder = false)
                    {
                        //Get the top level Release folders, containing all sub-folders
                        VaultFolderList foldersList = vaultClient.GetFolders(string.Empty, new VaultRequestOptions(VaultRequestOption.SubFolders));

                        // The empty filter together with the SubFolders option returns the
                        // top-level folders with their subtrees, which the recursion below walks.
                        RecursivleyProcessFolders(vaultClient, vaultModelObject, foldersList, getItemsInFolder);
                    }

                    /// <summary>
                    /// A recursive method that adds folders into memory and if option is enabled, adds items under each folder into memory
                    /// </summary>  
                    public void RecursivleyProcessFolders(VaultClient vaultClient, VaultModelObject vaultModelObject, VaultFolderList vaultFolderList, bool getItemsInFolder = false)
                    {
                        foreach (VaultFolder folder in vaultFolderList)
                        {
                            // The folder is added before its children and before its items, so a
                            // parent is always present in the model before anything beneath it.
                            vaultModelObject.AddVaultFolder(folder, null);
                            RecursivleyProcessFolders(vaultClient, vaultModelObject, folder.SubFolders, getItemsInFolder);
                            if (getItemsInFolder)
                            {
                                AddItemsToModel(vaultClient, vaultModelObject, folder);
                            }
                        }
                    }

                    /// <summary>
                    /// Adds the items for a folder to a model
                    /// </summary>
                    /// <param name="vaultClient">The vault client to get the folders from</param>
                    /// <param name="vaultModelObject">The model to add the folders into</param>
                    /// <param name="folder">The Folder to add items for. Leave null to add all items</param>
                    public void AddItemsToModel(VaultClient vaultClient, VaultModelObject vaultModelObject, VaultFolder folder)
                    {
                        VaultItemList vaultItemList = null;
                        // A folder query also requests SubFolders; the all-items query does not.
                        if (folder != null)
                        {
                            vaultItemList = vaultClient.GetItems(string.Format("FOLDERGUID = '{0}'", folder.GUID), new VaultRequestOptions(VaultRequestOption.SubFolders, VaultRequestOption.ItemRevisions, VaultRequestOption.ItemFiles, VaultRequestOption.ItemProperties));
                        }
                        else
                        {
                            vaultItemList = vaultClient.GetItems(string.Empty, new VaultRequestOptions(VaultRequestOption.ItemRevisions, VaultRequestOption.ItemFiles, VaultRequestOption.ItemProperties));
                        }
                        
                        //Add the items to the model
                        foreach (VaultItem vaultItem in vaultItemList)
                        {
                            // The folder passed in may be null when all items are loaded.
                            vaultModelObject.AddVaultFolderItem(folder, vaultItem);
                        }
                    }

                    /// <summary>
                    /// Adds the item links(relatipons between items) for all items, to a the supplied model
                    /// </summary>
                    /// <param name="vaultClient">The vault client to get the item links from</param>
                    /// <param name="vaultModelObject">The model to add the item links into</param>
                    public void AddItemLinksToModel(VaultClient vaultClient, VaultModelObject vaultModelObject)
                    {
                        VaultItemRevisionLinkList vaultItemRevisionLinks = vaultClient.GetItemRevisionLinks(string.Empty, new VaultRequestOptions(VaultRequestOption.ItemRevisions));
                        vaultModelObject.AddVaultItemRevisionLinks(vaultItemRevisionLinks);
                    }
                #endregion
                #region GetFolder
                    /// <summary>
                    /// Queries the folder structure of the vault model for the supplied folder name.
                    /// If no folder with that name exists, the supplied folder is added to the add folder command.
                    /// </summary>
                    /// <param name="folderName">The name of the folder to return</param>
                    /// <param name="vaultFolder">The folder to add if no folder with the name exists</param>
                    /// <param name="vaultModelObject">The vault model object</param>
                    /// <param name="addFolderCommand">The pws scripting command to add the folder, created if null</param>
                    /// <param name="atomicCommandGroup">The atomic command group that the command should be created in.</param>
                    /// <returns>The existing folder, or the supplied folder if none exists</returns>
                    public VaultFolder GetFolder(string folderName, VaultFolder vaultFolder, VaultModelObject vaultModelObject, ref ScriptCommandAddFolder addFolderCommand, AtomicCommandGroup atomicCommandGroup)
                    {
                        //Try to find the vault folder in the collection of vaultFolders in the VaultModelObject
                        Func<VaultFolder, bool> matchesFolder = x => x.HRID == folderName && (string.IsNullOrEmpty(vaultFolder.ParentFolderGUID) || x.ParentFolderGUID == vaultFolder.ParentFolderGUID);
                        if (vaultModelObject.vaultFolderStructure.Keys.Any(matchesFolder))
                        {
                            // Matched by HRID, under the same parent where the supplied folder has one.
                            // The first folder with that name wins.
                            vaultFolder = vaultModelObject.vaultFolderStructure.Keys.First(matchesFolder);
                        }
                        else
                        {
                            //If it doesnt exist.
                            //Create the addFolderCommand if it doesnt exist
                            if (addFolderCommand == null)
                            {
                                // Created lazily and handed back through ref, so every folder
                                // added in one release shares one command in the atomic group.
                                addFolderCommand = atomicCommandGroup.CreateCommandAddFolder();
                            }
                            // The returned folder has not been created in the vault yet; it exists
                            // only as a pending entry in the command.
                            addFolderCommand.AddFolder(vaultFolder);
                        }

                        return vaultFolder;
                    }
                #endregion
                #region GetItemFolder
                    /// <summary>
                    /// Gets the vault folder for an item, directly from its File Location
                    /// </summary>
                    /// <param name="releaseFolderLocation">The Vault File Location of the item</param>
                    /// <returns>"Released" is removed from the path and the remaining folder is returned.</returns>
                    public string GetItemFolder(string releaseFolderLocation)
                    {
                        try
                        {
                            // ToStringEx is used so that a null location counts as empty without
                            // throwing here.
                            if (releaseFolderLocation.ToStringEx() != string.Empty)
                            {
                                // Example: "A\B\Released\x" gives "A\B\Released", and the trailing
                                // "Released" is then removed.
                                return Path.GetDirectoryName(releaseFolderLocation).RemoveFromEnd("Released");
                            }
                        }
                        catch (Exception e)
                        {
                            CoreGlobalLibrary.ReportException(e);
                        }
                        return string.Empty;
                    }
                #endregion
                #region CreateItemRevisionLink
                    /// <summary>
                    /// Creates a Vault Item Revision Link from the supplied child and parent vault and revision guids
                    /// </summary>
                    /// <param name="HRID">The HRID of the link</param>
                    /// <param name="childVaultGUID">The child vault</param>
                    /// <param name="childRevisionGUID">The child revision</param>
                    /// <param name="parentVaultGUID">The parent Vault</param>
                    /// <param name="parentRevisionGUID">The parent revision</param>
                    /// <returns></returns>
                    public VaultItemRevisionLink CreateItemRevisionLink(string HRID, string childVaultGUID, string childRevisionGUID, string parentVaultGUID, string parentRevisionGUID)
                    {
                        // The constructor takes the parent pair first, the reverse of this
                        // method's parameter order.
                        VaultItemRevisionLink vaultItemRevisionLink = new VaultItemRevisionLink(parentVaultGUID, parentRevisionGUID, childVaultGUID, childRevisionGUID, string.Empty);
                        vaultItemRevisionLink.HRID = HRID;

                        return vaultItemRevisionLink;
                    }
                #endregion
                #region CreateFolderTaxonomy
                    /// <summary>
                    /// Creates the folder taxonomy for each of the supplied Groupped Component Objects
                    /// </summary>
                    /// <param name="rootFolder">The root folder to root the search for an existing folder</param>
                    /// <param name="groupedComponentObjects">The Grouped objects that should loop the data for creation of taxonomy folders</param>
                    /// <param name="vaultModelObject">The vault model</param>
                    /// <param name="addFolderCommand">The pws scirpting command to add the folder</param>
                    /// <param name="atomicCommandGroup">The atomi commannd group to create the pws script in</param>
                    /// <returns>A Dictionary of the Grouped Component Object and its corresponding FolderGUID</returns>
                    public Dictionary<GroupedComponentObject, VaultFolder> CreateFolderTaxonomy(VaultFolder rootFolder, List<GroupedComponentObject> groupedComponentObjects, VaultModelObject vaultModelObject, ref ScriptCommandAddFolder addFolderCommand, AtomicCommandGroup atomicCommandGroup)
                    {
                        //Create the folder taxonomy based on the Alnevio Solutions catergory structure
                        Dictionary<GroupedComponentObject, VaultFolder> taxonomyDictionary = new Dictionary<GroupedComponentObject, VaultFolder>();

                        // Shared across all components in the call, so a path used by several
                        // components creates each folder only once.
                        Dictionary<string, VaultFolder> existingCategoryFolders = new Dictionary<string, VaultFolder>();

                        foreach (GroupedComponentObject passiveGroupedComponent in groupedComponentObjects)
                        {
                            // The loop does not stop at the first match, so a second
                            // AlnevioCategory attribute would add the same key twice and
                            // Dictionary.Add would throw.
                            foreach (QuarkObject attributeObject in passiveGroupedComponent.attributeData)
                            {
                                if (attributeObject.attributeFriendlyName == "AlnevioCategory")
                                {
                                    string categoryPath = attributeObject.current.ToStringEx();
                                    // Components with no category are left out of the returned
                                    // dictionary.
                                    if (categoryPath != string.Empty)
                                    {
                                        VaultFolder categoryFolder = CreateCategoryFolders(categoryPath, rootFolder, vaultModelObject, ref addFolderCommand, atomicCommandGroup, existingCategoryFolders);
                                        if (categoryFolder != null)
                                        {
                                            taxonomyDictionary.Add(passiveGroupedComponent, categoryFolder);
                                        }
                                    }
                                }
                            }
                        }
                        return taxonomyDictionary;
                    }
                    /// <summary>
                    /// Creates the category folders in the Vault.
                    /// </summary>
                    /// <param name="categoryPath">The Category path of the item</param>
                    /// <param name="rootFolder">The root folder to base the Category path on</param>
                    /// <param name="vaultModelObject">The vault model to query for the existence of folders</param>
                    /// <returns>The VaultFolder of the ending folder of the category</returns>
                    public VaultFolder CreateCategoryFolders(string categoryPath, VaultFolder rootFolder, VaultModelObject vaultModelObject, ref ScriptCommandAddFolder addFolderCommand, AtomicCommandGroup atomicCommandGroup, Dictionary<string, VaultFolder> existingCategoryFolders = null)
                    {
                        if (existingCategoryFolders == null)
                        {
                            existingCategoryFolders = new Dictionary<string, VaultFolder>();
                        }

                        List<string> components;
                        // Example: "Passives > Res" gives ["Passives","Res"]. Empty segments are
                        // dropped and non-alphanumerics are replaced by spaces before trimming.
                        if (categoryPath.Contains(">"))
                        {
                            components = categoryPath.Split(new char[] { '>' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.RemoveNonAlphanumerics(" ")).Select(x => x.Trim()).ToList();
                        }
                        else
                        {
                            // Without a separator, the path is not trimmed after the cleanup.
                            components = new List<string>() { (categoryPath.RemoveNonAlphanumerics(" ")) };
                        }                        

                        VaultFolder currentCategoryFolder = null;
                        string catNameForUniqueness = string.Empty;
                        foreach (string component in components)
                        {
                            // The key accumulates the full path from the root, for example
                            // "|Passives|Res". The same leaf name under different parents
                            // therefore stays distinct here.
                            catNameForUniqueness = string.Join("|", catNameForUniqueness, component);
                            // Keys are lower-cased, so the cache ignores case while GetFolder's
                            // HRID match does not.
                            if (existingCategoryFolders.ContainsKey(catNameForUniqueness.ToLower()))
                            {
                                currentCategoryFolder = existingCategoryFolders[catNameForUniqueness.ToLower()];
                            }
                            else
                            {
                                VaultFolder vaultCategoryFolder = new VaultFolder(component, "89B6B381-D64E-456E-BF2A-E08CBB186A84", true);
                                // The first level hangs under rootFolder and each later level
                                // under the folder just resolved.
                                vaultCategoryFolder.ParentFolderGUID = currentCategoryFolder != null ? currentCategoryFolder.GUID : rootFolder.GUID;

                                // This can return an existing folder with the same name under the
                                // same parent, which then replaces the new folder as the
                                // parent of the next level.
                                vaultCategoryFolder = GetFolder(component, vaultCategoryFolder, vaultModelObject, ref addFolderCommand, atomicCommandGroup);

                                currentCategoryFolder = vaultCategoryFolder;
                                existingCategoryFolders.Add(catNameForUniqueness.ToLower(), vaultCategoryFolder);
                            }
                        }

                        // Null only when the path yields no components, for example one made only
                        // of ">" characters.
                        return currentCategoryFolder;
                    }
                #endregion
            #endregion
        #endregion
    }
}
