/*
 * Represents a component as an ordered list of attribute entries, along with its symbols,
 * footprints and schematic part references, so it can be shown, compared, hashed and keyed for
 * vault sync. Setup runs in a fixed order. CreateBaseDataSourceRenditionValidationPair builds the
 * base column pairs, ConfigureDataSources appends the component's own columns and parametric
 * columns, and the constructor passes the finished dictionary to ExtendDataSources to add one
 * attribute entry per pair. The typed properties then read and write those entries by position
 * using the index enum. Display colour, font and comparison each depend on whether
 * compareQuarkHandler is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alnevio.Platform.Core;
using System.Xml;
using WSAltiumClient = Alnevio.WebServer.SYMENIA.LanteTix;
using ASAltiumClient = Alnevio.ApiServer.SYMENIA.LanteTix;
using System.Xml.Serialization;
using System.ComponentModel;
using Alnevio.Platform.Resources;
using System.Drawing;
using Alnevio.Platform.Cloud;

namespace Alnevio.Platform.Analyser
{
    public class ComponentObject : AlnevioVaultObject, ICommonPartData
    {
        /// <summary>
        /// Positions of entries in the attributeData list. The properties below cast attributeData
        /// to a list and index it with these values, so the order in which entries are added has to
        /// line up with them. Entries 8 to 14 match the order in which ConfigureDataSources appends
        /// its fixed columns.
        /// </summary>
        public enum index
        {
            vault_guid = 0,
            item_guid = 1,
            revision_guid = 2,
            item_hrid = 3,
            match_type = 4,
            action_type = 5,
            lib_file = 6,
            lib_file_hash = 7,
            sch_unique_id = 8,
            sch_unique_part_id = 9,
            designators = 10,
            description = 11,
            symbol_name = 12,
            footprint_name = 13,
            quantity = 14,
        }

        /// <summary>
        /// Serialized symbols. The Symbols property returns this same list instance, so anything
        /// added through either name is the same data.
        /// </summary>
        [XmlArray("SymbolObjects")]
        [XmlArrayItem("SymbolObject")]
        public List<SymbolObject> symbolObjects = new List<SymbolObject>();

        [XmlIgnore]
        public List<SymbolObject> Symbols
        {
            get
            {
                return symbolObjects;
            }
        }

        /// <summary>
        /// Serialized footprints. They are exposed unchanged through Footprints and read by
        /// CalculateFootprintName to build the footprint column text.
        /// </summary>
        [XmlArray("FootprintObjects")]
        [XmlArrayItem("FootprintObject")]
        public List<FootprintObject> footprintObjects = new List<FootprintObject>();

        [XmlIgnore]
        public List<FootprintObject> Footprints
        {
            get
            {
                return footprintObjects;
            }
        }

        /// <summary>
        /// Filled by the full constructor from its uniquePartReferences argument, and serialized as
        /// UniquePartReferences.
        /// </summary>
        [XmlArray("UniquePartReferences")]
        [XmlArrayItem("UniquePartReference")]
        public List<string> allUniquePartReferences = new List<string>();

        /// <summary>
        /// Starts as true for new objects. XML deserialization overwrites it with the stored value.
        /// </summary>
        [XmlElement("SyncToVaultEnabled")]
        public bool syncToVaultEnabled = true;

        /// <summary>
        /// Kept separate from symbolObjects and not serialized, because XmlSerializer skips private
        /// fields.
        /// </summary>
        private List<SymbolObject> vaultSymbolObjects = new List<SymbolObject>();

        [XmlIgnore]
        public List<SymbolObject> VaultSymbols
        {
            get
            {
                return vaultSymbolObjects;
            }
        }

        /// <summary>
        /// Vault-side footprints, held apart from footprintObjects and also not serialized.
        /// </summary>
        private List<FootprintObject> vaultFootprintObjects = new List<FootprintObject>();

        [XmlIgnore]
        public List<FootprintObject> VaultFootprints
        {
            get
            {
                return vaultFootprintObjects;
            }
        }

        /// <summary>
        /// Pairs renditions and validators by position: the rendition at position 3 gets the
        /// validator at position 3. The validator list must be at least as long as the rendition
        /// list. ToDictionary throws if two renditions compare equal, because IndexOf would map
        /// both to the first one's position anyway.
        /// </summary>
        public static Dictionary<DataSourceRendition, DataSourceValidator> CreateBaseDataSourceRenditionValidationPair()
        {
            List<DataSourceRendition> baseDataSourceRendition = dataSourceRendition.CreateNewDataSourceRendition();
            List<DataSourceValidator> baseDataSourceValidator = dataSourceValidator.CreateNewDataSourceValidator(true);

            return baseDataSourceRendition.ToDictionary(x => x, x => baseDataSourceValidator[baseDataSourceRendition.IndexOf(x)]);
        }

        public static void ConfigureDataSources(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, Dictionary<string, string> parameterNamesWithKeys = null, List<string> parameterNames = null)
        {
            // The next free display position is one past the highest existing position. For
            // example, a highest position of 7 gives the first new column position 8. Max throws
            // on an empty dictionary, so the base pairs must already be present.
            int dataSourceCount = dataSourceRenditionValidatorPair.Keys.Max(x => x.defaultAttributePosition) + 1;

            //Add the extended core of the component.
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_SchUniqueID", "Schematic Unique ID", string.Empty, true, 150, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator("co_SchUniqueID", typeof(string), localIsReadOnly: true));
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_SchUniquePartID", "Schematic Unique Part ID", string.Empty, true, 150, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator("co_SchUniquePartID", typeof(string), localIsReadOnly: true));
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_Designators", "Designators", string.Empty, true, 150, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator("co_Designators", typeof(string), localIsReadOnly: true));
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_Description", "Description", string.Empty, false, 150, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator("co_Description", typeof(string), localIsReadOnly: true));
            // The symbol and footprint columns have no stored value of their own. Their text comes
            // from CalculateSymbolName and CalculateFootprintName through the composite transfer
            // function.
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_Symbol", "Symbol", string.Empty, false, 200, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity, localCompositeTransferFunction: CalculateSymbolName), new DataSourceValidator("co_Symbol", typeof(string), localIsReadOnly: true));
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_Footprint", "Footprint", string.Empty, false, 200, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity, localCompositeTransferFunction: CalculateFootprintName), new DataSourceValidator("co_Footprint", typeof(string), localIsReadOnly: true));
            // Quantity is the only integer column. It allows the full int range and defaults to 1.
            dataSourceRenditionValidatorPair.Add(new DataSourceRendition("co_Quantity", "Quantity", string.Empty, true, 150, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator("co_Quantity", typeof(int), localMinValue: int.MinValue, localMaxValue: int.MaxValue, localDefaultValue: 1, localIsReadOnly: true));

            //Add the parameter parameter core of the component.
            int additionalDataSourceCount = 1;
            // Keyed parameters keep their own key as the attribute name. They are skipped when a
            // parametric-prefixed column already has the same friendly name.
            if (parameterNamesWithKeys != null)
            {
                foreach (KeyValuePair<string, string> parameterNamesWithKey in parameterNamesWithKeys)
                {
                    // Only columns whose attribute name contains the parametric prefix are
                    // checked. A keyed parameter whose key lacks the prefix is therefore not seen
                    // as a duplicate on later calls.
                    if (dataSourceRenditionValidatorPair.Keys.Any(x => (x.friendlyAttributeName == parameterNamesWithKey.Value) && x.attributeName.Contains(DESIGN_PARAMETRIC_PARAM_PREFIX)) == false)
                    {
                        dataSourceRenditionValidatorPair.Add(new DataSourceRendition(parameterNamesWithKey.Key, parameterNamesWithKey.Value, string.Empty, false, 100, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator(parameterNamesWithKey.Key, typeof(string), null, null, string.Empty, false, false, false, false, false));
                    }
                }
            }

            // Moves the counter to the first suffix not yet in use. If co_ParametricParam1 and
            // co_ParametricParam2 exist, it stops at 3. It stops at the first gap, so with 1 and 3
            // present it stops at 2.
            while (dataSourceRenditionValidatorPair.Keys.Any(x => x.attributeName == string.Format("{0}{1}", DESIGN_PARAMETRIC_PARAM_PREFIX, additionalDataSourceCount)))
            {
                additionalDataSourceCount++;
            }

            // Unkeyed names are given generated attribute names built from the prefix and the
            // counter.
            if (parameterNames != null)
            {
                foreach (string parameterName in parameterNames)
                {
                    if (dataSourceRenditionValidatorPair.Keys.Any(x => (x.friendlyAttributeName == parameterName) && x.attributeName.Contains(DESIGN_PARAMETRIC_PARAM_PREFIX)) == false)
                    {
                        dataSourceRenditionValidatorPair.Add(new DataSourceRendition(string.Format("{0}{1}", DESIGN_PARAMETRIC_PARAM_PREFIX, additionalDataSourceCount), parameterName, string.Empty, false, 100, dataSourceCount++, AlnevioUIElements.E_UIType.AlnevioUITextLabelEntity), new DataSourceValidator(string.Format("{0}{1}", DESIGN_PARAMETRIC_PARAM_PREFIX, additionalDataSourceCount), typeof(string), null, null, string.Empty, false, false, false, false, false));
                        // The counter only advances when a column is actually added, so skipped
                        // duplicate names do not use up a suffix.
                        additionalDataSourceCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Parameterless form, as required by XmlSerializer. It adds no attribute entries, so the
        /// index-based properties depend on attributeData being populated by other means.
        /// </summary>
        public ComponentObject()
        {
            this.associatedImage16 = ImageLibrary.altiumComponent16;
        }

        /// <summary>
        /// ExtendDataSources must run before the property setters below, because each setter
        /// indexes into attributeData by position. AddRange throws if uniquePartReferences is null.
        /// </summary>
        public ComponentObject(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, string vaultGUID, string itemGUID, string revisionGUID, string uniqueReference, List<string> uniquePartReferences, string description, string designator) : base(vaultGUID, itemGUID, revisionGUID)
        {
            this.associatedImage16 = ImageLibrary.altiumComponent16;
            ExtendDataSources(dataSourceRenditionValidatorPair);

            UniqueReference = uniqueReference;
            Description = description;
            Designators = designator;

            //Add all the unique parts references.
            allUniquePartReferences.AddRange(uniquePartReferences);
        }

        /// <summary>
        /// Adds entries in the dictionary's enumeration order, which is what the index enum
        /// positions rely on.
        /// </summary>
        protected void ExtendDataSources(Dictionary<DataSourceRendition,DataSourceValidator> dataSourceRenditionValidatorPair)
        {
            //Add all the new attribute data extensions.
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> dataSource in dataSourceRenditionValidatorPair)
            {
                // AddAttributeDataEntry takes the validator first and the rendition second, which
                // is the reverse of the dictionary's key/value order.
                AddAttributeDataEntry(dataSource.Value, dataSource.Key);
            }
        }

        /// <summary>
        /// Works out what colour to use as the default for the attribute beloning it.
        /// </summary>
        public override Color MatchFieldColour(int associatedFieldIndex)
        {
            //There is no associated graphical view (i.e no tile view),
            //thus, we need to display the match string concisely using the list view.
            if (compareQuarkHandler == null)
            {
                return Color.Black;
            }
            else
            {
                // Green marks a match only when a comparison handler is attached. Without one,
                // matches show in plain black in the list view.
                return Color.Green;
            }
        }

        /// <summary>
        /// Works out what colour to use when the attribute contains a difference
        /// </summary>
        public override Color DiffFieldColour(int associatedFieldIndex)
        {
            return Color.Red;
        }

        /// <summary>
        /// Works out what font to use when the attribute matches
        /// </summary>
        public override Font MatchedFieldFont(int associatedFieldIndex)
        {
            //There is no associated graphical view (i.e no tile view),
            //thus, we need to display the match string concisely using the list view.
            if (compareQuarkHandler == null)
            {
                return new Font("Tahoma", 8.25f, FontStyle.Regular);
            }
            else
            {
                // Bold matched text likewise applies only when a handler is attached, so it
                // matches the colour choice in MatchFieldColour.
                return new Font("Tahoma", 8.25f, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Works out what font to use when the attribute contains a difference
        /// </summary>
        public override Font DiffFieldFont(int associatedFieldIndex)
        {
            return new Font("Tahoma", 8.25f, FontStyle.Bold);
        }

        /// <summary>
        /// We need to override this in order to add be able to compare a bunch of specific quarks
        /// within this compound component object only.
        /// </summary>
        /// <param name="attributeCompareConfigObject">The object that contains the mapping of qaark names to Objects.</param>
        public override bool ExecuteComparison(int? associatedFieldIndex = null, AttributeSelectConfigObject attributeCompareConfigObject = null)
        {
            //We rely on the parent to perofrm any comparison in certain situations.
            if (compareQuarkHandler == null)
            {
                return true;
            }

            // Hands the entry at the given position to the handler. associatedFieldIndex must be
            // non-null here, or .Value throws InvalidOperationException.
            return compareQuarkHandler((attributeData as List<QuarkObject>)[associatedFieldIndex.Value]);
        }

        public string UniqueReference
        {
            get
            {
                // Reads the current value of the schematic unique ID entry, position 8, as a
                // string.
                return (attributeData as List<QuarkObject>)[(int)index.sch_unique_id].current.ToStringEx();
            }

            set
            {
                (attributeData as List<QuarkObject>)[(int)index.sch_unique_id].current = value;
            }
        }

        public string Designators
        {
            get
            {
                return (attributeData as List<QuarkObject>)[(int)index.designators].current.ToStringEx();
            }

            set
            {
                (attributeData as List<QuarkObject>)[(int)index.designators].current = value;
            }
        }

        public string Description
        {
            get
            {
                return (attributeData as List<QuarkObject>)[(int)index.description].current.ToStringEx();
            }

            set
            {
                (attributeData as List<QuarkObject>)[(int)index.description].current = value;
            }
        }

        public int? Quantity
        {
            get
            {
                // Quantity is stored as an object in the entry. ConvertOrNull turns it back into a
                // nullable int.
                return (attributeData as List<QuarkObject>)[(int)index.quantity].current.ConvertOrNull<int>();
            }

            set
            {
                (attributeData as List<QuarkObject>)[(int)index.quantity].current = value;
            }
        }

        /// <summary>
        ///Returns the value of the AlnevioID parameter.
        /// </summary>
        public string AlnevioID
        {
            get
            { 
                // Finds the parameter by friendly name, ignoring case through ToLower. If several
                // entries match, the first one is used. An empty string is returned when none
                // match.
                if ((attributeData as List<QuarkObject>).Any(x => x.AttributeFriendlyName.ToLower() == PARAMETER_ALNEVIO_ID.ToLower()))
                {
                    return (((attributeData as List<QuarkObject>).First(x => x.AttributeFriendlyName.ToLower() == PARAMETER_ALNEVIO_ID.ToLower())).__current).ToStringEx();
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the huge number of the AlnevioID as a long.
        /// </summary>
        public long? NumericalAlnevioID
        {
            get
            {
                long numericalAlnevioID = 0;
                // Parses the AlnevioID text. "12345" gives 12345, while an empty ID or "A12" fails
                // to parse and gives null.
                if (Int64.TryParse(AlnevioID, out numericalAlnevioID))
                    return numericalAlnevioID;
                else
                    return null;
            }
        }

        public const string PARAMETER_ALNEVIO_ID = "AlnevioID";
        public const string PARAMETER_ALNEVIO_CATEGORY = "AlnevioCategory";

        public const string DESIGN_PARAMETRIC_PARAM_PREFIX = "co_ParametricParam";

        public string ComponentHash
        {
            get
            {
                StringBuilder outString = new StringBuilder();

                // The hash input is the description followed by every parametric value in list
                // order, joined with no separator. Description "Res" plus values "10" and "k"
                // yields "Res10k", which is the same input as "10k" held in a single parameter.
                // Reordering parametric entries also changes the hash.
                outString.Append(Description);

                //Add each of the additional columns to the MD5 hash to get a better comparison.
                foreach (QuarkObject exitingAttribute in (attributeData as List<QuarkObject>))
                {
                    if (exitingAttribute.attributeName.Contains(DESIGN_PARAMETRIC_PARAM_PREFIX))
                    {
                        outString.Append(exitingAttribute.current.ToStringEx());
                    }
                }

                return CoreGlobalLibrary.MD5HashFromString(outString.ToStringEx());
            }
        }

        public override string VaultKeyValue()
        {
            // The vault key is the AlnevioID parameter, so a component without one yields an empty
            // key.
            return AlnevioID;
        }

        /// <summary>
        /// Matches VaultKeyValue: the key name is the AlnevioID parameter name, and the key value
        /// is that parameter's value.
        /// </summary>
        public override string VaultKeyName()
        {
            return PARAMETER_ALNEVIO_ID;
        }

        /// <summary>
        /// A custom function (based on the transfer function
        /// concept) that allows us to set the string describing the
        /// symbol list.
        /// </summary>
        private static object CalculateSymbolName(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // Never reports an error, and ignores originalNotCurrent, so the original and current
            // views get the same text. The cast throws InvalidCastException for any object that is
            // not a ComponentObject.
            errorOccurred = false;

            ComponentObject componentObject = (ComponentObject)associatedAtomicObject;

            if (componentObject.Symbols.Count > 0)
            {
                // Symbols named RES and CAP produce "RES, CAP". An empty symbol list produces an
                // empty string.
                return string.Join(", ", componentObject.Symbols.Select(x => x.SymbolName));
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// A custom function (based on the transfer function
        /// concept) that allows us to set the string describing the
        /// pcb list.
        /// </summary>
        private static object CalculateFootprintName(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // Same rules as CalculateSymbolName, but built from the footprint list.
            errorOccurred = false;

            ComponentObject componentObject = (ComponentObject)associatedAtomicObject;

            if (componentObject.Footprints.Count > 0)
            {
                return string.Join(", ", componentObject.Footprints.Select(x => x.FootprintName));
            }
            else
            {
                return string.Empty;
            }
        }

        public void AddSymbol(SymbolObject symbolObject)
        {
            // No duplicate check, so adding the same symbol twice lists its name twice in the
            // symbol column.
            symbolObjects.Add(symbolObject);
        }

        public void AddFootprint(FootprintObject footprintObject)
        {
            // Footprints are appended the same way, and duplicates repeat in the footprint column
            // text.
            footprintObjects.Add(footprintObject);
        }

        /// <summary>
        /// Retrieve the quark object that represents the parameter with
        /// the provided name.
        /// </summary>
        /// <param name="parameterName">The name of the parameter whose value you want.</param>
        /// <returns>The actual value for the parameter.</returns>
        public string GetParametricParameterValueFromName(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, string parameterName)
        {
            // Looks up the parametric rendition by friendly name in the supplied dictionary, not
            // in this object. It then reads this object's entry by that rendition's attribute
            // name. Returns an empty string when no parametric column has that name.
            if (dataSourceRenditionValidatorPair.Keys.Any(x => x.attributeName.Contains(DESIGN_PARAMETRIC_PARAM_PREFIX) && (x.friendlyAttributeName == parameterName)))
            {
                DataSourceRendition matchedDataSourceRendition = dataSourceRenditionValidatorPair.Keys.Where(x => x.attributeName.Contains(DESIGN_PARAMETRIC_PARAM_PREFIX) && (x.friendlyAttributeName == parameterName)).First();
                return attributeData[matchedDataSourceRendition.attributeName].current.ToStringEx();
            }

            return string.Empty;
        }

        public bool CompareQuark(QuarkObject quarkObject)
        {
            // Compares both the name and the value without regard to case, so a value of "10K"
            // matches "10k". Returns false when this object has no attribute with that friendly
            // name.
            return (attributeData.Any(x => x.attributeFriendlyName.ToLower() == quarkObject.attributeFriendlyName.ToLower()) && (attributeData.Find(x => x.attributeFriendlyName.ToLower() == quarkObject.attributeFriendlyName.ToLower()).current.ToStringEx().ToLower() == quarkObject.current.ToStringEx().ToLower()));
        }

        /// <summary>
        /// Virtual hook. Here it returns the Designators text unchanged.
        /// </summary>
        public virtual string GroupDesignators()
        {
            return this.Designators;
        }

        /// <summary>
        /// Returns 1 regardless of the stored Quantity attribute.
        /// </summary>
        public virtual int? CalculateQuantity()
        {
            return 1;
        }
    }
}
