/*
 * Subscription status for an API key: free and paid balances with their expiry dates. The response
 * derives from SubscriptionStatus, so these four fields form its body, and the request is empty.
 */
using System;
using System.ComponentModel;
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class SubscriptionStatus
    {
        public double FreeBalance { get; set; }
        /// <summary>
        /// The expiry dates are non-nullable DateTime values, so an unset expiry is
        /// DateTime.MinValue.
        /// </summary>
        public DateTime FreeExpireDate { get; set; }
        public double PaidBalance { get; set; }
        public DateTime PaidExpireDate { get; set; }
    }

    /// <summary>
    /// Response for getting subscription status.
    /// </summary>
    public class GetSubscriptionStatusResponse : SubscriptionStatus
    {
    }

    [Api(Description = "Get subscription status by ApiKey.")]
    [Route("/0458C1C5-2A21-4768-B865-5069956A2A7D", Summary = "GetSubscriptionStatus", Verbs = "GET, POST")]
    public class GetSubscriptionStatusRequest : IReturn<GetSubscriptionStatusResponse>
    {
        public GetSubscriptionStatusRequest() { }
    }
}
