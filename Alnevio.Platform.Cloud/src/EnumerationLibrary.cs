using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System;
using System.Linq;
using System.Resources;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Cloud
{
    public class EnumerationLibrary
    {
        #region Enumerration Value definitions

        public const int enumNone = -1;
        public const int enumApprovalStatus = 0;
        public const int enumComponentClass = 1;
        public const int enumManufacturers = 2;
        public const int enumProductNames = 3;
        public const int enumProductStatus = 4;
        public const int enumSuppliers = 5;
        public const int enumCurrencies = 6;
        public const int enumBaseCompFields = 7;
        public const int enumManufacturerCompFields = 8;
        public const int enumSupplierCompFields = 9;
        public const int enumAllCompFields = 10;
        /// <summary>
        /// Also used as a match type key in matchTypeDescriptors, so it must stay clear of the part
        /// search match types 1 to 6.
        /// </summary>
        public const int ALNEVIO_ID = 100;

        /// <summary>
        /// The <see cref="Dictionary"/> which matches Part Search MatchTypeID with a descriptor of the match type
        /// </summary>
        public static readonly Dictionary<int, string> matchTypeDescriptors = new Dictionary<int, string>()
        {
            { 1, "Exact Part Number"},
            { 2, "Part Number Prefix"},
            { 3, "Partial Part Number"},
            { 4, "Value/Unit Pairs"},
            { 5, "Technical Terms"},
            { 6, "Manufacturer Name"},
            { ALNEVIO_ID, "Alnevio ID"}
        };

        /// <summary>
        /// Part search match types (keys of matchTypeDescriptors) by strength: an exact part number, a part number
        /// prefix, a parameter (value/unit) match.
        /// </summary>
        public enum CloudQueryMatchTypeIndex
        {
            Exact_Match = 1,
            Probably_Match = 2,
            Parameter_Match = 4
        }

        /// <summary>
        /// The <see cref="ComponentLifecycleEnum"/> is 1..5
        /// </summary>
        private static Dictionary<long, EnumerationObject> lifecycleEnumeration = new Dictionary<long, EnumerationObject>()
        {
            {1, new EnumerationObject(false, false, "New Product", 1, null, null)},
            {2, new EnumerationObject(false, false, "Volume Production", 2, null, null)},
            {3, new EnumerationObject(false, false, "Not Recommended for New Designs", 3, null, null)},
            {4, new EnumerationObject(false, false, "End of Life", 4, null, null)},
            {5, new EnumerationObject(false, false, "Obsolete", 5, null, null)}
        };

        /// <summary>
        /// The <see cref="ShortLifecycleEnum"/> is 1..5
        /// </summary>
        private static Dictionary<long, EnumerationObject> shortLifecycleEnumeration = new Dictionary<long, EnumerationObject>()
        {
            {1, new EnumerationObject(false, false, "New", 1, null, null)},
            {2, new EnumerationObject(false, false, "Volume", 2, null, null)},
            {3, new EnumerationObject(false, false, "NRND", 3, null, null)},
            {4, new EnumerationObject(false, false, "EOL", 4, null, null)},
            {5, new EnumerationObject(false, false, "Obsolete", 5, null, null)}
        };

        #region based on ShortLifecycleEnum names
        /// <summary>
        /// The <see cref="lifecycleColourCoding"/> assigns colour code to 
        /// each ShortLifecycleEnum. New & volume = Green. NRND = Orange. 
        /// End of Life & Obsolete = Red
        /// </summary>
        public static Dictionary<long, Color> lifecycleColourCoding = new Dictionary<long, Color>()
        {
            { (long) LifecycleEnumIndex.new_product, Color.Green},
            { (long) LifecycleEnumIndex.volume_production, Color.Green},
            { (long) LifecycleEnumIndex.nrnd, Color.Orange},
            { (long) LifecycleEnumIndex.end_of_life, Color.Red},
            { (long) LifecycleEnumIndex.obsolete, Color.Red}
        };        
        public enum LifecycleEnumIndex
        {
            new_product = 1,
            volume_production = 2,
            nrnd = 3,
            end_of_life = 4,
            obsolete = 5
        }
        #endregion

        internal static EnumerationDefinition lifecycleEnumVals = new EnumerationDefinition(null, null, null, lifecycleEnumeration, null, null, null, true, false);
        internal static EnumerationDefinition shortLifecycleEnumVals = new EnumerationDefinition(null, null, null, shortLifecycleEnumeration, null, null, null, true, false);

        /// <summary>
        /// Filled by InitialiseFromCloud; cloudSupplierEnumVals wraps this same instance, so the
        /// dictionary is cleared and refilled in place and never replaced.
        /// </summary>
        static Dictionary<long, EnumerationObject> cloudSupplierEnumeration = new Dictionary<long, EnumerationObject>();

        public static List<AlnevioExchangeRate> SupportedCurrencies
        {
            get
            {
                // Lazy load: the first read with nothing cached makes a blocking cloud call.
                // Afterwards the cached list is returned until the setter replaces it.
                if (supportedCurrencies == null)
                {
                    CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(true);
                    supportedCurrencies = AlnevioExchangeRate.CreateFromExchangeRateItem(cloudAPILibrary.GetSupportedCurrencies());
                }

                return supportedCurrencies;
            }

            set
            {
                supportedCurrencies = value;
            }
        }

        /// <summary>
        /// The @B{cloudSupplierEnumVals} 
        /// is defined from the Cloud and used for determining supplier enumeration value.
        /// </summary>
        public static EnumerationDefinition cloudSupplierEnumVals = new EnumerationDefinition(null, null, null, cloudSupplierEnumeration, null, null, null, true, false);
        #endregion

        #region member variables
        internal static EnumerationDefinition baseCompFieldsEnumVals=null;
        internal static EnumerationDefinition manufacturerCompFieldsEnumVals = null;
        internal static EnumerationDefinition supplierCompFieldsEnumVals = null;
        internal static EnumerationDefinition allCompFieldsEnumVals = null;
        


        string enumValueFieldName = String.Empty;
        string deletedValueFieldName = String.Empty;

        static List<AlnevioExchangeRate> supportedCurrencies = null;
        #endregion

        #region "delegates ..."
        delegate void ClearDefaultEnumValueDelegate(DataSet localDataSet);
        delegate void CreatePrimaryKeyFilterDelegate(long primaryKey);
        delegate void DeleteFiltersDelegate();
        delegate string GetDefaultEnumValueDelegate(DataSet localDataSet);
        delegate void GetEnumValsDelegate(ref DataSet enumDataset);
        delegate void HideDeletionsDelegate();
        delegate void SetDefaultEnumValueDelegate(DataSet localDataSet, string newDefaultValue);
        delegate void UpdateComponentsForeignKeyValueDelegates(List<string> fieldNames);
        delegate bool UpdateEnumValsDelegate(ref DataSet enumDataset);
        #endregion

        /// <summary>
        /// Looks up the enumeration value whose key matches the supplied element
        /// </summary>
        /// <param name="objectElement">the <see cref="object"/> containing the element to be enumerated
        /// </param>
        /// <param name="enumerationValues">the <see cref="Dictionary"/> containing the set of enumeration values in scope
        /// </param>
        /// <returns>The <see cref="string"/> representation of the enumeration value on obtained keyed into the enumerationValues
        /// </returns>
        public static string GetEnumFromKey(object objectElement, Dictionary<long, EnumerationObject> enumerationValues)
        {
            // Keys are parsed as int, so a stored key beyond the int range never matches even
            // though the dictionary is keyed by long.
            int key;
            string enumValue = string.Empty;

            // Anything that does not parse as an integer yields string.Empty rather than an error.
            if (int.TryParse(objectElement.ToStringEx(), out key))
            {
                if (enumerationValues.ContainsKey(key))
                {
                    enumValue = enumerationValues[key].enumValue;
                }
            }

            return enumValue;
        }

        /// <summary>
        /// Looks up the enumeration value whose identifier matches the supplied element
        /// </summary>
        /// <param name="objectElement">the <see cref="object"/> containing the element to be enumerated
        /// </param>
        /// <param name="enumerationValues">the <see cref="Dictionary"/> containing the set of enumeration values in scope
        /// </param>
        /// <returns>The <see cref="string"/> representation of the enumeration value on obtained keyed into the enumerationValues
        /// </returns>        
        public static string GetEnumFromID(object objectElement, Dictionary<long, EnumerationObject> enumerationValues)
        {
            // Matches on EnumerationObject.identifier rather than on the dictionary key, scanning
            // every entry, so it works even where the two differ.
            int identifier;
            string enumValue = string.Empty;

            if (int.TryParse(objectElement.ToStringEx(), out identifier))
            {
                foreach (KeyValuePair<long, EnumerationObject> kvp in enumerationValues)
                {
                    // The first entry with a matching identifier wins; later duplicates are never
                    // returned.
                    if (kvp.Value.identifier == identifier)
                    {
                        enumValue = kvp.Value.enumValue;
                        break;
                    }
                }
            }

            return enumValue;
        }

        internal static bool InitFromCloudSuccess { get { return cloudInitSuccess; } }

        static bool cloudInitSuccess = false;

        /// <summary>
        /// The @B{InitialiseFromCloud}.  This method is used to obtained enumeration details from the Cloud
        /// </summary>        
        /// <returns>
        /// <see cref="true"/> when the initialisation from the internet completed successfully
        /// </returns>
        public static bool InitialiseFromCloud()
        {

            try
            {
                // Runs only once per success. After cloudInitSuccess becomes true, later calls
                // return true without fetching again, even after a reconnect.
                if (!cloudInitSuccess && CloudGlobal.CloudConnector.IsCloudConnectedAttemptReconnect())
                {
                    CloudAPILibrary cloudAPILibrary = new CloudAPILibrary(false);
                    Dictionary<string, AlnevioSupplier> suppliers = cloudAPILibrary.GetAllSuppliers(true);
                    if (suppliers != null)
                    {
                        // Cleared only when a supplier set arrives, so a null response keeps the
                        // previous suppliers.
                        cloudSupplierEnumeration.Clear();
                        int i = 0;
                        // Keys and identifiers are positions in the dictionary's enumeration
                        // order, not supplier ids. For example, three suppliers get 0, 1 and 2,
                        // and a reordered response renumbers them.
                        foreach (KeyValuePair<string, AlnevioSupplier> kvp in suppliers)
                        {
                            cloudSupplierEnumeration.Add(i, new EnumerationObject(false, false, kvp.Key, i, null, null));
                            i++;
                        }
                    }

                    // Replaces any currencies added by InitialiseFromDesignProjectModel.
                    SupportedCurrencies = AlnevioExchangeRate.CreateFromExchangeRateItem(cloudAPILibrary.GetSupportedCurrencies());

                    // Set only if both fetches finished without throwing. On an exception the flag
                    // stays false, so the next call retries.
                    cloudInitSuccess = true;
                }

            }
            catch (Exception e)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_INITIALISING_FROM_CLOUD, associatedException = e });
            }

            return cloudInitSuccess;
        }

        public static void InitialiseFromDesignProjectModel(AlnevioExchangeRate alnevioExchangeRate)
        {
            // The getter never returns null here. On an empty cache it first tries the cloud, so
            // this branch is reached only if that fetch returns null.
            if (SupportedCurrencies == null)
            {
                SupportedCurrencies = new List<AlnevioExchangeRate>();
                SupportedCurrencies.Add(alnevioExchangeRate);
            }
            else
            {
                // Currencies are de-duplicated by CurrencyName, not by Acronym, so an existing
                // entry keeps its rate.
                if (!SupportedCurrencies.Any(x => x.CurrencyName == alnevioExchangeRate.CurrencyName)) {
                    SupportedCurrencies.Add(alnevioExchangeRate);
                }
                
            }
        }
    }
}
