/*
 * Sends typed requests for component search, supplier data, pricing, stock, lifecycle, ECAD data,
 * vault ID mappings, UDS entries and subscription details, and turns each response into
 * client-side objects. Every public method builds one request object, or one per batch of 25 IDs,
 * runs it through the connector chosen by the CloudConnector property, and converts the reply with
 * a static factory on the result type. Vault GUIDs come from two static delegates that
 * ConfigureDependencies must set before vault-scoped calls can send a non-null GUID. Failures are
 * caught in each method and reported through ExceptionHandler.ReportSoftException, so callers get
 * an empty collection, an empty object or null instead of an exception. Dispose only tears down a
 * connector this instance created for itself.
 */
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.Platform.Core;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnevio.Platform.Cloud
{
    public class CloudAPILibrary : IDisposable
    {
        /// <summary>
        /// Static and shared by every instance, so registering a provider once configures all
        /// CloudAPILibrary objects; until ConfigureDependencies runs it stays null and
        /// ContentVaultGUID returns null.
        /// </summary>
        internal static Func<string> getContentVaultGUID;
        /// <summary>
        /// Same contract as getContentVaultGUID, but for the private vault; a null value makes
        /// SetAltiumPrivateVaultAltiumIdToAlnevioId and ClearAltiumPrivateVaultAltiumIdToAlnevioId
        /// send nothing.
        /// </summary>
        internal static Func<string> getPrivateVaultGUID;

        /// <summary>
        /// Maximum number of IDs per request in the batched methods; with 60 IDs the loops send
        /// batches of 25, 25 and 10, then stop because 3 * 25 = 75 is not below 60.
        /// </summary>
        private const int QUERY_BATCH_SIZE = 25;
        /// <summary>
        /// Fixed at construction; chooses between a connector owned by this instance and the
        /// process-wide CloudGlobal.CloudConnector.
        /// </summary>
        private bool useDynamicConnector;
        
        /// <summary>
        /// Created lazily by the CloudConnector getter only in dynamic mode, and disconnected and
        /// cleared in Dispose; it stays null in global mode.
        /// </summary>
        private BaseCloudConnector dynamicCloudConnector;
        
        /// <summary>
        /// Passing true gives this instance its own connector, which Dispose will disconnect; the
        /// default of false shares the global connector and leaves it untouched on Dispose.
        /// </summary>
        public CloudAPILibrary(bool initUseDynamicConnector = false)
        {
            useDynamicConnector = initUseDynamicConnector;
        }

        /// <summary>
        /// The handlers are combined with +=, so calling this again adds to the delegates rather
        /// than replacing them; with several handlers registered, Invoke in the getters returns the
        /// value from the last one added.
        /// </summary>
        public static void ConfigureDependencies(Func<string> getContentVaultGUIDMethod, Func<string> getPrivateVaultGUIDMethod)
        {
            CloudAPILibrary.getContentVaultGUID += getContentVaultGUIDMethod;
            CloudAPILibrary.getPrivateVaultGUID += getPrivateVaultGUIDMethod;
        }

        /// <summary>
        /// Calls the registered delegate on every read, so a method that reads it twice, such as
        /// the descriptive search, calls the provider twice and could see two different values if
        /// the provider's answer changes in between.
        /// </summary>
        string ContentVaultGUID
        {
            get
            {
                if (getContentVaultGUID == null) return null;
                return getContentVaultGUID.Invoke();
            }
        }

        /// <summary>
        /// Reads the private vault GUID the same way as ContentVaultGUID: null when no provider is
        /// registered, otherwise a fresh delegate call on each read.
        /// </summary>
        string PrivateVaultGUID
        {
            get
            {
                if (getPrivateVaultGUID == null) return null;
                return getPrivateVaultGUID.Invoke();
            }
        }
        
        /// <summary>
        /// Resolved on every access, not cached per call: a method that touches CloudConnector
        /// twice, such as ReportClientError, goes through this getter and, in dynamic mode, through
        /// the reconnect attempt twice.
        /// </summary>
        BaseCloudConnector CloudConnector
        {
            get
            {
                if (useDynamicConnector)
                {
                    // First access in dynamic mode creates the connector; later accesses reuse it
                    // until Dispose sets it back to null, after which the next access would create
                    // a new one.
                    if (dynamicCloudConnector == null)
                    {
                        dynamicCloudConnector = new BaseCloudConnector(true);
                    }

                    // Runs the reconnect attempt before every hand-out of the dynamic connector;
                    // its result is ignored, so the caller still gets the connector even when it
                    // stays disconnected and the following request fails inside the caller's try
                    // block.
                    dynamicCloudConnector.IsCloudConnectedAttemptReconnect();
                    return dynamicCloudConnector;
                }
                else
                {
                    return CloudGlobal.CloudConnector;
                }
            }
        }

        /// <summary>
        /// True whenever the connector reports no connection, which makes GetPartNumberSuggestions
        /// return an empty list without sending a request.
        /// </summary>
        bool DisableAutoSuggest
        {
            get
            {
                return (!CloudConnector.IsCloudConnected());
            }
        }


        /// <summary>
        /// Returns one page of description matches; start and limit are passed straight to the
        /// server, and the default of 20 results per page sits below the cap checked on the next
        /// line.
        /// </summary>
        public List<CloudManufacturerComponentObject> GetManufacturerComponentsByDescriptiveSearchForAltiumByVault(string searchDescription, int start = 0, int limit = 20)
        {
            // A limit of 50 is sent, 51 or more is not: the else branch reports a malformed query
            // and the method falls through to the empty list without contacting the server.
            if (limit <= 50)
            {
                try
                {
                    var alnevioQuery = new GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultRequest();

                    alnevioQuery.Description = searchDescription;
                    alnevioQuery.Start = start;
                    alnevioQuery.Limit = limit;
                    // Both vault GUIDs are read here and read again for the factory call below, so
                    // the provider delegates run twice per search.
                    alnevioQuery.AltiumVaultGuid = ContentVaultGUID;
                    alnevioQuery.AltiumFilterMode = AltiumFilterMode.All;
                    // Asks the server to include datasheets in the returned components.
                    alnevioQuery.Include.Add("datasheets");
                    alnevioQuery.AltiumPrivateVaultGuid = PrivateVaultGUID;

                    // Unlike the by-ID lookups, this call passes the private vault GUID and true
                    // as the last argument, and no parameter-name list or requested IDs, with the
                    // default parametric ConfigureDataSources handler.
                    var result = CloudManufacturerComponentObject.CreateCloudManufacturerComponentObjects(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery).ManufacturerComponents, null, null, ContentVaultGUID, PrivateVaultGUID, CloudManufacturerComponentParametricsObject.ConfigureDataSources, true);
                    // A null factory result is not returned; it falls through to the empty list at
                    // the end, as any exception caught below does.
                    if (result != null) return result;
                }
                catch (Exception e)
                {
                    ExceptionHandler.ReportSoftException(new ExceptionData { 
                        exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_DESCRIPTIVE_SEARCH, 
                        associatedException = e 
                    });
                }
            }
            else
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_MALFORMED_QUERY,
                    associatedException = new Exception(string.Format("Query limit of {0} for 'GetManufacturerComponentsByDescriptiveSearchForAltiumByVault' exceeds maximum", limit))
                });
            }

            // Shared exit for a capped limit, a caught exception or a null factory result, so
            // callers never receive null.
            return new List<CloudManufacturerComponentObject>();
        }

        /// <summary>
        /// Splits the IDs into batches of QUERY_BATCH_SIZE and appends each batch's converted
        /// suppliers to one list; an empty ID list sends no request and returns an empty list.
        /// </summary>
        public List<CloudSupplierComponentObject> GetSupplierComponentsByManufacturerComponentId(List<long> componentIDs)
        {
            List<CloudSupplierComponentObject> result = new List<CloudSupplierComponentObject>();

            // The try surrounds the whole loop, so a failure in a later batch keeps the results
            // already added from earlier batches; a null ID list fails on Count and yields an
            // empty list after the soft report.
            try
            {
                for (int x = 0; x * QUERY_BATCH_SIZE < componentIDs.Count; x++)
                {
                    var tempComponentIDs = componentIDs.Skip(x * QUERY_BATCH_SIZE).Take(QUERY_BATCH_SIZE).ToList();
                    var alnevioQuery = new GetSupplierComponentsByManufacturerComponentIdsForAltiumRequest();
                    alnevioQuery.ManufacturerComponentIds = tempComponentIDs;
                    // The connector is re-resolved for each batch, so in dynamic mode every batch
                    // is preceded by a reconnect attempt.
                    var data = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                    result.AddRange(CloudSupplierComponentObject.CreateCloudSupplierComponentObjects(data));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_SUPPLIER_COMP_BY_MAN_COMP_ID,
                    associatedException = e
                });
            }

            return result;
        }

        /// <summary>
        /// Returns a new, empty CloudHistoricalSupplierComponentObject when the request or
        /// conversion throws, so callers must check the object's contents rather than test for
        /// null.
        /// </summary>
        public CloudHistoricalSupplierComponentObject GetHistoricalPriceForSupplierComponentById(long supplierComponentID)
        {
            try
            {
                var alnevioQuery = new GetHistoricalPriceForSupplierComponentByIdRequest();
                alnevioQuery.SupplierComponentId = supplierComponentID;
                return CloudHistoricalSupplierComponentObject.CreateCloudHistoricalSupplierComponentObjects(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery));
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_HISTORICAL_PRICE,
                    associatedException = e
                });
            }

            return new CloudHistoricalSupplierComponentObject();
        }

        /// <summary>
        /// The request asks for at most 100 lifecycle indicators for the one component; on failure
        /// a new, empty indicator object is returned.
        /// </summary>
        public CloudLifecycleIndicatorObject GetLifecycleForManufacturerComponentById(long manufacturerComponentID)
        {
            try
            {
                var alnevioQuery = new FindManufacturerComponentsLifecycleIndicatorsByIDRequest();
                alnevioQuery.ManufacturerComponentId = manufacturerComponentID;
                alnevioQuery.Limit = 100;
                return CloudLifecycleIndicatorObject.CreateCloudLifecycleIndicatorObjects(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery));
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_LIFECYCLE,
                    associatedException = e
                });
            }

            return new CloudLifecycleIndicatorObject();
        }

        /// <summary>
        /// isPreferred is forwarded to the server as the request's filter, true by default; the
        /// reply becomes a dictionary through AlnevioSupplier.CreateAlnevioSuppliers.
        /// </summary>
        public Dictionary<string, AlnevioSupplier> GetAllSuppliers(bool isPreferred = true)
        {
            try
            {
                var alnevioQuery = new GetAllSuppliersRequest();
                alnevioQuery.IsPreferred = isPreferred;
                var result = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);

                // A null reply skips conversion and returns the empty dictionary at the end
                // instead.
                if (result != null)
                    return AlnevioSupplier.CreateAlnevioSuppliers(result);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_ALL_SUPPLIERS,
                    associatedException = e
                });
            }

            return new Dictionary<string, AlnevioSupplier>();
        }

        /// <summary>
        /// Requests up to 10 suggestions; no request is sent while disconnected or when the term is
        /// 30 characters or longer, so a 29-character term is sent and a 30-character one is not.
        /// </summary>
        public List<AlnevioPartNumberSuggestion> GetPartNumberSuggestions(string searchTerm)
        {
            try
            {
                // DisableAutoSuggest is checked first, so while disconnected a null searchTerm
                // returns an empty list quietly; while connected, a null term throws on Length and
                // is reported as a soft exception.
                if (!DisableAutoSuggest && searchTerm.Length < 30)
                {
                    var alnevioQuery = new GetPartNumberSuggestionRequest();
                    alnevioQuery.Limit = 10;
                    alnevioQuery.PartNumber = searchTerm;

                    var result = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                    if (result != null)
                        return AlnevioPartNumberSuggestion.CreateFromPartNumberSuggestion(result);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_PART_NUMBER_SUGGESTIONS,
                    associatedException = e
                });
            }

            return new List<AlnevioPartNumberSuggestion>();
        }

        /// <summary>
        /// Batches the IDs by QUERY_BATCH_SIZE like GetSupplierComponentsByManufacturerComponentId;
        /// the optional parameter-name list and data-source handler are passed unchanged to the
        /// factory for every batch.
        /// </summary>
        public List<CloudManufacturerComponentObject> GetManufacturerComponentsById(List<long> manufacturerComponentIDs, List<string> allNormalisedParametricParameterNames = null, CloudManufacturerComponentObject.ConfigureDataSourcesHandler configureDataSourcesHandler = null)
        {
            List<CloudManufacturerComponentObject> result = new List<CloudManufacturerComponentObject>();

            try
            {
                for (int x = 0; x * QUERY_BATCH_SIZE < manufacturerComponentIDs.Count; x++)
                {
                    var tempComponentIDs = manufacturerComponentIDs.Skip(x * QUERY_BATCH_SIZE).Take(QUERY_BATCH_SIZE).ToList();
                    var alnevioQuery = new GetManufacturerComponentsByIdForAltiumRequest();
                    alnevioQuery.ManufacturerComponentIds = tempComponentIDs;
                    var data = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);

                    // Each batch's own ID list goes to the factory together with the content vault
                    // GUID, while the private vault GUID is null and the final flag false, unlike
                    // the descriptive search.
                    result.AddRange(CloudManufacturerComponentObject.CreateCloudManufacturerComponentObjects(data.ManufacturerComponents, allNormalisedParametricParameterNames, tempComponentIDs, ContentVaultGUID, null, configureDataSourcesHandler, false));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_MAN_COMP_BY_ID,
                    associatedException = e
                });
            }

            return result;
        }

        /// <summary>
        /// Fetches up to 50 alternatives for one component and converts the whole reply, not a
        /// ManufacturerComponents property of it, with the default parametric data-source handler.
        /// </summary>
        public List<CloudManufacturerComponentObject> GetAlternativeManufacturerComponentsById(long manufacturerComponentID)
        {
            try
            {
                var alnevioQuery = new GetAlternativeManufacturerComponentsForMelnotroByIdRequest();
                alnevioQuery.ManufacturerComponentId = manufacturerComponentID;
                alnevioQuery.Limit = 50;
                var data = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);

                return CloudManufacturerComponentObject.CreateCloudManufacturerComponentObjects(data, null, null, ContentVaultGUID, null, CloudManufacturerComponentParametricsObject.ConfigureDataSources, false);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_ALTERNATIVE_MAN_CMP_BY_ID,
                    associatedException = e
                });
            }

            return new List<CloudManufacturerComponentObject>();
        }

        /// <summary>
        /// Builds a relationship object from one reply: the converted components plus the reply's
        /// prefix, prefix ID, parent prefix ID and child prefixes copied unchanged.
        /// </summary>
        public CloudManufacturerComponentsRelationshipObject GetRelatedManufacturerComponentsById(long manufacturerComponentID, List<string> allNormalisedParametricParameterNames = null, CloudManufacturerComponentObject.ConfigureDataSourcesHandler configureDataSourcesHandler = null)
        {
            try
            {
                var alnevioQuery = new GetRelatedManufacturerComponentsByIdRequest();
                alnevioQuery.ManufacturerComponentId = manufacturerComponentID;
                var data = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);

                // A null reply makes data.ManufacturerComponents throw; the catch reports it and
                // the method returns an empty relationship object.
                return new CloudManufacturerComponentsRelationshipObject
                {
                    CloudManufacturerComponentObjects = CloudManufacturerComponentObject.CreateCloudManufacturerComponentObjects(data.ManufacturerComponents, allNormalisedParametricParameterNames, null, ContentVaultGUID, null, configureDataSourcesHandler, false),
                    Prefix = data.Prefix,
                    PrefixId = data.PrefixId,
                    ParentPrefixId = data.ParentPrefixId,
                    ChildPrefixes = data.ChildPrefixes
                };
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_RELATED_MAN_COMP_BY_ID,
                    associatedException = e
                });
            }

            return new CloudManufacturerComponentsRelationshipObject();
        }

        /// <summary>
        /// Same conversion as GetRelatedManufacturerComponentsById, but the related set is looked
        /// up by prefix ID instead of component ID.
        /// </summary>
        public CloudManufacturerComponentsRelationshipObject GetRelatedManufacturerComponentsByPrefixId(long prefixID, List<string> allNormalisedParametricParameterNames = null, CloudManufacturerComponentObject.ConfigureDataSourcesHandler configureDataSourcesHandler = null)
        {
            try
            {
                var alnevioQuery = new GetRelatedManufacturerComponentsByPrefixIdRequest();
                alnevioQuery.PrefixId = prefixID;
                var data = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);

                return new CloudManufacturerComponentsRelationshipObject
                {
                    CloudManufacturerComponentObjects = CloudManufacturerComponentObject.CreateCloudManufacturerComponentObjects(data.ManufacturerComponents, allNormalisedParametricParameterNames, null, ContentVaultGUID, null, configureDataSourcesHandler, false),
                    Prefix = data.Prefix,
                    PrefixId = data.PrefixId,
                    ParentPrefixId = data.ParentPrefixId,
                    ChildPrefixes = data.ChildPrefixes
                };
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_RELATED_MAN_COMP_BY_PREFIX_ID,
                    associatedException = e
                });
            }

            return new CloudManufacturerComponentsRelationshipObject();
        }

        /// <summary>
        /// Batches supplier component IDs by QUERY_BATCH_SIZE and appends each reply without
        /// conversion; a failure part-way returns the prices gathered from the batches before it.
        /// </summary>
        public List<CurrentPrice> GetPricingForMultipleSupplierComponentsById(List<long> supplierComponentIDs)
        {
            List<CurrentPrice> result = new List<CurrentPrice>();

            try
            {
                for (int x = 0; x * QUERY_BATCH_SIZE < supplierComponentIDs.Count; x++)
                {
                    var tempSupplierComponentIDs = supplierComponentIDs.Skip(x * QUERY_BATCH_SIZE).Take(QUERY_BATCH_SIZE).ToList();
                    var alnevioQuery = new GetPricingForMultipleSupplierComponentsByIdRequest();
                    alnevioQuery.SupplierComponentIds = tempSupplierComponentIDs;
                    result.AddRange(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_PRICING_MULTI_MAN_COMPS_BY_ID,
                    associatedException = e
                });
            }

            return result;
        }

        /// <summary>
        /// Same batching and partial-result behaviour as the pricing lookup, returning the raw
        /// Stock items from each reply.
        /// </summary>
        public List<Stock> GetStockForMultipleSupplierComponentsById(List<long> supplierComponentIDs)
        {
            List<Stock> result = new List<Stock>();

            try
            {
                for (int x = 0; x * QUERY_BATCH_SIZE < supplierComponentIDs.Count; x++)
                {
                    var tempSupplierComponentIDs = supplierComponentIDs.Skip(x * QUERY_BATCH_SIZE).Take(QUERY_BATCH_SIZE).ToList();
                    var alnevioQuery = new GetStockForMultipleSupplierComponentsByIdRequest();
                    alnevioQuery.SupplierComponentIds = tempSupplierComponentIDs;
                    result.AddRange(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery));
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_STOCK_MULTI_MAN_COMPS_BY_ID,
                    associatedException = e
                });
            }

            return result;
        }

        /// <summary>
        /// The exchange-rate reply is returned as is, without conversion; an empty list is returned
        /// only when the call throws.
        /// </summary>
        public List<ExchangeRateItem> GetSupportedCurrencies()
        {
            try
            {
                var alnevioQuery = new GetExchangeRateRequest();
                return CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_SUPPORTED_CURRENCIES,
                    associatedException = e
                });
            }

            return new List<ExchangeRateItem>();
        }

        /// <summary>
        /// The manufacturer component ID is sent as AlnevioId. On failure an empty list is
        /// returned.
        /// </summary>
        public List<AlnevioECADData> GetSchematicSymbolsForManufacturerComponentById(long manufacturerComponentID)
        {
            try
            {
                var alnevioQuery = new GetSchematicSymbolsForManufacturerComponentByIdForAltiumRequest();
                alnevioQuery.AlnevioId = manufacturerComponentID;
                // Uses the same ECAD conversion as GetPCBFootprintsForManufacturerComponentById;
                // only the request type differs between the two methods.
                return AlnevioECADData.CreateFromECADData(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery));
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_SCHEMATIC_SYMBOLS_BY_ID,
                    associatedException = e
                });
            }

            return new List<AlnevioECADData>();
        }

        /// <summary>
        /// Sends the manufacturer component ID as AlnevioId, like the schematic symbol lookup, and
        /// returns an empty list on failure.
        /// </summary>
        public List<AlnevioECADData> GetPCBFootprintsForManufacturerComponentById(long manufacturerComponentID)
        {
            try
            {
                var alnevioQuery = new GetPCBFootprintsForManufacturerComponentByIdForAltiumRequest();
                alnevioQuery.AlnevioId = manufacturerComponentID;
                return AlnevioECADData.CreateFromECADData(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery));
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_PCB_FOOTPRINTS_BY_ID,
                    associatedException = e
                });
            }

            return new List<AlnevioECADData>();
        }

        /// <summary>
        /// Maps one AlnevioId to the IDs known in the content vault; when no provider is registered
        /// the request goes out with a null vault GUID.
        /// </summary>
        public List<string> GetAltiumVaultAltiumIDFromAlnevioID(long alnevioID)
        {
            try
            {
                var alnevioQuery = new GetMelnotroVaultMelnotroIDFromAlnevioIDRequest();
                alnevioQuery.MelnotroVaultGuid = ContentVaultGUID;
                alnevioQuery.AlnevioId = alnevioID;
                return CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery).MelnotroId;
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_ALTIUM_ID_FROM_ALNEVIO_ID,
                    associatedException = e
                });
            }

            return new List<string>();
        }

        /// <summary>
        /// Private-vault counterpart of the content-vault lookup; it reads the reply's MelnotroIds
        /// list rather than MelnotroId.
        /// </summary>
        public List<string> GetAltiumPrivateVaultAltiumIDFromAlnevioID(long alnevioID)
        {
            try
            {
                var alnevioQuery = new GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDRequest();
                alnevioQuery.MelnotroVaultGuid = PrivateVaultGUID;
                alnevioQuery.AlnevioId = alnevioID;
                return CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery).MelnotroIds;
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_ALTIUM_ID_FROM_ALNEVIO_ID,
                    associatedException = e
                });
            }

            return new List<string>();
        }

        /// <summary>
        /// Returns one page of mappings selected by start and limit, each converted through
        /// MelnotroAlnevioMappingItem.CreateNewMelnotroAlnevioMappingItems.
        /// </summary>
        public List<MelnotroAlnevioMappingItem> GetAltiumVaultAltiumIDToAlnevioIDMappings(string vaultGUID, int start, int limit)
        {
            try
            {
                var alnevioQuery = new GetMelnotroVaultMelnotroIDToAlnevioIDMappingsRequest();
                // The vault GUID sent here is read from the PrivateVaultGUID provider, not from
                // the vaultGUID argument.
                alnevioQuery.MelnotroVaultGuid = PrivateVaultGUID;
                alnevioQuery.Start = start;
                alnevioQuery.Limit = limit;
                return MelnotroAlnevioMappingItem.CreateNewMelnotroAlnevioMappingItems(CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery).MelnotroMappingItems);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_ALTIUM_ID_FROM_ALNEVIO_ID,
                    associatedException = e
                });
            }

            return new List<MelnotroAlnevioMappingItem>();
        }

        /// <summary>
        /// Writes one mapping from a private vault item GUID to an AlnevioId; when PrivateVaultGUID
        /// is null nothing is sent and nothing is reported.
        /// </summary>
        public void SetAltiumPrivateVaultAltiumIdToAlnevioId(string altiumItemGUID, long alnevioID)
        {
            try
            {
                // The provider is called once for this check and again for the assignment below,
                // so both reads must agree for the request to carry the checked value.
                if (PrivateVaultGUID != null)
                {
                    var alnevioQuery = new SetMelnotroPrivateVaultMelnotroIdToAlnevioIdRequest();
                    alnevioQuery.MelnotroVaultId = PrivateVaultGUID;
                    alnevioQuery.MelnotroId = altiumItemGUID;
                    alnevioQuery.AlnevioId = alnevioID;
                    CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_SETTING_PRIVATE_VAULT_MAPPING,
                    associatedException = e
                });
            }
        }

        /// <summary>
        /// Removes the mapping for the given item GUID and component ID under the same null-vault
        /// guard as SetAltiumPrivateVaultAltiumIdToAlnevioId.
        /// </summary>
        public void ClearAltiumPrivateVaultAltiumIdToAlnevioId(string altiumItemGUID, long manufacturerComponentID)
        {
            try
            {
                if (PrivateVaultGUID != null)
                {
                    var alnevioQuery = new ClearMelnotroPrivateVaultMelnotroIdToAlnevioIdRequest();
                    alnevioQuery.MelnotroVaultId = PrivateVaultGUID;
                    alnevioQuery.MelnotroId = altiumItemGUID;
                    alnevioQuery.AlnevioId = manufacturerComponentID;
                    CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLEARING_PRIVATE_VAULT_MAPPING,
                    associatedException = e
                });
            }
        }

        /// <summary>
        /// Copies the entry's five fields into the request and casts the server's reply to
        /// UDSResultCode; null means the call threw, as opposed to a result code sent back by the
        /// server.
        /// </summary>
        public UDSResultCode? CreateUDSEntry(UDSEntry udsEntry)
        {
            try
            {
                var alnevioQuery = new CreateUDSEntryRequest();
                alnevioQuery.CategoryId = udsEntry.CategoryId;
                alnevioQuery.DataTypeId = udsEntry.DataTypeId;
                alnevioQuery.DataName = udsEntry.DataName;
                alnevioQuery.DataContent = udsEntry.DataContent;
                alnevioQuery.IsUniqueName = udsEntry.IsUniqueName;
                // If the reply cannot be cast to UDSResultCode, the cast throws inside the try and
                // the method returns null after the soft report.
                return (UDSResultCode)CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_CREATE_UDS_ENTRY,
                    associatedException = e
                });
            }

            return null;
        }

        /// <summary>
        /// Deletes every entry that matches the category ID, category name and data name in the
        /// condition; the outcome follows the same result-code or null rule as CreateUDSEntry.
        /// </summary>
        public UDSResultCode? DeleteUDSEntriesByCondition(UDSFilterCondition udsFilterCondition)
        {
            try
            {
                var alnevioQuery = new DeleteUDSEntriesByConditionRequest();
                alnevioQuery.FilterCategoryId = udsFilterCondition.FilterCategoryId;
                alnevioQuery.FilterCategoryName = udsFilterCondition.FilterCategoryName;
                alnevioQuery.FilterDataName = udsFilterCondition.FilterDataName;
                return (UDSResultCode)CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_DELETE_UDS_ENTRIES_BY_COND,
                    associatedException = e
                });
            }

            return null;
        }

        /// <summary>
        /// Deletes the single entry with the given GUID; a null return means the call threw.
        /// </summary>
        public UDSResultCode? DeleteUDSEntryByGuid(string guid)
        {
            try
            {
                var alnevioQuery = new DeleteUDSEntryByGuidRequest();
                alnevioQuery.GUID = guid;
                return (UDSResultCode)CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_DELETE_UDS_ENTRIES_BY_GUID,
                    associatedException = e
                });
            }

            return null;
        }

        /// <summary>
        /// Returns up to 1000 entries with the given data name, narrowed to one category only when
        /// udsCategory is set.
        /// </summary>
        public List<UDSEntry> GetUDSEntriesByCondition(string udsDataName, UDSCategory? udsCategory = null)
        {
            try
            {
                var alnevioQuery = new GetUDSEntriesByConditionRequest();
                alnevioQuery.FilterDataName = udsDataName;
                alnevioQuery.Limit = 1000;
                // The category filter is set only when a category is given; with null,
                // FilterCategoryId keeps whatever value the request starts with.
                if (udsCategory != null) alnevioQuery.FilterCategoryId = (int)udsCategory;

                var result = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                // The reply list is returned directly; a null reply falls through to a new empty
                // list.
                if (result != null) return result;
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_GET_UDS_ENTRIES_BY_GUID,
                    associatedException = e
                });
            }

            return new List<UDSEntry>();
        }

        /// <summary>
        /// Converts the account's vault subscription details; a null reply or a failure gives an
        /// empty list.
        /// </summary>
        public List<AlnevioVaultSubscriptionDetail> GetSubscriptionDetailsByAccount()
        {
            try
            {
                var alnevioQuery = new GetSubscriptionDetailsByAccountRequest();
                var result = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                if (result != null) return AlnevioVaultSubscriptionDetail.CreateFromVaultSubscriptionDetails(result.VaultSubscriptionDetails);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_GET_SUBSCRIPTION_DETAILS_BY_ACCOUNT,
                    associatedException = e
                });
            }

            return new List<AlnevioVaultSubscriptionDetail>();
        }

        /// <summary>
        /// Same flow as GetSubscriptionDetailsByAccount, but with the configuration request and the
        /// configuration-details factory.
        /// </summary>
        public List<AlnevioVaultSubscriptionDetail> GetSubscriptionConfigurationDetailsByAccount()
        {
            try
            {
                var alnevioQuery = new GetSubscriptionConfigurationDetailsByAccountRequest();
                var result = CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
                if (result != null) return AlnevioVaultSubscriptionDetail.CreateFromVaultSubscriptionConfigurationDetails(result.VaultSubscriptionDetails);
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CLOUD_API_GET_SUBSCRIPTION_DETAILS_BY_ACCOUNT,
                    associatedException = e
                });
            }

            return new List<AlnevioVaultSubscriptionDetail>();
        }

        public void ReportClientError(ClientError clientError)
        {
            try
            {
                var alnevioQuery = new ReportClientErrorRequest();
                Guid guid;
                // The API key is attached only when it parses as a GUID; otherwise the request is
                // sent with ApiKey left as it was on creation.
                if (Guid.TryParse(CloudConnector.AlnevioAPIKey, out guid)) alnevioQuery.ApiKey = guid;

                alnevioQuery.Code = clientError.Code;
                alnevioQuery.Description = clientError.Description;
                CloudConnector.ExecuteOnJsonServiceClient(alnevioQuery);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Only a connector created in dynamic mode is disconnected and released; in global mode
        /// this does nothing, so the shared CloudGlobal.CloudConnector stays connected for other
        /// users.
        /// </summary>
        public void Dispose()
        {
            if (dynamicCloudConnector != null)
            {
                dynamicCloudConnector.DisconnectCloud();
                // Clearing the field lets a later CloudConnector access build a fresh connector
                // instead of reusing the disconnected one.
                dynamicCloudConnector = null;
            }
        }
    }
}
