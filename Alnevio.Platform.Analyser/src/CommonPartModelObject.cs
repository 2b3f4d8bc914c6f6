/*
 * Holds a list of component analysis objects, each with candidate manufacturer components that own
 * supply-chain options, along with the batch size, exchange rate and enabled suppliers those
 * options depend on. Setting BatchSize or ActiveExchangeRate pushes both shared values into every
 * options object, re-picks the optimum option for each selected component and then notifies them.
 * UpdateEnabledSuppliers applies the supplier list to every options object before the same
 * refresh. Query methods filter or sort the component list, or gather the active info object of
 * each selected component, for example to count them per supplier. Name and key lookups read
 * renditions whose attribute name contains a prefix and fall back to an overridable extractor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Resources;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;


namespace Alnevio.Platform.Analyser
{
    public class CommonPartModelObject
    {
        /// <summary>
        /// Renditions mapped to their validators. Only the CMCAO dictionary feeds the name and key
        /// lookups below, through its keys' attributeName and friendlyAttributeName; the SCOO and
        /// CO dictionaries are only exposed through their properties.
        /// </summary>
        protected Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPairCMCAO =
            new Dictionary<DataSourceRendition, DataSourceValidator>();

        protected Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPairSCOO =
            new Dictionary<DataSourceRendition, DataSourceValidator>();

        protected Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPairCO =
            new Dictionary<DataSourceRendition, DataSourceValidator>();


        /// <summary>
        /// Starts at 1 and is copied into each options object's BatchQuantity by
        /// AllSupplyChainOptionsExternalUpdate.
        /// </summary>
        int batchSize = 1;

        List<CloudManufacturerComponentAnalysisObject> cloudManufacturerComponentAnalysisObjects = new List<CloudManufacturerComponentAnalysisObject>();
        List<string> enabledSuppliers = new List<string>();
        List<string> apiSupportedSuppliers = new List<string>();
        List<AlnevioExchangeRate> supportedCurrencies;
        
        AnalysisSummaryObject analysisSummaryObject = new AnalysisSummaryObject();
        AlnevioExchangeRate exchangeRate;
        

        /// <summary>
        /// Change it through IsModified so that OnModelModifiedEvent fires.
        /// </summary>
        bool isModified =  false;

        public CommonPartModelObject()
        {

        }


        /// <summary>
        /// The list is cleared and refilled in place rather than replaced, so references taken from
        /// EnabledSuppliers stay current. A null argument makes AddRange throw after Clear has
        /// already emptied the list.
        /// </summary>
        public void UpdateEnabledSuppliers(List<string>  suppliers)
        {
            enabledSuppliers.Clear();
            enabledSuppliers.AddRange(suppliers);
            ConfigureSupplyChainInfoObjectsEnabledStatus();
            IsModified = true;
        }

        /// <summary>
        /// Batch size and rate are assigned to the options of every candidate component, not just
        /// the selected ones, before the refresh and the notifications run, so both see the new
        /// values.
        /// </summary>
        public void AllSupplyChainOptionsExternalUpdate()
        {
            var allSCOOs = GetAllSupplyChainOptionsObjects();

            allSCOOs.ForEach(x => x.BatchQuantity = batchSize);
            allSCOOs.ForEach(x => x.exchangeRate = exchangeRate);

            RefreshSupplyChainInfoObjects();
            allSCOOs.ForEach(x => x.OnExternalUpdate());
        }

        /// <summary>
        /// Covers every candidate component's options, then refreshes only the selected ones.
        /// </summary>
        public void ConfigureSupplyChainInfoObjectsEnabledStatus()
        {
            GetAllSupplyChainOptionsObjects().ForEach(x => x.ConfigureSupplyChainInfoObjects(enabledSuppliers));
            RefreshSupplyChainInfoObjects();
        }

        // Allows SCOObject to update SCIObjects based on:
        //    * new data supplied to activeDesignObject
        //    * new data received from Cloud matching ccomponent (statuses)
        // This can't be managed inse the SCOObject because collections & trust boundaries
        // are better managed from top to bottom
        private void RefreshSupplyChainInfoObjects()
        {
            // Analysis objects with no selected component are skipped; their candidates keep their
            // current optimum choice.
            foreach (var ccao in CloudManufacturerComponentAnalysisObjects)
            {
                if (ccao.SelectedCloudManufacturerComponentObject != null)
                {
                    ccao.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.ConfigureOptimumSupplyChainOption();
                    ccao.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.
                        GetSupplyChainInfoObjects().ForEach(x => x.OnExternalUpdate());
                }
            }
        }


        #region Filtering

        /// <summary>
        /// The base version returns a new empty list on every call; being virtual, a derived class
        /// can supply the real parts. XmlIgnore keeps it out of saved files.
        /// </summary>
        [XmlIgnore]
        public virtual List<ICommonPartData> PartObjects
        {
            get
            {
                return new List<ICommonPartData>();
            }
        }

        [XmlIgnore]
        public virtual List<ICommonPartData> UniquePartObjects
        {
            get
            {
                return new List<ICommonPartData>();
            }
        }
        #endregion
        /// <summary>
        /// XmlSerializer also calls this setter when loading, which runs the whole update cascade
        /// on whatever components are present at that point.
        /// </summary>
        [XmlElement("BatchSize")]
        public int BatchSize
        {
            get
            {
                return batchSize;
            }
            set
            {
                batchSize = value;
                AllSupplyChainOptionsExternalUpdate();
            }
        }
       
       

        /// <summary>
        /// "price" keeps only analysis objects whose selected component has an active info object
        /// with a UnitPrice, and sorts them by TotalPrice from highest to lowest. With five such
        /// objects and resultLimit 3, the three highest totals are returned. "nosolution" returns
        /// those with no selected component. Any other filter returns the live list itself, so
        /// callers that modify it modify the model.
        /// </summary>
        public List<CloudManufacturerComponentAnalysisObject> GetCloudManufacturerComponentAnalysisObjects(string filter = null, int? resultLimit = null)
        {
            if (filter.ToStringEx() == "price")
            {
                List<CloudManufacturerComponentAnalysisObject> sortedList = new List<CloudManufacturerComponentAnalysisObject>();
                foreach (var cmcao in CloudManufacturerComponentAnalysisObjects)
                {
                    if (cmcao.SelectedCloudManufacturerComponentObject != null)
                    {
                        var sci = cmcao.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();
                        if (sci != null)
                            if (sci.UnitPrice.HasValue)
                                sortedList.AddUnique(cmcao);
                    }
                }

                // A null limit means all matches; a negative limit makes Take return an empty
                // list.
                if (resultLimit == null)
                    resultLimit = sortedList.Count;
                return sortedList.OrderByDescending(x => x.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.
                                                         GetActiveSupplyChainInfoObject().TotalPrice.Value).Take(resultLimit.Value).ToList();
            }
            else if (filter.ToStringEx() == "nosolution")
                return CloudManufacturerComponentAnalysisObjects.Where(x => x.SelectedCloudManufacturerComponentObject == null).ToList();
            else
                return CloudManufacturerComponentAnalysisObjects;

        }

        /// <summary>
        /// Builds one entry per supported supplier name, counting the active info objects from that
        /// supplier. For example, three selected components with two active infos from supplier A
        /// give A → 2. Supplier names must be distinct, because Dictionary.Add throws on a repeated
        /// key.
        /// </summary>
        public Dictionary<string, int> GetSupplierSourceStatistics()
        {
            var result = new Dictionary<string,int>();
            var sCOos = GetAllActiveSupplyChainOptionsObjects();
            foreach (var supName in SupportedSuppliersNames)
            {
                result.Add(supName, GetAllActiveSupplyChainInfoObjects(sCOos, supName).Count);
            }
            return result;

        }

        /// <summary>
        /// Returns one options object per analysis object that has a selected component, in list
        /// order.
        /// </summary>
        public List<SupplyChainOptionsObject> GetAllActiveSupplyChainOptionsObjects()
        {
            var result = new List<SupplyChainOptionsObject>();
            foreach (var cmcao in CloudManufacturerComponentAnalysisObjects)
            {
                if (cmcao.SelectedCloudManufacturerComponentObject != null)
                    result.Add(cmcao.SelectedCloudManufacturerComponentObject.supplyChainOptionsObject);
            }
            return result;
        }

        /// <summary>
        /// Gathers the options of every candidate component across all analysis objects, dropping
        /// candidates whose options object is null.
        /// </summary>
        private List<SupplyChainOptionsObject> GetAllSupplyChainOptionsObjects()
        {
            var result = new List<SupplyChainOptionsObject>();
            foreach (var cmcao in CloudManufacturerComponentAnalysisObjects)
            {
                var options = cmcao.cloudManufacturerComponentObjects.Select(x => x.supplyChainOptionsObject).Where(y => y != null).ToList();
                result.AddRange(options);
            }
            return result;
        }

        /// <summary>
        /// A null filter returns every active info object; otherwise supplier names are compared
        /// after lower-casing both sides, so matching ignores case.
        /// </summary>
        public List<SupplyChainInfoObject> GetAllActiveSupplyChainInfoObjects(List<SupplyChainOptionsObject> supplyChainOptionsObjects, string supplierFilter = null)
        {
            var result = new List<SupplyChainInfoObject>();
            foreach (var scoo in supplyChainOptionsObjects)
            {
                var sci = scoo.GetActiveSupplyChainInfoObject();
                if (sci != null)
                {
                    if (supplierFilter == null)
                        result.Add(sci);
                    else if (sci.SupplierName.ToLower() == supplierFilter.ToLower())
                        result.Add(sci);
                }
            }
            return result;
        }

    

        /// <summary>
        /// The serialised form of the rate. Its setter only stores the value, so loading a file
        /// does not trigger the update cascade.
        /// </summary>
        [XmlElement("ExchangeRateObject")]
        public AlnevioExchangeRate ExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
            }
        }

        /// <summary>
        /// Use this setter for runtime changes. It shares the same field as ExchangeRate but also
        /// updates every options object and marks the model modified.
        /// </summary>
        [XmlIgnore]
        public AlnevioExchangeRate ActiveExchangeRate
        {
            get
            {
                return exchangeRate;
            }
            set
            {
                exchangeRate = value;
                AllSupplyChainOptionsExternalUpdate();
                IsModified = true;
            }
        }


        /// <summary>
        /// Getter only. XmlSerializer fills the existing list through the getter when loading, and
        /// the same applies to EnabledSuppliers.
        /// </summary>
        [XmlArray("CloudManufacturerComponentAnalysisObjects"), XmlArrayItem("CloudManufacturerComponentAnalysisObject")]
        public List<CloudManufacturerComponentAnalysisObject> CloudManufacturerComponentAnalysisObjects
        {
            get
            {
                return cloudManufacturerComponentAnalysisObjects;
            }
        }

        [XmlArray("EnabledSuppliers"), XmlArrayItem("EnabledSupplier")]
        public List<string> EnabledSuppliers
        {
            get
            {
                return enabledSuppliers;
            }
        }

        /// <summary>
        /// Not marked XmlIgnore, so it is saved under its property name. SupportedSuppliersNames
        /// falls back to it when no supplier renditions are found.
        /// </summary>
        public List<string> ApiSupportedSuppliers
        {
            get
            {
                return apiSupportedSuppliers;
            }
            set
            {
                apiSupportedSuppliers = value;
            }
        }

       

        /// <summary>
        /// Stays null until assigned.
        /// </summary>
        [XmlIgnore]
        public List<AlnevioExchangeRate> ExchangeRates
        {
            get
            {
                return supportedCurrencies;
            }
            set
            {
                supportedCurrencies = value;
            }
        }

   

        [XmlIgnore]
        public AnalysisSummaryObject AssociatedAnalysisSummaryObject
        {
            get
            {
                return analysisSummaryObject;
            }
        }

        [XmlIgnore]
        public Dictionary<DataSourceRendition, DataSourceValidator> DataSourceRenditionValidatorPairCMCAO
        {
            get
            {
                return dataSourceRenditionValidatorPairCMCAO;
            }
            set
            {
                dataSourceRenditionValidatorPairCMCAO = value;
            }
        }

        [XmlIgnore]
        public Dictionary<DataSourceRendition, DataSourceValidator> DataSourceRenditionValidatorPairCO
        {
            get
            {
                return dataSourceRenditionValidatorPairCO;
            }
            set
            {
                dataSourceRenditionValidatorPairCO = value;
            }
        }

        [XmlIgnore]
        public Dictionary<DataSourceRendition, DataSourceValidator> DataSourceRenditionValidatorPairSCOO
        {
            get
            {
                return dataSourceRenditionValidatorPairSCOO;
            }
            set
            {
                dataSourceRenditionValidatorPairSCOO = value;
            }
        }


        [XmlIgnore]
        public List<DataSourceRendition> DynamicDataSourceRenditionCMCAO
        {
            get
            {
                return dataSourceRenditionValidatorPairCMCAO.Keys.ToList();
            }
        }

        [XmlIgnore]
        public List<DataSourceValidator> DynamicDataSourceValidatorCMCAO
        {
            get
            {
                return dataSourceRenditionValidatorPairCMCAO.Values.ToList();
            }
        }

       

        [XmlIgnore]
        public List<DataSourceRendition> DynamicDataSourceRenditionCO
        {
            get
            {
                return dataSourceRenditionValidatorPairCO.Keys.ToList();
            }
        }

        [XmlIgnore]
        public List<DataSourceValidator> DynamicDataSourceValidatorCO
        {
            get
            {
                return dataSourceRenditionValidatorPairCO.Values.ToList();
            }
        }

      

        [XmlIgnore]
        public List<DataSourceRendition> DynamicDataSourceRenditionSCOO
        {
            get
            {
                return dataSourceRenditionValidatorPairSCOO.Keys.ToList();
            }
        }

        [XmlIgnore]
        public List<DataSourceValidator> DynamicDataSourceValidatorSCOO
        {
            get
            {
                return dataSourceRenditionValidatorPairSCOO.Values.ToList();
            }
        }

      

        /// <summary>
        /// Prefers the friendly names of supply-chain renditions, then the extractor's result. Only
        /// when both are empty does it return a copy of ApiSupportedSuppliers.
        /// </summary>
        [XmlIgnore]
        public List<string> SupportedSuppliersNames
        {
            get
            {
                var supNames = SupportedSuppliersNamesAndKeys("cmcao_SupplyChainParam");
                if (supNames.Count == 0)
                    return apiSupportedSuppliers.ToList();
                else
                    return supNames.Values.ToList();
            }
        }

        /// <summary>
        /// The event fires on every assignment of true, even when the value is already true.
        /// Assigning false never fires it, and with no subscriber nothing happens.
        /// </summary>
        [XmlIgnore]
        public bool IsModified
        {
            get
            {
                return isModified;
            }
            set
            {
                isModified = value;
                if (isModified)
                {
                    if (OnModelModifiedEvent != null)
                        OnModelModifiedEvent();
                }
            }
        }

        [XmlIgnore]
        public List<string> AllDesignParameterNames
        {
            get
            {
                return AllDesignParameterNamesAndKeys("cmcao_DesignParam").Values.ToList();
            }
        }

        [XmlIgnore]
        public List<string> AllDesignParameterNamesExAlnevio
        {
            get
            {
                // Except works as a set operation, so it also drops duplicate names as well as the
                // two excluded ones.
                return AllDesignParameterNamesAndKeys("cmcao_DesignParam").Values.ToList().Except(new List<string> { "AlnevioID", "AlnevioCategory" }).ToList();
            }
        }

        [XmlIgnore]
        public List<string> NormalisedParametricParameterNames
        {
            get
            {
                return NormalisedParametricParameterNamesAndKeys("cmcao_ParamtericParam").Values.ToList();
            }
        }

        /// <summary>
        /// The prefix is matched as a case-sensitive substring anywhere in attributeName, so
        /// "cmcao_DesignParam_X" matches. Each access to DynamicDataSourceRenditionCMCAO builds a
        /// fresh list. ToDictionary throws if two matching renditions share an attributeName.
        /// </summary>
        public Dictionary<string,string> AllDesignParameterNamesAndKeys(string prefix = "cmcao_DesignParam")
        {   
            if (DynamicDataSourceRenditionCMCAO.Any(x => x.attributeName.Contains(prefix)))
                return DynamicDataSourceRenditionCMCAO.Where(x => x.attributeName.Contains(prefix)).ToDictionary(x => x.attributeName, y => y.friendlyAttributeName);
            return ExtractAttributeDetailsFromAttributeData(prefix);
        }


        public Dictionary<string, string> NormalisedParametricParameterNamesAndKeys(string prefix = "cmcao_ParamtericParam")
        {
            if (DynamicDataSourceRenditionCMCAO.Any(x => x.attributeName.Contains(prefix)))
                return DynamicDataSourceRenditionCMCAO.Where(x => x.attributeName.Contains(prefix)).ToDictionary(x => x.attributeName, y => y.friendlyAttributeName);
            return ExtractAttributeDetailsFromAttributeData(prefix);
        }

        /// <summary>
        /// Works like the two lookups above but filters in a single pass, then falls back to the
        /// extractor when nothing matches.
        /// </summary>
        public Dictionary<string, string> SupportedSuppliersNamesAndKeys(string prefix = "cmcao_SupplyChainParam")
        {
            var dict = DynamicDataSourceRenditionCMCAO.Where(x => x.attributeName.Contains(prefix)).ToDictionary(x => x.attributeName, y => y.friendlyAttributeName);
            if (dict.Count == 0)
                dict = ExtractAttributeDetailsFromAttributeData(prefix);
            return dict;
        }


        /// <summary>
        /// The base version always yields an empty dictionary, so without an override the lookups
        /// depend solely on the CMCAO renditions.
        /// </summary>
        protected virtual Dictionary<string, string> ExtractAttributeDetailsFromAttributeData(string attributeNamePrefix)
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// A public field, not a property, excluded from serialisation. It is invoked only by the
        /// IsModified setter.
        /// </summary>
        [XmlIgnore]
        public System.Action OnModelModifiedEvent;
    }
}
