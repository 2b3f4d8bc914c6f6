/*
 * Holds one filter condition as an AtomicObject whose attribute slots store a generated Guid, a
 * comparison code, one or more values packed into a single separated string, and the name of the
 * UI filter type. Static tables give the nine comparison names, the comparisons each value type
 * allows, and the rendition and validator lists handed to the base constructor. The values column
 * names DecodeFilterValue as its transfer function, and that method picks a join format from the
 * stored filter type. Child objects are exposed as a typed list of further FilterConditionObjects.
 */
using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.Platform.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Every construction passes the same static dataSourceValidator and dataSourceRendition lists
    /// to the AtomicObject base; the index enum below picks the attributeData slot each property
    /// reads.
    /// </summary>
    public class FilterConditionObject : AtomicObject
    {
        /**********************************/
        public enum E_FilterCondition { equals = 1, not_equals = 2, contains = 3, doesnt_contain = 4, less_than_or_equals = 5, greater_than_or_equals = 6, before = 7, after = 8, between = 9 };
        /// <summary>
        /// Keys and identifiers equal the E_FilterCondition numbers 1 to 9, and the display strings
        /// are distinct; UpdateFilterCondition matches on these exact strings, so renaming one
        /// changes what text it accepts.
        /// </summary>
        static Dictionary<long, EnumerationObject> filterConditions = new Dictionary<long, EnumerationObject>()
            {   { (long)E_FilterCondition.equals, new EnumerationObject(false, false, "Equals", (long)E_FilterCondition.equals) },
                { (long)E_FilterCondition.not_equals, new EnumerationObject(false, false, "Not Equals", (long)E_FilterCondition.not_equals) },
                { (long)E_FilterCondition.contains, new EnumerationObject(false, false, "Contains", (long)E_FilterCondition.contains) },
                { (long)E_FilterCondition.doesnt_contain, new EnumerationObject(false, false, "Does Not Contain", (long)E_FilterCondition.doesnt_contain) },
                { (long)E_FilterCondition.less_than_or_equals, new EnumerationObject(false, false, "Less Than or Equals", (long)E_FilterCondition.less_than_or_equals) },
                { (long)E_FilterCondition.greater_than_or_equals, new EnumerationObject(false, false, "Greater Than or Equals", (long)E_FilterCondition.greater_than_or_equals) },
                { (long)E_FilterCondition.before, new EnumerationObject(false, false, "Before", (long)E_FilterCondition.before) },
                { (long)E_FilterCondition.after, new EnumerationObject(false, false, "After", (long)E_FilterCondition.after) },
                { (long)E_FilterCondition.between, new EnumerationObject(false, false, "Between", (long)E_FilterCondition.between) }
            };
        /// <summary>
        /// Static initializers run in textual order, so filterConditions is already built when this
        /// line runs; moved above it, the constructor would get null and create an empty dictionary
        /// instead. The same object is the extended data of the Filter Condition combo box, through
        /// which DataSourceRendition.GetEnumValue looks up the name for a stored key.
        /// </summary>
        public static EnumerationDefinition filterConditionEnumVals = new EnumerationDefinition(null, null, null, filterConditions);
        /// <summary>
        /// Multiple filter values are joined into one stored string with this sequence; a value
        /// that itself contains the sequence would split into extra values when read back.
        /// </summary>
        private static readonly string filterValueSeparator = "#!?$%&";
        /// <summary>
        /// Dictionary lookup on Type is exact, so the Enum entry is found only with typeof(Enum)
        /// itself, not with a specific enum type; an unlisted type such as float has no entry, and
        /// a plain indexer lookup for it throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<Type, List<E_FilterCondition>> typeToFilterConditionMapping = new Dictionary<Type, List<E_FilterCondition>>()
        {
            { typeof(string), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals, E_FilterCondition.contains, E_FilterCondition.doesnt_contain } },
            { typeof(Enum), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals } },
            { typeof(bool), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals } },
            { typeof(DateTime), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals, E_FilterCondition.before, E_FilterCondition.after, E_FilterCondition.between } },
            { typeof(int), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals, E_FilterCondition.less_than_or_equals, E_FilterCondition.greater_than_or_equals, E_FilterCondition.between } },
            { typeof(long), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals, E_FilterCondition.less_than_or_equals, E_FilterCondition.greater_than_or_equals, E_FilterCondition.between } },
            { typeof(decimal), new List<E_FilterCondition>() { E_FilterCondition.equals, E_FilterCondition.not_equals, E_FilterCondition.less_than_or_equals, E_FilterCondition.greater_than_or_equals, E_FilterCondition.between } }
        };

        /**********************************/

        #region Object construction
        public FilterConditionObject()
            : base(dataSourceValidator, dataSourceRendition)
        {
            this.associatedImage16 = ImageLibrary.filter16;
            // A fresh Guid per construction; the other constructor chains here, so every instance
            // gets one.
            this.FilterObjectGuid = Guid.NewGuid();
        }
        public FilterConditionObject(E_UIType filterType)
            : this()
        {
            // Stored as the enum member name, which DecodeFilterValue later compares against
            // E_UIType names to choose its output format.
            this.FilterType = filterType.ToString();
        }
        #endregion // Object construction
        #region Base Object Properties and Methods
        /// <summary>
        /// Positions 0 to 3 are the attributeData slots for the four properties below, in the same
        /// order as Attribute1 to Attribute4 in the lists at the end of the class.
        /// </summary>
        public enum index { filter_object_guid, filter_condition, filter_values, filter_type };

        /**********************************/
        /// Gets the unique identifier for this filter object.
        /// 
        internal Guid? FilterObjectGuid
        {
            get { return this.attributeData[(int)index.filter_object_guid].current.ConvertOrNull<Guid>(true); }
            set { this.attributeData[(int)index.filter_object_guid].current = value; }
        }

        /// <summary>
        /// Holds an E_FilterCondition number from 1 to 9 as a long; UpdateFilterCondition sets it
        /// from display text.
        /// </summary>
        internal long? FilterCondition
        {
            get { return this.attributeData[(int)index.filter_condition].current.ConvertOrNull<long>(false); }
            set { this.attributeData[(int)index.filter_condition].current = value; }
        }

        public List<string> FilterValues
        {
            // RemoveEmptyEntries drops empty pieces, so a stored "a#!?$%&#!?$%&b" reads back as
            // [a, b] and an empty stored string gives an empty list.
            get { return this.attributeData[(int)index.filter_values].__current.ToStringEx().Split(new string[] { FilterConditionObject.filterValueSeparator }, System.StringSplitOptions.RemoveEmptyEntries).ToList(); }
            // A one-item list is stored as the item with no separator; an empty list is stored as
            // an empty string.
            set { this.attributeData[(int)index.filter_values].current = string.Join(FilterConditionObject.filterValueSeparator, value); }
        }

        internal string FilterValueSummary
        {
            // Returns the raw joined string, separators included, without splitting it.
            get { return this.attributeData[(int)index.filter_values].current.ToStringEx(); }
        }

        internal string FilterType
        {
            get { return this.attributeData[(int)index.filter_type].current.ToStringEx(); }
            set { this.attributeData[(int)index.filter_type].current = value; }
        }

        /// <summary>
        /// Scans all nine entries for an exact, case-sensitive match on the display text, e.g.
        /// "Contains" sets FilterCondition to 3; text that matches nothing leaves the current
        /// condition unchanged.
        /// </summary>
        public void UpdateFilterCondition(string filterConditionValue)
        {
            foreach (KeyValuePair<long, EnumerationObject> element in FilterConditionObject.filterConditions)
            {
                if (element.Value.enumValue == filterConditionValue)
                {
                    this.FilterCondition = element.Key;
                }
            }
        }
        #endregion // Base Object Properties and Methods
        #region Derived Object Properties and Methods

        internal List<FilterConditionObject> ChildLogicalANDFilterObjects
        {
            get
            {
                // Cast throws InvalidCastException at the first child that is not a
                // FilterConditionObject, so every child must be one; the returned list is a new
                // copy, and changing it does not change childObjects.
                return this.childObjects.Cast<FilterConditionObject>().ToList();
            }
            set
            {
                // Clears before adding, so the setter replaces the children rather than appending
                // to them.
                this.childObjects.Clear();
                this.childObjects.AddRange(value);
            }
        }

        #endregion // Derived Object Properties and Methods
        #region Derived Object - Display Configuration

        /*******************************************************/
        /// <summary>
        /// Defines all necessary rendering attributes for the AlnevioUIDataProxy to represent data in UI controls.
        /// </summary>
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>()
            { 
                new DataSourceRendition("Attribute1", "Filter ID", string.Empty, true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute2", "Filter Condition", string.Empty, false, 200, 1, E_UIType.AlnevioUIComboBox, FilterConditionObject.filterConditionEnumVals, null, null, null, false),
                new DataSourceRendition("Attribute3", "Filter Values", string.Empty, false, 200, 2, E_UIType.AlnevioUITextBox, null, null, null,
                    FilterConditionObject.DecodeFilterValue, false),
                new DataSourceRendition("Attribute4", "Filter Type", string.Empty, true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute5", "Reserved", string.Empty,true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute6", "Reserved", string.Empty,true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute7", "Reserved", string.Empty,true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute8", "Reserved", string.Empty,true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute9", "Reserved", string.Empty,true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("Attribute10", "Reserved", string.Empty,true, 0, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false)
            };

        /*******************************************************/
        /// <summary>
        /// Defines all necessary data validation instructions on a per-column basis for the AlnevioUIDataProxy to prevent writing errant data to the database.
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>()
            {
                new DataSourceValidator("Attribute1", typeof(Guid), null, null, null, true, false, false, false, false),
                new DataSourceValidator("Attribute2", typeof(Enum), null, null, null, false, false, false, false, false),
                new DataSourceValidator("Attribute3", typeof(string), 1, 255, null, false, false, false, false, false),
                new DataSourceValidator("Attribute4", typeof(string), 1, 255, null, true, false, false, false, false),
                new DataSourceValidator("Attribute5", typeof(string), 1, 255, null, true, false, false, false, false),
                new DataSourceValidator("Attribute6", typeof(string), 1, 255, null, true, false, false, false, false),
                new DataSourceValidator("Attribute7", typeof(string), 1, 255, null, true, false, false, false, false),
                new DataSourceValidator("Attribute8", typeof(string), 1, 255, null, true, false, false, false, false),
                new DataSourceValidator("Attribute9", typeof(string), 1, 255, null, true, false, false, false, false),
                new DataSourceValidator("Attribute10", typeof(string), 1, 255, null, true, false, false, false, false)
            };

        #endregion // Derived Object - Display Configuration
        #region Code Outlines
        /// <summary>
        /// Deeper logic for additional decoding, as needed.
        /// </summary>
        /// <param name="associatedAtomicObject"></param>
        /// <param name="originalNotCurrent"></param>
        /// <param name="errorOccurred"></param>
        /// <returns></returns>
        private static object DecodeFilterValue(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // Serves as the composite transfer function of the Filter Values rendition;
            // originalNotCurrent is not read, and errorOccurred becomes true only when the body
            // throws.
            errorOccurred = false;
            string returnString = string.Empty;

            try
            {
                // A null argument casts to null and then fails on FilterType, and a different
                // AtomicObject type fails the cast; both land in the catch and return an empty
                // string.
                FilterConditionObject filterConditionObject = (FilterConditionObject)associatedAtomicObject;

                if (filterConditionObject.FilterType == E_UIType.AlnevioUIFilterDateRange.ToString())
                {
                    List<string> convertedValues = new List<string>();
                    // Each value is parsed as a tick count and shown as a short date in the
                    // current culture, e.g. values 0 and 864000000000 give "1/1/0001 and 1/2/0001"
                    // in en-US; a non-numeric value throws and ends in the catch.
                    filterConditionObject.FilterValues.ForEach(x => { convertedValues.Add(new DateTime(Convert.ToInt64(x)).ToShortDateString()); });
                    returnString = string.Join(" and ", convertedValues);                    
                }
                else if (filterConditionObject.FilterType == E_UIType.AlnevioUIFilterBoolean.ToString())
                {
                    // First throws on an empty list, which the catch reports as an error with an
                    // empty result.
                    returnString = filterConditionObject.FilterValues.First();                    
                }
                else if (filterConditionObject.FilterType == E_UIType.AlnevioUIFilterEnumerationRange.ToString())
                {
                    // Enumeration ranges are listed with commas, while text ranges below are
                    // joined with " and ".
                    returnString = string.Join(", ", filterConditionObject.FilterValues);                    
                }
                else if (filterConditionObject.FilterType == E_UIType.AlnevioUIFilterTextRange.ToString())
                {
                    returnString = string.Join(" and ", filterConditionObject.FilterValues);                    
                }
            }
            catch
            {
                errorOccurred = true;
            }

            // A FilterType matching none of the four names returns an empty string with
            // errorOccurred left false.
            return returnString;
        }
        #endregion
    }
}
