// The start: the host's part of loading the plug-in, as Altium Designer does it, on the Altium stand-in.
// Usage: AltiumHost <design file> [--portal=user:password] [--run Name[=parameters]]... [--exit[=seconds]]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using Altium.StandIn;
using DXP;

namespace AltiumHost
{
    /// <summary>
    /// Loads the design into the stand-in workspace, calls the plug-in factory, and shows the main window:
    /// the registered panels, the open documents' views, a menu per server module (built from the module's
    /// menu resource "&lt;module&gt;.Menu.xml" beside the plug-in, then any other registered command) and the
    /// options pages. "--run" runs commands in order once the window shows, each when it is enabled (or after
    /// a minute), with confirmations answered OK/Yes; "--exit" closes the window after the runs (after the
    /// seconds given). On exit the host sends "altium.dxp.system" / 1023. "--portal=user:password" signs in to
    /// the portal before the plug-in loads (File > Sign In... later); URLs handed to the host (Client:Navigate)
    /// show in the status line and print as "AltiumHost: navigate &lt;url&gt;", where Altium opens its browser.
    /// </summary>
    public class HostForm : Form
    {
        readonly HostClient client;
        readonly List<Tuple<string, string>> runs;
        readonly int? exitSeconds;
        readonly MenuStrip menu = new MenuStrip();
        readonly TabControl documentTabs = new TabControl { Dock = DockStyle.Fill };
        readonly TabControl panelTabs = new TabControl { Dock = DockStyle.Fill };
        readonly TreeView projects = new TreeView { Dock = DockStyle.Fill };
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill }, left = new SplitContainer { Dock = DockStyle.Fill };
        readonly ToolStripStatusLabel status = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft }, portal = new ToolStripStatusLabel();
        int messagesShown, navigationsShown;
        static string portalUser;

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length == 0 || !File.Exists(args[0]))
            {
                Console.Error.WriteLine("Usage: AltiumHost <design file> [--portal=user:password] [--run Name[=parameters]]... [--exit[=seconds]]");
                return 1;
            }
            List<Tuple<string, string>> runs = new List<Tuple<string, string>>();
            int? exitSeconds = null;
            string signIn = null;
            for (int index = 1; index < args.Length; index++)
            {
                if (args[index] == "--run" && index + 1 < args.Length)
                {
                    string run = args[++index];
                    runs.Add(Tuple.Create(run.Split('=')[0], run.Contains('=') ? run.Substring(run.IndexOf('=') + 1) : null));
                }
                else if (args[index].StartsWith("--exit"))
                {
                    exitSeconds = args[index].Contains('=') ? int.Parse(args[index].Substring(7)) : 0;
                }
                else if (args[index].StartsWith("--portal=") && args[index].Contains(':'))
                {
                    signIn = args[index].Substring(9);
                }
            }
            Application.EnableVisualStyles();
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (sender, e) => Console.Error.WriteLine("AltiumHost: unhandled " + e.Exception);
            HostClient client = new HostClient(args[0]);
            if (signIn != null)
            {
                SignIn(client, signIn.Substring(0, signIn.IndexOf(':')), signIn.Substring(signIn.IndexOf(':') + 1));
            }
            new CSharpPlugin.PluginFactory().InvokePluginFactory(client);
            Application.Run(new HostForm(client, runs, exitSeconds));
            return 0;
        }

        public HostForm(HostClient client, List<Tuple<string, string>> runs, int? exitSeconds)
        {
            this.client = client;
            this.runs = runs;
            this.exitSeconds = exitSeconds;
            Text = "Altium Designer (stand-in) - " + Path.GetFileName(client.Workspace.FileName);
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            left.Panel1.Controls.Add(projects);
            left.Panel2.Controls.Add(documentTabs);
            split.Panel1.Controls.Add(left);
            split.Panel2.Controls.Add(panelTabs);
            Controls.Add(split);
            Controls.Add(menu);
            Controls.Add(new StatusStrip { Items = { status, portal } });
            portal.Text = portalUser == null ? "Portal: not signed in" : "Portal: " + portalUser;
            MainMenuStrip = menu;
            BuildMenu();
            projects.NodeMouseDoubleClick += (sender, e) => Open(e.Node.Tag as string, e.Node.Name);
            documentTabs.SelectedIndexChanged += (sender, e) =>
            {
                ServerDocument document = documentTabs.SelectedTab?.Tag as ServerDocument;
                if (document != null && document != client.FocusedDocument)
                {
                    client.ShowDocument(document);
                }
            };
            client.Changed += (sender, e) => ShowViews();
            Timer navigations = new Timer { Interval = 300, Enabled = true };
            navigations.Tick += (sender, e) => ShowNavigations();
            ShowViews();
            // The host reopens the project's documents of the plug-in's kinds (as it restores open documents).
            foreach (TreeNode node in projects.Nodes.Cast<TreeNode>().SelectMany(x => x.Nodes.Cast<TreeNode>()).Where(x => !new[] { "SCH", "PCB" }.Contains(x.Tag as string)).ToList())
            {
                Open(node.Tag as string, node.Name);
            }
            Shown += async (sender, e) => await RunAll();
            FormClosing += (sender, e) => client.Documents.Where(x => x.GetModified() && Utils.ConfirmNoYes("Save changes to " + Path.GetFileName(x.FileName) + "?")).ToList().ForEach(x => client.SaveDocument(x));
            FormClosed += (sender, e) =>
            {
                client.SendNotification("altium.dxp.system", 1023);
                PrintMessages();
            };
        }

        #region Menu

        /// <summary>
        /// A menu per server module with its commands, and an Options menu with every options page.
        /// </summary>
        void BuildMenu()
        {
            ToolStripMenuItem options = new ToolStripMenuItem("Options"), file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Sign In...", null, (sender, e) => ShowSignIn());
            file.DropDownItems.Add("Save All", null, (sender, e) => client.Documents.Where(x => x.GetModified()).ToList().ForEach(x => client.SaveDocument(x)));
            file.DropDownItems.Add("Exit", null, (sender, e) => Close());
            menu.Items.Add(file);
            foreach (ServerModule module in client.Modules)
            {
                string menuFile = Path.Combine(Path.GetDirectoryName(module.GetType().Assembly.Location), module.ModuleName + ".Menu.xml");
                XElement resource = File.Exists(menuFile) ? XDocument.Load(menuFile).Root : new XElement("Menu");
                ToolStripMenuItem moduleMenu = new ToolStripMenuItem((string)resource.Attribute("Caption") ?? module.ModuleName);
                List<XElement> entries = resource.Elements().Where(x => x.Name == "Separator" || module.CommandLauncher.HasCommand((string)x.Attribute("Name"))).ToList();
                entries.AddRange(module.CommandLauncher.CommandNames.Where(x => !entries.Any(y => (string)y.Attribute("Name") == x)).Select(x => new XElement("Command", new XAttribute("Name", x))));
                foreach (XElement entry in entries)
                {
                    if (entry.Name == "Separator")
                    {
                        moduleMenu.DropDownItems.Add(new ToolStripSeparator());
                        continue;
                    }
                    string name = (string)entry.Attribute("Name"), caption = (string)entry.Attribute("Caption") ?? name, parameters = (string)entry.Attribute("Parameters") ?? string.Empty;
                    ToolStripMenuItem item = new ToolStripMenuItem(caption) { Tag = Tuple.Create(module, name, caption, parameters) };
                    item.Click += (sender, e) => Run(module.ModuleName + ":" + name, parameters);
                    moduleMenu.DropDownItems.Add(item);
                }
                moduleMenu.DropDownOpening += (sender, e) => moduleMenu.DropDownItems.OfType<ToolStripMenuItem>().ToList().ForEach(x => UpdateState(x));
                menu.Items.Add(moduleMenu);
                foreach (string page in module.OptionsPageCreators.Keys)
                {
                    options.DropDownItems.Add(module.ModuleName + " - " + page, null, (sender, e) => ShowOptionsPage(module, page));
                }
            }
            menu.Items.Add(options);
        }

        /// <summary>
        /// Enabled, checked, visible and caption of a command's menu item from its GetState.
        /// </summary>
        void UpdateState(ToolStripMenuItem item)
        {
            Tuple<ServerModule, string, string, string> command = (Tuple<ServerModule, string, string, string>)item.Tag;
            try
            {
                CommandState state = command.Item1.CommandLauncher.GetCommandState(command.Item2, client.FocusedDocument?.View, command.Item4);
                item.Enabled = state.Enabled;
                item.Checked = state.Checked;
                item.Visible = state.Visible;
                item.Text = state.Caption == command.Item2 ? command.Item3 : state.Caption;
            }
            catch (Exception e)
            {
                item.Enabled = false;
                Console.Error.WriteLine("AltiumHost: GetState of " + command.Item2 + " failed: " + e);
            }
        }

        /// <summary>
        /// Shows an options page in a dialog: SetStateControls before; on OK GetStateControls, then the
        /// page's notification to the modules. The page is shown once the dialog shows: Mono's modal loop
        /// disables every form already shown, embedded ones too.
        /// </summary>
        void ShowOptionsPage(ServerModule module, string page)
        {
            OptionsForm form = module.OptionsPageCreators[page]().Form;
            using (Form dialog = new Form { Text = "Preferences - " + module.ModuleName + " - " + page, Size = new Size(Math.Min(Math.Max(form.Width, 640) + 40, Width), Math.Min(Math.Max(form.Height, 480) + 80, Height)), StartPosition = FormStartPosition.CenterParent })
            {
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel }, ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.AddRange(new Control[] { cancel, ok });
                form.TopLevel = false;
                form.FormBorderStyle = FormBorderStyle.None;
                form.Dock = DockStyle.Fill;
                dialog.Controls.Add(form);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                form.SetStateControls();
                dialog.Shown += (sender, e) => form.Show();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    form.GetStateControls();
                    client.SendNotification("altium.dxp.system", form.GetNotificationCode());
                }
            }
        }

        #endregion

        #region Portal

        /// <summary>
        /// Signs in to the portal (the content vault's identity service); null when signed in, else why not.
        /// </summary>
        static string SignIn(HostClient client, string user, string password)
        {
            try
            {
                client.Portal.Login(user, password);
                portalUser = user;
                Console.WriteLine("AltiumHost: signed in to the portal as " + user);
                return null;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("AltiumHost: portal sign-in as " + user + " refused: " + e.Message);
                return e.Message;
            }
        }

        /// <summary>
        /// File > Sign In...: user name and password asked as Altium's sign-in window does.
        /// </summary>
        void ShowSignIn()
        {
            using (Form dialog = new Form { Text = "Sign In", ClientSize = new Size(300, 110), FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent })
            {
                TextBox user = new TextBox { Location = new Point(90, 12), Width = 195, Text = portalUser ?? string.Empty }, password = new TextBox { Location = new Point(90, 42), Width = 195, UseSystemPasswordChar = true };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(129, 76) }, cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(210, 76) };
                dialog.Controls.AddRange(new Control[] { new Label { Text = "User name", Location = new Point(10, 15), AutoSize = true }, user, new Label { Text = "Password", Location = new Point(10, 45), AutoSize = true }, password, ok, cancel });
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                string refused = dialog.ShowDialog(this) == DialogResult.OK ? SignIn(client, user.Text, password.Text) : null;
                if (refused != null)
                {
                    Utils.ShowError(refused, "Sign In");
                }
                portal.Text = portalUser == null ? "Portal: not signed in" : "Portal: " + portalUser;
            }
        }

        #endregion

        #region Views and documents

        /// <summary>
        /// The project tree, a tab per panel (its form embedded) and per open document with a view; the focused
        /// document's tab selected.
        /// </summary>
        void ShowViews()
        {
            projects.Nodes.Clear();
            foreach (EDP.IProject project in client.Workspace.Projects)
            {
                TreeNode node = projects.Nodes.Add(project.DM_ProjectFileName());
                for (int index = 0; index < project.DM_LogicalDocumentCount(); index++)
                {
                    node.Nodes.Add(project.DM_LogicalDocuments(index).DM_FullPath(), Path.GetFileName(project.DM_LogicalDocuments(index).DM_FullPath())).Tag = project.DM_LogicalDocuments(index).DM_DocumentKind();
                }
            }
            projects.ExpandAll();
            foreach (ServerPanelView view in client.ServerViews.Where(x => !panelTabs.TabPages.Cast<TabPage>().Any(y => y.Tag == x)))
            {
                TabPage page = new TabPage(view.Caption) { Tag = view };
                view.Form.TopLevel = false;
                view.Form.FormBorderStyle = FormBorderStyle.None;
                view.Form.Dock = DockStyle.Fill;
                page.Controls.Add(view.Form);
                panelTabs.TabPages.Add(page);
                // Sized before the panel's Load lays it out: a tab page gets its size only once the tabs have a handle.
                page.Size = panelTabs.DisplayRectangle.Size;
                view.Form.Show();
            }
            List<ServerDocument> documents = client.Documents.Where(x => x.View != null).ToList();
            foreach (TabPage page in documentTabs.TabPages.Cast<TabPage>().Where(x => !documents.Contains(x.Tag)).ToList())
            {
                documentTabs.TabPages.Remove(page);
            }
            foreach (ServerDocument document in documents.Where(x => !documentTabs.TabPages.Cast<TabPage>().Any(y => y.Tag == x)))
            {
                TabPage page = new TabPage(Path.GetFileName(document.FileName)) { Tag = document };
                document.View.Dock = DockStyle.Fill;
                page.Controls.Add(document.View);
                documentTabs.TabPages.Add(page);
            }
            TabPage focused = documentTabs.TabPages.Cast<TabPage>().FirstOrDefault(x => x.Tag == client.FocusedDocument);
            if (focused != null && documentTabs.SelectedTab != focused)
            {
                documentTabs.SelectedTab = focused;
            }
        }

        /// <summary>
        /// Opens a project document and focuses it.
        /// </summary>
        void Open(string kind, string fileName)
        {
            IServerDocument document = client.OpenDocument(kind, fileName);
            if (document != null)
            {
                client.ShowDocument(document);
            }
        }

        #endregion

        #region Runs

        /// <summary>
        /// Runs a command as a menu click does; a failure is shown, not thrown.
        /// </summary>
        void Run(string name, string parameters)
        {
            try
            {
                Utils.RunCommand(name, parameters);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("AltiumHost: " + name + " failed: " + e);
                Utils.ShowError(e.Message, name);
            }
        }

        /// <summary>
        /// The "--run" commands in order, each once enabled (parameters from the menu when none given), then "--exit".
        /// While they run, a dialog the plug-in shows is answered after a second as the preset answer says: its
        /// Update/OK button (or Enter) for yes, closed for no; one still open five seconds later is closed.
        /// </summary>
        async Task RunAll()
        {
            Dictionary<Form, int> answered = new Dictionary<Form, int>();
            Timer answer = new Timer { Interval = 1000 };
            answer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToList())
                {
                    answered[dialog] = answered.ContainsKey(dialog) ? answered[dialog] + 1 : 0;
                    if (answered[dialog] == 5)
                    {
                        Console.WriteLine("AltiumHost: dialog " + dialog.Text + " stayed open, closing it");
                        dialog.Close();
                    }
                    if (answered[dialog] != 0)
                    {
                        continue;
                    }
                    Button button = dialog.AcceptButton as Button ?? AllControls(dialog).OfType<Button>().FirstOrDefault(x => x.Visible && x.Enabled && new[] { "Update", "OK", "Yes" }.Contains(x.Text));
                    Console.WriteLine("AltiumHost: answering dialog " + dialog.Text + " with " + (HostSettings.ConfirmAnswer == true ? button?.Text ?? "Enter" : "Close"));
                    if (HostSettings.ConfirmAnswer != true)
                    {
                        dialog.Close();
                    }
                    else if (button != null)
                    {
                        button.PerformClick();
                    }
                    else
                    {
                        SendKeys.Send("{ENTER}");
                    }
                }
            };
            answer.Enabled = runs.Count > 0;
            split.SplitterDistance = Width * 3 / 5;
            left.SplitterDistance = 180;
            bool? preset = HostSettings.ConfirmAnswer;
            HostSettings.ConfirmAnswer = runs.Count > 0 ? preset ?? true : preset;
            foreach (Tuple<string, string> run in runs)
            {
                ServerModule module = client.Modules.FirstOrDefault(x => x.CommandLauncher.HasCommand(run.Item1.Split(':').Last()));
                ToolStripMenuItem item = menu.Items.OfType<ToolStripMenuItem>().SelectMany(x => x.DropDownItems.OfType<ToolStripMenuItem>())
                    .FirstOrDefault(x => x.Tag is Tuple<ServerModule, string, string, string> && ((Tuple<ServerModule, string, string, string>)x.Tag).Item2 == run.Item1.Split(':').Last());
                string parameters = run.Item2 ?? (item == null ? string.Empty : ((Tuple<ServerModule, string, string, string>)item.Tag).Item4);
                for (DateTime start = DateTime.Now; module != null && DateTime.Now - start < TimeSpan.FromMinutes(1); await Task.Delay(200))
                {
                    if (module.CommandLauncher.GetCommandState(run.Item1.Split(':').Last(), client.FocusedDocument?.View, parameters).Enabled)
                    {
                        break;
                    }
                }
                Console.WriteLine("AltiumHost: run " + run.Item1 + (parameters == string.Empty ? string.Empty : " (" + parameters + ")"));
                Run(run.Item1, parameters);
                PrintMessages();
                await Task.Delay(200);
            }
            answer.Enabled = exitSeconds.HasValue && runs.Count > 0;
            HostSettings.ConfirmAnswer = exitSeconds.HasValue ? HostSettings.ConfirmAnswer : preset;
            await Task.Delay(500);
            Console.WriteLine("AltiumHost: ready");
            if (exitSeconds.HasValue)
            {
                await Task.Delay(exitSeconds.Value * 1000);
                Close();
            }
        }

        /// <summary>
        /// The URLs handed to the host since the last look, in the status line and on stdout.
        /// </summary>
        void ShowNavigations()
        {
            foreach (string url in client.NavigatedUrls.Skip(navigationsShown).ToList())
            {
                Console.WriteLine("AltiumHost: navigate " + url);
                status.Text = "Navigate: " + url;
            }
            navigationsShown = client.NavigatedUrls.Count;
        }

        static IEnumerable<Control> AllControls(Control parent) => parent.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        void PrintMessages()
        {
            lock (HostSettings.Messages)
            {
                HostSettings.Messages.Skip(messagesShown).ToList().ForEach(x => Console.WriteLine("AltiumHost: message " + x));
                messagesShown = HostSettings.Messages.Count;
            }
        }

        #endregion
    }
}
