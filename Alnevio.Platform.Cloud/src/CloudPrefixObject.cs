/*
 * Represents a prefix id and description as an AtomicObject whose attributes are defined by static
 * rendition and validator lists passed to the base constructor. The typed properties read and
 * write attributeData at the positions given by the index enum, so the list order must match the
 * enum order. The summary text is the description.
 */
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.Xml.Serialization;
using Alnevio.Platform.Resources;
using Alnevio.Platform.Resources.Properties;
using static Alnevio.Platform.Core.AlnevioUIElements;



namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Models a Alnevio cloud part number prefix.
    /// </summary>
    public class CloudPrefixObject : AtomicObject
    {
        #region Static Constants and Variables

        public enum index : int
        {
            cpo_prefix_id,
            cpo_description,
            cpo_api_queried,
        }

        public static readonly List<DataSourceRendition> initDataSourceRendition = new List<DataSourceRendition>(){
														   new DataSourceRendition("cpo_PrefixID", "Prefix ID", "", false, 0, 0), 
															 new DataSourceRendition("cpo_Description", "Description", "", false, 0, 0),
            };

        /// <summary>
        /// Validators pair with renditions by position: the first accepts a long between
        /// long.MinValue and long.MaxValue for the prefix id, and the second accepts a string for
        /// the description.
        /// </summary>
        public static readonly List<DataSourceValidator> initDataSourceValidator = new List<DataSourceValidator> {new DataSourceValidator(string.Empty, typeof(long), long.MinValue, long.MaxValue, null, false, true),
								                                                    new DataSourceValidator(string.Empty, typeof(string), null, null, null, false, true)};

        #endregion

        #region Properties

        public long? PrefixID
        {
            get { return attributeData[(int)index.cpo_prefix_id].current.ConvertOrNull<long>(); }
            set { attributeData[(int)index.cpo_prefix_id].current = value; }
        }

        public string Description
        {
            get { return attributeData[(int)index.cpo_description].current.ToStringEx(); }
            set { attributeData[(int)index.cpo_description].current = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Must ensure default constructors still execute to init static datastructures.
        /// </summary>
        public CloudPrefixObject()
            : base(initDataSourceValidator, initDataSourceRendition)
        {
            // Every instance gets the prefix image as its 16-pixel icon.
            base.AssociatedImage16 = ImageLibrary.partNumberPrefix16;
        }

        /// <summary>
        /// Chaining to this() ensures the base attribute lists exist before the properties write
        /// into attributeData.
        /// </summary>
        public CloudPrefixObject(long prefixID, string description)
            : this()
        {
            this.PrefixID = prefixID;
            this.Description = description;
        }
        #endregion Methods

        public override string SummaryInformation()
        {
            return Description;
        }
    }
}
