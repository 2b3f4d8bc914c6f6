/*
 * Builds a lifecycle-indicator record from a manufacturer components lifecycle response, holding a
 * manufacturer name, a part number and a date-ordered history of indicator values. The factory
 * copies each response point that has both a date and a value into a SortedDictionary keyed by
 * date, and stores it in the history slot. The three fields live in the base attributeData,
 * indexed by the index enum, whose order matches the rendition and validator lists handed to the
 * base constructor.
 */
using System;
using System.Collections.Generic;
using Alnevio.Platform.Core;
using Alnevio.Platform.Resources;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.Platform.Cloud
{
    public class CloudLifecycleIndicatorObject : AtomicObject
    {
        /// <summary>
        /// Only LifecycleHistory is filled here, and only when the response's model list is
        /// non-null; the name and part number are not set by this method.
        /// </summary>
        internal static CloudLifecycleIndicatorObject CreateCloudLifecycleIndicatorObjects(FindManufacturerComponentsLifecycleIndicatorsByIDResponse manufacturerComponentsLifecycleIndicatorsByIDResponse)
        {
            CloudLifecycleIndicatorObject result = new CloudLifecycleIndicatorObject();
            // Makes sure at most one soft exception is reported per call, however many points
            // fail.
            bool catchAllFails = false;
            if (manufacturerComponentsLifecycleIndicatorsByIDResponse.ManufacturerComponentsLifecycleIndicatorModels != null)
            {
                // The dictionary keeps points in ascending date order, one value per date.
                SortedDictionary<DateTime, float> manufacturerLifecycleIndicatorModels = new SortedDictionary<DateTime, float>();

                foreach (ManufacturerComponentsLifecycleIndicatorModel mclim in manufacturerComponentsLifecycleIndicatorsByIDResponse.ManufacturerComponentsLifecycleIndicatorModels)
                {
                    // A point lacking either a date or a value is skipped silently.
                    if (mclim.ModifiedDate.HasValue)
                    {
                        if (mclim.IndicatorValue.HasValue)
                        {
                            try
                            {
                                // Add throws on a repeated date, so the first value seen for that
                                // date is kept; for example, dates D1, D2, D1 leave two entries,
                                // with the first D1 value.
                                manufacturerLifecycleIndicatorModels.Add(mclim.ModifiedDate.Value, mclim.IndicatorValue.Value);
                            }
                            catch (Exception ex)
                            {
                                // After the first failure is reported, later failing points are
                                // dropped without any report.
                                if (!catchAllFails)
                                {
                                    ExceptionData exceptionData = new ExceptionData();
                                    exceptionData.exceptionCode = ExceptionCode.EXCEPTION_LIFECYCLE_HISTORY_POINT;
                                    exceptionData.associatedException = ex;

                                    string data =
                                        "Modified Date: " + mclim.ModifiedDate.ToStringEx() + Environment.NewLine +
                                        "Indicator Value: " + mclim.IndicatorValue.Value + Environment.NewLine +
                                        "Manufacturer Component ID: " + mclim.ManufacturerComponentID.ToString();

                                    exceptionData.associatedValue = data;
                                    ExceptionHandler.ReportSoftException(exceptionData);
                                    catchAllFails = true;
                                }
                            }
                        }
                    }
                }

                // Assigned even when no point qualified, leaving an empty history rather than an
                // unset one.
                result.LifecycleHistory = manufacturerLifecycleIndicatorModels;
            }

            return result;
        }

        #region Field Descriptors
        /// <summary>
        /// The numeric values 0, 1 and 2 are used as attributeData positions, so the enum order
        /// must stay aligned with both descriptor lists.
        /// </summary>
        public enum index : int
        {
            manufacturer_name,
            manufacturer_part_number,
            lifecycle_history
        }
        

		/// <summary>
		/// The trailing integers 0 to 2 follow the enum order; the history entry is shown through a
		/// combo box fed by the short lifecycle enumeration values.
		/// </summary>
		public static readonly List<DataSourceRendition> dataSourceRendition = new List<DataSourceRendition>
		{
            new DataSourceRendition("ManufacturerName", "Manufacturer", string.Empty, true, 200, 0),
            new DataSourceRendition("ManufacturerPartNumber", "Manufacturer Part Number", string.Empty, true, 200, 1),
            new DataSourceRendition("LifecycleStatusIndicator", "Lifecycle Status Indicator", string.Empty, false, 200, 2, Alnevio.Platform.Core.AlnevioUIElements.E_UIType.AlnevioUIComboBox, EnumerationLibrary.shortLifecycleEnumVals, "Lifecycle Status History")
		};
        
		/// <summary>
		/// The history entry's declared type matches the cast in LifecycleHistory, so a different
		/// stored type would make that getter throw.
		/// </summary>
		public static readonly List<DataSourceValidator> dataSourceValidator = new List<DataSourceValidator> 
		{ 
            new DataSourceValidator("ManufacturerName", typeof(string)),
            new DataSourceValidator("ManufacturerPartNumber", typeof(string)),
            new DataSourceValidator("LifecycleStatusIndicator", typeof(SortedDictionary<DateTime, float>))
		};

        public CloudLifecycleIndicatorObject()
            : base(dataSourceValidator, dataSourceRendition)
        {
            this.AssociatedImage16 = ImageLibrary.attributesDisplay16;
        }


        #endregion

        #region Data
        internal string ManufacturerName
        {
            get { return attributeData[(int)index.manufacturer_name].current.ToStringEx(); }
            set { attributeData[(int)index.manufacturer_name].current = value; }
        }

        internal string ManufacturerPartNumber
        {
            get { return attributeData[(int)index.manufacturer_part_number].current.ToStringEx(); }
            set { attributeData[(int)index.manufacturer_part_number].current = value; }
        }

        internal SortedDictionary<DateTime, float> LifecycleHistory
        {
            // A direct cast: a null slot yields null, while any other stored type throws
            // InvalidCastException.
            get { return (SortedDictionary<DateTime, float>)attributeData[(int)index.lifecycle_history].current; }
            set { attributeData[(int)index.lifecycle_history].current = value; }
        }
        #endregion
    }
}
