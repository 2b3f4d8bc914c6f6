// Stand-in for the maker's BOM analyser service (see Program.cs): the BOM upload, BOM read and row analysis
// routes that Alnevio.Platform.Analyser's AnalyserAPILibrary calls. An uploaded BOM is XML: each child element of the root
// (XML schema elements aside) is a row, its attributes and its child elements without children are the
// columns (names decoded from XmlConvert encoding), e.g. DataTable.WriteXml output or
// <Bom><Row UniqueIdentifier="..." Designator="R1,R2" Manufacturer="Yageo" ManufacturerPartNumber="..." Value="10k" Package="0603"/></Bom>.
// Each row is matched to catalogue parts with a confidence score (0..100). MatchLevel Cell matches the first
// two columns (other than UniqueIdentifier, Designator, Quantity) as part number and manufacturer; Column
// reads the named columns (part number, manufacturer, value, package). BOMs are kept in memory for the run.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Alnevio.WebServer.SYMENIA.Dto;
using Alnevio.WebServer.SYMENIA.LanteTix;
using Alnevio.WebServer.SYMENIA.LanteTix.Analyse;

namespace Alnevio.ApiServer
{
    internal static class BomAnalyser
    {
        /// <summary>
        /// A catalogue part found for a BOM row: its score and the ComponentMatchType values that led to it.
        /// </summary>
        private class Candidate
        {
            public PartInfo Part;
            public int Score;
            public List<int> Types;
        }

        private class StoredBom
        {
            public Bom Bom;
            public List<List<Candidate>> Matches = new List<List<Candidate>>();
        }

        private static readonly ConcurrentDictionary<Guid, StoredBom> boms = new ConcurrentDictionary<Guid, StoredBom>();
        private static readonly string[] bookkeeping = { "uniqueidentifier", "designator", "designators", "quantity", "qty" };

        private static Catalogue Data
        {
            get { return Program.Data; }
        }

        internal static void Register()
        {
            Program.On<AltiumCreateBomFromXmlRequest>(Create);
            Program.On<AltiumBomRequest>((r, c) => Find(r.BomID).Bom);
            Program.On<AltiumQueryRowAnalyzeManCmpsRequest>((r, c) => Analyse(Find(r.BomID), r.Rows));
        }

        #region BOM upload and analysis
        private static object Create(AltiumCreateBomFromXmlRequest r, Call c)
        {
            XElement root;
            try
            {
                root = XDocument.Parse(r.XmlBom ?? string.Empty).Root;
            }
            catch (XmlException e)
            {
                throw new ApiException(400, "InvalidXml", e.Message);
            }
            var stored = new StoredBom { Bom = new Bom { BomID = Guid.NewGuid(), DocumentID = Guid.NewGuid(), Desc = (string)root.Attribute("Name") ?? root.Name.LocalName } };
            stored.Bom.Table.Name = stored.Bom.Desc;
            stored.Bom.MySupIds.AddRange(Data.Suppliers.Select(s => s.Id));
            foreach (XElement element in root.Elements().Where(e => e.Name.NamespaceName != "http://www.w3.org/2001/XMLSchema"))
            {
                var data = new Dictionary<string, string>();
                element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList().ForEach(a => data[XmlConvert.DecodeName(a.Name.LocalName)] = a.Value);
                element.Elements().Where(e => !e.HasElements).ToList().ForEach(e => data[XmlConvert.DecodeName(e.Name.LocalName)] = e.Value);
                List<Candidate> candidates = Match(data, r.MatchLevel, out string searchTerm);
                string designators = Column(data, "designator", "designators");
                int quantity = int.TryParse(Column(data, "quantity", "qty"), out int q) ? q : designators?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Length ?? 1;
                OfferInfo cheapest = candidates.Count == 0 ? null : Data.SupplierComponents.Where(o => o.Part == candidates[0].Part.Id && o.Stocks.Any(s => s.Breaks.Count > 0))
                    .OrderBy(o => o.Stocks.Where(s => s.Breaks.Count > 0).Min(s => Data.ToUsd(s.Breaks[0][1], s.Currency))).FirstOrDefault();
                stored.Bom.Table.Rows.Add(new Row
                {
                    Data = data,
                    SearchTerm = searchTerm,
                    ManPN = Column(data, "manufacturerpartnumber", "manufacturerpartnumber1", "mpn", "partnumber", "manpn"),
                    ManName = Column(data, "manufacturername", "manufacturer", "manufacturer1", "manname"),
                    Qty = quantity,
                    ManCmpId = candidates.Count == 0 ? 0 : candidates[0].Part.Id,
                    SupCmpId = cheapest?.Id ?? 0
                });
                stored.Matches.Add(candidates);
            }
            boms[stored.Bom.BomID] = stored;
            string url = c.BaseUrl + "/A9D1D9E4-416C-4030-8447-19C9492D83C3?BomID=" + stored.Bom.BomID;
            return new AltiumCreateBomFromXmlResponse { BomID = stored.Bom.BomID, BomUrlForAltium = url, BomUrlForBrowser = url };
        }

        private static StoredBom Find(Guid id)
        {
            return boms.TryGetValue(id, out StoredBom stored) ? stored : throw new ApiException(404, "NotFound", "No BOM " + id);
        }

        /// <summary>
        /// The candidates of the asked rows (in the order asked) with their manufacturers, lifecycle, suppliers,
        /// offers, price breaks, stock and locations.
        /// </summary>
        private static AnalyseData Analyse(StoredBom stored, List<int> rows)
        {
            var result = new AnalyseData { RowResults = new List<RowResult>(), Mans = new List<Man>(), ManCmps = new List<ManCmp>(), Sups = new List<Sup>(), SupCmps = new List<SupCmp>(), Lifecycles = new List<Lifecycle>(), PriceBreaks = new List<PriceBreak>(), Stocks = new List<Stock>(), Locations = new List<Location>() };
            List<string> locations = Data.SupplierComponents.SelectMany(o => o.Stocks).Select(s => s.Location).Distinct().ToList();
            foreach (int row in rows)
            {
                if (row < 0 || row >= stored.Matches.Count)
                {
                    throw new ApiException(400, "InvalidRow", "No row " + row + " in BOM " + stored.Bom.BomID);
                }
                List<Candidate> candidates = stored.Matches[row];
                result.RowResults.Add(new RowResult { RowIndex = row, MatchType = candidates.Count == 0 ? 0 : candidates[0].Types[0], ManCmpIds = candidates.Select(x => x.Part.Id).ToList() });
                foreach (Candidate candidate in candidates)
                {
                    PartInfo part = candidate.Part;
                    int makerId = Data.MakerId(part.Manufacturer);
                    bool known = result.MatchedTypes.ContainsKey(part.Id);
                    result.MatchedTypes[part.Id] = known ? result.MatchedTypes[part.Id].Union(candidate.Types).ToList() : candidate.Types.ToList();
                    result.ManCmps.Add(new ManCmp { ManCmpId = part.Id, ManId = makerId, ManPN = part.Mpn, LcyId = part.Status, Desc = part.Description, ConfidentScore = candidate.Score });
                    if (known)
                    {
                        continue;
                    }
                    if (!result.Mans.Any(m => m.ManId == makerId))
                    {
                        result.Mans.Add(new Man { ManId = makerId, ManName = part.Manufacturer });
                    }
                    result.Lifecycles.AddRange(part.Lifecycle.Select(l => new Lifecycle { ManCmpId = part.Id, Date = l.Date, Status = l.Status }));
                    foreach (OfferInfo offer in Data.SupplierComponents.Where(o => o.Part == part.Id))
                    {
                        if (!result.Sups.Any(s => s.SupId == offer.Supplier))
                        {
                            result.Sups.Add(new Sup { SupId = offer.Supplier, SupName = Data.Supplier(offer.Supplier).Name });
                        }
                        result.SupCmps.Add(new SupCmp { SupCmpId = offer.Id, SupId = offer.Supplier, SupPN = offer.Sku, Moq = offer.Stocks.SelectMany(s => s.Breaks).Select(b => (int?)b[0]).Min(), ManCmpId = part.Id, Desc = part.Description, DatasheetUrl = "/datasheet/" + part.Id, DetailUrl = "/part/" + part.Id + "?offer=" + offer.Id, ModifiedDate = DateTime.Today });
                        foreach (StockInfo stock in offer.Stocks)
                        {
                            long locationId = locations.IndexOf(stock.Location) + 1;
                            if (!result.Locations.Any(l => l.LocId == locationId))
                            {
                                result.Locations.Add(new Location { LocId = locationId, LocName = stock.Location });
                            }
                            result.Stocks.Add(new Stock { SupCmpId = offer.Id, LocId = locationId, Qty = (int)stock.Quantity, Date = DateTime.Today });
                            int currencyId = Data.Currencies.FindIndex(x => x.Acronym == stock.Currency) + 1;
                            result.PriceBreaks.AddRange(stock.Breaks.Select(b => new PriceBreak { SupCmpId = offer.Id, LocId = locationId, Qty = (int)b[0], CurId = currencyId, Price = b[1] }));
                        }
                    }
                }
            }
            return result;
        }
        #endregion

        #region Matching
        /// <summary>
        /// Scores every catalogue part against the row and keeps the best five with a score: part number exact
        /// 80, leading 60, partial 40, else value (same unit and category) 45; package +20; manufacturer +15
        /// (another manufacturer named -10).
        /// </summary>
        private static List<Candidate> Match(Dictionary<string, string> data, MatchLevel level, out string searchTerm)
        {
            string partNumber, maker, value = null, package = null, designator = Column(data, "designator", "designators");
            if (level == MatchLevel.Cell)
            {
                List<string> cells = data.Where(x => !bookkeeping.Contains(Key(x.Key))).Select(x => x.Value).ToList();
                partNumber = cells.ElementAtOrDefault(0);
                maker = cells.ElementAtOrDefault(1);
            }
            else
            {
                partNumber = Column(data, "manufacturerpartnumber", "manufacturerpartnumber1", "mpn", "partnumber", "manpn");
                maker = Column(data, "manufacturername", "manufacturer", "manufacturer1", "manname");
                value = Column(data, "value", "comment");
                package = Column(data, "package", "footprint", "case", "packagecase");
            }
            searchTerm = partNumber ?? string.Join(" ", new[] { value, package }.Where(x => x != null));
            string wanted = CloudApi.Normalise(partNumber);
            var result = new List<Candidate>();
            foreach (PartInfo part in Data.Parts)
            {
                var types = new List<int>();
                int score = 0;
                string have = CloudApi.Normalise(part.Mpn);
                if (wanted.Length > 0 && wanted == have)
                {
                    types.Add((int)ComponentMatchType.ExactPartNumber);
                    score = 80;
                }
                else if (wanted.Length >= 4 && (have.StartsWith(wanted) || wanted.StartsWith(have)))
                {
                    types.Add((int)ComponentMatchType.PrefixPartNumber);
                    score = 60;
                }
                else if (wanted.Length >= 4 && (have.Contains(wanted) || wanted.Contains(have)))
                {
                    types.Add((int)ComponentMatchType.PartialPartNumber);
                    score = 40;
                }
                else if (value != null && ValueMatches(value, designator, part))
                {
                    types.Add((int)ComponentMatchType.ValueUnit);
                    score = 45;
                }
                if (types.Count == 0)
                {
                    continue;
                }
                if (package != null && PackageMatches(package, part))
                {
                    types.Add((int)ComponentMatchType.TechTerms);
                    score += 20;
                }
                if (!string.IsNullOrWhiteSpace(maker))
                {
                    bool same = MakerMatches(maker, part);
                    if (same)
                    {
                        types.Add((int)ComponentMatchType.ManufacturerName);
                    }
                    score += same ? 15 : -10;
                }
                result.Add(new Candidate { Part = part, Score = Math.Max(0, Math.Min(100, score)), Types = types });
            }
            return result.OrderByDescending(x => x.Score).ThenBy(x => x.Part.Mpn).Take(5).ToList();
        }

        /// <summary>
        /// Same value as the part's value parameter: equal numbers, the same unit when the row gives one, and the
        /// category of the row's designator letters when it has a designator.
        /// </summary>
        private static bool ValueMatches(string value, string designator, PartInfo part)
        {
            CategoryInfo category = Data.Category(part);
            string letters = new string((designator ?? string.Empty).Trim().TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
            Tuple<double, string> want = ParseValue(value), have = ParseValue(part.Parameter(category?.Value));
            return want != null && have != null && (letters.Length == 0 || letters == category.Designator)
                && (want.Item2.Length == 0 || want.Item2 == have.Item2) && Math.Abs(want.Item1 - have.Item1) <= Math.Abs(have.Item1) * 1e-6;
        }

        /// <summary>
        /// Reads "10k", "4k7", "100 nF", "3.3V", "100R", "0.1uF 50V" as (number, unit letter: Ω, F, V, H, A, or
        /// empty); null when the text starts with no number.
        /// </summary>
        private static Tuple<double, string> ParseValue(string text)
        {
            if (text == null)
            {
                return null;
            }
            string t = Regex.Replace(text.Trim().Replace('µ', 'u').Replace('μ', 'u'), @"(\d)\s+(?=[A-Za-zΩ])", "$1").Split(' ')[0];
            Match m = Regex.Match(t, @"^(\d+)([pnumkKMGR])(\d+)(.*)$");
            string number = m.Success ? m.Groups[1].Value + "." + m.Groups[3].Value : null, prefix, unit;
            if (m.Success)
            {
                prefix = m.Groups[2].Value;
                unit = m.Groups[4].Value;
            }
            else
            {
                m = Regex.Match(t, @"^(\d*\.?\d+)([pnumkKMG]?)(.*)$");
                if (!m.Success)
                {
                    return null;
                }
                number = m.Groups[1].Value;
                prefix = m.Groups[2].Value;
                unit = m.Groups[3].Value;
            }
            double scale = "pnumkKMGR".IndexOf(prefix) is int i && prefix.Length > 0 ? new[] { 1e-12, 1e-9, 1e-6, 1e-3, 1e3, 1e3, 1e6, 1e9, 1 }[i] : 1;
            string letter = unit.Length == 0 ? string.Empty : "ΩOoRr".IndexOf(unit[0]) >= 0 ? "Ω" : unit.Substring(0, 1).ToUpperInvariant();
            return Tuple.Create(double.Parse(number, CultureInfo.InvariantCulture) * scale, letter == "Ω" || "FVHA".Contains(letter) ? letter : string.Empty);
        }

        private static bool PackageMatches(string package, PartInfo part)
        {
            string wanted = Letters(package), have = Letters(part.Parameter("Package")), footprint = Letters(part.Footprint);
            return (have.Length >= 3 && wanted.Contains(have)) || (footprint.Length > 0 && wanted == footprint);
        }

        private static bool MakerMatches(string maker, PartInfo part)
        {
            MakerInfo info = Data.Maker(part.Manufacturer);
            string wanted = Letters(maker);
            return new[] { info.Name }.Concat(info.Aliases).Select(Letters).Any(n => n == wanted || (Math.Min(n.Length, wanted.Length) >= 4 && (n.Contains(wanted) || wanted.Contains(n))));
        }

        /// <summary>
        /// The row's value of the first column whose name (letters and digits, any case) is one of the keys.
        /// </summary>
        private static string Column(Dictionary<string, string> data, params string[] keys)
        {
            return keys.Select(k => data.FirstOrDefault(x => Key(x.Key) == k).Value).FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
        }

        private static string Key(string name)
        {
            return Letters(name).ToLowerInvariant();
        }

        private static string Letters(string text)
        {
            return new string((text ?? string.Empty).Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();
        }
        #endregion
    }
}
