/*
 * Client error report carrying the client id, the API key, an error code and a description. It
 * declares itself as its own return type.
 */
using System;
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [Api(Description = "Client Error.")]
    [ApiMethod(Name = "22EAC667-82E9-4C69-82B4-B740A71A1608", Description = "ReportClientErrorRequest")]
    [Route("/22EAC667-82E9-4C69-82B4-B740A71A1608", Summary = "ReportClientErrorRequest", Notes = "Client Error.", Verbs = "GET, POST")]
    public class ReportClientErrorRequest : IReturn<ReportClientErrorRequest>
    {
        public Guid ClientID { get; set; }

        public Guid ApiKey { get; set; }

        public int Code { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Two reports are equal when all four fields match, and Description uses string equality,
        /// so two null descriptions match. A null argument or any other type yields false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var Instance = obj as ReportClientErrorRequest;
            if (Instance == null)
                return false;

            return Instance.Code == Code && 
                Instance.ClientID == ClientID && 
                Instance.ApiKey == ApiKey &&
                Instance.Description == Description ;
        }
    }
}
