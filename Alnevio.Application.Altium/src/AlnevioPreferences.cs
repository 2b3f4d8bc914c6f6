/*
 * Values are read from and written to the host's options store under the "Alnevio" key section,
 * with a built-in default for every key that is missing on Load. Callers change a property and
 * then call Save, as the layout handler in ChangeManufacturerComponentDialog does, because setters
 * only touch the static field. The two passwords are stored encrypted with UserGUID as the key, so
 * Load reads the GUID before decrypting them and Save encrypts with the same GUID. Both methods
 * catch any exception and report it as a soft exception instead of throwing.
 */
using System;
using System.Collections.Generic;

using DXP;

using Alnevio.Platform.Cloud;

using Alnevio.Platform.Core;

namespace Alnevio.Application.Altium
{
    /// <summary>
    /// Static settings store for the plug-in. Every value lives in a static field that Load fills
    /// from the "Alnevio" options section and Save writes back, so all dialogs share one copy for
    /// the session.
    /// </summary>
    public class AlnevioPreferences
    {
        /// <summary>
        /// Stays null until Load runs or UserGUID is first read; the getter below fills it lazily.
        /// </summary>
        static string userGUID = null;

        public static string UserGUID
        {
            get
            {
                // When the field, passed through ToStringEx, equals empty (for example, the "User
                // GUID" key was missing so Load stored ""), a new GUID is generated and kept in
                // the field, so every later read in the session returns that same value; it
                // reaches the options store only when Save runs.
                if( userGUID.ToStringEx() == string.Empty )
                {
                    // Assign a new user GUID
                    userGUID = Guid.NewGuid().ToString();
                }

                return userGUID;
            }
            set { userGUID = value; }
        }
        static string vaultComponentHRIDFormula = null;
        public static string VaultComponentHRIDFormula
        {
            // Load falls back to its own formula string when the key is absent; the getter returns
            // the field through ToStringEx rather than the raw field.
            get { return vaultComponentHRIDFormula.ToStringEx(); }
            set { vaultComponentHRIDFormula = value; }
        }
        /// <summary>
        /// Integer and boolean fields with no initialiser are 0 or false until Load runs, not the
        /// Load defaults (250 here), so reading them earlier gives those zero values.
        /// </summary>
        static int searchPriceAvailabilityPanelHeight;
        public static int SearchPriceAvailabilityPanelHeight
        {
            get { return searchPriceAvailabilityPanelHeight; }
            set { searchPriceAvailabilityPanelHeight = value; }
        }
        /// <summary>
        /// Dialog sizes are kept as strings and written back exactly as set; nothing here parses or
        /// checks them.
        /// </summary>
        static string dialogBoxLastHeight = null;
        public static string DialogBoxLastHeight
        {
            get { return dialogBoxLastHeight.ToStringEx(); }
            set { dialogBoxLastHeight = value; }
        }
        static string dialogBoxLastWidth = null;
        public static string DialogBoxLastWidth
        {
            get { return dialogBoxLastWidth.ToStringEx(); }
            set { dialogBoxLastWidth = value; }
        }

        static int searchPeripheralPanelHeight;
        public static int SearchPeripheralPanelHeight
        {
            get { return searchPeripheralPanelHeight; }
            set { searchPeripheralPanelHeight = value; }
        }
  
        static bool updateColumnWidthOnResize;
        public static bool UpdateColumnWidthOnResize
        {
            get { return updateColumnWidthOnResize; }
            set { updateColumnWidthOnResize = value; }
        }

        static int maxColumnWidth;
        public static int MaxColumnWidth
        {
            get { return maxColumnWidth; }
            set { maxColumnWidth = value; }
        }

        static bool arrangeSearchPanelsVertically = false;
        public static bool ArrangeSearchPanelsVertically
        {
            get { return arrangeSearchPanelsVertically; }
            set { arrangeSearchPanelsVertically = value; }
        }

        /// <summary>
        /// Read and set by ChangeManufacturerComponentDialog's panel layout handlers, which call
        /// Save straight after setting it.
        /// </summary>
        static bool arrangeChangeComponentPanelsVertically = false;
        public static bool ArrangeChangeComponentPanelsVertically
        {
            get { return arrangeChangeComponentPanelsVertically; }
            set { arrangeChangeComponentPanelsVertically = value; }
        }

        static bool showVaultStatus;
        public static bool ShowVaultStatus
        {
            get { return showVaultStatus; }
            set { showVaultStatus = value; }
        }

        static string preferredCurrency = null;
        public static string PreferredCurrency
        {
            get { return preferredCurrency.ToStringEx(); }
            set { preferredCurrency = value; }
        }

        static int defaultBatchSize;
        public static int DefaultBatchSize
        {
            get { return defaultBatchSize; }
            set { defaultBatchSize = value; }
        }

        static bool useLargeRows;
        public static bool UseLargeRows
        {
            get { return useLargeRows; }
            set { useLargeRows = value; }
        }

        /// <summary>
        /// Filled by Load and written by Save under "Supplier Configuration"; the
        /// SupplierConfiguration property below reads the active vault subscription instead of this
        /// field.
        /// </summary>
        static string supplierConfiguration = null;
        public static List<string> SupplierConfiguration
        {
            get
            {
                // Both the active subscription detail and its DefaultSuppliers must be non-null to
                // return that list; otherwise a fresh empty list is returned, so callers never
                // receive null.
                if
                (
                    CloudConfigurationManager.ActiveVaultSubscriptionDetail != null &&
                    CloudConfigurationManager.ActiveVaultSubscriptionDetail.DefaultSuppliers != null
                )
                {
                    return CloudConfigurationManager.ActiveVaultSubscriptionDetail.DefaultSuppliers;
                }

                return new List<string>();
            }
        }

        static bool noSuggestionQueryWithAlnevioID = false;
        public static bool NoSuggestionQueryWithAlnevioID
        {
            get { return noSuggestionQueryWithAlnevioID; }
            set { noSuggestionQueryWithAlnevioID = value; }
        }

        static string alnevioUserName = null;
        public static string AlnevioUserName
        {
            get { return alnevioUserName.ToStringEx(); }
            set { alnevioUserName = value; }
        }

        static string alnevioUserPassword = null;
        /// <summary>
        /// Holds the decrypted password after Load; Save encrypts it again before writing.
        /// </summary>
        public static string AlnevioUserPassword
        {
            get { return alnevioUserPassword.ToStringEx(); }
            set { alnevioUserPassword = value; }
        }

        static bool useCategoryTaxonomyPartAcquisition;
        public static bool UseCategoryTaxonomyPartAcquisition
        {
            get { return useCategoryTaxonomyPartAcquisition; }
            set { useCategoryTaxonomyPartAcquisition = value; }
        }

        static bool useNetworkVault = false;
        public static bool UseNetworkVault
        {
            get { return useNetworkVault; }
            set { useNetworkVault = value; }
        }

        static string networkVaultAddress = null;
        public static string NetworkVaultAddress
        {
            get { return networkVaultAddress.ToStringEx(); }
            set { networkVaultAddress = value; }
        }

        static string networkVaultUserName = null;
        public static string NetworkVaultUserName
        {
            get { return networkVaultUserName.ToStringEx(); }
            set { networkVaultUserName = value; }
        }

        /// <summary>
        /// Handled like AlnevioUserPassword: decrypted on Load and encrypted on Save with UserGUID
        /// as the key.
        /// </summary>
        static string networkVaultUserPassword = null;
        public static string NetworkVaultUserPassword
        {
            get { return networkVaultUserPassword.ToStringEx(); }
            set { networkVaultUserPassword = value; }
        }

        static bool syncAnalysisStatusOnOpen = false;
        public static bool SyncAnalysisStatusOnOpen
        {
            get { return syncAnalysisStatusOnOpen; }
            set { syncAnalysisStatusOnOpen = value; }
        }

        static string subscriptionIdentifier = null;
        public static string SubscriptionIdentifier
        {
            get { return subscriptionIdentifier.ToStringEx(); }
            set { subscriptionIdentifier = value; }
        }

        static bool useProxyServer;
        public static bool UseProxyServer
        {
            get { return useProxyServer; }
            set { useProxyServer = value; }
        }

        static string apiAddress = null;
        /// <summary>
        /// Address of the Alnevio API server; empty means no sign-in is attempted.
        /// </summary>
        public static string APIAddress
        {
            get { return apiAddress.ToStringEx(); }
            set { apiAddress = value; }
        }

        static string bomAnalyserAddress = null;
        /// <summary>
        /// Address of the BOM analyser; empty keeps the analyser's built-in address.
        /// </summary>
        public static string BOMAnalyserAddress
        {
            get { return bomAnalyserAddress.ToStringEx(); }
            set { bomAnalyserAddress = value; }
        }

        /// <summary>
        /// Fills every static field from the options store, using the third argument of each Read
        /// call as the default when a key is missing.
        /// </summary>
        public static void Load()
        {
            // All reads share one try block, so the first read that throws skips every later key,
            // and those fields keep whatever value they already held.
            try
            {
                IOptionsReader optionsReader = Utils.ServerOptionsReader("Alnevio");
                string section = "Alnevio";

                // Read first so that the UserGUID calls in the password decryption below use the
                // stored GUID; if the stored value is empty, the first of those calls generates a
                // new one.
                userGUID = optionsReader.ReadString(section, "User GUID", "");

                vaultComponentHRIDFormula = optionsReader.ReadString(section, "Vault Component HRID Formula", "{autoinc:s5000:n8}");

                dialogBoxLastHeight = optionsReader.ReadString(section, "Dialog Box Last Height", "");
                dialogBoxLastWidth = optionsReader.ReadString(section, "Dialog Box Last Width", "");

                // With no "Search Price Availability Panel Height" key, the panel height becomes
                // 250; the next key falls back to 350 the same way.
                searchPriceAvailabilityPanelHeight = optionsReader.ReadInteger(section, "Search Price Availability Panel Height", 250);

                searchPeripheralPanelHeight = optionsReader.ReadInteger(section, "Search Peripheral Panel Height", 350);

                updateColumnWidthOnResize = optionsReader.ReadBoolean(section, "Update Column Width On Resize", true);
                maxColumnWidth = optionsReader.ReadInteger(section, "Max Column Width", 500);

                arrangeSearchPanelsVertically = optionsReader.ReadBoolean(section, "Arrange Search Panels Vertically", false);
                arrangeChangeComponentPanelsVertically = optionsReader.ReadBoolean(section, "Arrange Change Component Panels Vertically", false);

                showVaultStatus = optionsReader.ReadBoolean(section, "Show Vault Status", true);

                preferredCurrency = optionsReader.ReadString(section, "Preferred Currency", "USD");

                // A missing key yields a batch size of 1.
                defaultBatchSize = optionsReader.ReadInteger(section, "Default Batch Size", 1);

                useLargeRows = optionsReader.ReadBoolean(section, "Use Large Rows", true);

                supplierConfiguration = optionsReader.ReadString(section, "Supplier Configuration", string.Empty);
       
                noSuggestionQueryWithAlnevioID = optionsReader.ReadBoolean(section, "No Suggestion Query With AlnevioID", false);

                alnevioUserName = optionsReader.ReadString(section, "Alnevio User Name", "");
                // The stored text is decrypted with UserGUID and the user key type; this call also
                // ensures userGUID is non-empty from here on.
                alnevioUserPassword = CryptoLibrary.DecryptData(optionsReader.ReadString(section, "Alnevio User Password", ""), UserGUID, CryptoLibrary.KeyType.UserKey);

                useCategoryTaxonomyPartAcquisition = optionsReader.ReadBoolean(section, "Use Category Taxonomy Part Acquisition", true);
    
                // Network Vault
                useNetworkVault = optionsReader.ReadBoolean(section, "Use Network Vault", false);
                networkVaultAddress = optionsReader.ReadString(section, "Network Vault Address", "http://127.0.0.1:9780");
                networkVaultUserName = optionsReader.ReadString(section, "Network Vault User Name", "");
                // Uses the same GUID key as the Alnevio password, so both depend on the User GUID
                // entry staying unchanged between Save and the next Load.
                networkVaultUserPassword = CryptoLibrary.DecryptData(optionsReader.ReadString(section, "Network Vault User Password", ""), UserGUID, CryptoLibrary.KeyType.UserKey);

                syncAnalysisStatusOnOpen = optionsReader.ReadBoolean(section, "Sync Analysis Status On Open", false);

                subscriptionIdentifier = optionsReader.ReadString(section, "Subscription Identifier", "");

                useProxyServer = optionsReader.ReadBoolean(section, "Use Proxy Server", true);

                apiAddress = optionsReader.ReadString(section, "API Address", "");
                bomAnalyserAddress = optionsReader.ReadString(section, "BOM Analyser Address", "");
            }
            catch (Exception e)
            {
                // Not rethrown: the plug-in carries on with any fields read before the failure
                // plus their previous values.
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_LOADING_PREFERENCES, associatedException = e });
            }
        }
     
        /// <summary>
        /// Writes every field back under the same section and key names that Load reads, so a Save
        /// followed by a Load round-trips the values.
        /// </summary>
        public static void Save()
        {
            // A failure partway through leaves the earlier keys written and the later ones
            // unchanged in the store.
            try
            {
                IOptionsWriter optionsWriter = Utils.ServerOptionsWriter("Alnevio");
                string section = "Alnevio";

                // Writes the raw field, not the getter; after a Load that reached the password
                // decryption, the field already holds a GUID, generated there if the stored one
                // was empty.
                optionsWriter.WriteString(section, "User GUID", userGUID);

                optionsWriter.WriteString(section, "Vault Component HRID Formula", vaultComponentHRIDFormula);

                optionsWriter.WriteString(section, "Dialog Box Last Height", dialogBoxLastHeight);
                optionsWriter.WriteString(section, "Dialog Box Last Width", dialogBoxLastWidth);

                optionsWriter.WriteInteger(section, "Search Price Availability Panel Height", searchPriceAvailabilityPanelHeight);

                optionsWriter.WriteInteger(section, "Search Peripheral Panel Height", searchPeripheralPanelHeight);

                optionsWriter.WriteBoolean(section, "Update Column Width On Resize", updateColumnWidthOnResize);
                optionsWriter.WriteInteger(section, "Max Column Width", maxColumnWidth);

                optionsWriter.WriteBoolean(section, "Arrange Search Panels Vertically", arrangeSearchPanelsVertically);
                optionsWriter.WriteBoolean(section, "Arrange Change Component Panels Vertically", arrangeChangeComponentPanelsVertically);

                optionsWriter.WriteBoolean(section, "Show Vault Status", showVaultStatus);

                optionsWriter.WriteString(section, "Preferred Currency", preferredCurrency);

                optionsWriter.WriteInteger(section, "Default Batch Size", defaultBatchSize);

                optionsWriter.WriteBoolean(section, "Use Large Rows", useLargeRows);
  
                optionsWriter.WriteString(section, "Supplier Configuration", supplierConfiguration);

                optionsWriter.WriteBoolean(section, "No Suggestion Query With AlnevioID", noSuggestionQueryWithAlnevioID);

                optionsWriter.WriteString(section, "Alnevio User Name", alnevioUserName);

                // Encrypted with UserGUID so that Load's DecryptData call with the same GUID and
                // key type reads it back.
                optionsWriter.WriteString(section, "Alnevio User Password", CryptoLibrary.EncryptData(alnevioUserPassword, UserGUID, CryptoLibrary.KeyType.UserKey));

                optionsWriter.WriteBoolean(section, "Use Category Taxonomy Part Acquisition", useCategoryTaxonomyPartAcquisition);

                // Network Vault
                optionsWriter.WriteBoolean(section, "Use Network Vault", useNetworkVault);
                optionsWriter.WriteString(section, "Network Vault Address", networkVaultAddress);
                optionsWriter.WriteString(section, "Network Vault User Name", networkVaultUserName);

                optionsWriter.WriteString(section, "Network Vault User Password", CryptoLibrary.EncryptData(networkVaultUserPassword, UserGUID, CryptoLibrary.KeyType.UserKey));

                optionsWriter.WriteBoolean(section, "Sync Analysis Status On Open", syncAnalysisStatusOnOpen);

                optionsWriter.WriteString(section, "Subscription Identifier", subscriptionIdentifier);

                optionsWriter.WriteBoolean(section, "Use Proxy Server", useProxyServer);

                optionsWriter.WriteString(section, "API Address", apiAddress);
                optionsWriter.WriteString(section, "BOM Analyser Address", bomAnalyserAddress);
            }
            catch (Exception e)
            {
                // Reported as a soft exception and not rethrown, so callers such as the layout
                // handler continue normally.
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_SAVING_PREFERENCES, associatedException = e });
            }
       }
       }
}
