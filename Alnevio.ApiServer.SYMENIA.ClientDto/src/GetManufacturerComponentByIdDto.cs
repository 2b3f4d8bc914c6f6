/*
 * Request types for fetching one manufacturer component by its id and for listing potential
 * alternatives to a component, plus the list response for alternatives. The single-item request
 * returns GetManufacturerComponentByIdResponse, which is itself a ManufacturerComponent. The
 * alternatives request pages its results with Start and Limit and gets back a bare list of
 * components.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    /// <summary>
    /// Because this type derives from List, it carries no total count, so paging clients only see
    /// how many items arrived.
    /// </summary>
    public class GetAlternativeManufacturerComponentsByIdResponse : List<ClientDto.ManufacturerComponent>
    {
    }

    [Api(Description = "Query potential alternative manufacturer component by id.")]
    [ApiMethod(Name = "4322A156-A806-4538-8D4C-8DE6FD7DE406", Description = "GetAlternativeManufacturerComponentsById")]
    [Route("/4322A156-A806-4538-8D4C-8DE6FD7DE406", Summary = "GetAlternativeManufacturerComponentsById", Notes = "Search alternative components of a manufacturer components given its ID.", Verbs = "GET, POST")]
    public class GetAlternativeManufacturerComponentsByIdRequest : IReturn<GetAlternativeManufacturerComponentsByIdResponse>
    {
        #region  Required
        [Category("Required")]
        [Description("Id of manufacturer component.")]
        public Int64 ManufacturerComponentId { get; set; }

        #endregion

        #region  Optional
        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public Int32 Start { get; set; }

        /// <summary>
        /// The documented range and default of 20 are metadata only, so an unset Limit is 0.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100].")]
        [DefaultValue(20)]
        public Int32 Limit { get; set; }

        #endregion
    }

    [Api(Description = "Get manufacturer component by id.")]
    [ApiMethod(Name = "2849B6B6-8E12-4D23-84B9-4F68AA1F3457", Description = "GetManufacturerComponentById")]
    [Route("/2849B6B6-8E12-4D23-84B9-4F68AA1F3457", Summary = "GetManufacturerComponentById", Notes = "Search a manufacturer component by id.", Verbs = "GET, POST")]
    public class GetManufacturerComponentByIdRequest : IReturn<GetManufacturerComponentByIdResponse>
    {
        #region  Required
        /// <summary>
        /// This is the only field, and there are no paging fields because the request addresses
        /// exactly one component.
        /// </summary>
        [Description("Id of manufacturer component.")]
        [Category("Required")]
        public Int64 ManufacturerComponentId { get; set; }

        #endregion
    }
}
