/*
 * Request for the price breaks of several supplier components at once, answered by a list of
 * CurrentPrice entries. Per the route notes, UseRealTime asks for live pricing, and each result's
 * IsRealtime flag shows whether live data was actually used.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [Route("/A7BAAA4D-45FF-4072-8AD8-FDC411CC179A", Summary = "GetPriceForMultipleSupplierComponentsById", Notes = @"Query the real-time or latest price breaks of a list of supplier components by their ID.
                If UseRealTime is true, Alnevio’s real-time service will be used to fetch the price breaks on-the-fly. Otherwise the latest price breaks in our cloud server will be returned.  
                Note that under some circumstances the real-time service may not be available, in which case the latest price breaks will be returned, indicated by the IsRealTime flag.", Verbs = "GET, POST")]
    [ApiMethod(Name = "A7BAAA4D-45FF-4072-8AD8-FDC411CC179A", Description = "GetPricingForMultipleSupplierComponentsById")]

    public class GetPricingForMultipleSupplierComponentsByIdRequest : IReturn<GetPricingForMultipleSupplierComponentsByIdResponse> 
    {
        public GetPricingForMultipleSupplierComponentsByIdRequest()
        {
            // The id list starts empty, so callers can Add ids right after construction.
            SupplierComponentIds = new List<Int64>();
        }
        #region Required
        [Category("Requried")]
        [Description("List of supplier component ids")]
        public List<Int64> SupplierComponentIds { get; set; }
        #endregion

        #region  Optional
        /// <summary>
        /// The flag is nullable, so an omitted value stays null and can be told apart from an
        /// explicit false. DefaultValue(false) only documents the default and does not assign it.
        /// </summary>
        [Description("A flag that determines if it real time data is returned")]
        [DefaultValue(false)]
        [Category("Optional")]
        public Boolean? UseRealTime { get; set; }
        #endregion
    }
}
