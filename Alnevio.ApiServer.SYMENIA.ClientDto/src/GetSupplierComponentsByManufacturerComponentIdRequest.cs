/*
 * Request for the supplier components linked to one manufacturer component, optionally narrowed to
 * a set of supplier ids and paged with Start and Limit. The response is a list of
 * SupplierComponent.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [ApiMethod(Name = "A5C66425-5BFC-4CD5-AAC9-CF8B6B52A14B", Description = "GetSupplierComponentsByManufacturerComponentId")]
    [Route("/A5C66425-5BFC-4CD5-AAC9-CF8B6B52A14B", Summary = "GetSupplierComponentsByManufacturerComponentId", Notes = "Search supplier components that are linked to a manufacturer components by its ID.", Verbs = "GET, POST")]
    [Api(Description = "Query supplier components by manufacturer component id.")]
    public class GetSupplierComponentsByManufacturerComponentIdRequest : IReturn<GetSupplierComponentsByManufacturerComponentIdResponse> 
    {
        public GetSupplierComponentsByManufacturerComponentIdRequest()
        {
             // The list starts empty, so callers can add supplier ids directly, and an untouched
             // request sends an empty list rather than null.
             SupplierIds  = new List<Int64>();
        }

        #region Required
        [Category("Required")]
        [Description("Id of manufacturer component.")]
        public Int64 ManufacturerComponentId { get; set; }   
        #endregion

        #region  Optional

        [Category("Optional")]
        [Description("Id of manufacturer component.")]
        public List<Int64> SupplierIds { get; set; }   

        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// The documented default is 5, lower than the 20 used by the alternatives request. If
        /// unset, the int is 0.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100]")]
        [DefaultValue(5)]
        public int Limit { get; set; }
        #endregion
    }
}
