// Stand-in for Altium Designer's vault server: one store file per vault address, in
// HostSettings.VaultFolder, named after the address's host and port ("127.0.0.1_9780.xml" for
// http://127.0.0.1:9780/vault/?cls=soap):
//   <Vault Guid="..." Name="..."><User Name="..." Password="..."/><Folder .../><Item ...><Revision ...>
//   <Parameter HRID="..." Value="..."/></Revision></Item><Link .../></Vault>
// A revision's files are kept in "<address>.files/<revision GUID>/".
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Altium.Sdk.DxpAppServer;
using Altium.Sdk.DxpAppServer.DataAcquisitionServiceProxy;

namespace Altium.StandIn
{
    public class VaultStore
    {
        internal const string NamingScheme = "5A8B7C1E-2D34-4F56-9A0B-1C2D3E4F5A61";
        internal const string LifeCycle = "6B9C8D2F-3E45-4A67-8B1C-2D3E4F5A6B72";

        static readonly Dictionary<string, VaultStore> stores = new Dictionary<string, VaultStore>();
        static readonly Dictionary<string, VaultStore> sessions = new Dictionary<string, VaultStore>();

        readonly string fileName;
        XElement root;

        VaultStore(string fileName)
        {
            this.fileName = fileName;
            root = XDocument.Load(fileName).Root;
        }

        public string Guid => (string)root.Attribute("Guid");

        string FilesFolder => Path.ChangeExtension(fileName, ".files");

        internal static string NewGuid() => System.Guid.NewGuid().ToString().ToUpperInvariant();

        /// <summary>
        /// The store file of an address: host and port, without scheme and path.
        /// </summary>
        public static string StoreFile(string url)
        {
            string address = Regex.Replace(url ?? string.Empty, "^[A-Za-z]+://", string.Empty).Split('/', '?')[0].ToLowerInvariant();
            return Path.Combine(HostSettings.VaultFolder, address.Replace(':', '_') + ".xml");
        }

        /// <summary>
        /// The vault at the address; like an unreachable server when there is no store for it.
        /// </summary>
        internal static VaultStore Connect(string url)
        {
            string file = Path.GetFullPath(StoreFile(url));
            lock (stores)
            {
                VaultStore store;
                if (!stores.TryGetValue(file, out store))
                {
                    if (!File.Exists(file))
                    {
                        throw new WebException("Unable to connect to the remote server (" + url + ")", WebExceptionStatus.ConnectFailure);
                    }
                    store = stores[file] = new VaultStore(file);
                }
                return store;
            }
        }

        internal static VaultStore ByGuid(string guid)
        {
            if (!Directory.Exists(HostSettings.VaultFolder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(HostSettings.VaultFolder, "*.xml"))
            {
                VaultStore store = Connect(Path.GetFileNameWithoutExtension(file).Replace('_', ':'));
                if (string.Equals(store.Guid, guid, StringComparison.OrdinalIgnoreCase))
                {
                    return store;
                }
            }
            return null;
        }

        internal static VaultStore BySession(string sessionId)
        {
            lock (sessions)
            {
                VaultStore store;
                return sessionId != null && sessions.TryGetValue(sessionId, out store) ? store : null;
            }
        }

        /// <summary>
        /// A new session for a user the store lists (with the password it lists, if any).
        /// </summary>
        internal string Login(string userName, string password)
        {
            lock (this)
            {
                XElement user = root.Elements("User").FirstOrDefault(x => string.Equals((string)x.Attribute("Name"), userName, StringComparison.OrdinalIgnoreCase));
                if (user == null || (user.Attribute("Password") != null && (string)user.Attribute("Password") != password))
                {
                    throw new UnauthorizedAccessException("Invalid user name or password.");
                }
            }
            string session = NewGuid();
            lock (sessions)
            {
                sessions[session] = this;
            }
            return session;
        }

        internal void CheckSession(string sessionId)
        {
            if (BySession(sessionId) == null)
            {
                throw new UnauthorizedAccessException("The session is not valid.");
            }
        }

        #region Reading

        static string Filter(string filter, string field)
        {
            Match match = Regex.Match(filter ?? string.Empty, field + @"\s*=\s*'([^']*)'", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }

        VaultFolder Folder(XElement element, bool subFolders)
        {
            VaultFolder folder = new VaultFolder { GUID = (string)element.Attribute("Guid"), HRID = (string)element.Attribute("HRID"), FolderTypeGUID = (string)element.Attribute("FolderType"), ParentFolderGUID = (string)element.Attribute("Parent") ?? string.Empty };
            if (subFolders)
            {
                folder.SubFolders.AddRange(root.Elements("Folder").Where(x => (string)x.Attribute("Parent") == folder.GUID).Select(x => Folder(x, true)));
            }
            return folder;
        }

        VaultItem Item(XElement element)
        {
            // Every item reads back with the fixed LifeCycle and NamingScheme GUIDs, because
            // AddItem never stores the lifecycle definition or revision naming scheme it is given;
            // a real Altium vault keeps the ones chosen for each item.
            VaultItem item = new VaultItem
            {
                GUID = (string)element.Attribute("Guid"), HRID = (string)element.Attribute("HRID"), ContentTypeGUID = (string)element.Attribute("ContentType"),
                FolderGUID = (string)element.Attribute("Folder"), LifeCycleDefinitionGUID = LifeCycle, RevisionNamingSchemeGUID = NamingScheme
            };
            item.Revisions.AddRange(element.Elements("Revision").Select(Revision).OrderByDescending(x => x.RevisionID));
            return item;
        }

        VaultItemRevision Revision(XElement element)
        {
            VaultItemRevision revision = new VaultItemRevision(false)
            {
                GUID = (string)element.Attribute("Guid"), ItemGUID = (string)element.Parent.Attribute("Guid"), ItemHRID = (string)element.Parent.Attribute("HRID"),
                ContentTypeGUID = (string)element.Parent.Attribute("ContentType"), RevisionID = (int)element.Attribute("RevisionId"), Released = (string)element.Attribute("State") == "Released",
                Description = (string)element.Attribute("Description") ?? string.Empty, ItemDescription = (string)element.Attribute("ItemDescription") ?? string.Empty,
                Comment = (string)element.Attribute("Comment") ?? string.Empty
            };
            revision.RevisionParameters.AddRange(element.Elements("Parameter").Select(x => new VaultItemRevisionParameter { HRID = (string)x.Attribute("HRID"), ParameterValue = (string)x.Attribute("Value") }));
            return revision;
        }

        XElement RevisionElement(string guid) => root.Elements("Item").Elements("Revision").FirstOrDefault(x => string.Equals((string)x.Attribute("Guid"), guid, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The folders under PARENTFOLDERGUID (top-level ones for an empty value or filter).
        /// </summary>
        internal VaultFolderList GetFolders(string filter, bool subFolders)
        {
            lock (this)
            {
                string parent = Filter(filter, "PARENTFOLDERGUID") ?? string.Empty;
                VaultFolderList list = new VaultFolderList();
                list.AddRange(root.Elements("Folder").Where(x => ((string)x.Attribute("Parent") ?? string.Empty) == parent).Select(x => Folder(x, subFolders)));
                return list;
            }
        }

        /// <summary>
        /// The items in FOLDERGUID, or all items.
        /// </summary>
        internal VaultItemList GetItems(string filter)
        {
            lock (this)
            {
                string folder = Filter(filter, "FOLDERGUID");
                VaultItemList list = new VaultItemList();
                list.AddRange(root.Elements("Item").Where(x => folder == null || (string)x.Attribute("Folder") == folder).Select(Item));
                return list;
            }
        }

        internal VaultItem GetItem(string guid)
        {
            lock (this)
            {
                XElement item = root.Elements("Item").FirstOrDefault(x => string.Equals((string)x.Attribute("Guid"), guid, StringComparison.OrdinalIgnoreCase));
                return item == null ? null : Item(item);
            }
        }

        internal VaultItemRevision GetRevision(string guid)
        {
            lock (this)
            {
                XElement revision = RevisionElement(guid);
                return revision == null ? null : Revision(revision);
            }
        }

        /// <summary>
        /// The links whose parent is PARENTITEMREVISIONGUID, or all links.
        /// </summary>
        internal VaultItemRevisionLinkList GetLinks(string filter)
        {
            lock (this)
            {
                string parent = Filter(filter, "PARENTITEMREVISIONGUID");
                VaultItemRevisionLinkList list = new VaultItemRevisionLinkList();
                list.AddRange(root.Elements("Link").Where(x => parent == null || string.Equals((string)x.Attribute("ParentRevision"), parent, StringComparison.OrdinalIgnoreCase))
                    .Select(x => new VaultItemRevisionLink((string)x.Attribute("ParentVault"), (string)x.Attribute("ParentRevision"), (string)x.Attribute("ChildVault"), (string)x.Attribute("ChildRevision"), (string)x.Attribute("HRID"))));
                return list;
            }
        }

        /// <summary>
        /// A file URL of the revision's data: a zip of its files.
        /// </summary>
        internal string DownloadUrl(string revisionGuid)
        {
            string folder = Path.Combine(FilesFolder, revisionGuid);
            string zip = folder + ".zip";
            if (!File.Exists(zip))
            {
                if (!Directory.Exists(folder))
                {
                    throw new FileNotFoundException("The revision " + revisionGuid + " has no files.");
                }
                ZipFile.CreateFromDirectory(folder, zip);
            }
            return new Uri(Path.GetFullPath(zip)).AbsoluteUri;
        }

        /// <summary>
        /// The item acquired from the source revision, if any.
        /// </summary>
        internal VaultItem AcquiredFrom(string sourceRevisionGuid)
        {
            lock (this)
            {
                XElement item = root.Elements("Item").FirstOrDefault(x => (string)x.Attribute("Source") == sourceRevisionGuid);
                return item == null ? null : Item(item);
            }
        }

        #endregion

        #region Writing

        /// <summary>
        /// Runs the changes as one transaction: the store is written when all succeed, and left as
        /// it was when one fails.
        /// </summary>
        internal void Transaction(Action changes)
        {
            lock (this)
            {
                XElement backup = new XElement(root);
                try
                {
                    changes();
                    HostClient.WriteXml(new XDocument(root), fileName);
                }
                catch
                {
                    root = backup;
                    throw;
                }
            }
        }

        XElement FolderElement(string guid) => root.Elements("Folder").FirstOrDefault(x => (string)x.Attribute("Guid") == guid);

        internal void AddFolder(VaultFolder folder)
        {
            if (FolderElement(folder.GUID) != null)
            {
                throw new InvalidOperationException("The folder " + folder.HRID + " already exists.");
            }
            if (!string.IsNullOrEmpty(folder.ParentFolderGUID) && FolderElement(folder.ParentFolderGUID) == null)
            {
                throw new InvalidOperationException("The parent folder of " + folder.HRID + " does not exist.");
            }
            root.Add(new XElement("Folder", new XAttribute("Guid", folder.GUID), new XAttribute("HRID", folder.HRID), new XAttribute("FolderType", folder.FolderTypeGUID ?? string.Empty), new XAttribute("Parent", folder.ParentFolderGUID ?? string.Empty)));
        }

        internal void AddItem(VaultItem item)
        {
            if (root.Elements("Item").Any(x => string.Equals((string)x.Attribute("HRID"), item.HRID, StringComparison.OrdinalIgnoreCase)))
            {
                throw new InvalidOperationException("An item with the HRID " + item.HRID + " already exists.");
            }
            if (FolderElement(item.FolderGUID) == null)
            {
                throw new InvalidOperationException("The folder of " + item.HRID + " does not exist.");
            }
            XElement element = new XElement("Item", new XAttribute("Guid", item.GUID), new XAttribute("HRID", item.HRID), new XAttribute("ContentType", item.ContentTypeGUID), new XAttribute("Folder", item.FolderGUID));
            root.Add(element);
            item.Revisions.ForEach(x => AddRevision(x, element));
        }

        internal void AddRevision(VaultItemRevision revision, XElement item)
        {
            item = item ?? root.Elements("Item").FirstOrDefault(x => (string)x.Attribute("Guid") == revision.ItemGUID) ?? throw new InvalidOperationException("The item " + revision.ItemHRID + " does not exist.");
            if (item.Elements("Revision").Any(x => (int)x.Attribute("RevisionId") == revision.RevisionID))
            {
                throw new InvalidOperationException("The revision " + revision.HRID + " already exists.");
            }
            item.Add(new XElement("Revision", new XAttribute("Guid", revision.GUID), new XAttribute("RevisionId", revision.RevisionID), new XAttribute("State", "Planned")));
            WriteRevision(revision);
        }

        void WriteRevision(VaultItemRevision revision)
        {
            XElement element = RevisionElement(revision.GUID);
            element.SetAttributeValue("Description", revision.Description);
            element.SetAttributeValue("ItemDescription", revision.ItemDescription);
            element.SetAttributeValue("Comment", revision.Comment);
            element.Elements("Parameter").Remove();
            element.Add(revision.RevisionParameters.Select(x => new XElement("Parameter", new XAttribute("HRID", x.HRID ?? string.Empty), new XAttribute("Value", x.ParameterValue ?? string.Empty))));
        }

        internal void Release(VaultItemRevision revision, VaultItemRevisionLinkList links, string releaseFolder, string note)
        {
            XElement element = RevisionElement(revision.GUID) ?? throw new InvalidOperationException("The revision " + revision.HRID + " does not exist.");
            if ((string)element.Attribute("State") == "Released")
            {
                throw new InvalidOperationException("The revision " + revision.HRID + " is already released.");
            }
            WriteRevision(revision);
            element.SetAttributeValue("State", "Released");
            element.SetAttributeValue("Note", note);
            foreach (VaultItemRevisionLink link in links ?? new VaultItemRevisionLinkList())
            {
                if (RevisionElement(link.ChildItemRevisionGUID) == null)
                {
                    throw new InvalidOperationException("The linked revision " + link.HRID + " does not exist.");
                }
                AddLink(link.ParentVaultGUID, revision.GUID, link.ChildVaultGUID, link.ChildItemRevisionGUID, link.HRID);
            }
            if (!string.IsNullOrEmpty(releaseFolder) && Directory.Exists(releaseFolder))
            {
                CopyFiles(releaseFolder, Path.Combine(FilesFolder, revision.GUID));
            }
        }

        void AddLink(string parentVault, string parentRevision, string childVault, string childRevision, string hrid)
        {
            root.Add(new XElement("Link", new XAttribute("ParentVault", parentVault ?? Guid), new XAttribute("ParentRevision", parentRevision), new XAttribute("ChildVault", childVault ?? Guid), new XAttribute("ChildRevision", childRevision), new XAttribute("HRID", hrid ?? string.Empty)));
        }

        static void CopyFiles(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string destination = Path.Combine(to, file.Substring(from.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(destination));
                File.Copy(file, destination, true);
            }
        }

        /// <summary>
        /// Copies the New nodes' source items into this vault as released revisions (keeping their
        /// parameters and files), then links them as their sources are linked.
        /// </summary>
        internal void Acquire(VaultStore source, List<AcquisitionNodeOfALU_ItemVaultItem> nodes)
        {
            Dictionary<string, string> targetRevisions = new Dictionary<string, string>();
            foreach (AcquisitionNodeOfALU_ItemVaultItem node in nodes)
            {
                if (node.State == AcquisitionNodeState.Normal)
                {
                    targetRevisions[node.SourceRevisionGUID] = GetItem(node.TargetVaultData.GUID)?.EffectiveRevision()?.GUID;
                    continue;
                }
                VaultItemRevision from = source.GetRevision(node.SourceRevisionGUID);
                VaultItem item = new VaultItem(node.TargetVaultData.HRID, node.TargetVaultData.ContentTypeGUID, node.TargetVaultData.FolderGUID, node.TargetVaultData.LifeCycleDefinitionGUID, node.TargetVaultData.RevisionNamingSchemeGUID, false) { GUID = node.TargetVaultData.GUID };
                VaultItemRevision revision = new VaultItemRevision(true) { ItemGUID = item.GUID, ItemHRID = item.HRID, Description = from.Description, ItemDescription = from.ItemDescription, Comment = from.Comment, RevisionID = 1 };
                revision.RevisionParameters.AddRange(from.RevisionParameters);
                item.Revisions.Add(revision);
                AddItem(item);
                root.Elements("Item").Last().SetAttributeValue("Source", from.GUID);
                Release(revision, null, Path.Combine(source.FilesFolder, from.GUID), "Acquired");
                targetRevisions[from.GUID] = revision.GUID;
            }
            foreach (VaultItemRevisionLink link in nodes.SelectMany(x => source.GetLinks("PARENTITEMREVISIONGUID = '" + x.SourceRevisionGUID + "'")))
            {
                string parent = targetRevisions[link.ParentItemRevisionGUID], child;
                if (nodes.Any(x => x.SourceRevisionGUID == link.ParentItemRevisionGUID && x.State != AcquisitionNodeState.Normal) && targetRevisions.TryGetValue(link.ChildItemRevisionGUID, out child) && child != null)
                {
                    AddLink(Guid, parent, Guid, child, link.HRID);
                }
            }
        }

        #endregion
    }
}
