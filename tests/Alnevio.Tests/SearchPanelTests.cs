using System;
using System.Collections.Generic;
using System.Linq;
using Alnevio.Application.Altium;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.WinUI;
using Altium.StandIn;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The "Alnevio Search" panel as the plug-in builds it (its CloudSearchNavigator), searching the API server
    /// stand-in's catalogue.
    /// </summary>
    [Collection("Cloud")]
    public class SearchPanelTests
    {
        static CloudSearchNavigator Navigator(HostClient client) => ((AlnevioPersistentPanelForm)client.ServerViews.Single().Form).cloudSearchNavigator;

        static List<string> Listed(CloudSearchNavigator navigator) => navigator.searchResultsTreeList.GetAllObjects<CloudManufacturerComponentObject>().Select(x => x.ManufacturerPartNumber).ToList();

        [Fact]
        public void AKeywordSearchListsTheCataloguePartsAndSelectsTheFirstForTheDetails()
        {
            TestHost.WithPlugin((client, module) =>
            {
                CloudSearchNavigator navigator = Navigator(client);
                navigator.SearchManufacturerComponentInCloudByDescription("capacitor");

                Assert.Equal(new[] { "C0603C104K5RACTU", "CL10B104KB8NNNC", "CL21A106KAYNNNE", "GRM1885C1H220JA01D", "GRM188R61E105KA12D", "GRM188R71H104KA93D", "GRM21BR61E106KA73L" }, Listed(navigator).OrderBy(x => x));
                CloudManufacturerComponentObject selected = navigator.searchResultsTreeList.GetSelectedObject<CloudManufacturerComponentObject>();
                Assert.Same(selected, navigator.lastSelectedCloudManufacturerComponentObject);
            });
        }

        [Fact]
        public void ATermUnderThreeCharactersIsRefusedAndResultsArePagedByStartAndLimit()
        {
            TestHost.WithPlugin((client, module) =>
            {
                CloudSearchNavigator navigator = Navigator(client);
                navigator.SearchManufacturerComponentInCloudByDescription("0603", 0, 5);
                List<string> first = Listed(navigator);
                navigator.SearchManufacturerComponentInCloudByDescription("0603", 5, 5);
                List<string> second = Listed(navigator);
                Assert.Equal(5, first.Count);
                Assert.Equal(5, second.Count);
                Assert.Empty(first.Intersect(second));

                // Refused before any request: the user is told, the list stays.
                navigator.SearchManufacturerComponentInCloudByDescription("ab");
                Assert.EndsWith("Please specify a search term of 3 characters or more.", HostSettings.Messages.Last());
                // A page larger than the API allows (50) is not asked for: nothing found, the list stays.
                navigator.SearchManufacturerComponentInCloudByDescription("0603", 0, 51);
                Assert.Contains("Search term did not return any results.", HostSettings.Messages.Last());
                Assert.Equal(second, Listed(navigator));
            });
        }

        [Fact]
        public void TheSupplyChainIsPricedInThePreferredCurrencyWithTheLifecycleAndTheSelectedOffersPriceHistory()
        {
            TestHost.WithPlugin((client, module) =>
            {
                CloudSearchNavigator navigator = Navigator(client);
                AlnevioPreferences.PreferredCurrency = "GBP";
                // The exchange rates are read from the API server once per process: other tests set their own.
                EnumerationLibrary.SupportedCurrencies = null;
                navigator.SearchManufacturerComponentInCloudByDescription("C0603C104K5RACTU");
                navigator.RepopulateSupplyChainInformation();

                CloudSupplyChainProperties supplyChain = TestHost.Controls(navigator).OfType<CloudSupplyChainProperties>().Single();
                List<CloudPriceAvailabilityObject> rows = supplyChain.priceAndAvailabilityTreeList.GetAllObjects<CloudPriceAvailabilityObject>();
                // The standard filter keeps the authorised offers (VoltMart's is not), by supplier name.
                Assert.Equal(new[] { "Farnsby", "Northwind Components" }, rows.Select(x => x.SupplierName));
                // Farnsby sells in GBP; Northwind's USD 0.012 at 0.79 GBP per USD.
                Assert.Equal(0.0116m, rows[0].PriceBreak1);
                Assert.Equal(0.00948m, rows[1].PriceBreak1);
                // The 5000 break falls in the 1000 column after the 1000 break and replaces it; 10000 takes it over.
                Assert.Equal(new decimal?[] { 0.0014m, 0.0014m }, new[] { rows[0].PriceBreak1000, rows[0].PriceBreak10000 });

                // The lifecycle history by date, the latest shown; selecting an offer shows its price history by quantity.
                Assert.Contains(TestHost.Controls(supplyChain).OfType<AlnevioComboBox>(), x => Convert.ToString(x.SelectedItem).EndsWith(": Volume"));
                supplyChain.priceAndAvailabilityTreeList.Nodes[0].Selected = true;
                Assert.Equal(new[] { "1", "10", "100", "1000", "5000" }, TestHost.Controls(supplyChain).OfType<System.Windows.Forms.TreeView>().Single().Nodes.Cast<System.Windows.Forms.TreeNode>().Select(x => x.Text));
            });
        }
    }
}
