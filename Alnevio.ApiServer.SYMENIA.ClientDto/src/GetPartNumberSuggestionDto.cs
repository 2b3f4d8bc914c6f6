/*
 * Part number autocomplete. The request carries a partial part number and a limit, and the
 * response is a list of suggestions, each pairing a manufacturer component id with its
 * manufacturer name and full part number.
 */
using ServiceStack.ServiceHost;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class PartNumberSuggestion
    {
        public long ManufacturerComponentId { get; set; }
        public String ManufacturerName { get; set; }
        public String ManufacturerPartNumber { get; set; }
    }

    public class GetPartNumberSuggestionResponse : List<PartNumberSuggestion>
    {
    }

    [Api(Description = "Get Part number suggestion.")]
    [ApiMethod(Name = "BDAA3836-DB9B-4CFE-A395-B7CBEA7B4865", Description = "GetPartNumberSuggestion")]
    [Route("/BDAA3836-DB9B-4CFE-A395-B7CBEA7B4865", Summary = "GetPartNumberSuggestion", Notes = "Return a list of suggested part numbers by predicting the rest of the part number.", Verbs = "GET, POST")]   
    public class GetPartNumberSuggestionRequest : IReturn<GetPartNumberSuggestionResponse>
    {
        #region Required
        [Category("Required")]
        [Description("Part Number search keyword.")]
        public String PartNumber { get; set; }
        #endregion

        #region Optional
        /// <summary>
        /// The 0..10 range and the default of 10 are only documented. An unset Limit is 0, and
        /// nothing here rejects larger values.
        /// </summary>
        [Category("Optional")]
        [Description("Max mumber of records to return; in range 0..10.")]
        [DefaultValue(10)]
        public int Limit { get; set; }
        #endregion
    }
}
