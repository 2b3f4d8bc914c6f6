/*
 * The response is a bare list of HistoricalPrice records rather than an object with fields.
 */
using Alnevio.ApiServer.SYMENIA.ClientDto;
namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    public class GetHistoricalPriceForSupplierComponentByIdResponse : System.Collections.Generic.List<HistoricalPrice>
    {
    }
}
