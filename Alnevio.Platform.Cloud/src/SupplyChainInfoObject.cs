/*
 * Holds one supplier's offer for a part as a row of validated attributes whose slots are addressed
 * through the index enum: supplier name, part number, link, its price breaks and its stock per
 * location. The constructor copies the supplier records into PriceObject and StockObject lists.
 * The currency, price, quantity and stock attributes are derived by the static Calculate functions
 * registered in the rendition list. Those functions read the shared SupplyChainOptionsObject for
 * the wanted total quantity and target currency, pick a price break through GetOptimalPriceObject,
 * and chain: unit price feeds total price, and each is converted into the target currency for its
 * normalised form. isLowestPrice, set from outside, decides the AssociatedImage16 icon, and
 * OnExternalUpdate passes each update on to the subscribers of
 * purchaseDetailsEntityUpdateSubscribers.
 */
using System.Collections.Generic;
using System.Linq;
using Alnevio.Platform.Core;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.Xml.Serialization;
using System.Drawing;

namespace Alnevio.Platform.Cloud
{
    public class SupplyChainInfoObject : AtomicObject
    {
        bool enabled = false;
        /// <summary>
        /// Internal flag that nothing in this class reads or writes; its meaning is set by the code
        /// that uses it.
        /// </summary>
        internal bool cloudUpdateComplete = false;

        /// <summary>
        /// Signature for listeners told about a change to this object; they are called from
        /// UpdateAssociatedUIObjects with this instance as the argument.
        /// </summary>
        public delegate void PurchaseInfoUpdateSubscriber(SupplyChainInfoObject purchaseInfoObject);
        
        [XmlIgnore]
        public PurchaseInfoUpdateSubscriber purchaseDetailsEntityUpdateSubscribers = null;

        [XmlIgnore]
        public SupplyChainOptionsObject associatedPurchaseOptionsObject;

        [XmlIgnore]
        public ISupplyChainUI supplyChainUIObject = null;

        [XmlIgnore]
        public bool isLowestPrice = false;

        [XmlIgnore]
        public bool isSupplyChainChoice = false;

        /// <summary>
        /// The enum position is the slot in attributeData and matches the entry order of both lists
        /// below. For example, total_price is 8, and entry 8 (counting from zero) of each list is
        /// qio_TotalPrice. An attribute added or moved has to go to the same position in all three.
        /// </summary>
        public enum index { supplier_name, part_number, currency, normalised_currency, minimum_order_quantity, lead_time, pricing_objects, stock_objects, total_price, normalised_total_price, unit_price, normalised_unit_price, order_quantity, stock_quantity, active, supplier_url };

        /// <summary>
        /// Entries that carry a localCompositeTransferFunction are computed values rather than
        /// stored input, which is why their properties below have getters only.
        /// </summary>
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>
        {
            new DataSourceRendition("qio_SupplierName", "Supplier Name", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_PartNumber", "Part Number", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_Currency", "Currency", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateCurrency),
            new DataSourceRendition("qio_NormalisedCurrency", "Normalised Currency", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateNormalisedCurrency),
            new DataSourceRendition("qio_MinimumOrderQuantity", "Minimum Order Quantity", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_LeadTime", "Lead Time", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_PricingObjects", "Pricing Objects", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_StockObjects", "Stock Objects", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_TotalPrice", "Total Price", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateTotalPrice), 
            new DataSourceRendition("qio_NormalisedTotalPrice", "Normalised Total Price", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateNormalisedTotalPrice),
            new DataSourceRendition("qio_UnitPrice", "Unit Price", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateUnitPrice),
            new DataSourceRendition("qio_NormalisedUnitPrice", "Normalised Unit Price", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateNormalisedUnitPrice),
            new DataSourceRendition("qio_OrderQuantity", "Order Quantity", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateOrderQuantity),
            new DataSourceRendition("qio_StockQuantity", "Stock Quantity", string.Empty, false, 100, -1, localCompositeTransferFunction:CalculateStockQuantity),
            new DataSourceRendition("qio_Active", "Active", string.Empty, false, 100, -1),
            new DataSourceRendition("qio_SupplierURL", "Supplier URL", string.Empty, false, 100, -1),
        };

        /// <summary>
        /// Type, range, default and mandatory rules per attribute, in the same order as the enum.
        /// The pricing and stock lists have no range and a null default.
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>
        {
            new DataSourceValidator(localAttributeName:"qio_SupplierName", localDataType:typeof(string), localMinValue:1, localMaxValue:255, localDefaultValue:string.Empty, localIsMandatory:true), 
            new DataSourceValidator(localAttributeName:"qio_PartNumber", localDataType:typeof(string), localMinValue:1, localMaxValue:255, localDefaultValue:string.Empty, localIsMandatory:true), 
            new DataSourceValidator(localAttributeName:"qio_Currency", localDataType:typeof(string), localMinValue:3, localMaxValue:3, localDefaultValue:string.Empty, localIsMandatory:true), 
            new DataSourceValidator(localAttributeName:"qio_NormalisedCurrency", localDataType:typeof(string), localMinValue:3, localMaxValue:3, localDefaultValue:string.Empty, localIsMandatory:true), 
            new DataSourceValidator(localAttributeName:"qio_MinimumOrderQuantity", localDataType:typeof(int), localMinValue:int.MinValue, localMaxValue:int.MaxValue, localDefaultValue:0, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_LeadTime", localDataType:typeof(string), localMinValue:0, localMaxValue:255, localDefaultValue:string.Empty, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_PricingObjects", localDataType:typeof(List<PriceObject>), localMinValue:null, localMaxValue:null, localDefaultValue:null, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_StockObjects", localDataType:typeof(List<StockObject>), localMinValue:null, localMaxValue:null, localDefaultValue:null, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_TotalPrice", localDataType:typeof(decimal), localMinValue:0, localMaxValue:decimal.MaxValue, localDefaultValue:0.0m, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_NormalisedTotalPrice", localDataType:typeof(decimal), localMinValue:0, localMaxValue:decimal.MaxValue, localDefaultValue:0.0m, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_UnitPrice", localDataType:typeof(decimal), localMinValue:0, localMaxValue:decimal.MaxValue, localDefaultValue:0.0m, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_NormalisedUnitPrice", localDataType:typeof(decimal), localMinValue:0, localMaxValue:decimal.MaxValue, localDefaultValue:0.0m, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_OrderQuantity", localDataType:typeof(decimal), localMinValue:0, localMaxValue:decimal.MaxValue, localDefaultValue:0.0m, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_StockQuantity", localDataType:typeof(decimal), localMinValue:0, localMaxValue:decimal.MaxValue, localDefaultValue:0.0m, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_Active", localDataType:typeof(bool), localMinValue:null, localMaxValue:null, localDefaultValue:false, localIsMandatory:true),
            new DataSourceValidator(localAttributeName:"qio_SupplierURL", localDataType:typeof(string), localMinValue:0, localMaxValue:5000, localDefaultValue:string.Empty, localIsMandatory:true),
        };

        /// <summary>
        /// Leaves every attribute at what the base class builds from the two lists and leaves
        /// associatedPurchaseOptionsObject null. This is the path the XML serialiser needs.
        /// </summary>
        public SupplyChainInfoObject() : base(dataSourceValidator, dataSourceRendition) { }

        /// <summary>
        /// With a null cloudSupplierComponentObject, only Active and the options link are set here;
        /// the name, part number, URL and both lists stay as the base constructor leaves them.
        /// </summary>
        public SupplyChainInfoObject(SupplyChainOptionsObject initQuoteOptionsObject, CloudSupplierComponentObject cloudSupplierComponentObject, List<CurrentPriceBreak> associatedCurrentPriceObjects, List<StockItem> associatedStockObjects) : base(dataSourceValidator, dataSourceRendition)
        {
            Active = false;

            associatedPurchaseOptionsObject = initQuoteOptionsObject;

            //Raise the 16 bit image in the tree
            AssociatedImage16 = Alnevio.Platform.Resources.ImageLibrary.cog16;

            if (cloudSupplierComponentObject != null)
            {
                SupplierName = cloudSupplierComponentObject.SupplierName;
                PartNumber = cloudSupplierComponentObject.SupplierPartNumber;
                SupplierURL = cloudSupplierComponentObject.DetailURL;
                // Fresh lists are created even when no price breaks or stock records are passed
                // in, so a null or empty argument gives an empty list here rather than a null one.
                PricingObjects = new List<PriceObject>();
                StockObjects = new List<StockObject>();

                //The associated currency breaks are a list
                if (associatedCurrentPriceObjects != null && associatedCurrentPriceObjects.Count > 0)
                {
                    // Sorting puts the smallest break quantity first. Breaks passed as 100, 1 and
                    // 10 are stored as 1, 10 and 100, and MinimumOrderQuantity becomes 1. With no
                    // breaks, MinimumOrderQuantity is not set at all.
                    var orderedList = associatedCurrentPriceObjects.OrderBy(x => x.MinQuantity).ToList(); //Order the list by Minimum Quantity

                    //Set the associated MOQ
                    MinimumOrderQuantity = orderedList.First().MinQuantity;

                    orderedList.ForEach(x => PricingObjects.Add(new PriceObject(x.CurrencyName, x.MinQuantity, x.UnitPrice)));
                }

                //The associated stock is also a list
                if (associatedStockObjects != null)
                {
                    // Stock records are copied in the order given, without sorting.
                    // BestFitStockObject does its own ordering.
                    associatedStockObjects.ForEach(x => StockObjects.Add(new StockObject(x.LocationName, x.Quantity, x.LeadTime)));
                }
            }
        }

        /// <summary>
        /// PricingObjects and StockObjects are the only properties declared here without XmlIgnore,
        /// so these two lists are what this class adds to the XML form. The element names stand as
        /// written, and renaming them changes the stored XML.
        /// </summary>
        [XmlArray("PricingObject")]
        [XmlArrayItem("PricingObjects")]
        public List<PriceObject> PricingObjects
        {
            // The cast expects the slot to hold a List<PriceObject> or null, which is the type the
            // validator declares for it.
            get { return (List<PriceObject>)attributeData[(int)index.pricing_objects].current; }
            set { attributeData[(int)index.pricing_objects].current = value; }
        }

        [XmlArray("StockObject")]
        [XmlArrayItem("StockObjects")]
        public List<StockObject> StockObjects
        {
            get { return (List<StockObject>)attributeData[(int)index.stock_objects].current; }
            set { attributeData[(int)index.stock_objects].current = value; }
        }

        [XmlIgnore]
        public override Image AssociatedImage16
        {
            get
            {
                if (isLowestPrice)
                    return Alnevio.Platform.Resources.ImageLibrary.checkmarkGreen16;
                else
                    return Alnevio.Platform.Resources.ImageLibrary.transparent16;
            }
        }

        [XmlIgnore]
        public string SupplierName
        {
            get { return attributeData[(int)index.supplier_name].current.ToStringEx(); }
            set { attributeData[(int)index.supplier_name].current = value; }
        }

        [XmlIgnore]
        public string PartNumber
        {
            get { return attributeData[(int)index.part_number].current.ToStringEx(); }
            set { attributeData[(int)index.part_number].current = value; }
        }

        [XmlIgnore]
        public string SupplierURL
        {
            get { return attributeData[(int)index.supplier_url].current.ToStringEx(); }
            set { attributeData[(int)index.supplier_url].current = value; }
        }

        [XmlIgnore]
        public string Currency
        {
            // Read-only because the value comes from CalculateCurrency, which is the currency of
            // the price break chosen by GetOptimalPriceObject.
            get { return attributeData[(int)index.currency].current.ToStringEx(); }
        }

        [XmlIgnore]
        public string NormalisedCurrency
        {
            // Read-only because the value comes from CalculateNormalisedCurrency, which is the
            // options' target acronym.
            get { return attributeData[(int)index.normalised_currency].current.ToStringEx(); }
        }

        [XmlIgnore]
        public int? MinimumOrderQuantity
        {
            // Nullable because the stored value goes through ConvertOrNull instead of a direct
            // cast. Like the other nullable getters below, callers must handle null before using
            // Value.
            get { return CoreExtensions.ConvertOrNull<int>(attributeData[(int)index.minimum_order_quantity].current, false); }
            set { attributeData[(int)index.minimum_order_quantity].current = value; }
        }

        [XmlIgnore]
        public string LeadTime
        {
            get { return attributeData[(int)index.lead_time].current.ToStringEx(); }
            set { attributeData[(int)index.lead_time].current = value; }
        }

        [XmlIgnore]
        public decimal? TotalPrice
        {
            // Derived by CalculateTotalPrice; the other read-only decimal properties below are
            // likewise fed by their matching Calculate function.
            get { return CoreExtensions.ConvertOrNull<decimal>(attributeData[(int)index.total_price].current, false); }
        }

        [XmlIgnore]
        public decimal? NormalisedTotalPrice
        {
            get { return CoreExtensions.ConvertOrNull<decimal>(attributeData[(int)index.normalised_total_price].current, false); }
        }

        [XmlIgnore]
        public decimal? UnitPrice
        {
            get { return CoreExtensions.ConvertOrNull<decimal>(attributeData[(int)index.unit_price].current, false); }
        }

        [XmlIgnore]
        public decimal? NormalisedUnitPrice
        {
            get { return CoreExtensions.ConvertOrNull<decimal>(attributeData[(int)index.normalised_unit_price].current, false); }
        }

        [XmlIgnore]
        public decimal? OrderQuantity
        {
            get { return CoreExtensions.ConvertOrNull<decimal>(attributeData[(int)index.order_quantity].current, false); }
        }

        [XmlIgnore]
        public decimal? StockQuantity
        {
            get { return CoreExtensions.ConvertOrNull<decimal>(attributeData[(int)index.stock_quantity].current, false); }
        }

        [XmlIgnore]
        public bool? Active
        {
            get { return CoreExtensions.ConvertOrNull<bool>(attributeData[(int)index.active].current, false); }
            set { attributeData[(int)index.active].current = value; }
        }

        /// <summary>
        /// Plain wrapper over the private enabled field, visible inside the assembly only.
        /// </summary>
        internal bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Finds the break for orderQuantity through GetPriceObjectFromOrderQuantity, which also
        /// receives getClosestMOQ. A break whose unitPrice is zero or negative is treated as no
        /// price, so the result is null then, as well as for a null or empty list.
        /// </summary>
        internal PriceObject BestFitPriceObject(decimal orderQuantity, bool getClosestMOQ = false)
        {
            PriceObject returnPriceObject = null;

            if (PricingObjects != null && PricingObjects.Count > 0)
            {
                var priceObject = PricingObjects.GetPriceObjectFromOrderQuantity(orderQuantity, getClosestMOQ);

                if (priceObject != null)
                {
                    if (priceObject.unitPrice > 0.0m)
                        returnPriceObject = priceObject;
                }
            }

            return returnPriceObject;
        }

        internal StockObject BestFitStockObject(decimal orderQuantity)
        {
            StockObject returnStockObject = null;

            if (StockObjects != null && StockObjects.Count > 0)
            {
                // Quantities must be strictly greater: a location holding exactly 100 is not a
                // candidate for an order of 100, but it is picked up by the fallback below.
                var orderedListTest = StockObjects.Where(x => x.quantity > orderQuantity).ToList(); //First look at all stock objects which have greater quantity than the desired order

                // When no single location covers the order, any location with positive stock is
                // accepted instead. Zero or negative quantities are left out.
                if (orderedListTest.Count == 0) //Now look to see if any actual available stock
                    orderedListTest = StockObjects.Where(x => x.quantity > 0).ToList();

                if (orderedListTest.Count > 0)
                    returnStockObject = orderedListTest.OrderByDescending(x => x.quantity).First();
            }

            return returnStockObject;
        }

        /// <summary>
        /// Totals the stock across every location, for example 50 + 200 = 250. It returns 0 for a
        /// null or empty list. CalculateStockQuantity stores this sum.
        /// </summary>
        public decimal GetAvailableStock()
        {
            decimal returnAvailable = 0m;

            if (StockObjects != null && StockObjects.Count > 0)
            {
                foreach (var stockObject in StockObjects)
                {
                    returnAvailable += stockObject.quantity;
                }
            }

            return returnAvailable;
        }

        /// <summary>
        /// Instance form of the static lookup below, so that outside callers and SummaryInformation
        /// use the same break choice as the Calculate functions.
        /// </summary>
        public PriceObject GetOptimalPriceObject()
        {
            return GetOptimalPriceObject(this);
        }

        /// <summary>
        /// The static form lets the transfer functions, which get only an AtomicObject, share one
        /// break choice. Unlike BestFitPriceObject, it passes no closest-MOQ flag and keeps breaks
        /// with a zero unit price. A null TotalQuantity or a null or empty list returns null.
        /// </summary>
        static PriceObject GetOptimalPriceObject(SupplyChainInfoObject supplyChainInfoObject)
        {
            PriceObject returnPriceObject = null;

            decimal? totalQuantity = supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity;

            if (totalQuantity != null)
            {
                //See if the corresponding MOQ within the supplier prices exist for current part
                if (supplyChainInfoObject.PricingObjects != null && supplyChainInfoObject.PricingObjects.Count > 0)
                {
                    //Get the price object that correlates with the desired quantity
                    returnPriceObject = supplyChainInfoObject.PricingObjects.GetPriceObjectFromOrderQuantity(totalQuantity.Value);

                    //If the parts total quantity is not met by any of the pricing objects, find the price object with the lowest MOQ and show info for that lookup
                    if (returnPriceObject == null)
                        returnPriceObject = supplyChainInfoObject.PricingObjects.GetPriceObjectWithLowestMOQ();
                }
            }

            return returnPriceObject;
        }

        /// <summary>
        /// Builds the display text as the part number, four spaces, then the price, or "...." when
        /// no break can be chosen.
        /// </summary>
        public override string SummaryInformation()
        {
            string currencySymbol = string.Empty;

            // The symbol lookup is keyed on the target acronym. An unmapped acronym gives no
            // symbol, while a mapped one gets a trailing space before the price.
            if (SupplyChainLibrary.CurrencyAcronymToSymbolMapping.ContainsKey(NormalisedCurrency))
                currencySymbol = SupplyChainLibrary.CurrencyAcronymToSymbolMapping[NormalisedCurrency] + " ";

            // The 0.00### format shows two to five decimals: 1.5 becomes 1.50, and 0.123456 is
            // rounded to 0.12346.
            return $"{PartNumber}    {currencySymbol}{(GetOptimalPriceObject() != null ? $"{NormalisedUnitPrice.Value:0.00###}" : "....")}";
        }

        /// <summary>
        /// Subscribers are notified only after base.OnExternalUpdate has returned.
        /// </summary>
        public override void OnExternalUpdate()
        {
            base.OnExternalUpdate();
            UpdateAssociatedUIObjects();
        }

        public void UpdateAssociatedUIObjects()
        {
            if (purchaseDetailsEntityUpdateSubscribers != null)
                purchaseDetailsEntityUpdateSubscribers(this);
        }

        /// <summary>
        /// Like every transfer function in this class, this ignores originalNotCurrent and always
        /// reports errorOccurred as false. For a unit price of 0.25 and a total quantity of 400, it
        /// returns 100.00.
        /// </summary>
        static object CalculateTotalPrice(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;
            
            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;
            decimal? orderQuantity = supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity;

            // Throws when the unit price is null, since it is unwrapped with .Value and no error
            // flag is raised. A null total quantity gives 0. The unit price comes from its own transfer
            // function, so it has to be worked out before this one runs.
            if (orderQuantity == null)
                return 0.0m;

            return supplyChainInfoObject.UnitPrice.Value * orderQuantity.Value;
        }

        /// <summary>
        /// Converts TotalPrice from the break's own currency into the options' target currency. It
        /// uses TotalPrice.Value, so the total has to be available before this runs.
        /// </summary>
        static object CalculateNormalisedTotalPrice(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;

            return SupplyChainLibrary.ApplyExchangeRate(supplyChainInfoObject.TotalPrice.Value, supplyChainInfoObject.Currency.ToStringEx(), supplyChainInfoObject.associatedPurchaseOptionsObject.exchangeRate.Acronym);
        }

        /// <summary>
        /// Takes the unit price of the break GetOptimalPriceObject chooses, which can be the
        /// lowest-MOQ break when no break matches the quantity. It returns 0 when no break can be
        /// chosen, for example when TotalQuantity is null or the list is empty.
        /// </summary>
        static object CalculateUnitPrice(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;

            decimal? orderQuantity = supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity;
            PriceObject po = GetOptimalPriceObject(supplyChainInfoObject);

            if (po != null)
                return po.unitPrice;

            return 0.0m;
        }

        /// <summary>
        /// Same conversion as the normalised total, applied to UnitPrice. Currency and UnitPrice
        /// come from the same chosen break, so the source currency matches the price.
        /// </summary>
        static object CalculateNormalisedUnitPrice(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;

            return SupplyChainLibrary.ApplyExchangeRate(supplyChainInfoObject.UnitPrice.Value, supplyChainInfoObject.Currency.ToStringEx(), supplyChainInfoObject.associatedPurchaseOptionsObject.exchangeRate.Acronym);
        }

        /// <summary>
        /// Mirrors the options' TotalQuantity, with 0 in place of null, so every row shows the same
        /// order quantity.
        /// </summary>
        static object CalculateOrderQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;
            decimal? orderQuantity = supplyChainInfoObject.associatedPurchaseOptionsObject.TotalQuantity;

            if (orderQuantity != null)
                return orderQuantity.Value;

            return 0.0m;
        }

        /// <summary>
        /// Stores the sum over all locations, not the single location BestFitStockObject would
        /// pick.
        /// </summary>
        static object CalculateStockQuantity(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;

            return supplyChainInfoObject.GetAvailableStock();
        }

        /// <summary>
        /// Uses the same break choice as CalculateUnitPrice, so the stored currency belongs to the
        /// stored unit price. It returns an empty string when no break is chosen.
        /// </summary>
        static object CalculateCurrency(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Get price info
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;
            var po = GetOptimalPriceObject(supplyChainInfoObject);

            if (po != null)
                return po.currency.ToStringEx();

            return string.Empty;
        }

        /// <summary>
        /// The target acronym is copied unchanged. It is the currency that both normalised prices
        /// are converted into and the key SummaryInformation uses for the symbol.
        /// </summary>
        static object CalculateNormalisedCurrency(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            errorOccurred = false;

            // Don't multiply by anything which provides straight exchange rate acronym
            var supplyChainInfoObject = associatedAtomicObject as SupplyChainInfoObject;

            return supplyChainInfoObject.associatedPurchaseOptionsObject.exchangeRate.Acronym;
        }
    }
}
