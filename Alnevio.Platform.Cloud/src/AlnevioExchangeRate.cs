/*
 * Wraps exchange rate items from the client DTO model in a local class with settable properties,
 * converting either one item or a whole list.
 */
using System.Collections.Generic;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.Platform.Cloud
{
   public class AlnevioExchangeRate
   {
      public AlnevioExchangeRate() { }
      public AlnevioExchangeRate(ExchangeRateItem exchangeRateItem)
      {
         Acronym = exchangeRateItem.Acronym;
         CurrencyName = exchangeRateItem.CurrencyName;
         ExchangeRate = exchangeRateItem.ExchangeRate;
      }
      public string Acronym { get; set; }
      public string CurrencyName { get; set; }
      public decimal ExchangeRate { get; set; }
      
      public static List<AlnevioExchangeRate> CreateFromExchangeRateItem(List<ExchangeRateItem> exchangeRateItems)
      {
         List<AlnevioExchangeRate> alnevioExchangeRates = new List<AlnevioExchangeRate>();
         // A null input list gives an empty list rather than null, so callers can enumerate the
         // result without a check.
         if (exchangeRateItems!=null)
            exchangeRateItems.ForEach(x => { alnevioExchangeRates.Add(new AlnevioExchangeRate(x)); });

         return alnevioExchangeRates; 
      }
   }
}
