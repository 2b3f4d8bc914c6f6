/*
 * Stock and pricing models. StockItem describes stock held at one location. CurrentPrice groups a
 * supplier component's current price breaks, and HistoricalPrice groups price breaks bounded by
 * optional start and end dates. Both price wrappers create their break lists in the constructor,
 * so an empty result is an empty list rather than null.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;


namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class StockItem
    {
        public string  LocationName { get; set; }
        public Decimal Quantity { get; set; }
        public string  LeadTime { get; set; }
        public DateTime? ValidDate { get; set; }
    }

    public class CurrentPrice
    {
        public CurrentPrice()
        {
            PriceBreaks = new List<CurrentPriceBreak>();
        }

        public Int64 SupplierComponentId { get; set; }
        /// <summary>
        /// This flag reports whether the breaks came from the real-time service or from stored
        /// data.
        /// </summary>
        public Boolean IsRealtime { get; set; }
        public List<CurrentPriceBreak> PriceBreaks { get; set; }
    }

    public class CurrentPriceBreak
    {
        public int MinQuantity { get; set; }
        public Decimal UnitPrice { get; set; }   	 
        public String CurrencyName { get; set; }
        public String LocationName { get; set; }
    }

    public class HistoricalPrice
    {
        public HistoricalPrice()
        {
            PriceBreaks = new List<HistoricalPriceBreak>();
        }
        public Int64 SupplierComponentId { get; set; }
        public List<HistoricalPriceBreak> PriceBreaks { get; set; }
    }

     public class HistoricalPriceBreak
     {
          /// <summary>
          /// Every field of a historical break is nullable, unlike CurrentPriceBreak, so any of
          /// them may be absent.
          /// </summary>
          public DateTime? StartDate { get; set; }
          public DateTime? EndDate { get; set; }
          public int? MinQuantity { get; set; }
          public decimal? UnitPrice { get; set; }   	 
          public String CurrencyName { get; set; }
          public String LocationName { get; set; }
    }
}
