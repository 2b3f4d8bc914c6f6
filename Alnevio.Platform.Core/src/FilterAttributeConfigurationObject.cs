using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.Platform.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// This class provides the metadata necessary to support filtering requirments for a user, outside of a traditional database - containing, for example, arbitrary UDFs from
    /// XML objects. The object stores the data and external programs are responsible for translating it into the inputs necessary to support a filter query
    /// 
    /// This is a UI object like the AppDataContainer, the keygroup, etc.  It's for storage purposes, only.
    /// </summary>
    public class FilterAttributeConfigurationObject : AtomicObject
    {
        #region Object construction

        /*******************************************************/
        public FilterAttributeConfigurationObject()
            : base(dataSourceValidator, dataSourceRendition)
        {
            // The parameterless constructor sets the base icon; the other constructor may replace
            // it.
            this.AssociatedImage16 = ImageLibrary.attributesDisplay16;
        }

        /*******************************************************/
        /// <summary>
        /// Instantiates a new Filter Attribute Configuration Object
        /// </summary>
        /// <param name="attributeName"></param>
        /// <param name="attributeFriendlyName"></param>
        /// <param name="groupName"></param>
        /// <param name="icon16"></param>
        public FilterAttributeConfigurationObject(string attributeName, string attributeFriendlyName, string groupName, Image icon16=null)
            : this()
            {
            this.GroupName = groupName;

            this.AttributeName = attributeName;

            this.AttributeFriendlyName = attributeFriendlyName;
            // A null icon keeps the default attributes icon.
            if(icon16!=null)
            {this.AssociatedImage16= icon16;}
        }

        #endregion // Object construction
        #region Base Object Properties and Methods

        /// <summary>
        /// Order must match the dataSourceRendition and dataSourceValidator lists, since
        /// attributeData is indexed by these positions.
        /// </summary>
        public enum index { group_name, attribute_name, attribute_friendly_name };

        /// <summary>
        /// A UI-friendly group that can be used to collect certain attributes into a common area.
        /// </summary>
        [XmlIgnore]
        public string GroupName
        {
            get { return this.attributeData[(int)index.group_name].current.ToStringEx(); }
            set { this.attributeData[(int)index.group_name].current = value; }
        }

        /// <summary>
        /// The name of the underlying attribute that corresponds to this object.
        /// </summary>
        internal string AttributeName
        {
            get { return this.attributeData[(int)index.attribute_name].current.ToStringEx(); }
            set { this.attributeData[(int)index.attribute_name].current = value; }
        }

        /// <summary>
        /// The friendly UI-friendly version of the attribute's name
        /// </summary>
        [XmlIgnore]
        public string AttributeFriendlyName
        {
            get { return this.attributeData[(int)index.attribute_friendly_name].current.ToStringEx(); }
            set { this.attributeData[(int)index.attribute_friendly_name].current = value; }
        }

        public void AddFilterCondition(FilterConditionObject filterConditionObject)
        {
            this.childObjects.Add(filterConditionObject);
            // The returned image is discarded here.
            this.GetFilterStatus();
        }

        public Image GetFilterStatus()
        {
            // Any child condition shows the filter icon; none gives a transparent one.
            if (this.childObjects.Count > 0)
            {
                return ImageLibrary.filter16;
            }
            else
            {
                return ImageLibrary.transparent16;
            }
        }

        public override string SummaryInformation()
        {
            return this.AttributeFriendlyName;
        }

        #endregion // Base Object Properties and Methods
        #region Derived Object Properties and Methods

        #endregion // Derived Object Properties and Methods
        #region Derived Object - Display Configuration

        /*******************************************************/
        /// <summary>
        /// Defines all necessary rendering attributes for the AlnevioUIDataProxy to represent data in UI controls.
        /// </summary>
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>()
	        { 
                new DataSourceRendition("faco_GroupName", "Group Name", string.Empty, true, 100, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("faco_AttributeName", "Attribute", string.Empty, true, 100, -1, E_UIType.AlnevioUITextBox, null, null, null, null, false),
                new DataSourceRendition("faco_AttributeFriendlyName", "Attribute Name", string.Empty, false, 250, 1, E_UIType.AlnevioUITextBox, null, "Filter Properties", null, null, false)
	        };

        /*******************************************************/
        /// <summary>
        /// Defines all necessary data validation instructions on a per-column basis for the AlnevioUIDataProxy to prevent writing errant data to the database.
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>()
	        {
                new DataSourceValidator("faco_GroupName", typeof(string), null, null, true, true, true, false, false, false),
                new DataSourceValidator("faco_AttributeName", typeof(string), null, null, true, true, true, false, false, false),
                new DataSourceValidator("faco_AttributeFriendlyName", typeof(string), null, null, true, true, true, false, false, false)
	        };
        #endregion // Derived Object - Display Configuration
    }
}
