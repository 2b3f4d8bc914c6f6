/*
 * Connects to the vault hosted for the user's subscription, and acts only while the network vault
 * preference is off. An existing vault client is reused unless a new attempt is forced. Otherwise
 * the method checks that the subscription includes data management, that it has not expired and
 * that an active vault subscription detail exists. It then opens the connection with the
 * subscription's server address and the Alnevio account credentials. A failed check returns false
 * and may offer to open the subscription or vault management pages. When the network vault
 * preference is on, the connector drops its client and marks its service disabled.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

using Altium.DB;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// A connector object providing a connection to the vault.
    /// </summary>
    public class PrivateHostedVaultConnector : BaseVaultConnector
    {
        /// <summary>
        /// Service identifier handed to the base class with the display name and service type.
        /// </summary>
        private const string PRIVATE_HOSTED_VAULT_SERVICE_GUID = "6a025b3d-93fe-4f1f-b613-3bfc272c8d26";

        public PrivateHostedVaultConnector() : base(PRIVATE_HOSTED_VAULT_SERVICE_GUID, "Hosted Private Vault", ServiceConnectionObject.E_ServiceType.alnevio_dependent_service )
        {
        }

        public override bool IsVaultConnectedAttemptConnect(bool reportConnectionError = false, bool forceConnectAttempt = false)
        {
            bool connected = false;
            string error = "Unknown";

            // The network connector tests the same preference the other way round, so for any
            // value only one of the two tries to connect.
            if (!AlnevioPreferences.UseNetworkVault)
            {
                // With a client in place and no forced attempt, the method reports connected
                // without contacting the server.
                if (vaultClient == null || forceConnectAttempt)
                {
                    //  NUll the vault client object.
                    vaultClient = null;

                    // Each failed check below leaves connected false and vaultClient null.
                    if (CloudConfigurationManager.GetSupportedServices().Contains(CloudConfigurationManager.E_SupportedServices.alnevio_data_management))
                    {
                        if (!CloudConfigurationManager.HasSubscriptionExpired())
                        {
                            if (CloudConfigurationManager.ActiveVaultSubscriptionDetail != null)
                            {
                                // Both endpoints are built from the subscription's ServerIP: the
                                // identity service under /ids/ and the vault under /vault/, each
                                // with the cls=soap query.
                                connected = OpenConnection(out error, CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerIP + @"/ids/?cls=soap",
                                    CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerIP + @"/vault/?cls=soap", AlnevioPreferences.AlnevioUserName, AlnevioPreferences.AlnevioUserPassword);

                                // The error text from OpenConnection is shown only when the caller
                                // asked for reporting.
                                if (reportConnectionError && !connected)
                                {
                                    AlnevioMessageBox.Show("Cannot connect to the vault at the following location:\n\n"
                                        + CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerDomain + @" (" + CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerIP + ")\n\n"
                                        + "The following error occurred:\n\n"
                                        + error,
                                        @"Vault Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                            else
                            {
                                // Without a subscription detail, the user is offered the vault
                                // management page only when reportConnectionError is set.
                                if (reportConnectionError)
                                {
                                    if (AlnevioMessageBox.Show("There are no vaults associated with your subscription.\n\n" +
                                        "Would you like to go to the vault management web page to configure your vault?", "No Vault Found",
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                    {
                                        WinUIGlobalLibrary.JumpToSmartPartsManagement();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unlike the other failures, the expiry prompt is shown whether or not
                            // reportConnectionError is set.
                            if (AlnevioMessageBox.Show("The current subscription for Alnevio Smart Parts Management has expired.\n\n" +
                                "Would you like to renew your subscription?\n\n" + 
                                "Subscription settings can be found in DXP > Preferences > Alnevio"
                                , "Service Expired",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                WinUIGlobalLibrary.JumpToSmartPartsSubscriptions();
                            }
                        }
                    }
                    else
                    {
                        if (reportConnectionError)
                        {
                            if (AlnevioMessageBox.Show("The current subscription does not support Alnevio Smart Parts Management.\n\n" +
                                "Would you like to update your subscription to include this service?\n\n" +
                                "Subscription settings can be found in DXP > Preferences > Alnevio", "Service Not Supported",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                WinUIGlobalLibrary.JumpToSmartPartsSubscriptions();
                            }
                        }
                    }
                }
                else if (vaultClient != null)
                {
                    connected = true;
                }
            }
            else
            {
                // Clearing the client means that after the preference is switched off again, the
                // next call opens a fresh connection.
                vaultClient = null;
                vaultServiceConnectionObject.ConnectionState = ServiceConnectionObject.E_ConnectionState.disabled;
            }

            return connected;
        }
    }
}
