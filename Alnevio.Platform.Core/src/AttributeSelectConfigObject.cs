namespace Alnevio.Platform.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Base for attribute-selection settings; each attribute is held as a quark whose current value
    /// is the setting, usually a bool for selected or not.
    /// </summary>
    public class AttributeSelectConfigObject : AtomicObject
    {
        #region Protected Fields

        /// <summary>
        /// Shared by every subclass and never reset, so positions keep rising across all calls to
        /// UpateDynamicDataSourceObjects for the life of the process.
        /// </summary>
        protected static int defaultFieldPosition = 0;

        #endregion Protected Fields

        #region Public Constructors

        /// <summary>
        /// Construction for all types that inherit from Attribute Select configuration object
        /// </summary>
        /// <param name="initDataSourceValidator">Configuration object validator</param>
        /// <param name="initDataSourceRendition">Configuration object for how to render it</param>
        public AttributeSelectConfigObject(List<DataSourceValidator> initDataSourceValidator, List<DataSourceRendition> initDataSourceRendition)
            : base(initDataSourceValidator, initDataSourceRendition)
        {
        }

        #endregion Public Constructors

        #region Protected Methods

        /// <summary>
        /// Local helper function to return a default configuration checkbox rendition object
        /// </summary>
        /// <param name="fieldName">Name of field</param>
        /// <param name="defaultValue">Default value for filter</param>
        /// <returns>Configured rendition object</returns>
        protected static DataSourceValidator CreateDefaultDataSourceValidatorElement(string fieldName, bool defaultValue)
        {
            // Builds a bool validator whose default value is the supplied flag; the remaining
            // flags are passed through unchanged to DataSourceValidator.
            return new DataSourceValidator(fieldName, typeof(bool), null, null, defaultValue, false, true, false, false, false);
        }

        /// <summary>
        /// Local helper function to take a list of fields and present it as a list of dynamic rendition/validator objects
        /// </summary>
        /// <param name="dynamicDataSourceRendition">Rendition data source</param>
        /// <param name="dynamicDataSourceValidator">Validator data source</param>
        /// <param name="sourceDataSourceRendition">Source of fields to configure</param>
        /// <param name="sectionName">Name of section to add label to</param>
        protected static void UpateDynamicDataSourceObjects(List<DataSourceRendition> dynamicDataSourceRendition, List<DataSourceValidator> dynamicDataSourceValidator, List<DataSourceRendition> sourceDataSourceRendition, string sectionName)
        {
            // Add fields from source data source
            foreach (DataSourceRendition inputRendition in sourceDataSourceRendition)
            {
                // Only add fields that are not normally hidden
                if (!inputRendition.isNormallyHidden)
                {
                    // Each visible source field becomes a checkbox rendition with order 0 and the
                    // next shared position, so fields appear in source order after any earlier
                    // ones. Hidden fields consume no position.
                    DataSourceRendition addRendition = new DataSourceRendition(inputRendition.attributeName     // Field name
                                                                             , inputRendition.friendlyAttributeName     // Friendly name of field
                                                                             , inputRendition.shortFriendlyAttributeName // Short friendly name of field
                                                                             , false                                    // Not normally hidden
                                                                             , 0                                        // Order num
                                                                             , defaultFieldPosition++                   // Position
                                                                             , AlnevioUIElements.E_UIType.AlnevioUICheckBox // UI Element type
                                                                             , null                                     // Format string
                                                                             , sectionName                              // Section name
                                                                             , null                                     // No function
                                                                             , null                                     // Validator
                                                                             , false);                                  // Is not a filter

                    // Create a default validator element
                    DataSourceValidator addValidator = CreateDefaultDataSourceValidatorElement(inputRendition.attributeName      // Name of field
                                                                                             , true);                              // Default to selected

                    // Once section name has been used, don't use it again so set to null and ignore if a value is passed
                    sectionName = null;

                    // Add to dynamic data source collections for rendition and validator
                    dynamicDataSourceRendition.Add(addRendition);
                    // The section name is attached only to the first visible field; later fields
                    // get null, so one label heads the whole group. If no field is visible, the
                    // label is never used.
                    dynamicDataSourceValidator.Add(addValidator);
                }
            }
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Updates the configuration object with new values from the configuration UI
        /// </summary>
        /// <param name="updatedFieldValues">Updated dictionary of values to update the configuration with</param>
        public void UpdateConfigurationObject<T>(Dictionary<string, T> updatedFieldValues)
        {
            // Names not present in the dictionary are ignored, and quarks with no matching key
            // keep their value. Keys that match no quark have no effect.
            foreach (QuarkObject quark in this.attributeData)
            {
                // See if this name is available as a key in dictionary of updated values
                if (updatedFieldValues.ContainsKey(quark.attributeName))
                {
                    // Update quark value
                    quark.current = updatedFieldValues[quark.attributeName];
                }
            }
        }

        /// <summary>
        /// Returns the entire configuration as a name/value dictionary
        /// </summary>
        /// <returns>configuration dictionary</returns>
        internal Dictionary<string, T> GetConfigurationAsDictionary<T>()
        {
            // Only quarks whose current value has exactly type T are returned; derived types,
            // nulls and other types are skipped.
            Dictionary<string, T> returnDict = new Dictionary<string, T>();

            foreach (QuarkObject quark in this.attributeData)
            {
                if (quark.current != null)
                {
                    try
                    {
                        if (quark.current.GetType() == typeof(T))
                        {
                            // AddUnique is used so that a repeated attribute name does not throw
                            // on the duplicate key.
                            returnDict.AddUnique(quark.attributeName, (T)quark.current);
                        }
                    }
                    catch
                    {
                        // This multiple cast can throw
                    }
                }
            }

            return returnDict;
        }

        /// <summary>
        /// Checks to see if an attribute should be selected by name
        /// </summary>
        /// <param name="fieldName">Name of the field</param>
        /// <returns>value</returns>
        internal bool? AttributeIsSelected(string fieldName)
        {
            // Returns null when no quark has this name; otherwise the result of converting the
            // first match's value.
            bool? isSelected = null;

            foreach (QuarkObject quark in this.attributeData)
            {
                if (quark.attributeName == fieldName)
                {
                    isSelected = quark.current.ConvertOrNull<bool>();
                    break;
                }
            }

            return isSelected;
        }

        /// <summary>
        /// If true, this object will be ignored regardless of attribute sub-selection settings
        /// </summary>
        /// <param name="associatedObjectType">Sub-object type being considered</param>
        /// <returns>True if this object type should be ignored, otherwise false</returns>
        internal virtual bool IgnoreObject(Type associatedObjectType)
        {
            // Default is never ignore; subclasses override this to exclude particular object
            // types.
            return false;
        }

        #endregion Public Methods
    }
}
