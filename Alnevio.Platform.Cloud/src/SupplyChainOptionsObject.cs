/*
 * Holds the unit, batch, total and residual quantities for one manufacturer component together
 * with the purchase offers of each supplier, and decides which offer is active. The five fixed
 * attributes come from the static rendition and validator lists and are read by position through
 * the index enum. Supplier columns are added through ConfigureSupplierDataSources and
 * ExtendDataSources, and RegisterSupplyChainInfoObject fills each column's current value with a
 * List<SupplyChainInfoObject>. ConfigureOptimumSupplyChainOption first marks one choice per
 * column, then, unless a manual choice is in force, activates the cheapest choice found by
 * GetLowestPriceSupplyChainInfoObject. The flat supplyChainInfoObjects list keeps a copy of the
 * registered offers, and RestoreSupplyChainInfoObjects puts them back into the columns.
 */
#region Namespaces
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;

using Alnevio.Platform.Core;
using static Alnevio.Platform.Core.AlnevioUIElements;
#endregion

namespace Alnevio.Platform.Cloud
{
    #region inner classes
    /// <summary>
    /// Typed properties read and write the base class's attributeData, which every accessor casts
    /// to List&lt;QuarkObject&gt;. Any attribute whose current value is exactly a
    /// List&lt;SupplyChainInfoObject&gt; counts as a supplier column for every method that walks
    /// the offers.
    /// </summary>
    public class SupplyChainOptionsObject : AtomicObject
    {
        #region enums
        /// <summary>
        /// Positions of the five fixed attributes inside attributeData. They follow the entry order
        /// of dataSourceRendition and dataSourceValidator, and the quantity properties read by
        /// these positions, so the enum and both lists have to change together.
        /// </summary>
        public enum index
        {
            manufacture_part_info = 0
            ,
            unit_quantity
            ,
            batch_quantity
            ,
            total_quantity
            ,
            residual_quantity
        }
        #endregion

        #region private constants
        /// <summary>
        /// Attribute-name prefix for supplier columns created from a plain name list, which get a
        /// numeric suffix such as 1, 2 or 3. ConfigureSupplierDataSources also runs a Contains test
        /// on this prefix to tell supplier columns from other attributes.
        /// </summary>
        private const string SUPPLY_CHAIN_PARAM_PREFIX = "cmcao_SupplyChainParam";
        #endregion

        #region private fields
        /// <summary>
        /// Shared by every call of ConfigureSupplierDataSources in the process. It is
        /// pre-incremented before each new supplier column, so the first column gets 1 and the next
        /// gets 2, and nothing in this class resets it.
        /// </summary>
        private static int maxDefaultColumnPosition = 0;
        #endregion

        #region colours
        /// <summary>
        /// Colour levels keyed by a decimal threshold, handed to the Residual rendition; the single
        /// entry maps the 0.0 threshold to blue.
        /// </summary>
        private static Dictionary<decimal, System.Drawing.Color> residualLevelThresholds = new Dictionary<decimal, System.Drawing.Color>()
            {
                {0.0M, System.Drawing.Color.Blue}
            };
        #endregion

        #region definitions
        /// <summary>
        /// Renditions of the fixed attributes in index enum order: attribute name, display name,
        /// then layout values. The last integer sits in the slot that ConfigureSupplierDataSources
        /// fills from ++maxDefaultColumnPosition. Total carries CalculateTotalQuantity as a
        /// transfer function, which is why TotalQuantity has no setter, and Residual carries the
        /// colour thresholds.
        /// </summary>
        private static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>()
        {  
            new DataSourceRendition(
                    "scoo_ManufacturerComponentDetails",
                    "Manufacturer Component Details",
                    string.Empty,
                    false,
                    400,
                    1),
			new DataSourceRendition(
                "scoo_UnitQuantity" , 			
				"Unit",
				string.Empty,
				false,
				-80,
				2,
                E_UIType.AlnevioUITextBox),
			new DataSourceRendition(
                 "scoo_BatchQuantity" , 			
				"Batch",
				string.Empty,
				false,
				-80,
                -1,
                E_UIType.AlnevioUITextBox),
			new DataSourceRendition(
                 "scoo_TotalQuantity" , 			
				"Total",
				string.Empty,
				false,
				-80,
				3,
                E_UIType.AlnevioUITextBox, 
                null, 
                null, 
                null, 
                new QuarkObject.CompositeTransferFunction(CalculateTotalQuantity)),
			new DataSourceRendition(
                 "scoo_ResidualQuantity" , 			
				"Residual",
				string.Empty,
				false,
				-80,
				6,
                E_UIType.AlnevioUITextBox, 
                residualLevelThresholds)
        };

        /// <summary>
        /// Validators for the same attributes, matched to the renditions by attribute name and by
        /// list position: the value type, its limits, then a default value, for example 1.0 for
        /// Unit and 1 for Batch.
        /// </summary>
        private static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>()
        {
            #region SupplyChainOptionsObject
            new DataSourceValidator(
                "scoo_ManufacturerComponentDetails",
				typeof(string),
				1,
				255,
				string.Empty),
			new DataSourceValidator(
                "scoo_UnitQuantity" , 
				typeof(decimal),
				0,
                Decimal.MaxValue,
                1.0M
            ), 
			new DataSourceValidator(
                 "scoo_BatchQuantity" , 
				typeof(int),
				0,
				int.MaxValue,
                1
            ), 
			new DataSourceValidator(
                 "scoo_TotalQuantity" , 
				typeof(decimal),
				0,
                Decimal.MaxValue,
                0.0M
            ), 
			new DataSourceValidator(
                 "scoo_ResidualQuantity" , 	
				typeof(decimal),
				0,
				Decimal.MaxValue,
                0.0M
            )
            #endregion
        };
        #endregion

        #region public fields
        /// <summary>
        /// Set by UserSetPurchaseInfoObjectActive and
        /// SetAvailableSupplierSupplyChainInfoObjectsActive and cleared by
        /// SetLowestPriceSupplyChainInfoObjectActive. While it is true,
        /// ConfigureOptimumSupplyChainOption leaves the active offer alone, and the per-column pass
        /// keeps any column whose choice is active. It is written to XML with the object.
        /// </summary>
        [XmlElement("UserSetPurchaseInfoActive")]
        public bool userSetPurchaseInfoActive;

        /// <summary>
        /// Written to XML with the object; in this class it is assigned only in the full
        /// constructor.
        /// </summary>
        [XmlElement("ExchangeRateObject")]
        public AlnevioExchangeRate exchangeRate;

        public bool priceEvalInProgress;
        #endregion

        #region public static functions
        /// <summary>
        /// Builds a new rendition-to-validator dictionary from the static definitions, in the form
        /// that ConfigureSupplierDataSources and the full constructor both accept.
        /// </summary>
        public static Dictionary<DataSourceRendition, DataSourceValidator> CreateBaseDataSourceRenditionValidationPair()
		{
            List<DataSourceRendition> baseDataSourceRendition = dataSourceRendition.CreateNewDataSourceRendition();
            List<DataSourceValidator> baseDataSourceValidator = dataSourceValidator.CreateNewDataSourceValidator(true);

            // Pairs each rendition with the validator found at the same position by IndexOf, so
            // both static lists need the same length and order. For example, the Total rendition
            // at position 3 takes the decimal Total validator at position 3.
            return baseDataSourceRendition.ToDictionary(x => x, x => baseDataSourceValidator[baseDataSourceRendition.IndexOf(x)]);
        }
        #endregion

        #region public properties
        /// <summary>
        /// Flat copy of every offer that RegisterSupplyChainInfoObject placed in a column, with no
        /// duplicates. RestoreSupplyChainInfoObjects puts these offers back into the columns by
        /// supplier name.
        /// </summary>
        [XmlArray("SupplyChainInfoObject")]
        [XmlArrayItem("SupplyChainInfoObjects")]
        public List<SupplyChainInfoObject> supplyChainInfoObjects = new List<SupplyChainInfoObject>();
        #endregion

        #region constructors
        /// <summary>
        /// Hands the shared static validator and rendition lists to the base class, so every
        /// instance begins with the five fixed attributes.
        /// </summary>
        public SupplyChainOptionsObject() : base(dataSourceValidator, dataSourceRendition)
        {
            // Parameterless constructor for serialization
        }

        /// <summary>
        /// Sets things up in a fixed order: the fixed attributes already exist, then defaults are
        /// initialised, then the dictionary's entries are added. The batch and unit quantities are
        /// written last, so the default step cannot overwrite them.
        /// </summary>
        public SupplyChainOptionsObject(
            CloudManufacturerComponentObject initCloudManufacturerComponentObject,
            Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair,  
            AlnevioExchangeRate initExchangeRate,
            int initBatchQuantity,
            decimal initUnitQuantity) :
            this()
        {
            InitialiseDefaultValues(false);
            // Each pair becomes an attribute entry. This is how supplier columns made by
            // ConfigureSupplierDataSources become attributes that RegisterSupplyChainInfoObject
            // can find by display name.
            ExtendDataSources(dataSourceRenditionValidatorPair);

            exchangeRate = initExchangeRate;
            // Only the two inputs are stored; CalculateTotalQuantity derives the total from them.
            BatchQuantity = initBatchQuantity;
            UnitQuantity = initUnitQuantity;
        }

        #endregion

        #region public properties
        /// <summary>
        /// Unit attribute, read at its index position. The getter converts the stored value with
        /// ConvertOrNull, and the setter stores the nullable value directly, so assigning null sets
        /// current to null.
        /// </summary>
        [XmlIgnore]
        public decimal? UnitQuantity
        {
            get
            {
                return ((List<QuarkObject>)attributeData)[(int)index.unit_quantity].current.ConvertOrNull<decimal>();
            }
            set
            {
                ((List<QuarkObject>)attributeData)[(int)index.unit_quantity].current = value;
            }

        }

        /// <summary>
        /// Same pattern as UnitQuantity, but typed int? to match the Batch validator. A null value
        /// here makes CalculateTotalQuantity report an error.
        /// </summary>
        [XmlIgnore]
        public int? BatchQuantity
        {
            get
            {
                return ((List<QuarkObject>)attributeData)[(int)index.batch_quantity].current.ConvertOrNull<int>();
            }
            set
            {
                ((List<QuarkObject>)attributeData)[(int)index.batch_quantity].current = value;
            }
        }

        /// <summary>
        /// Read-only because the Total attribute is produced by the transfer function on its
        /// rendition. ConfigureOptimalSupplierSupplyChainOptions compares stock against this value.
        /// </summary>
        [XmlIgnore]
        public decimal? TotalQuantity
        {
            get
            {
                return ((List<QuarkObject>)attributeData)[(int)index.total_quantity].current.ConvertOrNull<decimal>();
            }
        }

        /// <summary>
        /// Residual attribute, using the same position-based access as the other quantities; its
        /// rendition carries residualLevelThresholds.
        /// </summary>
        [XmlIgnore]
        public decimal? ResidualQuantity
        {
            get
            {
                return ((List<QuarkObject>)attributeData)[(int)index.residual_quantity].current.ConvertOrNull<decimal>();
            }
            set
            {
                ((List<QuarkObject>)attributeData)[(int)index.residual_quantity].current = value;
            }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Adds one purchase-details column per new supplier to the given dictionary, which is
        /// changed in place. A keyed supplier uses its key as the attribute name and its value as
        /// the display name; a plain name gets a generated numbered attribute name. A supplier is
        /// skipped when a supplier column already has the same display name, ignoring case. Because
        /// each addition is visible to the next check, a name repeated in the plain list is added
        /// only once.
        /// </summary>
        public static void ConfigureSupplierDataSources(
            Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair,
            Dictionary<string, string> supplierNamesWithKeys = null,
            List<string> supplierNames = null)
        {	
            // Suffix for the next generated name; it starts at 1 and is moved past names already
            // in use below.
            int additionalDataSourceCount = 1;
            if (supplierNamesWithKeys != null)
            {
                foreach (KeyValuePair<string, string> supplierNamesWithKey in supplierNamesWithKeys)
                {
                    // Matches on display name only among columns whose attribute name contains the
                    // prefix, so other attributes with the same display name do not block a
                    // supplier.
                    if (!dataSourceRenditionValidatorPair.Keys.Any(x => (x.friendlyAttributeName.ToLower() == supplierNamesWithKey.Value.ToLower()) && x.attributeName.Contains(SUPPLY_CHAIN_PARAM_PREFIX)))
                    {
                        // Uses 180 and the next shared column position, and the validator types
                        // the column as AlnevioUIPurchaseDetailsEntity.
                        dataSourceRenditionValidatorPair.Add(
                            new DataSourceRendition(
                                supplierNamesWithKey.Key,
                                supplierNamesWithKey.Value,
                                string.Empty,
                                false,
                                180,
                                ++maxDefaultColumnPosition,
                                E_UIType.AlnevioUIPurchaseDetailsEntity),
                            new DataSourceValidator(supplierNamesWithKey.Key, typeof(AlnevioUIPurchaseDetailsEntity)));
                    }
                }
            }
            // Moves the counter up while a column with exactly that generated name exists. With
            // suffixes 1 and 2 present it stops at 3, so new plain names get 3, then 4. The loop
            // stops at the first unused number.
            while (dataSourceRenditionValidatorPair.Keys.Any(x => (x.attributeName == SUPPLY_CHAIN_PARAM_PREFIX + additionalDataSourceCount.ToString())))
                 additionalDataSourceCount++;
            if (supplierNames != null)
            {
                foreach (string supplierName in supplierNames)
                {
                    if (!dataSourceRenditionValidatorPair.Keys.Any(x => (x.friendlyAttributeName.ToLower() == supplierName.ToLower()) && x.attributeName.Contains(SUPPLY_CHAIN_PARAM_PREFIX)))
                    {
                        dataSourceRenditionValidatorPair.Add(
                            new DataSourceRendition(
                                SUPPLY_CHAIN_PARAM_PREFIX + additionalDataSourceCount,
                                supplierName,
                                string.Empty,
                                false,
                                180,
                                ++maxDefaultColumnPosition,
                                E_UIType.AlnevioUIPurchaseDetailsEntity),
                            new DataSourceValidator(SUPPLY_CHAIN_PARAM_PREFIX + additionalDataSourceCount, typeof(AlnevioUIPurchaseDetailsEntity)));

                        // Advances only when a column was added, so a skipped name does not use up
                        // a number.
                        additionalDataSourceCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Turns each rendition and validator pair into an attribute entry through
        /// AddAttributeDataEntry, in the dictionary's enumeration order. The dictionary itself is
        /// not changed.
        /// </summary>
        public void ExtendDataSources(Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair)
        {
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> x in dataSourceRenditionValidatorPair)
            {
                base.AddAttributeDataEntry(x.Value, x.Key);
            }
        }

        /// <summary>
        /// Manual entry point. The flag is raised first so that the next
        /// ConfigureOptimumSupplyChainOption keeps this offer instead of replacing it with the
        /// cheapest one.
        /// </summary>
        public void UserSetPurchaseInfoObjectActive(SupplyChainInfoObject supplyChainInfoObject)
        {
            userSetPurchaseInfoActive = true;
            SetPurchaseInfoObjectActive(supplyChainInfoObject);
        }

        /// <summary>
        /// Makes the given offer the only active one: it clears the choice flag across the offer's
        /// own column, deactivates every other offer in all columns, then marks this offer as its
        /// column's choice and as active. The choice flag is set before the lowest-price test
        /// because GetLowestPriceSupplyChainInfoObject looks only at enabled choices, so this offer
        /// competes and its column's previous choice does not. Only this offer's isLowestPrice is
        /// updated; other offers keep theirs.
        /// </summary>
        private void SetPurchaseInfoObjectActive(SupplyChainInfoObject supplyChainInfoObject)
        {
            GetRelatedSupplyChainInfoObjects(supplyChainInfoObject).ForEach(x => x.isSupplyChainChoice = false);
            ResetOtherSupplyChainInfoObjects(supplyChainInfoObject);
            supplyChainInfoObject.isSupplyChainChoice = true;
            supplyChainInfoObject.Active = true;

            if (supplyChainInfoObject == GetLowestPriceSupplyChainInfoObject())
            {
                supplyChainInfoObject.isLowestPrice = true;
            }
            else
            {
                supplyChainInfoObject.isLowestPrice = false;
            }
            // Runs after Active, isSupplyChainChoice and isLowestPrice all have their final
            // values.
            supplyChainInfoObject.OnExternalUpdate();
        }

        /// <summary>
        /// Across every column, enables exactly the offers whose SupplierName appears in the list,
        /// ignoring case, and disables the rest. A null list throws as soon as the first offer is
        /// checked.
        /// </summary>
        public void ConfigureSupplyChainInfoObjects(List<string> enabledSuppliers)
        {
            foreach (SupplyChainInfoObject supplyChainInfoObject in GetSupplyChainInfoObjects())
            {
                supplyChainInfoObject.Enabled = enabledSuppliers.Select(x => x.ToLower()).Contains(supplyChainInfoObject.SupplierName.ToLower());
            }
        }

        /// <summary>
        /// Returns the first active offer in column order, or null if none is active. Active is
        /// read with .Value, so an offer whose Active has no value throws.
        /// </summary>
        public SupplyChainInfoObject GetActiveSupplyChainInfoObject()
        {
            SupplyChainInfoObject activeSupplyChainInfoObject = null;
            foreach (SupplyChainInfoObject supplyChainInfoObject in GetSupplyChainInfoObjects())
            {
                if (supplyChainInfoObject.Active.Value)
                {
                    activeSupplyChainInfoObject = supplyChainInfoObject;
                    break;
                }
            }
            return activeSupplyChainInfoObject;
        }

        /// <summary>
        /// Records a manual choice, then activates the UI-selected offer in each column whose
        /// display name equals supplierName exactly. Each activation deactivates every other offer,
        /// so if several columns match, only the last one stays active. If nothing matches, no
        /// offer is activated but the flag is still set.
        /// </summary>
        public void SetAvailableSupplierSupplyChainInfoObjectsActive(string supplierName)
        {
            userSetPurchaseInfoActive = true; 
            GetSupplyChainInfoObjects(supplierName, true).ForEach(x => SetPurchaseInfoObjectActive(x));
        }

        /// <summary>
        /// Returns to automatic mode and activates the cheapest column choice through the same path
        /// as a manual choice. If no offer qualifies, the offer that was active before stays
        /// active.
        /// </summary>
        public void SetLowestPriceSupplyChainInfoObjectActive()
        {
            userSetPurchaseInfoActive = false;
            SupplyChainInfoObject lowestPriceSupplyChainInfoObject = GetLowestPriceSupplyChainInfoObject();
            if (lowestPriceSupplyChainInfoObject != null)
            {
                SetPurchaseInfoObjectActive(lowestPriceSupplyChainInfoObject);
            }
        }

        /// <summary>
        /// Column choices are recalculated first because GetLowestPriceSupplyChainInfoObject
        /// considers only choices. In automatic mode every offer loses Active and isLowestPrice
        /// before the cheapest choice is activated. Unlike SetPurchaseInfoObjectActive, this keeps
        /// the choice flags from the first step. If nothing qualifies, no offer ends up active.
        /// </summary>
        public void ConfigureOptimumSupplyChainOption()
        {
            ConfigureOptimalSupplierSupplyChainOptions();
            if (!userSetPurchaseInfoActive)
            {
                ResetAllSupplyChainInfoObjects(true, true);
                SupplyChainInfoObject lowestEnabledPriceSupplyChainInfoObject = GetLowestPriceSupplyChainInfoObject();
                if (lowestEnabledPriceSupplyChainInfoObject != null)
                {
                    lowestEnabledPriceSupplyChainInfoObject.Active = true;
                    lowestEnabledPriceSupplyChainInfoObject.isLowestPrice = true;
                    lowestEnabledPriceSupplyChainInfoObject.OnExternalUpdate();
                }
            }
        }

        /// <summary>
        /// For each supplier column, marks one offer as that supplier's choice. Priority runs from
        /// stock covering the total quantity, to some stock, to price alone. The price comparisons
        /// use the unit price of the priced offer chosen so far at the total quantity.
        /// </summary>
        private void ConfigureOptimalSupplierSupplyChainOptions()
        {
            // Each supplier column is handled on its own; attributes whose current value is null
            // or of another type are skipped.
            foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
            {
                if ((quarkObject.current != null) && (quarkObject.current.GetType() == typeof(List<SupplyChainInfoObject>)))
                {
                    SupplyChainInfoObject lowestPriceSupplyChainInfoObject = null;
                    SupplyChainInfoObject lowPriceAndStockGreaterThanStockSupplyChainInfoObject = null;
                    E_OptimalPriceInfoObjectState SCOState = E_OptimalPriceInfoObjectState.uninitialised;
                    decimal? referencePriceUnitPrice = null;
                    List<SupplyChainInfoObject> supplyChainInfoObjects = ((List<SupplyChainInfoObject>)quarkObject.current);
                    // While a manual choice is in force, a column that holds an offer that is both
                    // its choice and active is left unchanged. Every other column is worked out
                    // from scratch.
                    if (!supplyChainInfoObjects.Any(x => x.isSupplyChainChoice && x.Active.Value && userSetPurchaseInfoActive))
                    {
                        supplyChainInfoObjects.ForEach(x => x.isSupplyChainChoice = false);
                        if (supplyChainInfoObjects != null)
                        {
                            foreach (SupplyChainInfoObject supplyChainInfoObject in supplyChainInfoObjects)
                            {
                                // Both look-ups use the total quantity of the offer's own
                                // associated options object, while the stock tests below use this
                                // object's TotalQuantity. .Value throws if that associated total
                                // is null.
                                PriceObject priceObject = supplyChainInfoObject.BestFitPriceObject((decimal)supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity.Value, false);
                                StockObject stockObject = supplyChainInfoObject.BestFitStockObject((decimal)supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity.Value);
                                // Until the first offer priced at the total is reached, each offer
                                // in turn becomes the candidate. The first priced offer sets the
                                // reference price and moves the state to lowestPrice; after that
                                // this block is not entered again, because the state only moves
                                // forward.
                                if (SCOState == E_OptimalPriceInfoObjectState.uninitialised)
                                {
                                    lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                    if (priceObject != null)
                                    {
                                        referencePriceUnitPrice = priceObject.unitPrice;
                                        SCOState = E_OptimalPriceInfoObjectState.lowestPrice;
                                    }
                                }
                                // Worked example with a total of 100. A, priced 2.00 with stock 0,
                                // sets the reference. B, at 2.50 with stock 40, takes over as the
                                // first with some stock. C, at 2.20 with stock 150, takes over as
                                // the first to cover 100. D, at 2.10 with stock 200, wins as a
                                // cheaper offer with full stock, so the result is D.
                                if ((priceObject != null) && (stockObject != null))
                                {
                                    switch (SCOState)
                                    {
                                        // From the price-only state, any stock takes over whatever
                                        // its price: covering the total jumps to the top state,
                                        // partial stock moves to the middle state, and a
                                        // zero-stock offer wins only by being cheaper.
                                        case E_OptimalPriceInfoObjectState.lowestPrice:
                                            // When TotalQuantity is null this comparison is false,
                                            // so only the partial-stock and price branches can
                                            // apply.
                                            if (stockObject.quantity >= TotalQuantity)
                                            {
                                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                                SCOState = E_OptimalPriceInfoObjectState.lowPriceAndStockGreaterThanOrderQuantity;
                                            }
                                            else if (stockObject.quantity > 0.0M)
                                            {
                                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                                SCOState = E_OptimalPriceInfoObjectState.lowPriceAndStockGreaterThanZero;
                                            }
                                            else if (priceObject.unitPrice < referencePriceUnitPrice.Value)
                                            {
                                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                            }
                                            break;
                                        // Once a partial-stock candidate is held, full cover
                                        // always wins; otherwise only a cheaper offer with some
                                        // stock replaces it.
                                        case E_OptimalPriceInfoObjectState.lowPriceAndStockGreaterThanZero:
                                            if (stockObject.quantity >= TotalQuantity)
                                            {
                                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                                SCOState = E_OptimalPriceInfoObjectState.lowPriceAndStockGreaterThanOrderQuantity;
                                            }
                                            else if (priceObject.unitPrice < referencePriceUnitPrice.Value && stockObject.quantity > 0.0M)
                                            {
                                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                            }
                                            break;
                                        // Top state: only a cheaper offer that also covers the
                                        // total replaces the candidate.
                                        case E_OptimalPriceInfoObjectState.lowPriceAndStockGreaterThanOrderQuantity:
                                            if ((priceObject.unitPrice < referencePriceUnitPrice.Value) && (stockObject.quantity >= TotalQuantity))
                                            {
                                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                            }
                                            break;
                                    }
                                }
                                else if (priceObject != null)
                                {
                                    // A priced offer without a stock record competes only while no
                                    // stocked candidate exists, and only on price.
                                    if (SCOState == E_OptimalPriceInfoObjectState.lowestPrice && priceObject.unitPrice < referencePriceUnitPrice.Value)
                                    {
                                        lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                    }
                                }
                                else if (SCOState == E_OptimalPriceInfoObjectState.uninitialised)
                                {
                                    // No price at the total while no priced offer has been seen:
                                    // the price is looked up again with the second argument true.
                                    // Its minimum order quantity is compared with the
                                    // MinimumOrderQuantity of the held offer, or of this offer
                                    // when none is held. For example, A with fallback 10 and
                                    // minimum 10 becomes held; B with fallback 50 loses against
                                    // A's 10, so A stays the candidate. A later priced offer still
                                    // replaces it through the uninitialised block above.
                                    PriceObject fallbackPriceObject = supplyChainInfoObject.BestFitPriceObject((decimal)supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity.Value, true);
                                    if (fallbackPriceObject != null)
                                    {
                                        if (fallbackPriceObject.minimumOrderQuantity <= (lowPriceAndStockGreaterThanStockSupplyChainInfoObject != null ? lowPriceAndStockGreaterThanStockSupplyChainInfoObject.MinimumOrderQuantity : lowestPriceSupplyChainInfoObject.MinimumOrderQuantity))
                                        {
                                            lowPriceAndStockGreaterThanStockSupplyChainInfoObject = lowestPriceSupplyChainInfoObject;
                                        }
                                    }
                                    if (lowPriceAndStockGreaterThanStockSupplyChainInfoObject != null)
                                    {
                                        lowestPriceSupplyChainInfoObject = lowPriceAndStockGreaterThanStockSupplyChainInfoObject;
                                    }
                                }
                                // The reference follows the candidate's price only when the
                                // candidate is priced. An unpriced fallback candidate leaves it
                                // null, and no branch reads it while the state is uninitialised.
                                if ((priceObject != null) && (lowestPriceSupplyChainInfoObject == supplyChainInfoObject))
                                {
                                    referencePriceUnitPrice = priceObject.unitPrice;
                                }
                            }
                        }
                        // An empty column gives no choice. Otherwise exactly one offer in the
                        // column ends with the choice flag, since all flags were cleared earlier.
                        if (lowestPriceSupplyChainInfoObject != null)
                        {
                            lowestPriceSupplyChainInfoObject.isSupplyChainChoice = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passing null excludes no offer, so every offer is reset. Unlike
        /// ResetOtherSupplyChainInfoObjects, the lowest-price flag is also cleared by default.
        /// </summary>
        public void ResetAllSupplyChainInfoObjects(bool resetIsActive = true, bool resetIsLowestPrice = true)
        {
            ResetOtherSupplyChainInfoObjects(null, resetIsActive, resetIsLowestPrice);
        }

        /// <summary>
        /// For every offer in all columns except the given one, clears Active and, if asked,
        /// isLowestPrice. It then refreshes the offer's UI objects, even when both flags are false.
        /// </summary>
        public void ResetOtherSupplyChainInfoObjects(SupplyChainInfoObject supplyChainInfoObject, bool resetIsActive = true, bool resetIsLowestPrice = false)
        {
            foreach (SupplyChainInfoObject otherSupplyChainInfoObject in GetSupplyChainInfoObjects())
            {
                if (otherSupplyChainInfoObject != supplyChainInfoObject)
                {
                    if (resetIsActive)
                    {
                        otherSupplyChainInfoObject.Active = false;
                    }

                    if (resetIsLowestPrice)
                    {
                        otherSupplyChainInfoObject.isLowestPrice = false;
                    }
                    otherSupplyChainInfoObject.UpdateAssociatedUIObjects();
                }
            }
        }

        /// <summary>
        /// Sets ControlExtended on each offer's UI object and reconfigures its controls; offers
        /// with no UI object are skipped.
        /// </summary>
        public void ConfigurePurchaseInfoDisplayMode(bool extendControl)
        {
            foreach (SupplyChainInfoObject supplyChainInfoObject in GetSupplyChainInfoObjects())
            {
                if (supplyChainInfoObject.supplyChainUIObject != null)
                {
                    supplyChainInfoObject.supplyChainUIObject.ControlExtended = extendControl;
                    supplyChainInfoObject.supplyChainUIObject.ConfigureControls();
                }
            }
        }

        /// <summary>
        /// Picks the cheapest enabled column choice by keeping three running minimums. In order of
        /// priority: the lowest quantity cost among offers whose stock covers their order quantity,
        /// then the lowest quantity cost regardless of stock, then the lowest normalised total
        /// price. Prices of zero or below never count, and null is returned when nothing passes.
        /// </summary>
        public SupplyChainInfoObject GetLowestPriceSupplyChainInfoObject()
        {
            decimal lowestPrice = Decimal.MaxValue;
            decimal lowestUnitNormalisedStockedOrderQuantityPrice = Decimal.MaxValue;
            decimal lowestStockedPrice = Decimal.MaxValue;
            SupplyChainInfoObject lowestPriceSupplyChainInfoObject = null;
            SupplyChainInfoObject lowestUnitNormalisedStockedOrderQuantitySupplyChainInfoObject = null;
            SupplyChainInfoObject lowestPriceInStockSupplyChainInfoObject = null;
            SupplyChainInfoObject selectedSupplyChainInfoObject = null;
            foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
            {
                if ((quarkObject.current != null) && (quarkObject.current.GetType() == typeof(List<SupplyChainInfoObject>)))
                {
                    foreach (SupplyChainInfoObject supplyChainInfoObject in ((List<SupplyChainInfoObject>)quarkObject.current))
                    {
                        // Only enabled offers marked as their column's choice compete, so after
                        // ConfigureOptimalSupplierSupplyChainOptions there is at most one
                        // candidate per column.
                        if (supplyChainInfoObject.Enabled && supplyChainInfoObject.isSupplyChainChoice)
                        {
                            decimal unitPrice = (decimal)supplyChainInfoObject.NormalisedUnitPrice;
                            decimal totalPrice = (decimal)supplyChainInfoObject.NormalisedTotalPrice;
                            if ((totalPrice < lowestPrice)
                                 && (totalPrice > 0.00M))
                            {
                                lowestPriceSupplyChainInfoObject = supplyChainInfoObject;
                                lowestPrice = totalPrice;
                            }

                            // The quantity-based measures need a minimum order quantity; an offer
                            // without one can win only on total price.
                            if (supplyChainInfoObject.MinimumOrderQuantity.HasValue)
                            {
                                // Cost of the quantity actually bought: the larger of the order
                                // quantity and the minimum order quantity, times the unit price.
                                // Order 100 with minimum 250 at 0.10 costs 25.00; order 100 with
                                // minimum 10 at 0.20 costs 20.00.
                                decimal unitNormalisedStockedOrderQuantityPrice = (Math.Max((decimal)supplyChainInfoObject.OrderQuantity, (decimal)supplyChainInfoObject.MinimumOrderQuantity) * unitPrice); 
                                if ((unitNormalisedStockedOrderQuantityPrice < lowestUnitNormalisedStockedOrderQuantityPrice)
                                    && (unitNormalisedStockedOrderQuantityPrice > 0.00M))
                                {
                                    lowestUnitNormalisedStockedOrderQuantitySupplyChainInfoObject = supplyChainInfoObject;
                                    lowestUnitNormalisedStockedOrderQuantityPrice = unitNormalisedStockedOrderQuantityPrice;
                                }
                                // The in-stock minimum is compared before the stock test, so a
                                // cheaper offer without enough stock does not lower the bar for
                                // stocked offers.
                                if ((unitNormalisedStockedOrderQuantityPrice < lowestStockedPrice)
                                    && (unitNormalisedStockedOrderQuantityPrice > 0.00M))
                                {
                                    // Stock must reach the order quantity itself, not the
                                    // rounded-up quantity used for the cost.
                                    if ((decimal)supplyChainInfoObject.StockQuantity >= (decimal)supplyChainInfoObject.OrderQuantity)
                                    {
                                        lowestPriceInStockSupplyChainInfoObject = supplyChainInfoObject;
                                        lowestStockedPrice = unitNormalisedStockedOrderQuantityPrice;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // With the two examples above, 20.00 holds the unfiltered minimum. If only the 25.00
            // offer has stock of at least 100, the 25.00 offer is returned.
            if (lowestPriceInStockSupplyChainInfoObject != null)
            {
                selectedSupplyChainInfoObject = lowestPriceInStockSupplyChainInfoObject;
            }
            else if (lowestUnitNormalisedStockedOrderQuantitySupplyChainInfoObject != null)
            {
                selectedSupplyChainInfoObject = lowestUnitNormalisedStockedOrderQuantitySupplyChainInfoObject;
            }
            else 
            {
                selectedSupplyChainInfoObject = lowestPriceSupplyChainInfoObject;
            }
            return selectedSupplyChainInfoObject;
        }

        /// <summary>
        /// Gathers offers from the columns into a new list. A supplier name filters by exact,
        /// case-sensitive display name. With onlySelected, at most one offer is taken per column,
        /// the one its UI reports as selected, and offers without a UI object are skipped. When
        /// nothing matches, the list is empty.
        /// </summary>
        public List<SupplyChainInfoObject> GetSupplyChainInfoObjects(string supplierName = null, bool onlySelected = false)
        {
            List<SupplyChainInfoObject> supplyChainInfoObjects = new List<SupplyChainInfoObject>();
            foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
            {
                if ((supplierName == null) || 
                        (quarkObject.attributeFriendlyName == supplierName))
                {
                    if ((quarkObject.current != null) && (quarkObject.current.GetType() == typeof(List<SupplyChainInfoObject>)))
                    {
                        if (onlySelected)
                        {
                            foreach (SupplyChainInfoObject supplyChainInfoObject in ((List<SupplyChainInfoObject>)quarkObject.current))
                            {
                                if ((supplyChainInfoObject.supplyChainUIObject != null) && (supplyChainInfoObject.supplyChainUIObject.SelectedPurchaseInfoObject == supplyChainInfoObject))
                                {
                                    supplyChainInfoObjects.Add(supplyChainInfoObject);
                                    break;
                                }
                            }

                        }
                        else
                        {
                            supplyChainInfoObjects.AddRange(((List<SupplyChainInfoObject>)quarkObject.current));
                        }
                    }
                }
            }
            return supplyChainInfoObjects;
        }

        /// <summary>
        /// Returns the column list that holds the offer, so changing its items changes that column
        /// directly. An offer that is in no column gets a new empty list.
        /// </summary>
        private List<SupplyChainInfoObject> GetRelatedSupplyChainInfoObjects(SupplyChainInfoObject supplyChainInfoObject)
        {
            foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
            {
                if ((quarkObject.current != null) && (quarkObject.current.GetType() == typeof(List<SupplyChainInfoObject>)))
                {
                    List<SupplyChainInfoObject> supplyChainInfoObjects = (List<SupplyChainInfoObject>)quarkObject.current;
                    if (supplyChainInfoObjects.Contains(supplyChainInfoObject))
                    {
                        return supplyChainInfoObjects;
                    }
                }
            }
            return new List<SupplyChainInfoObject>();
        }

        /// <summary>
        /// Appends the offer to the first column whose display name equals componentSupplier
        /// exactly, creates the column list on first use, and records the offer in the backup list.
        /// When no column matches, the offer is recorded nowhere, not even in the backup list.
        /// </summary>
        public void RegisterSupplyChainInfoObject(string componentSupplier, SupplyChainInfoObject supplyChainInfoObject)
        {
            foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
            {
                if (quarkObject.attributeFriendlyName == componentSupplier)
                {
                    if (quarkObject.current == null)
                    {
                        quarkObject.current = new List<SupplyChainInfoObject>();
                    }
                    ((List<SupplyChainInfoObject>)quarkObject.current).Add(supplyChainInfoObject);

                    //Backup objects for serialisation
                    supplyChainInfoObjects.AddUnique(supplyChainInfoObject);
                    return;
                }
            }
        }

        /// <summary>
        /// Appends each backed-up offer to every column whose display name equals its SupplierName,
        /// creating lists as needed. It does not check whether the offer is already in that column.
        /// </summary>
        public void RestoreSupplyChainInfoObjects()
        {
            foreach (SupplyChainInfoObject supplyChainInfoObject in supplyChainInfoObjects)
            {
                foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
                {
                    if (quarkObject.attributeFriendlyName == supplyChainInfoObject.SupplierName)
                    {
                        if (quarkObject.current == null)
                        {
                            quarkObject.current = new List<SupplyChainInfoObject>();
                        }
                        ((List<SupplyChainInfoObject>)quarkObject.current).Add(supplyChainInfoObject);
                    }
                }
            }
        }
        #endregion

        #region private static functions
        /// <summary>
        /// Transfer function for the Total attribute: UnitQuantity times BatchQuantity, so 1.5 and
        /// 12 give 18.0. The type test is exact, so an instance of a subclass does not qualify. If
        /// either quantity is null or the object does not qualify, errorOccurred is set and null is
        /// returned.
        /// </summary>
        private static object CalculateTotalQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            if ((associatedAtomicObject != null) && (associatedAtomicObject.GetType() == typeof(SupplyChainOptionsObject)))
            {
                SupplyChainOptionsObject scoo = (SupplyChainOptionsObject)associatedAtomicObject;
                if (scoo.UnitQuantity != null)
                {
                   if (scoo.BatchQuantity != null)
                   {
                        return scoo.UnitQuantity * scoo.BatchQuantity;
                   }
                }
            }

            errorOccurred = true;
            return null;
        }

        private void UpdateRegisteredPurchaseInfoObjects()
        {
            foreach (QuarkObject quarkObject in ((List<QuarkObject>)attributeData))
            {
                if ((quarkObject.current != null) && (quarkObject.current.GetType() == typeof(List<SupplyChainInfoObject>)))
                {
                    ((List<SupplyChainInfoObject>)quarkObject.current).ForEach(x => x.OnExternalUpdate());
                }
            }
        }
        #endregion

        #region inner classes
        /// <summary>
        /// Progress of the per-column search in ConfigureOptimalSupplierSupplyChainOptions. The
        /// state only moves forward: no priced offer, then priced, then priced with some stock,
        /// then priced with stock covering the total. The jump from priced straight to full cover
        /// skips the middle state.
        /// </summary>
        internal enum E_OptimalPriceInfoObjectState
        {
            uninitialised
            ,
            lowestPrice
            ,
            lowPriceAndStockGreaterThanZero
            ,
            lowPriceAndStockGreaterThanOrderQuantity

        }
        #endregion
    }
    #endregion
}
