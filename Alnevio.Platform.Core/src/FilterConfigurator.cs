/*
 * Keeps every filter of the process in one static FilterConfigurations instance. Static operations
 * load and save it, create standard, new or cloned filters, delete filters or conditions, and
 * query filters by owner type, matching by comparing FilterControl with the type's ToString()
 * text. Create and delete calls change memory only, except that DeleteAllFilters also removes the
 * file and CreateStandardFilters saves when it adds anything. ConfigureStandardFilterOwners must
 * run before CreateStandardFilters, and loading should come first so that existing filters are
 * seen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Linq;

namespace Alnevio.Platform.Core
{
	public class FilterConfigurator
	{
        /// <summary>
        /// LoadAllFilters replaces this instance outright rather than merging into it.
        /// </summary>
        private static FilterConfigurations filterConfigurations = new FilterConfigurations();

        /// <summary>
        /// While true, SaveAllFilters writes nothing and returns false.
        /// </summary>
        private static Boolean disableSaveProfiles = false;

        /// <summary>
        /// Removes all filters
        /// </summary>
        public static void DeleteAllFilters()
        {
            #region Clear Configurations and Settings File

            // The file is removed first; if File.Delete throws, the in-memory filters are left as
            // they were.
            if (File.Exists(FilterConfigurations.FilterConfigurationSettingsFileName)) File.Delete(FilterConfigurations.FilterConfigurationSettingsFileName);
            filterConfigurations.filterConfigurationObjects.Clear();

            #endregion
        }

        /// <summary>
        /// Saves all filters to disk
        /// </summary>
        /// <returns>outcome: The outcome of the operation, true for success, false otherwise</returns>
		public static Boolean SaveAllFilters()
		{
			if (disableSaveProfiles is false)
			{
				#region Serialise

                // Serialise always rewrites the file, so CreateNew has no effect; the result is
                // whatever ReplaceFile returns.
                return CoreGlobalLibrary.ReplaceFile(FilterConfigurations.FilterConfigurationSettingsFileName, () => filterConfigurations.Serialise(FileMode.CreateNew));

				#endregion
			}

            return false;
		}

        /// <summary>
        /// Loads all filters from disk image
        /// </summary>
        public static void LoadAllFilters()
        {
            try
            {
                #region If File Exists - Deserialise Into FilterConfigurations

                if (File.Exists(FilterConfigurations.FilterConfigurationSettingsFileName))
                {
                    Type[] extraTypes = new[] { typeof(FilterConfigurationObject), typeof(QuarkObject) };
                    XmlSerializer xml = new XmlSerializer(typeof(FilterConfigurations), extraTypes);

                    // The field is reassigned only after Deserialize succeeds, so a failed read
                    // keeps the previous filters and is reported softly below.
                    using (FileStream fileStream = new FileStream(FilterConfigurations.FilterConfigurationSettingsFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        filterConfigurations = (FilterConfigurations)xml.Deserialize(fileStream);

                    // Each attribute child gets parentAtomicObject set to its filter; condition
                    // children further down are not touched here.
                    foreach (FilterConfigurationObject filterConfigurationObject in filterConfigurations.filterConfigurationObjects)
                        filterConfigurationObject.childObjects.ForEach(x => x.parentAtomicObject = filterConfigurationObject);
                }

                #endregion
            }
            catch (Exception exception)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_LOADING_FILTERS,
                    associatedException = exception
                });
            }
        }

        #region Create New, Delete Or Clone Methods

        private static List<Tuple<Type, List<List<FilterAttributeConfigurationObject>>>> standardFilterOwnerTypes = new List<Tuple<Type, List<List<FilterAttributeConfigurationObject>>>>();

        public static void ConfigureStandardFilterOwners(List<Tuple<Type, List<List<FilterAttributeConfigurationObject>>>> initStandardFilterOwnerTypes)
        {
            // Replaces the list rather than appending to it; the tuples are held by reference.
            standardFilterOwnerTypes.Clear();
            standardFilterOwnerTypes.AddRange(initStandardFilterOwnerTypes);
        }

        /// <summary>
        /// Adds a filter flagged both standard and default for each registered owner that has no
        /// filter of any kind yet, then saves once if any were added. With owners A and B and a
        /// loaded filter for A, only B gets one.
        /// </summary>
        public static void CreateStandardFilters()
        {
            Boolean newFiltersCreated = false;

            foreach (Tuple<Type, List<List<FilterAttributeConfigurationObject>>> standardFilterOwnerType in standardFilterOwnerTypes)
            {
                if (filterConfigurations.filterConfigurationObjects.Any(x => x.FilterControl == standardFilterOwnerType.Item1.ToString()) is false)
                {
                    FilterConfigurationObject filterConfigurationObject = new FilterConfigurationObject();
                    filterConfigurationObject.IsStandardFilter = true;
                    filterConfigurationObject.IsDefaultFilter = true;
                    filterConfigurationObject.InitStandardFilterConfigurationObject(standardFilterOwnerType);

                    filterConfigurations.filterConfigurationObjects.Add(filterConfigurationObject);
                    newFiltersCreated = true;
                }
            }

            if (newFiltersCreated)
                SaveAllFilters();
        }

        /// <summary>
        /// Creates a new instance of FilterConfigurationObject
        /// </summary>
        public static FilterConfigurationObject CreateNewFilter()
        {
            // The filter is registered at once, before its name or control are set, and is not
            // saved.
            FilterConfigurationObject newFilterConfigurationObject = new FilterConfigurationObject();
            filterConfigurations.filterConfigurationObjects.Add(newFilterConfigurationObject);

            return newFilterConfigurationObject;
        }

        /// <summary>
        /// Deletes a given filter
        /// </summary>
        public static void DeleteFilter(FilterConfigurationObject sourceFilterConfigurationObject)
        {
            // Matched by GUID, not by reference; only the first match is removed, and an unknown
            // GUID does nothing.
            if (filterConfigurations.filterConfigurationObjects.Any(x => x.FilterGuid == sourceFilterConfigurationObject.FilterGuid))
            {
                FilterConfigurationObject filterConfigurationObject = filterConfigurations.filterConfigurationObjects.Where(x => x.FilterGuid == sourceFilterConfigurationObject.FilterGuid).First();
                filterConfigurations.filterConfigurationObjects.Remove(filterConfigurationObject);
            }
        }

        #endregion

        #region Alter Existing Methods

        /// <summary>
        /// Removes a given filter condition from the pertinent filters
        /// </summary>
        /// <param name="sourceFilterConditionObject">The source filter condition to remove references to</param>
        public static void DeleteFilterCondition(FilterConditionObject sourceFilterConditionObject)
        {
            // For each filter, the source object is collected once for each condition whose
            // FilterObjectGuid equals the source's. Then, for each collected entry, every
            // attribute of that filter removes the source object via RemoveIfExists and reruns
            // GetFilterStatus. Reading .Value throws if either GUID is null.
            foreach (FilterConfigurationObject filterConfigurationObject in filterConfigurations.filterConfigurationObjects)
            {
                List<FilterConditionObject> childFilterConditionObjects = new List<FilterConditionObject>();
                filterConfigurationObject.childObjects.ForEach(x => x.childObjects.ForEach(y => { if (((FilterConditionObject)y).FilterObjectGuid.Value == sourceFilterConditionObject.FilterObjectGuid.Value) childFilterConditionObjects.Add(sourceFilterConditionObject); }));

                childFilterConditionObjects.ForEach(x => filterConfigurationObject.childObjects.ForEach(y =>
                {
                    y.childObjects.RemoveIfExists(x);
                    ((FilterAttributeConfigurationObject)y).GetFilterStatus();
                }));
            }
        }

        #endregion

        #region Search/Obtain Filters

        /// <summary>
        /// Queries the loaded filter configuration objects on whether filters are supported for a given filter control type
        /// </summary>
        /// <param name="filterControl">The filter control to check for</param>
        /// <returns>filterApplied: True if filters are supported, false otherwise</returns>
        public static Boolean SupportsFilters(Type filterControl)
        {
            // Type.ToString() gives the full type name, and the comparison with FilterControl is
            // exact.
            return filterConfigurations.filterConfigurationObjects.Any(x => x.FilterControl == filterControl.ToString());
        }

        public static List<FilterConfigurationObject> GetFilterConfigurations(Type filterControl)
        {
            return GetFilterConfigurations(filterControl.ToString());
        }

        /// <summary>
        /// Returns the first filter with IsDefaultFilter true (null counts as false), else the
        /// first in list order, else null; the local list hides the static field of the same name
        /// here.
        /// </summary>
        public static FilterConfigurationObject GetDefaultFilterConfiguration(Type filterControl)
        {
            List<FilterConfigurationObject> filterConfigurations = GetFilterConfigurations(filterControl);

            if (filterConfigurations.Count > 0)
            {
                if (filterConfigurations.Any(x => x.IsDefaultFilter == true))
                     return filterConfigurations.Where(x => x.IsDefaultFilter == true).First();
                else return filterConfigurations.First();
            }

            return null;
        }

        /// <summary>
        /// This is a case-sensitive exact match, and the result is a new list, so changing it
        /// leaves the store alone, though the filter objects are shared.
        /// </summary>
        public static List<FilterConfigurationObject> GetFilterConfigurations(String filterControl)
        {
            return filterConfigurations.filterConfigurationObjects.Where(x => x.FilterControl == filterControl).ToList();
        }

        #endregion
	}
}
