/*
 * Wires the Alnevio platform libraries into the Altium host and supplies the host-specific
 * callbacks they need. Initialise does the wiring in a fixed order. It routes platform message
 * boxes to Altium dialogs and binds UI preference getters and setters, credentials and the proxy
 * flag to AlnevioPreferences. It then installs a certificate validation callback, initialises
 * cloud and vault services and starts the service connections. Credentials and the proxy flag are
 * passed as delegates, so each platform call reads the current preference values, not a copy taken
 * at startup. The two properties derive a vault name and a data acquisition URL from the network
 * vault preference and the active subscription.
 */
using System;
using System.Text;

using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

using Altium.DB;
using Altium.UI;
using Altium.UI.ViewModels;

using System.Windows.Forms;

namespace Alnevio.Application.Altium
{
    public class AltiumConfigurationManager : CloudConfigurationManager
    {
        /// <summary>
        /// Handlers are attached with +=, so calling this more than once attaches every delegate
        /// again; a second save handler, for example, would make one save request call Save twice.
        /// </summary>
        public static void Initialise()
        {
            // Attached first, so dialogs raised by the later steps in this method go through Show
            // below.
            AlnevioMessageBox.alnevioMessageBoxHandler += new AlnevioMessageBox.AlnevioMessageBoxHandler(AltiumConfigurationManager.Show);
            AlnevioMessageBox.EnableDialogs();

            ConfigureUIPreferences();

            //  Browser handling for the vault.
            WinUIGlobalLibrary.invokeBrowser += AltiumGlobalLibrary.InvokeBrowser;

            //  Configure semantic handling.
            CloudConfigurationManager.getSubscriptionIdentifier += delegate()
            {
                // Evaluated on every call, so the identifier follows later changes to the
                // preference.
                return AlnevioPreferences.SubscriptionIdentifier;
            };

            //  Configure exception reporting.
            ExceptionHandler.ConfigureReporting(ReportException);

            // Configure SSL certificate validation to also accept the app certificate
            ConfigureSSLCertificateValidation();

            // Configure the platform dependancies
            BaseCloudConnector.ConfigureDependencies(GetUsername, GetPassword, GetUseProxyServer);
			Alnevio.Platform.Analyser.AnalyserAPILibrary.ConfigureDependencies(GetUsername, GetPassword, GetUseProxyServer);
            // The image cache and web client proxy take only the proxy flag, not credentials.
            WebHostedImageCache.ConfigureDependencies(GetUseProxyServer);
            WebClientProxy.ConfigureDependencies(GetUseProxyServer);

            //  Server addresses from the preferences.
            BaseCloudConnector.APIAddress = AlnevioPreferences.APIAddress;
            Alnevio.Platform.Analyser.AnalyserAPILibrary.BOMAnalyserAddress = AlnevioPreferences.BOMAnalyserAddress;

            //  Configure cloud services.
            CloudGlobal.Initialise();

            //  Configure native types.
            VaultGlobal.Initialise();

            //  Configure the dependents in the Cloud API object.
            CloudAPILibrary.ConfigureDependencies(VaultGlobal.GetContentVaultGUID, VaultGlobal.GetPrivateVaultGUID);

            //  Configure the dependents in the Manufacturer Component object.
            CloudManufacturerComponentObject.ConfigureDependencies(VaultGlobal.GetContentVaultGUID, VaultGlobal.GetPrivateVaultGUID);
            CloudManufacturerComponentObject.EnableImageLoading = true;

            //  Register the connection state changes.
            ConnectionManager.RegisterServiceConnectionStatusChangedEx(CloudConfigurationManager.ServiceConnectionStatusChanged);

            //  Start up the connections to the services.
            ConnectionManager.ConnectAlnevioServices();

            //  If login is required then put up a login prompt.
            if (ConnectionManager.GetAlnevioServicesConnectionState() == ServiceConnectionObject.E_ConnectionState.error_credentials)
            {
                // Only the credentials error sets the flag; any other state after the connection
                // attempt leaves requestUserLogin as it was, and nothing here clears it.
                requestUserLogin = true;
            }
        }

        private static void ConfigureSSLCertificateValidation()
        {
            // Assignment replaces any callback set earlier in the process, and the callback then
            // applies to every connection made through ServicePointManager, not only to the
            // Alnevio servers.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertficate;
        }

        /// <summary>
        /// Pinned hash in the form returned by X509Certificate.GetCertHash, compared byte for byte
        /// in ValidateServerCertficate.
        /// </summary>
        private static readonly byte[] AlnevioAppCertHash = new byte[]
        {
            0x95, 0x5C, 0x90, 0x4F, 0x15, 0x47, 0xE1, 0x74, 0xD1, 0x1C, 0x91, 0x96, 0xA9, 0x40, 0x5A, 0xBB, 0x82, 0x02, 0x6C, 0x1D
        };

        /// <summary>
        /// Accepts a certificate when the normal chain validation passes or, failing that, when its
        /// hash exactly equals the pinned hash and the only policy error is a chain error.
        /// </summary>
        private static bool ValidateServerCertficate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            // Ok if there are no errors reported
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // Only a chain error may be overridden by the pinned hash; name mismatch or a missing
            // certificate is always rejected.
            if (sslPolicyErrors != System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors || cert == null)
            {
                return false;
            }

            // Stays false when the lengths differ, so a hash of another size is rejected without
            // comparing any bytes.
            bool isValid = false;

            // GetCertHash returns the certificate's SHA-1 hash.
            byte[] certHash = cert.GetCertHash();

            // Check valid app cert hash
            if (certHash.Length == AlnevioAppCertHash.Length)
            {
                isValid = true; // Assume valid

                // Stops at the first differing byte; the result is true only when every byte
                // matches.
                for (int i = 0; i < certHash.Length; i++)
                {
                    if (certHash[i] != AlnevioAppCertHash[i])
                    {
                        isValid = false;
                        break;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Configures user preferences settings dependencies.
        /// </summary>
        private static void ConfigureUIPreferences()
        {
            // Each UI preference getter and setter is routed to AlnevioPreferences, so the UI
            // layer never reads or writes storage directly.
            AlnevioUIPreferences.savePreferences += delegate()
            {
                AlnevioPreferences.Save();
            };

            // Dialog sizes travel as strings, the panel height and column width as ints, and the
            // layout switches as bools, matching the AlnevioPreferences properties they read and
            // write.
            AlnevioUIPreferences.getDialogBoxLastHeight += delegate()
            {
                return AlnevioPreferences.DialogBoxLastHeight;
            };

            AlnevioUIPreferences.getDialogBoxLastWidth += delegate()
            {
                return AlnevioPreferences.DialogBoxLastWidth;
            };

            AlnevioUIPreferences.getSearchPeripheralPanelHeight += delegate()
            {
                return AlnevioPreferences.SearchPeripheralPanelHeight;
            };

            AlnevioUIPreferences.getUpdateColumnWidthOnResize += delegate()
            {
                return AlnevioPreferences.UpdateColumnWidthOnResize;
            };

            AlnevioUIPreferences.getMaxColumnWidth += delegate()
            {
                return AlnevioPreferences.MaxColumnWidth;
            };

            AlnevioUIPreferences.getArrangeSearchPanelsVertically += delegate()
            {
                return AlnevioPreferences.ArrangeSearchPanelsVertically;
            };

            AlnevioUIPreferences.getArrangeChangeComponentPanelsVertically += delegate()
            {
                return AlnevioPreferences.ArrangeChangeComponentPanelsVertically;
            };

            AlnevioUIPreferences.setDialogBoxLastHeight += delegate(string value)
            {
                AlnevioPreferences.DialogBoxLastHeight = value;
            };

            AlnevioUIPreferences.setDialogBoxLastWidth += delegate(string value)
            {
                AlnevioPreferences.DialogBoxLastWidth = value;
            };

            AlnevioUIPreferences.setSearchPeripheralPanelHeight += delegate(int value)
            {
                AlnevioPreferences.SearchPeripheralPanelHeight = value;
            };

            AlnevioUIPreferences.setUpdateColumnWidthOnResize += delegate(bool value)
            {
                AlnevioPreferences.UpdateColumnWidthOnResize = value;
            };

            AlnevioUIPreferences.setMaxColumnWidth += delegate(int value)
            {
                AlnevioPreferences.MaxColumnWidth = value;
            };

            AlnevioUIPreferences.setArrangeSearchPanelsVertically += delegate(bool value)
            {
                AlnevioPreferences.ArrangeSearchPanelsVertically = value;
            };

            AlnevioUIPreferences.setArrangeChangeComponentPanelsVertically += delegate(bool value)
            {
                AlnevioPreferences.ArrangeChangeComponentPanelsVertically = value;
            };
        }


        /// <summary>
        /// Reports an exception to the vault.
        /// </summary>
        /// <param name="clientError">The client error... client side.</param>
        private static void ReportException(ClientError clientError)
        {
            // Any failure while building or sending the report is discarded, so this callback
            // never throws back to whoever reports the exception.
            try
            {
                StringBuilder errorDescription = new StringBuilder();

                errorDescription.AppendLine("Username: " + GetUsername());
                errorDescription.AppendLine(clientError.Description);

                // Rewrites the description on the caller's ClientError itself, so it now starts
                // with a "Username: " line followed by the original text.
                clientError.Description = errorDescription.ToStringEx();

                // A new CloudAPILibrary is created for each report.
                CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(true);
                cloudAPILibrary.ReportClientError(clientError);
            }
            catch
            {

            }
        }

        /// <summary>
        /// These three read the preferences on every call, so connectors pick up changed
        /// credentials or proxy settings without Initialise being run again.
        /// </summary>
        private static string GetUsername()
        {
            return AlnevioPreferences.AlnevioUserName;
        }

        private static string GetPassword()
        {
            return AlnevioPreferences.AlnevioUserPassword;
        }

        private static bool GetUseProxyServer()
        {
            return AlnevioPreferences.UseProxyServer;
        }

        /// <summary>
        /// Gets the name of the private vault subscription.
        /// </summary>
        public static string PrivateVaultName
        {
            get
            {
                // The network vault preference wins: with UseNetworkVault set, the name is the
                // fixed "Network Vault" even when a subscription detail exists.
                if (AlnevioPreferences.UseNetworkVault)
                {
                    return "Network Vault";
                }
                else
                {
                    // With no active subscription detail, a placeholder name is returned instead
                    // of reading a property of null.
                    if (CloudConfigurationManager.ActiveVaultSubscriptionDetail == null)
                    {
                        return "Unknown Vault";
                    }
                    else
                    {
                        return CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerName;
                    }
                }
            }
        }

        public static string DataAcquisitionServiceURL
        {
            get
            {
                // Same precedence as PrivateVaultName; the service path is appended to either the
                // network vault address or the subscription's ServerIP.
                if (AlnevioPreferences.UseNetworkVault)
                {
                    return AlnevioPreferences.NetworkVaultAddress + @"/dataacquisition/AcquireService.asmx";
                }
                else
                {
                    if (CloudConfigurationManager.ActiveVaultSubscriptionDetail == null)
                    {
                        // An empty string, not null, means no URL is available, so callers must
                        // test for empty.
                        return string.Empty;
                    }
                    else
                    {
                        return CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerIP + @"/dataacquisition/AcquireService.asmx";
                    }
                }
            }
        }

        /// <summary>
        /// Delegate to display a message box.
        /// </summary>
        /// <param name="messageText">Message box message text.</param>
        /// <param name="messageCaption">Message box caption text.</param>
        /// <param name="messageBoxButtons">Defines buttons for message box.</param>
        /// <param name="messageBoxIcon">Message box icon to be displayed.</param>
        /// <returns>Returns the dialog result as a result of the user pressing the buttons on the message box.</returns>
        private static DialogResult Show(string messageText, string messageCaption, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            // OK boxes always return None, as do button sets with no case below, which show
            // nothing at all.
            DialogResult dialogResult = DialogResult.None;

            switch (messageBoxButtons)
            {
                case MessageBoxButtons.OK:
                    switch (messageBoxIcon)
                    {
                        // In Windows Forms, MessageBoxIcon.Error and Hand have the same value as
                        // Stop, so a caller passing Error, as the vault connectors do, lands in
                        // this case.
                        case MessageBoxIcon.Stop:
                            DXP.Utils.ShowError(messageText, messageCaption);
                            break;
                        // Asterisk has the same value as Information and is shown here too.
                        case MessageBoxIcon.Information:
                            DXP.Utils.ShowInfo(messageText, messageCaption);
                            break;
                        // ShowMessage takes only the text, so the caption is dropped for None and
                        // Question.
                        case MessageBoxIcon.None:
                            DXP.Utils.ShowMessage(messageText);
                            break;
                        case MessageBoxIcon.Question:
                            DXP.Utils.ShowMessage(messageText);
                            break;
                        // Exclamation has the same value as Warning and is shown here too.
                        case MessageBoxIcon.Warning:
                            DXP.Utils.ShowWarning(messageText, messageCaption);
                            break;
                        // Any other icon value with OK shows nothing.
                        default:
                            break;
                    }
                    break;
                case MessageBoxButtons.OKCancel:
                    // The confirm calls take only the text, so OK/Cancel, Yes/No and Yes/No/Cancel
                    // boxes show no caption.
                    if (DXP.Utils.ConfirmOKCancel(messageText) == true)
                    {
                        dialogResult = DialogResult.OK;
                    }
                    else
                    {
                        dialogResult = DialogResult.Cancel;
                    }
                    break;
                case MessageBoxButtons.YesNo:
                    if (DXP.Utils.ConfirmNoYes(messageText) == true)
                    {
                        dialogResult = DialogResult.Yes;
                    }
                    else
                    {
                        dialogResult = DialogResult.No;
                    }
                    break;
                case MessageBoxButtons.YesNoCancel:
                    // A true answer maps to Yes and anything else to Cancel; this branch never
                    // returns No.
                    if (DXP.Utils.ConfirmNoYesCancel(messageText) == true)
                    {
                        dialogResult = DialogResult.Yes;
                    }
                    else
                    {
                        dialogResult = DialogResult.Cancel;
                    }
                    break;
                // AbortRetryIgnore and RetryCancel show nothing and return None.
                default:
                    break;
            }

            return dialogResult;
        }
    }


}
