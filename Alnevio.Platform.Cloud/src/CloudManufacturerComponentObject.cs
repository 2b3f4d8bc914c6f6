/*
 * Wraps one manufacturer component from the cloud parts service as an AtomicObject whose values
 * live in attributeData slots numbered by the index enum. The rendition list and the validator
 * list both hold 17 entries in the same order as index values 0 to 16, and both are handed to the
 * base constructor. Static factories copy fields from the service DTOs into those slots,
 * optionally fetch or queue the part image, build parametric text, and then call
 * CopyCurrentToOriginal so the loaded values become the baseline. Vault lookups compare stored
 * GUID pairs against the GUIDs returned by delegates that ConfigureDependencies registers; until
 * it is called, those lookups return null.
 */
using Alnevio.ApiServer.SYMENIA.LanteTix;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Every instance shares the static rendition and validator lists. Per-instance state is the
    /// attributeData slots, the two vault association lists, the parametric summary and the
    /// XML-serialised option and parameter lists.
    /// </summary>
    public class CloudManufacturerComponentObject : AtomicObject
    {
        /// <summary>
        /// Shared by all instances and used here only by the requery in
        /// GetFirstAssociatedAltiumContentVaultComponent.
        /// </summary>
        private static CloudAPILibrary apiLibrary = new CloudAPILibrary(false);

        /// <summary>
        /// These stay null until ConfigureDependencies is called, and the ContentVaultGUID and
        /// PrivateVaultGUID properties then return null instead of invoking them.
        /// </summary>
        internal static Func<string> getContentVaultGUID = null;
        internal static Func<string> getPrivateVaultGUID = null;

        /// <summary>
        /// Receives the full set of parameter names that CreateCloudManufacturerComponentObjects
        /// gathered across all created components, once, after every object has been built.
        /// </summary>
        public delegate void ConfigureDataSourcesHandler(List<string> normalisedParametricParameterNames);

        /// <summary>
        /// Takes the rendition-to-validator map by ref, so a handler can replace the whole
        /// dictionary as well as edit it.
        /// </summary>
        public delegate void ConfigureDataSourcesWithInstanceHandler(ref Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair, List<string> normalisedParametricParameterNames);

        #region attribute indices

        /// <summary>
        /// indices of the attributes held in the attribute data
        /// </summary>
        public enum index : int
        {
            /// <summary>
            /// Each value is a slot number in attributeData and matches the position of the same
            /// field in dataSourceRendition and dataSourceValidator.
            /// </summary>
            component_id = 0,
            manufacture_id = 1,
            manufacturer_name = 2,
            manufacturer_part_number = 3,
            part_description = 4,
            alias = 5,
            lifecycle_status = 6,
            datasheet_url = 7,
            component_page_url = 8,
            image_url = 9,
            rohs_compliant = 10,
            /// <summary>
            /// Holds raw bytes when the image is fetched synchronously; CalculateComponentImage
            /// casts this slot to byte[] to turn it into a drawing image.
            /// </summary>
            image = 11,
            /// <summary>
            /// Holds "name@values\n" lines, the format that parametricDataDescriptor splits on '@'
            /// and '\n' to fill a Name/Value grid.
            /// </summary>
            parametrics = 12,
            eval_kit = 13,
            confidence_rating = 14,
            /// <summary>
            /// Holds a List&lt;int&gt; of match type codes, read through the MatchType property.
            /// </summary>
            matched_types = 15,
            categories = 16,
        }

        #endregion

        #region Image Loading Control
            /// <summary>
            /// Off by default. It gates image loading only in CreateManufacturerComponentObject;
            /// CreateCloudManufacturerComponentObject fetches images whether or not it is set.
            /// </summary>
            private static bool loadImage = false;
            /// <summary>
            /// enable control of whether the images should be loaded from the cloud component
            /// </summary>
            public static bool EnableImageLoading
            {
                get
                {
                    return loadImage;
                }
                set
                {
                    loadImage = value;
                }
            }
        #endregion

        #region dynamic data calculation

        /// <summary>
        /// convert the match type list into a CSV list
        /// </summary>
        /// <param name="associatedAtomicObject"></param>
        /// <param name="originalNotCurrent"></param>
        /// <param name="errorOccurred"></param>
        /// <returns></returns>
        private static object CalculateMatchedTypes(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // Objects not derived from this class leave errorOccurred false and get an empty
            // string rather than an error.
            errorOccurred = false;
            if (associatedAtomicObject.GetType().IsTypeDerivedFromType(typeof(CloudManufacturerComponentObject)))
            {
                CloudManufacturerComponentObject componentObject = (CloudManufacturerComponentObject)associatedAtomicObject;
                List<int> excludes = new List<int>();

                //exclude some of the entries by default
                if (componentObject.MatchType.Contains((int)EnumerationLibrary.CloudQueryMatchTypeIndex.Exact_Match))
                {
                    excludes.Add((int)EnumerationLibrary.CloudQueryMatchTypeIndex.Probably_Match);
                    excludes.Add((int)EnumerationLibrary.CloudQueryMatchTypeIndex.Parameter_Match);
                }

                // Except also drops duplicate codes. Each remaining code is used as an index into
                // matchTypeDescriptors, and the descriptions are joined one per line. Reading
                // MatchType stores an empty list in the slot if it was null.
                return string.Join("\n",componentObject.MatchType.Except(excludes).Select(x => EnumerationLibrary.matchTypeDescriptors[x]).ToList());
            }
            return string.Empty;
        }
        /// <summary>
        /// convert the raw image into a drawing-format component image
        /// </summary>
        /// <param name="originalNotCurrent">if set to <c>true</c> [original not current].</param>
        /// <param name="errorOccurred">The error occurred.</param>
        /// <returns></returns>
        private static object CalculateComponentImage(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // Order of preference: bytes already stored in the image slot, then a cached copy
            // keyed by the image URL, then the transparent placeholder. Any exception along the
            // way, such as a failed conversion, falls through to the placeholder.
            errorOccurred = false;
            try
            {
                if (associatedAtomicObject.attributeData[(int)index.image].__current != null)
                {
                    return ((byte[])associatedAtomicObject.attributeData[(int)index.image].__current).ByteArrayToImage();
                }
                else
                {
                    // This path covers objects created with the async image option: the bytes were
                    // never stored, so the cache filled by WebHostedImageCache is the only source.
                    Image cachedImage = WebHostedImageCache.CheckForCachedImage(associatedAtomicObject.attributeData[(int)index.image_url].__current.ToStringEx());
                    if (cachedImage != null)
                    {
                        return cachedImage;
                    }
                }                
            }
            catch
            {
            }
            // Reached when there are no bytes and no cached image, or when the code above threw.
            return ImageLibrary.transparent16;
        }

        #endregion

        #region dependencies

        /// <summary>
        /// Configures the dependencies.
        /// </summary>
        /// <param name="getContentVaultGUIDMethod">ContentVault VaultGUID Function. (Returns the current Content Vault GUID).</param>
        /// <param name="getPrivateVaultGUIDHandler">PrivateVault VaultGUID Function. (Returns the current Private Vault GUID).</param>
        public static void ConfigureDependencies(Func<string> getContentVaultGUIDMethod, Func<string> getPrivateVaultGUIDHandler)
        {
            // Uses +=, so calling this again adds another handler instead of replacing the first.
            // Invoking a multicast Func returns the last handler's result.
            getContentVaultGUID += getContentVaultGUIDMethod;
            getPrivateVaultGUID += getPrivateVaultGUIDHandler;
        }

        #endregion

        #region data rendition

        /// <summary>
        /// FULL data rendition list
        /// </summary>
        internal static AlnevioDataGridViewDescriptor parametricDataDescriptor =
            new AlnevioDataGridViewDescriptor(new List<string>() { "Name", "Value" }, new List<Type>() { typeof(string), typeof(string) }, 50, new List<char>() { '@' }, '\n');

        /// <summary>
        /// The cmco_ names are the keys that pair each rendition with its validator, and
        /// GetImageAttributeName returns one of them. The Image and Match Type entries get their
        /// values from the static transfer functions above, and Parametric Data uses
        /// parametricDataDescriptor to split the stored text.
        /// </summary>
        public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>()
        {
            new DataSourceRendition("cmco_ComponentID","Component ID", string.Empty, true, 150, -1),
            new DataSourceRendition("cmco_ManufactureID","Manufacturer ID", string.Empty, true, 150, -1),
            new DataSourceRendition("cmco_ManufacturerName","Manufacturer", string.Empty, false,200,2),
            new DataSourceRendition("cmco_ManufacturerPartNumber","Manufacturer Part Number", string.Empty, false, 200,1, localNewSubPanelString:"Attributes"),
            new DataSourceRendition("cmco_PartDescription","Description", string.Empty, false, 200,3),
            new DataSourceRendition("cmco_Alias","Manufacturer Aliases", string.Empty, false, 200,-1),
            new DataSourceRendition("cmco_LifecycleStatus","Lifecycle Status Indicator", string.Empty,false,150, 4, localExtendedControlData:EnumerationLibrary.lifecycleEnumVals),
            new DataSourceRendition("cmco_DatasheetURL","Datasheet URL", string.Empty,false, 200, 5, localControlType: AlnevioUIElements.E_UIType.AlnevioUILinkLabel),
            new DataSourceRendition("cmco_ComponentPageURL","Detail URL", string.Empty,false, 200,6, localControlType: AlnevioUIElements.E_UIType.AlnevioUILinkLabel),
            new DataSourceRendition("cmco_ImageURL","Image URL", string.Empty,true, 200, -1, localControlType:AlnevioUIElements.E_UIType.AlnevioUILinkLabel),
            new DataSourceRendition("cmco_RoHSCompliant","RoHS Compliant", string.Empty,false, 200,7, localControlType:AlnevioUIElements.E_UIType.AlnevioUICheckBox),
            new DataSourceRendition("cmco_Image","Image", string.Empty, false, 200,0, localControlType:AlnevioUIElements.E_UIType.AlnevioUIPictureBox,localExtendedControlData:AtomicObject.SubscribeImageUpdates,localNewSubPanelString:"Images", localCompositeTransferFunction:new QuarkObject.CompositeTransferFunction(CloudManufacturerComponentObject.CalculateComponentImage)),
            new DataSourceRendition("cmco_Parametrics","Parametric Data", string.Empty, false, 200, 10, localControlType:AlnevioUIElements.E_UIType.AlnevioUIDataGridView,localExtendedControlData:parametricDataDescriptor, localNewSubPanelString:"Parametric Data"),
            new DataSourceRendition("cmco_IsEvalKit","Evaluation Kit", string.Empty, true, 200, -1, localControlType: AlnevioUIElements.E_UIType.AlnevioUICheckBox),
            new DataSourceRendition("cmco_ConfidenceRating","Confidence", string.Empty, true, 120, 8, localControlType:AlnevioUIElements.E_UIType.AlnevioUIProgressBarEntity, localExtendedControlData:15),
            new DataSourceRendition("cmco_MatchedTypes","Match Type", string.Empty, true, 100,9, localCompositeTransferFunction: new QuarkObject.CompositeTransferFunction(CloudManufacturerComponentObject.CalculateMatchedTypes)),
            new DataSourceRendition("cmco_Categories","Categories", string.Empty, true, 200, -1)
        };

        /// <summary>
        /// Key DataSources for Rendering. Each must have an associated Validation field to ensure the data added is inline with expected types
        /// </summary>
        public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator>()
        {
            new DataSourceValidator("cmco_ComponentID", typeof(long), long.MinValue, long.MaxValue, null, true, true, false, false),
            new DataSourceValidator("cmco_ManufactureID", typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_ManufacturerName",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_ManufacturerPartNumber",typeof(string), null, null , null, true, true, false, false),
            new DataSourceValidator("cmco_PartDescription",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_Alias",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_LifecycleStatus",typeof(Enum), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_DatasheetURL",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_ComponentPageURL",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_ImageURL",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_RoHSCompliant",typeof(bool), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_Image",typeof(string),null,null,null,true,true,false,false),
            new DataSourceValidator("cmco_Parametrics",typeof(string), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_IsEvalKit",typeof(bool), null, null, false, true, true, false, false),
            new DataSourceValidator("cmco_ConfidenceRating",typeof(double), 0, 100f, 0f, true, true, false, false),
            new DataSourceValidator("cmco_MatchedTypes",typeof(Enum), null, null, null, true, true, false, false),
            new DataSourceValidator("cmco_Categories",typeof(string), null, null, null, true, true, false, false)

        };

        #endregion

        #region XML serialization  (not for general entry)

        /// <summary>
        /// All CloudManufacturerComponent have aliases, matches and parametrics (normalised) 
        /// </summary>
        [XmlElement("SupplyChainOptionsObject")]
        public SupplyChainOptionsObject supplyChainOptionsObject;

        /// <summary>
        /// Filled by CreateManufacturerComponentObject with the DTO parameters sorted by name, and
        /// left null when the DTO has none.
        /// </summary>
        [XmlArray("NormalisedParametricParameters"), XmlArrayItem("NormalisedParametricParameter")]
        public List<NormalisedParametricParameter> normalisedParametricParameters;

        [XmlIgnore]
        public bool enableParameterSyncToDesign = false;

        #endregion
        #region associated vault components

        /// <summary>
        /// AltiumLocal Vault Guid, AltiumLocal IDs
        /// </summary>
        [XmlIgnore]
        public List<KeyValuePair<string, string>> associatedAltiumVaultComponents = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// AltiumLocal PRIVATE Vault Guid, AltiumLocal IDs
        /// </summary>
        [XmlIgnore]
       public List<KeyValuePair<string, string>> associatedPrivateAltiumVaultComponents = new List<KeyValuePair<string, string>>();
        #endregion
        /// <summary>
        /// flag to indicate whether the component data has been generated from FromCloud
        /// </summary>
        internal bool createdFromCloud = false;
        /// <summary>
        /// flag to indicate that the images should be loaded asynchronously (which allows quicker loading, but weaker images until a full round has been processed)
        /// </summary>
        internal bool useAsyncImage = false;

        /// <summary>
        /// parametric summary
        /// </summary>
        private StringBuilder paramtericsSummary = new StringBuilder();

        /// <summary>
        /// The setter override passes this icon to the base, but this class's AssociatedImage16
        /// getter returns ComponentImage, so this class never reads the icon back through its own
        /// property.
        /// </summary>
        public CloudManufacturerComponentObject() :
            base(dataSourceValidator, dataSourceRendition)
        {
            this.AssociatedImage16 = ImageLibrary.manufacturerComponent16;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CloudManufacturerComponentObject"/> class.
        /// Reference constructor. Use to generate an object so that it can be used to populate AtomicControls
        /// </summary>
        /// <param name="manufacturerName">Name of the manufacturer.</param>
        /// <param name="manufacturerPartNumber">The manufacturer part number.</param>
        public CloudManufacturerComponentObject(string manufacturerName, string manufacturerPartNumber) :
            this()
        {
            // Only the name and part number are set, which is enough for the object to serve as a
            // reference for populating controls. The other slots keep whatever the base
            // constructor gave them.
            attributeData[(int)CloudManufacturerComponentObject.index.manufacturer_name].current = manufacturerName;
            attributeData[(int)CloudManufacturerComponentObject.index.manufacturer_part_number].current = manufacturerPartNumber;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="CloudManufacturerComponentObject"/> class.
        /// minimal constructor. For mass component generation.
        /// </summary>
        /// <param name="manufacturerComponentID">The manufacturer component ID.</param>
        /// <param name="manufacturerName">Name of the manufacturer.</param>
        /// <param name="manufacturerPartNumber">The manufacturer part number.</param>
        /// <param name="confidenceScore">The confidence score.</param>
        /// <param name="componentMatchTypes">The component match types.</param>
        public CloudManufacturerComponentObject(long manufacturerComponentID, string manufacturerName, string manufacturerPartNumber, int? confidenceScore = null, List<int> componentMatchTypes = null):
            this(manufacturerName, manufacturerPartNumber)
        {
            // The confidence and match type slots are written only when supplied, so omitted
            // arguments leave the base defaults in place instead of storing null.
            attributeData[(int)CloudManufacturerComponentObject.index.component_id].current = manufacturerComponentID;

            if (confidenceScore.HasValue) attributeData[(int)CloudManufacturerComponentObject.index.confidence_rating].current = confidenceScore.Value;
            if (componentMatchTypes != null) attributeData[(int)CloudManufacturerComponentObject.index.matched_types].current = componentMatchTypes;
        }

        #region public accessor

        /// <summary>
        /// Gets or sets the match type array
        /// </summary>
        [XmlArray("MatchTypes"), XmlArrayItem("MatchType")]
        public List<int> MatchType 
        { 
            // Reading this property writes to the slot: a null slot gets an empty list stored
            // through current, and the list is then returned from __current. Callers can therefore
            // Add to the returned list directly.
            get
            {
                if (this.attributeData[(int)index.matched_types].__current == null)
                {
                    this.attributeData[(int)index.matched_types].current = new List<int>();
                }
                return (List<int>)this.attributeData[(int)index.matched_types].__current;
            }
            set
            {
                this.attributeData[(int)index.matched_types].current = value;
            }
        }
        /// <summary>
        /// Gets or sets the categories array
        /// </summary>
        [XmlArray("Categories"), XmlArrayItem("Category")]
        public List<string> Categories
        {
            // Lazily creates the list in the same way as MatchType, so FirstCategory and any
            // reader always get a list rather than null.
            get
            {
                if (this.attributeData[(int)index.categories].__current == null)
                {
                    this.attributeData[(int)index.categories].current = new List<string>();
                }
                return (List<string>)this.attributeData[(int)index.categories].__current;
            }
            set
            {
                this.attributeData[(int)index.categories].current = value;
            }
        }

        #endregion

        #region raw accessed DataSource attributes

        /// <summary>
        /// Gets or sets the associated image16.
        /// Overridden so that we return the component image
        /// </summary>
        /// <value>
        /// The associated image16.
        /// </value>
        [XmlIgnore]
        public override Image AssociatedImage16
        {
            // Returns the component image instead of the value the setter stored. Lists and icons
            // that bind to AssociatedImage16 therefore show the part picture.
            get
            {
                return this.ComponentImage;
            }
            set
            {
                base.AssociatedImage16 = value;
            }
        }
        
        #region _____cmco_DataSource_____

        /// <summary>
        /// Gets the ComponentID (if available)
        /// </summary>
        [XmlIgnore]
        public long? ComponentID
        {
            // Returns null rather than a default when no id can be read.
            // GetFirstAssociatedAltiumContentVaultComponent calls .Value on it during a requery,
            // which throws if it is null.
            get { return (attributeData[(int)index.component_id].current).ConvertOrNull<long>(); }
        }

        /// <summary>
        /// Gets or sets the name of the manufacturer.
        /// </summary>
        /// <value>
        /// The name of the manufacturer.
        /// </value>
        [XmlIgnore]
        public string ManufacturerName
        {
            get
            {
                return attributeData[(int)index.manufacturer_name].current.ToStringEx();
            }
            set
            {
                attributeData[(int)index.manufacturer_name].current = value;
            }
        }

        /// <summary>
        /// Gets ManufacturerPartNumber
        /// </summary>
        [XmlIgnore]
        public string ManufacturerPartNumber
        {
            get
            {
                // Reads __current, while the neighbouring properties read current.
                return attributeData[(int)index.manufacturer_part_number].__current.ToStringEx();
            }
        }

        #region Lifecycle

        /// <summary>
        /// Gets or sets the Lifecycle index
        /// </summary>
        [XmlIgnore]
        public int? LifecyclePK
        {
            get
            {
                // The lifecycle slot holds the service's numeric status id; LifecycleStatus turns
                // that same id into display text.
                return attributeData[(int)index.lifecycle_status].current.ConvertOrNull<int>();
            }
            set
            {
                attributeData[(int)CloudManufacturerComponentObject.index.lifecycle_status].current = value;
            }
        }

        /// <summary>
        /// Gets the Lifecycle Status
        /// </summary>
        [XmlIgnore]
        public string LifecycleStatus
        {
            get
            {
                // The id is read as a long and looked up in lifecycleEnumVals. When no id is
                // present the result is an empty string rather than null.
                long? result = attributeData[(int)index.lifecycle_status].current.ConvertOrNull<long>();
                
                if (result.HasValue)
                {
                    return EnumerationLibrary.lifecycleEnumVals.enumerationObjectList.GetEnumValueFromKey(result.Value, true, true);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the formatted parametrics.
        /// </summary>
        /// <value>
        /// The formatted parametrics.
        /// </value>
        [XmlIgnore]
        public string FormattedParametrics
        {
            get
            {
                return attributeData[(int)index.parametrics].current.ToStringEx();
            }
        }

        /// <summary>
        /// Gets the details.
        /// </summary>
        /// <value>
        /// The details.
        /// </value>
        [XmlIgnore]
        public string Description
        {
            get
            {
                return attributeData[(int)index.part_description].current.ToStringEx();
            }
        }

        /// <summary>
        /// Gets the paramtrics summary.
        /// </summary>
        /// <value>
        /// The paramterics summary.
        /// </value>
        [XmlIgnore]
        public string ParamtericsSummary
        {
            get
            {
                // Has the form "Name: values; " repeated for each parameter, for example "Voltage:
                // 3.3V, 5V; ". It is empty for objects not built by
                // CreateManufacturerComponentObject, because only that factory appends to it.
                return paramtericsSummary.ToStringEx();
            }
        }

        /// <summary>
        /// Gets the datasheet URL.
        /// </summary>
        /// <value>
        /// The datasheet URL.
        /// </value>
        [XmlIgnore]
        public string DatasheetURL
        {
            get
            {
                return attributeData[(int)index.datasheet_url].current.ToStringEx();
            }
        }

        /// <summary>
        /// Gets the component page URL.
        /// </summary>
        /// <value>
        /// The component page URL.
        /// </value>
        [XmlIgnore]
        public string ComponentPageURL
        {
            get
            {
                return attributeData[(int)index.component_page_url].current.ToStringEx();
            }
        }

        /// <summary>
        /// Gets the image URL.
        /// </summary>
        /// <value>
        /// The image URL.
        /// </value>
        [XmlIgnore]
        public string ImageURL
        {
            get
            {
                return attributeData[(int)index.image_url].current.ToStringEx();
            }
        }

        /// <summary>
        /// Gets the component image.
        /// </summary>
        /// <value>
        /// The component image.
        /// </value>
        [XmlIgnore]
        public Image ComponentImage
        {
            // Direct cast of the image slot's current value to Image.
            get { return (Image)attributeData[(int)index.image].current; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is evaluation kit.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is evaluation kit; otherwise, <c>false</c>.
        /// </value>
        [XmlIgnore]
        public bool? IsEvaluationKit
        {
            get
            {
                // Starts as false in both factories; only CreateManufacturerComponentObject can
                // turn it true, from the parametric data.
                return attributeData[(int)index.eval_kit].current.ConvertOrNull<bool>();
            }
        }
        /// <summary>
        /// Gets or sets the confidence rating
        /// </summary>
        [XmlIgnore]
        public double? ConfidenceRating
        {
            get { return attributeData[(int)index.confidence_rating].current.ConvertOrNull<double>(); } 
            set { attributeData[(int)index.confidence_rating].current = value; }
        }

        /// <summary>
        /// Gets the first category.
        /// </summary>
        /// <value>
        /// The first category.
        /// </value>
        [XmlIgnore]
        public string FirstCategory
        {
            get
            {
                // Goes through Categories, which creates and stores an empty list when the slot is
                // null, so this returns an empty string instead of throwing.
                if (Categories.Count > 0)
                {
                    return Categories.First();
                }
                return String.Empty;
            }
        }

        #endregion
        #region hidden in ui

        /// <summary>
        /// Gets the raw image.
        /// </summary>
        /// <value>
        /// The raw image.
        /// </value>
        internal byte[] RawImage
        {
            get
            {
                // The cast fails when the slot holds something other than a byte array, and the
                // catch then returns null. A null slot also yields null.
                try
                {
                    return (byte[])attributeData[(int)index.image].current;
                }
                catch
                {
                }
                return null;
            }
        }

        #endregion
        #endregion

        #region convenience

        private string ContentVaultGUID
        {
            get
            {
                // Returns null instead of invoking an unset delegate, which is what lets the vault
                // lookups skip their loops before configuration.
                if (getContentVaultGUID == null) return null;
                return getContentVaultGUID();
            }
        }

        private string PrivateVaultGUID
        {
            get
            {
                // Returns null in the same way when no private vault handler has been registered.
                if (getPrivateVaultGUID == null) return null;
                return getPrivateVaultGUID();
            }
        }

        #region associated vault

        /// <summary>
        /// returns the first Altium Vault component, based on the current Private Vault ID
        /// </summary>
        /// <returns></returns>
        public string GetFirstAssociatedAltiumPrivateVaultComponent()
        {
            // Returns the item id of the first stored pair whose GUID equals the current private
            // vault GUID. It returns null if none matches or no private vault is configured.
            if (PrivateVaultGUID != null)
            {
                foreach (var item in associatedPrivateAltiumVaultComponents)
                {
                    if (item.Key == PrivateVaultGUID)
                    {
                        return item.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// returns the first Altium Vault component, based on the current Content Vault ID
        /// </summary>
        /// <returns></returns>
        public string GetFirstAssociatedAltiumContentVaultComponent(bool requeryIfMultiple = false)
        {
            if (ContentVaultGUID != null)
            {
                // The single & evaluates both sides. A requery happens only when more than one
                // association exists and the caller asks for it, and it needs a non-null
                // ComponentID.
                if (associatedAltiumVaultComponents.Count > 1 & requeryIfMultiple)
                {
                    //this item has multiple component instances - this is likely a conversion issue (we only want to use one)
                    var requeryResult = apiLibrary.GetAltiumVaultAltiumIDFromAlnevioID(this.ComponentID.Value);

                    // If the service returns nothing, the existing associations stay as they were.
                    // Otherwise they collapse to one pair: the current content vault GUID with the
                    // first returned id.
                    if (requeryResult.Count > 0)
                    {
                        associatedAltiumVaultComponents.Clear();
                        associatedAltiumVaultComponents.Add(new KeyValuePair<string, string>(ContentVaultGUID, requeryResult.First()));
                    }
                }


                // Pairs recorded under other vault GUIDs are skipped, so an object linked only to
                // a different content vault yields null.
                foreach (var item in associatedAltiumVaultComponents)
                {
                    if (item.Key == ContentVaultGUID)
                    {
                        return item.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gets the altium vault component exists image.
        /// </summary>
        /// <returns></returns>
        public Image GetAltiumVaultComponentExistsImage()
        {
            // Private associations take priority over public ones, and neither list is filtered by
            // the current vault GUID. The transparent image means no association of either kind.
            Image result = ImageLibrary.transparent16;

            if (associatedPrivateAltiumVaultComponents.Count > 0)
            {
                result = ImageLibrary.altiumPrivateComponent16;
            }
            else if (associatedAltiumVaultComponents.Count > 0)
            {
                result = ImageLibrary.altiumComponent16;
            }

            return result;
        }

        /// <summary>
        /// Adds the associated altium vault component.
        /// </summary>
        public void AddAssociatedAltiumVaultComponent(string vaultGUID, string vaultItemGUID)
        {
            // Appends without a duplicate check, so the same pair added twice is stored twice; the
            // lookups return the first match.
            associatedAltiumVaultComponents.Add(new KeyValuePair<string, string>(vaultGUID, vaultItemGUID));
        }

        /// <summary>
        /// Adds the associated altium private vault component.
        /// </summary>
        public void AddAssociatedAltiumPrivateVaultComponent(string vaultGUID, string vaultItemGUID)
        {
            // Appends without checking for duplicates, like the public variant.
            associatedPrivateAltiumVaultComponents.Add(new KeyValuePair<string, string>(vaultGUID, vaultItemGUID));
        }


        #endregion
        #endregion

        #region static methods

        /// <summary>
        /// Creates the cloud manufacturer component objects.
        /// </summary>
        /// <param name="manufacturerComponents">The manufacturer components.</param>
        /// <param name="allNormalisedParametricParameterNames">All normalised parametric parameter names.</param>
        /// <returns></returns>
        internal static List<CloudManufacturerComponentObject> CreateCloudManufacturerComponentObjects(List<AltiumManufacturerComponent> manufacturerComponents,
            List<string> allNormalisedParametricParameterNames = null,
            List<long> manufacturerComponentIDs = null, string vaultGUID = null, string privateVaultGUID = null, ConfigureDataSourcesHandler configureDataSourcesHandler = null, bool useAsyncImageCache = false)
        {
            // A null name list is replaced so that each component's AddUnique calls have a list to
            // fill; the caller's own list is filled in place when one is given.
            List<CloudManufacturerComponentObject> resultsObjects = new List<CloudManufacturerComponentObject>();
            if (allNormalisedParametricParameterNames == null)
            {
                allNormalisedParametricParameterNames = new List<string>();
            }

            // A null component list produces an empty result, but the data source handler below is
            // still called.
            if (manufacturerComponents != null)
            {
                if (manufacturerComponentIDs != null)
                {
                    // With an id filter, the output follows the order of the ids. Ids with no
                    // matching DTO are skipped, and a repeated id produces a second object because
                    // Find returns the first match each time.
                    foreach (var manufacturerComponentID in manufacturerComponentIDs)
                    {
                        AltiumManufacturerComponent rawComponent = manufacturerComponents.Find(x => x.ManufacturerComponentId == manufacturerComponentID);
                        if (rawComponent != null)
                        {
                            resultsObjects.Add(CreateManufacturerComponentObject(rawComponent, allNormalisedParametricParameterNames, vaultGUID, privateVaultGUID, useAsyncImageCache));
                        }
                    }
                }
                else
                {
                    foreach (var rawComponent in manufacturerComponents)
                    {
                        resultsObjects.Add(CreateManufacturerComponentObject(rawComponent, allNormalisedParametricParameterNames, vaultGUID, privateVaultGUID, useAsyncImageCache));
                    }
                }
            }

            // Runs once, after every object has added its parameter names, so the handler sees the
            // combined set.
            if (configureDataSourcesHandler != null)
            {
                configureDataSourcesHandler(allNormalisedParametricParameterNames);
            }

            return resultsObjects;
        }

        /// <summary>
        /// Creates the manufacturer component object.
        /// </summary>
        /// <param name="manufacturerComponent">The manufacturer component.</param>
        /// <returns></returns>
        private static CloudManufacturerComponentObject CreateManufacturerComponentObject(AltiumManufacturerComponent manufacturerComponent, List<string> allNormalisedParametricParameterNames, string vaultGUID = null, string privateVaultGUID = null, bool useAsyncImageCache = false)
        {
            // Data is written into current, and CopyCurrentToOriginal at the end makes it the
            // baseline.
            CloudManufacturerComponentObject result = new CloudManufacturerComponentObject();

            //if a Vault Guid is provided, then build associated links
            if (vaultGUID != null)
            {
                // Public links are recorded only when a content vault GUID is supplied, and ids
                // also present in the private list are removed first. For example, public {A, B}
                // and private {B} give public A and, if a private GUID is supplied, private B.
                if (manufacturerComponent.AltiumIds != null)
                {
                    List<string> ids = manufacturerComponent.AltiumIds.ToList();

                    if (manufacturerComponent.AltiumPrivateIds != null)
                    {
                        ids = ids.Except(manufacturerComponent.AltiumPrivateIds).ToList();
                    }
                    ids.ForEach(x => result.AddAssociatedAltiumVaultComponent(vaultGUID, x));
                }
            }

            // Private links need their own GUID. Without it, ids in the private list are dropped
            // entirely, because the public branch has already excluded them.
            if (privateVaultGUID != null)
            {
                if (manufacturerComponent.AltiumPrivateIds != null)
                {
                    manufacturerComponent.AltiumPrivateIds.ForEach(x => result.AddAssociatedAltiumPrivateVaultComponent(privateVaultGUID, x));
                }
            }


            // Direct copies from the DTO into the slots defined by the index enum.
            result.attributeData[(int)index.component_id].current = manufacturerComponent.ManufacturerComponentId;
            result.attributeData[(int)index.manufacturer_name].current = manufacturerComponent.ManufacturerName;
            result.attributeData[(int)index.manufacturer_part_number].current = manufacturerComponent.ManufacturerPartNumber;
            result.attributeData[(int)index.part_description].current = manufacturerComponent.Description;
            result.attributeData[(int)index.lifecycle_status].current = manufacturerComponent.LifeCycleStatusId;
            result.attributeData[(int)index.rohs_compliant].current = manufacturerComponent.RoHSCompliant;
            result.attributeData[(int)index.component_page_url].current = manufacturerComponent.ManufacturerPartURL;
            result.attributeData[(int)index.image_url].current = manufacturerComponent.ManufacturerPartImageURL;

            if (manufacturerComponent.Categories != null)
            {
                // Copies the categories into a new list so this object does not share the DTO's
                // list.
                result.attributeData[(int)index.categories].current = new List<string>(manufacturerComponent.Categories);
            }

            //image is now handled differently
            result.useAsyncImage = useAsyncImageCache;

            // Needs both an image URL and the static loading switch. Otherwise the image slot
            // stays empty and CalculateComponentImage falls back to the cache or the placeholder.
            if (manufacturerComponent.ManufacturerPartImageURL != null && CloudManufacturerComponentObject.loadImage)
            {
                if (useAsyncImageCache)
                {
                    // The object is registered under its ImageURL before the download starts, so
                    // the cache can match the loaded image back to this object. GetImageKey
                    // returns the same URL.
                    WebHostedImageCache.RegisterAtomicObjectWithImageUpdate(result, result.ImageURL);
                    Task.Factory.StartNew(() => //load the image from the cache (or get it from the data
                        {
                            WebHostedImageCache.LoadImageFromURLAsync(manufacturerComponent.ManufacturerPartImageURL);
                        });
                }
                else
                {
                    // Synchronous path: blocks until the proxy-aware request returns. A null
                    // response leaves the image slot unset, and otherwise the raw bytes are
                    // stored.
                    WebResponse response = WebClientProxy.ExecuteRequestOnProxyAwareWebRequest(manufacturerComponent.ManufacturerPartImageURL);

                    if (response != null)
                    {
                        MemoryStream memoryStream = new MemoryStream();
                        response.GetResponseStream().CopyTo(memoryStream);
                        response.Close();
                        result.attributeData[(int)CloudManufacturerComponentObject.index.image].current = memoryStream.ToArray();
                    }
                }
            }

            // Defaults to false; the parametric loop below can set it to true.
            result.attributeData[(int)index.eval_kit].current = false;

            // Only the first datasheet URL is kept; any others are ignored.
            if (manufacturerComponent.DatasheetURLs != null && manufacturerComponent.DatasheetURLs.Count > 0)
            {
                result.attributeData[(int)index.datasheet_url].current = manufacturerComponent.DatasheetURLs.First();
            }

            if (manufacturerComponent.ManufacturerNameAlias != null)
            {
                // Aliases are joined with ", ". A null alias list stores an empty string, so the
                // slot is never left unset.
                result.attributeData[(int)index.alias].current = string.Join(", ", manufacturerComponent.ManufacturerNameAlias);
            }
            else
            {
                result.attributeData[(int)index.alias].current = string.Empty;
            }

            // Runs only when there is at least one parameter. Otherwise
            // normalisedParametricParameters stays null and the parametrics slot keeps its base
            // default.
            if(manufacturerComponent.NormalisedParametricParameter != null && manufacturerComponent.NormalisedParametricParameter.Count>0)
            {
                var parameterAndValues = new System.Text.StringBuilder();
                // Sorting by name fixes the order of the grid rows, the summary and the names
                // added to the shared list.
                result.normalisedParametricParameters = manufacturerComponent.NormalisedParametricParameter.OrderBy(x => x.ParameterName).ToList();
                foreach (var normalisedParametricParameter in result.normalisedParametricParameters)
                {
                    // AddUnique lets every component add to one shared list and still leaves each
                    // parameter name in it once.
                    allNormalisedParametricParameterNames.AddUnique(normalisedParametricParameter.ParameterName);
                    var valuesWithUnits = new List<string>();
                    // The unit is appended with no separator: value 10 with unit "k" becomes
                    // "10k".
                    normalisedParametricParameter.ParameterValue.ForEach(x => valuesWithUnits.Add(x + normalisedParametricParameter.ParameterUnit));

                    //for the tooltip
                    parameterAndValues.Append(string.Format("{0}@{1}\n", normalisedParametricParameter.ParameterName, string.Join(", ", valuesWithUnits)));
                    //for our overall summary
                    result.paramtericsSummary.Append(string.Format("{0}: {1}; ", normalisedParametricParameter.ParameterName, string.Join(", ", valuesWithUnits)));

                    //add the result of the eval kit parameter to the object here
                    if (normalisedParametricParameter.ParameterName.ToLower() == "evaluation kit")
                    {
                        // The parameter name and its values are compared in lower case. Any value
                        // of "yes" on a parameter named "evaluation kit" sets the flag; other
                        // values leave it false.
                        if (normalisedParametricParameter.ParameterValue.Any(x => x.ToLower() == "yes")) result.attributeData[(int)index.eval_kit].current = true;
                    }
                }

                result.attributeData[(int)CloudManufacturerComponentObject.index.parametrics].current = parameterAndValues.ToString();
            }

            //update the original values as we have completed the creation
            result.CopyCurrentToOriginal();
            // Set after CopyCurrentToOriginal, so the flag marks an object whose baseline came
            // from the cloud data.
            result.createdFromCloud = true;

            return result;
        }


        /// <summary>
        /// Creates the cloud manufacturer component object.
        /// </summary>
        /// <param name="manufacturerComponent">The manufacturer component.</param>
        /// <returns></returns>
        internal static CloudManufacturerComponentObject CreateCloudManufacturerComponentObject(ManufacturerComponent manufacturerComponent, bool useAsyncImageCache = false)
        {
            // Builds an object from the other DTO type with fewer fields than
            // CreateManufacturerComponentObject: no RoHS, categories, parametrics or vault links.
            // It fetches an image even when EnableImageLoading is off.
            CloudManufacturerComponentObject resultObject = new CloudManufacturerComponentObject();

            resultObject.useAsyncImage = useAsyncImageCache; 

            // A null DTO returns a blank object whose createdFromCloud stays false and whose
            // baseline is never copied.
            if (manufacturerComponent != null && manufacturerComponent != null)
            {
                resultObject.attributeData[(int)index.component_id].current = manufacturerComponent.ManufacturerComponentId;
                resultObject.attributeData[(int)index.manufacturer_name].current = manufacturerComponent.ManufacturerName;
                resultObject.attributeData[(int)index.manufacturer_part_number].current = manufacturerComponent.ManufacturerPartNumber;
                resultObject.attributeData[(int)index.part_description].current = manufacturerComponent.Description;
                resultObject.attributeData[(int)index.lifecycle_status].current = manufacturerComponent.LifeCycleStatusId;
                resultObject.attributeData[(int)index.component_page_url].current = manufacturerComponent.ManufacturerPartURL;
                resultObject.attributeData[(int)index.image_url].current = manufacturerComponent.ManufacturerPartImageURL;

                if (manufacturerComponent.ManufacturerPartImageURL != null)
                {
                    if (useAsyncImageCache)
                    {
                        // Same registration and background load as the other factory, keyed by the
                        // object's ImageURL.
                        WebHostedImageCache.RegisterAtomicObjectWithImageUpdate(resultObject, resultObject.ImageURL);
                        Task.Factory.StartNew(() => //load the image from the cache (or get it from the data
                        {
                            WebHostedImageCache.LoadImageFromURLAsync(manufacturerComponent.ManufacturerPartImageURL);
                        });
                    }
                    else
                    {
                        // Uses WebRequest directly with no proxy helper and no catch, so a failed
                        // request throws out of this factory to its caller.
                        WebResponse response = WebRequest.Create(manufacturerComponent.ManufacturerPartImageURL).GetResponse();
                        MemoryStream memoryStream = new MemoryStream();
                        response.GetResponseStream().CopyTo(memoryStream);
                        response.Close();
                        resultObject.attributeData[(int)CloudManufacturerComponentObject.index.image].current = memoryStream.ToArray();
                    }
                }
                // Always false here, since this DTO path does not read parametric data.
                resultObject.attributeData[(int)index.eval_kit].current = false;

                if (manufacturerComponent.DatasheetURLs != null && manufacturerComponent.DatasheetURLs.Count > 0)
                {
                    resultObject.attributeData[(int)index.datasheet_url].current = manufacturerComponent.DatasheetURLs.First();
                }

                if (manufacturerComponent.ManufacturerNameAlias != null)
                {
                    // Same alias joining as the other factory, with an empty string when the DTO
                    // has no aliases.
                    resultObject.attributeData[(int)index.alias].current = string.Join(", ", manufacturerComponent.ManufacturerNameAlias);
                }
                else
                {
                    resultObject.attributeData[(int)index.alias].current = string.Empty;
                }
                //update the original values as we have completed the creation
                resultObject.CopyCurrentToOriginal();
                // The baseline is copied and the flag set only inside the non-null branch.
                resultObject.createdFromCloud = true;
            }

            return resultObject;
        }
        
        #endregion
        #region overrides

        /// <summary>
        /// Returns the rendition key of the Image URL entry, naming the attribute that holds the
        /// URL the image cache is keyed on.
        /// </summary>
        public override string GetImageAttributeName()
        {
            return "cmco_ImageURL";
        }

        public override string GetImageKey()
        {
            // Matches the URL the factories pass to RegisterAtomicObjectWithImageUpdate, so cache
            // updates can be matched back to this object.
            return this.ImageURL;
        }

        public override Image GetImageData()
        {
            return this.ComponentImage;
        }

        public override byte[] GetRawImageData()
        {
            // Null when no image bytes were stored, for example when the image was queued for
            // async loading instead of downloaded.
            return this.RawImage;
        }

        public override string SummaryInformation()
        {
            // Joins the manufacturer name and part number with one space; either part may be
            // empty.
            return this.ManufacturerName + " " + this.ManufacturerPartNumber;
        }

        #endregion
    }
}
