/*
 * Defines the request and response for a search of manufacturer components by description, scoped
 * to Altium vaults and routed for GET and POST. The request holds the search words, optional
 * public and private vault GUIDs, category ids, an evaluation-kit filter, a filter mode, a RoHS
 * flag, extra data to include, and a Start/Limit paging window. Through IReturn, ServiceStack
 * typed clients read the reply as the response class. The response carries IsValid, a Total count
 * and its own Start/Limit next to the matched components, so a caller can ask for the next page.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/ECEE018A-E525-4286-A80A-B329BC781069", Verbs = "GET, POST", Summary= "GetManufacturerComponentsByDescriptiveSearchForAltiumByVault", Notes= "[Altium Vault] Search manufacturer components by description for Altium.")]
    [Api(Description = "[Altium Vault] Descriptive search manufacturer component for Altium.")]
    [ApiMethod(Name = "ECEE018A-E525-4286-A80A-B329BC781069", Description = "GetManufacturerComponentsByDescriptiveSearchForAltiumByVault")]
    public class GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultRequest : IReturn<GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultResponse>
    {
        /// <summary>
        /// The constructor creates both lists up front, so a request that names no categories and
        /// no extra data holds empty lists rather than null. It also sets the filter mode to All. A
        /// deserialiser can still replace these values with whatever the client sends.
        /// </summary>
        public GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultRequest()
        {
            ComponentCategoryIds = new List<int>();
            AltiumFilterMode = AltiumFilterMode.All;
            Include = new List<string>();
        }

        [Category("Optional")]
        [Description("Altium Vault GUID")]
        public string AltiumVaultGuid { get; set; }

        [Category("Optional")]
        [Description("Altium Private Vault GUID")]
        public string AltiumPrivateVaultGuid { get; set; }

        [Category("Required")]
        [Description("Search key words.")]
        public string Description { get; set; }

        [Category("Optional")]
        [Description("Component Category Ids")]
        public List<int> ComponentCategoryIds { get; set; }
        /// <summary>
        /// The constructor does not initialise this property, so it keeps the default value of its
        /// type until a client sets it.
        /// </summary>
        public Entity.FilterByEvalKits EvalKits { get; set; }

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
        /// DefaultValue(20) is only attribute metadata for tools and documentation, and the
        /// constructor does not assign Limit. An instance built in code therefore holds 0 until a
        /// value is set.
        /// </summary>
        [Category("Optional")]
        [Description("Max mumber of records to return; in range 0..100.")]
        [DefaultValue(20)]
        public int Limit { get; set; }

        /// <summary>
        /// Nullable, so a request can leave the RoHS filter unset, which is distinct from asking
        /// for true or for false.
        /// </summary>
        [Category("Optional")]
        public bool? IsRoHS { get; set; }
    }
    public class GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultResponse
    {
        public GetManufacturerComponentsByDescriptiveSearchForAltiumByVaultResponse()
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
