/*
 * Represents one grouped BOM row: its schematic-side data, the list of cloud manufacturer
 * component candidates found for it, and the candidate currently selected, laid out as a row of
 * columns for the analysis grid. The two factory methods build one object per analysis row result
 * or per already-linked part. Each factory appends the model's extended columns, attaches the
 * shared part model and selects a first candidate. Selecting a candidate copies its normalised
 * parametric values and same-named supply chain values into this object's columns. Most fixed
 * columns are produced on demand by the static transfer functions bound in the rendition list,
 * while view setup, comparison, colour and font overrides decide which cells show and how each is
 * judged and drawn. The index enum must stay in the same order as the rendition and validator
 * lists, because every column is read by that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using Alnevio.Platform.Core;
using Alnevio.Platform.Cloud;
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.WebServer.SYMENIA.LanteTix.Analyse;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Analyser
{
    /// <summary>
    /// Each instance keeps its candidates and the selected one, and shares a part model with every
    /// other instance created from the same model. The model must be assigned before the selection
    /// or part-data setters run, because both setters dereference it.
    /// </summary>
    public class CloudManufacturerComponentAnalysisObject : AtomicObject
    {
        /// <summary>
        /// Column-name prefixes for the generated column families. ConfigureSubsetDataSources
        /// builds attribute names from them, and the view, colour, font and comparison code finds
        /// family members with a substring Contains test. Any other column whose name happens to
        /// contain a prefix is therefore treated as a member of that family.
        /// </summary>
        public const string DESIGN_PARAM_PREFIX = "cmcao_DesignParam";
        /// <summary>
        /// This exact spelling becomes part of every generated parametric attribute name, such as
        /// cmcao_ParamtericParam1, so changing it changes all of those names.
        /// </summary>
        public const string PARAMETRIC_PARAM_PREFIX = "cmcao_ParamtericParam";
        public const string SUPPLY_CHAIN_PARAM_PREFIX = "cmcao_SupplyChainParam";
        public const string ECAD_PARAM_PREFIX = "cmcao_ECADParam";

        /// <summary>
        /// Keys read from each BOM row's Data by the first factory. The designator key is the
        /// singular "Designator" exactly as written here.
        /// </summary>
        private const string UNIQUE_IDENTIFIER = "UniqueIdentifier";
        private const string DESIGNATORS = "Designator";
        private const string QUANTITY = "Quantity";

        /**** PUBLIC MARSHALLED PROPERTIES ****/

        [XmlElement("SelectedCloudManufacturerComponentObject")]
        public CloudManufacturerComponentObject selectedCloudManufacturerComponentObject;

        /**** NESTED MARSHALLED OBJECTS ****/

        [XmlArray("CloudManufacturerComponentObjects"), XmlArrayItem("CloudManufacturerComponentObject")]
        public List<CloudManufacturerComponentObject> cloudManufacturerComponentObjects = new List<CloudManufacturerComponentObject>();

        /**** UNMARSHALLED PROPERTIES ****/

        [XmlIgnore]
        public ICommonPartModel associatedICommonPartModel;
        /// <summary>
        /// Backing field of AssociatedICommonPartData. Assigning the field directly skips the
        /// design-parameter copy that the property setter performs.
        /// </summary>
        [XmlIgnore]
        public ICommonPartData associatedGroupedDesComponentObject;

        /**** CONSTRUCTORS AND DESTRUCTORS ****/

        public static Dictionary<DataSourceRendition, DataSourceValidator> CreateBaseDataSourceRenditionValidationPair()
        {
            // Builds the base rendition and validator lists from the static lists and pairs them
            // by position, so the i-th rendition gets the i-th validator. For example,
            // cmcao_Quantity at position 5 is paired with the cmcao_Quantity validator at position
            // 5. Both lists must keep the same length and order: a shorter validator list makes
            // the indexer throw, and two renditions that compare equal would collide as dictionary
            // keys.
            List<DataSourceRendition> baseDataSourceRendition = dataSourceRendition.CreateNewDataSourceRendition();
            List<DataSourceValidator> baseDataSourceValidator = dataSourceValidator.CreateNewDataSourceValidator(true);

            // IndexOf rescans the rendition list for each element, so each key is matched with the
            // validator found at that key's own position.
            return baseDataSourceRendition.ToDictionary(
                x => x,
                x => baseDataSourceValidator[baseDataSourceRendition.IndexOf(x)]);
        }
                
        /// <summary>
        /// The base receives the static validator and rendition lists, which supply the base
        /// columns addressed through the index enum. Model-specific columns are added afterwards by
        /// ExtendAttributeObjects, which both factories call straight after construction.
        /// </summary>
        public CloudManufacturerComponentAnalysisObject() : base(dataSourceValidator, dataSourceRendition)
        {
            // allowTextWrap is a base member and is enabled here. Several computed values contain
            // line breaks, such as the part number with the manufacturer name and the joined
            // match-type descriptors.
            allowTextWrap = true;
        }

        /**** OVERRIDABLES IMPLEMENTATION ****/

        private static BaseCloudConnector CloudConnector
        {
            get
            {
                // Reads the global connector on every access, so connection state is checked
                // afresh each time DiffFieldColour or VaultStatus asks.
                return CloudGlobal.CloudConnector;
            }
        }
       
        [XmlIgnore]
        public override Image AssociatedImage16
        {
            get
            {
                // The image follows the selected candidate, and a transparent placeholder is
                // returned when nothing is selected. The setter passes its value to the base
                // implementation, which this getter does not read.
                if (SelectedCloudManufacturerComponentObject != null)
                {
                    return SelectedCloudManufacturerComponentObject.ComponentImage;
                }

                return ImageLibrary.transparent16;
            }
            set
            {
                base.AssociatedImage16 = value;
            }
        }

        /**** UNMARSHALLED PROPERTIES ****/

        // Get the resulting computed backing data from the supplied 
        [XmlIgnore]
        public string SchUniqueID
        {
            get
            {
                // The sch_unique_id column has no transfer function, so it holds what the
                // factories write. The factories put the BOM row's unique identifier or the part's
                // UniqueReference here, and the model's unique parts are matched against it.
                return (attributeData[(int)index.sch_unique_id].current).ToStringEx();
            }
            set
            {
                attributeData[(int)index.sch_unique_id].current = value;
            }
        }

        // Get the resulting computed backing data from the supplied 
        [XmlIgnore]
        public decimal? Quantity
        {
            get
            {
                // The stored value goes through ConvertOrNull, which is why the property is
                // nullable. The first factory writes the designator or quantity count here as a
                // decimal.
                return (attributeData[(int)index.quantity].current).ConvertOrNull<decimal>();
            }
            set
            {
                attributeData[(int)index.quantity].current = value;
            }
        }

        [XmlIgnore]
        public bool IsSynchronisedWithDesign
        {
            get
            {
                // Only meaningful with a selection. ExecuteComparison and DesignStatus both rely
                // on this result for the design status column.
                if (SelectedCloudManufacturerComponentObject != null)
                {
                    // The design is synchronised when the part's AlnevioID string equals the
                    // selected component's ID. This throws if ComponentID has no value or if no
                    // part data is associated.
                    if (AssociatedICommonPartData.AlnevioID == SelectedCloudManufacturerComponentObject.ComponentID.Value.ToStringEx())
                    {
                        return true;
                    }
                }

                // False covers two cases: no candidate is selected, or the part's ID text differs
                // from the selected component's ID.
                return false;
            }
        }

        // Get the resulting computed backing data from the supplied 
        [XmlIgnore]
        public double? ConfidenceRating
        {
            get
            {
                // Same stored-column pattern as Quantity. Values that ConvertOrNull cannot turn
                // into a double leave this nullable property without a number.
                return (attributeData[(int)index.confidence_rating].current).ConvertOrNull<double>();
            }
            set
            {
                attributeData[(int)index.confidence_rating].current = value;
            }
        }

        /// <summary>
        /// The getter reads __current and the setter writes current. The first factory writes the
        /// BOM designator string and reads it straight back to count entries. Because this public
        /// read/write property has no XmlIgnore, XmlSerializer includes it.
        /// </summary>
        public string DetectedDesignators
        {
            get
            {
                return (attributeData[(int)index.designators].__current).ToStringEx();
            }
            set
            {
                attributeData[(int)index.designators].current = value;
            }
        }

        [XmlIgnore]
        public ICommonPartData AssociatedICommonPartData
        {
            get
            {
                return associatedGroupedDesComponentObject;
            }
            set
            {
                // The part is stored before the loop, so it stays assigned even when copying one
                // of its parameters fails.
                associatedGroupedDesComponentObject = value;

                // Walks every design parameter name of the model and fills the matching design
                // column: the first rendition key whose attribute name contains the design prefix
                // and whose friendly name equals the parameter. Names without such a column are
                // skipped. This line dereferences associatedICommonPartModel, so the model must be
                // set before this property.
                foreach (string designParameter in associatedICommonPartModel.AllDesignParameterNames)
                {
                    if (associatedICommonPartModel.DataSourceRenditionValidatorPairCMCAO.Keys.Any(x => (x.attributeName.Contains(DESIGN_PARAM_PREFIX))
                        && x.friendlyAttributeName == designParameter))
                    {
                        // First cannot throw here, because Any has just confirmed a match exists.
                        // When several keys match, the first in key order wins.
                        DataSourceRendition dataSourceRenditionElement = associatedICommonPartModel.DataSourceRenditionValidatorPairCMCAO.Keys.Where(
                            x => (x.attributeName.Contains(DESIGN_PARAM_PREFIX))
                            && x.friendlyAttributeName == designParameter).First();

                        try
                        {
                            // A null part writes nothing. The loop still runs, but every design
                            // column keeps its previous value.
                            if (associatedGroupedDesComponentObject != null)
                            {
                                // The value is resolved by parameter name through the model's CO
                                // rendition/validator pair and written into this object by
                                // attribute name.
                                attributeData[dataSourceRenditionElement.attributeName].current = associatedGroupedDesComponentObject.GetParametricParameterValueFromName(associatedICommonPartModel.DataSourceRenditionValidatorPairCO, designParameter);
                            }
                        }
                        catch (Exception err)
                        {
                            // Errors are reported as soft exceptions and the loop continues, so
                            // one failing parameter leaves the rest filled.
                            ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SETTING_ASSOCIATED_GROUPED_DES_COMPONENT_OBJECT, associatedException = err });
                        }
                    }
                }
            }
        }

        [XmlIgnore]
        public CloudManufacturerComponentObject SelectedCloudManufacturerComponentObject
        {
            get
            {
                return selectedCloudManufacturerComponentObject;
            }
            // The setter is private, so the selection changes only through the two factories and
            // UpdateAssociatedCloudManufacturerComponentObject.
            private set
            {
                // The model is flagged as modified before anything else, so even an assignment
                // that later throws has already marked it.
                associatedICommonPartModel.IsModified = true;

                // The new value is dereferenced straight after being stored, so callers must pass
                // a non-null candidate.
                selectedCloudManufacturerComponentObject = value;

                // Set the normalised fields of the parametric parameters.
                if (selectedCloudManufacturerComponentObject.normalisedParametricParameters != null)
                {
                    // Each normalised parameter is matched to a parametric column by friendly
                    // name. Parameters without a column are skipped, and parametric columns with
                    // no matching parameter keep their old value.
                    foreach (NormalisedParametricParameter normalisedParametricParameter in selectedCloudManufacturerComponentObject.normalisedParametricParameters)
                    {
                        if (associatedICommonPartModel.DataSourceRenditionValidatorPairCMCAO.Keys.Any(x => (x.attributeName.Contains(PARAMETRIC_PARAM_PREFIX))
                            && x.friendlyAttributeName == normalisedParametricParameter.ParameterName))
                        {
                            DataSourceRendition dataSourceRenditionElement = associatedICommonPartModel.DataSourceRenditionValidatorPairCMCAO.Keys.Where(
                                x => (x.attributeName.Contains(PARAMETRIC_PARAM_PREFIX))
                                && x.friendlyAttributeName == normalisedParametricParameter.ParameterName).First();

                            // Collects one string per value, with the unit appended.
                            List<string> valuesWithUnits = new List<string>();

                            // The unit is appended with no separator and the results are joined by
                            // comma and space. For example, values 10 and 22 with unit k become
                            // "10k, 22k", and an empty value list yields an empty string.
                            try
                            {
                                // Append the units to the end of each parameter value
                                normalisedParametricParameter.ParameterValue.ForEach(x => { valuesWithUnits.Add(x + normalisedParametricParameter.ParameterUnit); });

                                // Paste these into the associated datasource parameter
                                attributeData[dataSourceRenditionElement.attributeName].current = string.Join(", ", valuesWithUnits);
                            }
                            catch (Exception err)
                            {
                                // Reported per parameter, so a failure on one parameter does not
                                // stop the remaining ones.
                                ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_SETTING_SELECTED_MANUFACTURER_COMPONENT_OBJECT, associatedException = err });
                            }
                        }
                    }
                }

                // Supply chain values are copied only when the candidate carries a supply chain
                // options object. Otherwise the supply chain columns are left as they were.
                if (selectedCloudManufacturerComponentObject.supplyChainOptionsObject != null)
                {
                    // Copies values by shared attribute name. Each dynamic CMCAO column whose name
                    // also appears in the model's dynamic SCOO list takes the current value of the
                    // same-named attribute in the candidate's supply chain options object.
                    foreach (DataSourceRendition dataSourceRenditionElement in associatedICommonPartModel.DynamicDataSourceRenditionCMCAO)
                    {
                        if (associatedICommonPartModel.DynamicDataSourceRenditionSCOO.Any(x => x.attributeName == dataSourceRenditionElement.attributeName))
                        {
                            attributeData[dataSourceRenditionElement.attributeName].current = selectedCloudManufacturerComponentObject.supplyChainOptionsObject.attributeData[dataSourceRenditionElement.attributeName].current;
                        }
                    }
                }
            }
        }

        /**** PUBLIC METHODS ****/

        public static List<DataSourceRendition> CreateDataSourceRenditionForView(E_View view, ICommonPartModel commonPartModel)
        {
            // Lists the suppliers that are supported but not enabled; their supply chain columns
            // are hidden again in the supply_chain view. For example, supported A, B and C with
            // only A enabled gives B and C.
            List<string> filteredSuppliers = commonPartModel.SupportedSuppliersNames.Except(commonPartModel.EnabledSuppliers).ToList();

            // Builds the view's list from the model's dynamic CMCAO list. The (int)index lookups
            // below assume that list begins with this class's base columns in enum order.
            List<DataSourceRendition> renditionPair = commonPartModel.DynamicDataSourceRenditionCMCAO.CreateNewDataSourceRendition();

            // Hide every column
            renditionPair.ForEach(x => { x.HideFromView(); });

            // Show the original schematic component values.
            renditionPair[(int)index.manufacturer_part_number].ShowInView();
            renditionPair[(int)index.description].ShowInView();
            renditionPair[(int)index.designators].ShowInView();
            renditionPair[(int)index.confidence_rating].ShowInView();

            // Match type is shown for every deployment target except the one tested here.
            if (CoreGlobalLibrary.DeploymentTarget != CoreGlobalLibrary.E_DeploymentTarget.altium_pcb)
            {
                renditionPair[(int)index.matched_types].ShowInView();
            }

            // Each view only adds columns to the ones shown above, except design_update, which
            // also hides confidence. E_View.none has no case, so it keeps just the base columns.
            switch (view)
            {

                // The source view adds every design-parameter column to the base set.
                case E_View.source:
                    // Add the required source parametric columns to the view.
                    renditionPair
                        .Where(x =>
                            (x.attributeName.Contains(DESIGN_PARAM_PREFIX)))
                        .ToList()
                        .ForEach(x => { x.ShowInView(); });
                    break;
                // The design view adds design and vault status, quantity, the part-side
                // description, symbol and footprint names, and every design-parameter column.
                case E_View.design:

                    // Additionally show the corresponding component values.
                    renditionPair[(int)index.design_status].ShowInView();
                    renditionPair[(int)index.private_vault_status].ShowInView();
                    renditionPair[(int)index.quantity].ShowInView();
                    renditionPair[(int)index.component_description].ShowInView();
                    renditionPair[(int)index.symbol_name].ShowInView();
                    renditionPair[(int)index.footprint_name].ShowInView();

                    renditionPair
                        .Where(x =>
                            (x.attributeName.Contains(DESIGN_PARAM_PREFIX)))
                        .ToList()
                        .ForEach(x => { x.ShowInView(); });
                    break;
                // The technical view adds category and every parametric column.
                case E_View.technical:
                    renditionPair[(int)index.category].ShowInView();

                    renditionPair
                        .Where(x =>
                            (x.attributeName.Contains(PARAMETRIC_PARAM_PREFIX)))
                        .ToList()
                        .ForEach(x => { x.ShowInView(); });
                    break;
                case E_View.supply_chain:
                    // The supply_chain view first shows every supply chain column, including those
                    // for disabled suppliers; those are hidden again further down.
                    renditionPair
                        .Where(x =>
                            (x.attributeName.Contains(SUPPLY_CHAIN_PARAM_PREFIX)))
                        .ToList()
                        .ForEach(x => { x.ShowInView(); });
                    

                    // Additionally show the corresponding component values.
                    renditionPair[(int)index.lifecycle_status].ShowInView();
                    renditionPair[(int)index.unit_quantity].ShowInView();
                    renditionPair[(int)index.total_quantity].ShowInView();

                    renditionPair[(int)index.normalised_unit_price].ShowInView();
                    renditionPair[(int)index.normalised_total_price].ShowInView();

                    renditionPair[(int)index.supplier_source].ShowInView();
                    renditionPair[(int)index.active_price_break].ShowInView();
                    renditionPair[(int)index.active_stock_level].ShowInView();

                    // Hides the column of each disabled supplier, so only enabled suppliers remain
                    // visible in this view.
                    if (filteredSuppliers != null)
                    {
                        foreach (string filteredSupplier in filteredSuppliers)
                        {
                            // The match is case-insensitive on friendly name and limited to supply
                            // chain columns. Find hides only the first matching column, so
                            // disabled supplier "b" hides the first column named "B".
                            if (renditionPair.Any(x => x.friendlyAttributeName.ToLower() == filteredSupplier.ToLower() && (x.attributeName.Contains(SUPPLY_CHAIN_PARAM_PREFIX))))
                            {
                                renditionPair.Find(x => x.friendlyAttributeName.ToLower() == filteredSupplier.ToLower() && (x.attributeName.Contains(SUPPLY_CHAIN_PARAM_PREFIX))).HideFromView();
                            }
                        }
                    }

                    break;
                    
                // The ecad view adds only the ECAD-prefixed columns.
                case E_View.ecad:
                    renditionPair
                        .Where(x =>
                            (x.attributeName.Contains(ECAD_PARAM_PREFIX)))
                        .ToList()
                        .ForEach(x => { x.ShowInView(); });
                    break;

                
                // design_update hides the confidence column shown above and adds the ID, category
                // and parametric columns instead.
                case E_View.design_update:
                    renditionPair[(int)index.confidence_rating].HideFromView();
                    renditionPair[(int)index.alnevio_id].ShowInView();
                    renditionPair[(int)index.category].ShowInView();

                    renditionPair
                        .Where(x =>
                            (x.attributeName.Contains(PARAMETRIC_PARAM_PREFIX)))
                        .ToList()
                        .ForEach(x => { x.ShowInView(); });
                    break;
            }

            // Returns the same list instance that was adjusted above.
            return renditionPair;
        }

        /// <summary>
        /// Adds parametric columns to the given pair through ConfigureSubsetDataSources: prefix
        /// cmcao_ParamtericParam, width 100, text box, string data. Both name arguments are
        /// optional, and either may be null.
        /// </summary>
        public static void ConfigureParamtericDataSources(
            Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair,
            Dictionary<string, string> parametricParameterNamesWithKeys = null,
            List<string> parametricParameterNames = null
            )
        {
            // The pair is changed in place, and nothing is returned.
            ConfigureSubsetDataSources(
                dataSourceRenditionValidatorPair,
                PARAMETRIC_PARAM_PREFIX,
                parametricParameterNamesWithKeys,
                parametricParameterNames,
                100,
                AlnevioUIElements.E_UIType.AlnevioUITextBox,
                typeof(string)
               );
        }

        /// <summary>
        /// Adds one supply chain column per supplier name: width 180, purchase-details control,
        /// List&lt;SupplyChainInfoObject&gt; data. The friendly name is the supplier name, which
        /// CreateDataSourceRenditionForView later compares against disabled suppliers.
        /// </summary>
        public static void ConfigureSupplierDataSources(
            Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair,
            Dictionary<string, string> supplierNamesWithKeys = null,
            List<string> supplierNames = null
            )
        {
            ConfigureSubsetDataSources(
                dataSourceRenditionValidatorPair,
                SUPPLY_CHAIN_PARAM_PREFIX,
                supplierNamesWithKeys,
                supplierNames,
                180,
                AlnevioUIElements.E_UIType.AlnevioUIPurchaseDetailsEntity,
                // The supplier dropdown will contain the rest of the information required to be encapsulaed in a CloudManufactureComponentObject
                typeof(List<SupplyChainInfoObject>)
               );
        }
        
        /// <summary>
        /// Adds design-parameter columns: width 200, text box, string data.
        /// AssociatedICommonPartData fills these columns by friendly name.
        /// </summary>
        public static void ConfigureDesignDataSources(
            Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair,
            Dictionary<string, string> parameterNamesWithKeys = null,
            List<string> normalisedDesignParameterNames = null
            )
        {
            ConfigureSubsetDataSources(
                dataSourceRenditionValidatorPair,
                DESIGN_PARAM_PREFIX,
                parameterNamesWithKeys,
                normalisedDesignParameterNames,
                200,
                AlnevioUIElements.E_UIType.AlnevioUITextBox,
                typeof(string)
               );
        }

        /// <summary>
        /// Adds one column per parameter name to the given dictionary in place. Names that already
        /// have a column with the same prefix are skipped, and new columns get consecutive
        /// positions after the highest existing position below 10000.
        /// </summary>
        public static void ConfigureSubsetDataSources(
            Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair,
            string parameterPrefix,
            Dictionary<string, string> parameterNamesWithKeys,
            List<string> parameterNames,

            int defaultControlWidth,

            AlnevioUIElements.E_UIType controlType,
            Type dataType)
        {
            // Numeric suffix for generated attribute names, such as prefix + "1". It starts at 1
            // and is moved past every suffix already in use before any plain name is added.
            int additionalDataSourceCount = 1;

            // Account for any offset in the placement of the parmeters in the view.

            int defaultAttributePositionOffset = dataSourceRenditionValidatorPair.Keys
                .Where(x => x.defaultAttributePosition < 10000)
                .Max(x => x.defaultAttributePosition);

            // Positions of 10000 and above are excluded, so new columns follow the low-numbered
            // base columns. With only the base list present the maximum is 10, making the first
            // new column 11 and the next 12. A later call continues after columns added earlier.
            // Max throws on an empty sequence, so at least one key must sit below 10000.
            int defaultAttributePositionCount = defaultAttributePositionOffset;

            // Add the known normalised design parameter fields
            if (parameterNamesWithKeys != null)
            {
                // Keyed names use the key as the attribute name and the value as the friendly
                // name. Presence is checked by friendly name within the same prefix, not by key.
                foreach (KeyValuePair<string, string> parameterNamesWithKey in parameterNamesWithKeys)
                {
                    if (!dataSourceRenditionValidatorPair.Keys.Any(x => x.friendlyAttributeName == parameterNamesWithKey.Value && (x.attributeName.Contains(parameterPrefix))))
                    {
                        // The compound assignment increments first and passes the new value, so
                        // positions start at offset plus one.
                        dataSourceRenditionValidatorPair.Add(
                            new DataSourceRendition(parameterNamesWithKey.Key, parameterNamesWithKey.Value, string.Empty, false, defaultControlWidth, defaultAttributePositionCount += 1, controlType),
                            new DataSourceValidator(parameterNamesWithKey.Key, dataType, null, null, null, false, false, false, false, false));
                    }
                }
            }

            // Continually add an approrpriate number of enterable columns to the schematic library specific editing data.
            while (dataSourceRenditionValidatorPair.Keys.Any(x => x.attributeName == parameterPrefix + additionalDataSourceCount.ToString()))
            {
                // Counts up from 1 until a suffix is free. For example, with Param1 and Param2
                // present the count becomes 3.
                additionalDataSourceCount += 1;
            }

            // Add the known normalised design parameter fields
            if (parameterNames != null)
            {
                // Plain names get generated attribute names of prefix plus the current count.
                foreach (string parameterName in parameterNames)
                {
                    // A name repeated in the list is added once, because this check already sees
                    // the column added on its first occurrence.
                    if (!dataSourceRenditionValidatorPair.Keys.Any(x => x.friendlyAttributeName == parameterName && (x.attributeName.Contains(parameterPrefix))))
                    {
                        dataSourceRenditionValidatorPair.Add(
                            new DataSourceRendition(parameterPrefix + additionalDataSourceCount, parameterName, string.Empty, false, defaultControlWidth, defaultAttributePositionCount += 1, controlType),
                            new DataSourceValidator(parameterPrefix + additionalDataSourceCount, dataType, null, null, null, false, false, false, false, false));

                        // The count advances only when a column is added, so skipped names use up
                        // no suffix.
                        additionalDataSourceCount += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Appends an attribute entry for each pair of the dictionary via the base
        /// AddAttributeDataEntry, passing validator then rendition. The factories call it with the
        /// model's CMCAO pair straight after construction, before any column is written by name.
        /// </summary>
        public void ExtendAttributeObjects(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair)
        {
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPairElement in dataSourceRenditionValidatorPair)
            {
                AddAttributeDataEntry(dataSourceRenditionValidatorPairElement.Value, dataSourceRenditionValidatorPairElement.Key);
            }
        }

        public override void ConfigureExtendedProperties()
        {
            // The base setup runs first, and the fixed columns below are then registered for
            // comparison.
            base.ConfigureExtendedProperties();
            
            // Each call passes a column's position together with its attribute entry. Eight fixed
            // columns are registered here, while parametric columns are registered by
            // ConfigureAdditionalComparisonAttributes.
            AddAttributeToComparisonAttributeList((int)index.design_status, attributeData[(int)index.design_status]);
            AddAttributeToComparisonAttributeList((int)index.private_vault_status, attributeData[(int)index.private_vault_status]);
            AddAttributeToComparisonAttributeList((int)index.lifecycle_status, attributeData[(int)index.lifecycle_status]);
            AddAttributeToComparisonAttributeList((int)index.manufacturer_part_number, attributeData[(int)index.manufacturer_part_number]);
            
            AddAttributeToComparisonAttributeList((int)index.supplier_source, attributeData[(int)index.supplier_source]);
            AddAttributeToComparisonAttributeList((int)index.active_stock_level, attributeData[(int)index.active_stock_level]);
            AddAttributeToComparisonAttributeList((int)index.alnevio_id, attributeData[(int)index.alnevio_id]);

            AddAttributeToComparisonAttributeList((int)index.category, attributeData[(int)index.category]);
        }

        // Put another way, this creates an "AnalysisObject" for each detected grouped BOM object.
        internal static List<CloudManufacturerComponentAnalysisObject> CreateCloudManufacturerComponentAnalysisObjects(
            ICommonPartModel commonPartModel,
            Bom bomData,
            AnalyseData analysisData)
        {
            // The output keeps the order of analysisData.RowResults. Row result i is paired with
            // BOM table row i, so the table needs at least as many rows as there are row results.
            List<CloudManufacturerComponentAnalysisObject> cloudManufacturerComponentAnalysisObjects = new List<CloudManufacturerComponentAnalysisObject>();

            for (int i = 0; i < analysisData.RowResults.Count; i++)
            {
                RowResult rowResult = analysisData.RowResults[i];
                Row associatedBOMEntry = bomData.Table.Rows[i];

                CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject = new CloudManufacturerComponentAnalysisObject();

                // Columns are extended and the model attached before any property is set, because
                // the selection setter at the end dereferences the model and writes dynamic
                // columns by name.
                cloudManufacturerComponentAnalysisObject.ExtendAttributeObjects(commonPartModel.DataSourceRenditionValidatorPairCMCAO);
                cloudManufacturerComponentAnalysisObject.associatedICommonPartModel = commonPartModel;

                // Copies the BOM row's unique identifier, which is used to look up the model's
                // unique part below.
                cloudManufacturerComponentAnalysisObject.SchUniqueID = associatedBOMEntry.Data[UNIQUE_IDENTIFIER];

                // If qty and des dont exist, set a value of '1'
                int designatorCount = 1;
                // When designators are present and non-empty, the count is the number of non-empty
                // comma-separated entries. For example, "R1,R2,,R3" counts 3.
                if (associatedBOMEntry.Data.ContainsKey(DESIGNATORS))
                {
                    cloudManufacturerComponentAnalysisObject.DetectedDesignators = associatedBOMEntry.Data[DESIGNATORS];
                    if (cloudManufacturerComponentAnalysisObject.DetectedDesignators != string.Empty)
                        designatorCount = cloudManufacturerComponentAnalysisObject.DetectedDesignators.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList().Count;
                }

                int quantityParse;
                // A quantity that parses as an Int32 replaces the designator count. For example,
                // designators "R1,R2" with quantity "5" give 5, while quantity "2.5" fails to
                // parse and leaves 2.
                if (associatedBOMEntry.Data.ContainsKey(QUANTITY)
                    && Int32.TryParse(associatedBOMEntry.Data[QUANTITY].ToStringEx(), out quantityParse))
                    designatorCount = quantityParse;

                // The final count is stored through the Quantity property as a decimal.
                cloudManufacturerComponentAnalysisObject.Quantity = (decimal)designatorCount;

                // Looks up the model's unique part whose UniqueReference equals this row's ID.
                // Find returns null when none matches, and then no pre-existing candidate is
                // added.
                ICommonPartData associatedGroupedDesComponentObject = commonPartModel.UniquePartObjects.Find(x => x.UniqueReference == cloudManufacturerComponentAnalysisObject.SchUniqueID);

                // Extract the already resolved component (these might be missed by analysis if they havent changed since last time...)
                if (associatedGroupedDesComponentObject != null)
                {
                    if (associatedGroupedDesComponentObject.NumericalAlnevioID != null)
                    {
                        // A part that already has a numerical ID gets a candidate built from that
                        // ID with empty manufacturer and part number, confidence 100 and match
                        // type list {100}. It is added before the analysis results, so it becomes
                        // the selected candidate.
                        CloudManufacturerComponentObject preExistingCloudManufacturerComponentObject = new CloudManufacturerComponentObject(
                            (long)associatedGroupedDesComponentObject.NumericalAlnevioID,
                            string.Empty,
                            string.Empty,
                            100,
                            new List<int>() { 100 }
                            );

                        cloudManufacturerComponentAnalysisObject.cloudManufacturerComponentObjects.Add(preExistingCloudManufacturerComponentObject);
                    }
                }

                // Adds one candidate per component ID in the row result, in that order, after any
                // pre-existing candidate.
                foreach (long manufacturerComponentID in rowResult.ManCmpIds)
                {
                   
                    // First throws if analysisData.ManCmps has no entry with this ID. The
                    // manufacturer lookup below likewise needs a matching ManId in
                    // analysisData.Mans.
                    ManCmp manCmp = analysisData.ManCmps
                    .Where(x => x.ManCmpId == manufacturerComponentID)
                    .First();

                    // Match types are optional per component; a component without an entry gets
                    // null.
                    List<int> matchedTypes = null;
                    if (analysisData.MatchedTypes.ContainsKey(manufacturerComponentID))
                        matchedTypes = analysisData.MatchedTypes[manufacturerComponentID];

                    CloudManufacturerComponentObject cloudManufacturerComponentObject = new CloudManufacturerComponentObject(
                        manCmp.ManCmpId,
                        analysisData.Mans.Where(x => x.ManId == manCmp.ManId).First().ManName,
                        manCmp.ManPN,
                        manCmp.ConfidentScore,
                        matchedTypes);

                    cloudManufacturerComponentAnalysisObject.cloudManufacturerComponentObjects.Add(cloudManufacturerComponentObject);
                }

                // A row with no results and no linked ID has no selection. Its computed columns
                // then show the no-selection values, such as "No Suitable Part Found" for the part
                // number.
                if (cloudManufacturerComponentAnalysisObject.cloudManufacturerComponentObjects.Count > 0)
                {
                    // Selecting through the setter marks the model modified and copies the
                    // candidate's parametric and supply chain values.
                    cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject = cloudManufacturerComponentAnalysisObject.cloudManufacturerComponentObjects.First();
                }

                cloudManufacturerComponentAnalysisObjects.Add(cloudManufacturerComponentAnalysisObject);
            }

            return cloudManufacturerComponentAnalysisObjects;
        }

        internal static List<CloudManufacturerComponentAnalysisObject> CreateCloudManufacturerComponentAnalysisObjects(
            ICommonPartModel commonPartModel,
            List<ICommonPartData> commonPartDatas)
        {
            // Creates objects only for parts that already carry a numerical ID, so the result can
            // be shorter than commonPartDatas and has no entry for unlinked parts. No quantity or
            // designators are written here.
            List<CloudManufacturerComponentAnalysisObject> cloudManufacturerComponentAnalysisObjects = new List<CloudManufacturerComponentAnalysisObject>();

            foreach (ICommonPartData commonPartData in commonPartDatas)
            {
                if (commonPartData.NumericalAlnevioID != null)
                {
                    CloudManufacturerComponentAnalysisObject cloudManufacturerComponentAnalysisObject = new CloudManufacturerComponentAnalysisObject();

                    cloudManufacturerComponentAnalysisObject.ExtendAttributeObjects(commonPartModel.DataSourceRenditionValidatorPairCMCAO);
                    // The model is attached before the selection below, because the selection
                    // setter dereferences it.
                    cloudManufacturerComponentAnalysisObject.associatedICommonPartModel = commonPartModel;

                    cloudManufacturerComponentAnalysisObject.SchUniqueID = commonPartData.UniqueReference;

                    // Built the same way as the pre-existing candidate in the BOM factory: the
                    // part's ID, empty manufacturer and part number, confidence 100 and match type
                    // 100.
                    CloudManufacturerComponentObject preExistingCloudManufacturerComponentObject = new CloudManufacturerComponentObject(
                        (long)commonPartData.NumericalAlnevioID,
                        string.Empty,
                        string.Empty,
                        100,
                        new List<int>() { 100 }
                        );

                    cloudManufacturerComponentAnalysisObject.cloudManufacturerComponentObjects.Add(preExistingCloudManufacturerComponentObject);
                    // The candidate is selected directly, which marks the model modified and
                    // copies any parametric and supply chain values it carries.
                    cloudManufacturerComponentAnalysisObject.SelectedCloudManufacturerComponentObject = preExistingCloudManufacturerComponentObject;

                    cloudManufacturerComponentAnalysisObjects.Add(cloudManufacturerComponentAnalysisObject);
                }
            }

            return cloudManufacturerComponentAnalysisObjects;
        }

        /// <summary>
        /// Places a candidate into the list and makes it the selection. Every existing candidate
        /// and the replacement need a ComponentID value, because .Value is read on each during the
        /// match.
        /// </summary>
        public void UpdateAssociatedCloudManufacturerComponentObject(
            CloudManufacturerComponentObject replacementCloudManufacturerComponentObject)
        {
            // Attempt to replace the CloudManufacturerComponentObject contained withing the list who has the id set to the
            // candidate being placed into the CloudManufacturerComponentAnalysisObject.
            if (cloudManufacturerComponentObjects.Any(x => x.ComponentID.Value == replacementCloudManufacturerComponentObject.ComponentID.Value))
            {
                // Finds the position of the first candidate with the same ID. Any has already
                // confirmed that one exists.
                int cmcoInex = cloudManufacturerComponentObjects.IndexOf(
                    cloudManufacturerComponentObjects.Find(x => x.ComponentID.Value == replacementCloudManufacturerComponentObject.ComponentID.Value));

                // A same-ID replacement keeps the list position and takes over the old candidate's
                // confidence rating and match types, which are written onto the replacement object
                // itself. For example, with [A id 5, B id 9], a replacement with id 9 takes B's
                // rating and lands at index 1.
                replacementCloudManufacturerComponentObject.ConfidenceRating = cloudManufacturerComponentObjects[cmcoInex].ConfidenceRating;
                replacementCloudManufacturerComponentObject.MatchType = cloudManufacturerComponentObjects[cmcoInex].MatchType;

                cloudManufacturerComponentObjects[cmcoInex] = replacementCloudManufacturerComponentObject;
            }
            else
            {
                // A new ID is inserted at the front, ahead of all existing candidates.
                cloudManufacturerComponentObjects.Insert(0, replacementCloudManufacturerComponentObject);
            }

            // Selection goes through the private setter, so the model is marked modified and the
            // parametric and supply chain columns are refreshed from the replacement.
            SelectedCloudManufacturerComponentObject = replacementCloudManufacturerComponentObject;
        }

        /**** INDIRECTLY CALLED METHODS ****/

        public override Color MatchFieldColour(int associatedFieldIndex)
        {
            // The part number cell is always black.
            if (associatedFieldIndex == (int)index.manufacturer_part_number)
            {
                return Color.Black;
            }

            // Lifecycle colour comes from lifecycleColourCoding keyed by the selected candidate's
            // LifecyclePK. This branch dereferences the selection, so one must exist. A null or
            // unmapped key falls through to the final green.
            if (associatedFieldIndex == (int)index.lifecycle_status)
            {
                // NOTE: this is the only case where a colour code alterantive to the pert-ty red green colour scheme is required...
                if (SelectedCloudManufacturerComponentObject.LifecyclePK != null)
                {
                    if (EnumerationLibrary.lifecycleColourCoding.ContainsKey((long)SelectedCloudManufacturerComponentObject.LifecyclePK))
                    {
                        return EnumerationLibrary.lifecycleColourCoding[(long)SelectedCloudManufacturerComponentObject.LifecyclePK];
                    }
                }
            }
            else if (this.attributeData[associatedFieldIndex].attributeName.Contains(PARAMETRIC_PARAM_PREFIX) || associatedFieldIndex == (int)index.alnevio_id || associatedFieldIndex == (int)index.category)
            {
                // Parametric, ID and category cells are green or red according to the base
                // comparison handler's verdict on the cell's attribute. They are black when no
                // handler is set, which matches the regular font MatchedFieldFont gives parametric
                // and category cells in that case.
                if (compareQuarkHandler != null)
                {
                    if (compareQuarkHandler(this.attributeData[associatedFieldIndex]))
                        return Color.Green;
                    else
                        return Color.Red;
                }
                else
                    return Color.Black;
            }

            // Every other column is green.
            return Color.Green;
        }

        /// <summary>
        /// Picks the colour of a cell in diff display. Vault status is gray while the cloud is
        /// disconnected. Stock level follows special stock values or is red. Any other cell is red
        /// when a candidate is selected, and the part number is red even without one; the remaining
        /// cells are gray.
        /// </summary>
        public override Color DiffFieldColour(int associatedFieldIndex)
        {
            // If the config is not defined, and this field is asked for, colour it gray to denote 'no data'
            if (associatedFieldIndex == (int)index.private_vault_status && !CloudConnector.IsCloudConnected())
            {
                return Color.Gray;
            }

            // The stock branch dereferences the selected candidate's supply chain options, so a
            // selection needs a supply chain options object.
            if (associatedFieldIndex == (int)index.active_stock_level
                && SelectedCloudManufacturerComponentObject != null)
            {
                SupplyChainInfoObject availabilityObject = SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();

                if (availabilityObject != null)
                {
                    // The available stock is truncated to int for the special-value lookup. For
                    // example, 12.7 looks up key 12.
                    decimal stock = availabilityObject.GetAvailableStock();

                    // Handle special case values
                    if (CloudPriceAvailabilityObject.stockKeys.ContainsKey((int)stock))
                    {
                        // A special stock value uses its configured colour.
                        return CloudPriceAvailabilityObject.stockColours[(int)stock];
                    }
                }
                // Die, if there's no active component attached to this analysis object, or the active component has no supply chain options, in defiance of specifications.
                return Color.Red;
            }
            else if (associatedFieldIndex == (int)index.manufacturer_part_number ||
                (SelectedCloudManufacturerComponentObject != null))
            {
                // Vault status also lands here when the cloud is connected and a candidate is
                // selected.
                return Color.Red;
            }
            // Let the display speak for itself.
            else
            {
                // Reached only when nothing is selected and the field is not the part number.
                return Color.Gray;
            }
        }

        /// <summary>
        /// Uses regular Tahoma 8.25 for the part number and, when no comparison handler is set, for
        /// parametric and category columns. Everything else is bold. A new Font object is created
        /// on every call.
        /// </summary>
        public override Font MatchedFieldFont(int associatedFieldIndex)
        {
            if (associatedFieldIndex == (int)index.manufacturer_part_number
                || (this.attributeData[associatedFieldIndex].attributeName.Contains(PARAMETRIC_PARAM_PREFIX) && compareQuarkHandler == null)
                || (associatedFieldIndex == (int)index.category && compareQuarkHandler == null))
                return new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);

            return new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Always bold Tahoma 8.25, as a new Font object on every call.
        /// </summary>
        public override Font DiffFieldFont(int associatedFieldIndex)
        {
            return new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
        }

        /// <summary>
        /// Registers every parametric column for comparison by its position in attributeData. The
        /// base list has no parametric columns, so this does something only after
        /// ExtendAttributeObjects has added them.
        /// </summary>
        public void ConfigureAdditionalComparisonAttributes()
        {
            foreach (QuarkObject attributeDataElement in attributeData)
            {
                if (attributeDataElement.attributeName.Contains(PARAMETRIC_PARAM_PREFIX))
                {
                    // IndexOf returns the position of the first entry equal to this element.
                    int index = attributeData.IndexOf(attributeDataElement);
                    AddAttributeToComparisonAttributeList(index, attributeData[index]);
                }
            }
        }

        /// <summary>
        /// With no selection every field fails. With a selection, vault status needs the part both
        /// present and matched in the vault, design status needs the IDs to be equal, supplier
        /// source needs an active supply chain info, and stock level is tested below. Every other
        /// field, including a null index, passes.
        /// </summary>
        public override bool ExecuteComparison(int? associatedFieldIndex = null, AttributeSelectConfigObject attributeCompareConfigObject = null)
        {
            if (SelectedCloudManufacturerComponentObject != null)
            {
                if (associatedFieldIndex == (int)index.private_vault_status)
                {
                    // Reads the associated part data without a null check, so the part must be set
                    // whenever a candidate is selected.
                    return (AssociatedICommonPartData.ExistsInVault && AssociatedICommonPartData.MatchedInVault);
                }
                else if (associatedFieldIndex == (int)index.design_status)
                {
                    return IsSynchronisedWithDesign;
                }
                else if (associatedFieldIndex == (int)index.supplier_source)
                {
                    // This reads supplyChainOptionsObject without a null check, so it must be set
                    // for this field.
                    return (SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject() != null);
                }
                else if (associatedFieldIndex == (int)index.active_stock_level)
                {
                    // Missing options or a missing active info count as passing.
                    if (SelectedCloudManufacturerComponentObject.supplyChainOptionsObject != null)
                    {
                        SupplyChainInfoObject availabilityObject = SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();

                        if (availabilityObject != null)
                        {
                            decimal stock = availabilityObject.GetAvailableStock();

                            // Handle special case values
                            if (CloudPriceAvailabilityObject.stockKeys.ContainsKey((int)stock))
                            {
                                // Any special stock value fails.
                                return false;
                            }
                            else
                            {
                                // Stock below the order quantity fails; for example, 50 in stock
                                // against 100 ordered fails and 150 passes. OrderQuantity must
                                // hold a value.
                                if (stock < availabilityObject.OrderQuantity.Value)
                                    return false;
                            }

                        }
                    }

                    return true;

                }
                return true;
            }

            return false;
        }

        /**** UNDERLYING CALCULATION METHODS ****/

        private static object CalculateQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // Transfer functions like this one share the signature that
            // localCompositeTransferFunction needs. Each clears errorOccurred, ignores
            // originalNotCurrent and casts its argument to this class, so each must be bound only
            // to columns of this class.
            errorOccurred = false;

            // Prefers the quantity derived by the associated part data, which must be set. When
            // that returns null, it falls back to the stored value read through __current. Either
            // way the result is text.
            int? decodedQty = ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).AssociatedICommonPartData.CalculateQuantity();

            if (decodedQty != null)
                return ((object)decodedQty.Value).ToStringEx();
            else
                return ((associatedAtomicObject.attributeData[(int)index.quantity].__current)).ToStringEx();
        }

        /// <summary>
        /// Returns the part data's grouped designator text. There is no null check, so the part
        /// data must be set.
        /// </summary>
        private static object Designators(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).AssociatedICommonPartData.GroupDesignators();
        }

        /// <summary>
        /// Returns the selected cloud candidate's description with every \n and \r removed and
        /// nothing inserted, so "Res\r\n10k" becomes "Res10k". Without a selection it returns an
        /// empty string. ComponentDescription is the part-side counterpart shown in the design
        /// view.
        /// </summary>
        private static object Description(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.Description.ToStringEx().Replace("\n", string.Empty).Replace("\r", string.Empty);
            }

            return string.Empty;
        }

        /// <summary>
        /// Gives "Synchronized" or "Not Synchronized" from IsSynchronisedWithDesign when a
        /// candidate is selected, and "N/A" otherwise.
        /// </summary>
        private static object DesignStatus(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).IsSynchronisedWithDesign)
                    return "Synchronized";
                else
                    return "Not Synchronized";
            }

            return "N/A";
        }

        /// <summary>
        /// With a selection there are four outcomes: Synchronized when the part exists in the vault
        /// and is matched, Design Not Linked when it exists unmatched, Not Present when it is
        /// absent while the cloud is connected, and Unknown when it is absent and offline. Without
        /// a selection it returns N/A.
        /// </summary>
        private static object VaultStatus(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).AssociatedICommonPartData.ExistsInVault)
                {
                    if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).AssociatedICommonPartData.MatchedInVault)
                        return "Synchronized";
                    else
                        return "Design Not Linked";
                }
                else if (CloudConnector.IsCloudConnected())
                    return "Not Present";
                else
                    return "Unknown";
            }

            return "N/A";
        }

        /// <summary>
        /// Returns the associated part's description with line breaks stripped. It has no selection
        /// check and no null check, so the part data must be set.
        /// </summary>
        private static object ComponentDescription(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).AssociatedICommonPartData.Description.ToStringEx().Replace("\n", string.Empty).Replace("\r", string.Empty);
        }

        /// <summary>
        /// Returns the selected candidate's ComponentID as text, which requires the ID to have a
        /// value, or an empty string without a selection. For a pre-existing candidate this is the
        /// part's own numerical ID.
        /// </summary>
        private static object CalculateAlnevioID(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.ComponentID.Value.ToStringEx();
            }

            return string.Empty;
        }

        /// <summary>
        /// Always returns an empty string, so the symbol name column shown in the design view stays
        /// blank.
        /// </summary>
        private static object CalculateSymbolName(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            return string.Empty;
        }

        /// <summary>
        /// Always returns an empty string, so the footprint name column shown in the design view
        /// stays blank.
        /// </summary>
        private static object CalculateFootprintName(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            return string.Empty;
        }

        /// <summary>
        /// Returns the selected candidate's first category, or an empty string without a selection.
        /// </summary>
        private static object CalculateAlnevioCategory(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.FirstCategory;
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the selected candidate's manufacturer name. Pre-existing candidates built by the
        /// factories carry an empty one.
        /// </summary>
        private static object SelectedManufacturerName(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.ManufacturerName.ToStringEx();
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds a two-line cell: part number, then "\n\r", then manufacturer name. For example,
        /// part ABC123 by Maker gives "ABC123\n\rMaker". When nothing is selected it returns "No
        /// Suitable Part Found".
        /// </summary>
        private static object SelectedManufacturerPartNumber(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            CloudManufacturerComponentObject selectedCloudManufacturerComponentObject =
                ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject;

            if (selectedCloudManufacturerComponentObject != null)
            {
                return selectedCloudManufacturerComponentObject.ManufacturerPartNumber.ToStringEx() + "\n\r" + selectedCloudManufacturerComponentObject.ManufacturerName.ToStringEx();
            }

            return "No Suitable Part Found";
        }

        /// <summary>
        /// Returns the selected candidate's lifecycle status text, or an empty string without a
        /// selection.
        /// </summary>
        private static object LifecycleStatus(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.LifecycleStatus.ToStringEx();
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads UnitQuantity.Value from the candidate's supply chain options, so a selected
        /// candidate needs both the options object and a unit quantity value.
        /// </summary>
        private static object CalculateUnitQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.UnitQuantity.Value.ToStringEx();
            }

            return string.Empty;
        }

        /// <summary>
        /// Same requirements as the unit quantity, applied to TotalQuantity.
        /// </summary>
        private static object CalculateTotalQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.TotalQuantity.Value.ToStringEx();
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the constant placeholder "---" for every row, whatever the selection.
        /// </summary>
        private static object CalculateResidualQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            return "---";
        }

        /// <summary>
        /// Returns the selected candidate's rating value, which must be present, or a float 0 when
        /// nothing is selected. Pre-existing candidates built by the factories carry 100.
        /// </summary>
        private static object CalculateConfidenceScore(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                return ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.ConfidenceRating.Value;
            }

            return 0f;
        }

        /// <summary>
        /// Total-price variant of GetNormalisedPrice.
        /// </summary>
        private static object CalculateNormalisedTotalPrice(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            return GetNormalisedPrice(associatedAtomicObject, false);
        }

        /// <summary>
        /// Unit-price variant of GetNormalisedPrice.
        /// </summary>
        private static object CalculateNormalisedUnitPrice(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            return GetNormalisedPrice(associatedAtomicObject, true);
        }

        /// <summary>
        /// Formats the active supply chain info's normalised unit or total price with digit
        /// grouping and two decimals in the current culture. The mapped currency symbol and a space
        /// are prefixed when NormalisedCurrency is in the mapping. For example, 1234.5 with symbol
        /// $ gives "$ 1,234.50" under comma grouping. It returns an empty string when there is no
        /// selection or no active info.
        /// </summary>
        private static object GetNormalisedPrice(AtomicObject associatedAtomicObject, bool unitNotTotal)
        {
            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                // Dereferences the selected candidate's supply chain options, so these must be
                // set.
                SupplyChainInfoObject supplyChainInfoObject = ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();
                
                if (supplyChainInfoObject != null)
                {
                    string currencyAcronym = string.Empty;
                    // An unmapped currency gets no prefix and only the number is shown.
                    if (SupplyChainLibrary.CurrencyAcronymToSymbolMapping.ContainsKey(supplyChainInfoObject.NormalisedCurrency))
                        currencyAcronym = SupplyChainLibrary.CurrencyAcronymToSymbolMapping[supplyChainInfoObject.NormalisedCurrency] + " ";

                    // The chosen price must hold a value, because .Value is read.
                    return currencyAcronym + string.Format("{0:#,##0.00}", unitNotTotal ? supplyChainInfoObject.NormalisedUnitPrice.Value : supplyChainInfoObject.NormalisedTotalPrice.Value);
                }
            }

            return string.Empty;
        }

        private static object CalculateMatchedTypes(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            // Stays empty when nothing is selected, which gives an empty string.
            List<int> matchedTypes = new List<int>();

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                matchedTypes = ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.MatchType;
            }

            // When type 1 is present, types 2 and 3 are left out. Except also drops repeats, so
            // [1, 2, 5, 5] yields the descriptors for 1 and 5, one per line.
            List<int> blacklistedMatchTypes = new List<int>();

            if (matchedTypes.Contains(1)) // Parametric Designation Match
            {
                blacklistedMatchTypes.Add(3);
                blacklistedMatchTypes.Add(2);
            }

            // Our specific verison of this algorithm hides 'Parametric Search' and 'Partial Part Search' Enum's, and the text rendered in any combination of cells returned from an 'Designation' Enum.
            return string.Join("\n", matchedTypes.Except(blacklistedMatchTypes).Select(x => EnumerationLibrary.matchTypeDescriptors[x]).ToList());
        }

        /// <summary>
        /// Returns the active supplier's name, "No Valid Source" when a candidate is selected but
        /// has no active info, and an empty string without a selection.
        /// </summary>
        private static object DetermineSupplierSource(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                SupplyChainInfoObject supplyChainInfoObject = ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();
                if (supplyChainInfoObject != null)
                    return supplyChainInfoObject.SupplierName;

                return "No Valid Source";
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the optimal price object's minimum order quantity as its raw value, not as a
        /// string. It returns an empty string when any link in the chain is missing.
        /// </summary>
        private static object DetermineActivePriceBreak(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                SupplyChainInfoObject availabilityObject = ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();
                if (availabilityObject != null)
                {
                    PriceObject priceObject = availabilityObject.GetOptimalPriceObject();

                    if (priceObject != null)
                    {
                        return priceObject.minimumOrderQuantity;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Requires an active info with at least one stock object. A special stock value, found by
        /// truncating to int, is shown as its stockKeys label. Any other value is printed with
        /// decimal ToString at its own scale, so a stock of 250 gives "250".
        /// </summary>
        private static object DetermineActiveStockLevel(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            if (((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject != null)
            {
                SupplyChainInfoObject availabilityObject = ((CloudManufacturerComponentAnalysisObject)associatedAtomicObject).SelectedCloudManufacturerComponentObject.supplyChainOptionsObject.GetActiveSupplyChainInfoObject();

                if (availabilityObject != null && availabilityObject.StockObjects.Count > 0)
                {
                    decimal stock = availabilityObject.GetAvailableStock();

                    // Handle special case values
                    if (CloudPriceAvailabilityObject.stockKeys.ContainsKey((int)stock))
                    {
                        return CloudPriceAvailabilityObject.stockKeys[(int)stock].ToStringEx();
                    }
                    else
                    {
                        return stock.ToString();
                    }
                }
            }

            return string.Empty;
        }

        // Render default rendering rules
        static readonly List<DataSourceRendition> dataSourceRendition =
            new List<DataSourceRendition>()
	    {
		    new DataSourceRendition("cmcao_DesignStatus",		// Attribute Name
                "Design Status",     // Friendly Attribute name
                string.Empty,       // Description
                false,              // Read only control?
                150,				// Control width
                6,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : DesignStatus    // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_PrivateVaultStatus",		// Attribute Name                                                
                "Vault Status",     // Friendly Attribute name
                string.Empty,       // Description
                false,              // Read only control?
                150,				// Control width
                7,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : VaultStatus    // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_SchUniqueID",		// Attribute Name
                "Schematic Unique ID",     // Friendly Attribute name
                string.Empty,       // Description
                false,              // Read only control?
                150,				// Control width
                1,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                null    // Engine inward transfer function
                ),

            new  DataSourceRendition("cmcao_Description",		// Attribute Name
                "Description",     // Friendly Attribute name
                string.Empty,       // Description
                true,               // Read only control?
                180,				// Control width
                4,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : Description    // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_Designators",		// Attribute Name
                "Designators",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?
                100,				// Control width
                3,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : Designators    // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_Quantity",		// Attribute Name
                "Quantity",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?
                80,				// Control width
                9,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateQuantity    // Engine inward transfer function
                ),                

            new DataSourceRendition("cmcao_ManufacturerName",		// Attribute Name
                "Manufacturer",     // Friendly Attribute name
                string.Empty,       // Description
                true,               // Read only control?      
                200,				// Control width
                -1,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : SelectedManufacturerName    // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_ManufacturerPartNumber",		// Attribute Name
                "Manufacturer Part",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?      
                240,				// Control width
                2,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : SelectedManufacturerPartNumber     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_LifecycleStatus",		// Attribute Name
                "Lifecycle Status Indicator",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?      
                150,				// Control width
                10,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : LifecycleStatus     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_Unit",		// Attribute Name
                "Unit",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?      
                -80,				// Control width
                10004,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateUnitQuantity     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_Total",		// Attribute Name
                "Total",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?      
                -80,				// Control width
                10005,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateTotalQuantity     // Engine inward transfer function
                ),


            new DataSourceRendition("cmcao_Residual",		// Attribute Name
                "Residual",     // Friendly Attribute name
                string.Empty,       // Description
                true,               // Read only control?           
                -80,				// Control width
                10006,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateResidualQuantity     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_ConfidenceRating",		// Attribute Name
                "Confidence",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?           
                110,				// Control width
                5,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.custom_score_selector,	// Array UI control if required
                15,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateConfidenceScore     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_NormalisedTotalPrice",		// Attribute Name
                "Total Price",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?           
                -110,				// Control width
                10008,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateNormalisedTotalPrice     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_NormalisedUnitPrice",		// Attribute Name
                "Unit Price",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?           
                -110,				// Control width
                10007,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateNormalisedUnitPrice     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_MatchedTypes",		// Attribute Name
                "Match Type",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?           
                150,				// Control width
                8,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateMatchedTypes     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_SupplierSource",		// Attribute Name
                "Source",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?               
                130,				// Control width
                10001,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : DetermineSupplierSource     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_ActivePriceBreak",		// Attribute Name
                "Price Break",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?               
                130,				// Control width
                10003,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : DetermineActivePriceBreak     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_ActiveStockLevel",		// Attribute Name
                "Stock Level",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?               
                130,				// Control width
                10002,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : DetermineActiveStockLevel     // Engine inward transfer function
                ),


            new DataSourceRendition("cmcao_ComponentDescription",		// Attribute Name
                "Description",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?               
                180,				// Control width
                10009,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : ComponentDescription     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_AlnevioID",		// Attribute Name
                "AlnevioID",     // Friendly Attribute name
                string.Empty,       // Description
                true,               // Read only control?               
                150,				// Control width
                10010,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateAlnevioID     // Engine inward transfer function
                ),


            new DataSourceRendition("cmcao_SymbolName",		// Attribute Name
                "Symbol Name",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?               
                150,				// Control width
                10011,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateSymbolName     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_FootprintName",		// Attribute Name
                "Footprint Name",     // Friendly Attribute name
                string.Empty,       // Description
                false,               // Read only control?               
                150,				// Control width
                10012,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateFootprintName     // Engine inward transfer function
                ),

            new DataSourceRendition("cmcao_AlnevioCategory",		// Attribute Name
                "AlnevioCategory",     // Friendly Attribute name
                string.Empty,       // Description
                true,               // Read only control?               
                150,				// Control width
                10013,				    // Default Attribute Position
                AlnevioUIElements.E_UIType.AlnevioUITextBox,	// Array UI control if required
                null,				// Array parameter if required
                null,				// Regex query string
                null,				// Attribute transfor function
                localCompositeTransferFunction : CalculateAlnevioCategory     // Engine inward transfer function
                ),



	    };

        // Validation rules
        static readonly List<DataSourceValidator> dataSourceValidator =
            new List<DataSourceValidator>()
	    {
		    new DataSourceValidator("cmcao_DesignStatus", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_PrivateVaultStatus", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_SchUniqueID", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_Description", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_Designators", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_Quantity", typeof(string), null, null, null, true, true, false, false, false),
            
            new DataSourceValidator("cmcao_ManufacturerName", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_ManufacturerPartNumber", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_LifecycleStatus", typeof(string), null, null, null, true, true, false, false, false),

            new DataSourceValidator("cmcao_Unit", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_Total", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_Residual", typeof(string), null, null, null, true, true, false, false, false),

            new DataSourceValidator("cmcao_ConfidenceRating", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_NormalisedTotalPrice", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_NormalisedUnitPrice", typeof(string), null, null, null, true, true, false, false, false),

            new DataSourceValidator("cmcao_MatchedTypes", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_SupplierSource", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_ActivePriceBreak", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_ActiveStockLevel", typeof(string), null, null, null, true, true, false, false, false),

            new DataSourceValidator("cmcao_ComponentDescription", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_AlnevioID", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_SymbolName", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_FootprintName", typeof(string), null, null, null, true, true, false, false, false),
            new DataSourceValidator("cmcao_AlnevioCategory", typeof(string), null, null, null, true, true, false, false, false),
            
	    };

        /// <summary>
        /// Each member's value must equal the position of the same-named entry in both the
        /// rendition and validator lists, because every (int)index access relies on it. For
        /// example, quantity is 5 and cmcao_Quantity is the sixth entry of each list. Adding a base
        /// column means adding it at the same place here and in both lists.
        /// </summary>
        public enum index
        {
            // Derived from schematic
            design_status,
            private_vault_status,
            /// <summary>
            /// The only base column with no transfer function. No view shows it, but it links the
            /// row to the model's unique part through UniqueReference.
            /// </summary>
            sch_unique_id,
            description,
            designators,
            quantity,

            // Dervied from the current active component
            manufacturer_name,
            /// <summary>
            /// Its rendition sits at default position 2 and is never colour-judged, because
            /// MatchFieldColour always returns black for it.
            /// </summary>
            manufacturer_part_number,
            lifecycle_status,

            /// <summary>
            /// The supply chain columns' renditions use default positions from 10001 upward,
            /// outside the range ConfigureSubsetDataSources measures. Generated columns are
            /// therefore numbered after position 10 rather than after 10013.
            /// </summary>
            unit_quantity,
            total_quantity,
            /// <summary>
            /// Shown by no view, and its value is always "---".
            /// </summary>
            residual_quantity,

            // From the active match candidate
            confidence_rating,
            normalised_total_price,
            normalised_unit_price,

            /// <summary>
            /// Shown in every view except for one deployment target, as tested in
            /// CreateDataSourceRenditionForView.
            /// </summary>
            matched_types,
            supplier_source,
            active_price_break,
            active_stock_level,
            component_description,

            /// <summary>
            /// Colour-judged by the comparison handler like the parametric columns, and shown only
            /// in the design_update view.
            /// </summary>
            alnevio_id,

            symbol_name,
            footprint_name,
            /// <summary>
            /// Shown in the technical and design_update views, and judged like the parametric
            /// columns by MatchFieldColour and MatchedFieldFont.
            /// </summary>
            category
        }

        /// <summary>
        /// Selects which columns CreateDataSourceRenditionForView shows. The none value has no case
        /// there, so it shows only the base columns.
        /// </summary>
        public enum E_View
        {
            none,
            source,
            design,
            technical,
            supply_chain,
            ecad,
            design_update
        }

    }
}
