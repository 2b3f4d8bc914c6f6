/*
 * Defines the request for the PCB footprints of one component, chosen by AlnevioId, over GET or
 * POST. The response is a bare list of Entity.ECADData records rather than an object with fields.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/ABD31518-B4A1-488D-9896-B1DAD28D2F84", Verbs = "GET, POST", Summary= "GetPCBFootprintsForManufacturerComponentByIdForAltium", Notes= "Get PCB footprints of component for Altium.")]
    [Api(Description = "Get PCB footprints of component for Altium.")]
    [ApiMethod(Name = "ABD31518-B4A1-488D-9896-B1DAD28D2F84", Description = "GetPCBFootprintsForManufacturerComponentByIdForAltium")]
    public class GetPCBFootprintsForManufacturerComponentByIdForAltiumRequest : IReturn<GetPCBFootprintsForManufacturerComponentByIdForAltiumResponse>
    {
        /// <summary>
        /// The property is a long with no constructor default, so a request that omits it carries
        /// 0.
        /// </summary>
        [Category("Required")]
        [Description("AlnevioId")]
        public long AlnevioId { get; set; }
    }

    public class GetPCBFootprintsForManufacturerComponentByIdForAltiumResponse : System.Collections.Generic.List<Entity.ECADData>
    {
    }
}
