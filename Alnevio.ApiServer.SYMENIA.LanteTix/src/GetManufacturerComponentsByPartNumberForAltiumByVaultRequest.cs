/*
 * Defines a vault-scoped lookup of manufacturer components by manufacturer name and/or part
 * number, routed for GET and POST. The request names a required vault GUID, an optional private
 * vault GUID, the manufacturer name and part number, and an exact-or-partial switch. It also
 * carries an Include list, a RoHS flag and a Start/Limit window. The response reports IsValid, a
 * Total count and the page window around the returned AltiumManufacturerComponent list.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;
using System.ComponentModel;

namespace Alnevio.ApiServer.SYMENIA.LanteTix { 
	[Route("/D4194E6F-D2F0-4FED-AAC8-91989E2FAB61", Verbs = "GET, POST", Summary= "GetManufacturerComponentsByPartNumberForAltiumByVault", Notes= "[Altium Vault] Search manufacturer components by manufacturer and/or part number.")]
    [Api(Description = "[Altium Vault] Get manufacturer component by part number for Altium.")]
    [ApiMethod(Name = "D4194E6F-D2F0-4FED-AAC8-91989E2FAB61", Description = "GetManufacturerComponentsByPartNumberForAltiumByVault")]
    public class GetManufacturerComponentsByPartNumberForAltiumByVaultRequest : IReturn<GetManufacturerComponentsByPartNumberForAltiumByVaultResponse>
    {
        /// <summary>
        /// Only Include is initialised here. The string properties stay null, and the numeric and
        /// boolean properties take their type defaults until set.
        /// </summary>
        public GetManufacturerComponentsByPartNumberForAltiumByVaultRequest()
        {
            Include = new List<string>();
        }

        [Category("Required")]
        [Description("Altium Vault GUID")]
        public string AltiumVaultGuid { get; set; }

        [Category("Optional")]
        [Description("Altium Private Vault GUID")]
        public string AltiumPrivateVaultGuid { get; set; }

        [Category("Required")]
        [Description("Manufacturer name")]
        public string ManufacturerName { get; set; }

        [Category("Required")]
        [Description("Manufacturer part number")]
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// The bool default, false, is what the DefaultValue attribute records. Setting true
        /// selects the exact-match mode named in the description.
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
        /// The default of 5 exists only as attribute metadata, so an instance created in code
        /// begins with Limit at 0.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100]")]
        [DefaultValue(5)]
        public int Limit { get; set; }

       /// <summary>
       /// Left null, the request states no RoHS preference; true or false states one.
       /// </summary>
       [Category("Optional")]
        public bool? IsRoHS { get; set; }
    }
    /// <summary>
    /// The response's paging fields are long, while the request's Start and Limit are int.
    /// </summary>
    public class GetManufacturerComponentsByPartNumberForAltiumByVaultResponse
    {
        public GetManufacturerComponentsByPartNumberForAltiumByVaultResponse()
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
