/*
 * Builds, for one supplier component, a price history keyed by minimum purchase quantity. Each
 * quantity maps to a date-sorted series of unit prices. The creation method gathers price break
 * start and end points from the response, adds a closing point at the current time carrying each
 * quantity's latest price, and then fills gaps longer than a month with monthly points up to
 * today. The result is stored in an attribute slot of the AtomicObject base, which reads its
 * column layout and value types from the two static lists.
 */
using System;
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using System.Reflection;
using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.ApiServer.SYMENIA.LanteTix;

namespace Alnevio.Platform.Cloud
{  
   public class CloudHistoricalSupplierComponentObject : AtomicObject
   {
      /// <summary>
      /// The static validator and rendition lists are passed to the base class, which uses them to
      /// lay out the attribute slots that the properties below read by index.
      /// </summary>
      public CloudHistoricalSupplierComponentObject()
         : base(dataSourceValidator, dataSourceRendition)
      { AssociatedImage16 = ImageLibrary.attributesDisplay16; }

      /// <summary>
      /// Each value is the position of an attribute slot. The same integers are used in the
      /// rendition entries and in the property accessors, so reordering this enum changes which
      /// slot every property reads.
      /// </summary>
      public enum index { supplier_name, supplier_part_number, historical_price }
      /// <summary>
      /// SupplierName and SupplierPartNumber render as text boxes. HistoricalPrice renders as a
      /// tree view, which matches its nested dictionary type.
      /// </summary>
      public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>{
         new DataSourceRendition("SupplierName","Supplier", String.Empty, true, 200, (int)(index.supplier_name), E_UIType.AlnevioUITextBox),
         new DataSourceRendition("SupplierPartNumber","Supplier Part Number", String.Empty, true, 200, (int)(index.supplier_part_number), E_UIType.AlnevioUITextBox),
         new DataSourceRendition("HistoricalPrice","Historical Pricing", String.Empty, false, 200, (int)(index.historical_price), E_UIType.PropertiesTreeViewNew, null, "Historical Pricing", null, null, false),
      };

      #region DataSource Validator
      public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>{
         new DataSourceValidator("SupplierName",typeof(string)),
         new DataSourceValidator("SupplierPartNumber",typeof(string)),
         new DataSourceValidator("HistoricalPrice",typeof(Dictionary<Int32, SortedDictionary<DateTime, decimal>>)),
      };
      #endregion

      #region Constructor
      internal static CloudHistoricalSupplierComponentObject CreateCloudHistoricalSupplierComponentObjects(GetHistoricalPriceForSupplierComponentByIdResponse historicalPriceForSupplierComponentByIdResponse)
      {
         ProgramFlowTrace.MethodEntry(MethodInfo.GetCurrentMethod().Name);

         Dictionary<Int32, SortedDictionary<DateTime, decimal>> purcahseQuantityPriceBreaksOverTime = new Dictionary<Int32, SortedDictionary<DateTime, decimal>>();
         // The result object is created before the try block, so it is returned even when the
         // response is null or processing fails.
         CloudHistoricalSupplierComponentObject returnHistoricalSupplierComponentObject = new CloudHistoricalSupplierComponentObject();

         try
         {
            if (historicalPriceForSupplierComponentByIdResponse != null)
            {
               // These two helpers are keyed by minimum quantity and always get keys together.
               // They track the latest date seen and the price at that date. Every key they hold
               // also has a timeline in the main dictionary, so the indexing later on cannot miss.
               Dictionary<Int32, DateTime> purchaseQuantityEndTimes = new Dictionary<Int32, DateTime>();
               // Initialized all data to initial value to assist with the later calculations
               Dictionary<Int32, decimal?> purchaseQuantityEndPrices = new Dictionary<Int32, decimal?>();

               // Setting up the purchase quantity -->> price by date dictionary 
               foreach(var historicalPriceItem in historicalPriceForSupplierComponentByIdResponse)
               {
                  if (historicalPriceItem.PriceBreaks != null)
                  {
                     foreach (var historicalPriceBreak in historicalPriceItem.PriceBreaks)
                     {
                        // If any of the main properties are empty, then the price break indication is skipped
                        if (historicalPriceBreak.MinQuantity != null && historicalPriceBreak.StartDate != null && historicalPriceBreak.UnitPrice != null)
                        {
                           if (!purcahseQuantityPriceBreaksOverTime.ContainsKey(historicalPriceBreak.MinQuantity.Value))
                              purcahseQuantityPriceBreaksOverTime.Add(historicalPriceBreak.MinQuantity.Value, new SortedDictionary<DateTime, decimal>());

                           // Populate the temporary end date / price dictionaries
                           if (!purchaseQuantityEndTimes.ContainsKey(historicalPriceBreak.MinQuantity.Value))
                           {
                              purchaseQuantityEndTimes.Add(historicalPriceBreak.MinQuantity.Value, DateTime.MinValue);
                              purchaseQuantityEndPrices.Add(historicalPriceBreak.MinQuantity.Value, null);
                           }

                           // If two breaks share a start date, the first one seen sets the price
                           // and the later one is ignored.
                           if (!purcahseQuantityPriceBreaksOverTime[historicalPriceBreak.MinQuantity.Value].ContainsKey(historicalPriceBreak.StartDate.Value))
                              purcahseQuantityPriceBreaksOverTime[historicalPriceBreak.MinQuantity.Value].Add(historicalPriceBreak.StartDate.Value, historicalPriceBreak.UnitPrice.Value);

                           // The comparison is strict, so the latest price moves only on a
                           // strictly later date. Because every tracked date starts at
                           // DateTime.MinValue, the first real start date always replaces it.
                           if (historicalPriceBreak.StartDate.Value > purchaseQuantityEndTimes[historicalPriceBreak.MinQuantity.Value])
                           {
                              purchaseQuantityEndTimes[historicalPriceBreak.MinQuantity.Value] = historicalPriceBreak.StartDate.Value;
                              purchaseQuantityEndPrices[historicalPriceBreak.MinQuantity.Value] = historicalPriceBreak.UnitPrice.Value;
                           }

                           // An end date adds a second point carrying the same unit price, which
                           // closes that break's span on the timeline.
                           if (historicalPriceBreak.EndDate != null)
                           {
                              if (!purcahseQuantityPriceBreaksOverTime[historicalPriceBreak.MinQuantity.Value].ContainsKey(historicalPriceBreak.EndDate.Value))
                                 purcahseQuantityPriceBreaksOverTime[historicalPriceBreak.MinQuantity.Value].Add(historicalPriceBreak.EndDate.Value, historicalPriceBreak.UnitPrice.Value);

                              if (historicalPriceBreak.EndDate.Value > purchaseQuantityEndTimes[historicalPriceBreak.MinQuantity.Value])
                              {
                                 purchaseQuantityEndTimes[historicalPriceBreak.MinQuantity.Value] = historicalPriceBreak.EndDate.Value;
                                 purchaseQuantityEndPrices[historicalPriceBreak.MinQuantity.Value] = historicalPriceBreak.UnitPrice.Value;
                              }
                           }
                        }
                     }
                  }
               }

               // The latest date is now known and this is added for each the price breaks that were not ended
               DateTime theEnd = DateTime.Now;
               foreach(var purchaseQuantityEndPrice in purchaseQuantityEndPrices)
               {
                  // The latest price stays null only if every date seen for that quantity equals
                  // DateTime.MinValue. Such quantities get no closing point.
                  if (purchaseQuantityEndPrice.Value != null)
                  {
                  // The closing point is added at the current time even when an end date lies in
                  // the future, so a timeline can hold points after now.
                  if (!purcahseQuantityPriceBreaksOverTime[purchaseQuantityEndPrice.Key].ContainsKey(theEnd))
                     purcahseQuantityPriceBreaksOverTime[purchaseQuantityEndPrice.Key].Add(theEnd, purchaseQuantityEndPrice.Value.Value);
                  }
               }

               // Gaps of more than one month are filled with monthly values, up to today
               foreach(var pairedPartNumberData in purcahseQuantityPriceBreaksOverTime)
               {
                  Nullable<DateTime> lastTimeStampValue = null;
                  // The loop walks a copy because it adds keys to the original SortedDictionary,
                  // and changing a collection while enumerating it throws
                  // InvalidOperationException.
                  foreach (var priceOverTime in new SortedDictionary<DateTime, decimal>(pairedPartNumberData.Value))
                  {
                     if (lastTimeStampValue == null)
                        lastTimeStampValue = priceOverTime.Key;

                     // Each filler point steps one month from the previous one with AddMonths and
                     // takes the price of the next real point, not the earlier one. For example, a
                     // single break with price 1.5 that started 3.5 months ago has start and now
                     // points. Filling adds start plus 1, 2 and 3 months, each at 1.5, then stops
                     // because start plus 4 months is later than now.
                     while (priceOverTime.Key > lastTimeStampValue.Value.AddMonths(1) && lastTimeStampValue.Value < DateTime.Today)
                     {
                        lastTimeStampValue = lastTimeStampValue.Value.AddMonths(1);
                        if (!purcahseQuantityPriceBreaksOverTime[pairedPartNumberData.Key].ContainsKey(lastTimeStampValue.Value))
                           purcahseQuantityPriceBreaksOverTime[pairedPartNumberData.Key].Add(lastTimeStampValue.Value, priceOverTime.Value);
                     }
                  }// foreach statement
               }// foreach statement
            }// if statement
         }
         catch (Exception e)
         {
            // A failure is reported as a soft exception and is not rethrown. Whatever was built
            // before the failure is still assigned and returned.
            ExceptionHandler.ReportSoftException(new ExceptionData() { exceptionCode = ExceptionCode.EXCEPTION_CREATING_HISTORICAL_SUPPLIER_COMPONENT_OBJECTS, associatedException = e });
         }

         returnHistoricalSupplierComponentObject.HistoricalPrice = purcahseQuantityPriceBreaksOverTime;

         ProgramFlowTrace.MethodExit();
         return (returnHistoricalSupplierComponentObject);
      }
      #endregion
            
      #region Data Source Items
      /// <summary>
      /// Name and PartNumber read and write the attribute slots at their enum positions.
      /// </summary>
      public string Name { get { return (attributeData[(int)index.supplier_name].current.ToStringEx()); } set { attributeData[(int)index.supplier_name].current = value; } }
      public string PartNumber { get { return (attributeData[(int)index.supplier_part_number].current.ToStringEx()); } set { attributeData[(int)index.supplier_part_number].current = value; } }
      /// <summary>
      /// The cast assumes the slot holds the dictionary type declared in the validator list.
      /// </summary>
      public Dictionary<Int32, SortedDictionary<DateTime, decimal>> HistoricalPrice { get { return ((Dictionary<Int32, SortedDictionary<DateTime, decimal>>)attributeData[(int)index.historical_price].current); } set { attributeData[(int)index.historical_price].current = value; } }
      #endregion
   }
}
