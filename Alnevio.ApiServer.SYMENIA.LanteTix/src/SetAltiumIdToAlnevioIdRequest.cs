/*
 * PUT or POST request pairing one Altium id string with a numeric Alnevio id; IReturnVoid declares
 * no response body.
 */
using ServiceStack.ServiceHost;
namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [Api("Message to set Altium Mapping Item.")]
    [Route("/117A30B0-2B6A-4158-872C-DFBC86C7A1C1", "PUT,POST", Summary = "Message to set Altium Mapping Item.")]
    public class SetAltiumIdToAlnevioIdRequest : IReturnVoid
    {
        public string AltiumId { get; set; }

        public long AlnevioId { get; set; }
    }
}
