/*
 * Keeps one vault client per connector and ties it to a platform service connection object, whose
 * connect and disconnect callbacks call ConnectVault and DisconnectVault. A null client means not
 * connected. Subclasses override IsVaultConnectedAttemptConnect, which ConnectVault calls, and
 * typically use OpenConnection to build the client either from an existing session ID or by first
 * logging in to an identity service.
 */
using System;
using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    public class BaseVaultConnector
    {
        /// <summary>
        /// Null until OpenConnection succeeds, and reset to null by DisconnectVault or a failed
        /// connection; IsVaultConnected checks only this field.
        /// </summary>
        protected global::Altium.Sdk.DxpAppServer.VaultClient vaultClient;
        protected ServiceConnectionObject vaultServiceConnectionObject;
        internal global::Altium.Sdk.DxpAppServer.VaultClient ActiveVaultClient
        {
            get
            {
                return vaultClient;
            }
        }

        public BaseVaultConnector(string serviceGUID, string serviceDescription, ServiceConnectionObject.E_ServiceType serviceType)
        {
            vaultServiceConnectionObject = new ServiceConnectionObject(serviceGUID, serviceDescription, serviceType, true);
            // These callbacks let the service connection object connect and disconnect the vault
            // through this class's virtual methods.
            vaultServiceConnectionObject.RegisterServiceConnectionConnect(new Action(ConnectVault));
            vaultServiceConnectionObject.RegisterServiceConnectionDisconnect(new Action(DisconnectVault));
        }

        public virtual bool IsVaultConnected()
        {
            return (vaultClient != null);
        }

        /// <summary>
        /// The base version never connects and returns false, so ConnectVault does nothing unless a
        /// subclass overrides this.
        /// </summary>
        public virtual bool IsVaultConnectedAttemptConnect(bool reportConnectionError = false, bool forceConnectAttempt = false)
        {
            return false;
        }

        public virtual void ConnectVault()
        {
            IsVaultConnectedAttemptConnect();
        }

        public virtual void DisconnectVault()
        {
            vaultClient = null;
            if (vaultServiceConnectionObject != null)
                vaultServiceConnectionObject.ConnectionState = ServiceConnectionObject.E_ConnectionState.disconnected;
        }

        #region vault communications

        /// <summary>
        /// Returns true when a client already exists, without logging in again, or when a login
        /// succeeds. A session ID goes straight to the vault; without one, the username and
        /// password log in to the identity service and its session ID is used.
        /// </summary>
        protected bool OpenConnection(out string connectionErrorMessage, string idsURL, string vaultURL, string username, string password, string sessionID = null)
        {
            bool connectStatus = false;
            connectionErrorMessage = string.Empty;
            if (vaultServiceConnectionObject != null)
            {
                try
                {
                    if (vaultClient == null)
                    {
                        if (sessionID != null)
                        {
                            vaultClient = new global::Altium.Sdk.DxpAppServer.VaultClient(vaultURL);
                            vaultClient.Login(sessionID);
                            vaultServiceConnectionObject.ConnectionState = ServiceConnectionObject.E_ConnectionState.connected;
                            connectStatus = true;
                        }
                        else
                        {
                            global::Altium.Sdk.DxpAppServer.IDSClient ids = new global::Altium.Sdk.DxpAppServer.IDSClient(idsURL);
                            global::Altium.Sdk.DxpAppServer.IDSLoginResult idsLogin = ids.Login(username, password, false, global::Altium.Sdk.DxpAppServer.IDSServiceProxy.LoginOptions.None);
                            // A null result or an empty session ID leaves the client null and
                            // returns false, with an empty error message and an unchanged
                            // connection state.
                            if ((idsLogin != null) && (idsLogin.SessionId != string.Empty))
                            {
                                vaultClient = new global::Altium.Sdk.DxpAppServer.VaultClient(vaultURL);
                                vaultClient.Login(idsLogin.SessionId);
                                vaultServiceConnectionObject.ConnectionState = ServiceConnectionObject.E_ConnectionState.connected;
                                connectStatus = true;
                            }
                        }
                    }
                    else
                    {
                        connectStatus = true;
                    }
                }
                catch (Exception ex)
                {
                    // An exception from either login marks the state as an unknown error, returns
                    // its message, reports it without rethrowing and drops any partly built client
                    // so the next attempt starts fresh.
                    vaultServiceConnectionObject.ConnectionState = ServiceConnectionObject.E_ConnectionState.error_unknown;
                    connectionErrorMessage = ex.Message;
                    ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_ATTEMPTING_VAULT_CONNECTION, associatedException = ex });
                    vaultClient = null;
                }
            }
            return connectStatus;
        }
        #endregion vault communications
    }
}
