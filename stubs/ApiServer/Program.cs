// Stand-in for the maker's web API server and its BOM analyser service (neither can be had here): a console
// program that answers the routes the plug-in's client calls, found through the [Route] attributes of the
// project's own request types (Alnevio.ApiServer.SYMENIA.ClientDto, Alnevio.ApiServer.SYMENIA.LanteTix, Alnevio.WebServer.SYMENIA), and computes each answer from a catalogue data file.
// Usage: mono ApiServer.exe <port> [catalogue.json] [store.json]
// It listens on http://127.0.0.1:<port>/. Sign-in (Auth at /auth/{provider}, AuthenticationRequest at
// /auth/apikey) accepts the user names (or API keys) listed in the data file and sets the session cookie
// "ss-id"; every other route except error reports needs that session. Favourites (UDS entries) and vault id
// mappings are kept per user in the store file; client error reports are printed and appended to
// client-errors.log beside it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.ClientDto.UserService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceStack.Common.ServiceClient.Web;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Alnevio.ApiServer
{
    /// <summary>
    /// One call being answered: the signed-in user (null before sign-in) and the server's own address.
    /// </summary>
    public class Call
    {
        public string User;
        public string Session;
        public string BaseUrl;
        public HttpListenerResponse Response;
    }

    /// <summary>
    /// A failure answered with an HTTP status and a ResponseStatus body.
    /// </summary>
    public class ApiException : Exception
    {
        public ApiException(int status, string code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }

        public int Status { get; private set; }
        public string Code { get; private set; }
    }

    public static class Program
    {
        #region State
        internal static Catalogue Data;
        internal static Store Store;
        private static string errorLog;
        private static readonly Dictionary<Type, Func<object, Call, object>> handlers = new Dictionary<Type, Func<object, Call, object>>();
        private static readonly List<Tuple<RouteAttribute, Type>> routes = new List<Tuple<RouteAttribute, Type>>();
        /// <summary>
        /// Request types answered without a session.
        /// </summary>
        private static readonly HashSet<Type> open = new HashSet<Type> { typeof(Auth), typeof(AuthenticationRequest), typeof(ReportClientErrorRequest) };
        private static readonly ConcurrentDictionary<string, string> sessions = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Pictures are drawn one at a time: libgdiplus draws text through pango, which is not thread-safe.
        /// </summary>
        private static readonly object drawing = new object();
        #endregion

        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono ApiServer.exe <port> [catalogue.json] [store.json]");
                return 2;
            }
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "catalogue.json");
            string storeFile = args.Length > 2 ? args[2] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "AlnevioApiServer", "store-" + port + ".json");
            Data = JsonConvert.DeserializeObject<Catalogue>(File.ReadAllText(dataFile));
            Store = Store.Load(storeFile);
            errorLog = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(storeFile)), "client-errors.log");
            RegisterSignIn();
            CloudApi.Register();
            BomAnalyser.Register();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("API server on http://127.0.0.1:{0}/ ({1} parts, users: {2}); store {3}; error log {4}", port, Data.Parts.Count, string.Join(", ", Data.Users.Select(u => u.UserName)), storeFile, errorLog);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        #region Routing
        /// <summary>
        /// Answers requests of type T, at the paths and verbs of its [Route] attributes, with the handler.
        /// </summary>
        internal static void On<T>(Func<T, Call, object> handler)
        {
            handlers[typeof(T)] = (request, call) => handler((T)request, call);
            foreach (RouteAttribute route in typeof(T).GetCustomAttributes(typeof(RouteAttribute), true))
            {
                // Fixed paths are tried before paths with {Name} parts, so /auth/apikey wins over /auth/{provider}.
                routes.Insert(route.Path.Contains("{") ? routes.Count : 0, Tuple.Create(route, typeof(T)));
            }
        }

        private static void Serve(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            var call = new Call { BaseUrl = "http://" + request.Url.Authority, Response = context.Response };
            int status = 200;
            try
            {
                string path = request.Url.AbsolutePath;
                if (ServePage(path, context))
                {
                    return;
                }
                // A base address with a path (e.g. http://127.0.0.1:port/bom-analyzer/api) works too: leading
                // segments are dropped until a route matches.
                Dictionary<string, string> values = null;
                Tuple<RouteAttribute, Type> match = null;
                for (string rest = path; match == null && rest != null; rest = rest.IndexOf('/', 1) > 0 ? rest.Substring(rest.IndexOf('/', 1)) : null)
                {
                    match = routes.FirstOrDefault(r => (values = MatchPath(r.Item1.Path, rest)) != null);
                }
                if (match == null)
                {
                    throw new ApiException(404, "NotFound", "No service at " + path);
                }
                if (!match.Item1.AllowsVerb(request.HttpMethod))
                {
                    throw new ApiException(405, "MethodNotAllowed", request.HttpMethod + " is not allowed on " + path);
                }
                call.Session = request.Cookies["ss-id"]?.Value ?? request.Headers["X-ss-id"];
                call.User = call.Session != null && sessions.TryGetValue(call.Session, out string user) ? user : null;
                if (call.User == null && !open.Contains(match.Item2))
                {
                    throw new ApiException(401, "Unauthorized", "Not signed in");
                }
                object result = handlers[match.Item2](Bind(match.Item2, request, values), call);
                status = result == null ? 204 : 200;
                Write(context.Response, status, result);
            }
            catch (Exception e)
            {
                var failure = e as ApiException ?? new ApiException(500, e.GetType().Name, e.Message);
                status = failure.Status;
                if (status == 500)
                {
                    Console.WriteLine(e);
                }
                Write(context.Response, status, new { ResponseStatus = new ResponseStatus { ErrorCode = failure.Code, Message = failure.Message, Errors = { new ResponseError { ErrorCode = failure.Code, Message = failure.Message } } } });
            }
            finally
            {
                Console.WriteLine("{0} {1} {2} {3}", request.HttpMethod, request.Url.PathAndQuery, status, call.User);
            }
        }

        /// <summary>
        /// The values of the template's {Name} parts when the path matches it, else null.
        /// </summary>
        private static Dictionary<string, string> MatchPath(string template, string path)
        {
            string[] want = template.Trim('/').Split('/'), have = path.Trim('/').Split('/');
            var values = new Dictionary<string, string>();
            if (want.Length != have.Length)
            {
                return null;
            }
            for (int i = 0; i < want.Length; i++)
            {
                if (want[i].StartsWith("{"))
                {
                    values[want[i].Trim('{', '}')] = Uri.UnescapeDataString(have[i]);
                }
                else if (!string.Equals(want[i], have[i], StringComparison.OrdinalIgnoreCase))
                {
                    return null;
                }
            }
            return values;
        }

        /// <summary>
        /// Builds the request object from the JSON body, the query string (lists comma-separated) and the path values.
        /// </summary>
        private static object Bind(Type type, HttpListenerRequest request, Dictionary<string, string> values)
        {
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            JToken token = string.IsNullOrWhiteSpace(body) ? new JObject() : JToken.Parse(body);
            if (token is JObject fields)
            {
                foreach (string key in request.QueryString.AllKeys.Where(k => k != null))
                {
                    var property = type.GetProperty(key, System.Reflection.BindingFlags.IgnoreCase | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
                    string text = request.QueryString[key];
                    bool list = property != null && property.PropertyType != typeof(string) && typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType);
                    fields[key] = list ? (JToken)new JArray(text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)) : text;
                }
                foreach (var value in values)
                {
                    fields[value.Key] = value.Value;
                }
            }
            return token.ToObject(type);
        }

        private static void Write(HttpListenerResponse response, int status, object result)
        {
            byte[] bytes = result == null ? new byte[0] : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
            Write(response, status, "application/json; charset=utf-8", bytes);
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] bytes)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
        #endregion

        #region Sign-in and error reports
        private static void RegisterSignIn()
        {
            On<Auth>((r, c) =>
            {
                if (string.Equals(r.provider, "logout", StringComparison.OrdinalIgnoreCase))
                {
                    sessions.TryRemove(c.Session ?? string.Empty, out string _);
                    return new AuthResponse();
                }
                UserInfo user = FindUser(r.UserName);
                return new AuthResponse { SessionId = StartSession(c, user), UserName = user.UserName };
            });
            On<AuthenticationRequest>((r, c) =>
            {
                UserInfo user = FindUser(r.Username);
                return new AuthenticationResponse { SessionId = StartSession(c, user), Username = user.UserName };
            });
            On<GetAPIKeyByAccountRequest>((r, c) => new List<string> { FindUser(c.User).ApiKey });
            On<ReportClientErrorRequest>((r, c) =>
            {
                string user = c.User ?? Data.Users.FirstOrDefault(u => Guid.TryParse(u.ApiKey, out Guid key) && key == r.ApiKey)?.UserName ?? "unknown user";
                string line = string.Format("{0:u} client error {1} from {2} (API key {3}): {4}", DateTime.UtcNow, r.Code, user, r.ApiKey, r.Description);
                lock (errorLog)
                {
                    File.AppendAllText(errorLog, line + Environment.NewLine);
                }
                Console.WriteLine(line);
                return r;
            });
        }

        /// <summary>
        /// The data file's user with this name or API key; there is no password check (a plain stand-in).
        /// </summary>
        private static UserInfo FindUser(string nameOrKey)
        {
            return Data.Users.FirstOrDefault(u => string.Equals(u.UserName, nameOrKey, StringComparison.OrdinalIgnoreCase) || string.Equals(u.ApiKey, nameOrKey, StringComparison.OrdinalIgnoreCase))
                ?? throw new ApiException(401, "Unauthorized", "Invalid UserName or Password");
        }

        private static string StartSession(Call call, UserInfo user)
        {
            string id = Guid.NewGuid().ToString("N");
            sessions[id] = user.UserName;
            call.Response.AppendCookie(new Cookie("ss-id", id, "/"));
            return id;
        }
        #endregion

        #region Pages
        /// <summary>
        /// Serves the part pages (/part/{id}, /datasheet/{id}) and pictures (/img/{id}.png, /ecad/symbol/{id}.png,
        /// /ecad/footprint/{id}.png) that the answers link to.
        /// </summary>
        private static bool ServePage(string path, HttpListenerContext context)
        {
            Match m = Regex.Match(path, @"^/(part|datasheet|img|ecad/symbol|ecad/footprint)/(\d+)(\.png)?$");
            PartInfo part = m.Success ? Data.Part(long.Parse(m.Groups[2].Value)) : null;
            if (part == null)
            {
                return false;
            }
            string kind = m.Groups[1].Value;
            if (kind == "part" || kind == "datasheet")
            {
                string rows = string.Concat(part.Parameters.Select(p => "<tr><td>" + WebUtility.HtmlEncode(p.Key) + "</td><td>" + WebUtility.HtmlEncode(p.Value) + "</td></tr>"));
                string html = string.Format("<html><body><h1>{0}</h1><p>{1}, {2}</p><p>{3}</p><table>{4}</table></body></html>", WebUtility.HtmlEncode(part.Mpn), WebUtility.HtmlEncode(part.Manufacturer), WebUtility.HtmlEncode(part.Category), WebUtility.HtmlEncode(part.Description), rows);
                Write(context.Response, 200, "text/html; charset=utf-8", Encoding.UTF8.GetBytes(html));
                return true;
            }
            byte[] picture;
            lock (drawing)
            {
                picture = Picture(part, kind);
            }
            Write(context.Response, 200, "image/png", picture);
            return true;
        }

        /// <summary>
        /// Draws the part's picture: a package body, its schematic symbol or its footprint pads, with the pin
        /// count taken from the symbol name ("MCU 48-pin"), else 2.
        /// </summary>
        private static byte[] Picture(PartInfo part, string kind)
        {
            Match count = Regex.Match(part.Symbol ?? string.Empty, @"(\d+)-pin");
            int pins = count.Success ? int.Parse(count.Groups[1].Value) : 2, side = Math.Min((pins + 1) / 2, 16);
            using (var bitmap = new Bitmap(200, 150))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 8))
            {
                g.Clear(Color.White);
                var body = new Rectangle(60, 25, 80, 10 + side * 6);
                for (int i = 0; i < side; i++)
                {
                    int y = body.Top + 8 + i * 6;
                    if (kind == "ecad/footprint")
                    {
                        g.FillRectangle(Brushes.Firebrick, body.Left - 12, y - 2, 18, 4);
                        g.FillRectangle(Brushes.Firebrick, body.Right - 6, y - 2, 18, 4);
                    }
                    else
                    {
                        g.DrawLine(Pens.DarkBlue, body.Left - 15, y, body.Left, y);
                        g.DrawLine(Pens.DarkBlue, body.Right, y, body.Right + 15, y);
                    }
                }
                if (kind == "img")
                {
                    g.FillRectangle(Brushes.DimGray, body);
                }
                else
                {
                    g.DrawRectangle(kind == "ecad/footprint" ? Pens.Goldenrod : Pens.DarkRed, body);
                }
                g.DrawString(kind == "ecad/footprint" ? part.Footprint : part.Symbol, font, Brushes.Black, 4, 4);
                g.DrawString(part.Mpn, font, Brushes.Black, 4, 132);
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    return stream.ToArray();
                }
            }
        }
        #endregion
    }
}
