/*
 * Defines the request and response DTOs for a descriptive component search on a ServiceStack route
 * that accepts GET and POST. The request carries key words, optional category ids, paging values
 * and a HasModel flag. Through IReturn, the request is tied to a response type that is itself the
 * list of AltiumManufacturerComponent results.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    [ApiMethodAttribute(Name = "FD93736D-4B41-404F-875F-15BD82DC6B02", Description = "GetManufacturerComponentsByDescriptiveSearchForAltium")]
    [Route("/FD93736D-4B41-404F-875F-15BD82DC6B02", "GET, POST", Notes = "Search manufacturer components by description for Altium.",
    Summary = "GetManufacturerComponentsByDescriptiveSearchForAltium")]
    [Api(Description = "Descriptive search manufacturer component for Altium.")]
    public class GetManufacturerComponentsByDescriptiveSearchForAltiumRequest 
        : IReturn<GetManufacturerComponentsByDescriptiveSearchForAltiumResponse>
    {
        public GetManufacturerComponentsByDescriptiveSearchForAltiumRequest()
        {
            // The category filter starts as an empty list rather than null, so a request built in
            // code can add ids directly.
            ComponentCategoryIds = new List<int>();
        }

        [Category("Required")]
        [Description("Search key words.")]
        public string Description
        {
            get;
            set;
        }

        [Category("Optional")]
        [Description("Component Category Ids")]
        public List<int> ComponentCategoryIds
        {
            get;
            set;
        }

        /// <summary>
        /// DefaultValue only describes the API; a newly constructed request has Start and Limit at
        /// 0 until they are set.
        /// </summary>
        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public int Start
        {
            get;
            set;
        }

        [Category("Optional")]
        [Description("Max mumber of records to return; in range 0..100.")]
        [DefaultValue(20)]
        public int Limit
        {
            get;
            set;
        }

        /// <summary>
        /// Having no DefaultValue, HasModel is false unless the caller sets it.
        /// </summary>
        [Description("If true, filter search result by Altum mapping.")]
        public bool HasModel
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The response is the component list itself and has no extra properties.
    /// </summary>
    public class GetManufacturerComponentsByDescriptiveSearchForAltiumResponse : List<AltiumManufacturerComponent>
    {}



}
