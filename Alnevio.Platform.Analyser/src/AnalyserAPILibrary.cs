using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;

using Alnevio.Platform.Core;
using Alnevio.WebServer.SYMENIA.LanteTix;
using Alnevio.WebServer.SYMENIA.LanteTix.Analyse;
using Alnevio.WebServer.SYMENIA.Dto;
using ServiceStack.Common.ServiceClient.Web;
using ServiceStack.ServiceClient.Web;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;


namespace Alnevio.Platform.Analyser
{
    /// <summary>
    /// Class that provides an Object interface to the Alnevio API for Altium Designer
    /// </summary>
    public class AnalyserAPILibrary
    {
        /// <summary>
        /// Delegate to get and return the username used
        /// </summary>
        internal static Func<string> getUsername = null;
        /// <summary>
        /// Delegate to get and return the password used
        /// </summary>
        internal static Func<string> getPassword = null;
        /// <summary>
        /// Global configuration of if Analyzer should request proxy usage or not.
        /// </summary>
        internal static Func<bool> getUseProxy = null;

        #region Public and External Methods

        /// <summary>
        /// This method configures the delegates needed by the library to aquire needed data.  This method must be called before any other calls to the library.
        /// </summary>
        /// <param name="getUsernameMethod">Method called to aquire user name.</param>
        /// <param name="getPasswordMethod">Method called to aquire user password.</param>
        /// <param name="getUseProxyMethod">Method called to determine if the anayzer should utilize proxy or not.</param>
        public static void ConfigureDependencies(Func<string> getUsernameMethod, Func<string> getPasswordMethod, Func<bool> getUseProxyMethod = null)
        {
            // Removing before adding keeps each method in the delegate at most once when this is
            // called repeatedly with the same method. A different method is added alongside the
            // earlier one, and invoking the delegate then returns only the last one's value.
            getUsername -= getUsernameMethod;
            getUsername += getUsernameMethod;
            getPassword -= getPasswordMethod;
            getPassword += getPasswordMethod;
            // A null proxy method leaves any earlier proxy configuration as it was.
            if (getUseProxyMethod != null)
            {
                getUseProxy -= getUseProxyMethod;
                getUseProxy += getUseProxyMethod;
            }
        }

        /// <summary>
        /// Configure Matching Level to match only based on cell value for the first two columns.
        /// Used in further calls to the library.
        /// </summary>
        public void ConfigureCellMatchMode()
        {
            // Applies only to requests sent after this call; the default is ValuePackageMatch, and
            // nothing here switches back to it.
            matchLevel = MatchLevel.Cell;
        }

        #endregion

        /// <summary>
        /// Last error message reported while creating the API client.
        /// </summary>
        public string GetLastError { get; private set; }

        #region Object Testing
        /// <summary>
        /// Stores the Last XML Data sent to the API
        /// </summary>
        internal string LastXMLData
        {
            get
            {
                // Reads and writes go through a lock so a thread reading the property sees a
                // complete assignment.
                lock (xmlDataLock)
                {
                    return xmlData;
                }
            }
            private set
            {
                lock (xmlDataLock)
                {
                    xmlData = value;
                }
            }
        }

        /// <summary>
        /// Stores the Last response received for the BOM creation request
        /// </summary>
        public AltiumCreateBomFromXmlResponse LastAltiumCreateBomFromXmlResponse
        {
            get
            {
                // All response properties share one lock, so a reader waits while any one of them
                // is being replaced.
                lock (apiResponseLock)
                {
                    return lastAltiumCreateBomFromXmlResponse;
                }
            }
            private set
            {
                lock (apiResponseLock)
                {
                    lastAltiumCreateBomFromXmlResponse = value;
                }
            }
        }

        /// <summary>
        /// Stores the Last BOM received from the analysis engine
        /// </summary>
        public Bom LastBomAnalysisResponse
        {
            get
            {
                lock (apiResponseLock)
                {
                    return lastBomAnalysisResponse;
                }
            }
            private set
            {
                lock (apiResponseLock)
                {
                    lastBomAnalysisResponse = value;
                }
            }
        }

        /// <summary>
        /// Stores the Last row analysis data received from the analysis engine
        /// </summary>
        public List<AnalyseData> AnalyseDataResponse
        {
            get
            {
                lock (apiResponseLock)
                {
                    return analyseDataResponse;
                }
            }
            private set
            {
                lock (apiResponseLock)
                {
                    analyseDataResponse = value;
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Checks to see if a valid API client exists.
        /// </summary>
        private bool ValidAPIClient()
        {
            // This may log in again as a side effect, since GetApiClient rebuilds the client when
            // the credentials returned by the delegates have changed. ConfigureDependencies must
            // have run first or the delegate calls throw, which the callers catch and report.
            return GetApiClient(string.IsNullOrEmpty(BOMAnalyserAddress) ? BOM_ANALYSER_URL : BOMAnalyserAddress, getUsername(), getPassword()) != null;
        }

        /// <summary>
        /// Method that sends the BOM file to the analysis engine
        /// </summary>
        public bool SendBOMToAnalyser(string xmlBOMData)
        {
            try
            {
                if (ValidAPIClient())
                {
                    // Cleared before the post so that a failed post leaves null here and
                    // GetBOMData then skips fetching.
                    LastAltiumCreateBomFromXmlResponse = null;
                    // An empty or null BOM is not sent but still returns true, leaving the last
                    // response null.
                    if (xmlBOMData.ToStringEx() != string.Empty)
                    {
                        LastXMLData = xmlBOMData;
                        var request = new AltiumCreateBomFromXmlRequest { XmlBom = xmlBOMData, MatchLevel = this.matchLevel };
                        LastAltiumCreateBomFromXmlResponse = apiClient.Post(request);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_SENDING_TO_CLOUD_FOR_ANALYSIS,
                    associatedException = ex
                });
            }
            return false;
        }

        /// <summary>
        /// Method that gets the BOM data from the analysis engine
        /// </summary>
        public bool GetBOMData()
        {
            try
            {
                if (ValidAPIClient())
                {
                    // Both results are cleared first so that callers never see a BOM paired with
                    // row analysis from an earlier request.
                    LastBomAnalysisResponse = null;
                    AnalyseDataResponse = null;
                    // With no preceding successful upload there is nothing to fetch, yet the
                    // method still returns true with both results null.
                    if (LastAltiumCreateBomFromXmlResponse != null)
                    {
                        AltiumBomRequest fullBomRequest = new AltiumBomRequest { BomID = LastAltiumCreateBomFromXmlResponse.BomID };
                        LastBomAnalysisResponse = apiClient.Get(fullBomRequest);

                        // One request object is reused for every batch; its row list is cleared
                        // and refilled on each pass.
                        AltiumQueryRowAnalyzeManCmpsRequest analyzeRequest = new AltiumQueryRowAnalyzeManCmpsRequest { BomID = LastAltiumCreateBomFromXmlResponse.BomID };

                        AnalyseDataResponse = new List<AnalyseData>();
                        // Rows go out in batches of ROW_STEP_SIZE indices. For example, 23 rows
                        // give three posts with rows 0 to 9, 10 to 19 and 20 to 22, and
                        // AnalyseDataResponse holds one entry per batch, not per row.
                        for (int i = 0; i < LastBomAnalysisResponse.Table.Rows.Count; i += ROW_STEP_SIZE)
                        {
                            analyzeRequest.Rows.Clear();
                            // The row count bound stops the last batch at the final row.
                            for (int j = i; j < LastBomAnalysisResponse.Table.Rows.Count && j < (i + ROW_STEP_SIZE); j++)
                            {
                                analyzeRequest.Rows.Add(j);
                            }

                            // An exception in any batch abandons the loop, leaving
                            // AnalyseDataResponse holding only the batches already received.
                            AnalyseData data = apiClient.Post(analyzeRequest);
                            AnalyseDataResponse.Add(data);
                        }
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_GETTING_ANALYSIS_RESULTS_FROM_CLOUD,
                    associatedException = ex
                });
            }
            return false;
        }


        /// <summary>
        /// Private method that attempts to create a ServiceClient object, configured with the given parameters
        /// </summary>
        private JsonServiceClient GetApiClient(string baseUri, string username, string password)
        {
            // The client is rebuilt whenever the address, user name or password differs from the
            // cached one, so credential changes between calls force a fresh login; otherwise the
            // authenticated client is reused.
            if (apiClient == null || apiClient.BaseUri != baseUri || apiClient.UserName != username || apiClient.Password != password)
            {
                try
                {
                    // Cleared before the attempt so that a failed login leaves no client behind
                    // and the method returns null rather than a client logged in with old
                    // credentials.
                    apiClient = null;
                    var client = new JsonServiceClient(baseUri);

                    // When no proxy delegate was configured, the client connects directly.
                    if (getUseProxy != null && getUseProxy())
                    {
                        IWebProxy proxy = System.Net.HttpWebRequest.GetSystemWebProxy();
                        if (proxy != null)
                        {
                            proxy.Credentials = CredentialCache.DefaultCredentials;
                            // A stored credential for this proxy and service address, when it has
                            // a user name, replaces the default Windows credentials set just
                            // above.
                            CredentialManagement.Credential credentialsConfigured = CredentialLibrary.FindCred(proxy, baseUri);
                            if (credentialsConfigured != null && !string.IsNullOrEmpty(credentialsConfigured.Username))
                            {
                                proxy.Credentials = new NetworkCredential(credentialsConfigured.Username, credentialsConfigured.Password);
                            }
                            client.Proxy = proxy;
                        }
                    }
                    AuthResponse response = client.Post(new Auth { UserName = username, Password = password, provider = "altium" });
                    // Only a response with no error code is kept as the client; on an error the
                    // messages are joined one per line into GetLastError and null is returned.
                    if (response.ResponseStatus.ErrorCode == null)
                    {
                        apiClient = client;
                    }
                    else
                    {
                        GetLastError = string.Join("\n", response.ResponseStatus.Errors.Select(x => x.Message));
                    }
                }
                catch (Exception ex)
                {
                    // Replaces any earlier error text with this exception's message alone.
                    GetLastError = string.Join("\n", new string[] { ex.Message });
                    ExceptionHandler.ReportSoftException(new ExceptionData
                    {
                        exceptionCode = ExceptionCode.EXCEPTION_GETTING_ANALYSER_API_CLIENT,
                        associatedException = ex
                    });
                }
            }
            // Returns null when the login failed; callers treat that as no usable client.
            return apiClient;
        }
        #endregion

        #region Class Member Variables
        /// <summary>
        /// Base address of the BOM analyser service.
        /// </summary>
        private const string BOM_ANALYSER_URL = "https://bom-service.example/bom-analyzer/api";
        /// <summary>
        /// Address of the BOM analyser service, a setting handed over by the application; when empty,
        /// BOM_ANALYSER_URL is used.
        /// </summary>
        public static string BOMAnalyserAddress { get; set; } = string.Empty;
        /// <summary>
        /// Authenticated client used for calls to the analyser service.
        /// </summary>
        private JsonServiceClient apiClient;
        /// <summary>
        /// Object for monitoring Thread access of the properties storing various API response.
        /// </summary>
        private object apiResponseLock = new object();
        /// <summary>
        /// Object for monitoring and locking access to XML data.
        /// </summary>
        private object xmlDataLock = new object();
        /// <summary>
        /// Last AltiumCreateBomFromXmlResponse object given back by analysis engine
        /// </summary>
        private AltiumCreateBomFromXmlResponse lastAltiumCreateBomFromXmlResponse;
        /// <summary>
        /// Last Bom object given back by analysis engine
        /// </summary>
        private Bom lastBomAnalysisResponse;
        /// <summary>
        /// Last AnalyseData list given back by analysis engine
        /// </summary>
        private List<AnalyseData> analyseDataResponse;
        /// <summary>
        /// Object that holds the BOM in XML format as a long string that was last sent to API.
        /// </summary>
        private string xmlData;
        /// <summary>
        /// Number of rows requested in one request to the analyser service.
        /// </summary>
        private const int ROW_STEP_SIZE = 10;
        /// <summary>
        /// Required MatchLevel set
        /// </summary>
        private MatchLevel matchLevel = MatchLevel.Column;
        #endregion
    }
}
