/*
 * Merges batched analysis responses into a part model's list of component analysis objects, then
 * fills the selected manufacturer components with full component data and per-supplier stock and
 * price data fetched through one CloudAPILibrary. MarkupWithAnalysisModel rebuilds that list,
 * pairing each analysis object with a unique part by SchUniqueID and UniqueReference and giving
 * every unpaired part an empty placeholder. MarkupWithOmittedAnalysisComponents and
 * CheckForAlnevioIDsOnSelectedManufacturerComponents adjust the list afterwards, and
 * GetCompleteDataForSelectedManufacturerComponents and SelectManufacturerComponentGetCompleteData
 * read it, fetch component records and pass analysis/component pairs to
 * GetSupplyChainDataForManufacturerComponents. Each public method catches every exception and
 * reports it as a soft exception, so callers never see a throw and the model can be left partly
 * updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using Alnevio.WebServer.SYMENIA.LanteTix.Analyse;
using PriceBreak = Alnevio.WebServer.SYMENIA.LanteTix.Analyse.PriceBreak;

namespace Alnevio.Platform.Analyser
{
    /// <summary>
    /// Its only state is the API client built in the constructor, so one instance can serve several
    /// part models in turn.
    /// </summary>
    public class AnalyserLibrary
    {
        /// <summary>
        /// Shared client for every remote lookup in this class: component records by id and
        /// supplier records by manufacturer component id.
        /// </summary>
        private readonly CloudAPILibrary apiLibrary;

        /// <summary>
        /// The connector flag defaults to false and is fixed here for the lifetime of the client.
        /// </summary>
        public AnalyserLibrary(bool initUseDynamicConnector = false)
        {
            // Stored before the next line because the client is created from this field.
            useDynamicConnector = initUseDynamicConnector;
            apiLibrary = new CloudAPILibrary(useDynamicConnector);
        }

        private bool useDynamicConnector;


        /// <summary>
        /// Replaces the model's analysis object list with a freshly built and sorted one, but only
        /// when both LastBomAnalysisResponse and AnalyseDataResponse are present; otherwise the
        /// model is left exactly as it was. With incrementalMode the objects already in the model
        /// are kept alongside the new ones.
        /// </summary>
        public void MarkupWithAnalysisModel(ICommonPartModel commonPartModel, AnalyserAPILibrary analyserAPILibrary, bool incrementalMode)
        {
            try
            {
                if (analyserAPILibrary.LastBomAnalysisResponse != null && analyserAPILibrary.AnalyseDataResponse != null)
                {
                    // Every list starts empty so the AddRange calls below always have a target,
                    // and batches are concatenated in the order they arrive.
                    var aggregatedAnalysisData = new AnalyseData
                                                 {
                                                     Lifecycles = new List<Lifecycle>(),
                                                     Locations = new List<Location>(),
                                                     ManCmps = new List<ManCmp>(),
                                                     Mans = new List<Man>(),
                                                     PriceBreaks = new List<PriceBreak>(),
                                                     RowResults = new List<RowResult>(),
                                                     SupCmps = new List<SupCmp>(),
                                                     Sups = new List<Sup>(),
                                                     MatchedTypes = new Dictionary<long, List<int>>()
                                                 };

                    //Should only be one element in the batched analysis request data, however provision is there for several
                    foreach (var batchedAnalysisData in analyserAPILibrary.AnalyseDataResponse )
                    {
                        // List.AddRange throws on a null argument, so a batch with a null list
                        // ends the method through the catch block before the model is touched.
                        aggregatedAnalysisData.Lifecycles.AddRange(batchedAnalysisData.Lifecycles);
                        aggregatedAnalysisData.Locations.AddRange(batchedAnalysisData.Locations);
                        aggregatedAnalysisData.ManCmps.AddRange(batchedAnalysisData.ManCmps);
                        aggregatedAnalysisData.Mans.AddRange(batchedAnalysisData.Mans);
                        aggregatedAnalysisData.PriceBreaks.AddRange(batchedAnalysisData.PriceBreaks);
                        aggregatedAnalysisData.RowResults.AddRange(batchedAnalysisData.RowResults);
                        
                        aggregatedAnalysisData.SupCmps.AddRange(batchedAnalysisData.SupCmps);
                        aggregatedAnalysisData.Sups.AddRange(batchedAnalysisData.Sups);
                        // MatchedTypes is a dictionary keyed by long, so it is merged through
                        // AddRangeUnique rather than AddRange like the lists above.
                        aggregatedAnalysisData.MatchedTypes.AddRangeUnique(batchedAnalysisData.MatchedTypes);
                    }

                    // Built from the model, the last BOM analysis response and the merged data;
                    // the matching loop below decides which of these objects are kept.
                    var cloudManufacturerComponentAnalysisObjects =
                        CloudManufacturerComponentAnalysisObject.CreateCloudManufacturerComponentAnalysisObjects(
                            commonPartModel, analyserAPILibrary.LastBomAnalysisResponse, aggregatedAnalysisData);

                    //MATCH THE SCH IDS FOR THE ANALYSIS RESPONSE WITH THE UNIQUE BOM REFERENCE - THIS WILL
                    //BE CORRECT UNLESS THE UNIQUE BOM REFERENCE HAS BEEN CHANGED IN WHICH CASE WE ASSUME THE
                    //COMMON PART MODEL HAS TAKEN PRECEDENCE 

                    var updatedCloudManufacturerAnalysisObjects = new List<CloudManufacturerComponentAnalysisObject>();

                    // Existing objects must be copied out before the Clear on the next line runs;
                    // reversing the order would drop them even in incremental mode.
                    if (incrementalMode)
                    {
                        updatedCloudManufacturerAnalysisObjects.AddRange(commonPartModel.CloudManufacturerComponentAnalysisObjects);
                    }
                    
                    // From here until the final AddRange the model's list is empty, so an
                    // exception in between leaves it empty.
                    commonPartModel.CloudManufacturerComponentAnalysisObjects.Clear();
                    
                    // Each new object is kept only if some unique part has a UniqueReference equal
                    // to its SchUniqueID; objects with no such part are dropped silently.
                    foreach (CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject in cloudManufacturerComponentAnalysisObjects)
                    {
                        // List.Find returns the first matching part, or null when none matches.
                        var associatedCommonPartModelElement =
                            commonPartModel.UniquePartObjects.Find(x => x.UniqueReference == cloudManufacturerComponentAnalysisObject.SchUniqueID);

                        if (associatedCommonPartModelElement != null)
                        {
                            // A designator value the model already has is never overwritten;
                            // analysis-detected designators are copied in only when the model's
                            // string form is empty and the detected one is not.
                            if (associatedCommonPartModelElement.Designators.ToStringEx() == string.Empty &&
                                cloudManufacturerComponentAnalysisObject.DetectedDesignators.ToStringEx() != string.Empty)
                            {
                                associatedCommonPartModelElement.Designators = cloudManufacturerComponentAnalysisObject.DetectedDesignators;
                            }

                            // Setting this link matters for the placeholder pass below, which
                            // finds uncovered parts through AssociatedICommonPartData, and for the
                            // secondary sort key.
                            cloudManufacturerComponentAnalysisObject.AssociatedICommonPartData = associatedCommonPartModelElement;
                            updatedCloudManufacturerAnalysisObjects.Add(cloudManufacturerComponentAnalysisObject);
                        }
                    }

                    //New code to handle any unanalysed components
                    foreach (var omittedCommonPartData in commonPartModel.UniquePartObjects
                                                                         .Except(
                                                                             updatedCloudManufacturerAnalysisObjects
                                                                                 .Select(x => x.AssociatedICommonPartData)).ToList())
                    {
                        // Parts not referenced by any kept object (including objects kept from
                        // incremental mode) each get an empty analysis object; Except uses the
                        // part type's default equality and returns each leftover part once.
                        var omittedCloudComponentAnalysisObject = new CloudManufacturerComponentAnalysisObject();
                        // The placeholder gets the same attribute objects as the analysed entries
                        // so it can be shown with them.
                        omittedCloudComponentAnalysisObject.ExtendAttributeObjects
                            (commonPartModel.DataSourceRenditionValidatorPairCMCAO);

                        // Placeholders carry the part's UniqueReference as SchUniqueID, so
                        // MarkupWithOmittedAnalysisComponents later counts them as analysed.
                        omittedCloudComponentAnalysisObject.associatedICommonPartModel = commonPartModel;
                        omittedCloudComponentAnalysisObject.SchUniqueID = omittedCommonPartData.UniqueReference;
                        omittedCloudComponentAnalysisObject.AssociatedICommonPartData = omittedCommonPartData;
                        updatedCloudManufacturerAnalysisObjects.Add(omittedCloudComponentAnalysisObject);
                    }

                    // Sorted by ConfidenceRating.Value descending, then by designators; reading
                    // .Value means every entry, placeholders included, must carry a rating or the
                    // nullable access throws and the list stays empty.
                    commonPartModel.CloudManufacturerComponentAnalysisObjects.AddRange(updatedCloudManufacturerAnalysisObjects.OrderByDescending(x => x.ConfidenceRating.Value).ThenBy(x=>x.AssociatedICommonPartData.Designators));
                }
            }
            catch (Exception ex)
            {
                // Failures are reported and swallowed, so the caller continues with whatever state
                // the model reached.
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_MARKUP_MODEL_WITH_ANALYSIS_RESULTS,
                    associatedException = ex
                });
            }
        }
        
        // This method is to handle potential scenarios in the the Analysis API Response has omitted any components
        public void MarkupWithOmittedAnalysisComponents(ICommonPartModel commonPartModel)
        {
            // Unlike MarkupWithAnalysisModel, this only appends: nothing is cleared or re-sorted,
            // so new entries go to the end of the list.
            try
            {
                //Generate a list of analysed unique ids
                var analysedComponents = commonPartModel.CloudManufacturerComponentAnalysisObjects.Select(x => x.SchUniqueID).ToList();
                //Find any missing / unanalysed components
                var missingComponents = commonPartModel.UniquePartObjects.Where(x => !analysedComponents.Contains(x.UniqueReference)).ToList();
                
                // Uses the overload that builds objects from the model and the uncovered parts
                // alone, without any analysis response data.
                foreach (CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject in CloudManufacturerComponentAnalysisObject.CreateCloudManufacturerComponentAnalysisObjects(commonPartModel, missingComponents))
                {
                    // A generated object is added only if its SchUniqueID finds a part; with
                    // missingComponents taken from UniquePartObjects that normally holds, and it
                    // also sets the back-link.
                    var associatedCommonPartModelElement =
                        commonPartModel.UniquePartObjects.Find(x => x.UniqueReference == cloudManufacturerComponentAnalysisObject.SchUniqueID);

                    if (associatedCommonPartModelElement != null)
                    {
                        cloudManufacturerComponentAnalysisObject.AssociatedICommonPartData = associatedCommonPartModelElement;
                        commonPartModel.CloudManufacturerComponentAnalysisObjects.Add(cloudManufacturerComponentAnalysisObject);
                    }
                }
                
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_MARKUP_MODEL_WITH_OMITTED_COMPONENTS,
                    associatedException = ex
                });
            }
        }
        
        /// <summary>
        /// Raises the rating of a selected component to the fixed values used below when the part
        /// already carries a numerical id equal to that component's ComponentID. Example: part with
        /// NumericalAlnevioID 5012 and selected ComponentID 5012 gives MatchType [100] and
        /// ConfidenceRating 100; 5013 leaves both untouched.
        /// </summary>
        public void CheckForAlnevioIDsOnSelectedManufacturerComponents(ICommonPartModel commonPartModel)
        {
            try
            {
                foreach (var cloudManufacturerComponentAnalysisObject in commonPartModel.CloudManufacturerComponentAnalysisObjects)
                {
                    var associatedCommonPartModelElement =
                        commonPartModel.UniquePartObjects.Find(x => x.UniqueReference == cloudManufacturerComponentAnalysisObject.SchUniqueID);

                    if (associatedCommonPartModelElement != null)
                    {
                        // Objects without a selected component, or parts without an id, are
                        // skipped.
                        if (associatedCommonPartModelElement.NumericalAlnevioID.HasValue && cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject != null)
                        {
                            // ComponentID.Value throws when the selected component has no id; the
                            // catch then ends the loop and later objects stay unchecked.
                            if (associatedCommonPartModelElement.NumericalAlnevioID.Value ==
                                cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ComponentID.Value)
                            {
                                // A new list replaces MatchType, so any list shared with other
                                // objects is not modified.
                                cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.MatchType = new List<int> { 100 };
                                cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ConfidenceRating = 100;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_CHECKING_ALNEVIO_IDS_ON_MANUFACTURER_COMPONENTS,
                    associatedException = ex
                });
            }
        }
        
        /// <summary>
        /// Fetches full records for selected components, rebuilds data source configuration,
        /// attaches supply chain data and then swaps each analysis object's selected component for
        /// the fetched one. Reads the analysis list that the markup methods fill, so it must run
        /// after them.
        /// </summary>
        public void GetCompleteDataForSelectedManufacturerComponents(ICommonPartModel commonPartModel, bool incrementalMode = false)
        {
            try
            {
                // Ids to fetch. Example: A selected with supply data, B selected without, C with
                // no selection; incremental mode collects [B], full mode collects [A, B].
                var cloudManufacturerComponentObjectIds = new List<long>();

                //Add identity check on incremental mode to prevent re-analyse from unique mode
                foreach (CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject in commonPartModel.CloudManufacturerComponentAnalysisObjects)
                {
                    if (cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject != null)
                    {
                        // In incremental mode a component that already has supply chain options is
                        // not fetched again; otherwise every selected component is.
                        if (cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject == null || incrementalMode == false)
                        {
                            cloudManufacturerComponentObjectIds.Add(
                                cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ComponentID.Value);
                        }
                    }
                }

                // With nothing to fetch, the method returns without reconfiguring data sources or
                // touching supply chain state.
                if (cloudManufacturerComponentObjectIds.Count > 0)
                {
                    // Delegate handed to the fetch call; it configures parametric data sources on
                    // the CMCAO pair from the normalised parameter names it receives.
                    CloudManufacturerComponentObject.ConfigureDataSourcesHandler operationHandler =
                        normalisedParametricParameterNames =>
                        CloudManufacturerComponentAnalysisObject.ConfigureParamtericDataSources(
                            commonPartModel.DataSourceRenditionValidatorPairCMCAO, null, normalisedParametricParameterNames);

                    // The id list may repeat an id when several analysis objects select the same
                    // component.
                    var cloudManufacturerComponentObjects =
                        apiLibrary.GetManufacturerComponentsById(cloudManufacturerComponentObjectIds, commonPartModel.NormalisedParametricParameterNames, operationHandler);

                    // Supplier data sources go onto the same CMCAO pair that every analysis object
                    // extends from on the following lines.
                    CloudManufacturerComponentAnalysisObject.ConfigureSupplierDataSources(
                        commonPartModel.DataSourceRenditionValidatorPairCMCAO, null, commonPartModel.SupportedSuppliersNames);
                    
                    // A new SCOO pair replaces the model's previous one on every fetch, before any
                    // supply chain object is created from it below.
                    commonPartModel.DataSourceRenditionValidatorPairSCOO = SupplyChainOptionsObject.CreateBaseDataSourceRenditionValidationPair();
                    SupplyChainOptionsObject.ConfigureSupplierDataSources(commonPartModel.DataSourceRenditionValidatorPairSCOO, null, commonPartModel.SupportedSuppliersNames);

                    // All analysis objects are extended, not just those with a fetched component,
                    // so every entry sees the newly configured attributes.
                    commonPartModel.CloudManufacturerComponentAnalysisObjects.ForEach(x => x.ExtendAttributeObjects(commonPartModel.DataSourceRenditionValidatorPairCMCAO));
                    commonPartModel.CloudManufacturerComponentAnalysisObjects.ForEach(x=>x.ConfigureAdditionalComparisonAttributes());

                    //Filter all analyses that have a selected component element and add the associated detailed information
                    //before connecting the event handlers
                    
                    var filteredManufacturerComponentAnalysisObjects =
                        commonPartModel.CloudManufacturerComponentAnalysisObjects.Where(x => x.SelectedCloudManufacturerComponentObject != null).ToList();
                    
                    // Pairs each analysis object with the fetched record that will replace its
                    // selected component; dictionary keys are the analysis objects themselves.
                    var cloudManufactureanalysisAndComponentObjects = new Dictionary<CloudManufacturerComponentAnalysisObject, CloudManufacturerComponentObject>();

                    //Create a uniqueCloudComponentResultMap as its possible that there will be multiple analysis objects with the
                    //same component id as being returned as the preferred one

                    foreach (CloudManufacturerComponentAnalysisObject filteredCloudManufacturerComponentAnalysisObject in filteredManufacturerComponentAnalysisObjects)
                    {
                        // ComponentID on the selected object is nullable, so the lifted comparison
                        // is false when it has no id and no record is found.
                        var findComponentMatch = cloudManufacturerComponentObjects.Find(x => x.ComponentID.Value == filteredCloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject.ComponentID);

                        //Generate a list of items that would need to have their remote data resources harvested
                        if (findComponentMatch != null)
                        {
                            // Only records whose ids were requested above are paired; in
                            // incremental mode objects that already had supply data are not in
                            // that list.
                            if (cloudManufacturerComponentObjectIds.Contains(findComponentMatch.ComponentID.Value))
                            {
                                cloudManufactureanalysisAndComponentObjects.Add(
                                        filteredCloudManufacturerComponentAnalysisObject,
                                        findComponentMatch);

                                // Each fetched record is paired once; a second analysis object
                                // selecting the same id pairs only if the response held another
                                // record with that id, otherwise it keeps its current component.
                                cloudManufacturerComponentObjects.Remove(findComponentMatch); 
                            }
                        }
                    }
                    
                   // Supply chain objects are attached to the fetched records before those records
                   // are installed on the analysis objects in the next loop.
                   GetSupplyChainDataForManufacturerComponents(cloudManufactureanalysisAndComponentObjects, commonPartModel, commonPartModel.SupportedSuppliersNames);

                    // Each analysis object now points at the fetched record, which carries the
                    // supply chain options built above.
                    foreach (var cloudManufacturerAnalysisAndComponentElement in cloudManufactureanalysisAndComponentObjects)
                    {
                        cloudManufacturerAnalysisAndComponentElement.Key.UpdateAssociatedCloudManufacturerComponentObject(
                            cloudManufacturerAnalysisAndComponentElement.Value);
                    }


                    // The enabled-status pass runs with the summary object's external updates
                    // suspended; if that pass throws, the catch block does not reach the resume
                    // call.
                    commonPartModel.AssociatedAnalysisSummaryObject.SuspendExternalUpdateEvents();
                    commonPartModel.ConfigureSupplyChainInfoObjectsEnabledStatus();
                    commonPartModel.AssociatedAnalysisSummaryObject.ResumeExternalUpdateEvents();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_GET_COMPLETE_COMPONENT_DATA,
                    associatedException = ex
                });
            }
            
        }
        
        /// <summary>
        /// Fetches and installs the full record for one component chosen by the user, carrying over
        /// its match data and adding supply chain data.
        /// </summary>
        public void SelectManufacturerComponentGetCompleteData(ICommonPartModel commonPartModel, 
                                                               CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject, 
                                                               CloudManufacturerComponentObject selectedCloudManufacturerComponentObject)
        {
            try
            {
                // Fetched with no parameter names and no configuration handler; First throws when
                // the response is empty, which ends in the catch block.
                CloudManufacturerComponentObject analyserUniqueComponentObject = apiLibrary.GetManufacturerComponentsById(new List<long>{selectedCloudManufacturerComponentObject.ComponentID.Value}, null, null).First();

                if (analyserUniqueComponentObject != null)
                {
                    // The fetched record has no analysis values, so match types are copied into a
                    // new list and the confidence rating is carried over from the chosen object.
                    analyserUniqueComponentObject.MatchType = new List<int>(selectedCloudManufacturerComponentObject.MatchType);
                    analyserUniqueComponentObject.ConfidenceRating = selectedCloudManufacturerComponentObject.ConfidenceRating;
                    
                    var cloudManufacturerAnalysisAndComponentObjects = new Dictionary<CloudManufacturerComponentAnalysisObject, CloudManufacturerComponentObject>();
                    
                    cloudManufacturerAnalysisAndComponentObjects.Add(cloudManufacturerComponentAnalysisObject, analyserUniqueComponentObject);
                    
                    // Builds supply chain objects from the model's existing SCOO pair, so
                    // GetCompleteDataForSelectedManufacturerComponents must already have set it.
                    GetSupplyChainDataForManufacturerComponents(cloudManufacturerAnalysisAndComponentObjects, commonPartModel, commonPartModel.SupportedSuppliersNames);

                    // Installed only after supply chain data is attached, matching the order used
                    // for the bulk path.
                    cloudManufacturerComponentAnalysisObject.UpdateAssociatedCloudManufacturerComponentObject(analyserUniqueComponentObject);

                    commonPartModel.ConfigureSupplyChainInfoObjectsEnabledStatus();
                    
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_GET_SELECTED_MANUFACTURER_COMPONENT_DATA,
                    associatedException = ex
                });
            }
        }

        /// <summary>
        /// For each analysis/component pair, creates supply chain options on the component and
        /// registers one info object per supplier record found for each supported supplier name.
        /// Failures are reported here and do not reach the calling method's catch block.
        /// </summary>
        private void GetSupplyChainDataForManufacturerComponents(Dictionary<CloudManufacturerComponentAnalysisObject, CloudManufacturerComponentObject> cloudManufacturerAnalysisAndComponentObjects, ICommonPartModel commonPartModel, List<string> uniqueComponentSuppliers)
        {
            try
            {
                // Distinct works on the component objects, so two different objects with the same
                // id would still send that id twice.
                var uniqueManufacturerComponentIds =
                    cloudManufacturerAnalysisAndComponentObjects.Values.Distinct().Select(x => x.ComponentID.Value).ToList();

                // Retrieve registered companies that are the suppliers of the
                // supported manufacturer components
                var supplierComponentObjects = apiLibrary.GetSupplierComponentsByManufacturerComponentId(uniqueManufacturerComponentIds);

                // When no supplier records come back, no component gets supply chain options; in
                // incremental mode those components are then requested again on the next call.
                if (supplierComponentObjects.Count > 0)
                {
                    //Call to populate suppliery supply and pricing information                   
                    foreach (var cloudManufacturerAnalysisAndComponentElement in cloudManufacturerAnalysisAndComponentObjects)
                    {
                        // Quantity is read with .Value from the analysis object, so a pair without
                        // a quantity throws and ends the whole pass.
                        cloudManufacturerAnalysisAndComponentElement.Value.supplyChainOptionsObject =
                            new SupplyChainOptionsObject(cloudManufacturerAnalysisAndComponentElement.Value,
                                                         commonPartModel.DataSourceRenditionValidatorPairSCOO,
                                                         commonPartModel.ActiveExchangeRate,
                                                         commonPartModel.BatchSize,
                                                         cloudManufacturerAnalysisAndComponentElement.Key.Quantity.Value);

                        // The options object reports updates to, and takes suspend requests from,
                        // the analysis object it belongs to.
                        cloudManufacturerAnalysisAndComponentElement.Value.supplyChainOptionsObject.LinkExternalUpdateEvent(cloudManufacturerAnalysisAndComponentElement.Key);
                        cloudManufacturerAnalysisAndComponentElement.Value.supplyChainOptionsObject.LinkSuspendUpdateEvents(cloudManufacturerAnalysisAndComponentElement.Key);

                        // Records whose supplier name is not in the supported list are never
                        // registered; a supported supplier with no records adds nothing.
                        foreach (var componentSupplier in uniqueComponentSuppliers)
                        {
                            // Get supplier information related to this component
                            var uniqueSupplierComponentInformationRecords =
                                supplierComponentObjects.Where(x => x.SupplierName == componentSupplier && x.ManufacturerComponentID == cloudManufacturerAnalysisAndComponentElement.Value.ComponentID.Value).ToList();

                            foreach (var supplierComponentInformation in uniqueSupplierComponentInformationRecords)
                            {
                                //Not all components have price data associated and therefore we should not blindly enforce the
                                //requested
                                var requiredCurrency = commonPartModel.ActiveExchangeRate.Acronym;
                                // Stays empty when the record has no price data, so the info
                                // object is still created, with stock data but no prices.
                                var currentPriceBreaks = new List<CurrentPriceBreak>();

                                //If we have price breaks in the incoming set and one entry with a currency the same as the active currency we use that
                                if (supplierComponentInformation.PriceData != null)
                                {
                                    // Fallback when no entry matches the active currency. Example:
                                    // active EUR, entries priced in USD, USD and GBP give USD, and
                                    // only the USD entries become price breaks.
                                    if (supplierComponentInformation.PriceData.Any(x => x.CurrencyName == requiredCurrency) == false)
                                    {
                                        // Iterate the active currencies and take the first one in the list
                                        var currencyNames = new List<string>();

                                        supplierComponentInformation.PriceData.ForEach(x => currencyNames.AddUnique(x.CurrencyName));

                                        if (currencyNames.Count > 0)
                                        {
                                            requiredCurrency = currencyNames.First();
                                        }
                                    }

                                    // After the fallback this is true whenever PriceData has any
                                    // entry; an empty PriceData keeps the active currency and
                                    // yields no breaks.
                                    if (supplierComponentInformation.PriceData.Any(x => x.CurrencyName == requiredCurrency))
                                    {
                                        currentPriceBreaks =
                                            supplierComponentInformation.PriceData.Where(x => x.CurrencyName == requiredCurrency).ToList();
                                    }
                                }
                                
                                // Gets the options object, the raw supplier record, the price
                                // breaks in one currency and the record's stock data.
                                var supplyChainInfoObject = new SupplyChainInfoObject(
                                    cloudManufacturerAnalysisAndComponentElement.Value.supplyChainOptionsObject,
                                    supplierComponentInformation,
                                    currentPriceBreaks,
                                    supplierComponentInformation.StockData);

                                // Registered under the supplier name, so one supplier can
                                // contribute several info objects for the same component.
                                cloudManufacturerAnalysisAndComponentElement.Value.supplyChainOptionsObject.RegisterSupplyChainInfoObject(componentSupplier,
                                                                                                                                          supplyChainInfoObject);

                                // The initial update is raised before the info object is linked to
                                // the analysis summary; the summary is then linked so it can
                                // suspend updates from this object.
                                supplyChainInfoObject.OnExternalUpdate();
                                supplyChainInfoObject.LinkExternalUpdateEvent(commonPartModel.AssociatedAnalysisSummaryObject);
                                commonPartModel.AssociatedAnalysisSummaryObject.LinkSuspendUpdateEvents(supplyChainInfoObject);
                            }
                        }                        
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_GET_SUPPLY_CHAIN_DATA_FOR_MANUFACTURER_COMPONENTS,
                    associatedException = ex
                });
            }
        }


        /// <summary>
        /// Fetches full records for suggested components, copies each suggestion's confidence and
        /// match type onto them and wraps them as parametrics objects. The out rendition stays null
        /// and the returned list stays empty when nothing is fetched or any step throws.
        /// </summary>
        public List<CloudManufacturerComponentParametricsObject> GetCompleteDataForSuggestedManufacturerComponents(
            ICommonPartModel commonPartModel, List<CloudManufacturerComponentObject> suggestedCloudManufacturerComponentObjects,
            out List<DataSourceRendition> cloudManufacturerComponentDataSourceRendition)
        {
            // Create a work copy
            var workSuggestedCloudManufacturerComponentObjects =
                new List<CloudManufacturerComponentObject>(suggestedCloudManufacturerComponentObjects);

            var cloudManufacturerComponentParametricsObjects =
                new List<CloudManufacturerComponentParametricsObject>();

            cloudManufacturerComponentDataSourceRendition = null;

            try
            {
                //For now we go through and update the suggested objects with the cloud manufacturer component object -
                //This will only apply to the analysis if the analysis has not returned any component meta data

                var cloudManufacturerComponentObjects =
                    apiLibrary.GetManufacturerComponentsById(workSuggestedCloudManufacturerComponentObjects.Select(x => x.ComponentID.Value).ToList(), 
                    commonPartModel.NormalisedParametricParameterNames, 
                    CloudManufacturerComponentParametricsObject.ConfigureDataSources);

                // With an empty response the out value stays null and the empty list is returned.
                if (cloudManufacturerComponentObjects.Count > 0)
                {

                    // Update with the detailed manufacturer component object the fine grained confidence values already
                    // harvested from the analysis information, cloudManufacturerComponentObjects could contain duplicates

                    foreach (CloudManufacturerComponentObject cloudManufacturerComponentObject in cloudManufacturerComponentObjects)
                    {
                        // Removing each match lets repeated ids pair with separate suggestions; if
                        // the response repeats an id more often than the suggestions do, Find
                        // returns null, the next line throws, and the empty list is returned.
                        CloudManufacturerComponentObject findSuggestedMatch =
                            workSuggestedCloudManufacturerComponentObjects.Find(y => y.ComponentID.Value == cloudManufacturerComponentObject.ComponentID.Value);

                        cloudManufacturerComponentObject.ConfidenceRating =
                            findSuggestedMatch.ConfidenceRating;
                        // Assigned by reference, so the fetched record and the suggestion share
                        // one MatchType list, unlike the copy made for a single selected
                        // component.
                        cloudManufacturerComponentObject.MatchType =
                           findSuggestedMatch.MatchType;

                        workSuggestedCloudManufacturerComponentObjects.Remove(findSuggestedMatch);
                    }

                    // Now we need to update the parametrics object with the extended parameters for the supported components
                    cloudManufacturerComponentParametricsObjects =
                        CloudManufacturerComponentParametricsObject.CreateCloudManufacturerComponentParametricsObjects(
                            cloudManufacturerComponentObjects);

                    // Created from the shared dynamic rendition after the parametrics objects are
                    // built from the fetched records.
                    cloudManufacturerComponentDataSourceRendition =
                        CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition.CreateNewDataSourceRendition();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData
                {
                    exceptionCode = ExceptionCode.EXCEPTION_GET_COMPLETE_DATA_FOR_SUGGESTED_COMPONENTS,
                    associatedException = ex
                });
            }

            // Either the built parametrics objects or the empty list created at the start.
            return cloudManufacturerComponentParametricsObjects;
        }
    }
}
