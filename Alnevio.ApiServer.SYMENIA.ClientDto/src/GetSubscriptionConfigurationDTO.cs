/*
 * Request and response for an account's subscription configuration. The request has no fields, so
 * the account is not named in the request body. The response holds a list of detail records, each
 * flattening subscription, vault server and app settings values into one class grouped by regions.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Alnevio.ApiServer.SYMENIA.ClientDto 
{
    /// <summary>
    /// Request for getting the subscription for a specific account
    /// </summary>
    [Api(Description = "Get Subscription Configuration Detail sBy Account Request.")]
    [ApiMethod(Name = "749DC7CE-4315-43EE-A770-3D0D2CF7C39A", Description = "GetSubscriptionConfigurationDetailsByAccountRequest")]
    [Route("/749DC7CE-4315-43EE-A770-3D0D2CF7C39A", Summary = "GetSubscriptionConfigurationDetailsByAccountRequest", Notes = "Get Subscription Configuration Detail sBy Account Request.", Verbs = "GET, POST")]
    public class GetSubscriptionConfigurationDetailsByAccountRequest : IReturn<GetSubscriptionConfigurationDetailsByAccountResponse>
    {
    }

    public class VaultSubscriptionConfigurationDetail
    {
        #region vault_Subscription

        public string TagOfSubscription  {get;set;}

        public string ServerName{get;set;}

        public string Type{get;set;}

        /// <summary>
        /// Counts and dates are nullable and may be absent, while value-typed fields such as
        /// VaultServerID default to 0.
        /// </summary>
        public Nullable<Int32> UserQuantity{get;set;}

        public Nullable<DateTime> CreationDate{get;set;}

        public Nullable<DateTime> ExpiryDate{get;set;}

        public Nullable<Int32> CurrentUserQuantity{get;set;}

        #endregion

        #region VaultServer

        public int VaultServerID { get; set; }

        public string ServerIP { get; set; }

        public string ServerDomain { get; set; }

        public string VaultServerGUID { get; set; }

        public Nullable<int> SubscriptionType { get; set; }

        #endregion

        #region AppSettings

        /// <summary>
        /// No constructor creates the two settings lists, so they stay null until assigned.
        /// </summary>
        public List<string> Excluded_Attributes_Columns   {get;set;}

        public List<string> Default_Suppliers { get; set; }
        #endregion
    }

    public class GetSubscriptionConfigurationDetailsByAccountResponse
    {
        public List<VaultSubscriptionConfigurationDetail> VaultSubscriptionDetails { get; set; }

        public GetSubscriptionConfigurationDetailsByAccountResponse()
        {
            // The outer list starts empty, so a response with no subscriptions carries an empty
            // list.
            VaultSubscriptionDetails = new List<VaultSubscriptionConfigurationDetail>();
        }
    }
}
