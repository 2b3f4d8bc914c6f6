/*
 * Defines the vault-scoped counterpart of the mappings message. It names an AltiumVaultId
 * alongside the batch of MelnotroMappingItem entries and expects no response body.
 */
using ServiceStack.ServiceHost;
using System.Collections.Generic;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [Api(Description = "Message to set Altium Vault Mapping Items.")]
    [Route("/D5E6BF76-BF3A-4284-AFCD-9B7BACC12F75", Verbs = "PUT,POST", Summary = "Message to set Altium Vault Mapping Items.")]
    public class SetAltiumVaultMappingsRequest : IReturnVoid
    {
        /// <summary>
        /// Mappings starts empty, so an empty batch is a list rather than null.
        /// </summary>
        public SetAltiumVaultMappingsRequest()
        {
            Mappings = new List<MelnotroMappingItem>();
        }

        public string AltiumVaultId { get; set; }

        public List<MelnotroMappingItem> Mappings { get; set; }


    }
}
