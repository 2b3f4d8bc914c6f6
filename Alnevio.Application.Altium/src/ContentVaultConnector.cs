/*
 * Connects to the Altium Content Vault by reusing the session of a user already logged in to the
 * Altium portal, so no credentials are needed.
 */
namespace Alnevio.Application.Altium
{
    public class ContentVaultConnector : BaseVaultConnector
    {
        private const string CONTENT_VAULT_SERVICE_GUID = "f45c976c-d415-4f60-b28a-cba00a7a9f1d";
        public const string CONTENT_VAULT_IDS_URL = "http://ids.altium.com/?cls=soap";
        public const string CONTENT_VAULT_URL = "http://vault.live.altium.com/vault/?cls=soap";

        public ContentVaultConnector() : base(CONTENT_VAULT_SERVICE_GUID, "Altium Content Vault", Alnevio.Platform.Core.ServiceConnectionObject.E_ServiceType.independent_service)
        {
        }

        /// <summary>
        /// Returns true at once when a client exists. Otherwise it connects only if the portal
        /// reports a login and yields a session handle; username and password are null because
        /// OpenConnection's session-ID path doesn't use them. The error message is discarded, so a
        /// failure shows only as a false result and a reported exception.
        /// </summary>
        public override bool IsVaultConnectedAttemptConnect(bool reportConnectionError = false, bool forceConnectAttempt = false)
        {
            bool connected = false;

            if (vaultClient != null)
            {
                connected = true;
            }
            else
            {
                DXP.IDXPAltiumPortal altiumPortal = DXP.IClientHelper.GetDXPAltiumPortal(DXP.GlobalVars.Client);
                if (altiumPortal.LoggedIn()) // user is logged in to portal
                {
                    string idsSessionID = altiumPortal.PortalSessionHandle();
                    if (idsSessionID != null)
                    {
                        string connectionErrorMessage;
                        connected = OpenConnection(out connectionErrorMessage, CONTENT_VAULT_IDS_URL, CONTENT_VAULT_URL, null, null, idsSessionID);
                    }
                }
            }
            return connected;
        }
    }
}
