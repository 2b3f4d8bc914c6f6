using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Altium.StandIn;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The start: the host's part (workspace from a copy of the sample design, options pointing at an API server
    /// stand-in on 127.0.0.1, the plug-in factory called with the client), then what the plug-in registered.
    /// </summary>
    [Collection("Cloud")]
    public class StartTests
    {
        [Fact]
        public void PluginStartsRegisteredAndConnectedWithoutSoftException()
        {
            string work = Path.Combine(Path.GetTempPath(), "alnevio-start-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            string bin = Path.GetDirectoryName(new Uri(typeof(StartTests).Assembly.CodeBase).LocalPath);
            string root = bin;
            while (!Directory.Exists(Path.Combine(root, "stubs", "Altium", "samples")))
            {
                root = Path.GetDirectoryName(root);
            }
            CopyFolder(Path.Combine(root, "stubs", "Altium", "samples"), work);
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Process server = Process.Start(new ProcessStartInfo("mono", "ApiServer.exe " + port + " catalogue.json " + Path.Combine(work, "store.json")) { WorkingDirectory = bin, UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                server.StandardOutput.ReadLine();
                // The plug-in's own files (filters, views, caches) go to the work folder, not the user's.
                Environment.SetEnvironmentVariable("ALTIUM_STANDIN_DATA", work);
                HostSettings.OptionsFile = Path.Combine(work, "DXP.ini");
                HostSettings.VaultFolder = Path.Combine(work, "vaults");
                HostSettings.ConfirmAnswer = true;
                string userGuid = Guid.NewGuid().ToString();
                File.WriteAllText(HostSettings.OptionsFile, "[Alnevio]\nAPI Address=http://127.0.0.1:" + port + "\nBOM Analyser Address=http://127.0.0.1:" + port + "\nUser GUID=" + userGuid
                    + "\nAlnevio User Name=designer\nAlnevio User Password=" + CryptoLibrary.EncryptData("designer", userGuid, CryptoLibrary.KeyType.UserKey) + "\n");
                List<ClientError> reported = new List<ClientError>();
                ExceptionHandler.ConfigureReporting(reported.Add);

                HostClient client = new HostClient(Path.Combine(work, "alnevio_demo.design.xml"));
                new CSharpPlugin.PluginFactory().InvokePluginFactory(client);

                DXP.ServerModule module = client.Modules.Single();
                Assert.Equal("Alnevio Search", client.ServerViews.Single().Caption);
                Assert.Equal(new[] { "NewAlnevioBOM", "ImportChanges", "UpdateSchematics", "UpdateHostedVault", "ShowAll", "Top5", "Top10", "Top20", "NoSolution", "ShowDetailedInfo" }, module.CommandLauncher.CommandNames);
                Assert.Equal(new[] { "General" }, module.OptionsPageCreators.Keys);
                Assert.True(CloudGlobal.CloudConnector.IsCloudConnected());
                // Soft exceptions before the plug-in hooks its reporter come here, those after go to the API server.
                Assert.Empty(reported.Select(x => x.Description));
                Assert.False(File.Exists(Path.Combine(work, "client-errors.log")), File.Exists(Path.Combine(work, "client-errors.log")) ? File.ReadAllText(Path.Combine(work, "client-errors.log")) : null);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ALTIUM_STANDIN_DATA", null);
                server.Kill();
                server.WaitForExit();
                Directory.Delete(work, true);
            }
        }

        static void CopyFolder(string from, string to)
        {
            Directory.CreateDirectory(to);
            Directory.GetFiles(from).ToList().ForEach(x => File.Copy(x, Path.Combine(to, Path.GetFileName(x))));
            Directory.GetDirectories(from).ToList().ForEach(x => CopyFolder(x, Path.Combine(to, Path.GetFileName(x))));
        }
    }
}
