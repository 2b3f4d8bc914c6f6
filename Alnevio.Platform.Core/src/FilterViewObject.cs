/*
 * Holds no attributes of its own and offers two static lookups that find the validator or
 * rendition for a filter attribute by name, searching the lists registered in the public static
 * supported fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Alnevio.Platform.Core
{
    public class FilterViewObject : AtomicObject
    {
        public FilterViewObject()
            : base(initDataSourceValidator, initDataSourceRendition)
        {
			// Object Creation
        }

        /// <summary>
        /// Lists are scanned in registration order, and the first list containing the attribute's
        /// name wins, returning its first entry with that name. Null comes back when no list has
        /// the name, including when nothing has been registered.
        /// </summary>
        public static DataSourceValidator GetDataSourceValidationFromAttribute(FilterAttributeConfigurationObject attributeObject)
        {
            // Return first match

            foreach (List<DataSourceValidator> dataSourceValidator in supportedDataSourceValidator)
                if (dataSourceValidator.Select(x => x.attributeName).ToList().Contains(attributeObject.AttributeName))
                    return dataSourceValidator.Where(x => x.attributeName == attributeObject.AttributeName).First();

            return null;
        }

        public static DataSourceRendition GetDataSourceRenditionFromAttribute(FilterAttributeConfigurationObject attributeObject)
        {
            // Return first match

            foreach (List<DataSourceRendition> dataSourceRendition in supportedDataSourceRendition)
                if (dataSourceRendition.Select(x => x.attributeName).ToList().Contains(attributeObject.AttributeName))
                    return dataSourceRendition.Where(x => x.attributeName == attributeObject.AttributeName).First();

            return null;
        }

        #region Data Definitions

        /// <summary>
        /// Both of this class's own lists are empty, so the base receives no attribute definitions
        /// from it.
        /// </summary>
        public static readonly List<DataSourceRendition> initDataSourceRendition = new List<DataSourceRendition>
		{
            #region FilterViewObject

			#endregion
        };

        public static readonly List<DataSourceValidator> initDataSourceValidator = new List<DataSourceValidator>
        {
            #region FilterViewObject

			#endregion
        };

        /// <summary>
        /// These fields are public and mutable; callers add lists here, and the order of the lists
        /// decides which match the lookups return.
        /// </summary>
        public static List<List<DataSourceRendition>> supportedDataSourceRendition = new List<List<DataSourceRendition>>(); 

        public static List<List<DataSourceValidator>> supportedDataSourceValidator = new List<List<DataSourceValidator>>();

        #endregion
	}
}
