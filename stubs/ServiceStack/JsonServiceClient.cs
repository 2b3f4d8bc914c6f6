// Stand-in for ServiceStack v3's JSON service client (ServiceStack.ServiceClient.Web.JsonServiceClient and
// WebServiceException), its client interface (ServiceStack.Service.IServiceClient) and the request-to-URL
// helper (ServiceStack.UrlExtensions). A request goes as JSON (Newtonsoft.Json) to BaseUri plus the path of
// the request type's [Route] that allows the verb, {Name} parts filled from the request; GET and DELETE send
// the other properties as a query string (lists comma-separated). The response body is read as the request's
// IReturn<T> type; a status of 400 or more raises WebServiceException. Cookies (the sign-in session) are kept
// per client.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceStack.Common.ServiceClient.Web;
using ServiceStack.Service;
using ServiceStack.ServiceHost;

namespace ServiceStack
{
    /// <summary>
    /// Builds the relative URL of a request from its [Route] attributes.
    /// </summary>
    public static class UrlExtensions
    {
        /// <summary>
        /// Path (plus query string for GET and DELETE) of the first route that allows the verb and whose
        /// {Name} parts all have values.
        /// </summary>
        public static string ToUrl(this object request, string verb)
        {
            var props = request.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            foreach (RouteAttribute route in request.GetType().GetCustomAttributes(typeof(RouteAttribute), true))
            {
                if (!route.AllowsVerb(verb))
                {
                    continue;
                }
                var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                bool complete = true;
                string path = System.Text.RegularExpressions.Regex.Replace(route.Path, @"\{(\w+)\}", m =>
                {
                    var p = props.FirstOrDefault(x => string.Equals(x.Name, m.Groups[1].Value, StringComparison.OrdinalIgnoreCase));
                    object value = p?.GetValue(request);
                    complete &= value != null;
                    used.Add(m.Groups[1].Value);
                    return Uri.EscapeDataString(FormatValue(value));
                });
                if (!complete)
                {
                    continue;
                }
                if (verb == "GET" || verb == "DELETE")
                {
                    var query = props.Where(p => !used.Contains(p.Name)).Select(p => new { p.Name, Value = p.GetValue(request) }).Where(x => x.Value != null)
                        .Select(x => x.Name + "=" + Uri.EscapeDataString(FormatValue(x.Value))).ToList();
                    if (query.Count > 0)
                    {
                        path += "?" + string.Join("&", query);
                    }
                }
                return path;
            }
            throw new InvalidOperationException("No route of " + request.GetType().Name + " allows " + verb);
        }

        /// <summary>
        /// Text form of a value in a path or query: lists comma-separated, dates ISO 8601, invariant numbers.
        /// </summary>
        private static string FormatValue(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is DateTime date)
            {
                return date.ToString("o", CultureInfo.InvariantCulture);
            }
            if (value is bool b)
            {
                return b ? "true" : "false";
            }
            if (value is IEnumerable list && !(value is string))
            {
                return string.Join(",", list.Cast<object>().Select(FormatValue));
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}

namespace ServiceStack.Service
{
    /// <summary>
    /// Typed calls of a service client.
    /// </summary>
    public interface IServiceClient
    {
        TResponse Get<TResponse>(IReturn<TResponse> request);
        TResponse Post<TResponse>(IReturn<TResponse> request);
        void Post(IReturnVoid request);
        TResponse Send<TResponse>(IReturn<TResponse> request);
        void Send(IReturnVoid request);
    }
}

namespace ServiceStack.ServiceClient.Web
{
    /// <summary>
    /// Raised when the server answers with an error status.
    /// </summary>
    public class WebServiceException : Exception
    {
        public WebServiceException(int statusCode, string statusDescription, string responseBody)
            : base(ReadErrorMessage(responseBody) ?? statusDescription)
        {
            StatusCode = statusCode;
            StatusDescription = statusDescription;
            ResponseBody = responseBody;
            try
            {
                ErrorCode = (string)JObject.Parse(responseBody).SelectToken("ResponseStatus.ErrorCode");
            }
            catch (Exception)
            {
            }
        }

        public int StatusCode { get; private set; }
        public string StatusDescription { get; private set; }
        public string ResponseBody { get; private set; }
        public string ErrorCode { get; private set; }

        /// <summary>
        /// ResponseStatus.Message of a JSON error body, else null.
        /// </summary>
        private static string ReadErrorMessage(string body)
        {
            try
            {
                return (string)JObject.Parse(body).SelectToken("ResponseStatus.Message");
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Client of a JSON web service.
    /// </summary>
    public class JsonServiceClient : IServiceClient
    {
        public JsonServiceClient(string baseUri)
        {
            BaseUri = baseUri;
            CookieContainer = new CookieContainer();
        }

        public string BaseUri { get; set; }

        /// <summary>
        /// Credentials of the client: set directly, or by a successful Auth post.
        /// </summary>
        public string UserName { get; set; }
        public string Password { get; set; }

        public IWebProxy Proxy { get; set; }
        public CookieContainer CookieContainer { get; set; }

        /// <summary>
        /// Request timeout in milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 100000;

        public TResponse Get<TResponse>(IReturn<TResponse> request)
        {
            return Send<TResponse>("GET", request);
        }

        public TResponse Post<TResponse>(IReturn<TResponse> request)
        {
            return Send<TResponse>("POST", request);
        }

        public void Post(IReturnVoid request)
        {
            Send<object>("POST", request);
        }

        /// <summary>
        /// Sends with POST when a route allows it, else with the first verb of the first route.
        /// </summary>
        public TResponse Send<TResponse>(IReturn<TResponse> request)
        {
            return Send<TResponse>(PreferredVerb(request), request);
        }

        public void Send(IReturnVoid request)
        {
            Send<object>(PreferredVerb(request), request);
        }

        /// <summary>
        /// Sends the request with the verb and reads the response body as TResponse.
        /// </summary>
        public TResponse Send<TResponse>(string verb, object request)
        {
            verb = verb.ToUpperInvariant();
            var web = (HttpWebRequest)WebRequest.Create(BaseUri.TrimEnd('/') + request.ToUrl(verb));
            web.Method = verb;
            web.Accept = "application/json";
            web.CookieContainer = CookieContainer;
            web.Timeout = Timeout;
            if (Proxy != null)
            {
                web.Proxy = Proxy;
            }
            if (verb != "GET" && verb != "DELETE")
            {
                byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request));
                web.ContentType = "application/json; charset=utf-8";
                web.ContentLength = body.Length;
                using (Stream stream = web.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            string text;
            try
            {
                using (var response = (HttpWebResponse)web.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse failed)
            {
                using (failed)
                using (var reader = new StreamReader(failed.GetResponseStream(), Encoding.UTF8))
                {
                    throw new WebServiceException((int)failed.StatusCode, failed.StatusDescription, reader.ReadToEnd());
                }
            }
            TResponse result = string.IsNullOrWhiteSpace(text) ? default(TResponse) : JsonConvert.DeserializeObject<TResponse>(text);
            if (request is Auth auth && result is AuthResponse signedIn && signedIn.ResponseStatus?.ErrorCode == null)
            {
                UserName = auth.UserName;
                Password = auth.Password;
            }
            return result;
        }

        private static string PreferredVerb(object request)
        {
            var routes = request.GetType().GetCustomAttributes(typeof(RouteAttribute), true).Cast<RouteAttribute>().ToList();
            if (routes.Count == 0 || routes.Any(r => r.AllowsVerb("POST")))
            {
                return "POST";
            }
            return routes[0].Verbs.Split(',')[0].Trim();
        }
    }
}
