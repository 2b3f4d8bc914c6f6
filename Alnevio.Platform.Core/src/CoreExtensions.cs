/*
 * Gathers general-purpose extension methods used across the platform: null-tolerant string
 * conversion, insert-if-absent and remove-if-present helpers for lists and dictionaries, lookups
 * over enumeration and price-point collections, a polling wait with a watchdog timer, and string,
 * file-name and CSV formatting. Most helpers stand alone, but ToStringEx is the shared
 * null-to-empty conversion that the table, conversion, CSV and readable-string helpers pass values
 * through. The price helpers build on one another: the either-side selection calls the
 * adjacent-object search and AddNotNull. WaitAndUpdate and its timer handler share a static
 * dictionary of per-call flags, which the timer sets and the waiting call reads and then removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Threading;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace Alnevio.Platform.Core
{
    public static class CoreExtensions
    {
        #region Object Extensions

        //Returns a string value from an object type, using empy string instead of null
        public static string ToStringEx(this object stringObject)
        {
            // Null maps to string.Empty so callers can take Length or compare without a null
            // check; any other object uses its own ToString, which for DBNull.Value is also an
            // empty string.
            if (stringObject == null)
            {
                return string.Empty;
            }
            else
            {
                return stringObject.ToString();
            }
        }

        #endregion Object Extensions

        #region Collection Extensions

        //Generates a nice looking string table from a list of AtomicObjects
        public static string CreateReadableString(this List<AtomicObject> atomicObjects)
        {
            // Each AtomicObject gets its own block with its own column widths, so blocks for
            // different objects do not line up with one another. A column is as wide as its header
            // or its longest value, whichever is larger, plus 4 spaces; for friendly names of
            // length 3 and 11 the first column is max(10, 11) + 4 = 15 characters.
            StringBuilder returnString = new StringBuilder();
            string header1 = "Field Name";
            string header2 = "Original Value";
            string header3 = "Current Value";
            int headerPadding = 4;
            foreach (AtomicObject atomicObject in atomicObjects)
            {
                int fieldPad = header1.Length;
                int origPad = header2.Length;
                int currPad = header3.Length;
                foreach (QuarkObject att in atomicObject.attributeData)
                {
                    fieldPad = Math.Max(fieldPad, att.attributeFriendlyName.Length);
                    // Null original or current values go through ToStringEx, so they measure as
                    // zero width and print as blanks.
                    origPad = Math.Max(origPad, att.original.ToStringEx().Length);
                    currPad = Math.Max(currPad, att.current.ToStringEx().Length);
                }
                returnString.Append(header1.PadRight(fieldPad + headerPadding));
                returnString.Append(header2.PadRight(origPad + headerPadding));
                returnString.Append(header3.PadRight(currPad + headerPadding));
                returnString.AppendLine();
                // The rule line spans the three column widths plus two paddings; with widths 11,
                // 14 and 13 it is 11 + 14 + 13 + 8 = 46 dashes.
                returnString.AppendLine(new string('-', fieldPad + origPad + currPad + 2 * headerPadding));
                foreach (QuarkObject att in atomicObject.attributeData)
                {
                    returnString.Append(att.attributeFriendlyName.PadRight(fieldPad + headerPadding));
                    returnString.Append(att.original.ToStringEx().PadRight(origPad + headerPadding));
                    returnString.Append(att.current.ToStringEx().PadRight(currPad + headerPadding));
                    returnString.AppendLine();
                }
                returnString.AppendLine();
            }
            return returnString.ToString();
        }

        //Adds a new unique element to a dictionary <T, U> element
        public static void AddUnique<T, U>(this Dictionary<T, U> dictionary, T newKey, U newValue, bool overwriteIfExists = false)
        {
            // Without overwriteIfExists an existing key keeps its first value and the new value is
            // dropped with no error; with it, the indexer replaces the stored value.
            if (!dictionary.ContainsKey(newKey))
            {
                dictionary.Add(newKey, newValue);
            }
            else if (overwriteIfExists)
            {
                dictionary[newKey] = newValue;
            }
        }

        //Adds a new unique element to a dictionary <T, List<U>> element
        public static void AddUnique<T, U>(this Dictionary<T, List<U>> dictionary, T newKey, U newValue, bool uniqueValue = false)
        {
            // A new key always gets a list, even when newValue is null, in which case the list
            // starts empty so the key is registered with no values. For an existing key without
            // uniqueValue, a null value is appended as is.
            if (!dictionary.ContainsKey(newKey))
            {
                List<U> newList = new List<U>();
                if (newValue != null)
                {
                    newList.Add(newValue);
                }
                dictionary.Add(newKey, newList);
            }
            else
            {
                if (uniqueValue)
                {
                    // This resolves to the object overload of List AddUnique, which calls GetType
                    // on the value, so a null newValue throws on this path.
                    dictionary[newKey].AddUnique(newValue);
                }
                else
                {
                    dictionary[newKey].Add(newValue);
                }
            }
        }

        //Adds a new unique element to a thread safe dictionary <T, List<U>> element
        public static void AddUnique<T, U>(this ConcurrentDictionary<T, List<U>> dictionary, T newKey, U newValue, bool uniqueValue = false)
        {
            // ContainsKey and TryAdd are separate steps, so another thread can insert the same key
            // in between; TryAdd then returns false and the call recurses, which now finds the key
            // and appends to the list the other thread stored.
            if (!dictionary.ContainsKey(newKey))
            {
                List<U> newList = new List<U>();
                if (newValue != null)
                {
                    newList.Add(newValue);
                }
                if (!dictionary.TryAdd(newKey, newList))
                {
                    dictionary.AddUnique(newKey, newValue, uniqueValue);
                }
            }
            else
            {
                if (uniqueValue)
                {
                    dictionary[newKey].AddUnique(newValue);
                }
                else
                {
                    dictionary[newKey].Add(newValue);
                }
            }
        }

        //Adds a new unique element to a list of strings (a string<Type> value is added and the equals function is case insensitive if desired)
        public static bool AddUnique<T>(this List<T> uniqueList, object newValue, bool caseInsensitiveCompare = false)
        {
            // Returns true only when the value was added. The case-insensitive branch applies only
            // when the flag is set and the value's runtime type is exactly string; it compares
            // each element's ToString with OrdinalIgnoreCase, so with "ABC" present, "abc" is
            // rejected. Every other case uses List.Contains with T's default equality. newValue
            // must be non-null and castable to T, since GetType and the (T) cast throw otherwise.
            bool valueAdded = false;
            if ((newValue.GetType() == typeof(string)) & caseInsensitiveCompare)
            {
                if (!uniqueList.Any(s => s.ToString().Equals(newValue.ToString(), StringComparison.OrdinalIgnoreCase)))
                {
                    uniqueList.Add((T)newValue);
                    valueAdded = true;
                }
            }
            else
            {
                if (!uniqueList.Contains((T)newValue))
                {
                    uniqueList.Add((T)newValue);
                    valueAdded = true;
                }
            }
            return valueAdded;
        }

        //Adds a list of new elements to a unique list
        public static void AddUnique<T>(this List<T> uniqueList, List<T> newValues)
        {
            // Values already present are skipped, and duplicates inside newValues are added only
            // once, because each addition is seen by the next Contains check; adding [2, 2, 3] to
            // [1, 2] yields [1, 2, 3].
            foreach (T newValue in newValues)
            {
                if (!uniqueList.Contains(newValue))
                {
                    uniqueList.Add(newValue);
                }
            }
        }

        //Returns true if Type is derived from the Generic Type, otherwise false
        public static bool IsTypeDerivedFromType(this Type typeToCheck, Type genericType)
        {
            // Walks the BaseType chain one class at a time and succeeds only on exact Type
            // equality. The object check runs first, so typeof(object) as genericType always
            // yields false; for string against object the walk reaches object and returns false.
            // Implemented interfaces are never reached, since BaseType follows classes only, and
            // an open generic such as List<> does not equal a closed List<int>.
            if (typeToCheck == typeof(System.Object)) { return false; }
            if (typeToCheck == null) { return false; }
            if (typeToCheck == genericType) { return true; }
            return IsTypeDerivedFromType(typeToCheck.BaseType, genericType);
        }

        #endregion Collection Extensions

        #region DataType Extensions

        //Converts any object to a different value, returning null if the conversion fails
        public static Nullable<T> ConvertOrNull<T>(this object objectToConvert, bool useStringConvert = false) where T : struct, IComparable
        {
            Nullable<T> returnValue;
            // Null, DBNull.Value and any value whose ToString is empty all give null without a
            // conversion attempt; a whitespace-only string is not empty and goes on to conversion.
            if ((objectToConvert == null) | (objectToConvert == DBNull.Value))
            {
                returnValue = null;
            }
            else if (objectToConvert.ToStringEx() == string.Empty)
            {
                returnValue = null;
            }
            else
            {
                // Any exception from either conversion is swallowed and gives null, so a failed
                // conversion looks the same as empty input; for example "12.5" requested as int
                // fails to parse in Convert.ChangeType and comes back null.
                try
                {
                    T returnOjbect;
                    // Convert.ChangeType needs the value to implement IConvertible and parses
                    // strings with the current culture; the string path instead formats the value
                    // with ToString and parses it with the type's TypeDescriptor converter under
                    // the invariant culture, so "1.5" reads the same on every machine.
                    if (!useStringConvert)
                    {
                        returnOjbect = (T)Convert.ChangeType(objectToConvert, typeof(T));
                    }
                    else
                    {
                        returnOjbect = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(objectToConvert.ToStringEx());
                    }
                    returnValue = new Nullable<T>(returnOjbect);
                }
                catch
                {
                    returnValue = null;
                }
            }
            return returnValue;
        }

        #endregion DataType Extensions

        #region Quark Extensions

        //Makes a copy of all elements in a data source rendition list
        public static List<DataSourceRendition> CreateNewDataSourceRendition(this List<DataSourceRendition> dataSourceRendition)
        {
            // Builds a new list holding what CopyFrom returns for each element, in the same order;
            // the input list itself is not changed.
            List<DataSourceRendition> returnList = new List<DataSourceRendition>();
            foreach (DataSourceRendition canidateRendition in dataSourceRendition)
            {
                returnList.Add(canidateRendition.CopyFrom());
            }
            return returnList; 
        }

        //Makes a copy of all elements in a data source validator list
        public static List<DataSourceValidator> CreateNewDataSourceValidator(this List<DataSourceValidator> dataSourceValidator, bool configureAllReadOnly = false)
        {
            List<DataSourceValidator> returnList = new List<DataSourceValidator>();
            foreach (DataSourceValidator canidateValidator in dataSourceValidator)
            {
                // The |= can only set isReadOnly: with configureAllReadOnly false every copy keeps
                // whatever CopyFrom gave it, and nothing here clears the flag.
                DataSourceValidator newValidator = canidateValidator.CopyFrom();
                newValidator.isReadOnly |= configureAllReadOnly;
                returnList.Add(newValidator);
            }
            return returnList;
        }

        //Gets the ID from a dictionary of enumeration values
        public static Nullable<long> GetIDFromEnumValue(this Dictionary<long, EnumerationObject> enumerationObjects, string enumValue, bool includeDeletions = false, bool includeHistoric = false, bool ignoreCase = false)
        {
            // Scans in dictionary enumeration order and returns the identifier field of the first
            // entry that matches and passes the deleted and historic filters, not the dictionary
            // key; null when none match. Case folding uses ToLower, and ignoreCase defaults to
            // false here but to true in GetKeyFromEnumValue.
            Nullable<long> returnID = null;
            foreach (KeyValuePair<long, EnumerationObject> pair in enumerationObjects)
            {
                string canidateValue = pair.Value.enumValue;
                string comparisonValue = enumValue;
                if (ignoreCase)
                {
                    canidateValue = canidateValue.ToLower();
                    comparisonValue = comparisonValue.ToLower();
                }
                if (((!pair.Value.isDeleted) || includeDeletions) && ((!pair.Value.isHistoric) || includeHistoric) && (canidateValue == comparisonValue))
                {
                    returnID = pair.Value.identifier;
                    break;
                }
            }
            return returnID;
        }

        //Gets the key from a dictionary of enumeration values
        public static Nullable<long> GetKeyFromEnumValue(this Dictionary<long, EnumerationObject> enumerationObjects, string enumValue, bool includeDeletions = false, bool includeHistoric = false, bool ignoreCase = true)
        {
            // Same filters and scan as GetIDFromEnumValue, but returns the dictionary key of the
            // match and compares case-insensitively by default.
            Nullable<long> returnKey = null;
            foreach (KeyValuePair<long, EnumerationObject> pair in enumerationObjects)
            {
                string canidateValue = pair.Value.enumValue;
                string comparisonValue = enumValue;
                if (ignoreCase)
                {
                    canidateValue = canidateValue.ToLower();
                    comparisonValue = comparisonValue.ToLower();
                }
                if (((!pair.Value.isDeleted) || includeDeletions) && ((!pair.Value.isHistoric) || includeHistoric) && (canidateValue == comparisonValue))
                {
                    returnKey = pair.Key;
                    break;
                }
            }
            return returnKey;
        }

        //Retrieves an objects prefix from the prefix repository
        public static string GetObjectPrefix(this Dictionary<Type, string> objectPrefixes, Type objectType)
        {
            // A type with no registered prefix yields string.Empty; the lookup is by exact Type,
            // so a derived type does not pick up its base type's prefix.
            if (objectPrefixes.ContainsKey(objectType))
            {
                return objectPrefixes[objectType];
            }
            return string.Empty;
        }

        //Gets the enum value associated with an enumeration object key
        public static string GetEnumValueFromKey(this Dictionary<long, EnumerationObject> enumerationObjects, long keyValue, bool includeDeletions = false, bool includeHistoric = false)
        {
            // Iterates every entry instead of indexing by key so the deleted and historic filters
            // can apply; a missing or filtered-out key yields string.Empty rather than null or an
            // exception.
            string returnString = string.Empty;
            foreach (KeyValuePair<long, EnumerationObject> pair in enumerationObjects)
            {
                if(((!pair.Value.isDeleted) || includeDeletions)  && (((!pair.Value.isHistoric) || includeHistoric)) && (pair.Key == keyValue))
                {
                    returnString = pair.Value.enumValue;
                    break;
                }
            }
            return returnString;
        }

        //Removes an item from a list if it exists
        public static void RemoveIfExists<T>(this List<T> existingList, object existingValue)
        {
            // The value is cast to T first, so a value of another type throws
            // InvalidCastException. List.Remove drops only the first equal element, so one call
            // removes one occurrence.
            if(existingList.Contains((T)existingValue))
            {
                existingList.Remove((T)existingValue);
            }
        }

        //Removes a list of items from an existing list if they exist
        public static void RemoveIfExists<T>(this List<T> existingList, List<T> existingValues)
        {
            // Each entry of existingValues removes one occurrence; listing a value twice removes
            // two copies if both are present.
            foreach(T existingValue in existingValues)
            {
                if (existingList.Contains(existingValue))
                {
                    existingList.Remove(existingValue);
                }
            }
        }

        #endregion Quark Extensions

        #region GUI Extensions

        //Converts the byte array of an image to an image object
        public static Image ByteArrayToImage(this byte[] byteArrayIn)
        {
            // The MemoryStream is left open because an Image made by Image.FromStream reads from
            // its stream for the Image's whole lifetime; disposing it here would break later use
            // of the image.
            MemoryStream ms = new MemoryStream(byteArrayIn);
            return Image.FromStream(ms);
        }

        #endregion GUI Extensions

        #region Other Extensions

        //Removes an item from a dictionary if it exists
        public static void RemoveIfExists<T, U>(this Dictionary<T, U> existingDictionary, object existingValue)
        {
            // The key's runtime type must be T or a class derived from T before the cast is tried,
            // so a key of an unrelated type is ignored instead of throwing. Because the check
            // follows base classes only, nothing is removed when T is an interface or object. A
            // null key throws at GetType.
            if (IsTypeDerivedFromType(existingValue.GetType(), typeof(T)) && existingDictionary.ContainsKey((T)existingValue))
            {
                existingDictionary.Remove((T)existingValue);
            }
        }

        //Thread safe remove from a dictionary if it exists
        public static void RemoveIfExists<T, U>(this ConcurrentDictionary<T, U> existingDictionary, object existingKey)
        {
            // Uses the same type gate as the Dictionary overload; TryRemove performs the removal,
            // so a key taken by another thread after ContainsKey just makes TryRemove return false
            // without an exception.
            if (IsTypeDerivedFromType(existingKey.GetType(), typeof(T)) && existingDictionary.ContainsKey((T)existingKey))
            {
                U removedKey;
                existingDictionary.TryRemove((T)existingKey, out removedKey);                
            }
        }

        //Gets the applicable price point from a specified order quantity
        public static PriceObject GetPriceObjectFromOrderQuantity(this List<PriceObject> priceObjects, decimal quantity, bool getClosestMOQ = false)
        {
            // Picks the tier with the largest minimumOrderQuantity not above quantity: with MOQs
            // 1, 10 and 100, a quantity of 50 gives the 10 tier and 100 gives the 100 tier.
            // Alongside, it tracks the smallest MOQ above quantity; with quantity 0 nothing
            // qualifies, and the 1 tier is returned only when getClosestMOQ is set, otherwise
            // null. Strict comparisons keep the earlier of two tiers with equal MOQ.
            PriceObject returnPriceObject = null;
            PriceObject nonValidPriceObject = null;
            foreach(PriceObject canidatePriceObject in priceObjects)
            {
                if (canidatePriceObject.minimumOrderQuantity <= quantity)
                {
                    if (returnPriceObject != null)
                    {
                        if (returnPriceObject.minimumOrderQuantity < canidatePriceObject.minimumOrderQuantity)
                        {
                            returnPriceObject = canidatePriceObject;
                        }
                    }
                    else
                    {
                        returnPriceObject = canidatePriceObject;
                    }
                }
                else if(nonValidPriceObject == null)
                {
                    nonValidPriceObject = canidatePriceObject;
                }
                else if (canidatePriceObject.minimumOrderQuantity < nonValidPriceObject.minimumOrderQuantity)
                {
                    nonValidPriceObject = canidatePriceObject;
                }
            }
            if (getClosestMOQ && (returnPriceObject == null))
            {
                returnPriceObject = nonValidPriceObject;
            }
            return returnPriceObject;
        }

        //Gets the price point with the low MOQ
        public static PriceObject GetPriceObjectWithLowestMOQ(this List<PriceObject> priceObjects)
        {
            // Returns the first element with the smallest minimumOrderQuantity, or null for an
            // empty list; the strict comparison keeps the earlier element on ties.
            PriceObject returnPriceObject = null;
            int? compMOQ = null;
            foreach (PriceObject canidatePriceObject in priceObjects)
            {
                if (compMOQ != null)
                {
                    if (canidatePriceObject.minimumOrderQuantity < compMOQ.Value)
                    {
                        compMOQ = canidatePriceObject.minimumOrderQuantity;
                        returnPriceObject = canidatePriceObject;
                    }
                }
                else
                {
                    compMOQ = canidatePriceObject.minimumOrderQuantity;
                    returnPriceObject = canidatePriceObject;
                }
            }
            return returnPriceObject;
        }

        //Gets the price objects with adjacent MOQs on either side of the middle MOQ element for graphing purposes
        public static List<PriceObject> GetPriceObjectsWithMOQsOnEitherSide(this List<PriceObject> priceObjects, PriceObject middlePriceObject)
        {
            List<PriceObject> returnPriceObject = new List<PriceObject>();
            PriceObject adjacentPriceObject = null;
            // The two extremes decide which window is returned: up to three tiers in ascending MOQ
            // order, shifted so the middle tier stays inside it when it sits at either end. With
            // MOQs 1, 10, 100 and 1000, middle 1 gives [1, 10, 100], middle 1000 gives [10, 100,
            // 1000], and middle 100 also gives [10, 100, 1000].
            int lowMOQ = int.MaxValue;
            int highMOQ = int.MinValue;
            foreach (PriceObject priceObject in priceObjects)
            {
                if (lowMOQ > priceObject.minimumOrderQuantity)
                {
                    lowMOQ = priceObject.minimumOrderQuantity;
                }
                if (highMOQ < priceObject.minimumOrderQuantity)
                {
                    highMOQ = priceObject.minimumOrderQuantity;
                }
            }
            if (lowMOQ == middlePriceObject.minimumOrderQuantity)
            {
                returnPriceObject.AddNotNull(middlePriceObject);
                adjacentPriceObject = priceObjects.GetAdjacentPriceObject(middlePriceObject, true);
                returnPriceObject.AddNotNull(adjacentPriceObject);
                // When only one higher tier exists, the previous call returned null;
                // GetAdjacentPriceObject returns null for a null input and AddNotNull skips it, so
                // short lists yield fewer than three items.
                adjacentPriceObject = priceObjects.GetAdjacentPriceObject(adjacentPriceObject, true);
                returnPriceObject.AddNotNull(adjacentPriceObject);
            }
            else if (highMOQ == middlePriceObject.minimumOrderQuantity)
            {
                adjacentPriceObject = priceObjects.GetAdjacentPriceObject(middlePriceObject, false);
                PriceObject secondAdjacentObject = priceObjects.GetAdjacentPriceObject(adjacentPriceObject, false);
                returnPriceObject.AddNotNull(secondAdjacentObject);
                returnPriceObject.AddNotNull(adjacentPriceObject);
                returnPriceObject.AddNotNull(middlePriceObject);
            }
            else
            {
                adjacentPriceObject = priceObjects.GetAdjacentPriceObject(middlePriceObject, false);
                returnPriceObject.AddNotNull(adjacentPriceObject);
                returnPriceObject.AddNotNull(middlePriceObject);
                adjacentPriceObject = priceObjects.GetAdjacentPriceObject(middlePriceObject, true);
                returnPriceObject.AddNotNull(adjacentPriceObject);
            }
            return returnPriceObject;
        }
        
        //Returns the next highest or next lowest element assuming the current element exists
        public static PriceObject GetAdjacentPriceObject(this List<PriceObject> priceObjects, PriceObject priceObject, bool moqHigherNotLower)
        {
            // Finds the tier whose MOQ is nearest strictly above, or strictly below, the
            // reference's MOQ by narrowing refMOQHigh or refMOQlow on each closer candidate. Tiers
            // sharing the reference's MOQ, the reference included, are skipped, and the reference
            // need not be in the list. With MOQs 1, 10 and 100 and reference 10, higher gives 100
            // and lower gives 1; with reference 100, higher gives null.
            PriceObject returnPriceObject = null;
            int refMOQlow = int.MinValue;
            int refMOQHigh = int.MaxValue;
            if (priceObject != null)
            {
                foreach (PriceObject canidatePriceObject in priceObjects)
                {
                    if (moqHigherNotLower)
                    {
                        if ((canidatePriceObject.minimumOrderQuantity < refMOQHigh) && (canidatePriceObject.minimumOrderQuantity > priceObject.minimumOrderQuantity))
                        {
                            refMOQHigh = canidatePriceObject.minimumOrderQuantity;
                            returnPriceObject = canidatePriceObject;
                        }
                    }
                    else
                    {
                        if ((canidatePriceObject.minimumOrderQuantity > refMOQlow) && (canidatePriceObject.minimumOrderQuantity < priceObject.minimumOrderQuantity))
                        {
                            refMOQlow = canidatePriceObject.minimumOrderQuantity;
                            returnPriceObject = canidatePriceObject;
                        }
                    }
                }
            }
            return returnPriceObject;
        }

        //Add an element to a list if it is not null
        public static void AddNotNull<T>(this List<T> existingList, T newItem)
        {
            // For a non-nullable value type T the check never fails, so every item is added.
            if (newItem != null)
            {
                existingList.Add(newItem);
            }
        }

        //Add a string to a string list if it is not empty
        public static void AddNotEmpty(this List<string> existingList, string newItem)
        {
            // Only string.Empty is skipped; a null string does not equal it and is added.
            if (newItem != string.Empty)
            {
                existingList.Add(newItem);
            }
        }
        
        //Prevents exceptions on list count
        public static bool NotNullNonZeroCount<T>(this List<T> list)
        {
            if ((list != null) && (list.Count > 0))
            {
                return true;
            }
            return false;
        }

        //Auto waits on a wait handle to become available and calls a callback method while it is blocking
        private static ConcurrentDictionary<Guid, bool> watchdogState = new ConcurrentDictionary<Guid, bool>();
        /// <summary>
        /// Each call owns one entry in watchdogState, keyed by a fresh Guid, so concurrent waits
        /// never share a flag; the entry is false while waiting and turns true only when this
        /// call's timer expires.
        /// </summary>
        public static void WaitAndUpdate(this WaitHandle waitHandle, Action callback = null, bool refreshAppStatusBar = true, int? timeoutSeconds = null)
        {
            //Queue a watchdog handle
            Guid watchdogGuid = Guid.NewGuid();
            watchdogState.AddOrUpdate(watchdogGuid, false, (key, oldValue) => false);
            //Initiate a watchdog timer if required
            Timer watchdogTimer = null;
            if (timeoutSeconds != null)
            {
                watchdogState.AddOrUpdate(watchdogGuid, false, (key, oldValue) => false);
                // Timeout.Infinite as the period makes the timer fire once, after timeoutSeconds ×
                // 1000 ms, so 5 gives 5000 ms; above 2,147,483 seconds the product overflows int.
                watchdogTimer = new Timer(new TimerCallback(WaitAndUpdateWatchdogHandler), watchdogGuid, (int)timeoutSeconds * 1000, Timeout.Infinite);
            }
            //Wait until complete
            while (!waitHandle.WaitOne(30, true) && (watchdogState[watchdogGuid] == false))
            {
                if (callback != null)
                {
                    callback();
                }
                else
                {
                    //Do nothing, the backgrounds taken care of for us
                }
            }
            if (watchdogTimer != null)
            {
                // Disposing the timer cancels an expiry that has not fired yet; an expiry that
                // already set the flag is still reported below.
                watchdogTimer.Dispose();
            }
            //Handle watchdog exception if triggered
            if (watchdogState[watchdogGuid])
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_WAIT_AND_UPDATE_WATCHDOG_TIMER_EXPIRED });
            }
            //Release resources
            bool removedBool;
            // Removing the entry last keeps the shared dictionary from growing with each call; if
            // the timer callback runs after this, its TryUpdate finds no key and does nothing.
            watchdogState.TryRemove(watchdogGuid, out removedBool);
        }

        //WaitAndUpdate Watchdog Timer Handler
        private static void WaitAndUpdateWatchdogHandler(object watchdogTimerGuidObject)
        {
            try
            {
                Guid watchdogTimerGuid = (Guid)watchdogTimerGuidObject;
                // Runs on a thread-pool thread. TryUpdate sets the flag only when the entry exists
                // and is still false, so it never re-creates a removed entry; any error is
                // reported instead of escaping the timer thread.
                watchdogState.TryUpdate(watchdogTimerGuid, true, false);
            }
            catch (Exception ex)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData { exceptionCode = ExceptionCode.EXCEPTION_WAIT_AND_UPDATE_WATCHDOG_HANDLER, associatedException = ex });
            }
        }

        //Converts a hex byte string to a byte array
        public static byte[] HexToByteArray(this string sourceData)
        {
            // Expects hex pairs joined by dashes, the format BitConverter.ToString produces:
            // "0A-FF" gives {0x0A, 0xFF}. Each token is parsed on its own, so any token that is
            // not valid hex for a byte, including the single empty token an empty string splits
            // into, makes Convert.ToByte throw.
            string[] splitArray = sourceData.Split('-');
            byte[] byteArray = new byte[splitArray.Length];

            for (int byteNum = 0; byteNum < splitArray.Length; byteNum++)
            {
                byteArray[byteNum] = Convert.ToByte(splitArray[byteNum], 16);
            }
            return byteArray;
        }

        //Converts the value of an object to a readable string (nulls become an empty string)
        public static string ToReadableString(this object sourceObject)
        {
            return sourceObject.ToStringEx();
        }

        //Adds unique items from the second dictionary, keeps items in the first
        public static void AddRangeUnique<T, U>(this Dictionary<T, U> dictionary, Dictionary<T, U> existingDictionary)
        {
            // When both dictionaries hold a key, the entry already in dictionary wins and the
            // incoming value is dropped; existingDictionary is only read.
            foreach (KeyValuePair<T, U> keyValue in existingDictionary)
            {
                if (!dictionary.ContainsKey(keyValue.Key))
                {
                    dictionary.Add(keyValue.Key, keyValue.Value);
                }
            }
        }

        //Removes a sub-string from the end of the string if it exists
        public static string RemoveFromEnd(this string fullString, string subStringToRemove)
        {
            // EndsWith with a string argument compares using the current culture. Only one
            // trailing occurrence is removed, so "a.csv.csv" loses only the final ".csv", and an
            // empty subStringToRemove returns fullString unchanged.
            if (fullString.EndsWith(subStringToRemove))
            {
                return fullString.Substring(0, fullString.Length - subStringToRemove.Length);
            }
            else
            {
                return fullString;
            }            
        }

        //Removes a sub-string from the start of the string if it exists
        public static string RemoveFromStart(this string fullString, string subStringToRemove)
        {
            // Cuts one leading occurrence by taking the remaining Length minus prefix-length
            // characters, so "v1.2" with "v" gives "1.2".
            if (fullString.StartsWith(subStringToRemove))
            {
                return fullString.Substring(subStringToRemove.Length, fullString.Length - subStringToRemove.Length);
            }
            else
            {
                return fullString;
            }
        }

        //Returns a string from an object stripping away Carriage Returns
        public static string ToStringExCR(this object stringObject)
        {
            //Apply replacements to take a normally formatted string of CR and \t and create a CSV cell out of it
            if (stringObject == null)
            {
                return string.Empty;
            }
            else
            {
                // Trailing CR and LF characters are trimmed first so the cell does not end in a
                // tab, then each remaining CRLF pair becomes a tab: "a\r\nb\r\n" yields "a\tb". A
                // lone LF or CR inside the text is kept.
                return stringObject.ToString().TrimEnd(new char[] { '\n', '\r' }).Replace("\r\n", "\t");
            }
        }
        
        //Returns an object with its value changed from null to DBNull.Value
        public static object ToDBNullIfNull(this object sourceObject)
        {
            // DBNull.Value is the ADO.NET marker for a database null, so the result can be passed
            // where a null column value is expected.
            if (sourceObject == null)
            {
                return DBNull.Value;
            }
            else
            {
                return sourceObject;
            }
        }

        //Converts a string to a valid file name
        public static string ToValidFileName(this string s, char replaceChar = '_', char[] includeChars = null)
        {
            // Every character in the platform's invalid file-name set, plus any in includeChars,
            // is swapped one for one for replaceChar, so the length never changes; on Windows
            // "a:b?c" becomes "a_b_c".
            char[] invalidCharacters = Path.GetInvalidFileNameChars();
            if (includeChars != null)
            {
                invalidCharacters = invalidCharacters.Union(includeChars).ToArray();
            }
            return string.Join(string.Empty, s.ToCharArray().Select(x => invalidCharacters.Contains(x) ? replaceChar : x));
        }

        //Converts a string to a valid file path
        public static string ToValidPathName(this string s, char replaceChar = '_', char[] includeChars = null)
        {
            // The invalid path set does not contain directory separators, so "\" and "/" survive
            // and a whole path can be cleaned while keeping its folders.
            char[] invalidCharacters = Path.GetInvalidPathChars();
            if (includeChars != null)
            {
                invalidCharacters = invalidCharacters.Union(includeChars).ToArray();
            }
            return string.Join(string.Empty, s.ToCharArray().Select(x => invalidCharacters.Contains(x) ? replaceChar : x));
        }

        //Checks if a string is a valid file path name
        public static bool IsValidFileName(this string s)
        {
            // An empty string is rejected explicitly, because it has no invalid characters yet
            // cannot name a file; a null string throws on Length.
            if (s.Length > 0)
            {
                char[] invalidCharacters = Path.GetInvalidFileNameChars();
                return !s.ToCharArray().Any(x => invalidCharacters.Contains(x));
            }
            else
            {
                return false;
            }
        }

        //Removes whitespaces from a string
        public static string RemoveWhitespaces(this string inputString)
        {
            // Only the space character U+0020 is removed; tabs, line breaks and other whitespace
            // remain.
            return inputString.Replace(" ", "");
        }

        //Removes all non-alphanumerics from a string
        public static string RemoveNonAlphanumerics(this string inputString, string replacement = "")
        {
            // Keeps ASCII letters, digits and spaces; the + makes each run of other characters
            // collapse into a single replacement, so "a--b!" with "_" becomes "a_b_". Accented
            // letters are removed too.
            return Regex.Replace(inputString, "[^A-Za-z0-9 ]+", replacement);
        }

        //Writes a DataTable to CSV
        public static void WriteToCSV(this DataTable dataTable, string filePath)
        {
            // Header captions are written unquoted, while every cell is wrapped in quotes with
            // inner quotes doubled and LF turned into a space, so 5"x becomes "5""x". After each
            // line the comma in the last position is swapped for a newline; a table with no
            // columns leaves the builder empty, and that Replace at index -1 then throws.
            // Encoding.UTF8 writes a byte order mark.
            StringBuilder builder = new StringBuilder();
            foreach (DataColumn col in dataTable.Columns)
            {
                builder.Append(col.Caption.ToString() + ",");
            }
            builder.Replace(",", Environment.NewLine, builder.Length - 1, 1);
            foreach (DataRow row in dataTable.Rows)
            {
                foreach (Object item in row.ItemArray)
                {
                    builder.Append("\"" + item.ToStringEx().Replace("\n", " ").Replace("\"", "\"\"") + "\",");
                }
                builder.Replace(",", Environment.NewLine, builder.Length - 1, 1);
            }
            File.WriteAllText(filePath, builder.ToString(), Encoding.UTF8);
        }

        //Extracts the numeric component from an alpha-numeric string
        public static Nullable<decimal> ExtractNumericalComponent(this string dataValue)
        {
            // The whole string is tried first. Failing that, the first loop scans from the end for
            // non-digit, non-separator characters and parses the run after each one, and the
            // second loop scans from the start and parses the run before each one. "AB12" gives 12
            // from the trailing run; "12kg" has no numeric tail, so the second loop parses "12". A
            // number enclosed on both sides, as in "A12B", gives null. Parsing uses the current
            // culture.
            decimal decimalData;
            if (decimal.TryParse(dataValue, out decimalData))
            {
                return decimalData;
            }
            int parsableDigit;
            for (int i = dataValue.Length - 1; i >= 0; i--)
            {
                if (!int.TryParse(dataValue[i].ToString(), out parsableDigit) && dataValue[i] != '.' && dataValue[i] != ',' && i + 1 < dataValue.Length)
                {
                    if (decimal.TryParse(dataValue.Substring(i + 1), out decimalData))
                    {
                        return decimalData;
                    }
                }
            }
            for (int i = 0; i < dataValue.Length - 1; i++)
            {
                if (!int.TryParse(dataValue[i].ToString(), out parsableDigit) && dataValue[i] != '.' && dataValue[i] != ',')
                {
                    if (decimal.TryParse(dataValue.Substring(0,i), out decimalData))
                    {
                        return decimalData;
                    }
                }
            }
            return null;
        }

        #endregion Other Extensions
    }
}
