/*
 * Request for the stock availability of a single supplier component, answered by a list of Stock
 * entries. It mirrors the multiple-id stock request for one id.
 */
using System;
using ServiceStack.ServiceHost;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    // Available Stock
    [ApiMethod(Name = "C9F1E722-D93D-4D2E-A909-E4EBB1917214", Description = "GetStockForSupplierComponentById")]
    [Route("/C9F1E722-D93D-4D2E-A909-E4EBB1917214", Summary = "GetStockForSupplierComponentById", Notes = @"Query the real-time or latest stock availability of a supplier component by its ID.
                If UseRealTime is true, Alnevio’s real-time service will be used to fetch the stock availability on-the-fly. Otherwise the latest stock availability in our cloud server will be returned.  
                Note that under some circumstances the real-time service may not be available, in which case the latest stock availability will be returned, indicated by the IsRealTime flag.", Verbs = "GET, POST")]
    [Api(Description = "Query stocks of supplier components by id.")]
    public class GetStockForSupplierComponentByIdRequest : IReturn<GetStockForSupplierComponentByIdResponse>
    {
        #region Required
        /// <summary>
        /// Int64 has no default here, so an omitted id arrives as 0.
        /// </summary>
        [Description("Id of supplier component.")]
        [Category("Required")]
        public Int64 SupplierComponentId { get; set; }

        #endregion

        #region  Optional
        /// <summary>
        /// The flag is nullable, so the server can tell an omitted flag from an explicit false.
        /// DefaultValue only documents false.
        /// </summary>
        [Category("Optional")]
        [Description("Query realtime stock info.")]
        [DefaultValue(false)]
        public Boolean? UseRealTime { get; set; }
      
        #endregion
    }
}
