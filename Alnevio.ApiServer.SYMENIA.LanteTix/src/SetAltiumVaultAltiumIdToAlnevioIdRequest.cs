/*
 * Defines a PUT/POST message that links one Altium id within a vault to an AlnevioId and expects
 * no response body.
 */
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [Api(Description = "Message to set Altium Vault Mapping Item.")]
    [Route("/E5427D85-B3EC-46CE-BEE9-26BBFE33F4A2", Verbs = "PUT,POST", Summary = "Message to set Altium Vault Mapping Item.")]
    public class SetAltiumVaultAltiumIdToAlnevioIdRequest : IReturnVoid
    {
        /// <summary>
        /// The vault id and the Altium id are plain strings with no default, so they stay null when
        /// omitted.
        /// </summary>
        public string AltiumVaultId { get; set; }
        public string AltiumId { get; set; }
        /// <summary>
        /// An unset AlnevioId is sent as 0.
        /// </summary>
        public long AlnevioId { get; set; }
    }
}
