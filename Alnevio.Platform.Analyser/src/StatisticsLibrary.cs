/*
 * Fills the analysis summary object of an ICommonPartModel with figures derived from the model.
 * These are total and unit cost, supply-chain coverage, a lifecycle pie chart, a supplier-source
 * pie chart, component counts and, optionally, a unit-cost curve across batch sizes.
 * UpdateSummaryData stores the model in a field that every calculation reads, so it has to run
 * before CalculateCostingSummary is called on its own. Total cost is computed before unit cost,
 * because unit cost divides the stored TotalCost.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Altium.Sdk;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.WebServer.SYMENIA.LanteTix;

using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;

namespace Alnevio.Platform.Analyser
{
    public class StatisticsLibrary {

        /// <summary>
        /// Set by UpdateSummaryData and read by every Calculate method.
        /// </summary>
        private ICommonPartModel                                commonPartModel;
        /// <summary>
        /// These quantities, in ascending order, are the points of the unit-cost-versus-quantity
        /// chart. They must stay distinct because each one becomes a dictionary key.
        /// </summary>
        readonly List<int>                                      batchSizesForCostingSummary = new List<int>{1, 10, 100, 1000, 10000};

        /// <summary>
        /// Any exception is reported as a soft exception and not rethrown. Calculations after the
        /// failing one are then skipped, and the summary keeps a mix of new and earlier values.
        /// </summary>
        public void UpdateSummaryData(ICommonPartModel initICommonPartModel, bool updateCostingSumamary = false) {
            try {
                commonPartModel                     = initICommonPartModel;
                
                // The costing summary runs first and puts the model's BatchSize back afterwards.
                // The following total cost is then computed for the real batch size, without
                // auto-selecting suppliers.
                if(updateCostingSumamary)
                    CalculateCostingSummary();

                CalculateTotalCost();
                CalculateUnitCost();
                CalculateCoverage();
                CalculateLifecycleStatistics();
                CalculateSupplierSourceStatistics();
                CalculateComponentTotals();
            }
            catch(System.Exception ex) {
                ExceptionHandler.ReportSoftException(new ExceptionData {
                    exceptionCode                   = ExceptionCode.EXCEPTION_UPDATING_SUMMARY_DATA,
                    associatedException             = ex
                });
            }
        }

        /// <summary>
        /// Leaves UnitCost unchanged when TotalCost is null. For example, a TotalCost of 250 with a
        /// BatchSize of 100 gives a UnitCost of 2.5.
        /// </summary>
        private void CalculateUnitCost() {
            if(commonPartModel.AssociatedAnalysisSummaryObject.TotalCost != null)
                commonPartModel.AssociatedAnalysisSummaryObject.UnitCost = 
                    commonPartModel.AssociatedAnalysisSummaryObject.TotalCost / 
                    ((decimal)commonPartModel.BatchSize);
        }

        /// <summary>
        /// Without an active exchange rate the total stays 0 and is still written, so UnitCost then
        /// becomes 0 too. The exchange rate's acronym is passed as the currency for the
        /// supply-chain total.
        /// </summary>
        private void CalculateTotalCost(bool autoSelectOptimalSupplyChainInfoObect = false) {
            List<SupplyChainOptionsObject> supplyChainOptions   = commonPartModel.GetAllActiveSupplyChainOptionsObjects();
            decimal                        totalCost            = 0.0m;
            //
            if(commonPartModel.ActiveExchangeRate != null)
                totalCost                      += SupplyChainLibrary.CalculateTotalCost(supplyChainOptions, commonPartModel.ActiveExchangeRate.Acronym, autoSelectOptimalSupplyChainInfoObect);
            commonPartModel.AssociatedAnalysisSummaryObject.TotalCost   = totalCost;
        }

        /// <summary>
        /// Coverage is the number of active supply chains as a percentage of the analysis objects.
        /// For example, 30 active chains over 40 objects gives 75. With no analysis objects the
        /// previous Coverage value is left untouched instead of dividing by zero.
        /// </summary>
        private void CalculateCoverage() {
            List<SupplyChainOptionsObject>  supplyChainOptions  = commonPartModel.GetAllActiveSupplyChainOptionsObjects();
            List<SupplyChainInfoObject>     activeSupplyChains  = commonPartModel.GetAllActiveSupplyChainInfoObjects(supplyChainOptions, null);
            //
            if(commonPartModel.CloudManufacturerComponentAnalysisObjects.Count > 0)
                commonPartModel.AssociatedAnalysisSummaryObject.Coverage    = ((decimal)activeSupplyChains.Count) / ((decimal)commonPartModel.CloudManufacturerComponentAnalysisObjects.Count) * 100.0m;
        }

        /// <summary>
        /// TotalComponents counts every part object, and UniqueComponents counts the separate
        /// unique list.
        /// </summary>
        private void CalculateComponentTotals() {
            commonPartModel.AssociatedAnalysisSummaryObject.TotalComponents     = commonPartModel.PartObjects.Count;
            commonPartModel.AssociatedAnalysisSummaryObject.UniqueComponents    = commonPartModel.UniquePartObjects.Count;
        }

        /// <summary>
        /// Only analysis objects with a selected component are counted. Lifecycle keys 1 or 2 count
        /// as New/Volume, 3 as NRND, and 4 or 5 as EOL/Obsolete. Unknown is the remainder of all
        /// selected components, so it includes both other key values and components with no
        /// lifecycle key. For example, 10 selected components with 4 new, 2 NRND and 1 EOL give 3
        /// unknown.
        /// </summary>
        private void CalculateLifecycleStatistics() {
            List<CloudManufacturerComponentAnalysisObject>  cloudManufacturerComponentAnalysisObjectsTrue 
                                                            = 
                                                                commonPartModel
                                                                .CloudManufacturerComponentAnalysisObjects
                                                                .Where(x => x.SelectedCloudManufacturerComponentObject != null)
                                                                .ToList()
                                                                .Where(x => x.SelectedCloudManufacturerComponentObject.LifecyclePK.HasValue)
                                                                .ToList();
            //
            int                                             newTotal            = 
                                                                cloudManufacturerComponentAnalysisObjectsTrue
                                                                .Where(x => x.SelectedCloudManufacturerComponentObject.LifecyclePK == 1 || x.SelectedCloudManufacturerComponentObject.LifecyclePK == 2) //also "Sampling" which has a value of 2
                                                                .ToList()
                                                                .Count;
            //
            int                                             nrndTotal           = 
                                                                cloudManufacturerComponentAnalysisObjectsTrue
                                                                .Where(x => x.SelectedCloudManufacturerComponentObject.LifecyclePK == 3)
                                                                .ToList()
                                                                .Count;
            //
            int                                             eolObsolete         = 
                                                                cloudManufacturerComponentAnalysisObjectsTrue
                                                                .Where(x => x.SelectedCloudManufacturerComponentObject.LifecyclePK == 4 || x.SelectedCloudManufacturerComponentObject.LifecyclePK == 5) //also "Last Time Buy" which has a value of 5
                                                                .ToList()
                                                                .Count;
            //
            int                                             unknownTotal        = commonPartModel
                                                                .CloudManufacturerComponentAnalysisObjects
                                                                .Where(x => x.SelectedCloudManufacturerComponentObject != null)
                                                                .ToList()
                                                                .Count - (newTotal + nrndTotal + eolObsolete);
            //
            commonPartModel.AssociatedAnalysisSummaryObject.LifecycleSummary            = new PieChartDataObject();
            // A fresh pie object is created just above, so these four fixed labels are added to an
            // empty series, and every category appears even with a count of zero.
            commonPartModel.AssociatedAnalysisSummaryObject.LifecycleSummary.dataSeries.Add("New/Volume"    , newTotal);
            commonPartModel.AssociatedAnalysisSummaryObject.LifecycleSummary.dataSeries.Add("NRND"          , nrndTotal);
            commonPartModel.AssociatedAnalysisSummaryObject.LifecycleSummary.dataSeries.Add("EOL/Obsolete"  , eolObsolete);
            commonPartModel.AssociatedAnalysisSummaryObject.LifecycleSummary.dataSeries.Add("Unknown"       , unknownTotal);
        }

        /// <summary>
        /// Creates a new pie object on every call, so earlier sources do not linger.
        /// </summary>
        private void CalculateSupplierSourceStatistics() {
            Dictionary<string, int> sourceOptions = commonPartModel.GetSupplierSourceStatistics();
            commonPartModel.AssociatedAnalysisSummaryObject.SupplierSourceSummary = new PieChartDataObject();
            //
            foreach(var option in sourceOptions) {
                // Sources with a zero count are left out, so the pie has no empty slices.
                if(option.Value > 0)
                    commonPartModel.AssociatedAnalysisSummaryObject.SupplierSourceSummary.dataSeries.Add(option.Key, option.Value);
            }
        }

        /// <summary>
        /// External update events are suspended on the summary and on every analysis object. The
        /// batch size and costs are changed over and over while the curve is built, and the
        /// suspension keeps those interim changes from propagating. Each batch size recomputes the
        /// total cost with the optimal supply chain auto-selected, then the unit cost, and records
        /// that unit cost.
        /// </summary>
        public void CalculateCostingSummary() {
            commonPartModel.AssociatedAnalysisSummaryObject.SuspendExternalUpdateEvents();
            //
            commonPartModel.CloudManufacturerComponentAnalysisObjects.ForEach(x => { 
                x.SuspendExternalUpdateEvents(); 
            });
            //
            commonPartModel.AssociatedAnalysisSummaryObject.UnitCostVsQuantity              = new BarChartDataObject();
            //
            int                                                                     tempBatchSize       = commonPartModel.BatchSize;
            // The SortedDictionary keeps the chart points in ascending quantity order. Add would
            // throw on a repeated batch size.
            SortedDictionary<int, decimal>                                          resultsDictionary   = new SortedDictionary<int, decimal>();
            //
            foreach(int batchSize in batchSizesForCostingSummary) {
                commonPartModel.BatchSize                                           = batchSize;
                CalculateTotalCost(autoSelectOptimalSupplyChainInfoObect: true);
                CalculateUnitCost();
                // UnitCost.Value is safe to read here, because CalculateTotalCost has just set a
                // non-null TotalCost, which makes CalculateUnitCost assign UnitCost.
                resultsDictionary.Add(batchSize, commonPartModel.AssociatedAnalysisSummaryObject.UnitCost.Value);
            }
            //
            Alnevio.Platform.Core.CoreExtensions.AddUnique(commonPartModel.AssociatedAnalysisSummaryObject.UnitCostVsQuantity.dataSeries, "Unit Cost vs. Quantity", resultsDictionary, false);
            // Restores the caller's batch size so the model is left as it was before the sweep.
            commonPartModel.BatchSize                                                       = tempBatchSize;
            //
            commonPartModel.CloudManufacturerComponentAnalysisObjects.ForEach(x => { 
                // Events are resumed on the analysis objects first and on the summary last, the
                // reverse of the order in which they were suspended.
                x.ResumeExternalUpdateEvents(); 
            });
            commonPartModel.AssociatedAnalysisSummaryObject.ResumeExternalUpdateEvents();
        }
    }
}
