/*
 * Defines the request for the schematic symbols of one component, chosen by AlnevioId, over GET or
 * POST. Its response is a bare list of ECADData records, the same element type as the PCB
 * footprint response.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/D46B44B5-BB0C-4A2A-9436-11819463C31B", Verbs = "GET, POST", Summary= "GetSchematicSymbolsForManufacturerComponentByIdForAltium", Notes= "Get schematic symbols of component for Altium.")]
    [Api(Description = "Get schematic symbols of component for Altium.")]
    [ApiMethod(Name = "D46B44B5-BB0C-4A2A-9436-11819463C31B", Description = "GetSchematicSymbolsForManufacturerComponentByIdForAltium")]
    public class GetSchematicSymbolsForManufacturerComponentByIdForAltiumRequest : IReturn<GetSchematicSymbolsForManufacturerComponentByIdForAltiumResponse>
    {
        /// <summary>
        /// No default is set beyond the long's 0, so a request without an id carries 0.
        /// </summary>
        [Category("Required")]
        [Description("AlnevioId")]
        public long AlnevioId { get; set; }
    }

    public class GetSchematicSymbolsForManufacturerComponentByIdForAltiumResponse : System.Collections.Generic.List<LanteTix.Entity.ECADData>
    {
    }
}
