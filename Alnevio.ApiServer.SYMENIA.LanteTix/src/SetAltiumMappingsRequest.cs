/*
 * Defines a message, accepted on PUT or POST, that carries a batch of MelnotroMappingItem entries.
 * IReturnVoid marks that callers expect no response body.
 */
using ServiceStack.ServiceHost;
using System.Collections.Generic;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [Api(Description = "Message to set Altium Mapping Items.")]
    [Route("/9B158FFE-72DF-4076-A83B-BF3B52A8E2D5", Verbs = "PUT,POST", Summary = "Message to set Altium Mapping Items.")]
    public class SetAltiumMappingsRequest : IReturnVoid
    {
        /// <summary>
        /// The list starts empty, so a message with no entries holds an empty collection, not null.
        /// </summary>
        public SetAltiumMappingsRequest()
        {
            Mappings = new List<MelnotroMappingItem>();
        }

        public List<MelnotroMappingItem> Mappings { get; set; }
    }
}
