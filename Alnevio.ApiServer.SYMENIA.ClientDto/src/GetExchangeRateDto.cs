/*
 * Request with no parameters for the current exchange rates. The response is itself a list of
 * ExchangeRateItem, so its body is a bare list with no wrapper fields.
 */
using ServiceStack.ServiceHost;
using System.Collections.Generic;


namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [Api(Description = "Get currency exchange reates.")]
    [Route("/428298F5-913C-4300-94B5-EF951F283C04", Summary = "GetExchangeRates", Notes = "Return the currency exchange rates.", Verbs = "GET, POST")]
    [ApiMethod(Name = "428298F5-913C-4300-94B5-EF951F283C04", Description = "GetExchangeRate")]
 
    public class GetExchangeRateRequest : IReturn<GetExchangeRateResponse>
    {
        
    }

    public class GetExchangeRateResponse : List<ExchangeRateItem>
    {

    }
}
