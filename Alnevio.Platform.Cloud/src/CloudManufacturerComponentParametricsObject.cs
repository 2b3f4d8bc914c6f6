/*
 * Builds a read-only view of cloud manufacturer components with one extra text column for each
 * normalised parametric parameter. ConfigureDataSources sets up static rendition and validator
 * lists, hides three base columns, and appends one string column per parameter name, recording
 * each new pair in a static dictionary. Each constructor adds an attribute entry for every
 * recorded pair, so ConfigureDataSources must run before instances are created or they get no
 * parametric columns. CreateCloudManufacturerComponentParametricsObjects copies each source
 * component and fills those columns by matching parameter names to the columns' friendly names.
 * Comparison always reports a match, and the lifecycle column is coloured from a lookup table.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Drawing;
using ServiceStack.Service;
using Alnevio.Platform.Core;
using static Alnevio.Platform.Core.AlnevioUIElements;

namespace Alnevio.Platform.Cloud
{
    /// <summary>
    /// Models a Alnevio cloud item - a component... something you can buy!
    /// </summary>
    public class CloudManufacturerComponentParametricsObject : CloudManufacturerComponentObject
    {
        #region Public Methods
                
        private static int parametricDataSourceCount = 0;

        /// <summary>
        /// Encapsulation of the static dynamically created datasource rendition.
        /// </summary>
        public static List<DataSourceRendition> dynamicDataSourceRendition;

        /// <summary>
        /// Encapsulation of the static dynamically created datasource validators.
        /// </summary>
        internal static List<DataSourceValidator> dynamicDataSourceValidator;

        /// <summary>
        /// Defines a dictionary for mapping data source renditions and validators. - this is dynamically built since it is a combination of static and parametric datasource information
        /// </summary>
        internal static Dictionary<DataSourceRendition, DataSourceValidator> dataSourceRenditionValidatorPair = new Dictionary<DataSourceRendition, DataSourceValidator>();

        /// <summary>
        /// Configures all datasource information for this class.
        /// </summary>
        /// <param name="normalisedParametricParameterNames"></param>
        public static void ConfigureDataSources(List<string> normalisedParametricParameterNames)
        {

            // Both lists are rebuilt on every call from the inherited dataSourceRendition and
            // dataSourceValidator, and the parametric entries below are appended to them.
            CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition = CoreExtensions.CreateNewDataSourceRendition(dataSourceRendition);
            CloudManufacturerComponentParametricsObject.dynamicDataSourceValidator = CoreExtensions.CreateNewDataSourceValidator(dataSourceValidator, true);

            // The part number column is hidden because CombineNameAndPartNumber shows the part
            // number under the manufacturer name. The entry at position 5 is hidden by raw
            // position, not by a named index.
            CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition[(int)CloudManufacturerComponentObject.index.manufacturer_part_number].HideFromView();
            CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition[5].HideFromView();
            CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition[(int)CloudManufacturerComponentObject.index.parametrics].HideFromView();

            // Without this, pairs from an earlier configuration would still be added to new
            // instances alongside the new ones.
            CloudManufacturerComponentParametricsObject.dataSourceRenditionValidatorPair.Clear();

            // New columns continue after the highest existing position, so if the maximum is 12,
            // the first parameter gets 13 and the second 14. Max throws if dataSourceRendition is
            // empty.
            int existingAttributePositions = dataSourceRendition.Max(x => x.defaultAttributePosition);

            // Resetting the counter restarts attribute names at cmco_ParametricParam1 on each
            // call. For example, ["Voltage", "Tolerance"] yields cmco_ParametricParam1 shown as
            // "Voltage" and cmco_ParametricParam2 shown as "Tolerance".
            parametricDataSourceCount = 0;
            foreach (string normalisedName in normalisedParametricParameterNames)
            {
                parametricDataSourceCount++;

                // The friendly name is the raw normalised name, and the conversion method later
                // matches incoming parameter names against it exactly.
                DataSourceRendition newRendition = new DataSourceRendition("cmco_ParametricParam" + parametricDataSourceCount, normalisedName, string.Empty, false, 100, ++existingAttributePositions, default(E_UIType));
                DataSourceValidator newValidator = new DataSourceValidator("cmco_ParametricParam" + parametricDataSourceCount, typeof(string), null, null, string.Empty, false, false, false, false);

                CloudManufacturerComponentParametricsObject.dynamicDataSourceRendition.Add(newRendition);
                CloudManufacturerComponentParametricsObject.dynamicDataSourceValidator.Add(newValidator);

                // Every pair is a new object, so Add never meets a duplicate key. If two input
                // names are equal, two columns share one friendly name, and only one of them
                // receives values during conversion.
                dataSourceRenditionValidatorPair.Add(newRendition, newValidator);
            }
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public CloudManufacturerComponentParametricsObject()
        {
            // Extends this instance with whatever pairs ConfigureDataSources last recorded. The
            // dictionary starts empty, so before configuration no parametric entries are added.
            ExtendDataSources();
            this.allowTextWrap = true;
        }

        /// <summary>
        /// Adds our datasource extensions defined by the renditions and validators above.
        /// </summary>
        void ExtendDataSources()
        {
            foreach (KeyValuePair<DataSourceRendition, DataSourceValidator> drv in dataSourceRenditionValidatorPair)
            {
                this.AddAttributeDataEntry(drv.Value, drv.Key);
            }
        }

        /// <summary>
        /// Runs the base setup first, then adds the lifecycle status attribute to the comparison
        /// list.
        /// </summary>
        public override void ConfigureExtendedProperties()
        {
            base.ConfigureExtendedProperties();

            base.AddAttributeToComparisonAttributeList((int)CloudManufacturerComponentObject.index.lifecycle_status, attributeData[(int)CloudManufacturerComponentObject.index.lifecycle_status]);
        }

        /// <summary>
        /// Specific match colors for Lifecycles.
        /// </summary>
        /// <param name="associatedFieldIndex"></param>
        /// <returns></returns>
        public override Color MatchFieldColour(int associatedFieldIndex)
        {
            // Only the lifecycle field with a non-null LifecyclePK present in
            // lifecycleColourCoding gets a mapped colour. Every other field, a null key or an
            // unknown key falls through to Gray.
            if (associatedFieldIndex == (int)CloudManufacturerComponentObject.index.lifecycle_status)
            {
                if (LifecyclePK != null)
                {
                    if (EnumerationLibrary.lifecycleColourCoding.ContainsKey((long)LifecyclePK))
                        return EnumerationLibrary.lifecycleColourCoding[(long)LifecyclePK];
                }
            }

            return Color.Gray;
        }

        public override Font MatchedFieldFont(int associatedFieldIndex)
        {
            // A new bold font is built on each call, whatever the field index.
            return new Font("Tahoma", 8.25F, FontStyle.Bold);
        }

        /// <summary>
        /// Cloud primary comparison is always a match.
        /// </summary>
        /// <param name="associatedFieldIndex"></param>
        /// <param name="attributeCompareConfigObject"></param>
        /// <returns></returns>
        public override bool ExecuteComparison(int? associatedFieldIndex = null, AttributeSelectConfigObject attributeCompareConfigObject = null)
        {
            // Both arguments are ignored, so every field counts as matched.
            return true;
        }
        #endregion

        #region Conversion
        /// <summary>
        /// Must ensure these objects are only used for 'Read' operations.
        /// </summary>
        /// <param name="cloudManufacturerComponentObjects"></param>
        /// <returns></returns>
        public static List<CloudManufacturerComponentParametricsObject> CreateCloudManufacturerComponentParametricsObjects(List<CloudManufacturerComponentObject> cloudManufacturerComponentObjects)
        {
            List<CloudManufacturerComponentParametricsObject> cloudManufacturerComponentParametricsObjects = new List<CloudManufacturerComponentParametricsObject>();

            foreach (CloudManufacturerComponentObject co in cloudManufacturerComponentObjects)
            {
                CloudManufacturerComponentParametricsObject cloudManufacturerComponentParametricsObject = new CloudManufacturerComponentParametricsObject();

                // Each source is copied into a freshly constructed object that already carries the
                // current parametric columns.
                cloudManufacturerComponentParametricsObject.CopyFrom(co, false, false, false, true);   /*potential memory intensive operation*/

                // The manufacturer name cell now renders through CombineNameAndPartNumber, showing
                // name and part number on two lines.
                cloudManufacturerComponentParametricsObject.attributeData[(int)CloudManufacturerComponentObject.index.manufacturer_name].compositeTransferFunction = new QuarkObject.CompositeTransferFunction(CombineNameAndPartNumber);

                cloudManufacturerComponentParametricsObject.useAsyncImage = co.useAsyncImage;
                // Image update registration happens only when the source uses asynchronous images.
                if (cloudManufacturerComponentParametricsObject.useAsyncImage)
                    WebHostedImageCache.RegisterAtomicObjectWithImageUpdate(cloudManufacturerComponentParametricsObject, cloudManufacturerComponentParametricsObject.ImageURL);

                // The List constructor copies the entries, so later changes to either object's
                // list do not affect the other.
                cloudManufacturerComponentParametricsObject.associatedAltiumVaultComponents = new List<KeyValuePair<string, string>>(co.associatedAltiumVaultComponents);

                cloudManufacturerComponentParametricsObject.associatedPrivateAltiumVaultComponents = new List<KeyValuePair<string, string>>(co.associatedPrivateAltiumVaultComponents);

                // A component with no parametric data keeps its parametric columns unset.
                // Parameters whose names match no configured column are skipped.
                if (co.normalisedParametricParameters != null)
                {
                    foreach (Alnevio.ApiServer.SYMENIA.LanteTix.NormalisedParametricParameter normalisedParametricParameter in co.normalisedParametricParameters)
                    {
                        if (dataSourceRenditionValidatorPair.Keys.Any(x => x.friendlyAttributeName == normalisedParametricParameter.ParameterName))
                        {   
                            DataSourceRendition dsr = dataSourceRenditionValidatorPair.Keys.Where(x => x.friendlyAttributeName == normalisedParametricParameter.ParameterName).First();

                            List<string> valuesWithUnits = new List<string>();

                            // Each value gets the unit appended with no separator. For example,
                            // values ["10", "22"] with unit "k" become "10k, 22k", and an empty
                            // value list gives an empty string.
                            normalisedParametricParameter.ParameterValue.ForEach(x =>
                            {
                                valuesWithUnits.Add(x + normalisedParametricParameter.ParameterUnit);
                            }
                            );

                            cloudManufacturerComponentParametricsObject.attributeData[dsr.attributeName].current = string.Join(", ", valuesWithUnits);
                        }
                    }
                }

                cloudManufacturerComponentParametricsObjects.Add(cloudManufacturerComponentParametricsObject); 
            }

                return cloudManufacturerComponentParametricsObjects;
        }

        /// <summary>
        /// For stipulated non-queryable custom pulldown/text inclusion.
        /// </summary>
        /// <param name="associatedAtomicObject"></param>
        /// <param name="originalNotCurrent"></param>
        /// <returns></returns>
        static object CombineNameAndPartNumber(AtomicObject associatedAtomicObject, bool originalNotCurrent, out bool errorOccurred)
        {
            // The originalNotCurrent flag is ignored and errorOccurred is always false. For
            // example, name "NameA" and part number "PN-1" give "NameA" and "PN-1" separated by
            // Environment.NewLine.
            errorOccurred = false;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(associatedAtomicObject.attributeData[(int)CloudManufacturerComponentObject.index.manufacturer_name].__current);
            sb.Append(Environment.NewLine);
            sb.Append(associatedAtomicObject.attributeData[(int)CloudManufacturerComponentObject.index.manufacturer_part_number].__current);

            return sb.ToString();
        }
        #endregion
    }
}
