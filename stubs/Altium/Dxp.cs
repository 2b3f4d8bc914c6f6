// Stand-in for Altium Designer's SDK: the DXP namespace (server modules, documents, views, options
// pages, notifications, the client, message boxes and options storage). The host part is done by
// Altium.StandIn.HostClient.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Altium.StandIn;

namespace DXP
{
    public delegate void CommandProc(IServerDocumentView view, ref string parameters);

    public delegate void GetStateProc(IServerDocumentView view, ref string parameters, ref bool enabled, ref bool isChecked, ref bool visible, ref string caption, ref string imageFile);

    public delegate IOptionsPage DelegateCreateOptionsPage();

    public enum Cursors { crDefault, crHourGlass }

    /// <summary>
    /// The host as the plug-in sees it.
    /// </summary>
    public interface IClient
    {
        void AddServerView(ServerPanelView view);
        object GetDXPWorkspace();
        IServerDocument GetDocumentByPath(string fileName);
        IServerDocument OpenDocument(string kind, string fileName);
        void CloseDocument(IServerDocument document);
        void ShowDocumentDontFocus(IServerDocument document);
        bool StartServer(string serverName);
    }

    public interface IServerDocument
    {
        string GetKind();
        string GetFileName();
        bool GetModified();
        void SetModified(bool modified);
    }

    public interface IServerDocumentView
    {
        IServerDocument GetOwnerDocument();
    }

    public interface INotification
    {
        string GetNotificationType();
        int GetNotificationCode();
    }

    public interface IOptionsPage
    {
        OptionsForm Form { get; }
    }

    public interface IOptionsReader
    {
        string ReadString(string section, string key, string defaultValue);
        int ReadInteger(string section, string key, int defaultValue);
        bool ReadBoolean(string section, string key, bool defaultValue);
    }

    public interface IOptionsWriter
    {
        void WriteString(string section, string key, string value);
        void WriteInteger(string section, string key, int value);
        void WriteBoolean(string section, string key, bool value);
    }

    public interface IDXPAltiumPortal
    {
        bool LoggedIn();
        string PortalSessionHandle();
    }

    public static class GlobalVars
    {
        public static IClient Client => HostClient.Current;
        public static object DXPWorkSpace => HostClient.Current?.Workspace;
    }

    /// <summary>
    /// The commands a server module registers: name, handler and state query.
    /// </summary>
    public class CommandLauncher
    {
        readonly Dictionary<string, Tuple<CommandProc, GetStateProc>> commands = new Dictionary<string, Tuple<CommandProc, GetStateProc>>(StringComparer.OrdinalIgnoreCase);

        public IList<string> CommandNames => commands.Keys.ToList();

        public void RegisterCommand(string name, CommandProc command, GetStateProc getState)
        {
            commands[name] = Tuple.Create(command, getState);
        }

        public bool HasCommand(string name) => commands.ContainsKey(name);

        /// <summary>
        /// Runs the command's handler.
        /// </summary>
        public void LaunchCommand(string name, IServerDocumentView view, string parameters)
        {
            commands[name].Item1(view, ref parameters);
        }

        /// <summary>
        /// Asks the command for its state: enabled, checked, visible, caption and image.
        /// </summary>
        public CommandState GetCommandState(string name, IServerDocumentView view, string parameters)
        {
            CommandState state = new CommandState { Visible = true, Caption = name, ImageFile = string.Empty };
            if (commands[name].Item2 != null)
            {
                commands[name].Item2(view, ref parameters, ref state.Enabled, ref state.Checked, ref state.Visible, ref state.Caption, ref state.ImageFile);
            }
            return state;
        }
    }

    public class CommandState
    {
        public bool Enabled, Checked, Visible;
        public string Caption, ImageFile;
    }

    /// <summary>
    /// A server module (the plug-in): commands, options pages, the documents it made.
    /// </summary>
    public class ServerModule
    {
        public ServerModule(IClient client, string moduleName)
        {
            Client = client;
            ModuleName = moduleName;
            InitializeCommands();
            RegisterOptionsPages();
            HostClient.Current?.Modules.Add(this);
        }

        public IClient Client { get; }
        public string ModuleName { get; }
        public CommandLauncher CommandLauncher { get; } = new CommandLauncher();
        public Dictionary<string, DelegateCreateOptionsPage> OptionsPageCreators { get; } = new Dictionary<string, DelegateCreateOptionsPage>();
        public List<IServerDocument> Documents { get; } = new List<IServerDocument>();

        protected virtual void InitializeCommands()
        {
        }

        protected virtual void RegisterOptionsPages()
        {
        }

        protected virtual IServerDocument NewDocumentInstance(string kind, string fileName) => null;

        protected virtual void DestroyDocumentImpl(IServerDocument document)
        {
            Documents.Remove(document);
        }

        protected virtual void ReceiveNotificationImpl(INotification notification)
        {
        }

        protected void RegisterOptionsPageCreator(string pageName, DelegateCreateOptionsPage creator)
        {
            OptionsPageCreators[pageName] = creator;
        }

        /// <summary>
        /// The host asks the module for a document of the kind.
        /// </summary>
        public IServerDocument CreateDocument(string kind, string fileName)
        {
            IServerDocument document = NewDocumentInstance(kind, fileName);
            if (document != null)
            {
                Documents.Add(document);
            }
            return document;
        }

        public void DestroyDocument(IServerDocument document) => DestroyDocumentImpl(document);
        public void ReceiveNotification(INotification notification) => ReceiveNotificationImpl(notification);
    }

    /// <summary>
    /// A document: of a module's kind, or a design document the host opened (SCH, PCB, SCHLIB,
    /// PCBLIB; then Model is its schematic sheet, board or library).
    /// </summary>
    public class ServerDocument : IServerDocument
    {
        bool modified;

        public ServerDocument(ServerModule module, string kind, string fileName)
        {
            Module = module;
            Kind = kind;
            FileName = fileName;
        }

        public ServerModule Module { get; }
        public string Kind { get; }
        public string FileName { get; }
        public ServerDocumentView View { get; internal set; }
        internal object Model { get; set; }

        public string GetKind() => Kind;
        public string GetFileName() => FileName;
        public bool GetModified() => modified;
        public void SetModified(bool value) => modified = value;

        /// <summary>
        /// Makes the document's view; the host shows it. None by default.
        /// </summary>
        public virtual ServerDocumentView CreateView() => null;

        /// <summary>
        /// Reads the document from FileName; the host calls it when it opens an existing file.
        /// </summary>
        public virtual bool DoFileLoad() => true;

        /// <summary>
        /// Writes the document to FileName; the host calls it when it saves the document.
        /// </summary>
        public virtual bool DoFileSave() => true;
    }

    public class ServerDocumentView : UserControl, IServerDocumentView
    {
        public ServerDocumentView(IServerDocument document)
        {
            OwnerDocument = document;
        }

        public IServerDocument OwnerDocument { get; }
        public IServerDocument GetOwnerDocument() => OwnerDocument;
    }

    /// <summary>
    /// A panel's form; the host docks it (as a child window) in its main window.
    /// </summary>
    public class ServerPanelForm : Form
    {
    }

    public class ServerPanelView
    {
        public ServerPanelView(ServerPanelForm form, string viewName, string caption)
        {
            Form = form;
            ViewName = viewName;
            Caption = caption;
        }

        public ServerPanelForm Form { get; }
        public string ViewName { get; }
        public string Caption { get; }
    }

    /// <summary>
    /// The form of an options page. SetStateControls fills the controls from the settings,
    /// GetStateControls (OK) stores them back.
    /// </summary>
    public class OptionsForm : Form
    {
        bool modified;

        protected virtual void GetStateControlsImpl()
        {
        }

        protected virtual void SetStateControlsImpl()
        {
        }

        protected virtual bool GetModifiedImpl() => modified;
        protected virtual int GetNotificationCodeImpl() => 0;

        protected void ClearModified() => modified = false;

        public void GetStateControls() => GetStateControlsImpl();
        public void SetStateControls() => SetStateControlsImpl();
        public bool GetModified() => GetModifiedImpl();

        /// <summary>
        /// The notification code the host sends (type "altium.dxp.system") after OK.
        /// </summary>
        public int GetNotificationCode() => GetNotificationCodeImpl();
    }

    public class OptionsPage : IOptionsPage
    {
        public OptionsPage(OptionsForm form)
        {
            Form = form;
        }

        public OptionsForm Form { get; }
    }

    public interface IClientAPI_Interface
    {
        void BeginCursor(Cursors cursor);
        void EndCursor();
        string SpecialFolder_AltiumLocalApplicationData();
    }

    public static class IClientHelper
    {
        public static IClientAPI_Interface GetClientAPI(IClient client) => client as HostClient;
        public static IDXPAltiumPortal GetDXPAltiumPortal(IClient client) => (client as HostClient)?.Portal;
        public static IServerDocument OpenDocument(IClient client, string kind, string fileName) => client.OpenDocument(kind, fileName);
    }

    /// <summary>
    /// Host commands and dialogs. Show* and Confirm* use message boxes, unless
    /// HostSettings.ConfirmAnswer is set: then nothing is shown, confirmations take that answer,
    /// and every message is only written to HostSettings.Messages.
    /// </summary>
    public static class Utils
    {
        public static void RunCommand(string processName, string parameters) => HostClient.Current.RunCommand(processName, parameters);

        public static void ShowError(string text, string caption) => Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        public static void ShowInfo(string text, string caption) => Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        public static void ShowWarning(string text, string caption) => Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        public static void ShowMessage(string text) => Show(text, "Altium Designer", MessageBoxButtons.OK, MessageBoxIcon.None);
        public static bool ConfirmOKCancel(string text) => Show(text, "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;
        public static bool ConfirmNoYes(string text) => Show(text, "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        public static bool ConfirmNoYesCancel(string text) => Show(text, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes;

        public static IOptionsReader ServerOptionsReader(string serverName) => new IniFile(HostSettings.OptionsFile);
        public static IOptionsWriter ServerOptionsWriter(string serverName) => new IniFile(HostSettings.OptionsFile);

        static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool? preset = HostSettings.ConfirmAnswer;
            DialogResult result = preset.HasValue
                ? (buttons == MessageBoxButtons.OK ? DialogResult.OK : buttons == MessageBoxButtons.OKCancel ? (preset.Value ? DialogResult.OK : DialogResult.Cancel) : (preset.Value ? DialogResult.Yes : DialogResult.No))
                : MessageBox.Show(text, caption, buttons, icon);
            lock (HostSettings.Messages)
            {
                HostSettings.Messages.Add(icon + " " + caption + ": " + text + (buttons == MessageBoxButtons.OK ? string.Empty : " -> " + result));
            }
            return result;
        }
    }

    #region Vault manager (EDMS / ULB)

    public enum TEDMS_GetOption { eGET_FULL_ITEM_REVISION }

    public enum TEDMS_VaultFlag { eVAULTFLAG_SHOW_FILES }

    public class TEDMS_GetOptionSet
    {
        public TEDMS_GetOptionSet(TEDMS_GetOption option)
        {
        }
    }

    public class TEDMS_VaultFlagSet
    {
        public TEDMS_VaultFlagSet(TEDMS_VaultFlag flag)
        {
        }
    }

    /// <summary>
    /// The vaults known to the host: every vault store in HostSettings.VaultFolder.
    /// </summary>
    public class IEDMS_VaultManager
    {
    }

    public class IEDMS_Vault
    {
        internal VaultStore Store;

        public string GetVaultGUID() => Store.Guid;
    }

    public class IULB_ItemsResult
    {
        internal IULB_ItemRevision First;
    }

    public class IULB_ItemRevision
    {
        internal string Guid;

        public string GetGUID() => Guid;
    }

    public static class IEDMS_VaultManagerHelper
    {
        public static IEDMS_Vault GetInstalledVaultByGUID(IEDMS_VaultManager manager, string vaultGuid)
        {
            VaultStore store = VaultStore.ByGuid(vaultGuid);
            return store == null ? null : new IEDMS_Vault { Store = store };
        }
    }

    public static class IEDMS_VaultHelper
    {
        /// <summary>
        /// The item's effective revision, if the item is in the vault.
        /// </summary>
        public static IULB_ItemsResult GetItemsByGUID(IEDMS_Vault vault, string itemGuid, TEDMS_GetOptionSet options, TEDMS_VaultFlagSet flags, object filter)
        {
            Altium.Sdk.DxpAppServer.VaultItem item = vault.Store.GetItem(itemGuid);
            Altium.Sdk.DxpAppServer.VaultItemRevision revision = item?.EffectiveRevision();
            return new IULB_ItemsResult { First = revision == null ? null : new IULB_ItemRevision { Guid = revision.GUID } };
        }
    }

    public static class IULB_ItemsResultHelper
    {
        public static IULB_ItemRevision GetFirstItemRevision(IULB_ItemsResult result) => result?.First;
    }

    #endregion
}

namespace DXP.EDMSPublicSchema
{
    /// <summary>
    /// The schema namespace holds nothing the plug-in uses; this type only makes it exist.
    /// </summary>
    internal static class SchemaNamespace
    {
    }
}

namespace DXP.IULBSchema
{
    /// <summary>
    /// The schema namespace holds nothing the plug-in uses; this type only makes it exist.
    /// </summary>
    internal static class SchemaNamespace
    {
    }
}
