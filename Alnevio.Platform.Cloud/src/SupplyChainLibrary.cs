using System;
using System.Collections.Generic;
using System.Linq;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Cloud
{
    public class SupplyChainLibrary
    {        
        /// <summary>
        /// The method <see cref="CurrencySymbol"/> identifies the Unicode symbol for a currency (generally
        /// for commonly used ones). If the currency is not recognised then string.Empty is returned.
        /// </summary>
        /// <param name="currency">the currency acronym as described by the ISO 4217 standard</param>
        /// <returns>the UTF8 encoded <see cref="string"/> symbol for the currency (or string.Empty if 
        /// it is not in the internal table</returns>
        public static string CurrencySymbol(string currency)
        {
            // The lookup is case sensitive, so "usd" returns string.Empty. A null currency throws
            // from ContainsKey.
            if (CurrencyAcronymToSymbolMapping.ContainsKey(currency))
            {
                return CurrencyAcronymToSymbolMapping[currency];
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The <see cref="Dictionary"/> which matches sets of international currency acrnoyms
        /// with currency symbols - where a symbol exists for the given currency (refer to http://en.wikipedia.org/wiki/Euro_sign
        /// for example).
        /// </summary>
        public static readonly Dictionary<string, string> CurrencyAcronymToSymbolMapping = new Dictionary<string, string>()
        {
            {"GBP", "£"},
            {"EUR", "€"},
            {"JPY", "¥"},
            {"SGD", "$"},
            {"USD", "$"}            
        };

        /// <summary>
        /// Keyed by "supplier partnumber", with values shaped like "USD : EUR". Entries are added
        /// only by GetCurrencyForSupplier.
        /// </summary>
        internal static Dictionary<string, string> supplierCurrencyMismatches = new Dictionary<string, string>();

        /// <summary>
        /// The method <see cref="ApplyExchangeRate"/> processes a <see cref="decimal"/> containing a
        /// pricing value and converts it from one currency to another. NOTE: the process is only reliable
        /// if the supplier and exchange information is up to date. Stale information may be 
        /// misleading or incorrect.
        /// </summary>
        /// <param name="sourceValue">the <see cref="decimal"/> value of the source price information</param>
        /// <param name="sourceCurrency">the <see cref="string"/> value of the source currency. This is expected to be a 3-character, capitalised code
        /// such as SGD or USD</param>
        /// <param name="targetCurrency">the <see cref="string"/> value of the target currency. This is expected to be a 3-character, capitalised code
        /// such as SGD or USD</param>
        /// <returns>the value of the equivalent price in the target currency expressed as a <see cref="decimal"/>.
        /// </returns> 
        public static decimal? ApplyExchangeRate(decimal sourceValue, string sourceCurrency, string targetCurrency)
        {
            List<decimal> result = ApplyExchangeRate(new List<decimal>() { sourceValue }, sourceCurrency, targetCurrency);
            // An empty result means a currency or rate was missing or invalid.
            if ( result.Count > 0 )
            {
                return result[0];
            }
            else
            {
                // Failure is reported as 0, not null, so callers cannot tell it apart from a
                // genuine zero price.
                return 0.0m;
            }
        }

        /// <summary>
        /// The method <see cref="ApplyExchangeRate"/> processes a <see cref="decimal"/> containing a
        /// pricing value and converts it from one currency to another. NOTE: the process is only reliable
        /// if the supplier and exchange information is up to date. Stale information may be 
        /// misleading or incorrect.
        /// </summary>
        /// <param name="sourceValues">the <see cref="decimal"/> values of the source price information - these will be 
        /// converted to the target currency values in place</param>
        /// <param name="sourceCurrency">the <see cref="string"/> value of the source currency. This is expected to be a 3-character, capitalised code
        /// such as SGD or USD</param>
        /// <param name="targetCurrency">the <see cref="string"/> value of the target currency. This is expected to be a 3-character, capitalised code
        /// such as SGD or USD</param>
        /// <returns>the set of <see cref="decimal"/> values of the equivalent prices in the target currency. If the process fails then an empty list will be returned
        /// </returns>
        public static List<decimal> ApplyExchangeRate(List<decimal> sourceValues, string sourceCurrency, string targetCurrency)
        {
            // Despite the parameter description, sourceValues is not changed; converted values go
            // into this new list.
            List<decimal> results = new List<decimal>();

            if (EnumerationLibrary.SupportedCurrencies != null)
            {
                // Acronym matching is exact and case sensitive, and the first match wins.
                AlnevioExchangeRate sourceCurrencyRate = EnumerationLibrary.SupportedCurrencies.Find(x => x.Acronym == sourceCurrency);
                AlnevioExchangeRate targetCurrencyRate = EnumerationLibrary.SupportedCurrencies.Find(x => x.Acronym == targetCurrency);

                if ((sourceCurrencyRate != null) && (targetCurrencyRate != null))
                {
                    // A zero rate would divide by zero or zero every result, so it yields an empty
                    // list.
                    if (( sourceCurrencyRate.ExchangeRate != 0.0m) && ( targetCurrencyRate.ExchangeRate != 0.0m))
                    {
                        decimal sourceExchangeRate = sourceCurrencyRate.ExchangeRate;
                        decimal targetExchangeRate = targetCurrencyRate.ExchangeRate;

                        // Negative source rates are rejected as well, but a negative target rate
                        // still passes.
                        if (sourceExchangeRate > 0)
                        {
                            foreach (decimal sourceValue in sourceValues)
                            {
                                // Rates are units per common base. For example, 10 at a source
                                // rate of 0.8 and a target rate of 1.2 gives 10 / 0.8 * 1.2 = 15.
                                results.Add((sourceValue / sourceExchangeRate) * targetExchangeRate);                                
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The method <see cref="CalculateTotalCost"/> processes a set of <see cref="SupplyChainOptionsObject"/> to calculate
        /// the total normalised price of the selected supply chain options
        /// </summary>
        public static decimal CalculateTotalCost(List<SupplyChainOptionsObject> purchaseOptionsObjects, string normalisedCurrency, bool autoSelectOptimalSupplyChainInfoObect)
        {
            // Options with no chosen or active entry add nothing, so the total can understate the
            // real cost.
            decimal total = 0.0m;
            foreach (var purchaseOption in purchaseOptionsObjects)
            {
                if (autoSelectOptimalSupplyChainInfoObect)
                {
                    SupplyChainInfoObject supplyChainInfoObject = purchaseOption.GetLowestPriceSupplyChainInfoObject();
                    // Throws if NormalisedTotalPrice is null on the chosen entry.
                    if (supplyChainInfoObject != null)
                        total += supplyChainInfoObject.NormalisedTotalPrice.Value;
                }
                else
                {
                    List<SupplyChainInfoObject> supplyChainInfoObjects = purchaseOption.GetSupplyChainInfoObjects(null, false);
                    // Active.Value throws if any entry's Active is null. Only the first active
                    // entry is counted.
                    if (supplyChainInfoObjects.Any(x => x.Active.Value))
                    {
                        total += supplyChainInfoObjects.Find(x => x.Active.Value).NormalisedTotalPrice.Value;
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// The method <see cref="GetCurrencyForSupplier"/> works through the set of 
        /// supply chain information objects associated with a set of purchase options
        /// </summary>
        /// <param name="supplier">the <see cref="string"/> name of the supplier</param>
        /// <param name="purchaseOptionsObjects">the <see cref="List"/> of purchase options</param>
        /// <returns>the <see cref="string"/> containing the currency of the supplier or string.Empty</returns>
        internal static string GetCurrencyForSupplier(string supplier, List<SupplyChainOptionsObject> purchaseOptionsObjects)
        {
            string currency = string.Empty;

            foreach (var option in purchaseOptionsObjects)
            {
                List<SupplyChainInfoObject> supplyChainInformation = option.GetSupplyChainInfoObjects(supplier, false);
                if (supplyChainInformation.Count > 0)
                {
                    foreach (var supplyChainInformationObject in supplyChainInformation)
                    {
                        if (supplyChainInformationObject.Active.Value && supplyChainInformationObject.Currency != string.Empty)
                        {
                            // The key is supplier name, a space, then part number. A stale
                            // mismatch for this part is cleared before it is checked again.
                            string dictionaryID = supplyChainInformationObject.SupplierName + " " + supplyChainInformationObject.PartNumber;
                            supplierCurrencyMismatches.RemoveIfExists(dictionaryID);

                            // The first active entry with a non-empty currency sets the expected
                            // currency.
                            if (currency == string.Empty)
                            {                                
                                currency = supplyChainInformationObject.Currency;
                            }
                            else
                            {
                                if (currency != supplyChainInformationObject.Currency)
                                {
                                    // On the first conflict the pair is recorded and string.Empty
                                    // is returned at once, so later parts are not rechecked.
                                    supplierCurrencyMismatches.AddUnique(dictionaryID, string.Join(" : ", new string[] { currency, supplyChainInformationObject.Currency }), false);
                                    currency = string.Empty;
                                    return currency;
                                };
                            }
                        }
                    }
                }
            }

            return currency;
        }


        /// <summary>
        /// The method <see cref="SupplyChainLibrary.PercentPurchaseInfoObjectsProcessed"/> returns the percentage of
        /// supply chain information objects, within the first purchase options, whose cloud update has completed
        /// </summary>
        internal static double PercentPurchaseInfoObjectsProcessed(List<SupplyChainOptionsObject> purchaseOptionsObjects, int purchaseOptionLimit)
        {
            double result =0.0;
            int totalSupplyChainInfoObjects = 0;
            int completedSupplyChainInfoObjects = 0;

            // Only the first purchaseOptionLimit options are counted. A zero or negative limit
            // gives 0.
            for (int i=0;i< Math.Min(purchaseOptionLimit, purchaseOptionsObjects.Count);i++)
            {
                List<SupplyChainInfoObject> supplyChainInfoObjects = purchaseOptionsObjects[i].GetSupplyChainInfoObjects(null, false);
                totalSupplyChainInfoObjects += supplyChainInfoObjects.Count;
                foreach ( SupplyChainInfoObject supplyChainInfoObject in supplyChainInfoObjects)
                {
                    if (supplyChainInfoObject.cloudUpdateComplete)
                    {
                        completedSupplyChainInfoObjects += 1;
                    }
                }
            }

            // With no entries the result is 0, not 100. For example, 3 complete out of 4 gives
            // 75.0.
            if (totalSupplyChainInfoObjects != 0)
            {
                result = ((double)completedSupplyChainInfoObjects / (double)totalSupplyChainInfoObjects) * 100.0;
            }

            return result;
        }

    }
}
