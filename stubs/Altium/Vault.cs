// Stand-in for Altium Designer's SDK: the vault service clients (namespace Altium.Sdk.DxpAppServer
// and its service proxies). A vault is a store file per vault address (VaultStore), so what one run
// writes the next run reads.
using System;
using System.Collections.Generic;
using System.Linq;
using Altium.StandIn;

namespace Altium.Sdk.DxpAppServer
{
    public enum VaultRequestOption
    {
        SubFolders, ItemRevisions, ItemFiles, ItemProperties, ContentTypes, IncludeAllChildObjects, IncludeItemRevisionLinks, IncludeParameters,
        IncludeRevisions
    }

    public class VaultRequestOptions : List<VaultRequestOption>
    {
        public VaultRequestOptions()
        {
        }

        public VaultRequestOptions(params VaultRequestOption[] options) : base(options)
        {
        }
    }

    public class VaultFolderList : List<VaultFolder> { }
    public class VaultItemList : List<VaultItem> { }
    public class VaultItemRevisionList : List<VaultItemRevision> { }
    public class VaultItemRevisionParameterList : List<VaultItemRevisionParameter> { }
    public class VaultItemRevisionLinkList : List<VaultItemRevisionLink> { }

    public class VaultFolder
    {
        internal VaultFolder()
        {
        }

        /// <summary>
        /// A new folder of the folder type, with a new GUID when newGuid is set.
        /// </summary>
        public VaultFolder(string hrid, string folderTypeGuid, bool newGuid)
        {
            HRID = hrid;
            FolderTypeGUID = folderTypeGuid;
            GUID = newGuid ? VaultStore.NewGuid() : string.Empty;
        }

        public string GUID { get; set; }
        public string HRID { get; set; }
        public string FolderTypeGUID { get; set; }
        public string ParentFolderGUID { get; set; }
        public VaultFolderList SubFolders { get; } = new VaultFolderList();
    }

    public class VaultItem
    {
        internal VaultItem()
        {
        }

        public VaultItem(string hrid, string contentTypeGuid, string folderGuid, string lifeCycleDefinitionGuid, string revisionNamingSchemeGuid, bool newGuid)
        {
            HRID = hrid;
            ContentTypeGUID = contentTypeGuid;
            FolderGUID = folderGuid;
            LifeCycleDefinitionGUID = lifeCycleDefinitionGuid;
            RevisionNamingSchemeGUID = revisionNamingSchemeGuid;
            GUID = newGuid ? VaultStore.NewGuid() : string.Empty;
        }

        public string GUID { get; set; }
        public string HRID { get; set; }
        public string ContentTypeGUID { get; set; }
        public string FolderGUID { get; set; }
        public string LifeCycleDefinitionGUID { get; set; }
        public string RevisionNamingSchemeGUID { get; set; }

        /// <summary>
        /// The revisions, newest first.
        /// </summary>
        public VaultItemRevisionList Revisions { get; } = new VaultItemRevisionList();

        /// <summary>
        /// The newest released revision (the newest revision when none is released).
        /// </summary>
        public VaultItemRevision EffectiveRevision()
        {
            return Revisions.Where(x => x.Released).OrderByDescending(x => x.RevisionID).FirstOrDefault() ?? Revisions.OrderByDescending(x => x.RevisionID).FirstOrDefault();
        }
    }

    public class VaultItemRevision
    {
        public VaultItemRevision(bool newGuid)
        {
            GUID = newGuid ? VaultStore.NewGuid() : string.Empty;
        }

        public string GUID { get; set; }
        public string ItemGUID { get; set; }
        public string ItemHRID { get; set; }
        public string ContentTypeGUID { get; set; }
        public string Description { get; set; }
        public string ItemDescription { get; set; }
        public string Comment { get; set; }
        public VaultItemRevisionParameterList RevisionParameters { get; } = new VaultItemRevisionParameterList();
        public int RevisionID { get; set; }
        public bool Released { get; set; }
        public string HRID => ItemHRID + "-" + RevisionID;

        /// <summary>
        /// The naming scheme is ignored in this stub: revisions are always numbered 1, 2, 3 and so
        /// on. In Altium's vault, the revision naming scheme sets how revisions are labelled.
        /// </summary>
        public void InitRevisionID(VaultRevisionNamingScheme namingScheme) => RevisionID = 1;

        public void SetNextRevisionID(VaultRevisionNamingScheme namingScheme, VaultItemRevision previous) => RevisionID = (previous == null ? 0 : previous.RevisionID) + 1;
    }

    public class VaultItemRevisionParameter
    {
        public string HRID { get; set; }
        public string ParameterValue { get; set; }
    }

    public class VaultItemRevisionLink
    {
        public VaultItemRevisionLink(string parentVaultGuid, string parentItemRevisionGuid, string childVaultGuid, string childItemRevisionGuid, string hrid)
        {
            ParentVaultGUID = parentVaultGuid;
            ParentItemRevisionGUID = parentItemRevisionGuid;
            ChildVaultGUID = childVaultGuid;
            ChildItemRevisionGUID = childItemRevisionGuid;
            HRID = hrid;
        }

        public string ParentVaultGUID { get; set; }
        public string ParentItemRevisionGUID { get; set; }
        public string ChildVaultGUID { get; set; }
        public string ChildItemRevisionGUID { get; set; }
        public string HRID { get; set; }
    }

    public class VaultLifeCycleDefinition
    {
        public string GUID { get; set; }
    }

    public class VaultRevisionNamingScheme
    {
        public string GUID { get; set; }
    }

    public static class VaultTypesHelper
    {
        public static VaultItemRevision EffectiveRevision(VaultItem item) => item.EffectiveRevision();
    }

    #region Scripts

    /// <summary>
    /// A script: command groups run in order, each command in the order it was created. The whole
    /// script is one transaction: if a command fails, the vault is left as it was.
    /// </summary>
    public class VaultScript
    {
        internal readonly List<AtomicCommandGroup> Groups = new List<AtomicCommandGroup>();

        public int TimeOut { get; set; }

        public AtomicCommandGroup AddCommandGroup(string name)
        {
            AtomicCommandGroup group = new AtomicCommandGroup();
            Groups.Add(group);
            return group;
        }
    }

    public class AtomicCommandGroup
    {
        internal readonly List<ScriptCommand> Commands = new List<ScriptCommand>();

        T Create<T>(T command) where T : ScriptCommand
        {
            Commands.Add(command);
            return command;
        }

        public ScriptCommandAddFolder CreateCommandAddFolder() => Create(new ScriptCommandAddFolder());
        public ScriptCommandAddItem CreateCommandAddItem() => Create(new ScriptCommandAddItem());
        public ScriptCommandAddRevision CreateCommandAddRevision() => Create(new ScriptCommandAddRevision());
        public ScriptCommandReleaseItemRevision CreateCommandReleaseItemRevision() => Create(new ScriptCommandReleaseItemRevision());
    }

    public abstract class ScriptCommand
    {
        internal abstract void Apply(VaultStore store);
    }

    public class ScriptCommandAddFolder : ScriptCommand
    {
        readonly List<VaultFolder> folders = new List<VaultFolder>();

        public void AddFolder(VaultFolder folder) => folders.Add(folder);
        internal override void Apply(VaultStore store) => folders.ForEach(store.AddFolder);
    }

    public class ScriptCommandAddItem : ScriptCommand
    {
        readonly List<VaultItem> items = new List<VaultItem>();

        public void AddItem(VaultItem item) => items.Add(item);
        internal override void Apply(VaultStore store) => items.ForEach(store.AddItem);
    }

    public class ScriptCommandAddRevision : ScriptCommand
    {
        readonly List<VaultItemRevision> revisions = new List<VaultItemRevision>();

        public void AddRevision(VaultItemRevision revision) => revisions.Add(revision);
        internal override void Apply(VaultStore store) => revisions.ForEach(x => store.AddRevision(x, null));
    }

    public class ScriptCommandReleaseItemRevision : ScriptCommand
    {
        readonly List<Tuple<VaultItemRevision, VaultItemRevisionLinkList, string, string>> releases = new List<Tuple<VaultItemRevision, VaultItemRevisionLinkList, string, string>>();

        /// <summary>
        /// Releases the revision with its child links; the files of the release folder become the
        /// revision's data.
        /// </summary>
        public void AddReleaseItem(VaultItemRevision revision, VaultItemRevisionLinkList links, string releaseFolder, string releaseNote)
        {
            releases.Add(Tuple.Create(revision, links, releaseFolder, releaseNote));
        }

        internal override void Apply(VaultStore store) => releases.ForEach(x => store.Release(x.Item1, x.Item2, x.Item3, x.Item4));
    }

    #endregion

    /// <summary>
    /// The identity service of a vault address: checks a user against the users the store lists.
    /// </summary>
    public class IDSClient
    {
        readonly string url;

        public IDSClient(string url)
        {
            this.url = url;
        }

        public IDSLoginResult Login(string userName, string password, bool persistent, IDSServiceProxy.LoginOptions options)
        {
            return new IDSLoginResult { SessionId = VaultStore.Connect(url).Login(userName, password) };
        }
    }

    public class IDSLoginResult
    {
        public string SessionId { get; set; }
    }

    /// <summary>
    /// The vault service of a vault address. Login takes a session from the identity service.
    /// </summary>
    public class VaultClient
    {
        readonly string url;
        VaultStore store;

        public VaultClient(string url)
        {
            this.url = url;
        }

        public string Guid => Store.Guid;
        public string SessionID { get; private set; }

        VaultStore Store => store ?? throw new InvalidOperationException("The vault client is not logged in.");

        public void Login(string sessionId)
        {
            VaultStore connected = VaultStore.Connect(url);
            connected.CheckSession(sessionId);
            store = connected;
            SessionID = sessionId;
        }

        public VaultFolderList GetFolders(string filter, VaultRequestOptions options) => Store.GetFolders(filter, options != null && options.Contains(VaultRequestOption.SubFolders));
        public VaultItemList GetItems(string filter, VaultRequestOptions options) => Store.GetItems(filter);
        public VaultItem GetItemByGuid(string guid, VaultRequestOptions options) => Store.GetItem(guid);
        public VaultItemRevision GetItemRevisionByGuid(string guid, VaultRequestOptions options) => Store.GetRevision(guid);
        public VaultItemRevisionLinkList GetItemRevisionLinks(string filter, VaultRequestOptions options) => Store.GetLinks(filter);
        public string GetItemRevisionDownloadUrl(string revisionGuid) => Store.DownloadUrl(revisionGuid);
        /// <summary>
        /// In this stub, both lookups ignore the content type and always return the same fixed
        /// GUID. The vault service looks up the scheme and the life cycle for the given content
        /// type.
        /// </summary>
        public VaultRevisionNamingScheme GetNamingSchemeByContentType(string contentTypeGuid) => new VaultRevisionNamingScheme { GUID = VaultStore.NamingScheme };
        public VaultLifeCycleDefinition GetLifeCycleDefinitionByContentType(string contentTypeGuid) => new VaultLifeCycleDefinition { GUID = VaultStore.LifeCycle };
        public void ExecuteScript(VaultScript script) => Store.Transaction(() => script.Groups.SelectMany(x => x.Commands).ToList().ForEach(x => x.Apply(Store)));
    }
}

namespace Altium.Sdk.DxpAppServer.IDSServiceProxy
{
    public enum LoginOptions { None }
}

namespace Altium.Sdk.DxpAppServer.DataAcquisitionServiceProxy
{
    public enum AcquisitionNodeKind { Item, Folder }

    public enum AcquisitionNodeState { Normal, New }

    public class AcquisitionTree
    {
        public List<AcquisitionNodeItem> Items { get; } = new List<AcquisitionNodeItem>();
    }

    public class AcquisitionNodeItem
    {
        public AcquisitionNodeKind Kind { get; set; }
        public AcquisitionNodeState State { get; set; }
    }

    /// <summary>
    /// One item to copy: its source revision and what it becomes in the target vault.
    /// </summary>
    public class AcquisitionNodeOfALU_ItemVaultItem : AcquisitionNodeItem
    {
        public string SourceRevisionGUID { get; set; }
        public AcquisitionTargetVaultData TargetVaultData { get; } = new AcquisitionTargetVaultData();
    }

    public class AcquisitionTargetVaultData
    {
        public string ContentTypeGUID { get; set; }
        public string GUID { get; set; }
        public string HRID { get; set; }
        public string FolderGUID { get; set; }
        public string LifeCycleDefinitionGUID { get; set; }
        public string RevisionNamingSchemeGUID { get; set; }
    }

    /// <summary>
    /// The data acquisition service of the target vault (its address is the client's): copies
    /// items, with their linked children, from a source vault.
    /// </summary>
    public class DataAcquisitionClient
    {
        readonly string url;

        public DataAcquisitionClient(string url)
        {
            this.url = url;
        }

        public string SessionID { get; set; }

        /// <summary>
        /// The tree of the revisions and all their linked children. A node already copied to the
        /// target is Normal and names the target item; the others are New, with a new target GUID.
        /// </summary>
        public void GetAcquisitionData(out AcquisitionTree tree, string sourceVaultUrl, string sourceVaultGuid, string sourceSessionId, string targetSessionId, string[] revisionGuids)
        {
            VaultStore source = VaultStore.Connect(sourceVaultUrl);
            VaultStore target = VaultStore.Connect(url);
            source.CheckSession(sourceSessionId);
            target.CheckSession(targetSessionId);
            tree = new AcquisitionTree();
            List<string> pending = revisionGuids.ToList();
            for (int index = 0; index < pending.Count; index++)
            {
                VaultItemRevision revision = source.GetRevision(pending[index]) ?? throw new InvalidOperationException("No revision " + pending[index] + " in the source vault.");
                VaultItem copied = target.AcquiredFrom(revision.GUID);
                AcquisitionNodeOfALU_ItemVaultItem node = new AcquisitionNodeOfALU_ItemVaultItem { Kind = AcquisitionNodeKind.Item, State = copied == null ? AcquisitionNodeState.New : AcquisitionNodeState.Normal, SourceRevisionGUID = revision.GUID };
                node.TargetVaultData.ContentTypeGUID = revision.ContentTypeGUID;
                node.TargetVaultData.GUID = copied == null ? VaultStore.NewGuid() : copied.GUID;
                node.TargetVaultData.HRID = copied == null ? revision.ItemHRID : copied.HRID;
                tree.Items.Add(node);
                pending.AddRange(source.GetLinks("PARENTITEMREVISIONGUID = '" + revision.GUID + "'").Select(x => x.ChildItemRevisionGUID).Where(x => !pending.Contains(x)));
            }
        }

        /// <summary>
        /// Copies the New nodes into the target vault as released items, and links them as their
        /// sources are linked. All or nothing.
        /// </summary>
        public void ExecuteTree(string sourceSessionId, string targetSessionId, AcquisitionTree tree)
        {
            VaultStore target = VaultStore.Connect(url);
            target.CheckSession(targetSessionId);
            VaultStore source = VaultStore.BySession(sourceSessionId) ?? throw new InvalidOperationException("The source session is not valid.");
            target.Transaction(() => target.Acquire(source, tree.Items.OfType<AcquisitionNodeOfALU_ItemVaultItem>().ToList()));
        }
    }
}
