/*
 * Request for the price breaks of one supplier component, the single-id counterpart of the
 * multiple-id pricing request. Its response is still a list of CurrentPrice. UseRealTime selects
 * live or stored prices, and per the route notes the server may fall back to stored prices.
 */
using ServiceStack.ServiceHost;
using System;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    #region Pricing

    [Route("/D65797C8-DCAA-466F-8377-0ED6730533D4", Summary = "GetPriceForSupplierComponentById", Notes = @"Query the real-time or latest price breaks of a supplier component by ID.
                If UseRealTime is true, Alnevio’s real-time service will be used to fetch the price breaks on-the-fly. Otherwise the latest price breaks in our cloud server will be returned.  
                Note that under some circumstances the real-time service may not be available, in which case the latest price breaks will be returned, indicated by the IsRealTime flag.", Verbs = "GET, POST")]
    [ApiMethod(Name = "D65797C8-DCAA-466F-8377-0ED6730533D4", Description = "GetPricingForSupplierComponentById")]
    public class GetPricingForSupplierComponentByIdRequest : IReturn<GetPricingForSupplierComponentByIdResponse> 
    {
        #region  Required
        [Description("Id of supplier component.")]
        [Category("Required")]
        public Int64 SupplierComponentId { get; set; }
        #endregion

        #region  Optional
        /// <summary>
        /// The flag is null when not sent, because DefaultValue only documents false and does not
        /// assign it.
        /// </summary>
        [Category("Optional")]
        [DefaultValue(false)]
        [Description("A flag that determines if it real time data is returned")]
        public Boolean? UseRealTime { get; set; }
        #endregion
    }
    #endregion
}
