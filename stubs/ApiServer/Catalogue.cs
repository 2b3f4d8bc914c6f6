// Stand-in for the maker's web API server (see Program.cs): the catalogue data file's model, read once at
// start, and the per-user store (favourites as UDS entries, vault id mappings) kept in a JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;
using Newtonsoft.Json;

namespace Alnevio.ApiServer
{
    /// <summary>
    /// The catalogue: users, currencies, categories, manufacturers, suppliers, part-number prefix families,
    /// manufacturer parts and supplier offers.
    /// </summary>
    public class Catalogue
    {
        public string ContentVaultGuid;
        public List<UserInfo> Users;
        public List<CurrencyInfo> Currencies;
        public List<CategoryInfo> Categories;
        public List<MakerInfo> Manufacturers;
        public List<SupplierInfo> Suppliers;
        public List<PrefixInfo> Prefixes;
        public List<PartInfo> Parts;
        public List<OfferInfo> SupplierComponents;
        /// <summary>
        /// Price level over time (factor on today's prices from each start date); the last entry is today's level.
        /// </summary>
        public List<TrendPoint> PriceTrend;

        public PartInfo Part(long id)
        {
            return Parts.FirstOrDefault(p => p.Id == id);
        }

        public CategoryInfo Category(PartInfo part)
        {
            return Categories.FirstOrDefault(c => c.Name == part.Category);
        }

        /// <summary>
        /// Manufacturer id: its position in the list, from 1.
        /// </summary>
        public int MakerId(string name)
        {
            return Manufacturers.FindIndex(m => m.Name == name) + 1;
        }

        public MakerInfo Maker(string name)
        {
            return Manufacturers.FirstOrDefault(m => m.Name == name) ?? new MakerInfo { Name = name, Aliases = new List<string>() };
        }

        public SupplierInfo Supplier(long id)
        {
            return Suppliers.First(s => s.Id == id);
        }

        public decimal ToUsd(decimal price, string currency)
        {
            return price / Currencies.First(c => c.Acronym == currency).Rate;
        }

        /// <summary>
        /// Content-vault item ids of the part, when the vault asked for is the catalogue's content vault (or none is named).
        /// </summary>
        public List<string> ContentIds(PartInfo part, string vaultGuid)
        {
            bool content = vaultGuid == null || string.Equals(vaultGuid, ContentVaultGuid, StringComparison.OrdinalIgnoreCase);
            return content && part.ContentVaultItems != null ? part.ContentVaultItems.ToList() : new List<string>();
        }
    }

    public class UserInfo
    {
        public string UserName;
        public string ApiKey;
    }

    public class CurrencyInfo
    {
        public string Acronym;
        public string Name;
        /// <summary>
        /// Units of this currency per US dollar.
        /// </summary>
        public decimal Rate;
    }

    /// <summary>
    /// A part category: the designator letters of its parts, the parameter holding a part's value (null when
    /// parts have none) and the parameters alternatives must share.
    /// </summary>
    public class CategoryInfo
    {
        public string Name;
        public string Designator;
        public string Value;
        public List<string> Keys;
    }

    public class MakerInfo
    {
        public string Name;
        public List<string> Aliases;
    }

    public class SupplierInfo
    {
        public long Id;
        public string Name;
        public List<string> Aliases;
        public bool Preferred;
    }

    public class PrefixInfo
    {
        public long Id;
        public string Text;
        public long? Parent;
    }

    public class TrendPoint
    {
        public DateTime Start;
        public decimal Factor;
    }

    public class LifecyclePoint
    {
        public DateTime Date;
        public int Status;
    }

    public class PartInfo
    {
        public long Id;
        public string Mpn;
        public string Manufacturer;
        public string Category;
        public string Description;
        public Dictionary<string, string> Parameters;
        public bool? RoHS;
        /// <summary>
        /// Lifecycle status (1 new .. 5 obsolete) from each date on; the last entry is the current status.
        /// </summary>
        public List<LifecyclePoint> Lifecycle;
        public string Symbol;
        public string Footprint;
        public List<string> ContentVaultItems;

        public int Status
        {
            get { return Lifecycle.Last().Status; }
        }

        public string Parameter(string name)
        {
            return name != null && Parameters.TryGetValue(name, out string value) ? value : null;
        }

        /// <summary>
        /// All the text a keyword search looks at.
        /// </summary>
        public string SearchText
        {
            get { return string.Join(" ", new[] { Mpn, Manufacturer, Category, Description, Symbol, Footprint }.Concat(Parameters.Values)); }
        }
    }

    /// <summary>
    /// A supplier's offer of a part: stock and price breaks per location.
    /// </summary>
    public class OfferInfo
    {
        public long Id;
        public long Part;
        public long Supplier;
        public string Sku;
        public bool Authorised;
        public List<StockInfo> Stocks;
    }

    /// <summary>
    /// Stock at one location (-1 unknown, -2 in stock, -3 on order, else the quantity) and its price breaks
    /// [minimum quantity, unit price] in the location's currency.
    /// </summary>
    public class StockInfo
    {
        public string Location;
        public string Currency;
        public decimal Quantity;
        public string LeadTime;
        public List<decimal[]> Breaks;
    }

    /// <summary>
    /// What is kept for one user: favourites and other UDS entries, and vault item id to part id mappings per vault.
    /// </summary>
    public class UserStore
    {
        public List<UDSEntry> Entries = new List<UDSEntry>();
        public Dictionary<string, List<MelnotroMappingItem>> Mappings = new Dictionary<string, List<MelnotroMappingItem>>(StringComparer.OrdinalIgnoreCase);

        public List<MelnotroMappingItem> VaultMappings(string vaultGuid)
        {
            if (!Mappings.TryGetValue(vaultGuid ?? string.Empty, out List<MelnotroMappingItem> list))
            {
                Mappings[vaultGuid ?? string.Empty] = list = new List<MelnotroMappingItem>();
            }
            return list;
        }
    }

    /// <summary>
    /// The per-user store, written to its file after every change so that it survives a restart.
    /// </summary>
    public class Store
    {
        public Dictionary<string, UserStore> Users = new Dictionary<string, UserStore>(StringComparer.OrdinalIgnoreCase);
        private string file;

        public static Store Load(string file)
        {
            Store store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) : new Store();
            store.file = file;
            return store;
        }

        /// <summary>
        /// Runs the action on the user's part of the store under the store's lock, then saves when asked.
        /// </summary>
        public T Use<T>(string user, bool save, Func<UserStore, T> action)
        {
            lock (this)
            {
                if (!Users.TryGetValue(user, out UserStore data))
                {
                    Users[user] = data = new UserStore();
                }
                T result = action(data);
                if (save)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
                    File.WriteAllText(file, JsonConvert.SerializeObject(this, Formatting.Indented));
                }
                return result;
            }
        }
    }
}
