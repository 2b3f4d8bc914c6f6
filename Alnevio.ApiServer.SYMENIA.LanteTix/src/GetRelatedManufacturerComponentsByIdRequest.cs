/*
 * Defines the request for components related to one manufacturer component id. The response places
 * them in a prefix hierarchy: it holds the matched prefix and its id, an optional parent prefix
 * id, a map of child prefixes and the related components.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using System.ComponentModel;
using Alnevio.ApiServer.SYMENIA.ClientDto;
namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [Route("/5B5570F1-0C18-40CB-8368-743086A2F1FC", Verbs = "GET, POST", Summary = "GetRelatedManufacturerComponentsByIdRequest", Notes = "Get Related Manufacturer Components By Id.")]
    [Api(Description = "Get Related Manufacturer Components By Id.")]
    [ApiMethod(Name = "5B5570F1-0C18-40CB-8368-743086A2F1FC", Description = "GetRelatedManufacturerComponentsByIdRequest")]
    public class GetRelatedManufacturerComponentsByIdRequest : IReturn<GetRelatedManufacturerComponentsByIdResponse>
    {
        [Category("Required")]
        [Description("Manufacturer Component Id.")]
        public long ManufacturerComponentId { get; set; }
    }

    public class GetRelatedManufacturerComponentsByIdResponse
    {
        /// <summary>
        /// Both collections start empty, so a response without children or components holds empty
        /// collections rather than null.
        /// </summary>
        public GetRelatedManufacturerComponentsByIdResponse()
        {
            ManufacturerComponents = new List<AltiumManufacturerComponent>();
            ChildPrefixes = new Dictionary<long, string>();
        }
        /// <summary>
        /// These ids are nullable so a response can leave the prefix or its parent unset.
        /// ChildPrefixes is keyed by a long id, with the prefix text as the value.
        /// </summary>
        public long? ParentPrefixId { get; set; }
        public long? PrefixId { get; set; }
        public string Prefix { get; set; }
        public Dictionary<long, string> ChildPrefixes { get; set; }
        public List<AltiumManufacturerComponent> ManufacturerComponents { get; set; }
    }
}
