/*
 * Holds the process-wide cloud subscription state in static fields and turns it into the services
 * the client may use. When a connection change reports the Alnevio service as connected,
 * enumerations are reloaded, the account's subscriptions are fetched and sorted, and one is chosen
 * as active. GetSupportedServices and HasSubscriptionExpired read only that active subscription,
 * so they depend on a prior configuration.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Cloud
{
    public class CloudConfigurationManager : CoreConfigurationManager
    {
        #region fields
        /// <summary>
        /// Optional callback that ConfigureActiveSubscription calls only when no identifier is
        /// passed in.
        /// </summary>
        protected static Func<string> getSubscriptionIdentifier = null;

        public enum E_SupportedServices { alnevio_part_search, alnevio_analytics, alnevio_data_management };
        /// <summary>
        /// Keys 0, 1 and 2 match the default values of E_SupportedServices, so an enum value cast
        /// to int gives its display text; for example, alnevio_analytics is 1, giving "Analysis".
        /// </summary>
        public static Dictionary<int, string> supportedServiceDescription = new Dictionary<int, string>
        {
            {0, "Part Search"},
            {1, "Analysis"},
            {2, "Data Management"}
        };
        static List<AlnevioVaultSubscriptionDetail> allVaultSubscriptionDetails = new List<AlnevioVaultSubscriptionDetail>();
        static AlnevioVaultSubscriptionDetail activeVaultSubscriptionDetail = null;
        #endregion

        #region properties
        public static List<AlnevioVaultSubscriptionDetail> AllActiveVaultSubscriptionDetails
        {
            get { return allVaultSubscriptionDetails; }
        }

        public static AlnevioVaultSubscriptionDetail ActiveVaultSubscriptionDetail
        {
            get { return activeVaultSubscriptionDetail; }
        }

        #endregion

        /// <summary>
        /// Services build up by tier: basic gives part search, standard adds analytics, and premier
        /// adds data management. A null active subscription, an unlisted SubscriptionType or an
        /// exception gives an empty list.
        /// </summary>
        public static List<E_SupportedServices> GetSupportedServices()
        {
            List<E_SupportedServices> supportedServices = new List<E_SupportedServices>();
            try
            {
                if (ActiveVaultSubscriptionDetail != null)
                {
                    switch (ActiveVaultSubscriptionDetail.SubscriptionType)
                    {
                        case (int)AlnevioSubscriptionState.CSS_BASIC:
                            supportedServices.Add(E_SupportedServices.alnevio_part_search);
                            break;
                        case (int)AlnevioSubscriptionState.CSS_STANDARD:
                            supportedServices.Add(E_SupportedServices.alnevio_part_search);
                            supportedServices.Add(E_SupportedServices.alnevio_analytics);
                            break;
                        case (int)AlnevioSubscriptionState.CSS_PREMIER:
                            supportedServices.Add(E_SupportedServices.alnevio_part_search);
                            supportedServices.Add(E_SupportedServices.alnevio_analytics);
                            supportedServices.Add(E_SupportedServices.alnevio_data_management);
                            break;
                    }
                }
            }
            catch
            {
            }

            return supportedServices;
        }

        public static bool HasSubscriptionExpired()
        {
            bool isSubscriptionExpired = false;

            // A missing expiry date counts as not expired; otherwise both sides are compared in
            // UTC, so a local-time expiry is not shifted by the time zone.
            if (ActiveVaultSubscriptionDetail.ExpiryDate.HasValue)
            {
                isSubscriptionExpired = (ActiveVaultSubscriptionDetail.ExpiryDate.Value.ToUniversalTime() < DateTime.UtcNow);
            }

            return isSubscriptionExpired;
        }

        public static void ServiceConnectionStatusChanged(ServiceConnectionObject serviceConnectionObject)
        {
            // Changes for other service types, or while disconnected, are ignored and keep the
            // current subscription.
            if ((serviceConnectionObject.ServiceType == ServiceConnectionObject.E_ServiceType.alnevio_service) && CloudGlobal.CloudConnector.IsCloudConnected())
            {
                EnumerationLibrary.InitialiseFromCloud();
                ConfigureSubscriptionDetails();
            }
        }

        private static void ConfigureSubscriptionDetails()
        {
            // Clearing first makes the next step choose from the fresh list; the field stays null
            // when the cloud is disconnected or the account has no subscriptions.
            activeVaultSubscriptionDetail = null;

            if (CloudGlobal.CloudConnector.IsCloudConnected())
            {
                CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(false);
                // Sorting descending puts the highest SubscriptionType value first, which becomes
                // the fallback choice.
                allVaultSubscriptionDetails = cloudAPILibrary.GetSubscriptionConfigurationDetailsByAccount().OrderByDescending(x => x.SubscriptionType.Value).ToList<AlnevioVaultSubscriptionDetail>();
                ConfigureActiveSubscription();
            }
        }

        public static bool requestUserLogin = false;

        /// <summary>
        /// A passed identifier overrides the callback. A null identifier still reaches the search
        /// and matches only a null ServerName, while an empty string skips it. Without a match the
        /// current choice is kept if set; otherwise the first entry is used. After
        /// ConfigureSubscriptionDetails has cleared the choice, an unknown name gives the
        /// highest-type subscription. An empty list changes nothing.
        /// </summary>
        public static void ConfigureActiveSubscription(string subscriptionIdentifier = null)
        {
            if (allVaultSubscriptionDetails.Count > 0)
            {
                if (subscriptionIdentifier == null)
                {
                    if (getSubscriptionIdentifier != null)
                    {
                        subscriptionIdentifier = getSubscriptionIdentifier();
                    }
                }

                if (subscriptionIdentifier != string.Empty)
                {
                    AlnevioVaultSubscriptionDetail alnevioSubscriptionConfigurationDetail = allVaultSubscriptionDetails.Find(x => x.ServerName == subscriptionIdentifier);
                    if (alnevioSubscriptionConfigurationDetail != null)
                    {
                        activeVaultSubscriptionDetail = alnevioSubscriptionConfigurationDetail;
                    }
                }

                if (activeVaultSubscriptionDetail == null)
                {
                    activeVaultSubscriptionDetail = allVaultSubscriptionDetails.First<AlnevioVaultSubscriptionDetail>();
                }
            }
        }
    }
}
