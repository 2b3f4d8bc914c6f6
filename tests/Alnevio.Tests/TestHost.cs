using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Alnevio.Platform.Core;
using Altium.StandIn;
using Newtonsoft.Json;

namespace Alnevio.Tests
{
    /// <summary>
    /// What the tests share: the host with the plug-in started on a copy of the samples, free ports on 127.0.0.1,
    /// the controls of a form and the process's local user data folder.
    /// </summary>
    internal static class TestHost
    {
        /// <summary>
        /// The test assembly's folder, with the API server stand-in, its catalogue and the plug-in's menu.
        /// </summary>
        internal static readonly string Bin = Path.GetDirectoryName(new Uri(typeof(TestHost).Assembly.CodeBase).LocalPath);

        internal static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        internal static IEnumerable<Control> Controls(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x)));
        }

        /// <summary>
        /// The local user data folder of the Core configurators, where no plug-in set one: a new temporary folder.
        /// </summary>
        internal static void UseTemporaryUserDataFolder()
        {
            if (CoreGlobalLibrary.getLocalUserDataFolder == null)
            {
                CoreGlobalLibrary.getLocalUserDataFolder = () => Path.Combine(Path.GetTempPath(), "AlnevioTests-" + Guid.NewGuid());
            }
        }

        /// <summary>
        /// The API server stand-in on a free port, the host on a copy of the samples (vault stores included) with
        /// options pointing at it and user designer's password stored as the plug-in stores it (then the lines
        /// moreOptions makes from that stored password), then the plug-in factory called with the client.
        /// </summary>
        internal static void WithPlugin(Action<HostClient, DXP.ServerModule> test, Func<string, string> moreOptions = null)
        {
            string work = Path.Combine(Path.GetTempPath(), "alnevio-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string samples = Bin;
            while (!Directory.Exists(Path.Combine(samples, "stubs", "Altium", "samples")))
            {
                samples = Path.GetDirectoryName(samples);
            }
            samples = Path.Combine(samples, "stubs", "Altium", "samples");
            Directory.GetDirectories(samples, "*", SearchOption.AllDirectories).ToList().ForEach(x => Directory.CreateDirectory(x.Replace(samples, work)));
            Directory.GetFiles(samples, "*", SearchOption.AllDirectories).ToList().ForEach(x => File.Copy(x, x.Replace(samples, work)));
            int port = FreePort();
            Process server = Process.Start(new ProcessStartInfo("mono", "ApiServer.exe " + port + " catalogue.json " + Path.Combine(work, "store.json")) { WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                server.StandardOutput.ReadLine();
                // The plug-in's own files (filters, views, caches) go to the work folder, not the user's.
                Environment.SetEnvironmentVariable("ALTIUM_STANDIN_DATA", work);
                HostSettings.OptionsFile = Path.Combine(work, "DXP.ini");
                HostSettings.VaultFolder = Path.Combine(work, "vaults");
                HostSettings.ConfirmAnswer = true;
                string userGuid = Guid.NewGuid().ToString();
                string password = CryptoLibrary.EncryptData("designer", userGuid, CryptoLibrary.KeyType.UserKey);
                File.WriteAllText(HostSettings.OptionsFile, "[Alnevio]\nAPI Address=http://127.0.0.1:" + port + "\nBOM Analyser Address=http://127.0.0.1:" + port + "\nUser GUID=" + userGuid
                    + "\nAlnevio User Name=designer\nAlnevio User Password=" + password + "\n" + moreOptions?.Invoke(password));
                HostClient client = new HostClient(Path.Combine(work, "alnevio_demo.design.xml"));
                new CSharpPlugin.PluginFactory().InvokePluginFactory(client);
                test(client, client.Modules.Single());
            }
            finally
            {
                Environment.SetEnvironmentVariable("ALTIUM_STANDIN_DATA", null);
                HostSettings.VaultFolder = null;
                HostSettings.ConfirmAnswer = true;
                server.Kill();
                server.WaitForExit();
                Directory.Delete(work, true);
            }
        }
    }

    /// <summary>
    /// A test's own web API on a free port of 127.0.0.1: each request is given the test's answer as JSON, or, where
    /// the answer is null, the refusal with status 401.
    /// </summary>
    internal sealed class TestWebApi : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        public readonly string Address = "http://127.0.0.1:" + TestHost.FreePort();

        /// <param name="answer">The answer to a request, given its body.</param>
        public TestWebApi(Func<HttpListenerContext, string, object> answer, object refusal)
        {
            listener.Prefixes.Add(Address + "/");
            listener.Start();
            Task.Run(() => Serve(answer, refusal));
        }

        void Serve(Func<HttpListenerContext, string, object> answer, object refusal)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                object result = answer(context, new StreamReader(context.Request.InputStream).ReadToEnd());
                context.Response.StatusCode = result == null ? 401 : 200;
                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result ?? refusal));
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
