using System;
using System.Collections.Generic;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    /// <summary>
    /// One supplier's offer of a manufacturer component: its price breaks and stock per location.
    /// Both lists start empty, so an offer with no prices or stock reads as empty, not null.
    /// </summary>
    public class SupplierComponent
    {
        public SupplierComponent()
        {
            PriceBreaks = new List<CurrentPriceBreak>();
            StockItems = new List<StockItem>();
        }

        public Int64 ManufacturerComponentId { get; set; }
        public Int64 SupplierComponentId { get; set; }
        public String SupplierName { get; set; }
        public String SupplierPartNumber { get; set; }
        public Boolean IsAuthorised { get; set; }
        public List<CurrentPriceBreak> PriceBreaks { get; set; }
        public List<StockItem> StockItems { get; set; }
        public String DatasheetUrl { get; set; }
        public String DetailUrl { get; set; }
    }
}
