/*
 * Request and response pair for logging in with a username and password at /auth/apikey. The
 * IReturn marker ties the request to its response type for typed ServiceStack clients.
 */
using ServiceStack.ServiceHost;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [Api("Authenticate")]
    [Route("/auth/apikey", Summary = "Authentication", Notes = "", Verbs = "GET, POST")]
    public class AuthenticationRequest : IReturn<AuthenticationResponse>
    {
        /// <summary>
        /// Per its description, the API key goes in this field rather than a user name.
        /// </summary>
        [Description("Use API Key to authenticate.")]
        public string Username { get; set; }
        [Description("Password to authenticate.")]
        public string Password{ get; set; }
    }


    public class AuthenticationResponse
    {
        public string SessionId { get; set; }

        public string Username { get; set; }
    }
}
