/*
 * Request for one supplier component by its id. Its response type derives from SupplierComponent,
 * so the component's own fields form the response body.
 */
using ServiceStack.ServiceHost;
using System;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    // Supplier components
    [ApiMethod(Name = "ECDF9BA9-C038-46D3-AFA2-E297E03B5E58", Description = "GetSupplierComponentById")]
    [Route("/ECDF9BA9-C038-46D3-AFA2-E297E03B5E58", Summary = "GetSupplierComponentById", Notes = "Search a supplier component by its ID.", Verbs = "GET, POST")]
    [Api(Description = "Query supplier component by id.")]
    public class GetSupplierComponentByIdRequest : IReturn<GetSupplierComponentByIdResponse>
    {
        #region Required
        [Category("Required")]
        [Description("Supplier component id")]
        public Int64 SupplierComponentId { get; set; }

        #endregion
    }
}
