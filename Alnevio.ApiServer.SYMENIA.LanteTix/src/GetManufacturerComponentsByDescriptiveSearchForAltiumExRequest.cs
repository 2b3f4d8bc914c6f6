/*
 * Defines the extended variant of the description search, with the same shape as the vault search
 * but without any vault GUIDs. The request carries the search words, category ids, an Altium
 * filter mode, an Include list, a RoHS flag and a Start/Limit window. It is bound to its response
 * through IReturn and accepted on GET or POST. The response returns IsValid and Total together
 * with the page window, next to the list of AltiumManufacturerComponent results.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/E2E6945D-818B-4793-B01F-D0AF5168EA57", Verbs = "GET, POST", Summary= "GetManufacturerComponentsByDescriptiveSearchForAltiumEx", Notes= "[Extended] Search manufacturer components by description for Altium.")]
    [Api(Description = "[Extended] Descriptive search manufacturer component for Altium.")]
    [ApiMethod(Name = "E2E6945D-818B-4793-B01F-D0AF5168EA57", Description = "GetManufacturerComponentsByDescriptiveSearchForAltiumEx")]
    public class GetManufacturerComponentsByDescriptiveSearchForAltiumExRequest : IReturn<GetManufacturerComponentsByDescriptiveSearchForAltiumExResponse>
    {
        /// <summary>
        /// Creating the lists here means an omitted category filter or Include list arrives as an
        /// empty collection, not as null. The filter mode starts at All unless the client overrides
        /// it.
        /// </summary>
        public GetManufacturerComponentsByDescriptiveSearchForAltiumExRequest()
        {
            ComponentCategoryIds = new List<int>();
            AltiumFilterMode = AltiumFilterMode.All;
            Include = new List<string>();
        }

        [Category("Required")]
        [Description("Search key words.")]
        public string Description { get; set; }

        [Category("Optional")]
        [Description("Component Category Ids")]
        public List<int> ComponentCategoryIds { get; set; }

        [Description("Altium filter mode.")]
        public AltiumFilterMode AltiumFilterMode { get; set; }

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
        /// The stated default of 20 lives only in the DefaultValue attribute. The constructor
        /// leaves Limit alone, so an instance created in code starts at 0.
        /// </summary>
        [Category("Optional")]
        [Description("Max mumber of records to return; in range 0..100.")]
        [DefaultValue(20)]
        public int Limit { get; set; }

        /// <summary>
        /// Nullable: leaving it null sends no RoHS preference, while true or false asks for one.
        /// </summary>
        [Category("Optional")]
        public bool? IsRoHS { get; set; }

    }
    public class GetManufacturerComponentsByDescriptiveSearchForAltiumExResponse
    {
        /// <summary>
        /// Starting with an empty list lets a response that finds no match serialise an empty
        /// collection instead of null.
        /// </summary>
        public GetManufacturerComponentsByDescriptiveSearchForAltiumExResponse()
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
