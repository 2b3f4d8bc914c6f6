/*
 * Tests that the shared cloud connector's connection state, API key and subscription data follow
 * what a local web API answers when signing in. The WebApi class fixture starts that server once
 * per class. It points the connector's credential callbacks at the static userName field,
 * initialises the cloud globals, keeps the last registered service connection as the one to watch,
 * and hooks the configuration manager into status changes. Each test signs in through SignInAs,
 * which sets userName and the address and then reconnects. The server answers later requests only
 * if they carry the session cookie handed out by a successful sign-in. The tests share static
 * state in the "Cloud" collection, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.ClientDto.UserService;
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.Platform.Cloud;
using Alnevio.Platform.Core;
using Newtonsoft.Json.Linq;
using ServiceStack.ServiceHost;
using Xunit;

namespace Alnevio.Tests
{
    /// <summary>
    /// The shared cloud connector signing in as the plug-in's start does (registered service connected through
    /// ConnectionManager), and the subscription tiers and expiry it then loads.
    /// </summary>
    [Collection("Cloud")]
    public class CloudConnectionTests : IClassFixture<CloudConnectionTests.WebApi>
    {
        /// <summary>
        /// A web API on 127.0.0.1 answering the sign-in and the requests made on connecting: one account ("ann"),
        /// whose session cookie every other request must carry, with an expired premier and a running basic
        /// subscription.
        /// </summary>
        public sealed class WebApi : IDisposable
        {
            /// <summary>
            /// The key returned by the API key request; the first test checks that the connector
            /// holds exactly this value after connecting.
            /// </summary>
            public const string ApiKey = "3f2504e0-4f89-11d3-9a0c-0305e82c3301";
            /// <summary>
            /// A fresh value per fixture: the sign-in sends it as the ss-id cookie, and every later
            /// request is compared against it.
            /// </summary>
            readonly string session = Guid.NewGuid().ToString("N");
            readonly TestWebApi api;
            /// <summary>
            /// The service connection whose ConnectionState SignInAs returns after each reconnect.
            /// </summary>
            public readonly ServiceConnectionObject CloudService;

            public WebApi()
            {
                // Answer decides the response for each request from its path and body; a null
                // answer stands for a 401.
                api = new TestWebApi((context, body) => Answer(context, context.Request.Url.AbsolutePath, body), new object());

                // The callbacks are read when connecting, so the userName that SignInAs sets
                // before reconnecting is the name sent to the server.
                BaseCloudConnector.ConfigureDependencies(() => userName, () => "secret", () => false);
                CloudGlobal.Initialise();
                // Takes the last entry of the list, which is expected to be the cloud service that
                // CloudGlobal.Initialise has just registered.
                CloudService = ConnectionManager.AllServiceConnectionObjects.Last();
                // Subscribes the configuration manager to status changes, which is how the
                // subscription details checked after connecting get loaded.
                ConnectionManager.RegisterServiceConnectionStatusChangedEx(CloudConfigurationManager.ServiceConnectionStatusChanged);
            }

            public string Address => api.Address;

            static string PathOf<T>()
            {
                // Reads the route from the request type's RouteAttribute, so the server matches
                // the same paths the client calls; a type without the attribute would throw a
                // NullReferenceException here.
                return typeof(T).GetCustomAttribute<RouteAttribute>().Path;
            }

            /// <summary>
            /// The answer to a request, or null for 401 (unknown user, or no session).
            /// </summary>
            object Answer(HttpListenerContext context, string path, string body)
            {
                // Only "ann" may sign in; "bob" and an empty name get null, which the first test
                // expects to become error_credentials.
                if (path == PathOf<AuthenticationRequest>())
                {
                    // The cast gives null when the body has no Username, and null also compares
                    // unequal to "ann".
                    if ((string)JObject.Parse(body)["Username"] != "ann")
                    {
                        return null;
                    }
                    // The cookie goes on the response so that the client sends ss-id back with
                    // each later request.
                    context.Response.AppendCookie(new Cookie("ss-id", session, "/"));
                    return new AuthenticationResponse { SessionId = session, Username = "ann" };
                }
                // Every path other than sign-in needs the cookie; a request without one reads null
                // through ?. and is refused.
                if (context.Request.Cookies["ss-id"]?.Value != session)
                {
                    return null;
                }
                if (path == PathOf<GetAPIKeyByAccountRequest>())
                {
                    return new List<string> { ApiKey };
                }
                // A basic subscription running for one more year and a premier one that expired
                // yesterday; the second test relies on the expired premier still being chosen as
                // the higher tier.
                if (path == PathOf<GetSubscriptionConfigurationDetailsByAccountRequest>())
                {
                    var subscriptions = new GetSubscriptionConfigurationDetailsByAccountResponse();
                    subscriptions.VaultSubscriptionDetails.Add(Subscription("basic-vault", AlnevioSubscriptionState.CSS_BASIC, DateTime.UtcNow.AddYears(1)));
                    subscriptions.VaultSubscriptionDetails.Add(Subscription("premier-vault", AlnevioSubscriptionState.CSS_PREMIER, DateTime.UtcNow.AddDays(-1)));
                    return subscriptions;
                }
                if (path == PathOf<GetAllSuppliersRequest>())
                {
                    return new GetAllSuppliersResponse();
                }
                // Any other request made while connecting gets an empty list.
                return new List<object>();
            }

            /// <summary>
            /// The tier fills both Type (its name) and SubscriptionType (its number), and
            /// CreationDate is set one year before expiry.
            /// </summary>
            static VaultSubscriptionConfigurationDetail Subscription(string serverName, AlnevioSubscriptionState tier, DateTime expiry)
            {
                return new VaultSubscriptionConfigurationDetail
                {
                    ServerName = serverName,
                    Type = tier.ToString(),
                    SubscriptionType = (int)tier,
                    CreationDate = expiry.AddYears(-1),
                    ExpiryDate = expiry,
                    Excluded_Attributes_Columns = new List<string>(),
                    Default_Suppliers = new List<string>()
                };
            }

            public void Dispose()
            {
                api.Dispose();
            }
        }

        /// <summary>
        /// Static because the credential callback set up in the fixture reads it; it carries the
        /// last name signed in across tests.
        /// </summary>
        static string userName;
        readonly WebApi webApi;

        public CloudConnectionTests(WebApi initWebApi)
        {
            webApi = initWebApi;
        }

        /// <summary>
        /// Signs in again as the options page does after a change of login.
        /// </summary>
        ServiceConnectionObject.E_ConnectionState? SignInAs(string user, string address)
        {
            // The name and address must be set before the reconnect, since connecting reads them.
            userName = user;
            BaseCloudConnector.APIAddress = address;
            ConnectionManager.DisconnectAlnevioRelatedServices();
            ConnectionManager.ConnectAlnevioServices();
            // Read as soon as ConnectAlnevioServices returns; the tests compare this value
            // directly.
            return webApi.CloudService.ConnectionState;
        }

        [Fact]
        public void TheConnectionStateFollowsTheAnswerToTheSignIn()
        {
            // A name the server does not know leaves the service in error_credentials and the
            // connector not connected.
            Assert.Equal(ServiceConnectionObject.E_ConnectionState.error_credentials, SignInAs("bob", webApi.Address));
            Assert.False(CloudGlobal.CloudConnector.IsCloudConnected());
            Assert.Equal(ServiceConnectionObject.E_ConnectionState.error_credentials, SignInAs(string.Empty, webApi.Address));
            // A free port with nothing listening gives error_network instead of a credentials
            // error.
            Assert.Equal(ServiceConnectionObject.E_ConnectionState.error_network, SignInAs("ann", "http://127.0.0.1:" + TestHost.FreePort()));

            // Signing in as ann connects the service and loads the key through the session cookie.
            Assert.Equal(ServiceConnectionObject.E_ConnectionState.connected, SignInAs("ann", webApi.Address));
            Assert.True(CloudGlobal.CloudConnector.IsCloudConnected());
            Assert.Equal(WebApi.ApiKey, CloudGlobal.CloudConnector.AlnevioAPIKey);
            // Loaded on connecting, through the session.
            Assert.Equal(2, CloudConfigurationManager.AllActiveVaultSubscriptionDetails.Count);

            // Disconnecting sets the service to disconnected and clears the API key.
            CloudGlobal.CloudConnector.DisconnectCloud();
            Assert.Equal(ServiceConnectionObject.E_ConnectionState.disconnected, webApi.CloudService.ConnectionState);
            Assert.Null(CloudGlobal.CloudConnector.AlnevioAPIKey);
        }

        [Fact]
        public void TheHighestTierIsActiveUnlessASubscriptionIsChosenAndExpiryIsKept()
        {
            Assert.Equal(ServiceConnectionObject.E_ConnectionState.connected, SignInAs("ann", webApi.Address));

            // With nothing chosen, the premier subscription is active even though it has expired,
            // and it brings three services.
            Assert.Equal("premier-vault", CloudConfigurationManager.ActiveVaultSubscriptionDetail.ServerName);
            Assert.Equal(new List<CloudConfigurationManager.E_SupportedServices> { CloudConfigurationManager.E_SupportedServices.alnevio_part_search, CloudConfigurationManager.E_SupportedServices.alnevio_analytics, CloudConfigurationManager.E_SupportedServices.alnevio_data_management },
                CloudConfigurationManager.GetSupportedServices());
            Assert.True(CloudConfigurationManager.HasSubscriptionExpired());
            Assert.Contains("Status: EXPIRED", CloudConfigurationManager.ActiveVaultSubscriptionDetail.GetSubscriptionSummary());

            // Chooses a subscription by its server name; the supported services and the expiry
            // then follow the basic subscription.
            CloudConfigurationManager.ConfigureActiveSubscription("basic-vault");

            Assert.Equal(new List<CloudConfigurationManager.E_SupportedServices> { CloudConfigurationManager.E_SupportedServices.alnevio_part_search }, CloudConfigurationManager.GetSupportedServices());
            Assert.False(CloudConfigurationManager.HasSubscriptionExpired());
            Assert.Contains("Vault not supported for current subscription", CloudConfigurationManager.ActiveVaultSubscriptionDetail.GetHostedVaultSummary());
        }
    }
}
