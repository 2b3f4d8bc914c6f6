/*
 * Holds the technical details of a manufacturer component, namely its image, component ID and
 * formatted parametric text, as a three-slot AtomicObject described by the static rendition and
 * validator lists. The second constructor copies those values from a
 * CloudManufacturerComponentObject and then calls CopyCurrentToOriginal, while createdFromCloud
 * and linkedCloudSupplierComponentObjects are left for other code to set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Alnevio.Platform.Core;
using static Alnevio.Platform.Core.AlnevioUIElements;
using Alnevio.Platform.Resources;

using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.ApiServer.SYMENIA.LanteTix;

using ServiceStack.ServiceClient.Web;

namespace Alnevio.Platform.Cloud
{
	/// <summary>
	/// Description of CloudTechnicalInformationObject.
	/// </summary>
	public class CloudTechnicalInformationObject : AtomicObject
	{
		
		#region construction
		public CloudTechnicalInformationObject() : base( dataSourceValidator, dataSourceRendition ) {
			
			AssociatedImage16 = ImageLibrary.manufacturerComponent16;
		}
		
		/// <summary>
		/// Chains to the parameterless constructor first so that the slots exist. ComponentID.Value
		/// throws InvalidOperationException when the source has no ID, so callers must pass a
		/// component whose ID is set.
		/// </summary>
		public CloudTechnicalInformationObject( CloudManufacturerComponentObject cloudManufacturerComponentObject ) : this() {
			
			//Now we'll update the core fields for this cloudTechnicalInformationObject
			this.attributeData[ (int) index.image].current = cloudManufacturerComponentObject.RawImage;
			this.attributeData[ (int) index.component_id ].current = cloudManufacturerComponentObject.ComponentID.Value;
			this.attributeData[ (int) index.parametrics ].current = cloudManufacturerComponentObject.FormattedParametrics;

			// Called only after all three slots are filled.
			this.CopyCurrentToOriginal( );
		}

		internal bool createdFromCloud = false;

		/// <summary>
		/// Starts empty, and nothing in this class adds to it.
		/// </summary>
		internal List< CloudSupplierComponentObject > linkedCloudSupplierComponentObjects = new List< CloudSupplierComponentObject >( );

		#endregion
		
		#region Properties
		/// <summary>
		/// The slot order matches both lists below, whose names carry a ctio_ prefix.
		/// </summary>
		public enum index { image, component_id, parametrics };

		internal long? ComponentID { get { return ( attributeData[ (int) index.component_id].current ).ConvertOrNull< long >( ); } }

		internal string FormattedParametrics { get { return  ( attributeData[ (int) index.parametrics].current ).ToStringEx( ); } }
		
		#endregion
		
		/// <summary>
		/// Two string columns, Name and Value, for the parametric grid; it is declared before
		/// dataSourceRendition so that it is already initialised when that list is built.
		/// </summary>
		internal static AlnevioDataGridViewDescriptor parametricDataDescriptor = new AlnevioDataGridViewDescriptor( new List<string>( new string[] { "Name", "Value" }), new List<Type>( new Type[] { typeof(string), typeof(string) } ), 50, new List<char>( new char[] { '@' }), '\n');
		
		#region DataSourceRendition and DataSourceValidator

		public static readonly List< DataSourceRendition > dataSourceRendition = new List< DataSourceRendition > ( ) {
			new DataSourceRendition( "ctio_Image", "Image", string.Empty, false, 200, 0, E_UIType.AlnevioUIPictureBox, null, "Images" ),
			new DataSourceRendition( "ctio_ComponentID", "Component ID", string.Empty, true, 150, -1 ),
			new DataSourceRendition( "ctio_Parametrics", "Parametric Data", string.Empty, false, 200, 1, E_UIType.AlnevioUIDataGridView, parametricDataDescriptor, "Parametric Data" ),
		};
		
		/// <summary>
		/// The component ID accepts the full long range, from long.MinValue to long.MaxValue.
		/// </summary>
		public static readonly List< DataSourceValidator > dataSourceValidator = new List< DataSourceValidator>( ) {
			new DataSourceValidator( "ctio_Image", typeof( string )  ),
			new DataSourceValidator( "ctio_ComponentID", typeof( long ) , long.MinValue, long.MaxValue ),
			new DataSourceValidator( "ctio_Parametrics", typeof( string )  ),
		};
		#endregion

	}
}
