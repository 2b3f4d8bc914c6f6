/*
 * Declares the model that owns a design's part records, the cloud analysis objects built for them
 * and their supply-chain options. It also holds the currency and supplier settings shared across
 * the analysis. It keeps three data source dictionaries, one for each object kind: CMCAO for
 * component analysis objects, CO for part records and SCOO for supply-chain option objects. The
 * implementing class fills them in its constructor and reconfigures them after loading.
 */
namespace Alnevio.Platform.Analyser
{
    using Alnevio.Platform.Cloud;
    using Alnevio.Platform.Core;
    using System.Collections.Generic;

    public interface ICommonPartModel
    {
        void ConfigureSupplyChainInfoObjectsEnabledStatus();
        /// <summary>
        /// supplierFilter is optional and defaults to null when a caller omits it.
        /// </summary>
        List<SupplyChainInfoObject> GetAllActiveSupplyChainInfoObjects(List<SupplyChainOptionsObject> supplyChainOptionsObjects, string supplierFilter = null);
        List<SupplyChainOptionsObject> GetAllActiveSupplyChainOptionsObjects();
        Dictionary<string, int> GetSupplierSourceStatistics();
        void UpdateEnabledSuppliers(List<string> suppliers);

        List<string> AllDesignParameterNames { get; }

        AlnevioExchangeRate ActiveExchangeRate { get; set; }

        AnalysisSummaryObject AssociatedAnalysisSummaryObject { get; }

        int BatchSize { get; set; }

        List<CloudManufacturerComponentAnalysisObject> CloudManufacturerComponentAnalysisObjects { get; }

        Dictionary<DataSourceRendition, DataSourceValidator> DataSourceRenditionValidatorPairCMCAO { get; }

        Dictionary<DataSourceRendition, DataSourceValidator> DataSourceRenditionValidatorPairCO { get; }

        /// <summary>
        /// Unlike the CMCAO and CO dictionaries, this one has a setter, so the SCOO dictionary can
        /// be swapped as a whole.
        /// </summary>
        Dictionary<DataSourceRendition, DataSourceValidator> DataSourceRenditionValidatorPairSCOO { get; set; }

        List<DataSourceRendition> DynamicDataSourceRenditionCMCAO { get; }

        List<DataSourceRendition> DynamicDataSourceRenditionSCOO { get; }

        List<string> EnabledSuppliers { get; }

        List<AlnevioExchangeRate> ExchangeRates { get; set; }

        /// <summary>
        /// The XML-backed implementation clears this flag after a successful save, and only then.
        /// </summary>
        bool IsModified { get; set; }

        List<string> NormalisedParametricParameterNames { get; }

        List<ICommonPartData> PartObjects { get; }

        /// <summary>
        /// In the XML-backed implementation, this ends up as the same list instance as PartObjects
        /// once grouping has run.
        /// </summary>
        List<ICommonPartData> UniquePartObjects { get; }

        List<string> SupportedSuppliersNames { get; }
    }
}
