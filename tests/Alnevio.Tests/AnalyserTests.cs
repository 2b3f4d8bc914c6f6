/*
 * Exercises the grouping, analysis, ranking, pricing and sign-in rules against a local HTTP
 * service that answers from the two tables below. Answer matches each request to a request type by
 * its route, so one service plays both the BOM analyser and the web API. Design builds a model
 * from a fixed or given component list, and Analyse sends its lines (all but one) as XML, reads
 * the BOM back and marks the model up. The tests then read the ranked rows and the summary.
 * Addresses and credentials are static and are set again for every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.ClientDto.UserService;
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.Platform.Analyser;
using Alnevio.Platform.Cloud;
using Alnevio.WebServer.SYMENIA.Dto;
using Alnevio.WebServer.SYMENIA.LanteTix;
using Alnevio.WebServer.SYMENIA.LanteTix.Analyse;
using Newtonsoft.Json.Linq;
using ServiceStack.ServiceHost;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// Analyser rules of the parts-list analysis: a design's components grouped into lines, the lines sent to the BOM
    /// analyser and marked up with its candidates, ranked by confidence, filtered, and summed up.
    /// </summary>
    [Collection("Cloud")]
    public class AnalyserTests : IDisposable
    {
        /// <summary>
        /// Candidates the analyser finds per BOM line (by designators), in the order it sends them: part id, confidence.
        /// </summary>
        static readonly Dictionary<string, (long id, int score)[]> candidates = new Dictionary<string, (long, int)[]>
        {
            { "R1, R2", new[] { (501L, 60), (502L, 40) } },
            { "C1", new[] { (601L, 95) } }
        };

        /// <summary>
        /// Offers per part: supplier, price at 1 and at 10 and more (USD).
        /// </summary>
        static readonly Dictionary<long, (string supplier, decimal at1, decimal at10)> offers = new Dictionary<long, (string, decimal, decimal)>
        {
            { 501, ("SupplierA", 0.10m, 0.05m) }, { 601, ("SupplierA", 0.20m, 0.15m) }, { 777, ("SupplierB", 2.50m, 2.00m) }
        };

        /// <summary>
        /// The service lives for one test: xUnit makes a new instance of the class per test and
        /// calls Dispose after it.
        /// </summary>
        readonly TestWebApi webApi;
        /// <summary>
        /// Rows of the last BOM sent as XML, each a map from attribute name to value. Later BOM and
        /// analysis requests index into this list, so a BOM must be created before it is read or
        /// analysed.
        /// </summary>
        readonly List<Dictionary<string, string>> bomRows = new List<Dictionary<string, string>>();

        /// <summary>
        /// A BOM analyser and web API on 127.0.0.1 answering from the tables above; the analyser accepts the user "ann".
        /// </summary>
        public AnalyserTests()
        {
            // An empty body is parsed as an empty object, so lookups on it give null instead of
            // throwing, and the BOM id comes from the query string. The second argument carries
            // the message that the refused sign-in test later finds as the analyser's last error.
            webApi = new TestWebApi((context, body) => Answer(context.Request.Url.AbsolutePath, JObject.Parse(body.Length > 0 ? body : "{}"), context.Request.QueryString["BomID"]),
                new { ResponseStatus = new { ErrorCode = "Unauthorized", Message = "Invalid UserName or Password" } });
            AnalyserAPILibrary.BOMAnalyserAddress = webApi.Address;
            // Both libraries get the same accepted user and a false flag. The refused sign-in test
            // swaps these delegates for another user.
            AnalyserAPILibrary.ConfigureDependencies(() => "ann", () => "secret", () => false);
            BaseCloudConnector.APIAddress = webApi.Address;
            BaseCloudConnector.ConfigureDependencies(() => "ann", () => "secret", () => false);
            // Only USD at rate 1.0 is known, which matches the currency the model is initialised
            // with and every price break sent.
            EnumerationLibrary.SupportedCurrencies = AlnevioExchangeRate.CreateFromExchangeRateItem(new List<ExchangeRateItem> { new ExchangeRateItem { CurrencyName = "US Dollar", Acronym = "USD", ExchangeRate = 1.0m } });
        }

        public void Dispose()
        {
            webApi.Dispose();
        }

        static bool Is<T>(string path)
        {
            // A request type matches when any of its routes, with the provider placeholder
            // replaced by the fixed provider name, equals the request path exactly.
            return typeof(T).GetCustomAttributes<RouteAttribute>().Any(x => x.Path.Replace("{provider}", "altium") == path);
        }

        object Answer(string path, JObject body, string bomId)
        {
            // Sign-in: only the accepted user name gets a session, read from either spelling of
            // the field. Anyone else gets null.
            if (Is<ServiceStack.Common.ServiceClient.Web.Auth>(path) || Is<AuthenticationRequest>(path))
            {
                return (string)(body["UserName"] ?? body["Username"]) == "ann" ? new AuthenticationResponse { SessionId = "s1", Username = "ann" } : null;
            }
            if (Is<GetAPIKeyByAccountRequest>(path))
            {
                return new List<string> { Guid.NewGuid().ToString() };
            }
            if (Is<AltiumCreateBomFromXmlRequest>(path))
            {
                // Creating a BOM replaces the stored rows, so each BOM sent starts from scratch.
                bomRows.Clear();
                bomRows.AddRange(XDocument.Parse((string)body["XmlBom"]).Root.Elements().Select(x => x.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value)));
                return new AltiumCreateBomFromXmlResponse { BomID = Guid.NewGuid() };
            }
            if (Is<AltiumBomRequest>(path))
            {
                // The BOM read back carries the id from the query string and one row per stored
                // XML row, in the same order.
                var bom = new Bom { BomID = Guid.Parse(bomId) };
                bom.Table.Rows.AddRange(bomRows.Select(x => new Row { Data = x }));
                return bom;
            }
            if (Is<AltiumQueryRowAnalyzeManCmpsRequest>(path))
            {
                var data = new AnalyseData { RowResults = new List<RowResult>(), ManCmps = new List<ManCmp>(), Mans = new List<Man> { new Man { ManId = 1, ManName = "Maker" } }, Sups = new List<Sup>(),
                    SupCmps = new List<SupCmp>(), Lifecycles = new List<Lifecycle>(), PriceBreaks = new List<PriceBreak>(), Stocks = new List<Alnevio.WebServer.SYMENIA.LanteTix.Analyse.Stock>(), Locations = new List<Location>() };
                // Rows are indexes into the stored BOM, and each row's Designator attribute picks
                // its candidates. A row with none, such as R9, gets an empty id list. Example: row
                // "R1, R2" yields ids 501 and 502 with scores 60 and 40, in that order.
                foreach (int row in body["Rows"].Values<int>())
                {
                    var found = candidates.TryGetValue(bomRows[row]["Designator"], out var list) ? list : new (long id, int score)[0];
                    data.RowResults.Add(new RowResult { RowIndex = row, ManCmpIds = found.Select(x => x.id).ToList() });
                    data.ManCmps.AddRange(found.Select(x => new ManCmp { ManCmpId = x.id, ManId = 1, ManPN = "P" + x.id, ConfidentScore = x.score }));
                }
                return data;
            }
            // Both part requests below send their ids in this field; a missing field gives an
            // empty list.
            List<long> ids = body["ManufacturerComponentIds"]?.Values<long>().ToList() ?? new List<long>();
            if (Is<GetManufacturerComponentsByIdForAltiumRequest>(path))
            {
                return new GetManufacturerComponentsByIdForAltiumResponse { ManufacturerComponents = ids.Select(x => new AltiumManufacturerComponent { ManufacturerComponentId = x, ManufacturerName = "Maker", ManufacturerPartNumber = "P" + x, LifeCycleStatusId = 1 }).ToList() };
            }
            if (Is<GetSupplierComponentsByManufacturerComponentIdsForAltiumRequest>(path))
            {
                // Only ids in the offers table get an offer, so 502 has none. Each offer has
                // breaks at 1 and 10 and 1000 pieces in stock; for 601, 5 pieces cost 0.20 each
                // and 12 cost 0.15 each.
                return ids.Where(offers.ContainsKey).Select(x =>
                {
                    var offer = new SupplierComponent { ManufacturerComponentId = x, SupplierComponentId = x * 10, SupplierName = offers[x].supplier, SupplierPartNumber = "S" + x };
                    offer.PriceBreaks.Add(new CurrentPriceBreak { MinQuantity = 1, UnitPrice = offers[x].at1, CurrencyName = "USD" });
                    offer.PriceBreaks.Add(new CurrentPriceBreak { MinQuantity = 10, UnitPrice = offers[x].at10, CurrencyName = "USD" });
                    offer.StockItems.Add(new StockItem { LocationName = "Main", Quantity = 1000 });
                    return offer;
                }).ToList();
            }
            // Any other route gets an empty JSON list.
            return new List<object>();
        }

        /// <summary>
        /// A design of six components, as the design library reads them: two equal resistors, one of another value, a
        /// capacitor, a microcontroller already linked to part 777 (its AlnevioID parameter) and an odd part.
        /// </summary>
        static DesignProjectModelObject Design(params (string designator, string description, string value, string alnevioId)[] components)
        {
            var model = new DesignProjectModelObject();
            model.ApiSupportedSuppliers = new List<string> { "SupplierA", "SupplierB" };
            // The 10 is the board count the summary test prices, and the currency matches the one
            // known rate.
            model.Initialise(10, "USD", null);
            var pair = model.DataSourceRenditionValidatorPairCO;
            // These two parameters are the values that, together with the description, decide
            // which components share a line.
            ComponentObject.ConfigureDataSources(pair, null, new List<string> { "Value", ComponentObject.PARAMETER_ALNEVIO_ID });
            // With no components given, the six-part default design is used. A test can pass its
            // own list to build single components.
            foreach (var c in components.Length > 0 ? components : new (string designator, string description, string value, string alnevioId)[] { ("R1", "Resistor", "10k", ""), ("R2", "Resistor", "10k", ""), ("R9", "Resistor", "4k7", ""), ("C1", "Capacitor", "100n", ""), ("U1", "MCU", "", "777"), ("X1", "Oddity", "", "") })
            {
                var component = new ComponentObject(pair, "", "", "", "id-" + c.designator, new List<string>(), c.description, c.designator);
                // Each attribute key is found through its friendly name, and the component's value
                // and part id are set through that key.
                component.attributeData[pair.Keys.First(x => x.friendlyAttributeName == "Value").attributeName].current = c.value;
                component.attributeData[pair.Keys.First(x => x.friendlyAttributeName == ComponentObject.PARAMETER_ALNEVIO_ID).attributeName].current = c.alnevioId;
                model.componentObjects.Add(component);
            }
            // Runs once after all components are in. A component added later needs another call,
            // as the changed-line test makes.
            model.CreateGroupedComponentObjectsUpdateAnalysisObjects();
            return model;
        }

        /// <summary>
        /// Sends the lines (but X1's) to the analyser and marks the model up with the answer.
        /// </summary>
        static DesignProjectModelObject Analyse(DesignProjectModelObject model, AnalyserAPILibrary analyser)
        {
            // X1 is left out, so it never gets a candidate. Each row's UniqueIdentifier is the
            // line's reference, and its Designator is the joined designators the service looks up.
            string xml = new XElement("Bom", model.UniqueComponentObjects.Where(x => x.Designators != "X1")
                .Select(x => new XElement("Row", new XAttribute("UniqueIdentifier", x.UniqueReference), new XAttribute("Designator", x.Designators)))).ToString();
            // Sending creates the BOM on the service and GetBOMData reads it back; both must
            // succeed before the markup.
            Assert.True(analyser.SendBOMToAnalyser(xml));
            Assert.True(analyser.GetBOMData());
            new AnalyserLibrary().MarkupWithAnalysisModel(model, analyser, false);
            return model;
        }

        static List<string> Lines(IEnumerable<CloudManufacturerComponentAnalysisObject> rows)
        {
            // Rows are identified by their joined designators, e.g. "R1, R2".
            return rows.Select(x => x.AssociatedICommonPartData.Designators).ToList();
        }

        [Fact]
        public void EqualComponentsAreGroupedIntoOneLineWithTheirDesignatorsAndQuantity()
        {
            DesignProjectModelObject model = Design();

            // Equal description and parameter values make one line; another value makes another.
            Assert.Equal(new[] { "R1, R2", "R9", "C1", "U1", "X1" }, model.UniqueComponentObjects.Select(x => x.Designators));
            // R1 and R2 share a line with quantity 2, and every other line has one component.
            // Looking up R2 gives back that same line object, not a copy.
            Assert.Equal(new int?[] { 2, 1, 1, 1, 1 }, model.UniqueComponentObjects.Select(x => x.Quantity));
            Assert.Equal(new[] { "id-R1", "id-R2" }, model.UniqueComponentObjects[0].associatedComponentObjects.Select(x => x.UniqueReference));
            Assert.Same(model.UniqueComponentObjects[0], model.GetGroupedComponentObjectFromComponentObject(model.componentObjects[1]));
        }

        [Fact]
        public void AnalysedLinesAreRankedByTheConfidenceOfTheirChosenCandidate()
        {
            DesignProjectModelObject model = Analyse(Design(), new AnalyserAPILibrary());

            // The line linked to a part keeps it (confidence 100) ahead of the analyser's candidates; each line takes the
            // analyser's first candidate; lines without one (R9, and X1 which was not sent) come last.
            Assert.Equal(new[] { "U1", "C1", "R1, R2", "R9", "X1" }, Lines(model.CloudManufacturerComponentAnalysisObjects));
            // Scores come from the chosen candidate. 601 scores 95, and 501 scores 60 because its
            // 40-point rival is not chosen. A linked part counts as 100, and no candidate gives 0.
            // The no-solution filter keeps exactly the rows without a chosen part.
            Assert.Equal(new double?[] { 100, 95, 60, 0, 0 }, model.CloudManufacturerComponentAnalysisObjects.Select(x => x.ConfidenceRating));
            Assert.Equal(new long?[] { 777, 601, 501, null, null }, model.CloudManufacturerComponentAnalysisObjects.Select(x => x.SelectedCloudManufacturerComponentObject?.ComponentID));
            Assert.Equal(2m, model.CloudManufacturerComponentAnalysisObjects[2].Quantity);
            Assert.Equal(new[] { "R9", "X1" }, Lines(model.GetCloudManufacturerComponentAnalysisObjects("nosolution")));
        }

        [Fact]
        public void TheSummaryAndThePriceFilterFollowTheChosenSupplyOptions()
        {
            DesignProjectModelObject model = Analyse(Design(), new AnalyserAPILibrary());
            // Fetches full data, offers included, for each chosen part before the summary is
            // worked out.
            new AnalyserLibrary(true).GetCompleteDataForSelectedManufacturerComponents(model);
            new StatisticsLibrary().UpdateSummaryData(model);

            // 10 boards: U1 10 x 2.00, C1 10 x 0.15, R1/R2 20 x 0.05; three of five lines have a supply option.
            AnalysisSummaryObject summary = model.AssociatedAnalysisSummaryObject;
            Assert.Equal(22.5m, summary.TotalCost);
            // Unit cost is total over boards: 22.5 / 10 = 2.25. Coverage is priced lines over all
            // lines, 3 of 5 = 60. Total components counts all six parts, X1 included.
            Assert.Equal(2.25m, summary.UnitCost);
            Assert.Equal(60m, summary.Coverage);
            Assert.Equal(6, summary.TotalComponents);
            // The price filter orders priced rows dearest first (U1 20.00, C1 1.50, R1/R2 1.00).
            // With a count of 2 it keeps the first two; without a count it keeps all three.
            Assert.Equal(new[] { "U1", "C1" }, Lines(model.GetCloudManufacturerComponentAnalysisObjects("price", 2)));
            Assert.Equal(new[] { "U1", "C1", "R1, R2" }, Lines(model.GetCloudManufacturerComponentAnalysisObjects("price")));

            // One board: C1 and R1/R2 fall to their price at 1 and 2.
            model.BatchSize = 1;
            // At one board every quantity is below 10, so each part takes its price at 1: 2.50 +
            // 0.20 + 2 × 0.10 = 2.90.
            new StatisticsLibrary().UpdateSummaryData(model);
            Assert.Equal(2.50m + 0.20m + 2 * 0.10m, summary.TotalCost);
        }

        [Fact]
        public void AChangedLineLosesItsAnalysisWhenTheDesignIsReadAgain()
        {
            DesignProjectModelObject model = Analyse(Design(), new AnalyserAPILibrary());

            // R3 joins the resistors' line: its quantity changes, so only that line waits for a new analysis.
            model.componentObjects.Add(Design(("R3", "Resistor", "10k", "")).componentObjects[0]);
            // With true, the resistors' old analysis row is dropped while the unchanged lines keep
            // theirs, as the assertions below show.
            model.CreateGroupedComponentObjectsUpdateAnalysisObjects(true);

            Assert.Equal(new[] { "U1", "C1", "R9", "X1" }, Lines(model.CloudManufacturerComponentAnalysisObjects));
            Assert.Equal(new[] { "R1, R2, R3" }, model.GetUniqueComponentObjectsPendingAnalysis().Select(x => x.Designators));
        }

        [Fact]
        public void ARefusedSignInSendsNothing()
        {
            // With an unknown user the service returns no session, so nothing is sent and no BOM
            // response is kept; reading data then fails as well.
            AnalyserAPILibrary.ConfigureDependencies(() => "bob", () => "secret", () => false);
            var analyser = new AnalyserAPILibrary();
            try
            {
                Assert.False(analyser.SendBOMToAnalyser("<Bom/>"));
                Assert.Equal("Invalid UserName or Password", analyser.GetLastError);
                Assert.Null(analyser.LastAltiumCreateBomFromXmlResponse);
                Assert.False(analyser.GetBOMData());
            }
            finally
            {
                // Restores the accepted user in the static configuration the other tests share.
                AnalyserAPILibrary.ConfigureDependencies(() => "ann", () => "secret", () => false);
            }
        }
    }
}
