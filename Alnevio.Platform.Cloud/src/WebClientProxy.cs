using System;
using System.Net;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Web requests and clients that go through the system proxy when the user chose to use one (with the
    /// default Windows credentials, or a login stored for the proxy), else straight to the server.
    /// </summary>
    public static class WebClientProxy
    {
        #region Variables
        static Func<bool> getUseProxyServer;
        #endregion

        public static void ConfigureDependencies(Func<bool> getUseProxyServerMethod)
        {
            getUseProxyServer = getUseProxyServerMethod;
        }

        static bool UseProxyServer
        {
            get { return (getUseProxyServer != null && getUseProxyServer()); }
        }

        /// <summary>
        /// The system proxy with its credentials, or an empty proxy (a direct connection). A stored login is
        /// looked up only when the target address is known.
        /// </summary>
        internal static IWebProxy CreateWebProxy(bool useProxyServer, string targetUrl)
        {
            if (!useProxyServer)
            {
                return new WebProxy();
            }

            IWebProxy proxy = WebRequest.GetSystemWebProxy();
            proxy.Credentials = CredentialCache.DefaultCredentials;
            if (targetUrl != null)
            {
                var credentialsConfigured = CredentialLibrary.FindCred(proxy, targetUrl);
                if (credentialsConfigured != null && !string.IsNullOrEmpty(credentialsConfigured.Username))
                {
                    proxy.Credentials = new NetworkCredential(credentialsConfigured.Username, credentialsConfigured.Password);
                }
            }
            return proxy;
        }

        /// <summary>
        /// Response to a GET of the address; null (reported) when the request fails.
        /// </summary>
        public static WebResponse ExecuteRequestOnProxyAwareWebRequest(string url)
        {
            try
            {
                WebRequest webRequest = WebRequest.Create(url);
                webRequest.Proxy = CreateWebProxy(UseProxyServer, url);
                return webRequest.GetResponse();
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_EXECUTING_RESPONSE_ON_PROXY_AWARE_REQUEST, associatedException = e, associatedValue = url });
            }
            return null;
        }

        /// <summary>
        /// A WebClient for any number of downloads; when its proxy cannot be set up (reported) it connects with
        /// the default settings.
        /// </summary>
        public static WebClient CreateProxyAwareWebClient()
        {
            WebClient webClient = new WebClient();
            try
            {
                webClient.Proxy = CreateWebProxy(UseProxyServer, null);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_PROXY_AWARE_CLIENT, associatedException = e });
            }
            return webClient;
        }
    }
}
