using static Alnevio.Platform.Core.AlnevioUIElements;
using System;
using System.Collections.Generic;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// A class defining the rendering instructions for a set of data. 
    /// <remarks>These instructions are used to accommodate data display by AlnevioUI elements.</remarks>
    /// </summary>
    public class DataSourceRendition
    {
        /// <summary>
        /// Instantiates a new DataSourceRendition class.
        /// </summary>
         /// <param name="localAttributeName">The attribute name, without friendly spaces.</param>
        /// <param name="localFriendlyAttributeName">A friendly version of the attribute name, containing spaces.</param>
        /// <param name="localIsNormallyHidden">Is the attribute hidden by default? (Used as a template for associated columns in UI displays.)</param>
        /// <param name="localDefaultMinColumnWidth">In the event of a tabular data display, what is the default width (in pixels) of the displayed UI column?</param>
        ///  <param name="localDefaultFieldPosition">In the event of a tabular data display, what is the default position of this column in the associated UI display?</param>
        /// <param name="localControlType">What kind of UI control does this attribute correspond to?</param>
        /// <param name="localExtendedControlData">Are there any data objects (e.g., enumerations) associated with a particular UI control?</param>
        /// <param name="localNewSubPanelString">If you just need a horizonal UI panel to separate things in a UI, please put a name here.</param>
        /// <param name="localHelpFeatureDescriptor">Provides help documentation for attribute, associated with how this attribute is displayed- aimed at end user.</param>
        /// <param name="localCompositeTransferFunction">A transfer function that tells the UI how to convert the underlying value (which is probably a number-of-some-sort) into a user-friendly string.</param>
        public DataSourceRendition(string localAttributeName, string localFriendlyAttributeName, string localShortFriendlyAttributeName, bool localIsNormallyHidden, int localDefaultMinColumnWidth, int localDefaultFieldPosition, E_UIType? localControlType = null, object localExtendedControlData = null, string localNewSubPanelString = null, object localHelpFeatureDescriptor = null, QuarkObject.CompositeTransferFunction localCompositeTransferFunction = null, bool localIsPasswordField = false)
        {
            // Fields are assigned one by one; the IsHidden and DefaultPositions setters below each
            // fan one argument out to several fields.
            this.attributeName = localAttributeName;
            this.friendlyAttributeName = localFriendlyAttributeName;
            this.shortFriendlyAttributeName = localShortFriendlyAttributeName;
            // Sets isNormallyHidden, isColumnHidden and isPropertyHidden together, so all three
            // start equal.
            this.IsHidden = localIsNormallyHidden;
            this.defaultMinColumnWidth = localDefaultMinColumnWidth;
            // Sets both columnPosition and defaultAttributePosition; a value of -1, as the static
            // lists pass, reaches both.
            this.DefaultPositions = localDefaultFieldPosition;
            this.controlType = localControlType;
            this.extendedControlData = localExtendedControlData;
            this.newSubPanelString = localNewSubPanelString;
            this.helpFeatureDescriptor = localHelpFeatureDescriptor;
            this.compositeTransferFunction = localCompositeTransferFunction;
            this.isPasswordField = localIsPasswordField;

            // Every construction, including each CopyFrom call, adds the name to the shared static
            // list; AddUnique is called so that repeated names are not intended to pile up.
            DataSourceRendition.uniqueAttributeNames.AddUnique(localAttributeName);
        }

        /*******************************************************/
        /// <summary>
        /// Clones the Data Source Rendition.  Using the same DSR to configure two different UI display nodes can results in unintended consequences.
        /// </summary>
        /// <returns></returns>
        /// 
        public DataSourceRendition CopyFrom()
        {
         // All arguments are passed, then the per-view hidden flags and column position are
         // copied over. extendedControlData and helpFeatureDescriptor are passed as
         // the same references, not copied.
         DataSourceRendition copy = new DataSourceRendition(this.attributeName, this.friendlyAttributeName, this.shortFriendlyAttributeName, this.isNormallyHidden,
            this.defaultMinColumnWidth, this.defaultAttributePosition, this.controlType, this.extendedControlData, this.newSubPanelString,
            this.helpFeatureDescriptor, this.compositeTransferFunction, this.isPasswordField);
         copy.isColumnHidden = this.isColumnHidden;
         copy.isPropertyHidden = this.isPropertyHidden;
         copy.columnPosition = this.columnPosition;
         return copy;
        }

        /*******************************************************/
        public void HideFromView()
        {
            // All three hidden flags move together so column and property views stay in step with
            // the default.
            this.isNormallyHidden = true;
            this.isColumnHidden = true;
            this.isPropertyHidden = true;
        }

        /*******************************************************/
        public void ShowInView()
        {
            this.isNormallyHidden = false;
            this.isColumnHidden = false;
            this.isPropertyHidden = false;
        }

        /*******************************************************/
        /// <summary>
        /// Returns the string name of an enumeration value. 
        /// </summary>
        /// <remarks>
        /// This method takes a variable and assumes that it's an index into the extendedDisplayData which, in turn, contains an enumeration definition.
        /// </remarks>
        /// <param name="enumKeyObject"></param>
        /// <returns></returns>
        public string GetEnumValue(object enumKeyObject)
        {
            // An empty string is returned for no data, an unknown key, or an unsupported data
            // type; callers cannot tell these apart.
            string returnValue = string.Empty;
            if (this.extendedControlData != null)
            {
                // Exact type checks are used, so a subclass of these dictionaries or of
                // EnumerationDefinition falls through to the empty result.
                if (this.extendedControlData.GetType() == typeof(Dictionary<int, string>))
                {
                    int arrayKey;
                    // The key is parsed from its string form, so an int, a long or a numeric
                    // string all match; for example "3" and 3 both find entry 3.
                    if (Int32.TryParse(enumKeyObject.ToStringEx(), out arrayKey))
                    {
                        Dictionary<int, string> dictionaryEnumData = (Dictionary<int, string>)this.extendedControlData;
                        if (dictionaryEnumData.ContainsKey(arrayKey))
                        {
                            returnValue = dictionaryEnumData[arrayKey];
                        }
                    }
                }
                else if (this.extendedControlData.GetType() == typeof(Dictionary<int, List<DataSourceRendition>>))
                {
                    // This branch compares attribute names, so the key is expected to be a child
                    // attribute name rather than a number.
                    if (enumKeyObject != null)
                    {
                        foreach (KeyValuePair<int, List<DataSourceRendition>> component in (Dictionary<int, List<DataSourceRendition>>)this.extendedControlData)
                        {
                            foreach (DataSourceRendition child in component.Value)
                            {
                                if (child.attributeName == enumKeyObject.ToStringEx())
                                {
                                    returnValue = child.friendlyAttributeName;
                                    break;
                                }
                            }

                            // Ends the outer loop after the first match, so the first group in
                            // dictionary order wins when names repeat.
                            if (returnValue != string.Empty)
                            {
                                break;
                            }
                        }
                    }
                }
                else if (this.extendedControlData.GetType() == typeof(EnumerationDefinition))
                {
                    EnumerationDefinition eDef = this.GetEnumDefinition();
                    long outputValue;
                    // The key is parsed as a 64-bit value to match the long keys of
                    // enumerationObjectList.
                    if ((eDef != null) && (Int64.TryParse(enumKeyObject.ToStringEx(), out outputValue)))
                    {
                        returnValue = eDef.enumerationObjectList.GetEnumValueFromKey(outputValue, true, true);
                    }
                }
            }

            return returnValue;
        }

        /*******************************************************/
        public EnumerationDefinition GetEnumDefinition()
        {
            EnumerationDefinition returnObject = null;

            // Returns null unless extendedControlData is exactly an EnumerationDefinition.
            if ((this.extendedControlData != null) && (this.extendedControlData.GetType() == typeof(EnumerationDefinition)))
            {
                returnObject = (EnumerationDefinition)this.extendedControlData;
            }

            return returnObject;
        }

        /*******************************************************/
        /// <summary>
        /// The programmer name of the attribute that corresponds to this rendition.
        /// </summary>
        public string attributeName;


        /*******************************************************/
        /// <summary>
        /// Provides a UI friendly name to the attribute that corresponds to this rendition.
        /// </summary>
        public string friendlyAttributeName;


        /*******************************************************/
        /// <summary>
        /// A short name that the friendly attribute name can be truncated to if the UI feels that's necessary.
        /// </summary>
        public string shortFriendlyAttributeName;

        /*******************************************************/
        /// <summary>
        /// The minimum width (in pixels) of any column that displays data corresponding to this attribute.
        /// </summary>
        public int defaultMinColumnWidth;


        /*******************************************************/
        /// <summary>
        /// The type of control the UI should use to display the value in the attribute provided, below.
        /// </summary>
        public E_UIType? controlType;


        /*******************************************************/
        /// <summary>
        /// An extended control data object (typically an enumeration).
        /// </summary>
        public object extendedControlData;


        /*******************************************************/
        /// <summary>
        /// A string name used to anchor named horizontal panels to the UI.
        /// </summary>
        public string newSubPanelString;


        /*******************************************************/
        /// <summary>
        /// The help feature descriptor (provides UIs with directions for which graphic help- icons- to display for that attribute.)
        /// </summary>
        public object helpFeatureDescriptor;


        /*******************************************************/
        /// <summary>
        /// Provides a transfer function to convert a value into another value (typically a user-friendly string representation).
        /// </summary>
        /// <remarks>
        /// The object being passed in represents the rendition associated with the value you intend to transfer.
        /// The second argument is set to 'true' if you want the original value this object held; 'false' if you want the potentially modified current value.
        /// </remarks>
        public QuarkObject.CompositeTransferFunction compositeTransferFunction;

        /// <summary>
        /// Whether the UI should treat this attribute as a password field.
        /// </summary>
        public bool isPasswordField;


        /*******************************************************/
        /// <summary>
        /// The position of a column (or property) in the full schema.
        /// </summary>
        public int defaultAttributePosition;


        /*******************************************************/
        /// <summary>
        /// The position of a column (or property) in an on-screen tabular display.
        /// </summary>
        public int columnPosition;

        /*******************************************************/
        /// <summary>
        /// Whether or not this attribute is hidden by default.
        /// </summary>
        public bool isNormallyHidden;


        /*******************************************************/
        /// <summary>
        /// Whether this attribute display as a software-controlled tabular column.
        /// </summary>
        public bool isColumnHidden;


        /*******************************************************/
        /// <summary>
        /// Whether this attribute display as a software-controlled object property.
        /// </summary>
        public bool isPropertyHidden;

        /// <summary>
        /// Write-only; sets the schema position and the on-screen column position together.
        /// </summary>
        public int DefaultPositions
        {
            set
            {
                this.columnPosition = value;
                this.defaultAttributePosition = value;
            }
        }


        /*******************************************************/
        public bool IsHidden
        {
            // Write-only; sets the default, column and property hidden flags together.
            set
            {
                this.isNormallyHidden = value;
                this.isColumnHidden = value;
                this.isPropertyHidden = value;
            }
        }

        /*** Static Session Data ************************************************************/
        /// <summary>
        /// Not intended for routine use, but for debugging- displays a list of all unique attribute names that correspond to Atomic Objects loaded into the program.
        /// </summary>
        public static List<string> uniqueAttributeNames = new List<string>();
    }
}
