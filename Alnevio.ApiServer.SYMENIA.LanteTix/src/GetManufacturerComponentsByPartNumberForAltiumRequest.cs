/*
 * Defines the plain request for looking up components by manufacturer name and/or part number,
 * answered by the list-shaped response over GET or POST. Unlike the extended and vault variants,
 * it has no constructor and no Include list. An ExtraInfo flag asks for technical details instead,
 * and a HasModel flag is added. Its Limit is documented up to 1000 rather than 100.
 */
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/0088AA42-5DF6-45E1-A5A0-1B22CF104181", Verbs = "GET, POST", Summary= "GetManufacturerComponentsByPartNumberForAltium", Notes= "Search manufacturer components by manufacturer and/or part number.\r\n        At least one of the manufacturer name and manufacturer part number has to be specified. If only manufacturer name is specified, then the query returns all manufacturer components from this manufacturer. If only manufacturer part number is specified, then the query returns all manufacturer components having this part number regardless of the manufacturer.\r\n        The parameter ManufacturerName is matched against manufacturer names and aliases in our database. \r\n        You can switch between exact match mode and partial match mode by changing the value of the parameter ExactMatch.")]
    [Api(Description = "Get manufacturer component by part number for Altium.")]
    [ApiMethod(Name = "0088AA42-5DF6-45E1-A5A0-1B22CF104181", Description = "GetManufacturerComponentsByPartNumberForAltium")]
    public class GetManufacturerComponentsByPartNumberForAltiumRequest : IReturn<GetManufacturerComponentsByPartNumberForAltiumResponse>
    {
        [Category("Required")]
        [Description("Manufacturer name")]
        public string ManufacturerName { get; set; }

        [Category("Required")]
        [Description("Manufacturer part number")]
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// The false default, which is also the bool default, selects partial matching.
        /// </summary>
        [Category("Optional")]
        [DefaultValue(false)]
        [Description("Exact match or partial match")]
        public bool ExactMatch { get; set; }

        /// <summary>
        /// This single boolean takes the place of the Include list that the extended and vault
        /// requests use for extra data.
        /// </summary>
        [Category("Optional")]
        [Description("Include Technical details in result.")]
        [DefaultValue(false)]
        public bool ExtraInfo { get; set; }

        [Category("Optional")]
        [DefaultValue(0)]
        [Description("Ordinal position of first returned record.")]
        public int Start { get; set; }

        /// <summary>
        /// The [0,1000] range and the default of 5 are description text and attribute metadata
        /// only. A new instance holds 0.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,1000]")]
        [DefaultValue(5)]
        public int Limit { get; set; }

        /// <summary>
        /// This property carries no Category or Description attribute, so tools that group or
        /// describe properties by those attributes show it without a group or help text.
        /// </summary>
        public bool HasModel { get; set; }
    }
}
