using System;

using Altium.Sdk.DxpAppServer;

using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Class that initialises and contains common functions for connecting or disconnecting to a vault
    /// </summary>
    public class VaultGlobal
    {
        #region Initialisation
            /// <summary>
            /// Function for initialising all vault connections
            /// </summary>
            public static void Initialise()
            {
                // All three connectors are replaced on each call. The static accessors below
                // return null until this has run.
                contentVaultConnector = new ContentVaultConnector();
                privateHostedVaultConnector = new PrivateHostedVaultConnector();
                privateNetworkVaultConnector = new PrivateNetworkVaultConnector();
            }
        #endregion
        #region Vault connecting and disconnecting
            #region CONTENT VAULT      
                #region contentVaultConnector
                    #region contentVaultConnector Instance
                        /// <summary>
                        /// contentVaultConnector instance
                        /// </summary>
                        private static ContentVaultConnector contentVaultConnector;
                    #endregion

                    #region ContentVaultConnector
                        /// <summary>
                        /// ContentVaultConnector instance
                        /// </summary>
                        public static ContentVaultConnector ContentVaultConnector
                        {
                            get
                            {
                                return contentVaultConnector;
                            }
                        }
                    #endregion
                #endregion    
          #endregion
            #region PRIVATE VAULT
                #region privateHostedVaultConnector
                    #region privateHostedVaultConnector Instance
                        /// <summary>
                        /// privateHostedVaultConnector instance
                        /// </summary>
                        private static PrivateHostedVaultConnector privateHostedVaultConnector;
                    #endregion

                    #region PrivateHostedVaultConnector
                        /// <summary>
                        /// PrivateHostedVaultConnector instance
                        /// </summary>
                        public static BaseVaultConnector PrivateHostedVaultConnector
                        {
                            get
                            {
                                return privateHostedVaultConnector;
                            }
                        }
                    #endregion
                #endregion
                #region privateNetworkVaultConnector
                    #region privateNetworkVaultConnector Instance
                        /// <summary>
                        /// privateNetworkVaultConnector instance
                        /// </summary>
                        private static PrivateNetworkVaultConnector privateNetworkVaultConnector;
                    #endregion

                    #region PrivateNetworkVaultConnector
                        /// <summary>
                        /// PrivateNetworkVaultConnector instance
                        /// </summary>
                        public static BaseVaultConnector PrivateNetworkVaultConnector
                        {
                            get
                            {
                                return privateNetworkVaultConnector;
                            }
                        }
                    #endregion
                #endregion
                #region Private Vault
                    /// <summary>
                    /// The private connector to use, depending on what the user is using
                    /// </summary>
                    public static BaseVaultConnector PrivateVaultConnector
                    {
                        get
                        {
                            // Reread on every access, so changing the preference switches
                            // connectors without calling Initialise again.
                            if (AlnevioPreferences.UseNetworkVault)
                            {
                                return PrivateNetworkVaultConnector;
                            }
                            else
                            {
                                return PrivateHostedVaultConnector;
                            }
                        }
                    }
                #endregion
            #endregion
        #endregion

        #region Content Vault
        /// <summary>
        /// Gets the GUID of the current Content Vault, if it exists
        /// </summary>
        /// <returns>The GUID or the global Content Vault GUID</returns>
        public static string GetContentVaultGUID()
        {
            try
            {
                // The catch below also covers a null ContentVaultConnector, for example before
                // Initialise, and falls back to the same GUID.
                if (ContentVaultConnector.ActiveVaultClient != null)
                {
                    return ContentVaultConnector.ActiveVaultClient.Guid;
                }
                else
                {
                    // The same GUID is returned on the exception path below, so callers always get
                    // a non-null value.
                    return "B7D15EC3-160A-466F-A46C-7801FE6295A7"; //if we dont have a connected content vault then we assume its the global GUID
                }
            }
            catch (Exception e) { ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GETTING_CONTENT_VAULT_GUID, associatedException = e }); }
            return "B7D15EC3-160A-466F-A46C-7801FE6295A7";
        }

        /// <summary>
        /// Gets the GUID of the current Private Vault, if it exists
        /// </summary>
        /// <returns>The GUID or null</returns>
        public static string GetPrivateVaultGUID()
        {
            try
            {
                // PrivateVaultConnector can be null before Initialise; the resulting exception is
                // reported and null is returned.
                if (PrivateVaultConnector.ActiveVaultClient != null)
                {
                    return PrivateVaultConnector.ActiveVaultClient.Guid;
                }
            }
            catch (Exception e) { ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GETTING_PRIVATE_VAULT_GUID, associatedException = e }); }
            // Null means no connected private vault or a failure; unlike the content vault, there
            // is no fallback GUID.
            return null;
        }
        #endregion

    }
}
