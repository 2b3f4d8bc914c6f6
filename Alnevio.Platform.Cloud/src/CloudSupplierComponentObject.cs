/*
 * Wraps one supplier offer for a manufacturer component as an AtomicObject. Its attribute slots
 * are laid out by the index enum and by the matching dataSourceRendition and dataSourceValidator
 * lists, which are passed to the base constructor. CreateCloudSupplierComponentObjects turns a
 * supplier-components response into a list of these objects: it fills the identifier, name, part
 * number, authorisation and link slots and keeps the price-break and stock lists by reference.
 * Real-time price and stock text is held in attribute slots and its currency in a plain field.
 * CopyRealTimeDataFrom carries those values, plus the real-time completion flag, over from another
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ServiceStack.ServiceClient.Web;

using Alnevio.Platform.Resources;
using Alnevio.Platform.Core;
using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.LanteTix;

namespace Alnevio.Platform.Cloud
{
	/// <summary>
	/// Description of CloudSupplierComponentObject.
	/// </summary>
	public class CloudSupplierComponentObject : AtomicObject
	{
		
		#region construction
		/// <summary>
		/// Hands the static validator and rendition lists to the base class; as static readonly
		/// fields they are initialised before any instance constructor runs, so the base always
		/// receives populated lists.
		/// </summary>
		public CloudSupplierComponentObject() : base( dataSourceValidator, dataSourceRendition ) {
		        
			AssociatedImage16 = ImageLibrary.supplierComponent16;
		}
		
		/// <summary>
		/// Builds one object per non-null entry of the response, in enumeration order; null entries
		/// are skipped and an empty response yields an empty list. Manufacturer name and part
		/// number, lifecycle status, alias, the real-time slots and the image are not set here.
		/// </summary>
		public static List<CloudSupplierComponentObject> CreateCloudSupplierComponentObjects( GetSupplierComponentsByManufacturerComponentIdsForAltiumResponse supplierComponentsByManufacturerComponentIdResponse ) {

			List<CloudSupplierComponentObject> result = new List<CloudSupplierComponentObject>();

			foreach ( SupplierComponent supplierComponent in supplierComponentsByManufacturerComponentIdResponse  ) {

				if ( supplierComponent != null ) {

					CloudSupplierComponentObject  u = new CloudSupplierComponentObject ();
			
					// The literal slot numbers match the index enum positions: 0
					// manufacturer_component_id, 3 supplier_component_id, 4 supplier_name, 5
					// supplier_part_number and 10 is_authorised.
					u.attributeData[0].current = supplierComponent.ManufacturerComponentId;
					u.attributeData[3].current = supplierComponent.SupplierComponentId;
					u.attributeData[4].current = supplierComponent.SupplierName;
					u.attributeData[5].current = supplierComponent.SupplierPartNumber;
					u.attributeData[10].current = supplierComponent.IsAuthorised;

					// Assigning the lists shares the same list instances with the response entry
					// rather than copying their items.
					u.priceData = supplierComponent.PriceBreaks;
					u.stockData = supplierComponent.StockItems;

					// The same URL fills all three WebLinkObject arguments; slot 7 is
					// datasheet_url and slot 8 is detail_url, which DetailURL later reads back
					// through externalWebpageLink.
					WebLinkObject wlo_ds = new WebLinkObject( supplierComponent.DatasheetUrl, supplierComponent.DatasheetUrl, supplierComponent.DatasheetUrl );
					u.attributeData[7].current = wlo_ds;

					WebLinkObject wlo_dt = new WebLinkObject( supplierComponent.DetailUrl, supplierComponent.DetailUrl, supplierComponent.DetailUrl );
					u.attributeData[8].current = wlo_dt;

					// Runs only after every slot above is set, so the copied state includes all of
					// the loaded values.
					u.CopyCurrentToOriginal();

					result.Add( u );
				}
			}
			
			return result;
		}
		
		/// <summary>
		/// Link back to the owning manufacturer component; the factory does not set it.
		/// </summary>
		internal CloudManufacturerComponentObject parentCloudManufacturerComponentObject;
		
		/// <summary>
		/// Of these two completion flags, only realTimeDataQueryComplete is carried over by
		/// CopyRealTimeDataFrom.
		/// </summary>
		internal bool extendedDataQueryComplete;
		internal bool realTimeDataQueryComplete;
		
		/// <summary>
		/// The argument must not be null. Price and stock go through their setters and so are
		/// written under this instance's lock, while Currency is a plain field assignment.
		/// </summary>
		public void CopyRealTimeDataFrom( CloudSupplierComponentObject existingCloudSupplierComponentObject ) { 
		
			this.realTimeDataQueryComplete = existingCloudSupplierComponentObject.realTimeDataQueryComplete;
				
			this.FormattedRealTimePrice = existingCloudSupplierComponentObject.FormattedRealTimePrice;
			
			this.Currency = existingCloudSupplierComponentObject.Currency;
			
			this.FormattedRealTimeStock = existingCloudSupplierComponentObject.FormattedRealTimeStock;
		}
		
		/// <summary>
		/// Four string columns for the real-time price grid; the stock descriptor below is built
		/// with the same 20, '@' and '\n' arguments.
		/// </summary>
		internal static AlnevioDataGridViewDescriptor realTimePriceDescriptor = new AlnevioDataGridViewDescriptor( new List<string>( new string[] { "Location", "Currency", "Quantity", "Price" } ), new List<Type>( new Type[] { typeof(string), typeof(string), typeof(string), typeof(string) } ), 20, new List<char>( new char[] { '@' }), '\n');
		
		/// <summary>
		/// Maps the stock codes -1, -2 and -3 to display labels; only the stock descriptor receives
		/// this table.
		/// </summary>
		private static readonly Dictionary<string,string> stockKeys = new Dictionary<string, string> {{"-1","Unknown"},{"-2","In Stock"},{"-3","On Order"}};
		internal static AlnevioDataGridViewDescriptor realTimeStockDescriptor = new AlnevioDataGridViewDescriptor( new List<string>( new string[] { "Location", "Stock Available Now", "Lead Time" }), new List<Type>( new Type[] { typeof(string), typeof(string), typeof(string) } ), 20, new List<char>( new char[] { '@' }), '\n', stockKeys);

		#endregion
		
		#region Properties
		/// <summary>
		/// The enum positions line up entry for entry with dataSourceRendition and
		/// dataSourceValidator, 15 each. Adding or reordering a member therefore means changing
		/// both lists and the literal slot numbers in the factory to match.
		/// </summary>
		public enum index { manufacturer_component_id, manufacture_name, manufacture_part_number, supplier_component_id, supplier_name, supplier_part_number, lifecycle_status, datasheet_url, detail_url, alias, is_authorised, real_time_data_supported, real_time_price, real_time_stock, image };

		public long? ManufacturerComponentID { get { return ( attributeData[ (int) index.manufacturer_component_id].current ).ConvertOrNull< long >( ); } }

		public string ManufacturerName { get { return  ( attributeData[ (int) index.manufacture_name].current ).ToStringEx( ); } }

		public string ManufacturerPartNumber { get { return  ( attributeData[ (int) index.manufacture_part_number].current ).ToStringEx( ); } }

		public long? SupplierComponentID { get { return ( attributeData[ (int) index.supplier_component_id].current ).ConvertOrNull< long >( ); } }

		public string SupplierName { get { return  ( attributeData[ (int) index.supplier_name].current ).ToStringEx( ); } }

		public string SupplierPartNumber { get { return  ( attributeData[ (int) index.supplier_part_number].current ).ToStringEx( ); } }
		
		/// <summary>
		/// Reads the link from the detail_url slot, which the factory fills with a WebLinkObject;
		/// an unset slot gives string.Empty rather than null.
		/// </summary>
		public string DetailURL {
			
			get {
			
				if( attributeData[ (int) index.detail_url].current != null ) {
				
					return ( attributeData[ (int) index.detail_url].current as WebLinkObject ).externalWebpageLink;
				}

				return string.Empty;
			}
		}
		
		/// <summary>
		/// The setters for price and stock text lock this instance around the slot write; the
		/// getters read without the lock.
		/// </summary>
		public string FormattedRealTimePrice { get { return  ( attributeData[ (int) index.real_time_price].current ).ToStringEx( ); }
		
			set {
			
				lock( this ) {
				
					attributeData[ (int) index.real_time_price].current = value;
				}
			}
		}
		
		public string FormattedRealTimeStock { get { return  ( attributeData[ (int) index.real_time_stock].current ).ToStringEx( ); }
		
			set {
			
				lock( this ) {
				
					attributeData[ (int) index.real_time_stock].current = value;
				}
			}
		}
		
		private string currency = string.Empty;
		
		/// <summary>
		/// Kept in a field rather than an attribute slot, so it has no rendition or validator
		/// entry.
		/// </summary>
		public string Currency { get { return currency; }
		
			set { currency = value; }
		}

		/// <summary>
		/// IsAuthorised and RealTimeDataSupported store the raw bool? value, and reads convert it
		/// back with ConvertOrNull&lt;bool&gt;.
		/// </summary>
		public bool? IsAuthorised { get { return ( attributeData[ (int) index.is_authorised].current ).ConvertOrNull< bool >( ); }
		
		 	set { attributeData[ (int) index.is_authorised].current = value; }
		}
		
		public bool? RealTimeDataSupported { get { return ( attributeData[ (int) index.real_time_data_supported].current ).ConvertOrNull< bool >( ); }

			set { attributeData[ (int) index.real_time_data_supported].current = value; }
		}
		
		private QuarkObject realTimePriceBaseData = new QuarkObject( );
		private QuarkObject realTimeStockBaseData = new QuarkObject( );

		List<CurrentPriceBreak> priceData;
		/// <summary>
		/// Price breaks and stock items live outside attributeData and have no entry in the
		/// rendition or validator lists.
		/// </summary>
		public  List<CurrentPriceBreak> PriceData { get { return priceData; } set { priceData = value; } }
		
		List<StockItem> stockData;
		public List<StockItem> StockData { get { return stockData; } set { stockData = value; } }
		#endregion
		
		#region Object overrides
		/// <summary>
		/// Joins supplier name and supplier part number with one space; for example, supplier "X"
		/// with part "123" gives "X 123".
		/// </summary>
		public override string SummaryInformation(  ) {
		
			return SupplierName + " " + SupplierPartNumber;
		}
		#endregion

		/// <summary>
		/// Fifteen entries in the same order as the index enum. RealTimePrice and RealTimeStock
		/// pass the descriptors declared above, and static initialisers run in text order, so
		/// moving those descriptors below this list would pass null.
		/// </summary>
		public static readonly List< DataSourceRendition > dataSourceRendition = new List< DataSourceRendition > ( ) {
			
			new DataSourceRendition( "ManufacturerComponentID", "Manufacturer Component ID", string.Empty, true, 150, -1 ),
			new DataSourceRendition( "ManufacturerName", "Manufacturer", string.Empty, false, 200, 1, E_UIType.AlnevioUITextBox, null, "Attributes" ),
			new DataSourceRendition( "ManufacturerPartNumber", "Manufacturer Part Number", string.Empty, false, 200, 2 ),
			
			new DataSourceRendition( "SupplierComponentID", "Supplier Component ID", string.Empty, true, 150, -1 ),
			new DataSourceRendition( "SupplierName", "Supplier", string.Empty, false, 200, 3 ),
			new DataSourceRendition( "SupplierPartNumber", "Supplier Part Number", string.Empty, false, 200, 5 ),
			new DataSourceRendition( "LifecycleStatus", "Lifecycle Status Indicator", string.Empty, true, 200, 6 ),
			new DataSourceRendition( "DatasheetURL", "Datasheet URL", string.Empty, false, 200, 8, E_UIType.AlnevioUILinkLabel ),
			new DataSourceRendition( "DetailURL", "Detail URL", string.Empty, false, 200, 9, E_UIType.AlnevioUILinkLabel ),
			new DataSourceRendition( "Alias", "Alias", string.Empty, true, 200, 4 ),
			new DataSourceRendition( "IsAuthorised", "Is Authorised", string.Empty, false, 200, 10, E_UIType.AlnevioUICheckBox ),
			new DataSourceRendition( "RealTimeDataSupported", "Real Time Data Supported", string.Empty, false, 200, -1, E_UIType.AlnevioUICheckBox ),
			new DataSourceRendition( "RealTimePrice", "Real Time Price", string.Empty, false, 200, 11, E_UIType.AlnevioUIAsyncDataGridView, realTimePriceDescriptor, "Real Time Price" ),
			new DataSourceRendition( "RealTimeStock", "Real Time Stock", string.Empty, false, 200, 12, E_UIType.AlnevioUIAsyncDataGridView, realTimeStockDescriptor, "Real Time Stock" ), 
			new DataSourceRendition( "Image", "Image", string.Empty, false, 200, 0, E_UIType.AlnevioUIPictureBox, null, "Images" )
		};
		
		#region DataSrouceValidators
		/// <summary>
		/// One type entry per slot, in enum order; the two IDs are typed long and the two flags
		/// bool.
		/// </summary>
		public static readonly List< DataSourceValidator > dataSourceValidator = new List< DataSourceValidator>( ) {
			new DataSourceValidator( "ManufacturerComponentID", typeof( long ) , long.MinValue, long.MinValue ),
			new DataSourceValidator( "ManufacturerName", typeof( string )  ),
			new DataSourceValidator( "ManufacturerPartNumber", typeof( string )  ),
			new DataSourceValidator( "SupplierComponentID", typeof( long ) , long.MinValue, long.MinValue ),
			new DataSourceValidator( "SupplierName", typeof( string )  ),
			new DataSourceValidator( "SupplierPartNumber", typeof( string )  ),
			new DataSourceValidator( "LifecycleStatus", typeof( string ) ),
			new DataSourceValidator( "DatasheetURL", typeof( string )  ),
			new DataSourceValidator( "DetailURL", typeof( string )  ),
			new DataSourceValidator( "Alias", typeof( string )  ),
			new DataSourceValidator( "IsAuthorised", typeof( bool )  ),
			new DataSourceValidator( "RealTimeDataSupported", typeof( bool )  ),
			new DataSourceValidator( "RealTimePrice", typeof( string )  ),
			new DataSourceValidator( "RealTimeStock", typeof( string )  ),
			new DataSourceValidator( "Image", typeof( string ) ),
		};
		#endregion
		
		#region Update From Cloud Data Event
		public void UpdateFromCloudDataEvent( object callbackData ) { }
		
		/// <summary>
		/// Delegate field that this class never invokes; it stays null until other code assigns it.
		/// </summary>
		internal Action realTimeCallbackReceivedEvent;
		#endregion
	}
}
