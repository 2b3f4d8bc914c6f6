// Stand-in for ServiceStack v3's client-side authentication types: Auth and AuthResponse
// (ServiceStack.Common.ServiceClient.Web) and ResponseStatus/ResponseError
// (ServiceStack.ServiceInterface.ServiceModel). Only the members the project uses.
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;

namespace ServiceStack.Common.ServiceClient.Web
{
    /// <summary>
    /// Sign-in request; provider names the auth provider and is part of the path.
    /// </summary>
    [Route("/auth/{provider}", "GET, POST")]
    [Route("/auth", "GET, POST")]
    public class Auth : IReturn<AuthResponse>
    {
        public string provider { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// Sign-in answer; ResponseStatus.ErrorCode is null when the sign-in succeeded.
    /// </summary>
    public class AuthResponse
    {
        public AuthResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public string SessionId { get; set; }
        public string UserName { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}

namespace ServiceStack.ServiceInterface.ServiceModel
{
    /// <summary>
    /// Outcome of a call: ErrorCode and Message stay null on success.
    /// </summary>
    public class ResponseStatus
    {
        public ResponseStatus()
        {
            Errors = new List<ResponseError>();
        }

        public string ErrorCode { get; set; }
        public string Message { get; set; }
        public List<ResponseError> Errors { get; set; }
    }

    /// <summary>
    /// One error of a failed call.
    /// </summary>
    public class ResponseError
    {
        public string ErrorCode { get; set; }
        public string FieldName { get; set; }
        public string Message { get; set; }
    }
}
