/*
 * Represents one saved filter. It is an AtomicObject whose GUID, name, owning control, standard
 * flag and default flag live in attributeData slots addressed by the index enum, with
 * attribute-configuration children that each hold condition children. FilterConfigurator creates,
 * registers and saves these objects. InitStandardFilterConfigurationObject fills a new one from a
 * registered owner type, and CloneFilterConfigurationObject builds its copy through
 * FilterConfigurator, so the copy is registered at once. GetFilterSummary walks the same two-level
 * tree to produce readable text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Drawing;
using System.Text;

namespace Alnevio.Platform.Core
{
	public class FilterConfigurationObject : AtomicObject
	{
		/// <summary>
		/// The GUID is assigned after InitialiseDefaultValues, so each new instance ends up with
		/// its own fresh GUID whatever that call put in the slot.
		/// </summary>
		public FilterConfigurationObject()
            : base(dataSourceValidator, dataSourceRendition)
		{
            InitialiseDefaultValues();
            FilterGuid = Guid.NewGuid();
		}

        [XmlIgnore]
        public override Image AssociatedImage16
        {
            // Ignores any stored image: the blue checkmark is returned when IsDefaultFilter is
            // true and the green one when it is false; reading .Value throws
            // InvalidOperationException if the flag is null.
            get { return IsDefaultFilter.Value ? Resources.ImageLibrary.checkmarkBlue16 : Resources.ImageLibrary.checkmarkGreen16; } 
            // A value set here goes to the base property but is not what the getter above returns.
            set { base.AssociatedImage16 = value; }
        }

        /// <summary>
        /// Sets the name "Standard", stores the owner type's text as FilterControl and adds every
        /// group in Item2 to this object's children. FilterConfigurator later finds the filter by
        /// comparing FilterControl with Type.ToString(), so the two texts have to agree.
        /// </summary>
        public void InitStandardFilterConfigurationObject(Tuple<Type, List<List<FilterAttributeConfigurationObject>>> filterConfiguration)
        {
            FilterName = "Standard";
            FilterControl = filterConfiguration.Item1.ToStringEx();

            foreach (List<FilterAttributeConfigurationObject> filterAttributeObjects in filterConfiguration.Item2)
                childObjects.AddRange(filterAttributeObjects, this);
        }

        /// <summary>
        /// Copies FilterControl and the attribute and condition tree into a filter that
        /// CreateNewFilter has already registered, and gives it a name that is unique among filters
        /// of the same control. The flags are not copied, the clone keeps its own new GUID, and
        /// nothing is saved here.
        /// </summary>
        public FilterConfigurationObject CloneFilterConfigurationObject()
        {
            FilterConfigurationObject clonedFilterConfigurationObject = FilterConfigurator.CreateNewFilter();

            #region Duplicate Parent Naming - Ensure Uniqueness

            // Suffixes start at 1 and rise until one is free: copying "Standard" when "Standard
            // (1)" and "Standard (2)" exist tries (1), then (2), and settles on "Standard (3)".
            Int32 currentDuplicateCount = 1;
            clonedFilterConfigurationObject.FilterName = FilterName + " (" + currentDuplicateCount.ToString() + ")";

            // This snapshot is taken before the clone's FilterControl is set, which keeps the
            // clone out of it unless its initial value already equals this one. Were the clone
            // included, its own name would always match and the loop would never end.
            List<FilterConfigurationObject> existingFilterConfigurations = FilterConfigurator.GetFilterConfigurations(FilterControl);

            while (existingFilterConfigurations.Any(x => x.FilterName == clonedFilterConfigurationObject.FilterName))
            {
                clonedFilterConfigurationObject.FilterName = FilterName + " (" + (++currentDuplicateCount).ToString() + ")";
            }

            #endregion

            clonedFilterConfigurationObject.FilterControl = FilterControl;

            // foreach casts each child, so a child of another type throws InvalidCastException
            // here and in the inner loop.
            foreach (FilterAttributeConfigurationObject filterAttributeObject in childObjects)
            {
                FilterAttributeConfigurationObject clonedFilterAttributeConfigurationObject = new FilterAttributeConfigurationObject();
                filterAttributeObject.CopyTo(clonedFilterAttributeConfigurationObject, false, false, false, true, false, false, true, null);
                clonedFilterConfigurationObject.childObjects.Add(clonedFilterAttributeConfigurationObject);

                #region Add New Filter Condition To Attribute

                foreach (FilterConditionObject filterConditionObject in filterAttributeObject.childObjects)
                {
                    FilterConditionObject clonedFilterConditionObject = new FilterConditionObject();
                    filterConditionObject.CopyTo(clonedFilterConditionObject, false, false, false, true, false, false, true, null);
                    // Built from the source values so the clone holds its own list instance rather
                    // than the source's.
                    clonedFilterConditionObject.FilterValues = new List<string>(filterConditionObject.FilterValues);
                    clonedFilterAttributeConfigurationObject.childObjects.Add(clonedFilterConditionObject);
                }

                #endregion
            }

            #region Return Cloned Object

            return clonedFilterConfigurationObject;

            #endregion
        }

        #region Implicit Type Cast Properties

        /// <summary>
        /// Each property reads and writes the attributeData slot at its index value; the flag and
        /// GUID getters return nullable values from ConvertOrNull, and the text getters go through
        /// ToStringEx.
        /// </summary>
        [XmlIgnore]
        public Boolean? IsDefaultFilter
        {
            get { return attributeData[(Int32)index.filter_is_default].current.ConvertOrNull<Boolean>(false); }
            set { attributeData[(Int32)index.filter_is_default].current = value; }
        }

        [XmlIgnore]
        public Boolean? IsStandardFilter
        {
            get { return attributeData[(Int32)index.filter_is_standard].current.ConvertOrNull<Boolean>(false); }
            set { attributeData[(Int32)index.filter_is_standard].current = value; }
        }

        [XmlIgnore]
        public Guid? FilterGuid
        {
            get { return attributeData[(Int32)index.filter_guid].current.ConvertOrNull<Guid>(true); }
            set { attributeData[(Int32)index.filter_guid].current = value; }
        }

        [XmlIgnore]
        public String FilterName
        {
            get { return attributeData[(Int32)index.filter_name].current.ToStringEx(); }
            set { attributeData[(Int32)index.filter_name].current = value; }
        }

        [XmlIgnore]
        public String FilterControl
        {
            get { return attributeData[(Int32)index.filter_control].current.ToStringEx(); }
            set { attributeData[(Int32)index.filter_control].current = value; }
        }

        #endregion

        #region Filter Summary

        /// <summary>
        /// Writes one line per condition, with attributes as the outer loop and conditions as the
        /// inner one. Each line holds the friendly name, the condition text found by the enum's
        /// integer in GetSimpleDefintion, then FilterValueSummary, separated by spaces. With
        /// formatAsHTML the three parts are wrapped in blue, red and green font tags and each line
        /// ends in &lt;br/&gt;. Otherwise each line ends in two newlines, so two conditions give
        /// two text lines, each followed by a blank line.
        /// </summary>
        public String GetFilterSummary(Boolean formatAsHTML = true)
        {
            StringBuilder summaryBuilder = new StringBuilder();

            // An exception, such as a null FilterCondition making .Value throw, is reported softly
            // and the text built so far is still returned.
            try
            {
                foreach (FilterAttributeConfigurationObject filterAttributeConfigurationObject in childObjects)
                    foreach (FilterConditionObject filterConditionObject in filterAttributeConfigurationObject.childObjects)
                    {
                        if (formatAsHTML) summaryBuilder.Append("<font color='blue'>");
                        summaryBuilder.Append(filterAttributeConfigurationObject.AttributeFriendlyName);
                        summaryBuilder.Append(" ");
                        if (formatAsHTML) summaryBuilder.Append("</font>");

                        if (formatAsHTML) summaryBuilder.Append("<font color='red'>");
                        FilterConditionObject.E_FilterCondition filterCond = (FilterConditionObject.E_FilterCondition)filterConditionObject.FilterCondition.Value;
                        summaryBuilder.Append(FilterConditionObject.filterConditionEnumVals.GetSimpleDefintion()[(Int32)filterCond]);
                        summaryBuilder.Append(" ");
                        if (formatAsHTML) summaryBuilder.Append("</font>");

                        if (formatAsHTML) summaryBuilder.Append("<font color='green'>");
                        summaryBuilder.Append(filterConditionObject.FilterValueSummary);
                        if (formatAsHTML) summaryBuilder.Append("</font>");

                        if (formatAsHTML) summaryBuilder.Append("<br/>");
                        else
                        {
                            summaryBuilder.Append(Environment.NewLine);
                            summaryBuilder.Append(Environment.NewLine);
                        }
                    }
            }
            catch (Exception exception)
            {
                ExceptionHandler.ReportSoftException(new ExceptionData()
                {
                    exceptionCode = ExceptionCode.EXCEPTION_BUILDING_FILTER_SUMMARY,
                    associatedException = exception
                });
            }

            // The placeholder is used only when nothing at all was appended, as with a filter that
            // has no conditions.
            if (summaryBuilder.ToStringEx() == String.Empty)
            {
                if (formatAsHTML) summaryBuilder.Append("<font color='gray'>");
                summaryBuilder.Append("No filter conditions set");
                if (formatAsHTML) summaryBuilder.Append("</font>");
            }

            return summaryBuilder.ToStringEx();
        }

        #endregion

        /// <summary>
        /// Relies on the GUID slot holding a value, as the constructor ensures for new objects.
        /// </summary>
        public override String SummaryInformation()
        {
            return FilterGuid.Value.ToString();
        }

        #region Data Definitions

        /// <summary>
        /// These values double as attributeData positions; the rendition and validator lists below
        /// name the same five attributes in this order.
        /// </summary>
        public enum index
        {
            [IndexProperties(Label = "Filter GUID")]                                        filter_guid,
            [IndexProperties(Label = "Filter Name")]                                        filter_name,
            [IndexProperties(Label = "Filter Control")]                                     filter_control,
            [IndexProperties(Label = "Filter Is Standard")]                                 filter_is_standard,
            [IndexProperties(Label = "Filter Is Default")]                                  filter_is_default
        };

        /// <summary>
        /// Only the name is visible by default, at column position 1 and opening a "Filter
        /// Configuration" sub-panel; the other four are normally hidden at position -1.
        /// </summary>
        public readonly static List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>
		{
            #region FilterConfigObject

            new DataSourceRendition(localAttributeName: "fco_FilterGuid",                      localFriendlyAttributeName: "Filter GUID",                   localShortFriendlyAttributeName: String.Empty,         localIsNormallyHidden: true,      localDefaultMinColumnWidth: 0,      localDefaultFieldPosition: -1,      localControlType: AlnevioUIElements.E_UIType.AlnevioUITextBox),
            new DataSourceRendition(localAttributeName: "fco_FilterName",                      localFriendlyAttributeName: "Filter Name",                   localShortFriendlyAttributeName: String.Empty,         localIsNormallyHidden: false,     localDefaultMinColumnWidth: 100,    localDefaultFieldPosition: 1,       localControlType: AlnevioUIElements.E_UIType.AlnevioUITextBox,      localNewSubPanelString: "Filter Configuration"),
            new DataSourceRendition(localAttributeName: "fco_FilterControl",                   localFriendlyAttributeName: "Filter Control",                localShortFriendlyAttributeName: String.Empty,         localIsNormallyHidden: true,      localDefaultMinColumnWidth: 100,    localDefaultFieldPosition: -1),
            new DataSourceRendition(localAttributeName: "fco_FilterIsStandard",                localFriendlyAttributeName: "Filter Is Standard",            localShortFriendlyAttributeName: String.Empty,         localIsNormallyHidden: true,      localDefaultMinColumnWidth: 100,    localDefaultFieldPosition: -1),
            new DataSourceRendition(localAttributeName: "fco_FilterIsDefault",                 localFriendlyAttributeName: "Filter Is Default",             localShortFriendlyAttributeName: String.Empty,         localIsNormallyHidden: true,      localDefaultMinColumnWidth: 100,    localDefaultFieldPosition: -1),

            #endregion
        };

        /// <summary>
        /// Each entry uses the same fco_ attribute name as the rendition entry at the same
        /// position.
        /// </summary>
        public readonly static List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>
        {
            #region FilterConfigObject

            new DataSourceValidator("fco_FilterGuid",                        typeof(Guid),    null, null, null, true, false, false, false),
            new DataSourceValidator("fco_FilterName",                        typeof(String),  1, 40, "New Filter", false, false, false, false),
            new DataSourceValidator("fco_FilterControl",                     typeof(String),  null, null, null, true, false, false, false),
            new DataSourceValidator("fco_FilterIsStandard",        typeof(Boolean), null, null, false, false, false, false, false),
            new DataSourceValidator("fco_FilterIsDefault",         typeof(Boolean), null, null, false, false, false, false, false),

            #endregion
        };

        #endregion
	}
}
