/*
 * Turns supplier component records from a cloud query into display rows of price and stock. It
 * builds one row per stock location with that location's prices, or a single row when a supplier
 * reports no stock data. CreateCloudPriceAvailabilityObjects builds each row from the supplier's
 * identity fields, converts its prices to one currency, sorts them into six fixed breaks by
 * minimum quantity, and then fills empty higher breaks from lower ones. DetectLowestPriceObjects
 * then sets per-break cheapest flags over a whole list, and ExecuteComparison reads those flags
 * for the break attributes registered in ConfigureExtendedProperties. Static column, validator and
 * stock-code tables describe the fifteen attributes to the base class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;

namespace Alnevio.Platform.Cloud
{
  public class CloudPriceAvailabilityObject : AtomicObject
  {
    private string currency = string.Empty;

    /// <summary>
    /// Set only by the constructor that takes a supplier component; it stays null when the
    /// parameterless constructor is used.
    /// </summary>
    public CloudSupplierComponentObject associatedCloudSupplierComponentObject;
    internal bool extendedDataQueryComplete;
    internal bool realTimeDataQueryComplete;

    /// <summary>
    /// Positions of each attribute in attributeData, in the same order as the rendition and
    /// validator lists. The six price breaks must stay last and contiguous, because flag positions
    /// are computed as the attribute index minus price_break_1 (9), which gives 0 to 5.
    /// </summary>
    public enum index {
      manufacturer_component_id = 0,
      manufacture_name,
      manufacture_part_number,
      supplier_component_id,
      supplier_name,
      supplier_part_number,
      is_authorised,
      stock_location,
      stock_quantity,
      price_break_1,
      price_break_10,
      price_break_50,
      price_break_100,
      price_break_1000,
      price_break_10000
    }

    /// <summary>
    /// Negative stock quantities act as status codes rather than counts. This table gives the label
    /// for each code and is passed as extended control data to the Stock column, and the two colour
    /// tables below use the same three keys.
    /// </summary>
    public static readonly Dictionary<int, string> stockKeys = new Dictionary<int, string>() {
      {-1, "Unknown"},
      {-2, "In Stock"},
      {-3, "On Order"}
    };

    public static readonly Dictionary<int, Color> stockColours = new Dictionary<int, Color>() {
      {-1, Color.Red},
      {-2, Color.Black},
      {-3, Color.Red}
    };
    /// <summary>
    /// HTML colour names for each stock code. The In Stock code maps to an empty string, while the
    /// other two map to red, as in stockColours.
    /// </summary>
    public static readonly Dictionary<int, string> stockColoursHTML = new Dictionary<int, string>() {
      {-1, "red"},
      {-2, ""},
      {-3, "red"}
    };

    /// <summary>
    /// Entries follow the index enum's order, as do those in dataSourceValidator, so a new
    /// attribute needs a matching place in all three.
    /// </summary>
    public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>()  {    // input for auto generation of column details in Shared Platform
        new DataSourceRendition("cpao_ManufacturerComponentID", "Manufacturer Component ID", string.Empty, true, 150, -1),
        new DataSourceRendition("cpao_ManufacturerName", "Manufacturer", string.Empty, true, 200, -1),
        new DataSourceRendition("cpao_ManufacturerPartNumber", "Manufacturer Part Number", string.Empty, true, 200, -1),
        new DataSourceRendition("cpao_SupplierComponentID", "Supplier Component ID", string.Empty, true, 150, -1),
        new DataSourceRendition("cpao_SupplierName", "Supplier", string.Empty, false, 200, 1, AlnevioUIElements.E_UIType.AlnevioUIComboBox, localNewSubPanelString: "Attributes", localExtendedControlData: EnumerationLibrary.cloudSupplierEnumVals),
        new DataSourceRendition("cpao_SupplierPartNumber", "Part Number", string.Empty, false, 200, 2),
        new DataSourceRendition("cpao_IsAuthorised", "Auth", string.Empty, false, 80, 3, AlnevioUIElements.E_UIType.AlnevioUICheckBox),
        new DataSourceRendition("cpao_StockLocation", "Location", string.Empty, false, 100, 4),
        new DataSourceRendition("cpao_StockQuantity", "Stock", string.Empty, false, 100, 5, localExtendedControlData: stockKeys),
        new DataSourceRendition("cpao_PriceBreak1", "1", string.Empty, false, 80, 6),
        new DataSourceRendition("cpao_PriceBreak10", "10", string.Empty, false, 80, 7),
        new DataSourceRendition("cpao_PriceBreak50", "50", string.Empty, false, 80, 8),
        new DataSourceRendition("cpao_PriceBreak100", "100", string.Empty, false, 80, 9),
        new DataSourceRendition("cpao_PriceBreak1000", "1000", string.Empty, false, 80, 10),
        new DataSourceRendition("cpao_PriceBreak10000", "10000", string.Empty, false, 80, 11),
      };

    public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>() {
        new DataSourceValidator("cpao_ManufacturerComponentID", typeof(Int64), Int64.MinValue, Int64.MinValue),
        new DataSourceValidator("cpao_ManufacturerName", typeof(String)),
        new DataSourceValidator("cpao_ManufacturerPartNumber", typeof(String)),
        new DataSourceValidator("cpao_SupplierComponentID", typeof(Int64), Int64.MinValue, Int64.MinValue),
        new DataSourceValidator("cpao_SupplierName", typeof(Enum)),
        new DataSourceValidator("cpao_SupplierPartNumber", typeof(String)),
        new DataSourceValidator("cpao_IsAuthorised", typeof(bool)),
        new DataSourceValidator("cpao_StockLocation", typeof(String)),
        new DataSourceValidator("cpao_StockQuantity", typeof(String)),
        new DataSourceValidator("cpao_PriceBreak1", typeof(String)),
        new DataSourceValidator("cpao_PriceBreak10", typeof(String)),
        new DataSourceValidator("cpao_PriceBreak50", typeof(String)),
        new DataSourceValidator("cpao_PriceBreak100", typeof(String)),
        new DataSourceValidator("cpao_PriceBreak1000", typeof(String)),
        new DataSourceValidator("cpao_PriceBreak10000", typeof(String)),
      };

    /// <summary>
    /// Hands both static tables to the base class; this constructor itself fills no attribute
    /// values.
    /// </summary>
    public CloudPriceAvailabilityObject()
      : base(dataSourceValidator, dataSourceRendition) {
      AssociatedImage16 = ImageLibrary.supplierComponent16;
    }

    /// <summary>
    /// Copies the seven identity attributes, from manufacturer ID through the authorised flag, out
    /// of the supplier component. Location, quantity and the six price breaks are left for
    /// CreateCloudPriceAvailabilityObjects to set.
    /// </summary>
    public CloudPriceAvailabilityObject(CloudSupplierComponentObject cloudSupplierComponentObject)
      : this() {
      associatedCloudSupplierComponentObject = cloudSupplierComponentObject;
      attributeData[(int)index.manufacturer_component_id].current = cloudSupplierComponentObject.ManufacturerComponentID;
      attributeData[(int)index.manufacture_name].current = cloudSupplierComponentObject.ManufacturerName;
      attributeData[(int)index.manufacture_part_number].current = cloudSupplierComponentObject.ManufacturerPartNumber;
      attributeData[(int)index.supplier_component_id].current = cloudSupplierComponentObject.SupplierComponentID;
      attributeData[(int)index.supplier_name].current = cloudSupplierComponentObject.SupplierName;
      attributeData[(int)index.supplier_part_number].current = cloudSupplierComponentObject.SupplierPartNumber;
      attributeData[(int)index.is_authorised].current = cloudSupplierComponentObject.IsAuthorised;
    }

    /// <summary>
    /// Read-only views over the copied identity attributes; SupplierName and SupplierPartNumber are
    /// also the sort keys used when rows are returned.
    /// </summary>
    public string ManufacturerName { get { return attributeData[(int)index.manufacture_name].current.ToStringEx(); } }
    public string ManufacturerPartNumber { get { return attributeData[(int)index.manufacture_part_number].current.ToStringEx(); } }
    public long? SupplierComponentID { get { return attributeData[(int)index.supplier_component_id].current.ConvertOrNull<Int64>(); } }
    public string SupplierName { get { return attributeData[(int)index.supplier_name].current.ToStringEx(); } }
    public string SupplierPartNumber { get { return attributeData[(int)index.supplier_part_number].current.ToStringEx(); } }
    public bool? IsAuthorised { get { return attributeData[(int)index.is_authorised].current.ConvertOrNull<bool>(); } }
    /// <summary>
    /// The price-break setters write straight into attributeData. That means SetPriceBreak and
    /// PropagateToEmptyBreaks change exactly what CheckForLowestPriceBreak later unboxes as
    /// decimal.
    /// </summary>
    public decimal? PriceBreak1 { get { return attributeData[(int)index.price_break_1].current.ConvertOrNull<decimal>(); } set { attributeData[(int)index.price_break_1].current = value; } }
    public decimal? PriceBreak10 { get { return attributeData[(int)index.price_break_10].current.ConvertOrNull<decimal>(); } set { attributeData[(int)index.price_break_10].current = value; } }
    internal decimal? PriceBreak50 { get { return attributeData[(int)index.price_break_50].current.ConvertOrNull<decimal>(); } set { attributeData[(int)index.price_break_50].current = value; } }
    public decimal? PriceBreak100 { get { return attributeData[(int)index.price_break_100].current.ConvertOrNull<decimal>(); } set { attributeData[(int)index.price_break_100].current = value; } }
    public decimal? PriceBreak1000 { get { return attributeData[(int)index.price_break_1000].current.ConvertOrNull<decimal>(); } set { attributeData[(int)index.price_break_1000].current = value; } }
    public decimal? PriceBreak10000 { get { return attributeData[(int)index.price_break_10000].current.ConvertOrNull<decimal>(); } set { attributeData[(int)index.price_break_10000].current = value; } }

    /// <summary>
    /// One flag per price break, from position 0 for PriceBreak1 to 5 for PriceBreak10000. The
    /// count must equal the number of break attributes, since ExecuteComparison and
    /// SetLowestPriceBreakFlag index the list by attribute index minus price_break_1.
    /// </summary>
    internal List<bool> isLowestPrice = new List<bool>() { false, false, false, false, false, false };

    /// <summary>
    /// Write-only: assigning it sets all six flags at once, which DetectLowestPriceObjects uses to
    /// clear stale results before recalculating.
    /// </summary>
    internal bool IsLowestPrice {
      set { for (int i = 0; i < isLowestPrice.Count; i++) isLowestPrice[i] = value; }
    }

    /// <summary>
    /// Registers each of the six price-break attributes under its own index, the same indexes that
    /// ExecuteComparison turns back into flag positions.
    /// </summary>
    public override void ConfigureExtendedProperties() {
      base.ConfigureExtendedProperties();
      AddAttributeToComparisonAttributeList((int)CloudPriceAvailabilityObject.index.price_break_1, attributeData[(int)CloudPriceAvailabilityObject.index.price_break_1]);
      AddAttributeToComparisonAttributeList((int)CloudPriceAvailabilityObject.index.price_break_10, attributeData[(int)CloudPriceAvailabilityObject.index.price_break_10]);
      AddAttributeToComparisonAttributeList((int)CloudPriceAvailabilityObject.index.price_break_50, attributeData[(int)CloudPriceAvailabilityObject.index.price_break_50]);
      AddAttributeToComparisonAttributeList((int)CloudPriceAvailabilityObject.index.price_break_100, attributeData[(int)CloudPriceAvailabilityObject.index.price_break_100]);
      AddAttributeToComparisonAttributeList((int)CloudPriceAvailabilityObject.index.price_break_1000, attributeData[(int)CloudPriceAvailabilityObject.index.price_break_1000]);
      AddAttributeToComparisonAttributeList((int)CloudPriceAvailabilityObject.index.price_break_10000, attributeData[(int)CloudPriceAvailabilityObject.index.price_break_10000]);
    }

    /// <summary>
    /// Returns the flag cached by the last DetectLowestPriceObjects run rather than comparing
    /// anything, and ignores the config argument. The index must be a price-break index:
    /// price_break_100 (12) minus 9 reads isLowestPrice[3]. A null index throws when Value is read,
    /// and a non-price attribute index gives a negative position, which also throws.
    /// </summary>
    public override bool ExecuteComparison(int? associatedFieldIndex = null, AttributeSelectConfigObject attributeCompareConfigObject = null) {
      return isLowestPrice[associatedFieldIndex.Value - (int)index.price_break_1];
    }

    /// <summary>
    /// Returns the rows ordered by supplier name, then part number. Suppliers with neither stock
    /// data nor price data contribute no row, and each price is converted to normalisedCurrency as
    /// it is placed into a break.
    /// </summary>
    public static List<CloudPriceAvailabilityObject> CreateCloudPriceAvailabilityObjects(List<CloudSupplierComponentObject> cloudSupplierComponentObjects, string normalisedCurrency) {
      List<CloudPriceAvailabilityObject> cloudPriceAvailabilityObjects = new List<CloudPriceAvailabilityObject>();
      // Suppliers without StockData add one row carrying all their prices.
      foreach (CloudSupplierComponentObject ccso in cloudSupplierComponentObjects) {
        // if stockData exists, this indicates the supplier does vary their stock level by location, and give prices specific to each location
        // if stockData does not exist, the supplier has the same stock level for every location, with the same prices
        if (ccso.StockData != null && ccso.StockData.Count > 0) {
          // Each location gets its own row, holding that location's name and quantity, before its
          // prices are looked up.
          foreach (StockItem si in ccso.StockData) {
            CloudPriceAvailabilityObject ccoo = new CloudPriceAvailabilityObject(ccso);
            ccoo.attributeData[(int)index.stock_location].current = si.LocationName;
            // Convert.ToInt32 throws when the quantity can't be converted to an int, which stops
            // the whole build.
            ccoo.attributeData[(int)index.stock_quantity].current = Convert.ToInt32(si.Quantity);
            // If a supplier has stock data but no price data at all, none of its locations produce
            // a row.
            if (ccso.PriceData != null && ccso.PriceData.Count > 0) {
              bool isPriceMatch = false;
              foreach (CurrentPriceBreak cpb in ccso.PriceData) {
                // Prices are matched to the location by exact name, and every matching entry goes
                // through SetPriceBreak, so one location can fill several breaks.
                if (cpb.LocationName == si.LocationName) {
                  isPriceMatch = true;
                  ccoo.SetPriceBreak(cpb, normalisedCurrency);
                }
              }
              // A location with no matching price entry is dropped, so the list can hold fewer
              // rows than the supplier has locations.
              if (isPriceMatch) {
                // some cloud suppliers only provide some breaks, so need to fill missing data in with previous
                ccoo.PropagateToEmptyBreaks();
                cloudPriceAvailabilityObjects.Add(ccoo);
              }
            }
          }
        } else if (ccso.PriceData != null && ccso.PriceData.Count > 0) {
          // This row gets no location or quantity, and every price entry is applied whatever its
          // location name.
          CloudPriceAvailabilityObject ccoo = new CloudPriceAvailabilityObject(ccso);
          foreach (CurrentPriceBreak cpb in ccso.PriceData) {
            ccoo.SetPriceBreak(cpb, normalisedCurrency);
          }
          ccoo.PropagateToEmptyBreaks();
          cloudPriceAvailabilityObjects.Add(ccoo);
        }
      }
      // LINQ's OrderBy is stable, so rows with equal name and part number, such as one supplier's
      // locations, keep the order in which they were built.
      return cloudPriceAvailabilityObjects.OrderBy(x => x.SupplierName).ThenBy(x => x.SupplierPartNumber).ToList();
    }

    /// <summary>
    /// Works in two passes: the first finds the minimum of each break across the whole list, and
    /// the second flags every row equal to that minimum, so tied rows are all flagged. For example,
    /// breaks of 0.50, 0.40 and 0.40 give a minimum of 0.40, flagging the second and third rows. A
    /// break that no row holds keeps decimal.MaxValue, and no row is flagged for it.
    /// </summary>
    public static void DetectLowestPriceObjects(List<CloudPriceAvailabilityObject> cloudPriceAvailabilityObjects) {
      // Clearing first matters, because SetLowestPriceBreakFlag only ever sets flags to true.
      cloudPriceAvailabilityObjects.ForEach(x => x.IsLowestPrice = false);
      // Holds one running minimum per break, seeded with decimal.MaxValue so that any smaller
      // price replaces it.
      List<decimal> prevLowestPriceBreaks = new List<decimal>() { decimal.MaxValue, decimal.MaxValue, decimal.MaxValue, decimal.MaxValue, decimal.MaxValue, decimal.MaxValue };
      foreach (CloudPriceAvailabilityObject cloudPriceAvailabilityObject in cloudPriceAvailabilityObjects) {
        for (int attributeIndex = (int)CloudPriceAvailabilityObject.index.price_break_1; attributeIndex <= (int)CloudPriceAvailabilityObject.index.price_break_10000; attributeIndex++) {
          CloudPriceAvailabilityObject.CheckForLowestPriceBreak(cloudPriceAvailabilityObject, attributeIndex, prevLowestPriceBreaks);
        }
      }
      foreach(CloudPriceAvailabilityObject cloudPriceAvailabilityObject in cloudPriceAvailabilityObjects) {
        for (int attributeIndex = (int)CloudPriceAvailabilityObject.index.price_break_1; attributeIndex <= (int)CloudPriceAvailabilityObject.index.price_break_10000; attributeIndex++) {
          CloudPriceAvailabilityObject.SetLowestPriceBreakFlag(cloudPriceAvailabilityObject, attributeIndex, prevLowestPriceBreaks);
        }
      }
    }

    /// <summary>
    /// Updates the running minimum for one break. The attribute value is unboxed directly as
    /// decimal, so it must hold a decimal, which is what the price-break setters store.
    /// </summary>
    private static void CheckForLowestPriceBreak(CloudPriceAvailabilityObject cloudPriceAvailabilityObject, int objectIndex, List<decimal> prevLowestPriceBreaks) {
      int adjustedIndex = objectIndex - (int)CloudPriceAvailabilityObject.index.price_break_1;
      // if the supplier has no price break, value will be null so can't compare
      if (cloudPriceAvailabilityObject.attributeData[objectIndex].current != null) {
        decimal thisPriceBreak = (decimal)cloudPriceAvailabilityObject.attributeData[objectIndex].current;

        // store the 'min' price break if we are the first, or we are lower than a previous break
        if (thisPriceBreak < prevLowestPriceBreaks[adjustedIndex]) prevLowestPriceBreaks[adjustedIndex] = thisPriceBreak;
      }
    }

    /// <summary>
    /// Flags this row's break when its price equals the minimum found in the first pass; null
    /// breaks are never flagged.
    /// </summary>
    private static void SetLowestPriceBreakFlag(CloudPriceAvailabilityObject cloudPriceAvailabilityObject, int objectIndex, List<decimal> prevLowestPriceBreaks) {
      int adjustedIndex = objectIndex - (int)CloudPriceAvailabilityObject.index.price_break_1;
      if (cloudPriceAvailabilityObject.attributeData[objectIndex].current != null) {
        if ((decimal)cloudPriceAvailabilityObject.attributeData[objectIndex].current == prevLowestPriceBreaks[adjustedIndex]) {
          cloudPriceAvailabilityObject.isLowestPrice[adjustedIndex] = true;
        }
      }
    }

    /// <summary>
    /// The price, converted to the normalised currency, goes into the highest break not above its MinQuantity. For
    /// example, 25 goes to PriceBreak10, 250 to PriceBreak100 and 20000 to PriceBreak10000. If two prices fall in the
    /// same break, the later one overwrites the earlier.
    /// </summary>
    private void SetPriceBreak(CurrentPriceBreak cpb, string normalisedCurrency) {
      // The converted price is stored without checks, so if ApplyExchangeRate returns null, the
      // break is cleared.
      decimal? price = SupplyChainLibrary.ApplyExchangeRate(cpb.UnitPrice, cpb.CurrencyName, normalisedCurrency);
      // A MinQuantity of zero or below also lands in PriceBreak1, along with anything under 10.
      if (cpb.MinQuantity < 10) PriceBreak1 = price;
      else if (cpb.MinQuantity < 50) PriceBreak10 = price;
      else if (cpb.MinQuantity < 100) PriceBreak50 = price;
      else if (cpb.MinQuantity < 1000) PriceBreak100 = price;
      else if (cpb.MinQuantity < 10000) PriceBreak1000 = price;
      else PriceBreak10000 = price;
    }

    /// <summary>
    /// Fills each empty break from the one below it, working upwards from the lowest, so a value
    /// carries across several gaps: a lone PriceBreak1 of 0.50 fills all five higher breaks with
    /// 0.50. Nothing flows downwards, so if only PriceBreak100 is set, PriceBreak1, PriceBreak10
    /// and PriceBreak50 stay empty. The steps must run in this order for a value to cross more than
    /// one gap.
    /// </summary>
    private void PropagateToEmptyBreaks() {
      if (PriceBreak1.HasValue) {
        if (!PriceBreak10.HasValue) PriceBreak10 = PriceBreak1.Value;
      }

      if (PriceBreak10.HasValue) {
        if (!PriceBreak50.HasValue) PriceBreak50 = PriceBreak10.Value;
      }

      if (PriceBreak50.HasValue) {
        if (!PriceBreak100.HasValue) PriceBreak100 = PriceBreak50.Value;
      }

      if (PriceBreak100.HasValue) {
        if (!PriceBreak1000.HasValue) PriceBreak1000 = PriceBreak100.Value;
      }

      if (PriceBreak1000.HasValue) {
        if (!PriceBreak10000.HasValue) PriceBreak10000 = PriceBreak1000.Value;
      }
    }
  }
}
