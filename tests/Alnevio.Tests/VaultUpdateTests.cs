using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Alnevio.Application.Altium;
using Alnevio.Platform.Cloud;
using Altium.StandIn;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// UpdateHostedVault through the command as the plug-in registers it, on a copy of the sample design analysed and
    /// updated with its Alnevio IDs, with the API server stand-in and the network vault stand-in at 127.0.0.1:9780.
    /// </summary>
    [Collection("Cloud")]
    public class VaultUpdateTests
    {
        /// <summary>
        /// The components with an Alnevio ID are released with their symbols and footprints, each placed component
        /// and footprint is linked to its vault item, the id mappings reach the API server; a second run adds nothing.
        /// </summary>
        [Fact]
        public void UpdateReleasesTheDesignToTheNetworkVaultRelinksItAndASecondRunAddsNothing()
        {
            WithAnalysedDesign(true, (client, work) =>
            {
                Run("UpdateHostedVault");
                string store = Path.Combine(work, "vaults", "127.0.0.1_9780.xml");
                List<XElement> items = XDocument.Load(store).Root.Elements("Item").ToList();
                Dictionary<string, string> ids = items.Where(x => x.Descendants("Parameter").Any(y => (string)y.Attribute("HRID") == "AlnevioID"))
                    .ToDictionary(x => (string)x.Attribute("Guid"), x => (string)x.Descendants("Parameter").Single(y => (string)y.Attribute("HRID") == "AlnevioID").Attribute("Value"));
                Assert.Contains(HostSettings.Messages, x => x.Contains("Component Release Complete: All components successfully released to the vault"));
                Assert.Equal(new[] { "1001", "1004", "1009", "1014", "1016", "1024", "1028" }, ids.Values.OrderBy(x => x));
                Assert.Equal(new[] { "CMP", "PCC", "SYM" }, items.Select(x => ((string)x.Attribute("HRID")).Split('-')[0]).Distinct().OrderBy(x => x));

                // Every placed component with an Alnevio ID (C1 and C2 alike) and its footprint are linked.
                List<XElement> parts = client.Workspace.Design.Descendants("Component").ToList();
                foreach (XElement part in parts.Where(x => x.Elements("Parameter").Any(y => (string)y.Attribute("Name") == "AlnevioID")))
                {
                    Assert.Equal((string)part.Elements("Parameter").Single(y => (string)y.Attribute("Name") == "AlnevioID").Attribute("Text"), ids[(string)part.Attribute("ItemGUID")]);
                    Assert.Contains(items, x => (string)x.Attribute("Guid") == (string)part.Attribute("SymbolItemGUID"));
                    Assert.Contains(items, x => (string)x.Attribute("Guid") == (string)parts.Single(y => (string)y.Attribute("SourceUniqueId") == "\\" + (string)part.Attribute("UniqueId")).Attribute("ItemGUID"));
                }
                Assert.Equal(ids.OrderBy(x => x.Value), new CloudAPILibrary(false).GetAltiumVaultAltiumIDToAlnevioIDMappings(null, 0, 100).Select(x => new KeyValuePair<string, string>(x.MelnotroId, x.AlnevioId.ToString())).OrderBy(x => x.Value));

                string released = File.ReadAllText(store);
                HostSettings.Messages.Clear();
                Run("UpdateHostedVault");
                Assert.Contains(HostSettings.Messages, x => x.Contains("All components already exist in the vault."));
                Assert.Equal(released, File.ReadAllText(store));
            });
        }

        /// <summary>
        /// With "Use Network Vault" off the hosted vault's subscription check refuses (the account has no
        /// subscription): the user is told, and nothing is written to the vaults, the design or the API server.
        /// </summary>
        [Fact]
        public void HostedVaultIsRefusedWithoutSubscriptionAndNothingIsWritten()
        {
            WithAnalysedDesign(false, (client, work) =>
            {
                string design = client.Workspace.Design.ToString();
                Dictionary<string, string> vaults = Files(Path.Combine(work, "vaults"));
                HostSettings.ConfirmAnswer = false;
                Run("UpdateHostedVault");

                Assert.Contains(HostSettings.Messages, x => x.Contains("The current subscription does not support Alnevio Smart Parts Management."));
                Assert.Null(VaultGlobal.PrivateVaultConnector.ActiveVaultClient);
                Assert.Equal(vaults, Files(Path.Combine(work, "vaults")));
                Assert.Equal(design, client.Workspace.Design.ToString());
                Assert.Empty(new CloudAPILibrary(false).GetAltiumVaultAltiumIDToAlnevioIDMappings(null, 0, 100));
            });
        }

        #region Helpers

        static void Run(string command)
        {
            DXP.Utils.RunCommand("Alnevio:" + command, string.Empty);
        }

        /// <summary>
        /// Every file under the folder with its content.
        /// </summary>
        static Dictionary<string, string> Files(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).ToDictionary(x => x, File.ReadAllText);
        }

        /// <summary>
        /// The host with the plug-in started (TestHost.WithPlugin), the network vault (on or off) with user designer's
        /// password stored as the plug-in stores it; NewAlnevioBOM and UpdateSchematics run, and the plug-in's update
        /// dialogs answered with their Update button.
        /// </summary>
        static void WithAnalysedDesign(bool useNetworkVault, Action<HostClient, string> test)
        {
            using (Timer answer = new Timer { Interval = 500 })
            {
                answer.Tick += (sender, e) => System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).SelectMany(TestHost.Controls).OfType<Button>().Where(x => x.Text == "Update").ToList().ForEach(x => x.PerformClick());
                TestHost.WithPlugin((client, module) =>
                {
                    answer.Start();
                    Run("NewAlnevioBOM");
                    Run("UpdateSchematics");
                    HostSettings.Messages.Clear();
                    test(client, Path.GetDirectoryName(client.Workspace.FileName));
                }, password => "Use Network Vault=" + useNetworkVault + "\nNetwork Vault Address=http://127.0.0.1:9780\nNetwork Vault User Name=designer\nNetwork Vault User Password=" + password + "\n");
            }
        }

        #endregion
    }
}
