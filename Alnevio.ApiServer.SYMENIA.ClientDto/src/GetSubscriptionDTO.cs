/*
 * Request with no fields for an account's subscription details. It returns a response whose list
 * of VaultSubscriptionDetail records is created empty in the constructor. It parallels the
 * subscription configuration request but uses a different route and detail type.
 */
using ServiceStack.ServiceHost;
using System.Collections.Generic;
using System.ComponentModel;


namespace Alnevio.ApiServer.SYMENIA.ClientDto 
{
    /// <summary>
    /// Request for getting the subscription for a specific account
    /// </summary>
    [Api(Description = "Get Subscription Details By Account Request.")]
    [ApiMethod(Name = "98BDF564-D489-44D5-AF10-36452509FCE3", Description = "GetSubscriptionDetailsByAccountRequest")]
    [Route("/98BDF564-D489-44D5-AF10-36452509FCE3", Summary = "GetSubscriptionDetailsByAccountRequest", Notes = "Get Subscription Details By Account Request.", Verbs = "GET, POST")]
    public class GetSubscriptionDetailsByAccountRequest : IReturn<GetSubscriptionDetailsByAccountResponse>
    {
    }

    public class GetSubscriptionDetailsByAccountResponse
    {
        public List<VaultSubscriptionDetail> VaultSubscriptionDetails { get; set; }

        public GetSubscriptionDetailsByAccountResponse()
        {
            // The list is empty rather than null, so callers can iterate the result without a null
            // check.
            VaultSubscriptionDetails = new List<VaultSubscriptionDetail>();
        }
    }
}
