/*
 * Describes an AtomicObject with a single Description attribute, an associated image, and a
 * DeriveCheckStateFromChildren flag serialised as an XML attribute; SummaryInformation returns the
 * description.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// GenericObject is an atomic which takes the form of a description and abstract state. GenericObject
    /// is intended to represent informational Quark objects which Galactic users can interact with.
    /// </summary>
    public class GenericObject : AtomicObject
    {
        #region Deserialisation Only

        /// <summary>
        /// The XML attribute name keeps the spelling shown, and changing that string would stop
        /// existing files from filling this property on load.
        /// </summary>
        [XmlAttribute("DeriveCheckStateFromChilren")]
        public Boolean DeriveCheckStateFromChildren { get; set; }

        #endregion

        /// <summary>
        /// Always sets the categories16 image; creating the object through this path leaves
        /// DeriveCheckStateFromChildren false, while the descriptive constructor defaults it to
        /// true.
        /// </summary>
        public GenericObject()
            : base(initDataSourceValidator, initDataSourceRendition)
        {
            // Object Creation
            AssociatedImage16 = ImageLibrary.categories16;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so that image is replaced only when
        /// icon16 is not null.
        /// </summary>
        public GenericObject(String description, Image icon16 = null, Boolean initDeriveCheckStateFromChildren = true)
            : this()
        {
            // Object Creation

            Description = description;
            DeriveCheckStateFromChildren = initDeriveCheckStateFromChildren;

            if (icon16 != null)
                AssociatedImage16 = icon16;
        }

        #region Implicit Type Cast Properties

        /// <summary>
        /// Backed by slot 0 of attributeData, the only member of index.
        /// </summary>
        public String Description
        {
            get { return attributeData[(Int32)index._description].current.ToStringEx(); }
            set { attributeData[(Int32)index._description].current = value; }
        }

        #endregion

        public override String SummaryInformation()
        {
            return Description;
        }

        #region Data Definitions

        public enum index
        {
            [IndexProperties(Label = "Description")] _description
        };

        public static readonly List<DataSourceRendition> initDataSourceRendition = new List<DataSourceRendition>
		{
            #region GenericObject

            new DataSourceRendition(localAttributeName: "Description", localFriendlyAttributeName: "Description", localShortFriendlyAttributeName: "Desc", localIsNormallyHidden: false, localDefaultMinColumnWidth: 0, localDefaultFieldPosition: 0),

			#endregion
        };

        public static readonly List<DataSourceValidator> initDataSourceValidator = new List<DataSourceValidator>
        {
            #region GenericObject

            new DataSourceValidator(String.Empty, typeof(String), null, null, null, false, false, false, false)

			#endregion
        };

        #endregion
    }
}
