// Stand-in for the maker's web API server (see Program.cs): the catalogue, supply-chain, favourites, vault
// mapping and subscription routes that Alnevio.Platform.Cloud's CloudAPILibrary calls, answered from the catalogue data.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;
using Newtonsoft.Json.Linq;
using TechnicalDetail = Alnevio.ApiServer.SYMENIA.ClientDto.TechnicalDetail;

namespace Alnevio.ApiServer
{
    internal static class CloudApi
    {
        /// <summary>
        /// Lifecycle status names by status id 1..5.
        /// </summary>
        private static readonly string[] lifecycleNames = { "New Product", "Volume Production", "Not Recommended for New Designs", "End of Life", "Obsolete" };

        private static Catalogue Data
        {
            get { return Program.Data; }
        }

        internal static void Register()
        {
            #region Catalogue
            Program.On<GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultRequest>(Search);
            Program.On<GetPartNumberSuggestionRequest>((r, c) =>
            {
                var result = new GetPartNumberSuggestionResponse();
                string prefix = Normalise(r.PartNumber);
                result.AddRange(Data.Parts.Where(p => prefix.Length > 0 && Normalise(p.Mpn).StartsWith(prefix)).OrderBy(p => p.Mpn).Take(Limit(r.Limit, 10, 10))
                    .Select(p => new PartNumberSuggestion { ManufacturerComponentId = p.Id, ManufacturerName = p.Manufacturer, ManufacturerPartNumber = p.Mpn }));
                return result;
            });
            Program.On<GetManufacturerComponentsByIdForAltiumRequest>((r, c) => new GetManufacturerComponentsByIdForAltiumResponse
            {
                ManufacturerComponents = r.ManufacturerComponentIds.Select(Data.Part).Where(p => p != null).Select(p => Component(p, c, true, null, null)).ToList()
            });
            Program.On<GetAlternativeManufacturerComponentsForMelnotroByIdRequest>((r, c) =>
            {
                // Alternatives: other parts of the category with the same values of the category's key parameters.
                PartInfo part = Need(r.ManufacturerComponentId);
                List<string> keys = Data.Category(part)?.Keys ?? new List<string>();
                var result = new GetAlternativeManufacturerComponentsForMelnotroByIdResponse();
                result.AddRange(Data.Parts.Where(p => p.Id != part.Id && p.Category == part.Category && keys.All(k => p.Parameter(k) == part.Parameter(k)))
                    .OrderBy(p => p.Manufacturer == part.Manufacturer).ThenBy(p => p.Status).ThenBy(p => p.Mpn)
                    .Skip(r.Start).Take(Limit(r.Limit, 20, 100)).Select(p => Component(p, c, true, null, null)));
                return result;
            });
            Program.On<GetRelatedManufacturerComponentsByIdRequest>((r, c) =>
            {
                PartInfo part = Need(r.ManufacturerComponentId);
                PrefixInfo prefix = Data.Prefixes.Where(x => Normalise(part.Mpn).StartsWith(Normalise(x.Text))).OrderByDescending(x => x.Text.Length).FirstOrDefault();
                return Related(prefix, part.Id, c);
            });
            Program.On<GetRelatedManufacturerComponentsByPrefixIdRequest>((r, c) =>
            {
                PrefixInfo prefix = Data.Prefixes.FirstOrDefault(x => x.Id == r.PrefixId) ?? throw new ApiException(404, "NotFound", "No prefix " + r.PrefixId);
                return JObject.FromObject(Related(prefix, 0, c)).ToObject<GetRelatedManufacturerComponentsByPrefixIdResponse>();
            });
            Program.On<FindManufacturerComponentsLifecycleIndicatorsByIDRequest>((r, c) =>
            {
                PartInfo part = Need(r.ManufacturerComponentId);
                return new FindManufacturerComponentsLifecycleIndicatorsByIDResponse
                {
                    TotalRecordsMatched = part.Lifecycle.Count,
                    ManufacturerComponentsLifecycleIndicatorModels = part.Lifecycle.Skip(r.Start).Take(Limit(r.Limit, 20, 100))
                        .Select(l => new ManufacturerComponentsLifecycleIndicatorModel { ManufacturerComponentID = part.Id, IndicatorValue = l.Status, ModifiedDate = l.Date }).ToList()
                };
            });
            Program.On<GetSchematicSymbolsForManufacturerComponentByIdForAltiumRequest>((r, c) =>
            {
                var result = new GetSchematicSymbolsForManufacturerComponentByIdForAltiumResponse();
                result.AddRange(Ecad(Need(r.AlnevioId), "symbol", c));
                return result;
            });
            Program.On<GetPCBFootprintsForManufacturerComponentByIdForAltiumRequest>((r, c) =>
            {
                var result = new GetPCBFootprintsForManufacturerComponentByIdForAltiumResponse();
                result.AddRange(Ecad(Need(r.AlnevioId), "footprint", c));
                return result;
            });
            #endregion

            #region Supply chain
            Program.On<GetAllSuppliersRequest>((r, c) =>
            {
                var result = new GetAllSuppliersResponse();
                foreach (SupplierInfo s in Data.Suppliers.Where(s => s.Preferred || !r.IsPreferred))
                {
                    result[s.Name] = new Supplier { SupName = s.Name, SupId = s.Id, IsPreferred = s.Preferred, Aliases = s.Aliases.ToList() };
                }
                return result;
            });
            Program.On<GetSupplierComponentsByManufacturerComponentIdsForAltiumRequest>((r, c) =>
            {
                var result = new GetSupplierComponentsByManufacturerComponentIdsForAltiumResponse();
                result.AddRange(Data.SupplierComponents.Where(o => r.ManufacturerComponentIds.Contains(o.Part) && (r.SupplierIds == null || r.SupplierIds.Count == 0 || r.SupplierIds.Contains(o.Supplier)))
                    .Where(o => !r.InStock || o.Stocks.Any(s => s.Quantity > 0 || s.Quantity == -2)).Select(o => Offer(o, c)));
                return result;
            });
            Program.On<GetPricingForMultipleSupplierComponentsByIdRequest>((r, c) =>
            {
                var result = new GetPricingForMultipleSupplierComponentsByIdResponse();
                result.AddRange(Offers(r.SupplierComponentIds).Select(o => new CurrentPrice { SupplierComponentId = o.Id, IsRealtime = false, PriceBreaks = PriceBreaks(o) }));
                return result;
            });
            Program.On<GetStockForMultipleSupplierComponentsByIdRequest>((r, c) =>
            {
                var result = new GetStockForMultipleSupplierComponentsByIdResponse();
                result.AddRange(Offers(r.SupplierComponentIds).Select(o => new Stock { SupplierComponentId = o.Id, StockItems = StockItems(o) }));
                return result;
            });
            Program.On<GetHistoricalPriceForSupplierComponentByIdRequest>((r, c) =>
            {
                // Each trend period gives the offer's breaks times the period's factor, from its start to the next start.
                OfferInfo offer = Offers(new List<long> { r.SupplierComponentId }).FirstOrDefault() ?? throw new ApiException(404, "NotFound", "No supplier component " + r.SupplierComponentId);
                List<TrendPoint> trend = Data.PriceTrend.OrderBy(t => t.Start).ToList();
                var history = new HistoricalPrice { SupplierComponentId = offer.Id };
                for (int i = 0; i < trend.Count; i++)
                {
                    history.PriceBreaks.AddRange(offer.Stocks.SelectMany(s => s.Breaks.Select(b => new HistoricalPriceBreak
                    {
                        StartDate = trend[i].Start,
                        EndDate = i + 1 < trend.Count ? trend[i + 1].Start.AddDays(-1) : (DateTime?)null,
                        MinQuantity = (int)b[0],
                        UnitPrice = Math.Round(b[1] * trend[i].Factor, 4),
                        CurrencyName = s.Currency,
                        LocationName = s.Location
                    })));
                }
                return new GetHistoricalPriceForSupplierComponentByIdResponse { history };
            });
            Program.On<GetExchangeRateRequest>((r, c) =>
            {
                var result = new GetExchangeRateResponse();
                result.AddRange(Data.Currencies.Select(x => new ExchangeRateItem { Acronym = x.Acronym, CurrencyName = x.Name, ExchangeRate = x.Rate }));
                return result;
            });
            #endregion

            #region Vault id mappings
            Program.On<GetMelnotroVaultMelnotroIDFromAlnevioIDRequest>((r, c) => new GetMelnotroVaultMelnotroIDFromAlnevioIDResponse
            {
                MelnotroId = Data.Part(r.AlnevioId) == null ? new List<string>() : Data.ContentIds(Data.Part(r.AlnevioId), r.MelnotroVaultGuid)
            });
            Program.On<GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDRequest>((r, c) => new GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDResponse
            {
                MelnotroIds = PrivateIds(c, r.MelnotroVaultGuid, r.AlnevioId)
            });
            Program.On<GetMelnotroVaultMelnotroIDToAlnevioIDMappingsRequest>((r, c) =>
            {
                var result = new GetMelnotroVaultMelnotroIDToAlnevioIDMappingsResponse();
                result.MelnotroMappingItems.AddRange(Program.Store.Use(c.User, false, u => u.VaultMappings(r.MelnotroVaultGuid).Skip(r.Start).Take(Limit(r.Limit, 100, 1000)).ToList()));
                return result;
            });
            Program.On<SetMelnotroPrivateVaultMelnotroIdToAlnevioIdRequest>((r, c) => Program.Store.Use<object>(c.User, true, u =>
            {
                // A vault item stands for one part, so a new mapping of the item replaces the old one.
                List<MelnotroMappingItem> list = u.VaultMappings(r.MelnotroVaultId);
                list.RemoveAll(m => m.MelnotroId == r.MelnotroId);
                list.Add(new MelnotroMappingItem { MelnotroId = r.MelnotroId, AlnevioId = r.AlnevioId });
                return null;
            }));
            Program.On<ClearMelnotroPrivateVaultMelnotroIdToAlnevioIdRequest>((r, c) => Program.Store.Use<object>(c.User, true, u =>
            {
                u.VaultMappings(r.MelnotroVaultId).RemoveAll(m => m.MelnotroId == r.MelnotroId && (r.AlnevioId == 0 || m.AlnevioId == r.AlnevioId));
                return null;
            }));
            #endregion

            #region Favourites (UDS entries) and subscriptions
            Program.On<CreateUDSEntryRequest>((r, c) => Program.Store.Use(c.User, true, u =>
            {
                if (string.IsNullOrEmpty(r.DataName))
                {
                    return (int)UDSResultCode.INVALID_DATANAME;
                }
                if (r.IsUniqueName && u.Entries.Any(e => e.DataName == r.DataName && e.CategoryId == r.CategoryId))
                {
                    return (int)UDSResultCode.UNIQUE_DATANAME_EXISTS;
                }
                u.Entries.Add(new UDSEntry
                {
                    GUID = Guid.NewGuid().ToString(),
                    CategoryId = r.CategoryId,
                    CategoryName = Enum.IsDefined(typeof(UDSCategory), r.CategoryId) ? ((UDSCategory)r.CategoryId).ToString() : r.CategoryName,
                    UserId = Data.Users.FindIndex(x => string.Equals(x.UserName, c.User, StringComparison.OrdinalIgnoreCase)) + 1,
                    UserAgent = r.UserAgent,
                    DataTypeId = r.DataTypeId,
                    DataName = r.DataName,
                    DataContent = r.DataContent,
                    IsUniqueName = r.IsUniqueName,
                    Timestamp = DateTime.UtcNow
                });
                return (int)UDSResultCode.SUCCESS;
            }));
            Program.On<DeleteUDSEntryByGuidRequest>((r, c) => Program.Store.Use(c.User, true, u => (int)(u.Entries.RemoveAll(e => e.GUID == r.GUID) > 0 ? UDSResultCode.SUCCESS : UDSResultCode.GUID_NOT_FOUND)));
            Program.On<DeleteUDSEntriesByConditionRequest>((r, c) => Program.Store.Use(c.User, true, u => (int)(u.Entries.RemoveAll(e => Matches(e, r)) > 0 ? UDSResultCode.SUCCESS : UDSResultCode.DATANAME_NOT_FOUND)));
            Program.On<GetUDSEntriesByConditionRequest>((r, c) =>
            {
                var result = new GetUDSEntriesByConditionResponse();
                result.AddRange(Program.Store.Use(c.User, false, u => u.Entries.Where(e => Matches(e, r)).Skip(r.Start).Take(r.Limit <= 0 ? int.MaxValue : r.Limit).ToList()));
                return result;
            });
            // The subscription queries are the product's licence check: the account never has a subscription.
            Program.On<GetSubscriptionDetailsByAccountRequest>((r, c) => new GetSubscriptionDetailsByAccountResponse());
            Program.On<GetSubscriptionConfigurationDetailsByAccountRequest>((r, c) => new GetSubscriptionConfigurationDetailsByAccountResponse());
            #endregion
        }

        #region Answers
        /// <summary>
        /// Keyword search: every word must appear in the part's text; exact and leading part-number matches
        /// come first; paged by Start and Limit.
        /// </summary>
        private static object Search(GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultRequest r, Call c)
        {
            string[] words = (r.Description ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
            string query = Normalise(r.Description);
            int mode = (int)r.AltiumFilterMode;
            List<PartInfo> hits = Data.Parts.Where(p => words.Length > 0 && words.All(w => p.SearchText.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0))
                .Where(p => r.IsRoHS == null || p.RoHS == r.IsRoHS)
                .Where(p => r.ComponentCategoryIds == null || r.ComponentCategoryIds.Count == 0 || r.ComponentCategoryIds.Contains(Data.Categories.FindIndex(x => x.Name == p.Category) + 1))
                .Where(p => r.EvalKits == FilterByEvalKits.All || (p.Parameter("Evaluation Kit") == "Yes") == (r.EvalKits == FilterByEvalKits.OnlyEvalKits))
                .Where(p => (mode != (int)AltiumFilterMode.ExcludeAltium && mode != (int)AltiumFilterMode.AltiumOnly) || (Data.ContentIds(p, r.AltiumVaultGuid).Count > 0) == (mode == (int)AltiumFilterMode.AltiumOnly))
                .OrderBy(p => mode == (int)AltiumFilterMode.AllWithAltiumOnTop && Data.ContentIds(p, r.AltiumVaultGuid).Count > 0 ? 0 : 1)
                .ThenBy(p => Normalise(p.Mpn) == query ? 0 : Normalise(p.Mpn).StartsWith(query) ? 1 : 2).ThenBy(p => p.Mpn).ToList();
            int limit = Limit(r.Limit, 20, 100);
            bool datasheets = r.Include != null && r.Include.Contains("datasheets");
            return new GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultResponse
            {
                IsValid = true,
                Total = hits.Count,
                Start = r.Start,
                Limit = limit,
                ManufacturerComponents = hits.Skip(r.Start).Take(limit).Select(p => Component(p, c, datasheets, r.AltiumVaultGuid, r.AltiumPrivateVaultGuid)).ToList()
            };
        }

        /// <summary>
        /// The part as the API sends it, with its content-vault ids and (when a private vault is named) the
        /// signed-in user's private-vault ids.
        /// </summary>
        private static AltiumManufacturerComponent Component(PartInfo part, Call c, bool datasheets, string vaultGuid, string privateVaultGuid)
        {
            var offers = Data.SupplierComponents.Where(o => o.Part == part.Id).ToList();
            var component = new AltiumManufacturerComponent
            {
                ManufacturerComponentId = part.Id,
                ManufacturerName = part.Manufacturer,
                ManufacturerNameAlias = Data.Maker(part.Manufacturer).Aliases.ToList(),
                ManufacturerPartNumber = part.Mpn,
                Description = part.Description,
                ManufacturerPartURL = c.BaseUrl + "/part/" + part.Id,
                ManufacturerPartImageURL = c.BaseUrl + "/img/" + part.Id + ".png",
                LifeCycleStatusId = part.Status,
                LifeCycleStatusName = lifecycleNames[part.Status - 1],
                TechnicalDetails = part.Parameters.Select(p => new TechnicalDetail { Name = p.Key, Value = p.Value }).ToList(),
                LowestPriceBreaks = offers.SelectMany(o => o.Stocks).SelectMany(s => s.Breaks.Select(b => new { Quantity = (int)b[0], Price = Data.ToUsd(b[1], s.Currency) }))
                    .GroupBy(b => b.Quantity).OrderBy(g => g.Key).Select(g => new LowestPriceBreak { Quantity = g.Key, Price = Math.Round(g.Min(b => b.Price), 4) }).ToList(),
                DatasheetURLs = datasheets ? new List<string> { c.BaseUrl + "/datasheet/" + part.Id } : null,
                Categories = new List<string> { part.Category },
                RoHSCompliant = part.RoHS,
                NormalisedParametricParameter = part.Parameters.Select(p => new NormalisedParametricParameter { ParameterName = p.Key, ParameterValue = new List<string> { p.Value }, ParameterUnit = string.Empty }).ToList()
            };
            component.AltiumIds = Data.ContentIds(part, vaultGuid);
            component.AltiumPrivateIds = privateVaultGuid == null ? new List<string>() : PrivateIds(c, privateVaultGuid, part.Id);
            return component;
        }

        /// <summary>
        /// The part-number prefix family: the prefix, its parent and children, and the parts whose number starts
        /// with it (less the part asked about).
        /// </summary>
        private static GetRelatedManufacturerComponentsByIdResponse Related(PrefixInfo prefix, long exclude, Call c)
        {
            var result = new GetRelatedManufacturerComponentsByIdResponse();
            if (prefix != null)
            {
                result.PrefixId = prefix.Id;
                result.Prefix = prefix.Text;
                result.ParentPrefixId = prefix.Parent;
                result.ChildPrefixes = Data.Prefixes.Where(x => x.Parent == prefix.Id).ToDictionary(x => x.Id, x => x.Text);
                result.ManufacturerComponents = Data.Parts.Where(p => p.Id != exclude && Normalise(p.Mpn).StartsWith(Normalise(prefix.Text))).OrderBy(p => p.Mpn).Select(p => Component(p, c, true, null, null)).ToList();
            }
            return result;
        }

        private static SupplierComponent Offer(OfferInfo offer, Call c)
        {
            return new SupplierComponent
            {
                ManufacturerComponentId = offer.Part,
                SupplierComponentId = offer.Id,
                SupplierName = Data.Supplier(offer.Supplier).Name,
                SupplierPartNumber = offer.Sku,
                IsAuthorised = offer.Authorised,
                PriceBreaks = PriceBreaks(offer),
                StockItems = StockItems(offer),
                DatasheetUrl = c.BaseUrl + "/datasheet/" + offer.Part,
                DetailUrl = c.BaseUrl + "/part/" + offer.Part + "?offer=" + offer.Id
            };
        }

        private static List<CurrentPriceBreak> PriceBreaks(OfferInfo offer)
        {
            return offer.Stocks.SelectMany(s => s.Breaks.Select(b => new CurrentPriceBreak { MinQuantity = (int)b[0], UnitPrice = b[1], CurrencyName = s.Currency, LocationName = s.Location })).ToList();
        }

        private static List<StockItem> StockItems(OfferInfo offer)
        {
            return offer.Stocks.Select(s => new StockItem { LocationName = s.Location, Quantity = s.Quantity, LeadTime = s.LeadTime, ValidDate = DateTime.Today }).ToList();
        }

        private static IEnumerable<OfferInfo> Offers(List<long> ids)
        {
            return ids.Select(id => Data.SupplierComponents.FirstOrDefault(o => o.Id == id)).Where(o => o != null);
        }

        /// <summary>
        /// The part's schematic symbol or footprint, as an item of the content vault with its preview picture;
        /// the item ids are derived from the model's name, so one model shared by several parts has one id.
        /// </summary>
        private static IEnumerable<ECADData> Ecad(PartInfo part, string kind, Call c)
        {
            string name = kind == "symbol" ? part.Symbol : part.Footprint;
            if (name == null)
            {
                yield break;
            }
            yield return new ECADData
            {
                Description = name,
                VaultGUID = Data.ContentVaultGuid,
                VaultItemGUID = NameGuid(kind + ":" + name),
                VaultItemRevisionGUID = NameGuid(kind + ":" + name + ":1"),
                ImageData = new Dictionary<string, string> { { kind + "_f.png", c.BaseUrl + "/ecad/" + kind + "/" + part.Id + ".png" } }
            };
        }

        private static List<string> PrivateIds(Call c, string vaultGuid, long partId)
        {
            return Program.Store.Use(c.User, false, u => u.VaultMappings(vaultGuid).Where(m => m.AlnevioId == partId).Select(m => m.MelnotroId).ToList());
        }

        private static bool Matches(UDSEntry entry, UDSFilterCondition condition)
        {
            return (condition.FilterCategoryId == null || entry.CategoryId == condition.FilterCategoryId)
                && (string.IsNullOrEmpty(condition.FilterCategoryName) || entry.CategoryName == condition.FilterCategoryName)
                && (string.IsNullOrEmpty(condition.FilterDataName) || entry.DataName == condition.FilterDataName);
        }
        #endregion

        #region Helpers
        private static PartInfo Need(long id)
        {
            return Data.Part(id) ?? throw new ApiException(404, "NotFound", "No manufacturer component " + id);
        }

        private static int Limit(int asked, int unset, int most)
        {
            return asked <= 0 ? unset : Math.Min(asked, most);
        }

        internal static string Normalise(string partNumber)
        {
            return (partNumber ?? string.Empty).Replace(" ", string.Empty).ToUpperInvariant();
        }

        private static string NameGuid(string name)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name))).ToString().ToUpperInvariant();
            }
        }
        #endregion
    }
}
