/*
 * Collects the folders, items and revision links read from an Altium vault into lookup tables.
 * Folders are recorded as parent-to-child lists, and items are recorded per folder and,
 * separately, against their own folder, filtered by an optional HRID substring given at
 * construction. The accessors return copies. WriteModelToFile dumps every item that has exactly
 * one revision, with its revision parameters, as tab-separated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;

using Altium.Sdk.DxpAppServer;
using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    public class VaultModelObject
    {
        internal Dictionary<VaultFolder, List<VaultItem>> vaultFolderItems = new Dictionary<VaultFolder, List<VaultItem>>();
        internal Dictionary<VaultFolder, List<VaultFolder>> vaultFolderStructure = new Dictionary<VaultFolder, List<VaultFolder>>();
        /// <summary>
        /// Every accepted item is a key here, with a null value when it was added without a folder,
        /// so this dictionary rather than vaultFolderItems holds the full item set.
        /// </summary>
        internal Dictionary<VaultItem, VaultFolder> vaultItemToFolderMapping = new Dictionary<VaultItem, VaultFolder>();
        internal List<VaultItemRevisionLink> vaultItemRevisionLinks = new List<VaultItemRevisionLink>();
        /// <summary>
        /// An empty value accepts every item; otherwise an item is kept only if its HRID contains
        /// this text.
        /// </summary>
        string filterItemPreix = string.Empty;

        internal VaultModelObject() : base()
        {}

        internal VaultModelObject(string initFilterItemPreix) : this()
        {
            filterItemPreix = initFilterItemPreix;
        }

        /// <summary>
        /// Returns null both for an unknown item and for an item added with a null folder.
        /// </summary>
        internal VaultFolder GetVaultFolderFromItem(VaultItem vaultItem)
        {
            if (vaultItemToFolderMapping.ContainsKey(vaultItem))
            {
                return vaultItemToFolderMapping[vaultItem];
            }
            return null;
        }

        /// <summary>
        /// Each read builds a new list, so callers may change it without affecting the model.
        /// </summary>
        internal List<VaultItem> AllVaultItems
        {
            get
            {
                List<VaultItem> vaultItems = new List<VaultItem>();
                vaultItems.AddRange(vaultItemToFolderMapping.Keys); ;
                return vaultItems;
            }
        }
 
        internal List<VaultItemRevisionLink> AllVaultItemRevisionLink
        {
            get
            {
                return vaultItemRevisionLinks.ToList();
            }
        }

        public void AddVaultFolder(VaultFolder parentVaultFolder, VaultFolder childVaultFolder = null)
        {
            vaultFolderStructure.AddUnique<VaultFolder, VaultFolder>(parentVaultFolder, childVaultFolder);
        }

        /// <summary>
        /// Every link is appended without checking for ones already held, so adding the same list
        /// twice stores each link twice.
        /// </summary>
        public void AddVaultItemRevisionLinks(VaultItemRevisionLinkList vaultItemRevisionLinkList)
        {
            foreach (VaultItemRevisionLink vaultItemRevisionLink in vaultItemRevisionLinkList)
            {
                vaultItemRevisionLinks.Add(vaultItemRevisionLink);
            }
        }

        public void AddVaultFolderItem(VaultFolder vaultFolder, VaultItem vaultItem)
        {
            // The test is a case-sensitive ordinal substring match anywhere in the HRID: prefix
            // CMP accepts CMP-001 and also X-CMP-2. When a prefix is set, a null HRID throws.
            if(filterItemPreix == string.Empty || vaultItem.HRID.Contains(filterItemPreix))
            {
                // An item without a folder skips the per-folder table but is still mapped below.
                if(vaultFolder!=null)
                {
                    vaultFolderItems.AddUnique<VaultFolder, VaultItem>(vaultFolder, vaultItem);
                }
                vaultItemToFolderMapping.AddUnique<VaultItem, VaultFolder>(vaultItem, vaultFolder);
            }
        }

        #region Test Code  - SchematicSheets.GenerateSchematicBOMDump(true, false);
            /// <summary>
            /// Builds the table in two passes. First, the union of parameter HRIDs over all items
            /// with exactly one revision becomes extra columns; then each such item gets one row.
            /// Items with zero or several revisions are left out of both passes.
            /// </summary>
            public void WriteModelToFile(string fileName)
            {
                DataTable aspectTable = new DataTable();
                List<string> uniqueColumns = new List<string>();

                aspectTable.Columns.Add(new DataColumn("Vault GUID", typeof(string)));
                aspectTable.Columns.Add(new DataColumn("Item GUID", typeof(string)));
                aspectTable.Columns.Add(new DataColumn("Revision GUID", typeof(string)));
                aspectTable.Columns.Add(new DataColumn("HRID", typeof(string)));

                foreach(KeyValuePair<VaultItem, VaultFolder> keyValuePair in vaultItemToFolderMapping)
                {
                    if(keyValuePair.Key.Revisions.Count == 1)
                    {
                        foreach(VaultItemRevisionParameter vaultItemRevisionParameter in keyValuePair.Key.Revisions[0].RevisionParameters)
                        {
                            uniqueColumns.AddUnique<string>(vaultItemRevisionParameter.HRID);
                        }
                    }
                }

                foreach (string column in uniqueColumns)
                {
                    // A parameter HRID equal to one of the four fixed column names, compared
                    // case-insensitively, makes Add throw DuplicateNameException.
                    aspectTable.Columns.Add(new DataColumn(column, typeof(string)));
                }
                foreach(KeyValuePair<VaultItem, VaultFolder> keyValuePair in vaultItemToFolderMapping)
                {
                    if (keyValuePair.Key.Revisions.Count == 1)
                    {
                        VaultItemRevision itemRevision = keyValuePair.Key.Revisions[0];
                        DataRow aspectRow = aspectTable.NewRow();
                        
                        // Every row gets the same fixed vault GUID text.
                        aspectRow["Vault GUID"] = "B7D15EC3-160A-466F-A46C-7801FE6295A7";
                        aspectRow["Item GUID"] = keyValuePair.Key.GUID;
                        // The revision GUID comes from EffectiveRevision(), while the parameter
                        // values below come from Revisions[0].
                        aspectRow["Revision GUID"] = keyValuePair.Key.EffectiveRevision().GUID;
                        aspectRow["HRID"] = keyValuePair.Key.HRID;
                        
                        // Cells for parameters an item lacks stay DBNull. For example, with
                        // columns Value and Package, an item that has only Value leaves Package
                        // unset in its row.
                        foreach(VaultItemRevisionParameter itemRevisionParameter in itemRevision.RevisionParameters)
                        {
                            aspectRow[itemRevisionParameter.HRID] = itemRevisionParameter.ParameterValue;
                        }
                        aspectTable.Rows.Add(aspectRow);
                    }
                }
                StringBuilder sb = new StringBuilder();

                // write the column headers
                foreach (DataColumn dc in aspectTable.Columns)
                {
                    sb.Append(dc.ColumnName.ToStringEx());
                    // Every value, including the last in a line, is followed by a tab, so each
                    // line ends with a trailing tab.
                    sb.Append("\t");
                }
                sb.AppendLine();

                // write the row data
                foreach (DataRow dataRow in aspectTable.Rows)
                {
                    foreach (DataColumn dc in aspectTable.Columns)
                    {
                        sb.Append(dataRow[dc].ToStringEx());
                        sb.Append("\t");
                    }
                    sb.AppendLine();
                }
                // fileName is combined with the local user data folder, and the StreamWriter
                // overwrites any existing file at that path.
                using (StreamWriter writer = new StreamWriter(Path.Combine(CoreGlobalLibrary.LocalUserDataFolder, fileName)))
                {
                    writer.Write(sb.ToString());
                }
            }
        #endregion

    }
}
