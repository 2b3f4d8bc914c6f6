/*
 * Keeps a user's favourite components as cloud user data store entries, one per component ID under
 * a named list, and mirrors the loaded IDs in a static cache shared by all instances. A create or
 * delete that the server reports as successful reloads the whole list. The reload rebuilds the
 * cache, looks up private vault IDs for newly seen components and then notifies registered
 * handlers. IsFavourite and the cached getters read only this static state.
 */
using System;
using System.Linq;

using System.Collections.Generic;

using Alnevio.Platform.Core;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// The <see cref="FavouritesLibrary"/> encapsulates a number of methods which work with personal favourites
    /// </summary>
    public class FavouritesLibrary
    {
        #region fields
        /// <summary>
        /// Each instance has its own API client, but the cache and mapping it fills are static.
        /// </summary>
        CloudAPILibrary apiLibrary = new CloudAPILibrary(false);
        #endregion

        #region events

        /// <summary>
        /// Removing before adding means a handler registered through this method is added once and
        /// fires once per refresh.
        /// </summary>
        public static void RegisterFavouritesRefreshed(Action favouritesRefreshedHandler)
        {
            favouritesRefreshedEvent -= favouritesRefreshedHandler;
            favouritesRefreshedEvent += favouritesRefreshedHandler;
        }

        public static void DeRegisterFavouritesRefreshed(Action favouritesRefreshedHandler)
        {
            favouritesRefreshedEvent -= favouritesRefreshedHandler;
        }

        #endregion

        static List<long> favouritesCache = new List<long>();
        /// <summary>
        /// Entries are only added, never removed, so components dropped from the favourites keep
        /// their mapping and are not queried again.
        /// </summary>
        static Dictionary<long, List<string>> alnevioIDToAltiumIDMapping = new Dictionary<long, List<string>>();

        public bool IsFavourite(long componentID)
        {
            return favouritesCache.Contains(componentID);
        }

        /// <summary>
        /// An empty cache triggers a load that does not fire the refresh event; otherwise a copy is
        /// returned, so callers cannot change the cache. When the user has no favourites, every
        /// call goes back to the server.
        /// </summary>
        public List<long> GetCachedFavourites()
        {
            if (favouritesCache.Count == 0)
            {
                return GetAllFavourites();
            }
            else
            {
                return favouritesCache.ToList();
            }

        }

        public Dictionary<long, List<string>> GetCachedFavouriteToPrivateVaultMappings()
        {            
            // Returns the live static dictionary, so a caller's changes are seen by every
            // instance.
            return alnevioIDToAltiumIDMapping;
        }

        static Action favouritesRefreshedEvent = null;

        private void GetFavouriteToPrivateVaultMappings()
        {
            foreach (long alnevioID in favouritesCache)
            {
                // Only components without a mapping are queried, so a reload costs one server call
                // per newly seen favourite.
                if (!alnevioIDToAltiumIDMapping.ContainsKey(alnevioID))
                {
                    List<string> altiumIDs = apiLibrary.GetAltiumPrivateVaultAltiumIDFromAlnevioID(alnevioID);
                    alnevioIDToAltiumIDMapping.AddUnique(alnevioID, altiumIDs, true);
                }
            }
        }


        /// <summary>
        /// The @B{GetAllFavourites} A private method used to identify the set of favourites for the current
        /// Cloud login.
        /// </summary>
        private List<long> GetAllFavourites( bool fireRefreshEvent=false, string favouriteListName = "default")
        {

            List<long> favourites = new List<long>();
            try
            {
                List<UDSEntry> favouriteEntries = apiLibrary.GetUDSEntriesByCondition(favouriteListName, UDSCategory.FAVORITE_COMPONENTS);

                foreach (UDSEntry udsEntry in favouriteEntries)
                {
                    long manufacturerComponentID;

                    // Entries whose content does not parse as a 64-bit integer are skipped.
                    if (Int64.TryParse(udsEntry.DataContent, out manufacturerComponentID))
                    {
                        favourites.AddUnique<long>(manufacturerComponentID);
                    }
                }

                // The cache is cleared only after the fetch succeeds, so a failed server call
                // leaves the previous favourites in place.
                favouritesCache.Clear();
                favouritesCache.AddUnique<long>(favourites);

                GetFavouriteToPrivateVaultMappings();

                // A load started from GetCachedFavourites passes false, so handlers hear only
                // about explicit refreshes, creations and deletions.
                if (favouritesRefreshedEvent != null && fireRefreshEvent )
                {
                    favouritesRefreshedEvent();
                }
            }
            catch (Exception e)
            {
                // Failures are reported, not rethrown, and the method returns whatever IDs were
                // parsed before the error.
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_GETTING_ALL_FAVOURITES, associatedException = e });
            }

            return favourites;

        }

        /// <summary>
        /// The method <see cref="DeleteFavourite"/>. This is a public method used to delete the favourite supplied
        /// </summary>
        public void DeleteFavourite(long manufacturerComponentID, string favouriteListName = "default")
        {
            try
            {
                List<UDSEntry> favouriteEntries = apiLibrary.GetUDSEntriesByCondition(favouriteListName, UDSCategory.FAVORITE_COMPONENTS);
                // Matching compares strings, so ID 42 finds content "42" but not "042". Only the
                // first matching entry is deleted.
                if (favouriteEntries.Any(x => x.DataContent == manufacturerComponentID.ToString()))
                {
                    UDSResultCode? udsResultCode = apiLibrary.DeleteUDSEntryByGuid(favouriteEntries.Find(x => x.DataContent == manufacturerComponentID.ToString()).GUID);
                    if (udsResultCode.HasValue)
                    {
                        // The cache is reloaded only on success; a null or other result code
                        // leaves it unchanged.
                        if (udsResultCode == UDSResultCode.SUCCESS)
                        {
                            GetAllFavourites(true, favouriteListName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_DELETING_FAVOURITE, associatedException = e });
            }

        }

        /// <summary>
        /// The method <see cref="CreateFavourite"/> assigns a supplied manufacturer consolidated part number (alnevioID) 
        /// to the favourites list.
        /// </summary>
        /// <param name="manufacturerComponentID">the value of the <see cref="long"/> containing the Alnevio consolidated part number</param>
        /// <param name="favouriteListName">the value of the <see cref="string"/> containing the name of the favourites list</param>
        public void CreateFavourite(long manufacturerComponentID, string favouriteListName = "default")
        {
            try
            {
                UDSEntry favouriteEntry = new UDSEntry
                {
                    CategoryId = (int)ApiServer.SYMENIA.LanteTix.Entity.UDSCategory.FAVORITE_COMPONENTS,
                    DataTypeId = (int)AlnevioLibraryType.Alnevio,
                    DataName = favouriteListName,
                    DataContent = manufacturerComponentID.ToString(),
                    IsUniqueName = false
                };

                UDSResultCode? udsResultCode = apiLibrary.CreateUDSEntry(favouriteEntry);
                if (udsResultCode.HasValue && udsResultCode.Value == UDSResultCode.SUCCESS)
                {
                    GetAllFavourites(true, favouriteListName);
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_FAVOURITE, associatedException = e });
            }
        }

        /// <summary>
        /// The <see cref="RefreshAllFavourites"/> method provides a public way of triggering the <see cref="GetAllFavourites"/>
        /// method.
        /// </summary>
        public void RefreshAllFavourites(string favouriteListName = "default")
        {
            // Unlike the implicit load in GetCachedFavourites, this reload fires the refresh
            // event.
            GetAllFavourites(true, favouriteListName);
        }
    }
}
