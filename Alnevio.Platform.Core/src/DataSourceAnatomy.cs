namespace Alnevio.Platform.Core
{
    #region Using Directives

    using System.Linq;

    #endregion Using Directives

    /// <summary>
    /// Contains details of each field in a constructed data source.
    /// </summary>
    public class DataSourceAnatomy
    {
        #region Public Fields

        /// <summary>
        /// Table field name (as appearing in data source).
        /// </summary>
        public string fieldName;

        /// <summary>
        /// Table containing fieldName.
        /// </summary>
        public string tableName;

        /// <summary>
        /// Foreign key from table for which field refers
        /// </summary>
        public string primaryKeyFieldName;

        /// <summary>
        /// Foreign key to table for which field refers
        /// </summary>
        public string foreignKeyFieldName;

        /// <summary>
        /// Foreign key table for which field refers
        /// </summary>
        public string foreignKeyTableName;

        /// <summary>
        /// True if the field data type is a known BLOB field type (not all may be implemented) - if so we need to drop extension
        /// when querying to avoid binary cast errors!
        /// </summary>
        public bool isBlob = false;

        /// <summary>
        /// True if empty records are allowed through for each foreign key i.e. we do an outer left join *possibly catastophic performance unless we really want to*
        /// </summary>
        public bool foreignKeyAllowEmptyRecord = false;

        #endregion Public Fields

        #region Internal Constructors

        /// <summary>
        /// Creates a data source anatomy object to carry around state of data source for querying , displaying generically.
        /// </summary>
        /// <remarks>This object is the mechanism by which we can determine the fields/record_ids associated with the contents
        /// of a property - this is the mechanism by which we determine which row in the datagridview is which. Using this
        /// we can handle singleselection and multiple-object selection rows as required.</remarks>
        internal DataSourceAnatomy(string localCurrentTableName, string localCurrentFieldName, string localCurrentPrimaryKeyFieldName, string localCurrentForeignKeyTableName, string localCurrentForeignKeyFieldName, bool localIsBlob, bool localForeignKeyAllowEmptyRecord)
        {
            // Plain field copy; the order of the constructor arguments differs from the field
            // order, with the table first.
            this.tableName = localCurrentTableName;
            this.fieldName = localCurrentFieldName;
            this.primaryKeyFieldName = localCurrentPrimaryKeyFieldName;
            this.foreignKeyTableName = localCurrentForeignKeyTableName;
            this.foreignKeyFieldName = localCurrentForeignKeyFieldName;
            this.isBlob = localIsBlob;
            this.foreignKeyAllowEmptyRecord = localForeignKeyAllowEmptyRecord;
        }

        #endregion Internal Constructors
    }
}
