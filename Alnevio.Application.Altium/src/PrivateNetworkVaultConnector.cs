/*
 * Connects to a vault at an address the user enters, and acts only while the network vault
 * preference is on. In that case the vault client is reused unless it is missing or a new attempt
 * is forced. A new attempt opens the connection at the configured network address with the network
 * vault's own username and password. When the preference is off, the client is dropped and the
 * service is marked disabled.
 */
using System.Data;
using System.Windows.Forms;

using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.WinUI;

using Altium.DB;
using Altium.UI;
using Altium.UI.ViewModels;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// A connector object providing a connection to the vault.
    /// </summary>
    public class PrivateNetworkVaultConnector : BaseVaultConnector
    {
        private const string PRIVATE_NETWORK_VAULT_SERVICE_GUID = "cf584213-7e32-4001-8fb7-143ecc64a28c";
        private bool lastUseNetworkVault;

        public PrivateNetworkVaultConnector() : base(PRIVATE_NETWORK_VAULT_SERVICE_GUID, "Network Private Vault", ServiceConnectionObject.E_ServiceType.independent_service )
        {
            lastUseNetworkVault = AlnevioPreferences.UseNetworkVault;
        }

        public override bool IsVaultConnectedAttemptConnect(bool reportConnectionError = false, bool forceConnectAttempt = false)
        {
            bool connected = false;
            string error = "Unknown";

            if (AlnevioPreferences.UseNetworkVault)
            {
                if (vaultClient == null || forceConnectAttempt)
                {
                    //  NUll the vault client object.
                    vaultClient = null;

                    // There are no subscription checks here: the outcome depends only on the
                    // address and the network vault credentials.
                    connected = OpenConnection(out error, AlnevioPreferences.NetworkVaultAddress + @"/ids/?cls=soap", AlnevioPreferences.NetworkVaultAddress + @"/vault/?cls=soap", AlnevioPreferences.NetworkVaultUserName, AlnevioPreferences.NetworkVaultUserPassword);

                    // Reporting is optional; without it, a failed attempt simply returns false.
                    if (reportConnectionError && !connected)
                    {
                        AlnevioMessageBox.Show("Cannot connect to the network vault at the following location:\n\n"
                            + AlnevioPreferences.NetworkVaultAddress + "\n\n"
                            + "The following error occurred:\n\n"
                            + error,
                            @"Vault Connection Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (vaultClient != null)
                {
                    connected = true;
                }
            }
            else
            {
                // Dropping the client makes the first call after the preference is turned back on
                // open a fresh connection.
                vaultClient = null;
                vaultServiceConnectionObject.ConnectionState = ServiceConnectionObject.E_ConnectionState.disabled;
            }

            return connected;
        }
    }
}
