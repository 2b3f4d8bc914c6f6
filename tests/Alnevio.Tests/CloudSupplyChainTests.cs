using System.Collections.Generic;
using System.Linq;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.Platform.Cloud;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// Cloud supply chain rules: prices converted with the exchange rates, the price break and stock that fit the
    /// ordered quantity, and the supply option chosen as the lowest price.
    /// </summary>
    [Collection("Cloud")]
    public class CloudSupplyChainTests
    {
        /// <summary>
        /// Rates per common base, as the web API sends them (units of the currency per base unit).
        /// </summary>
        static void UseExchangeRates()
        {
            EnumerationLibrary.SupportedCurrencies = AlnevioExchangeRate.CreateFromExchangeRateItem(new List<ExchangeRateItem>
            {
                new ExchangeRateItem { CurrencyName = "US Dollar", Acronym = "USD", ExchangeRate = 1.0m },
                new ExchangeRateItem { CurrencyName = "Euro", Acronym = "EUR", ExchangeRate = 0.8m },
                new ExchangeRateItem { CurrencyName = "Unrated", Acronym = "XXX", ExchangeRate = 0.0m }
            });
        }

        /// <summary>
        /// The options of one design line (25 per board, 4 boards: 100 parts) priced in USD, with an offer column per
        /// supplier, joined as the BOM analysis joins them.
        /// </summary>
        static SupplyChainOptionsObject CreateOptions(params SupplierComponent[] offers)
        {
            UseExchangeRates();
            var pair = SupplyChainOptionsObject.CreateBaseDataSourceRenditionValidationPair();
            List<string> suppliers = offers.Select(x => x.SupplierName).Distinct().ToList();
            SupplyChainOptionsObject.ConfigureSupplierDataSources(pair, null, suppliers);
            var options = new SupplyChainOptionsObject(null, pair, EnumerationLibrary.SupportedCurrencies.Find(x => x.Acronym == "USD"), 4, 25m);

            var response = new GetSupplierComponentsByManufacturerComponentIdsForAltiumResponse();
            response.AddRange(offers);
            foreach (CloudSupplierComponentObject supplierComponent in CloudSupplierComponentObject.CreateCloudSupplierComponentObjects(response))
            {
                options.RegisterSupplyChainInfoObject(supplierComponent.SupplierName, new SupplyChainInfoObject(options, supplierComponent, supplierComponent.PriceData, supplierComponent.StockData));
            }
            options.ConfigureSupplyChainInfoObjects(suppliers);
            options.ConfigureOptimumSupplyChainOption();
            return options;
        }

        static SupplierComponent Offer(string supplier, string partNumber, string currency, decimal stock, params (int quantity, decimal price)[] breaks)
        {
            var offer = new SupplierComponent { ManufacturerComponentId = 7, SupplierName = supplier, SupplierPartNumber = partNumber };
            offer.PriceBreaks.AddRange(breaks.Select(x => new CurrentPriceBreak { MinQuantity = x.quantity, UnitPrice = x.price, CurrencyName = currency }));
            offer.StockItems.Add(new StockItem { LocationName = "Main", Quantity = stock });
            return offer;
        }

        [Fact]
        public void PricesAreConvertedThroughTheExchangeRates()
        {
            UseExchangeRates();

            Assert.Equal(12.5m, SupplyChainLibrary.ApplyExchangeRate(10m, "EUR", "USD"));
            Assert.Equal(new List<decimal> { 8m, 0.8m }, SupplyChainLibrary.ApplyExchangeRate(new List<decimal> { 10m, 1m }, "USD", "EUR"));

            // A currency without a rate, or with a zero rate, converts nothing (0 for a single price).
            Assert.Empty(SupplyChainLibrary.ApplyExchangeRate(new List<decimal> { 10m }, "GBP", "USD"));
            Assert.Empty(SupplyChainLibrary.ApplyExchangeRate(new List<decimal> { 10m }, "XXX", "USD"));
            Assert.Equal(0m, SupplyChainLibrary.ApplyExchangeRate(10m, "USD", "XXX"));
        }

        [Fact]
        public void TheOfferWhoseStockCoversTheQuantityIsPricedAtItsBreakForTheQuantity()
        {
            SupplyChainOptionsObject options = CreateOptions(
                Offer("SupplierA", "A-CUT", "USD", 20m, (1, 1.00m), (10, 0.80m), (100, 0.50m), (1000, 0.30m)),
                Offer("SupplierA", "A-REEL", "USD", 500m, (1, 1.20m), (50, 0.70m), (100, 0.60m), (1000, 0.40m)));

            SupplyChainInfoObject active = options.GetActiveSupplyChainInfoObject();

            Assert.Equal(100m, options.TotalQuantity);
            Assert.Equal("A-REEL", active.PartNumber);
            Assert.Equal(0.60m, active.UnitPrice);
            Assert.Equal(60m, active.TotalPrice);
            Assert.Equal(500m, active.StockQuantity);
            Assert.Equal(1, active.MinimumOrderQuantity);
        }

        /// <summary>
        /// Of one supplier's offers without stock, the cheapest is its choice, whatever the order they come in.
        /// </summary>
        [Fact]
        public void TheCheapestOfASuppliersOffersIsItsChoice()
        {
            SupplyChainOptionsObject options = CreateOptions(
                Offer("SupplierA", "A-10", "USD", 0m, (1, 10m)),
                Offer("SupplierA", "A-5", "USD", 0m, (1, 5m)),
                Offer("SupplierA", "A-8", "USD", 0m, (1, 8m)));

            Assert.Equal("A-5", options.GetActiveSupplyChainInfoObject().PartNumber);
        }

        /// <summary>
        /// The price grid: a supplier that gives prices but no stock per location has one row with all its prices.
        /// </summary>
        [Fact]
        public void ASupplierWithoutStockLocationsHasOneRowWithItsPrices()
        {
            UseExchangeRates();
            SupplierComponent offer = Offer("SupplierA", "A-1", "USD", 0m, (1, 2.00m), (100, 1.50m));
            offer.StockItems.Clear();
            var response = new GetSupplierComponentsByManufacturerComponentIdsForAltiumResponse { offer };

            CloudPriceAvailabilityObject row = Assert.Single(CloudPriceAvailabilityObject.CreateCloudPriceAvailabilityObjects(CloudSupplierComponentObject.CreateCloudSupplierComponentObjects(response), "USD"));
            Assert.Equal(2.00m, row.PriceBreak10);
            Assert.Equal(1.50m, row.PriceBreak100);
        }

        [Fact]
        public void TheLowestNormalisedPriceInStockIsChosenAmongTheEnabledSuppliers()
        {
            SupplyChainOptionsObject options = CreateOptions(
                Offer("SupplierA", "A-1", "USD", 500m, (1, 0.90m), (100, 0.60m)),
                Offer("SupplierB", "B-1", "EUR", 1000m, (1, 0.70m), (100, 0.40m)),
                Offer("SupplierC", "C-1", "USD", 10m, (1, 0.30m)));

            // B: 0.40 EUR = 0.50 USD, the cheapest offer whose stock covers the 100 parts (C's 10 do not).
            SupplyChainInfoObject lowest = options.GetActiveSupplyChainInfoObject();
            Assert.Equal("B-1", lowest.PartNumber);
            Assert.Same(lowest, options.GetLowestPriceSupplyChainInfoObject());
            Assert.True(lowest.isLowestPrice);
            Assert.Equal("USD", lowest.NormalisedCurrency);
            Assert.Equal(0.5m, lowest.NormalisedUnitPrice);
            Assert.Equal(50m, lowest.NormalisedTotalPrice);

            options.ConfigureSupplyChainInfoObjects(new List<string> { "SupplierA", "SupplierC" });
            options.ConfigureOptimumSupplyChainOption();

            Assert.Equal("A-1", options.GetActiveSupplyChainInfoObject().PartNumber);
            Assert.Equal(60m, SupplyChainLibrary.CalculateTotalCost(new List<SupplyChainOptionsObject> { options }, "USD", true));
        }
    }
}
