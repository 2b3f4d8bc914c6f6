/*
 * Defines the request and response for walking related components by prefix id, with the same
 * response shape as the lookup by component id. A caller can take a key from ChildPrefixes or the
 * ParentPrefixId of one response and send it as PrefixId in the next request to move down or up
 * the hierarchy.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using System.ComponentModel;
using Alnevio.ApiServer.SYMENIA.ClientDto;
namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [Route("/0A7A58D0-524A-42B7-A227-7F7AA2E9A3DC", Verbs = "GET, POST", Summary = "GetRelatedManufacturerComponentsByPrefixIdRequest", Notes = "Get Related Manufacturer Components By Prefix Id.")]
    [Api(Description = "Get Related Manufacturer Components By Prefix Id.")]
    [ApiMethod(Name = "0A7A58D0-524A-42B7-A227-7F7AA2E9A3DC", Description = "GetRelatedManufacturerComponentsByPrefixIdRequest")]
    public class GetRelatedManufacturerComponentsByPrefixIdRequest : IReturn<GetRelatedManufacturerComponentsByPrefixIdResponse>
    {
        [Category("Required")]
        [Description("Prefix Id.")]
        public long PrefixId { get; set; }
    }

    public class GetRelatedManufacturerComponentsByPrefixIdResponse
    {
        /// <summary>
        /// Both collections are created empty, so a prefix without children or components yields
        /// empty collections, not null.
        /// </summary>
        public GetRelatedManufacturerComponentsByPrefixIdResponse()
        {
            ManufacturerComponents = new List<AltiumManufacturerComponent>();
            ChildPrefixes = new Dictionary<long, string>();
        }
        /// <summary>
        /// These are nullable so the response can report no parent prefix, and no prefix at all.
        /// </summary>
        public long? ParentPrefixId { get; set; }
        public long? PrefixId { get; set; }
        public string Prefix { get; set; }
        public Dictionary<long, string> ChildPrefixes { get; set; }
        public List<AltiumManufacturerComponent> ManufacturerComponents { get; set; }
    }
}
