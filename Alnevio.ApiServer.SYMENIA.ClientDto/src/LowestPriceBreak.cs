/*
 * Quantity and price pair for a lowest price break, both nullable so either may be absent.
 */
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class LowestPriceBreak
    {
        public int? Quantity { get; set; }
        public decimal? Price { get; set; }
    }
}
