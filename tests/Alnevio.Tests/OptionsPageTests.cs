/*
 * Drives the "General" options page with the plug-in started, checking what the page shows after
 * connecting and that changes confirmed by the host's notification are kept and shown by a newly
 * created page. It also tests the cloud and network vault login buttons. WithPage starts the
 * plug-in through TestHost.WithPlugin, creates the page from the module's creator, fills it with
 * SetStateControls and shows it. It then runs the test body with the client, the page and the
 * workspace folder, and disposes the page afterwards. The second test looks in that folder for the
 * client error log.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Alnevio.Application.Altium;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;
using Altium.StandIn;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The options page "General" as the plug-in's options page creator makes it, with the API server stand-in:
    /// what it shows, what OK and the host's notification 1023 keep for the next start, and the login buttons.
    /// </summary>
    [Collection("Cloud")]
    public class OptionsPageTests
    {
        [Fact]
        public void PageShowsThePreferencesAndOkWithNotification1023KeepsTheChangesForTheNextLoad()
        {
            WithPage((client, page, work) =>
            {
                ComboBox currency = Find<ComboBox>(page, "preferredCurrencyComboBox");
                Assert.Equal("designer", Find<TextBox>(page, "textBoxUName").Text);
                Assert.Equal("USD", ((AlnevioExchangeRate)currency.SelectedItem).Acronym);
                Assert.Contains(TestHost.Controls(page).OfType<AlnevioTreeList>().Single().GetAllObjects<ServiceConnectionObject>(), x => x.ServiceName == "Alnevio Cloud Services" && x.ConnectionState == ServiceConnectionObject.E_ConnectionState.connected);
                // The account has no subscription (the licence check refuses): nothing to choose.
                Assert.Empty(Find<ComboBox>(page, "subscriptionComboBox").Items);
                Assert.Equal("Subscription details unavailable", Find<TextBox>(page, "subscriptionDetailsTextBox").Text);
                // Filling the page from the preferences does not count as a change.
                Assert.False(page.GetModified());

                currency.SelectedItem = currency.Items.Cast<AlnevioExchangeRate>().Single(x => x.Acronym == "EUR");
                Find<CheckBox>(page, "syncOnOpenCheckBox").Checked = true;
                Find<CheckBox>(page, "connectToNetworkVaultCheckBox").Checked = true;
                Find<TextBox>(page, "networkVaultUserNameTextBox").Text = "engineer";
                // The trailing space is not kept: the next page shows "engineer".
                Find<MaskedTextBox>(page, "networkVaultPasswordTextBox").Text = "engineer ";
                Assert.True(page.GetModified());
                // Copies the controls into the preferences before the notification asks the
                // plug-in to keep them.
                page.GetStateControls();
                // Sends the page's own notification code to the system server, as the host does
                // when OK is pressed.
                client.SendNotification("altium.dxp.system", page.GetNotificationCode());

                // Overwrites the values in memory so that the asserts below can only pass if Load
                // reads back what was stored.
                AlnevioPreferences.PreferredCurrency = AlnevioPreferences.NetworkVaultUserPassword = "changed";
                AlnevioPreferences.SyncAnalysisStatusOnOpen = AlnevioPreferences.UseNetworkVault = false;
                AlnevioPreferences.Load();
                // A new page from the same creator, as the next start would make it.
                DXP.OptionsForm next = client.Modules.Single().OptionsPageCreators["General"]().Form;
                next.SetStateControls();
                Assert.Equal("EUR", ((AlnevioExchangeRate)Find<ComboBox>(next, "preferredCurrencyComboBox").SelectedItem).Acronym);
                Assert.True(Find<CheckBox>(next, "syncOnOpenCheckBox").Checked);
                Assert.True(Find<CheckBox>(next, "connectToNetworkVaultCheckBox").Checked);
                Assert.Equal("engineer", Find<MaskedTextBox>(next, "networkVaultPasswordTextBox").Text);
                Assert.False(next.GetModified());
            });
        }

        [Fact]
        public void UnknownUserIsRejectedAndAWrongVaultPasswordIsShownAndReportedToTheApiServer()
        {
            WithPage((client, page, work) =>
            {
                Find<TextBox>(page, "textBoxUName").Text = "nobody";
                // An unknown user leaves the services in error_credentials and shows the invalid
                // login message.
                Find<Button>(page, "alnevioLoginButton").PerformClick();
                Assert.Equal(ServiceConnectionObject.E_ConnectionState.error_credentials, ConnectionManager.GetAlnevioServicesConnectionState());
                Assert.Contains("Unable To Login: Invalid username/password", HostSettings.Messages.Last());
                Find<TextBox>(page, "textBoxUName").Text = "designer";
                Find<Button>(page, "alnevioLoginButton").PerformClick();
                Assert.Equal(ServiceConnectionObject.E_ConnectionState.connected, ConnectionManager.GetAlnevioServicesConnectionState());

                Find<CheckBox>(page, "connectToNetworkVaultCheckBox").Checked = true;
                Find<TextBox>(page, "networkVaultUserNameTextBox").Text = "designer";
                Find<MaskedTextBox>(page, "networkVaultPasswordTextBox").Text = "wrong";
                // A wrong vault password shows the message and also sends a client error report.
                Find<Button>(page, "networkVaultLoginButton").PerformClick();
                Assert.Contains("Invalid user name or password.", HostSettings.Messages.Last());
                // The soft exception goes to the API server as a client error report.
                string log = Path.Combine(work, "client-errors.log");
                // The report arrives after the click returns, so this waits up to 50 × 100 ms = 5
                // s for the log to appear.
                for (int wait = 0; wait < 50 && !File.Exists(log); wait++)
                {
                    Thread.Sleep(100);
                }
                Assert.Contains("EXCEPTION_ATTEMPTING_VAULT_CONNECTION", File.ReadAllText(log));
                Find<MaskedTextBox>(page, "networkVaultPasswordTextBox").Text = "designer";
                Find<Button>(page, "networkVaultLoginButton").PerformClick();
                Assert.Contains("Network Vault Connected: Login successful", HostSettings.Messages.Last());
            });
        }

        #region Helpers

        static T Find<T>(Control control, string name) where T : Control
        {
            // Single throws if no control, or more than one, of the type has the name.
            return TestHost.Controls(control).OfType<T>().Single(x => x.Name == name);
        }

        /// <summary>
        /// The host with the plug-in started (TestHost.WithPlugin), then the page from the plug-in's options page
        /// creator, filled and shown as the host shows it.
        /// </summary>
        static void WithPage(Action<HostClient, DXP.OptionsForm, string> test)
        {
            TestHost.WithPlugin((client, module) =>
            {
                // The using block disposes the page even when an assertion in the test body
                // throws.
                using (DXP.OptionsForm page = module.OptionsPageCreators["General"]().Form)
                {
                    page.SetStateControls();
                    page.Show();
                    // The workspace file's folder is passed as the work folder that the test reads
                    // the error log from.
                    test(client, page, Path.GetDirectoryName(client.Workspace.FileName));
                }
            });
        }

        #endregion
    }
}
