// Stand-in for Altium Designer itself, the host that loads the plug-in: the client (open documents,
// panels, server modules, host commands, notifications), its settings, its options file and its
// portal login. A host program makes one HostClient from a design file, then hands it to the
// plug-in factory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using DXP;

namespace Altium.StandIn
{
    /// <summary>
    /// Where the host keeps its files, and how it answers dialogs in runs without clicks.
    /// </summary>
    public static class HostSettings
    {
        static string optionsFile, vaultFolder;

        /// <summary>
        /// The host's own folder: ALTIUM_STANDIN_DATA, else "AltiumStandIn" in the user's local
        /// application data.
        /// </summary>
        public static string DataFolder => Environment.GetEnvironmentVariable("ALTIUM_STANDIN_DATA")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AltiumStandIn");

        /// <summary>
        /// The options ini file (ServerOptionsReader/Writer): this setting, else ALTIUM_OPTIONS_FILE,
        /// else DXP.ini in DataFolder.
        /// </summary>
        public static string OptionsFile
        {
            get { return optionsFile ?? Environment.GetEnvironmentVariable("ALTIUM_OPTIONS_FILE") ?? Path.Combine(DataFolder, "DXP.ini"); }
            set { optionsFile = value; }
        }

        /// <summary>
        /// The folder of the vault store files: this setting, else ALTIUM_VAULT_FOLDER, else Vaults
        /// in DataFolder.
        /// </summary>
        public static string VaultFolder
        {
            get { return vaultFolder ?? Environment.GetEnvironmentVariable("ALTIUM_VAULT_FOLDER") ?? Path.Combine(DataFolder, "Vaults"); }
            set { vaultFolder = value; }
        }

        /// <summary>
        /// When set, no message box is shown: confirmations take this answer (true: OK/Yes).
        /// </summary>
        public static bool? ConfirmAnswer { get; set; }

        /// <summary>
        /// Every message and confirmation the host was asked to show, with the answer.
        /// </summary>
        public static List<string> Messages { get; } = new List<string>();
    }

    public class Notification : INotification
    {
        readonly string type;
        readonly int code;

        public Notification(string type, int code)
        {
            this.type = type;
            this.code = code;
        }

        public string GetNotificationType() => type;
        public int GetNotificationCode() => code;
    }

    /// <summary>
    /// The portal sign-in: a session of the content vault's identity service.
    /// </summary>
    public class AltiumPortal : IDXPAltiumPortal
    {
        public const string ContentVaultUrl = "http://vault.live.altium.com/vault/?cls=soap";
        string session;

        public bool LoggedIn() => session != null;
        public string PortalSessionHandle() => session;

        /// <summary>
        /// Signs in with a user the content vault's store lists; throws when refused.
        /// </summary>
        public void Login(string userName, string password)
        {
            session = VaultStore.Connect(ContentVaultUrl).Login(userName, password);
        }
    }

    /// <summary>
    /// Options sections in an ini file ([section], key=value lines), written at every change.
    /// </summary>
    public class IniFile : IOptionsReader, IOptionsWriter
    {
        readonly string fileName;

        public IniFile(string fileName)
        {
            this.fileName = fileName;
        }

        List<string> Lines() => File.Exists(fileName) ? File.ReadAllLines(fileName).ToList() : new List<string>();

        int SectionStart(List<string> lines, string section) => lines.FindIndex(x => x.Trim() == "[" + section + "]");

        int KeyLine(List<string> lines, string section, string key)
        {
            for (int index = SectionStart(lines, section) + 1; index > 0 && index < lines.Count && !lines[index].StartsWith("["); index++)
            {
                if (lines[index].StartsWith(key + "="))
                {
                    return index;
                }
            }
            return -1;
        }

        public string ReadString(string section, string key, string defaultValue)
        {
            List<string> lines = Lines();
            int index = KeyLine(lines, section, key);
            return index < 0 ? defaultValue : lines[index].Substring(key.Length + 1);
        }

        public int ReadInteger(string section, string key, int defaultValue)
        {
            int value;
            return int.TryParse(ReadString(section, key, null), out value) ? value : defaultValue;
        }

        public bool ReadBoolean(string section, string key, bool defaultValue)
        {
            bool value;
            return bool.TryParse(ReadString(section, key, null), out value) ? value : defaultValue;
        }

        public void WriteString(string section, string key, string value)
        {
            List<string> lines = Lines();
            int index = KeyLine(lines, section, key);
            string line = key + "=" + (value ?? string.Empty).Replace("\r", string.Empty).Replace("\n", " ");
            if (index >= 0)
            {
                lines[index] = line;
            }
            else if (SectionStart(lines, section) >= 0)
            {
                lines.Insert(SectionStart(lines, section) + 1, line);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(line);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllLines(fileName, lines);
        }

        public void WriteInteger(string section, string key, int value) => WriteString(section, key, value.ToString());
        public void WriteBoolean(string section, string key, bool value) => WriteString(section, key, value.ToString());
    }

    /// <summary>
    /// The host: the workspace read from the design file, the plug-in's server modules, its panels,
    /// the open documents, host commands and notifications.
    /// </summary>
    public class HostClient : IClient, IClientAPI_Interface
    {
        readonly List<ServerDocument> documents = new List<ServerDocument>();

        /// <summary>
        /// Loads the design file into the workspace; the client becomes DXP.GlobalVars.Client.
        /// </summary>
        public HostClient(string designFile)
        {
            Workspace = new EDP.IWorkspace(designFile);
            Current = this;
        }

        public static HostClient Current { get; private set; }

        public EDP.IWorkspace Workspace { get; }
        public List<ServerModule> Modules { get; } = new List<ServerModule>();
        public List<ServerPanelView> ServerViews { get; } = new List<ServerPanelView>();
        public IList<ServerDocument> Documents => documents.ToList();
        public ServerDocument FocusedDocument { get; private set; }
        public List<string> NavigatedUrls { get; } = new List<string>();
        public AltiumPortal Portal { get; } = new AltiumPortal();

        /// <summary>
        /// Raised when panels or open documents change.
        /// </summary>
        public event EventHandler Changed;

        #region Client

        public void AddServerView(ServerPanelView view)
        {
            ServerViews.Add(view);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public object GetDXPWorkspace() => Workspace;

        public IServerDocument GetDocumentByPath(string fileName) => documents.FirstOrDefault(x => SamePath(x.FileName, fileName));

        /// <summary>
        /// Opens a document: a workspace sheet or board (SCH, PCB), a library file (SCHLIB, PCBLIB),
        /// or a document of a module's kind, which reads its file when it exists. Null when there
        /// is no such document.
        /// </summary>
        public IServerDocument OpenDocument(string kind, string fileName)
        {
            ServerDocument document = (ServerDocument)GetDocumentByPath(fileName);
            if (document != null)
            {
                return document;
            }
            object model = null;
            switch (kind.ToUpperInvariant())
            {
                case "SCH":
                case "PCB":
                    EDP.IDocument logical = Workspace.Find(fileName);
                    model = logical != null && logical.DM_DocumentKind() == kind.ToUpperInvariant() ? DesignObject.Wrap(logical.Element) : null;
                    break;
                case "SCHLIB":
                    model = SCH.ISch_Lib.Load(fileName);
                    break;
                case "PCBLIB":
                    model = PCB.IPCB_Library.Load(fileName);
                    break;
                default:
                    document = Modules.Select(x => x.CreateDocument(kind, fileName)).FirstOrDefault(x => x != null) as ServerDocument;
                    if (document != null && File.Exists(fileName))
                    {
                        document.DoFileLoad();
                    }
                    break;
            }
            document = document ?? (model == null ? null : new ServerDocument(null, kind, fileName) { Model = model });
            if (document != null)
            {
                documents.Add(document);
                Changed?.Invoke(this, EventArgs.Empty);
            }
            return document;
        }

        public void CloseDocument(IServerDocument document)
        {
            ServerDocument closing = document as ServerDocument;
            if (closing != null && documents.Remove(closing))
            {
                closing.Module?.DestroyDocument(closing);
                closing.View?.Dispose();
                FocusedDocument = FocusedDocument == closing ? null : FocusedDocument;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the document (making its view) without focusing it.
        /// </summary>
        public void ShowDocumentDontFocus(IServerDocument document)
        {
            ServerDocument shown = document as ServerDocument;
            if (shown != null && shown.View == null)
            {
                shown.View = shown.CreateView();
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the document and focuses it (and its workspace document and project).
        /// </summary>
        public void ShowDocument(IServerDocument document)
        {
            ShowDocumentDontFocus(document);
            FocusedDocument = document as ServerDocument;
            Workspace.Focus(document.GetFileName());
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The host runs its schematic and PCB editors and the plug-in's modules.
        /// </summary>
        public bool StartServer(string serverName)
        {
            return new[] { "SCH", "PCB" }.Contains(serverName, StringComparer.OrdinalIgnoreCase) || Modules.Any(x => string.Equals(x.ModuleName, serverName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Writes the document (DoFileSave) and clears its modified mark.
        /// </summary>
        public bool SaveDocument(IServerDocument document)
        {
            ServerDocument saved = document as ServerDocument;
            bool done = saved != null && (saved.Module == null || saved.DoFileSave());
            if (done)
            {
                saved.SetModified(false);
            }
            return done;
        }

        /// <summary>
        /// Sends a notification to every server module (on exit: "altium.dxp.system", 1023).
        /// </summary>
        public void SendNotification(string type, int code)
        {
            Modules.ToList().ForEach(x => x.ReceiveNotification(new Notification(type, code)));
        }

        internal object OpenModel(string fileName) => (GetDocumentByPath(fileName) as ServerDocument)?.Model;

        #endregion

        #region Client API

        public void BeginCursor(global::DXP.Cursors cursor) => Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
        public void EndCursor() => Cursor.Current = System.Windows.Forms.Cursors.Default;
        public string SpecialFolder_AltiumLocalApplicationData() => HostSettings.DataFolder;

        #endregion

        #region Commands

        /// <summary>
        /// Runs a command "Server:Command" with parameters "Name=Value|...": a host command, or a
        /// command a server module registered (the server name may be left out).
        /// </summary>
        public void RunCommand(string processName, string parameters)
        {
            Dictionary<string, string> values = (parameters ?? string.Empty).Split('|').Where(x => x.Contains('='))
                .GroupBy(x => x.Substring(0, x.IndexOf('=')), StringComparer.OrdinalIgnoreCase).ToDictionary(x => x.Key, x => x.First().Substring(x.Key.Length + 1), StringComparer.OrdinalIgnoreCase);
            string[] name = processName.Split(':');
            string command = name.Last();
            ServerModule module = Modules.FirstOrDefault(x => (name.Length == 1 || string.Equals(x.ModuleName, name[0], StringComparison.OrdinalIgnoreCase)) && x.CommandLauncher.HasCommand(command));
            try
            {
                if (module != null)
                {
                    module.CommandLauncher.LaunchCommand(command, FocusedDocument?.View, parameters);
                }
                else if (string.Equals(processName, "WorkspaceManager:OpenObject", StringComparison.OrdinalIgnoreCase) && values.ContainsKey("Kind"))
                {
                    NewDocument(values["Kind"]);
                }
                else if (string.Equals(processName, "Sch:PlaceIntegratedComponentFromVault", StringComparison.OrdinalIgnoreCase))
                {
                    HostCommands.PlaceFromVault(Workspace, values["VaultGUID"], values["RevisionGUID"]);
                }
                else if (string.Equals(processName, "Client:Navigate", StringComparison.OrdinalIgnoreCase))
                {
                    NavigatedUrls.Add(values.ContainsKey("Address") ? values["Address"] : string.Empty);
                }
                else if (string.Equals(processName, "IntegratedLibrary:CreateLibraryFromProject", StringComparison.OrdinalIgnoreCase))
                {
                    HostCommands.CreateIntegratedLibrary(Workspace.DM_FocusedProject());
                }
                else
                {
                    throw new InvalidOperationException("Unknown command " + processName + ".");
                }
            }
            catch (Exception e) when (module == null)
            {
                global::DXP.Utils.ShowError(e.Message, processName);
            }
        }

        /// <summary>
        /// Makes a new document of the kind in the focused project ("Kind1.Kind", "Kind2.Kind", ...),
        /// has a module create it, then shows and focuses it.
        /// </summary>
        void NewDocument(string kind)
        {
            EDP.IProject project = Workspace.DM_FocusedProject() ?? throw new InvalidOperationException("No project is open.");
            string folder = Path.GetDirectoryName(project.DM_ProjectFullPath());
            int number = 1;
            while (File.Exists(Path.Combine(folder, kind + number + "." + kind)) || Workspace.Find(Path.Combine(folder, kind + number + "." + kind)) != null)
            {
                number++;
            }
            string fileName = Path.Combine(folder, kind + number + "." + kind);
            project.AddDocument(kind, Path.GetFileName(fileName));
            IServerDocument document = OpenDocument(kind, fileName) ?? throw new InvalidOperationException("No server makes documents of kind " + kind + ".");
            ShowDocument(document);
        }

        #endregion

        internal static bool SamePath(string first, string second)
        {
            return first != null && second != null && string.Equals(Path.GetFullPath(first), Path.GetFullPath(second), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Writes XML the way every file of the stand-in is written (UTF-8, two-space indents).
        /// </summary>
        public static void WriteXml(XDocument document, string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, IndentChars = "  ", Encoding = new UTF8Encoding(false), NewLineChars = "\n" };
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, settings))
                {
                    document.Save(writer);
                }
                stream.WriteByte((byte)'\n');
                File.WriteAllBytes(fileName, stream.ToArray());
            }
        }
    }
}
