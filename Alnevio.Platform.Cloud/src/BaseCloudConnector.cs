using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.ClientDto.UserService;
using Alnevio.Platform.Core;
using ServiceStack.ServiceClient.Web;
using ServiceStack.ServiceHost;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Connection to the Alnevio web API, through which every CloudAPILibrary request goes. It signs in with the
    /// user's name and password (AuthenticationRequest), keeps the session cookie of its JSON client and the
    /// account's API key (GetAPIKeyByAccountRequest). The shared connector (dynamic false) is registered with
    /// ConnectionManager as the alnevio service and sets its connection state; a dynamic connector belongs to one
    /// CloudAPILibrary, is signed in on demand and reports nothing, as it also carries the error reports.
    /// </summary>
    public class BaseCloudConnector
    {
        #region Variables
        static Func<string> getUsername;
        static Func<string> getPassword;
        static Func<bool> getUseProxyServer;

        /// <summary>
        /// Session cookie of the API server; set from the sign-in answer when the server did not set it itself.
        /// </summary>
        const string SESSION_COOKIE_NAME = "ss-id";
        const string SERVICE_IDENTIFIER = "alnevio_cloud_api";
        const string SERVICE_NAME = "Alnevio Cloud Services";

        readonly bool isDynamic;
        readonly object connectionLock = new object();
        JsonServiceClient jsonServiceClient;
        string alnevioAPIKey;
        ServiceConnectionObject cloudServiceConnectionObject;
        #endregion

        #region Construction and dependencies
        /// <summary>
        /// A dynamic connector is neither registered nor connected here: it signs in on its first
        /// IsCloudConnectedAttemptReconnect. The shared one signs in when ConnectionManager connects the alnevio
        /// services.
        /// </summary>
        public BaseCloudConnector(bool dynamic)
        {
            isDynamic = dynamic;
            if (!isDynamic)
            {
                cloudServiceConnectionObject = new ServiceConnectionObject(SERVICE_IDENTIFIER, SERVICE_NAME, ServiceConnectionObject.E_ServiceType.alnevio_service, true);
                cloudServiceConnectionObject.RegisterServiceConnectionConnect(new Action(ConnectCloud));
                cloudServiceConnectionObject.RegisterServiceConnectionDisconnect(new Action(DisconnectCloud));
            }
        }

        /// <summary>
        /// The user's name, password and proxy choice, read at every sign-in.
        /// </summary>
        public static void ConfigureDependencies(Func<string> getUsernameMethod, Func<string> getPasswordMethod, Func<bool> getUseProxyServerMethod)
        {
            getUsername = getUsernameMethod;
            getPassword = getPasswordMethod;
            getUseProxyServer = getUseProxyServerMethod;
        }

        /// <summary>
        /// Base address of the web API (e.g. "http://host:port"), a setting handed over by the application before
        /// the services connect. Empty means no address: no sign-in is attempted.
        /// </summary>
        public static string APIAddress { get; set; } = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// First API key of the signed-in account; null while signed out or when the account has none.
        /// </summary>
        public string AlnevioAPIKey
        {
            get { return alnevioAPIKey; }
        }
        #endregion

        #region Connection
        public bool IsCloudConnected()
        {
            return (jsonServiceClient != null);
        }

        public bool IsCloudConnectedAttemptReconnect()
        {
            return (IsCloudConnected() || SignIn());
        }

        public void ConnectCloud()
        {
            IsCloudConnectedAttemptReconnect();
        }

        /// <summary>
        /// Drops the session and the API key; the server's session is left to expire.
        /// </summary>
        public void DisconnectCloud()
        {
            lock (connectionLock)
            {
                jsonServiceClient = null;
                alnevioAPIKey = null;
            }
            SetConnectionState(ServiceConnectionObject.E_ConnectionState.disconnected);
        }

        /// <summary>
        /// Signs in and keeps the client with its session cookie. A missing or refused user name/password gives
        /// error_credentials (the login prompt), an unreachable server error_network, anything else error_unknown.
        /// </summary>
        bool SignIn()
        {
            ServiceConnectionObject.E_ConnectionState connectionState;
            lock (connectionLock)
            {
                if (jsonServiceClient != null)
                {
                    return true;
                }
                connectionState = TrySignIn(out jsonServiceClient, out alnevioAPIKey);
            }
            // Set outside the lock: the state change runs the status handlers, which query through this connector.
            SetConnectionState(connectionState);
            return (connectionState == ServiceConnectionObject.E_ConnectionState.connected);
        }

        ServiceConnectionObject.E_ConnectionState TrySignIn(out JsonServiceClient signedInClient, out string apiKey)
        {
            signedInClient = null;
            apiKey = null;
            string username = (getUsername != null) ? getUsername() : null;
            string password = (getPassword != null) ? getPassword() : null;
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                return ServiceConnectionObject.E_ConnectionState.error_credentials;
            }
            if (string.IsNullOrEmpty(APIAddress))
            {
                return ServiceConnectionObject.E_ConnectionState.error_network;
            }

            try
            {
                JsonServiceClient client = new JsonServiceClient(APIAddress);
                client.Proxy = WebClientProxy.CreateWebProxy(getUseProxyServer != null && getUseProxyServer(), APIAddress);
                AuthenticationResponse authenticationResponse = client.Post(new AuthenticationRequest { Username = username, Password = password });
                if (authenticationResponse == null || string.IsNullOrEmpty(authenticationResponse.SessionId))
                {
                    return ServiceConnectionObject.E_ConnectionState.error_credentials;
                }

                Uri apiUri = new Uri(APIAddress);
                if (client.CookieContainer.GetCookies(apiUri)[SESSION_COOKIE_NAME] == null)
                {
                    client.CookieContainer.Add(apiUri, new Cookie(SESSION_COOKIE_NAME, authenticationResponse.SessionId));
                }

                apiKey = RequestAPIKey(client);
                signedInClient = client;
                return ServiceConnectionObject.E_ConnectionState.connected;
            }
            catch (WebServiceException e) when (e.StatusCode == (int)HttpStatusCode.Unauthorized || e.StatusCode == (int)HttpStatusCode.Forbidden)
            {
                return ServiceConnectionObject.E_ConnectionState.error_credentials;
            }
            catch (WebException e)
            {
                ReportConnectionException(ExceptionCode.EXCEPTION_LOGIN_AUTHENTICATION, e);
                return ServiceConnectionObject.E_ConnectionState.error_network;
            }
            catch (Exception e)
            {
                ReportConnectionException(ExceptionCode.EXCEPTION_LOGIN_AUTHENTICATION, e);
                return ServiceConnectionObject.E_ConnectionState.error_unknown;
            }
        }

        /// <summary>
        /// The key only goes with error reports, so failing to get it leaves the connection signed in.
        /// </summary>
        string RequestAPIKey(JsonServiceClient client)
        {
            try
            {
                List<string> apiKeys = client.Post(new GetAPIKeyByAccountRequest());
                return (apiKeys != null) ? apiKeys.FirstOrDefault() : null;
            }
            catch (Exception e)
            {
                ReportConnectionException(ExceptionCode.EXCEPTION_CLOUD_API_GET_API_KEY_BY_ACCOUNT, e);
            }
            return null;
        }

        void SetConnectionState(ServiceConnectionObject.E_ConnectionState connectionState)
        {
            if (cloudServiceConnectionObject != null)
            {
                cloudServiceConnectionObject.ConnectionState = connectionState;
            }
        }

        /// <summary>
        /// A dynamic connector carries the error reports, so reporting its own failures could loop.
        /// </summary>
        void ReportConnectionException(ExceptionCode exceptionCode, Exception e)
        {
            if (!isDynamic)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = exceptionCode, associatedException = e, associatedValue = APIAddress });
            }
        }
        #endregion

        #region Requests
        /// <summary>
        /// Posts the request and returns the server's answer. Throws when not signed in and on any failure (the
        /// callers report). A session the server no longer knows (401) is renewed by one new sign-in and the
        /// request is sent again.
        /// </summary>
        public T ExecuteOnJsonServiceClient<T>(IReturn<T> request)
        {
            return Execute(client => client.Post(request));
        }

        public void ExecuteOnJsonServiceClient(IReturnVoid request)
        {
            Execute<object>(client => { client.Post(request); return null; });
        }

        T Execute<T>(Func<JsonServiceClient, T> post)
        {
            JsonServiceClient client = jsonServiceClient;
            if (client == null)
            {
                throw new InvalidOperationException("Not connected to the Alnevio web API");
            }

            // Without the lock after its timeout the request still goes, and no release is made.
            bool accessLockGranted = TaskSynchronisation.RequestCloudAPIAccessLock();
            try
            {
                return post(client);
            }
            catch (WebServiceException e) when (e.StatusCode == (int)HttpStatusCode.Unauthorized && RenewSession(client))
            {
                return post(jsonServiceClient);
            }
            finally
            {
                if (accessLockGranted)
                {
                    TaskSynchronisation.ReleaseCloudAPIAccessLock();
                }
            }
        }

        /// <summary>
        /// Replaces an expired session by a new sign-in, unless another caller already did.
        /// </summary>
        bool RenewSession(JsonServiceClient expiredClient)
        {
            lock (connectionLock)
            {
                if (jsonServiceClient == expiredClient)
                {
                    jsonServiceClient = null;
                }
            }
            return SignIn();
        }
        #endregion
    }
}
