using System.Linq;

namespace Alnevio.Platform.Core
{
    /// <summary>
    /// Basic enumeration storage container.
    /// </summary>
    public class EnumerationObject
    {
        /// <summary>
        /// Parameterless constructor that leaves every field at its default value.
        /// </summary>
        public EnumerationObject()
        {
        }

        /// <summary>
        /// Stores the values as given; the identifier is expected to match the key this object is
        /// stored under.
        /// </summary>
        public EnumerationObject(bool localIsDeleted, bool localIsHistoric, string localEnumValue, long localIdentifier, string localTableName=null, string localFieldName=null)
        {
            this.identifier = localIdentifier;
            this.isDeleted = localIsDeleted;
            this.isHistoric = localIsHistoric;
            this.enumValue = localEnumValue;
            this.tableName = localTableName;
            this.fieldName = localFieldName;
        }

        /// <summary>
        /// Indicates whether or not the record is deleted.
        /// </summary>
        public bool isDeleted;


        /// <summary>
        /// Indicates whether or not the record appears historic.
        /// </summary>
        /// <remarks>
        /// For example, perhaps an enumeration had a typo in it that needed correction.  Enumeration would appear as historic before moving to the correct version.
        /// </remarks>
        public bool isHistoric;


        /// <summary>
        /// The enumeration stored as a string value.
        /// </summary>
        public string enumValue;


        /// <summary>
        /// A to identify the record uniquely from all other records of the same type.
        /// </summary>
        public long identifier;

        /// <summary>
        /// Provides an optional mechanism to extract an enumeration out of a database table. The enclumerationObjectList is just a cached version of the table.
        /// </summary>
        /// <remarks>
        /// The object may include the exact name of a DB table that must be used as the underlying object store for this enumeration.
        /// </remarks>
        public string tableName;

        /// <summary>
        /// Provides an optional mechanism to specify a DB table column from which to restrict an enumeration UI update from.
        /// </summary>
        /// <remarks>
        /// If this value is specified, it imposes a global type for all UI displays of the above table object and the specifies column.
        /// </remarks>
        public string fieldName;
    }
}
