/*
 * Defines the request for supplier components linked to a set of manufacturer component ids,
 * answered over GET or POST with a bare list of SupplierComponent records. Optional supplier ids
 * and an InStock flag narrow the query.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
	[Route("/B764B30B-6631-43D8-8D80-732536AE177F", Verbs = "GET, POST", Summary= "GetSupplierComponentsByManufacturerComponentIdsForAltium", Notes= "Search supplier components that are linked to a manufacturer components by its ID.")]
    [Api(Description = "Query supplier components by manufacturer component ids for Altium.")]
    [ApiMethod(Name = "B764B30B-6631-43D8-8D80-732536AE177F", Description = "GetSupplierComponentsByManufacturerComponentIdsForAltium")]
    public class GetSupplierComponentsByManufacturerComponentIdsForAltiumRequest : IReturn<GetSupplierComponentsByManufacturerComponentIdsForAltiumResponse>
    {
        /// <summary>
        /// Both id lists start empty, so an omitted list arrives as an empty collection. InStock is
        /// set explicitly to false, which matches the bool default.
        /// </summary>
        public GetSupplierComponentsByManufacturerComponentIdsForAltiumRequest()
        {
            InStock = false;
            SupplierIds = new List<long>();
            ManufacturerComponentIds = new List<long>();
        }

        [Category("Required")]
        [Description("Ids of manufacturer components.")]
        public List<long> ManufacturerComponentIds { get; set; }

        [Category("Optional")]
        [Description("Ids of supplier components.")]
        public List<long> SupplierIds { get; set; }

        /// <summary>
        /// This flag carries no Category or Description attribute, unlike the two id lists above
        /// it.
        /// </summary>
        public bool InStock { get; set; }
    }

    public class GetSupplierComponentsByManufacturerComponentIdsForAltiumResponse : List<SupplierComponent>
    {
    }
}
