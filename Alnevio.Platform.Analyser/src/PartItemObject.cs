/*
 * Turns the rows of a DataTable into part records. Each column becomes a string attribute named
 * DESIGN_PARAM_PREFIX plus its 1-based position, with the column name as its friendly name. Each
 * row becomes one PartItemObject holding that row's cells as text. The friendly names are later
 * used to look a value back up by column name. Several ICommonPartData members return fixed values
 * rather than stored data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alnevio.Platform.Core;
using System.Xml.Serialization;
using System.Data;
using static Alnevio.Platform.Core.AlnevioUIElements;
using DxpServerSDK;

namespace Alnevio.Platform.Analyser
{
    public class PartItemObject : AtomicObject, ICommonPartData
    {
        public const string DESIGN_PARAM_PREFIX = "cmcao_DesignParam";
        public long? alnevioID = null;
        public string componentHash = null;
        public string description = null;
        public string designators = null;
        private static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>();
        private static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>();

        public PartItemObject()
            : base(dataSourceValidator, dataSourceRendition)
        {
        }

        /// <summary>
        /// Pairs each copied rendition with the copied validator at the same list position.
        /// ToDictionary throws if two renditions are equal keys.
        /// </summary>
        public static Dictionary<DataSourceRendition, DataSourceValidator> CreateBaseDataSourceRenditionValidationPair()
        {
            List<DataSourceRendition> baseDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(dataSourceRendition);
            List<DataSourceValidator> baseDataSourceValidator = CoreExtensions.CreateNewDataSourceValidator(dataSourceValidator, true);
            return baseDataSourceRendition.ToDictionary(x => x, x => baseDataSourceValidator[baseDataSourceRendition.IndexOf(x)]);
        }

        public static List<PartItemObject> CreatePartItemObjects(DataTable dataTable)
        {
            List<PartItemObject> pioCollection = new List<PartItemObject>();
            // Built once from the columns and shared by every row object, so all rows get the same
            // attribute layout.
            Dictionary<DataSourceRendition, DataSourceValidator> designDataSourceRenditionValidatorPair = new Dictionary<DataSourceRendition, DataSourceValidator>();

            int index = 0;
            foreach (DataColumn col in dataTable.Columns)
            {
                // Incremented before use, so the first column is numbered 1. For example, columns
                // "Value" and "Footprint" become cmcao_DesignParam1 and cmcao_DesignParam2, with
                // display positions 1 and 2.
                index += 1;
                designDataSourceRenditionValidatorPair.Add(
                    new DataSourceRendition(DESIGN_PARAM_PREFIX + index.ToString(), col.ColumnName, string.Empty, true, 150, index),
                    new DataSourceValidator(DESIGN_PARAM_PREFIX + index.ToString(), typeof(String), null, null, null, true, true, false, false, false));
            }

            foreach (DataRow dataRow in dataTable.Rows)
            {
                PartItemObject pio = new PartItemObject();
                // The cell for column i is written to attributeData[i]. The positions only line up
                // if the entries added here are the object's first attribute entries, in column
                // order.
                pio.ExtendDataSources(designDataSourceRenditionValidatorPair);
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    DataColumn dc = dataTable.Columns[i];
                    pio.attributeData[i].current = dataRow[dc].ToStringEx();
                }
                pioCollection.Add(pio);
            }

            return pioCollection;
        }

        protected void ExtendDataSources(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair)
        {
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> drvp in dataSourceRenditionValidatorPair)
            {
                this.AddAttributeDataEntry(drvp.Value, drvp.Key);
            }
        }

        /// <summary>
        /// Adds an entry for each parameter: the key becomes the attribute name and the value
        /// becomes the friendly name. A parameter is skipped when a design-parameter entry already
        /// has that friendly name. Numbering starts again at 1 on every call.
        /// </summary>
        public static void ConfigureDataSources(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, Dictionary<string, string> parameterNamesWithKeys)
        {
            int index = 0;
            if (parameterNamesWithKeys != null)
            {
                foreach (KeyValuePair<string, string> parameterNamesWithKey in parameterNamesWithKeys)
                {
                    if (!dataSourceRenditionValidatorPair.Keys.Any(x => x.friendlyAttributeName == parameterNamesWithKey.Value && x.attributeName.Contains(DESIGN_PARAM_PREFIX)))
                    {
                        dataSourceRenditionValidatorPair.Add(
                            new DataSourceRendition(parameterNamesWithKey.Key, parameterNamesWithKey.Value, string.Empty, true, 150, ++index),
                            new DataSourceValidator(parameterNamesWithKey.Key, typeof(String), null, null, null, true, true, false, false, false));
                    }
                }
            }
        }

        /// <summary>
        /// XmlIgnore leaves these derived or fixed values out of XML serialization. UniqueReference
        /// has no XmlIgnore, so it is serialized.
        /// </summary>
        [XmlIgnore]
        public string AlnevioID { get { return alnevioID.HasValue ? alnevioID.Value.ToString() : string.Empty; } }
        [XmlIgnore]
        public string ComponentHash { get { return componentHash; } }
        [XmlIgnore]
        public string Description { get { return description; } }
        [XmlIgnore]
        public string Designators { get { return designators; } set { this.designators = value; } }
        /// <summary>
        /// Both vault flags always report false for these objects.
        /// </summary>
        [XmlIgnore]
        public bool ExistsInVault { get { return false; } }
        [XmlIgnore]
        public bool MatchedInVault { get { return false; } }
        [XmlIgnore]
        public long? NumericalAlnevioID { get { return this.alnevioID; } }
        /// <summary>
        /// Always 1, while CalculateQuantity below returns null.
        /// </summary>
        [XmlIgnore]
        public int? Quantity { get { return 1; } }

        /// <summary>
        /// The setter changes UniqueIdentifier only when the text parses as a GUID. Any other text
        /// is ignored without error.
        /// </summary>
        public string UniqueReference { get { return base.UniqueIdentifier.ToStringEx(); } set { Guid x; if (Guid.TryParse(value, out x)) { base.UniqueIdentifier = x; } } }


        public int? CalculateQuantity()
        {
            return null;
        }

        /// <summary>
        /// Takes the first design-parameter rendition whose friendly name matches and reads this
        /// object's current value by its attribute name. With the example above, "Footprint" reads
        /// cmcao_DesignParam2. If no entry matches, it returns an empty string.
        /// </summary>
        public string GetParametricParameterValueFromName(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, string parameterName)
        {
            if (dataSourceRenditionValidatorPair.Keys.Any(x => x.attributeName.Contains(DESIGN_PARAM_PREFIX) && x.friendlyAttributeName == parameterName))
            {
                DataSourceRendition dsr = dataSourceRenditionValidatorPair.Keys.Where(x => x.attributeName.Contains(DESIGN_PARAM_PREFIX) && x.friendlyAttributeName == parameterName)
                    .First();
                return this.attributeData[dsr.attributeName].current.ToStringEx();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the Designators text as stored, with no grouping applied.
        /// </summary>
        public string GroupDesignators()
        {
            return Designators;
        }
    }
}
