/*
 * Request for the stock availability of several supplier components in one call, returning a list
 * of Stock entries. The constructor creates the id list empty. UseRealTime stays null when not
 * sent and selects live data when true. Per the route notes, the server may fall back to its
 * latest stored figures.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    //一次查询多个 supplier 零部件库存价格

    [ApiMethod(Name = "46FC821A-B0A1-423F-B446-1372BA7A95B6", Description = "GetStockForMultipleSupplierComponentsById")]
    [Route("/46FC821A-B0A1-423F-B446-1372BA7A95B6", Summary = "GetStockForMultipleSupplierComponentsById", Notes = @"Query the real-time or latest stock availability of a list of supplier components by their ID.
                If UseRealTime is true, Alnevio’s real-time service will be used to fetch the stock availability on-the-fly. Otherwise the latest stock availability in our cloud server will be returned.  
                Note that under some circumstances the real-time service may not be available, in which case the latest stock availability will be returned, indicated by the IsRealTime flag.", Verbs = "GET, POST")]
    [Api(Description = "Query stocks of supplier component by id.")]
    public class GetStockForMultipleSupplierComponentsByIdRequest : IReturn<GetStockForMultipleSupplierComponentsByIdResponse>
    {
        public GetStockForMultipleSupplierComponentsByIdRequest()
        {
            // The list is created here so callers can Add ids right away. Assigning null through
            // the setter replaces it.
            SupplierComponentIds = new List<Int64>();
        }

        #region Required
        [Description("List of supplier component ids")]
        [Category("Required")]
        public List<Int64> SupplierComponentIds { get; set; }
        #endregion

        #region  Optional
        /// <summary>
        /// This flag has three states: null when omitted, true, or false. DefaultValue(false) does
        /// not assign a value.
        /// </summary>
        [Category("Optional")]
        [Description("A flag that determines if it real time data is returned")]
        [DefaultValue(false)]
        public bool? UseRealTime { get; set; }
        #endregion
    }
}
