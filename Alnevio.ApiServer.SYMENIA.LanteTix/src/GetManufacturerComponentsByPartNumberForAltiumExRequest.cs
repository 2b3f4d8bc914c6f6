/*
 * Defines the extended lookup by manufacturer name and/or part number, which mirrors the vault
 * variant but carries no vault GUIDs. The request combines the name and part number with an
 * exact-match switch, an Include list for extra data, an optional RoHS flag and a Start/Limit
 * window. It is accepted on GET or POST. The typed response returns IsValid, Total and the page
 * window with the matched components.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/A8303E5D-F9EE-4598-84C2-C85BBD10B3AE", Verbs = "GET, POST", Summary= "GetManufacturerComponentsByPartNumberForAltiumEx", Notes= "[Extended] Search manufacturer components by manufacturer and/or part number.")]
    [Api(Description = "[Extended] Get manufacturer component by part number for Altium.")]
    [ApiMethod(Name = "A8303E5D-F9EE-4598-84C2-C85BBD10B3AE", Description = "GetManufacturerComponentsByPartNumberForAltiumEx")]
    public class GetManufacturerComponentsByPartNumberForAltiumExRequest : IReturn<GetManufacturerComponentsByPartNumberForAltiumExResponse>
    {
        /// <summary>
        /// The constructor gives Include an empty list so the request never holds a null Include
        /// list after construction. All other properties keep their type defaults.
        /// </summary>
        public GetManufacturerComponentsByPartNumberForAltiumExRequest()
        {
            Include = new List<string>();
        }

        [Category("Required")]
        [Description("Manufacturer name")]
        public string ManufacturerName { get; set; }

        [Category("Required")]
        [Description("Manufacturer part number")]
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// False, the type default and the recorded DefaultValue, selects partial matching. True
        /// selects exact matching.
        /// </summary>
        [Category("Optional")]
        [DefaultValue(false)]
        [Description("Exact match or partial match")]
        public bool ExactMatch { get; set; }

        [Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
           typeof(System.Drawing.Design.UITypeEditor))]
        [Category("Optional")]
        [Description("Specify extra data to be included in result.")]
        public List<string> Include { get; set; }

        [Category("Optional")]
        [DefaultValue(0)]
        [Description("Ordinal position of first returned record.")]
        public int Start { get; set; }

        /// <summary>
        /// The [0,100] range and the default of 5 appear only in attributes, and nothing in this
        /// class assigns Limit.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100]")]
        [DefaultValue(5)]
        public int Limit { get; set; }

        /// <summary>
        /// A null value carries no RoHS filter, as distinct from an explicit true or false.
        /// </summary>
        [Category("Optional")]
        public bool? IsRoHS { get; set; }
    }

    public class GetManufacturerComponentsByPartNumberForAltiumExResponse
    {
        public GetManufacturerComponentsByPartNumberForAltiumExResponse()
        {
            ManufacturerComponents = new List<AltiumManufacturerComponent>();
        }

        public bool IsValid { get; set; }
        public long Total { get; set; }
        public long Start { get; set; }
        public long Limit { get; set; }

        public List<AltiumManufacturerComponent> ManufacturerComponents { get; set; }
    }
}
