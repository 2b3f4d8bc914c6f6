/*
 * Request and response types for paging through the lifecycle indicator records of one
 * manufacturer component. The request names the component and a Start/Limit window. The response
 * returns a total match count, a result code and the page of indicator models. The route and the
 * ApiMethod name use the same identifier string.
 */
using ServiceStack.ServiceHost;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [Route("/C05EF45D-D9D9-4305-8091-6F9AC069FA86", Summary = "FindManufacturerComponentsLifecycleIndicatorsByIDRequest", Notes = "Find Manufacturer Components Lifecycle Indicators By ID.", Verbs = "GET, POST")]
    [ApiMethod(Name = "C05EF45D-D9D9-4305-8091-6F9AC069FA86", Description = "FindManufacturerComponentsLifecycleIndicatorsByIDRequest")]

    [Api(Description = "Find Manufacturer Components Lifecycle Indicators By ID.")]
    
    public class FindManufacturerComponentsLifecycleIndicatorsByIDRequest:IReturn<FindManufacturerComponentsLifecycleIndicatorsByIDResponse>
    {
        #region  Required

        [Description("Id of manufacturer component.")]
        [Category("Required")]
        public long ManufacturerComponentId { get; set; }
        #endregion

        #region  Optional

        /// <summary>
        /// DefaultValue attributes only document defaults for metadata and assign nothing, so an
        /// unset Start is 0 by the C# default.
        /// </summary>
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        [Category("Optional")]
        public int Start { get; set; }

        /// <summary>
        /// Nothing here clamps Limit to the documented range or applies the documented 20, so an
        /// unset Limit is 0.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100].")]
        [DefaultValue(20)]
        public int Limit { get; set; }
        #endregion
    }

    public class FindManufacturerComponentsLifecycleIndicatorsByIDResponse
    {
        public FindManufacturerComponentsLifecycleIndicatorsByIDResponse()
        {
            // The list starts empty, so callers can iterate or add to it without a null check
            // unless a null is assigned later.
            ManufacturerComponentsLifecycleIndicatorModels = new List<ManufacturerComponentsLifecycleIndicatorModel>();
        }

        public int TotalRecordsMatched { get; set; }
        public int ResultCode { get; set; }
        public List<ManufacturerComponentsLifecycleIndicatorModel> ManufacturerComponentsLifecycleIndicatorModels { get; set; }
    }
}
