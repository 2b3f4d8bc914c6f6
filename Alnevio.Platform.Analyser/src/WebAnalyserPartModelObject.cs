/*
 * Holds a design's part records together with their cloud analysis objects, and saves and loads
 * the whole model as XML. Loading deserialises the object and then rebuilds in a fixed order. It
 * configures the data source dictionaries, re-links parts to analysis objects and drops the
 * analysis objects that stay unlinked. It then reconnects supply-chain objects and their update
 * events, restores each selected component, resets exchange rates and finally recomputes optimum
 * supply options. The private unique-part list is not written to XML. After loading,
 * CreateGroupedComponentObjectsUpdateAnalysisObjects replaces it with the same list instance as
 * partItemObjects, so the two lists stay shared.
 */
namespace Alnevio.Platform.Analyser
{
    using Alnevio.Platform.Cloud;
    using Alnevio.Platform.Core;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    public class WebAnalyserPartModelObject : CommonPartModelObject, ICommonPartModel
    {
        /// <summary>
        /// This is written to XML as a ComponentObjects element holding one ComponentObject element
        /// per part.
        /// </summary>
        [XmlArray("ComponentObjects"), XmlArrayItem("ComponentObject")]
        public List<PartItemObject> partItemObjects = new List<PartItemObject>();
        /// <summary>
        /// Being private, this list is skipped by XmlSerializer. After deserialisation it is the
        /// empty list from this initialiser until grouping assigns it.
        /// </summary>
        private List<PartItemObject> uniquePartItemObjects = new List<PartItemObject>();
        private string associatedFileName = string.Empty;

        /// <summary>
        /// XmlSerializer also calls this constructor when loading, so a loaded model starts with
        /// these base dictionaries before LoadFromXML adds the file-specific sources.
        /// </summary>
        public WebAnalyserPartModelObject()
        {
            this.dataSourceRenditionValidatorPairCMCAO = CloudManufacturerComponentAnalysisObject.CreateBaseDataSourceRenditionValidationPair();
            this.dataSourceRenditionValidatorPairSCOO = SupplyChainOptionsObject.CreateBaseDataSourceRenditionValidationPair();
            this.dataSourceRenditionValidatorPairCO = PartItemObject.CreateBaseDataSourceRenditionValidationPair();
        }

        public WebAnalyserPartModelObject(string initAssociatedFileName) : this()
        {
            this.associatedFileName = initAssociatedFileName;
        }

        /// <summary>
        /// Builds a new list on each call. Adding to or removing from the result leaves the model
        /// unchanged, but the items are the model's own objects.
        /// </summary>
        [XmlIgnore]
        public override List<ICommonPartData> PartObjects
        {
            get
            {
                List<ICommonPartData> list = new List<ICommonPartData>();
                this.partItemObjects.ForEach(delegate (PartItemObject x) {
                    list.Add(x);
                });
                return list;
            }
        }

        /// <summary>
        /// Also a fresh copy each time, taken from the private unique list rather than from
        /// partItemObjects.
        /// </summary>
        [XmlIgnore]
        public override List<ICommonPartData> UniquePartObjects
        {
            get
            {
                List<ICommonPartData> list = new List<ICommonPartData>();
                this.uniquePartItemObjects.ForEach(delegate (PartItemObject x) {
                    list.Add(x);
                });
                return list;
            }
        }

        /// <summary>
        /// Overwrites the file by default; Append adds a second XML document after any existing
        /// content.
        /// </summary>
        public void Serialise(string fileName, FileMode fileMode = FileMode.Create)
        {
            try
            {
                // GetType returns the runtime type. The extra types let the serializer write
                // members typed as ComponentObject and CloudManufacturerComponentAnalysisObject.
                XmlSerializer serializer = new XmlSerializer(base.GetType(), new Type[] { typeof(ComponentObject), typeof(CloudManufacturerComponentAnalysisObject) });
                // Only FileMode.Append turns on appending; every other FileMode value makes
                // StreamWriter create or overwrite the file.
                using (StreamWriter w = new StreamWriter(fileName, fileMode == FileMode.Append, Encoding.UTF8))
                {
                    serializer.Serialize(w, this);
                    w.Close();
                }
                // Reached only when the write succeeds, so a failed save leaves IsModified as it
                // was.
                this.IsModified = false;
            }
            catch (Exception ex)
            {
                ExceptionData data = new ExceptionData {
                    exceptionCode = ExceptionCode.EXCEPTION_SERIALISING_ATOMIC_OBJECT,
                    associatedException = ex
                };
                // The error is reported and swallowed rather than rethrown, so callers learn of a
                // failure only through IsModified staying set.
                ExceptionHandler.ReportSoftException(data);
            }
        }

        /// <summary>
        /// Returns null when the file does not exist or deserialisation throws. Otherwise it
        /// returns the model after the rebuild steps below.
        /// </summary>
        public static WebAnalyserPartModelObject LoadFromXML(string fileName)
        {
            WebAnalyserPartModelObject loadedModel = null;
            try
            {
                if (File.Exists(fileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(WebAnalyserPartModelObject));
                    using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        loadedModel = (WebAnalyserPartModelObject) serializer.Deserialize(stream);
                        stream.Close();
                    }
                    if (loadedModel != null)
                    {
                        // The file's own design, parametric and supplier names are added to the
                        // dictionaries under key prefixes. The supply-option dictionary reuses the
                        // cmcao_SupplyChainParam prefix.
                        CloudManufacturerComponentAnalysisObject.ConfigureDesignDataSources(loadedModel.dataSourceRenditionValidatorPairCMCAO, loadedModel.AllDesignParameterNamesAndKeys("cmcao_DesignParam"), null);
                        CloudManufacturerComponentAnalysisObject.ConfigureParamtericDataSources(loadedModel.dataSourceRenditionValidatorPairCMCAO, loadedModel.NormalisedParametricParameterNamesAndKeys("cmcao_ParamtericParam"), null);
                        CloudManufacturerComponentAnalysisObject.ConfigureSupplierDataSources(loadedModel.dataSourceRenditionValidatorPairCMCAO, loadedModel.SupportedSuppliersNamesAndKeys("cmcao_SupplyChainParam"), null);
                        SupplyChainOptionsObject.ConfigureSupplierDataSources(loadedModel.dataSourceRenditionValidatorPairSCOO, loadedModel.SupportedSuppliersNamesAndKeys("cmcao_SupplyChainParam"), null);
                        PartItemObject.ConfigureDataSources(loadedModel.dataSourceRenditionValidatorPairCO, loadedModel.AllDesignParameterNamesAndKeys("cmcao_DesignParam"));
                        // false means nothing is removed here. Because the unique list is still
                        // empty after deserialisation, no part is re-linked either. The call's
                        // real effect is to make uniquePartItemObjects the same list as
                        // partItemObjects, which the lookup below relies on.
                        loadedModel.CreateGroupedComponentObjectsUpdateAnalysisObjects(false);
                        foreach (CloudManufacturerComponentAnalysisObject analysisObject in loadedModel.CloudManufacturerComponentAnalysisObjects)
                        {
                            // If no part has a UniqueReference equal to SchUniqueID, Find returns
                            // null and the analysis object is left without associated part data.
                            PartItemObject existingPartItemObject = loadedModel.uniquePartItemObjects.Find(delegate (PartItemObject y) {
                                return y.UniqueReference == analysisObject.SchUniqueID;
                            });
                            analysisObject.associatedICommonPartModel = loadedModel;
                            analysisObject.AssociatedICommonPartData = existingPartItemObject;
                            analysisObject.ConfigureAlternateDataSources(loadedModel.DynamicDataSourceRenditionCMCAO, loadedModel.DynamicDataSourceValidatorCMCAO);
                            analysisObject.ConfigureAdditionalComparisonAttributes();
                        }
                        // Analysis objects still lacking associatedGroupedDesComponentObject after
                        // linking are removed. The lists are materialised first so the collection
                        // is not changed while it is being enumerated.
                        CoreExtensions.RemoveIfExists<CloudManufacturerComponentAnalysisObject>(loadedModel.CloudManufacturerComponentAnalysisObjects, (from x in loadedModel.CloudManufacturerComponentAnalysisObjects
                            where x.associatedGroupedDesComponentObject == null
                            select x).ToList<CloudManufacturerComponentAnalysisObject>());
                        loadedModel.partItemObjects.ForEach(delegate (PartItemObject x) {
                            x.ConfigureAlternateDataSources(loadedModel.DynamicDataSourceRenditionCO, loadedModel.DynamicDataSourceValidatorCO);
                        });
                        // For each candidate component that carries supply-chain options, this
                        // restores the options' info objects and wires events both ways. Options
                        // are tied to their analysis object, and each info object is pointed back
                        // at its options and linked to the analysis summary.
                        loadedModel.CloudManufacturerComponentAnalysisObjects.ForEach(delegate (CloudManufacturerComponentAnalysisObject x) {
                            (from y in x.cloudManufacturerComponentObjects
                                where y.supplyChainOptionsObject != null
                                select y).ToList<CloudManufacturerComponentObject>().ForEach(delegate (CloudManufacturerComponentObject z) {
                                z.supplyChainOptionsObject.ConfigureAlternateDataSources(loadedModel.DynamicDataSourceRenditionSCOO, loadedModel.DynamicDataSourceValidatorSCOO);
                                z.supplyChainOptionsObject.RestoreSupplyChainInfoObjects();
                                z.supplyChainOptionsObject.LinkExternalUpdateEvent(x);
                                z.supplyChainOptionsObject.LinkSuspendUpdateEvents(x);
                                z.supplyChainOptionsObject.GetSupplyChainInfoObjects(null, false).ForEach(delegate (SupplyChainInfoObject a) {
                                    a.associatedPurchaseOptionsObject = z.supplyChainOptionsObject;
                                });
                                z.supplyChainOptionsObject.GetSupplyChainInfoObjects(null, false).ForEach(delegate (SupplyChainInfoObject a) {
                                    a.LinkExternalUpdateEvent(loadedModel.AssociatedAnalysisSummaryObject);
                                });
                                z.supplyChainOptionsObject.GetSupplyChainInfoObjects(null, false).ForEach(delegate (SupplyChainInfoObject a) {
                                    loadedModel.AssociatedAnalysisSummaryObject.LinkSuspendUpdateEvents(a);
                                });
                            });
                        });
                        (from x in loadedModel.CloudManufacturerComponentAnalysisObjects
                            where x.selectedCloudManufacturerComponentObject != null
                            select x).ToList<CloudManufacturerComponentAnalysisObject>().ForEach(delegate (CloudManufacturerComponentAnalysisObject y) {
                            // Re-resolves the saved selection to the matching instance in the
                            // candidate list. If no candidate matches, Find yields null and that
                            // null is passed on.
                            y.UpdateAssociatedCloudManufacturerComponentObject(y.cloudManufacturerComponentObjects.Find(delegate (CloudManufacturerComponentObject z) {
                                long? componentID = z.ComponentID;
                                long? selectedComponentID = y.selectedCloudManufacturerComponentObject.ComponentID;
                                // Compares nullable IDs so that two nulls match while null and a
                                // value do not. For example, 42 matches 42 and null matches null,
                                // but null against 0 fails even though both GetValueOrDefault
                                // calls give 0.
                                return (componentID.GetValueOrDefault() == selectedComponentID.GetValueOrDefault()) && ((componentID != null) == (selectedComponentID != null));
                            }));
                        });
                        loadedModel.ConfigureSupplyChainInfoObjectsEnabledStatus();
                        // Initialise replaces ActiveExchangeRate with a lookup in a freshly
                        // fetched currency list, so the deserialised rate is kept aside first. USD
                        // is used when nothing was saved.
                        AlnevioExchangeRate savedExchangeRate = loadedModel.ActiveExchangeRate;
                        // This also resets BatchSize to 1, overwriting the value read from the
                        // file. Enabled suppliers stay as loaded because initSuppliers is false.
                        loadedModel.Initialise(1, (savedExchangeRate != null) ? savedExchangeRate.Acronym : "USD", "", false);
                        // If the fetched list lacks the saved acronym or could not be built, the
                        // lookup yields null and the saved rate is put back.
                        if ((loadedModel.ActiveExchangeRate == null) && (savedExchangeRate != null))
                        {
                            loadedModel.ActiveExchangeRate = savedExchangeRate;
                        }
                        loadedModel.InitialiseExchangeRateData(loadedModel.ActiveExchangeRate);
                        // Runs last, after enabled statuses and exchange rates are in place.
                        loadedModel.GetAllActiveSupplyChainOptionsObjects().ForEach(delegate (SupplyChainOptionsObject x) {
                            x.ConfigureOptimumSupplyChainOption();
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionData data = new ExceptionData {
                    exceptionCode = ExceptionCode.EXCEPTION_LOADING_DATA_MODEL,
                    associatedException = ex
                };
                ExceptionHandler.ReportSoftException(data);
            }
            return loadedModel;
        }

        /// <summary>
        /// Sets the batch size, loads the supported currencies from CloudAPILibrary and picks the
        /// one whose Acronym equals preferredCurrency, giving null if none does. Suppliers are
        /// touched only when initSuppliers is true.
        /// </summary>
        public void Initialise(int defaultBatchSize, string preferredCurrency, string supplierConfiguration, bool initSuppliers = false)
        {
            base.BatchSize = defaultBatchSize;
            CloudAPILibrary library = new CloudAPILibrary(true);
            base.ExchangeRates = AlnevioExchangeRate.CreateFromExchangeRateItem(library.GetSupportedCurrencies());
            if (base.ExchangeRates != null)
            {
                base.ActiveExchangeRate = base.ExchangeRates.Find(x => x.Acronym == preferredCurrency);
            }
            if (initSuppliers)
            {
                // Clearing first means a repeated call replaces the enabled suppliers rather than
                // adding duplicates.
                base.EnabledSuppliers.Clear();
                // An empty configuration enables every supported supplier. Otherwise the list
                // comes from the named configuration parameter.
                if (supplierConfiguration.ToStringEx() == string.Empty)
                {
                    base.EnabledSuppliers.AddRange(base.SupportedSuppliersNames);
                }
                else
                {
                    base.EnabledSuppliers.AddRange(CoreConfigurationManager.ReadListConfigParams(supplierConfiguration));
                }
            }
        }

        /// <summary>
        /// Makes sure the given rate appears in ExchangeRates, creating the list if needed. A rate
        /// is not added when one with the same CurrencyName is already there.
        /// </summary>
        private void InitialiseExchangeRateData(AlnevioExchangeRate alnevioExchangeRate)
        {
            if (base.ExchangeRates == null)
            {
                base.ExchangeRates = new List<AlnevioExchangeRate>();
                base.ExchangeRates.Add(alnevioExchangeRate);
            }
            else if (!base.ExchangeRates.Any<AlnevioExchangeRate>(x => x.CurrencyName == alnevioExchangeRate.CurrencyName))
            {
                base.ExchangeRates.Add(alnevioExchangeRate);
            }
        }

        /// <summary>
        /// Rebinds each analysis object from its old unique part to the current part with the same
        /// UniqueReference, using reference equality to find the object attached to the old part.
        /// When asked, it then prunes analysis objects that no longer fit.
        /// </summary>
        public void CreateGroupedComponentObjectsUpdateAnalysisObjects(bool removeNonMatchingAnalysisObjects = false)
        {
            List<CloudManufacturerComponentAnalysisObject> nonMatchingAnalysisObjects = new List<CloudManufacturerComponentAnalysisObject>();
            if (this.uniquePartItemObjects != null)
            {
                foreach (PartItemObject partItemObject in this.partItemObjects)
                {
                    PartItemObject existingPartItemObject = this.uniquePartItemObjects.Find(delegate (PartItemObject x) {
                        return x.UniqueReference == partItemObject.UniqueReference;
                    });
                    if (existingPartItemObject != null)
                    {
                        CloudManufacturerComponentAnalysisObject item = this.CloudManufacturerComponentAnalysisObjects.Find(x => x.AssociatedICommonPartData == existingPartItemObject);
                        if (item != null)
                        {
                            // An analysis object is queued for removal when its old part's
                            // ComponentHash or Quantity differs from the new part's. For example,
                            // a part whose quantity goes from 4 to 5 loses its analysis. The
                            // object is still rebound below either way.
                            if ((removeNonMatchingAnalysisObjects && (item.AssociatedICommonPartData != null)) && ((item.AssociatedICommonPartData.ComponentHash != partItemObject.ComponentHash) || (item.AssociatedICommonPartData.Quantity.Value != partItemObject.Quantity.Value)))
                            {
                                nonMatchingAnalysisObjects.Add(item);
                            }
                            item.AssociatedICommonPartData = partItemObject;
                        }
                    }
                }
            }
            if (removeNonMatchingAnalysisObjects)
            {
                if (nonMatchingAnalysisObjects.Count > 0)
                {
                    this.CloudManufacturerComponentAnalysisObjects.RemoveIfExists<CloudManufacturerComponentAnalysisObject>(nonMatchingAnalysisObjects);
                }
                // Next, it drops analysis objects whose associatedGroupedDesComponentObject is not
                // in the current part list, and then those with none at all.
                this.CloudManufacturerComponentAnalysisObjects.RemoveIfExists<CloudManufacturerComponentAnalysisObject>((from x in this.CloudManufacturerComponentAnalysisObjects
                    where (x.associatedGroupedDesComponentObject != null) && !this.partItemObjects.Contains<ICommonPartData>(x.associatedGroupedDesComponentObject)
                    select x).ToList<CloudManufacturerComponentAnalysisObject>());
                this.CloudManufacturerComponentAnalysisObjects.RemoveIfExists<CloudManufacturerComponentAnalysisObject>((from x in this.CloudManufacturerComponentAnalysisObjects
                    where x.associatedGroupedDesComponentObject == null
                    select x).ToList<CloudManufacturerComponentAnalysisObject>());
            }
            // Assigns the same list instance rather than a copy, so later changes to
            // partItemObjects also show through uniquePartItemObjects.
            this.uniquePartItemObjects = this.partItemObjects;
        }

        /// <summary>
        /// Only the first analysis object's attributes are checked, then only the first part's.
        /// Contains matches the text anywhere in the name, not just at the start. The result maps
        /// attributeName to attributeFriendlyName, and a repeated attributeName in the chosen list
        /// makes ToDictionary throw.
        /// </summary>
        protected override Dictionary<string, string> ExtractAttributeDetailsFromAttributeData(string attributeNamePrefix)
        {
            if ((this.CloudManufacturerComponentAnalysisObjects.Count > 0) && this.CloudManufacturerComponentAnalysisObjects.First<CloudManufacturerComponentAnalysisObject>().attributeData.Any<QuarkObject>(x => x.attributeName.Contains(attributeNamePrefix)))
            {
                return (from x in this.CloudManufacturerComponentAnalysisObjects.First<CloudManufacturerComponentAnalysisObject>().attributeData
                    where x.attributeName.Contains(attributeNamePrefix)
                    select x).ToDictionary<QuarkObject, string, string>(x => x.attributeName, y => y.attributeFriendlyName);
            }
            if ((this.partItemObjects.Count > 0) && this.partItemObjects.First<PartItemObject>().attributeData.Any<QuarkObject>(x => x.attributeName.Contains(attributeNamePrefix)))
            {
                return (from x in this.partItemObjects.First<PartItemObject>().attributeData
                    where x.attributeName.Contains(attributeNamePrefix)
                    select x).ToDictionary<QuarkObject, string, string>(x => x.attributeName, y => y.attributeFriendlyName);
            }
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// Copies the unique parts and removes those already referenced by an analysis object. The
        /// copy keeps uniquePartItemObjects itself untouched, leaving just the parts not yet
        /// analysed.
        /// </summary>
        public List<PartItemObject> GetUniqueComponentObjectsPendingAnalysis()
        {
            List<PartItemObject> list = new List<PartItemObject>();
            list.AddRange(this.uniquePartItemObjects);
            list.RemoveIfExists<PartItemObject>(this.CloudManufacturerComponentAnalysisObjects.Select<CloudManufacturerComponentAnalysisObject, ICommonPartData>(x => x.associatedGroupedDesComponentObject).ToList<ICommonPartData>());
            return list;
        }
    }
}
