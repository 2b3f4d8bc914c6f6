using System;
using System.Linq;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Provides a collection of validation and default information for a data source attribute.
    /// <example>
    /// An integer storing a generic count of objects (e.g., any positive integer value):
    /// new DataSourceValidator("count", typeof(int), 0, null, 0, false, true, false, false);
    /// A string that represents a filename (e.g., any string up to 255 characters):
    /// new DataSourceValidator("File_name", typeof(string), null, 255, "new_file.txt", false, false, false, false);
    /// </example>
    /// </summary>
    public class DataSourceValidator
    {
        /// <summary>
        /// Instantiates a new DataSourceValidator.
        /// </summary>
        /// <param name="localAttributeName">The name of the attribute in which the data will be stored.</param>
        /// <param name="localDataType">The type that this attribute must be (e.g., typeof(int)).</param>
        /// <param name="localMinValue">The minimum value following cast to the desired type. (If a string desired, probably the shortest string.)</param>
        /// <param name="localMaxValue">The maximum value following cast to the desired type.  (If a string desired, probably the longest string.)</param>
        /// <param name="localDefaultValue">The default value to insert into the system view when autofilling is called for.</param>
        /// <param name="localIsReadOnly">Does this attribute differ from the underlying data structure in that field is not expected/ not allowed to be updated (i.e., it's only for reference.)</param>
        /// <param name="localIsMandatory">Is user input required before object creation is permitted?</param>
        /// <param name="localAutoIncrement">For system view, can system software increment the value? (This is simply a UI prompt.)</param>
        /// <param name="localIsUnique">This value must be unique in the system across all data source instances (excluding deleted instances.)</param>
        /// <param name="localIsCustomAttribute">Is this attribute a custom attribute to the data source of which it is a component?</param>
        public DataSourceValidator(string localAttributeName, Type localDataType, object localMinValue = null, object localMaxValue = null, object localDefaultValue = null,
            bool localIsReadOnly = false, bool localIsMandatory = false, bool localAutoIncrement = false, bool localIsUnique = false, bool localIsCustomAttribute = false)
        {
            // Values are stored as given; min, max and default are not checked against dataType
            // here.
            this.attributeName = localAttributeName;
            this.dataType = localDataType;
            this.minValue = localMinValue;
            this.maxValue = localMaxValue;
            this.defaultValue = localDefaultValue;
            this.isReadOnly = localIsReadOnly;
            this.isMandatory = localIsMandatory;
            this.autoIncrement = localAutoIncrement;
            this.isUnique = localIsUnique;
            this.isCustomAttribute = localIsCustomAttribute;
        }

        /// <summary>
        /// A copy operator to do a quick swap from one validator to another.
        /// </summary>
        /// <returns></returns>
        public DataSourceValidator CopyFrom()
        {
            // Copies every field; minValue, maxValue and defaultValue are the same object
            // references.
            return new DataSourceValidator(this.attributeName, this.dataType, this.minValue, this.maxValue, this.defaultValue, this.isReadOnly, this.isMandatory,
                this.autoIncrement, this.isUnique, this.isCustomAttribute);
        }

        /// <summary>
        /// The name of the database table attribute (or alternative data source, flat file attribute, etc.) that this DataSourceValidator is associated with.
        /// </summary>
        public string attributeName;


        /// <summary>
        /// The programming data type for the attribute that this DataSourceValidator is associated with.
        /// </summary>
        public Type dataType;


        /// <summary>
        /// The lowest value allowed for the attribute that this DataSourceValidator is associated with — after casting to the appropriate data type.
        /// </summary>
        public object minValue;


        /// <summary>
        /// The maximum value allowed for the attribute that this DataSourceValidator is associated with — after casting to the appropriate data type.
        /// </summary>
        public object maxValue;


        /// <summary>
        /// The default value for the attribute that this DataSourceValidator is associated with, when auto-assigning the value to the input parameter is called for.
        /// </summary>
        public object defaultValue;
        /// <summary>
        /// The attribute is for reference and is not expected to be updated.
        /// </summary>
        public bool isReadOnly;

        /// <summary>
        /// User input is required before the object can be created.
        /// </summary>
        public bool isMandatory;

        /// <summary>
        /// A UI prompt that the system may increment the value.
        /// </summary>
        public bool autoIncrement;

        /// <summary>
        /// The value must be unique across all data source instances, excluding deleted ones.
        /// </summary>
        public bool isUnique;

        /// <summary>
        /// The attribute is custom to the data source that holds it.
        /// </summary>
        public bool isCustomAttribute;
    }
}
