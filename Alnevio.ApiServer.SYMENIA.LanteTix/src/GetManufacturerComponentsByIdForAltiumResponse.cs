/*
 * Defines the request and response for fetching manufacturer components by a list of ids, for
 * Altium, over GET or POST. The response wraps the results in a ManufacturerComponents property
 * instead of being a list itself.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using System.ComponentModel;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/FD8C84CC-42E2-46F5-B8CC-2BFABFC0FE4D", Verbs = "GET, POST", Summary= "GetManufacturerComponentsByIdForAltiumRequest", Notes= "Search a manufacturer list component by id.")]
    [Api(Description = "Get manufacturer component list by id.")]
    [ApiMethod(Name = "FD8C84CC-42E2-46F5-B8CC-2BFABFC0FE4D", Description = "GetManufacturerComponentsByIdForAltiumRequest")]
    public class GetManufacturerComponentsByIdForAltiumRequest : IReturn<GetManufacturerComponentsByIdForAltiumResponse>
    {
        /// <summary>
        /// The id list starts empty, so a request sent without ids still has a list to iterate.
        /// </summary>
        public GetManufacturerComponentsByIdForAltiumRequest()
        {
            ManufacturerComponentIds = new List<long>();
        }

        [Category("Required")]
        [Description("Id of manufacturer component.")]
        public List<long> ManufacturerComponentIds { get; set; }
    }
    public class GetManufacturerComponentsByIdForAltiumResponse
    {
        /// <summary>
        /// No constructor creates this list, so it stays null until a value is assigned, unlike the
        /// other responses in this document.
        /// </summary>
        public List<AltiumManufacturerComponent> ManufacturerComponents { get; set; }
    }
}
