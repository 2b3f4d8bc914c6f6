/*
 * Describes one column of a list view as an atomic object with seven attributes: group, attribute
 * name, friendly name, column visibility, default width, properties visibility and position. The
 * static rendition and validator tables are handed to the base constructor. Every typed property
 * reads or writes the matching quark in attributeData by casting the index enum to int. Writes go
 * through the quark's current setter, so each one can raise the owner's update handler, and reads
 * pass through the quark's transfer function when one is set. The friendly name is also the
 * summary text returned when this object is another attribute's value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.Platform.Resources;
using System.Drawing;

namespace Alnevio.Platform.Core
    {
    /// <summary>
    /// Per-column settings for a list view; these are the children of a view configuration.
    /// </summary>
    public class ViewAttributeConfigurationObject: AtomicObject
        {
        /// <summary>
        /// Positions in attributeData; they must stay in the same order as the entries in both
        /// tables below.
        /// </summary>
        public enum index
            {
            /// <summary>
            /// Enum values run from 0 to 6 in declaration order, so group_name selects quark 0 and
            /// column_position selects quark 6; inserting a member here shifts every later index.
            /// </summary>
            group_name,
            attribute_name,
            attribute_friendly_name,
            column_visible,
            /// <summary>
            /// default_column_width is 4, which matches vaco_DefaultColumnWidth, the fifth entry in
            /// both tables.
            /// </summary>
            default_column_width,
            properties_visible,
            column_position
            }

        // input data sources
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>
            { new DataSourceRendition("vaco_GroupName",           "Group Name",           String.Empty, true,  100, -1, E_UIType.AlnevioUITextBox),
              new DataSourceRendition("vaco_AttributeName",           "Attribute",            String.Empty, true,  100, -1, E_UIType.AlnevioUITextBox),
              new DataSourceRendition("vaco_AttributeFriendlyName",   "Attribute Name",       String.Empty, false, 250, 1, E_UIType.AlnevioUITextBox,   null, "View Properties"),
              new DataSourceRendition("vaco_ColumnVisible",           "Column Visible",       String.Empty, false, 100, 2, E_UIType.AlnevioUICheckBox),
              new DataSourceRendition("vaco_DefaultColumnWidth",      "Column Width",         String.Empty, false, 100, 4, E_UIType.AlnevioUITextBox),
              new DataSourceRendition("vaco_PropertiesVisible",       "Properties Visible",   String.Empty, false, 100, 5, E_UIType.AlnevioUICheckBox),
              new DataSourceRendition("vaco_ColumnPosition",          "Column Position",      String.Empty, true,  100, 6, E_UIType.AlnevioUITextBox)
            };

        /// <summary>
        /// Each entry's key repeats the rendition key at the same position, so the enum and both
        /// tables must be edited together.
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>
            { new DataSourceValidator("vaco_GroupName",             typeof(String), null, null, true,  true,  true,  false, false,   false),
              new DataSourceValidator("vaco_AttributeName",           typeof(String), null, null, true,  true,  true,  false, false,   false),
              new DataSourceValidator("vaco_AttributeFriendlyName",   typeof(String), null, null, true,  true,  true,  false, false,   false),
              new DataSourceValidator("vaco_ColumnVisible",           typeof(Boolean), null, null, true,  false, true,  false, false,   false),
              new DataSourceValidator("vaco_DefaultColumnWidth",      typeof(int), 0, 1000, 100, false, true,  false, false,   false),
              new DataSourceValidator("vaco_PropertiesVisible",       typeof(Boolean), null, null, true,  false, true,  false, false,   false),
              new DataSourceValidator("vaco_ColumnPosition",          typeof(int), -1, 1000, -1, false, true,  false, false,   false)
            };


        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region construction and initialisation
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public ViewAttributeConfigurationObject() : base(dataSourceValidator,
                                                         dataSourceRendition)
            {
            // The default icon; the other constructor replaces it only when icon16 is not null.
            AssociatedImage16 = ImageLibrary.attributesDisplay16;
            }

        /// <summary>
        /// Chains to the parameterless constructor first, so the base has its tables and the
        /// default icon is in place before any attribute is written.
        /// </summary>
        public ViewAttributeConfigurationObject(string attributeName,
                                                string attributeFriendlyName,
                                                string groupName,
                                                Image icon16 = null) : this()
            {
            // Each assignment goes through the quark's current setter, so the first non-null value
            // written to a quark also becomes its locked value, and the owner's update handler, if
            // one is set, runs for each field that changes.
            GroupName            = groupName;
            AttributeName        = attributeName;
            AttributeFriendlyName = attributeFriendlyName;

            // A null icon keeps the default set by the parameterless constructor.
            if (icon16 != null)
                {
                AssociatedImage16 = icon16;
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region standard attribute accessors
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public string GroupName
            {
            get
                {
                // ToStringEx turns the stored object into text, and the stored object comes
                // through the quark's transfer function when one is set.
                return attributeData[(int)index.group_name].current.ToStringEx();
                }

            set
                {
                // The quark setter compares strings by reference, so an equal string held in a
                // different instance still counts as a change and raises an update.
                attributeData[(int)index.group_name].current = value;
                }
            }

        public string AttributeName
            {
            get
                {
                return attributeData[(int)index.attribute_name].current.ToStringEx();
                }

            set
                {
                attributeData[(int)index.attribute_name].current = value;
                }
            }

        public string AttributeFriendlyName
            {
            get
                {
                return attributeData[(int)index.attribute_friendly_name].current.ToStringEx();
                }

            set
                {
                attributeData[(int)index.attribute_friendly_name].current = value;
                }
            }

        public bool? ColumnVisible
            {
            get
                {
                // ConvertOrNull gives a nullable result, which is why the flag and number
                // properties are typed bool? and int?.
                return attributeData[(int)index.column_visible].current.ConvertOrNull<bool>();
                }

            set
                {
                // A null bool? boxes to a null reference, while a non-null one boxes to a new
                // object each time, so setting true twice raises the update handler twice.
                attributeData[(int)index.column_visible].current = value;
                }
            }

        public int? DefaultColumnWidth
            {
            get
                {
                // The validator lists this field as int, so the getter converts back to int; for
                // example, index.default_column_width is 4, so this reads attributeData[4].
                return attributeData[(int)index.default_column_width].current.ConvertOrNull<int>();
                }

            set
                {
                attributeData[(int)index.default_column_width].current = value;
                }
            }

        public bool? PropertyVisible
            {
            get
                {
                return attributeData[(int)index.properties_visible].current.ConvertOrNull<bool>();
                }

            set
                {
                attributeData[(int)index.properties_visible].current = value;
                }
            }

        public int? ColumnPosition
            {
            get
                {
                // column_position is 6, the last quark, so attributeData must hold at least seven
                // entries or this index fails.
                return attributeData[(int)index.column_position].current.ConvertOrNull<int>();
                }

            set
                {
                attributeData[(int)index.column_position].current = value;
                }
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region public functions
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public override string SummaryInformation()
            {
            // Shown as the display text when this object is the value of an attribute.
            return AttributeFriendlyName;
            }
        #endregion
        }
    }
