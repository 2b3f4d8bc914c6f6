/*
 * Declares request and response data contracts for a ServiceStack API client. Each request class
 * carries a Route attribute that binds it to a fixed path for GET and POST. Each request also
 * implements IReturn<T>, so a typed ServiceStack client can deserialize the reply as the named
 * response type. The System.ComponentModel attributes describe properties to property grids and
 * other tools that read them, and they don't change runtime values. The remaining classes are
 * plain data holders with no behavior.
 */
using System;
using System.Collections.Generic;
using ServiceStack;
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    /// <summary>
    /// Notes require at least one of ManufacturerName and ManufacturerPartNumber, but this class
    /// itself performs no check, so an empty request is sent as is.
    /// </summary>
    [Route("/006F09E5-32A6-4516-A56D-41883DDE9D23", "GET, POST",
        Summary = @"GetManufacturerComponentsByPartNumber",
        Notes = @"Search manufacturer components by manufacturer and/or part number. 
        At least one of the manufacturer name and manufacturer part number has to be specified. If only manufacturer name is specified, then the query returns all manufacturer components from this manufacturer. If only manufacturer part number is specified, then the query returns all manufacturer components having this part number regardless of the manufacturer.
        The parameter ManufacturerName is matched against manufacturer names and aliases in our database. 
        You can switch between exact match mode and partial match mode by changing the value of the parameter ExactMatch.")]
	[ServiceStack.ServiceHost.Api("Get manufacturer component by part number")]
    [ApiMethod(
      Name = "006F09E5-32A6-4516-A56D-41883DDE9D23",
      Description ="GetManufacturerComponentsByPartNumber")]
    public class GetManufacturerComponentsByPartNumberRequest
        : IReturn<GetManufacturerComponentsByPartNumberResponse>
    {
        public GetManufacturerComponentsByPartNumberRequest()
        {
            // Include starts as an empty list so callers can add names to it right away, though a
            // caller or deserializer can still assign null.
            Include = new List<string>();
        }

        [System.ComponentModel.Description("Manufacturer name")]
        [System.ComponentModel.Category("Required")]
        public string ManufacturerName { get; set; }

        /// <summary>
        /// Both name properties are tagged Required for tools, yet per the route Notes either one
        /// may be left null when the other is set.
        /// </summary>
        [System.ComponentModel.Category("Required")]
        [System.ComponentModel.Description("Manufacturer part number")]
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// A bool starts as false, which the Notes treat as partial matching, so
        /// DefaultValue(false) agrees with a fresh instance.
        /// </summary>
        [System.ComponentModel.Category("Optional")]
        [System.ComponentModel.Description("Exact match or partial match")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ExactMatch { get; set; }

        [System.ComponentModel.Category("Optional")]
        [System.ComponentModel.Description("Specify extra data to be included in result.")]
        [System.ComponentModel.Editor(
            "System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
            typeof(System.Drawing.Design.UITypeEditor))]
        public List<string> Include { get; set; }


        /// <summary>
        /// Like every DefaultValue in this file, this is metadata only, so Start and Limit hold
        /// whatever the caller assigns, beginning from the int default.
        /// </summary>
        [System.ComponentModel.Description("Ordinal position of first returned record.")]
        [System.ComponentModel.Category("Optional")]
        [System.ComponentModel.DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// The documented range is 0 to 100; for example, Start 10 with Limit 5 asks for up to five
        /// records beginning at position 10.
        /// </summary>
        [System.ComponentModel.Description("Maximum mumber of records to return; in range [0,100]")]
        [System.ComponentModel.Category("Optional")]
        [System.ComponentModel.DefaultValue(5)]
        public int Limit { get; set; }

    }

    public class ExchangeRateItem
    {
        public string CurrencyName { get; set; }
        /// <summary>
        /// A decimal keeps a rate such as 0.1 exact in base ten, which a double cannot.
        /// </summary>
        public decimal ExchangeRate { get; set; }
        public string Acronym { get; set; }
    }

    /// <summary>
    /// Because the class derives from List&lt;T&gt;, the response serializes as a bare array of
    /// components rather than as an object wrapping a list.
    /// </summary>
    public class GetSupplierComponentsByPartNumberResponse : List<SupplierComponent>
    {
    }

    public class GetManufacturerComponentsByDescriptiveSearchResponse : List<ManufacturerComponent>
    {
    }

    public class Stock
    {
        public Stock()
        {
            // StockItems begins empty rather than null, so a new Stock can be filled without
            // allocating a list first.
            StockItems = new List<StockItem>();
        }

        public Int64 SupplierComponentId { get; set; }
        public List<StockItem> StockItems { get; set; }
    }

    [Route("/65E70374-793C-4BA4-B87D-008474FCD3E9", "GET, POST",
        Summary = @"GetManufacturerComponentsByDescriptiveSearch",
        Notes = @"Search manufacturer components by description.")]
    [ApiMethod(
        Name = "65E70374-793C-4BA4-B87D-008474FCD3E9",
        Description =
            "GetManufacturerComponentsByDescriptiveSearch")]
    [ServiceStack.ServiceHost.Api("Descriptive search manufacturer component.")]
    public class GetManufacturerComponentsByDescriptiveSearchRequest
        : IReturn<GetManufacturerComponentsByDescriptiveSearchResponse>
    {
        /// <summary>
        /// This request shares the paging and Include shape of the part-number search, but its
        /// Limit advertises a default of 20 to tools.
        /// </summary>
        public GetManufacturerComponentsByDescriptiveSearchRequest()
        {
            Include = new List<string>();
        }

        [System.ComponentModel.Description("Search key words.")]
        [System.ComponentModel.Category("Required")]
        public string Description { get; set; }

        [System.ComponentModel.Description("Specify extra data to be included in result.")]
        [System.ComponentModel.Editor(
            "System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
            typeof(System.Drawing.Design.UITypeEditor))]
        [System.ComponentModel.Category("Optional")]
        public List<string> Include { get; set; }

        [System.ComponentModel.Description("Ordinal position of first returned record.")]
        [System.ComponentModel.Category("Optional")]
        [System.ComponentModel.DefaultValue(0)]
        public int Start { get; set; }

        [System.ComponentModel.Category("Optional")]
        [System.ComponentModel.DefaultValue(20)]
        [System.ComponentModel.Description("Max mumber of records to return; in range 0..100.")]
        public int Limit { get; set; }
    }
}

namespace Alnevio.ApiServer.SYMENIA.ClientDto.UserService
{
    [Route("/6114E98D-C390-446F-8E8C-67BD82BBBB14", "GET, POST",
        Summary = @"GetAPIKeyByAccountRequest",
        Notes = @"Query ApiKey of username or specific ApiKey..")]
	[ServiceStack.ServiceHost.Api("Query ApiKey of username or specific ApiKey.")]
    public class GetAPIKeyByAccountRequest
        : IReturn<List<string>>
    {
		 /// <summary>
		 /// With no properties, a request to this route carries only the path, and the reply is a
		 /// plain list of strings.
		 /// </summary>
		 public GetAPIKeyByAccountRequest()
        {
        }
    }

}

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    /// <summary>
    /// The nullable members let a record leave a quantity, date or type unset as null, while
    /// VaultServerID always holds a number, 0 if never assigned.
    /// </summary>
    public class VaultSubscriptionDetail
    {
        public string TagOfSubscription { get; set; }
        public string ServerName { get; set; }
        public string Type { get; set; }
        public int? UserQuantity { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public int? CurrentUserQuantity { get; set; }
        public int VaultServerID { get; set; }
        public string ServerIP { get; set; }
        public string ServerDomain { get; set; }
        public string VaultServerGUID { get; set; }
        public int? SubscriptionType { get; set; }
    }

}
