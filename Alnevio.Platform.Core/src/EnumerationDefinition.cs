using System;
using System.Collections.Generic;
namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Describes a pick-list enumeration: its values keyed by long, optional table and column, and
    /// delegates for string mapping and defaults.
    /// </summary>
    public class EnumerationDefinition
    {
        /*************************************************************/
        /// <summary>
        /// Provides an optional mechanism to extract an enumeration out of a database table.
        /// </summary>
        /// <remarks>
        /// The object may include the exact name of a DB table that must be used as the underlying object store for this enumeration.
        /// </remarks>
        public string tableName;

        /*************************************************************/
        /// <summary>
        /// Provides an optional mechanism to specify a DB table column to store the string for this enumeration.
        /// </summary>
        /// <remarks>
        /// If this value is specified, it imposes a global type for all UI displays of the above table object and the specifies column.
        /// </remarks>
        public string fieldName;


        /*************************************************************/
        /// <summary>
        /// This type is an optional parameter used to assess and convert enum data back into a system enum type.
        /// </summary>
        /// <remarks>
        /// Because this definition class is passing around value-object data, values must be pulled back to an enumeration.  This class does it automatically,
        /// but requires this information to know what the return type is.
        /// </remarks>
        public Type enumType;


        /*************************************************************/
        /// <summary>
        /// Provides details back with respect to a particular enumeration value.
        /// </summary>
        public Dictionary<long, EnumerationObject> enumerationObjectList;


        /*************************************************************/
        /// <summary>
        /// A list of method points to transfer an enumeration into a string.
        /// </summary>
        public GetSetEnumMappings getSetEnumMappings;


        /*************************************************************/
        /// <summary>
        /// A list of method points to transfer an 'ignore' string (e.g. "(ignore)" into an enumeration that represents such an action or specifically ignores that an action should be taken.
        /// </summary>
        public GetSetEnumMappings getSetIgnoreEnumMappings;


        /*************************************************************/
        /// <summary>
        /// Adds a delegation point for the gathering of actual enumeration values (not a friendly string.)
        /// </summary>
        public GetDefaultEnumValue getDefaultEnumValue;


        /*************************************************************/
        /// <summary>
        /// Indicates that the enumeration is feature-locked. No values may be changed in any way.
        /// </summary>
        public bool isReadOnly;


        /*************************************************************/
        /// <summary>
        /// If the system is capable of sorting the enumerations list alphabetically when displaying to user, it should do so.
        /// </summary>
        public bool displaySorted;


        /*************************************************************/
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="localTableName"></param>
        /// <param name="localFieldName"></param>
        /// <param name="localEnumerationObjectList"></param>
        /// <param name="localGetSetEnumMappings"></param>
        /// <param name="localGetSetIgnoreEnumMappings"></param>
        /// <param name="localGetDefaultEnumValue"></param>
        /// <param name="localIsReadOnly"></param>
        /// <param name="localDisplaySorted"></param>
        public EnumerationDefinition(string localTableName=null, string localFieldName = null, Type localEnumType = null, Dictionary<long, EnumerationObject> localEnumerationObjectList = null,
            GetDefaultEnumValue localGetDefaultEnumValue = null, GetSetEnumMappings localGetSetEnumMappings = null, GetSetEnumMappings localGetSetIgnoreEnumMappings = null,
            bool localIsReadOnly = false, bool localDisplaySorted = true)
        {
            this.tableName = localTableName;
            this.fieldName = localFieldName;
            this.enumType = localEnumType;
            this.getDefaultEnumValue = localGetDefaultEnumValue;
            this.getSetEnumMappings = localGetSetEnumMappings;
            this.getSetIgnoreEnumMappings = localGetSetIgnoreEnumMappings;
            this.isReadOnly = localIsReadOnly;
            this.displaySorted = localDisplaySorted;

            // A null list is replaced with an empty dictionary, so enumerationObjectList is never
            // null after construction. A passed-in dictionary is kept by reference, so later
            // changes to it show up here.
            if (localEnumerationObjectList != null)
            {
                this.enumerationObjectList = localEnumerationObjectList;
            }
            else
            {
                this.enumerationObjectList = new Dictionary<long, EnumerationObject>();
            }
        }

        /*******************************************************/
        /// <summary>
        /// Provides a dictionary of numerics to simple stoing enumerations and their values.
        /// </summary>
        /// <returns></returns>
        /// 
        public Dictionary<long, string> GetSimpleDefintion()
        {
            // Builds a new dictionary each call. Every key, including deleted and historic
            // entries, is kept with its enumValue string.
            Dictionary<long, string> returnObject = new Dictionary<long, string>();

            foreach(KeyValuePair<long, EnumerationObject> element in this.enumerationObjectList)
            {
                returnObject.Add(element.Key, element.Value.enumValue);
            }

            return returnObject;
        }

        /*************************************************************/
        /// <summary>
        /// Delegat used to get the default enumeration value (not the friendly string).
        /// </summary>
        /// <remarks>
        /// If the UI display keeps using the same enumeration definition over and over again, each instance of the UI display may cite, for example, the index of the default
        /// enumeration based on a current UI state. As a result, the default value may change based on the type of UI in which the EnumerationDefinition is displayed.
        /// Optoinally, if a null value is passed back, the UI should ignore this value and revert to the default as found in the associated Data Source render.
        /// </remarks>
        public delegate long? GetDefaultEnumValue();


        /*************************************************************/
        /// <summary>
        /// Delegate used to map a friendly string into an enumeration value (this and most other members of this object are string friendly enumeration definitions.)
        /// </summary>
        /// <param name="newValue"></param>
        /// <returns></returns>
        public delegate string GetSetEnumMappings(string newValue=null);
    }
}
