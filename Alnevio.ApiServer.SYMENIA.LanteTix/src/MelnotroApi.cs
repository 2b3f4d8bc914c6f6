using System.Collections.Generic;
using System.ComponentModel;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    /// <summary>
    /// Both ids are needed to pick out the one mapping pair to clear. AlnevioId is a long, so a
    /// request that omits it binds as 0 rather than failing; the service receives 0 as the id to
    /// match.
    /// </summary>
    [Route("/DABAEE9C-5E3B-4209-AAFB-CD2E8D23D4BF", "POST,DELETE", Summary = "Message to set Melnotro Mapping Item.")]
    [Api(Description = "Message to remove Melnotro Mapping Item.")]
    public class ClearMelnotroIdToAlnevioIdRequest : IReturnVoid
    {
        /// <summary>
        /// MelnotroId is a string and stays null when the caller leaves it out. Unlike AlnevioId,
        /// it has no default value to fall back on.
        /// </summary>
        public string MelnotroId { get; set; }
        public long AlnevioId { get; set; }
    }

    /// <summary>
    /// This is the batch form of the single-pair clear request above. It accepts the same POST and
    /// DELETE verbs, so callers can pick either.
    /// </summary>
    [Route("/A18D7167-1809-4DE5-80BE-5A61F46D33E1", "POST,DELETE", Summary = "Message to set Melnotro Mapping Items.")]
    [Api(Description = "Message to remove Melnotro Mapping Items.")]
    public class ClearMelnotroMappingsRequest : IReturnVoid
    {
        /// <summary>
        /// The constructor creates an empty list, so a request body without Mappings binds to an
        /// empty list instead of null. Handlers can then loop over it without a null check.
        /// </summary>
        public ClearMelnotroMappingsRequest()
        {
            Mappings = new List<MelnotroMappingItem>();
        }

        public List<MelnotroMappingItem> Mappings { get; set; }
    }

    /// <summary>
    /// This is the shared pair type for every batch set and clear request and for the paged
    /// mappings response. A change to its fields changes all of those wire formats at once.
    /// </summary>
    public class MelnotroMappingItem
    {
        public string MelnotroId { get; set; }
        /// <summary>
        /// This is a long, not a nullable type, so an item sent without AlnevioId arrives as 0.
        /// </summary>
        public long AlnevioId { get; set; }
    }

    /// <summary>
    /// MelnotroVaultId sits on the request, not on each item. Every pair in Mappings is therefore
    /// read as belonging to that one vault.
    /// </summary>
    [Api(Description = "Message to remove Melnotro Vault Mapping Items.")]
    [Route("/8E44DBF6-FF94-4F26-9E20-845DD66FE750", "POST,DELETE", Summary = "Message to set Melnotro Vault Mapping Items.")]
    public class ClearMelnotroVaultMappingsRequest : IReturnVoid
    {
        /// <summary>
        /// The empty list has the same purpose as in ClearMelnotroMappingsRequest: a missing
        /// Mappings field arrives as an empty list, not null.
        /// </summary>
        public ClearMelnotroVaultMappingsRequest()
        {
            Mappings = new List<MelnotroMappingItem>();
        }
        public string MelnotroVaultId { get; set; }
        public List<MelnotroMappingItem> Mappings { get; set; }
    }


    /// <summary>
    /// This takes the same three fields as the private-vault clear request below, but it is a
    /// separate type on its own route. The two must be kept apart when the handlers are wired.
    /// </summary>
    [Route("/35834B9E-E8F6-4ED0-89FF-6842C6371CF5", "POST,DELETE", Summary = "Message to clear vault Melnotro Mapping Item.")]
    [Api(Description = "Message to remove vault Melnotro Mapping Item.")]
    public class ClearMelnotroVaultMelnotroIdToAlnevioIdRequest : IReturnVoid
    {
        public string MelnotroVaultId { get; set; }
        public string MelnotroId { get; set; }
        public long AlnevioId { get; set; }
    }


    /// <summary>
    /// This is the private-vault counterpart of ClearMelnotroVaultMelnotroIdToAlnevioIdRequest. The
    /// fields and verbs match, but the route differs.
    /// </summary>
    [Api(Description = "Clear Melnotro Private Vault MelnotroId To AlnevioId Request.")]
    [Route("/BBA2E1A8-AD47-4965-B9EC-B32679688F75", "POST,DELETE", Summary = "Clear Melnotro Private Vault MelnotroId To AlnevioId Request.")]
    public class ClearMelnotroPrivateVaultMelnotroIdToAlnevioIdRequest : IReturnVoid
    {
        public string MelnotroVaultId { get; set; }
        public string MelnotroId { get; set; }
        public long AlnevioId { get; set; }
    }


    /// <summary>
    /// Batch clear for a private vault. All pairs in Mappings are scoped to the single
    /// MelnotroVaultId on the request.
    /// </summary>
    [Route("/E2FFF16D-F7BD-4DA5-A70E-9D9BFB63BD69", "POST,DELETE", Summary = "Clear Melnotro Private Vault Mappings Request.")]
    [Api(Description = "Clear Melnotro Private Vault Mappings Request.")]
    public class ClearMelnotroPrivateVaultMappingsRequest : IReturnVoid
    {
        /// <summary>
        /// Pre-creating Mappings keeps it non-null when the body leaves it out.
        /// </summary>
        public ClearMelnotroPrivateVaultMappingsRequest()
        {
            Mappings = new List<MelnotroMappingItem>();
        }
        public string MelnotroVaultId { get; set; }
        public List<MelnotroMappingItem> Mappings { get; set; }
    }

    /// <summary>
    /// The response is a list of lists. Each query item in the request can return its own group of
    /// components, including an empty group.
    /// </summary>
    public class GetManufacturerComponentsByMultiplePartNumberForMelnotroResponse : List<List<AltiumManufacturerComponent>>
    {
    }

    /// <summary>
    /// GetManufacturerComponentsByMultiplePartNumberForMelnotro
    /// Search manufacturer components for each Query Item(manufacturer and/or part number).
    ///        At least one of the manufacturer name and manufacturer part number has to be specified. If only manufacturer name is specified, then the query returns all manufacturer components from this manufacturer. If only manufacturer part number is specified, then the query returns all manufacturer components having this part number regardless of the manufacturer.
    ///        The parameter ManufacturerName is matched against manufacturer names and aliases in our database. 
    ///        You can switch between exact match mode and partial match mode by changing the value of the parameter ExactMatch.
    /// </summary>
    [Route("/56C4154B-1E18-49AB-B1D4-544CBBF50986", "GET, POST", Summary = "GetManufacturerComponentsByMultiplePartNumberForMelnotro",
        Notes = "Search manufacturer components for each Query Item(manufacturer and/or part number).\r\n        " +
                "At least one of the manufacturer name and manufacturer part number has to be specified. " +
                "If only manufacturer name is specified, then the query returns all manufacturer components from this manufacturer. " +
                "If only manufacturer part number is specified, then the query returns all manufacturer components having this part number regardless of the manufacturer.\r\n        " +
                "The parameter ManufacturerName is matched against manufacturer names and aliases in our database. \r\n        " +
                "You can switch between exact match mode and partial match mode by changing the value of the parameter ExactMatch.")]
    [ApiMethod(Name = "56C4154B-1E18-49AB-B1D4-544CBBF50986", Description = "GetManufacturerComponentsByMultiplePartNumberForMelnotro")]
    [Api(Description = "Get manufacturer component by multiple part numbers for Melnotro.")]
    public class GetManufacturerComponentsByMultiplePartNumberForMelnotroRequest
        : IReturn<GetManufacturerComponentsByMultiplePartNumberForMelnotroResponse>
    {
        /// <summary>
        /// GetManufacturerComponentsByMultiplePartNumberForMelnotroRequest
        /// </summary>
        public GetManufacturerComponentsByMultiplePartNumberForMelnotroRequest()
        {
            // An empty QueryItems list is what the request holds when the caller sends none. The
            // handler sees zero items, not null.
            QueryItems = new List<QueryItem>();
        }

        /// <summary>
        /// QueryItems
        /// </summary>
        public List<QueryItem> QueryItems { get; set; }

        /// <summary>
        /// ExactMatch
        /// </summary>
        [Category("Optional")]
        [DefaultValue(false)]
        [Description("Exact match or partial match")]
        public bool ExactMatch { get; set; }

        /// <summary>
        /// ExtraInfo
        /// </summary>
        [Category("Optional")]
        [Description("Include Technical details in result.")]
        [DefaultValue(false)]
        public bool ExtraInfo { get; set; }

        /// <summary>
        /// Limit
        /// </summary>
        [DefaultValue(5)]
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100]")]
        public int Limit { get; set; }

        /// <summary>
        /// HasModel
        /// </summary>
        public bool HasModel { get; set; }

        /// <summary>
        /// QueryItem
        /// </summary>
        public class QueryItem
        {
            /// <summary>
            /// Manufacturer Name
            /// </summary>
            [Category("Optional")]
            [Description("Manufacturer name")]
            public string ManufacturerName { get; set; }

            /// <summary>
            /// Manufacturer Part Number
            /// </summary>
            [Category("Required")]
            [Description("Manufacturer part number")]
            public string ManufacturerPartNumber { get; set; }
        }
    }


    /// <summary>
    /// The response type for this request does not pre-create its list. A client reading a reply
    /// that lacks AlnevioIds gets null, not an empty list.
    /// </summary>
    [Route("/A9FC0009-CAA5-49BF-8158-49945AFA7E09", "GET, POST", Summary = "GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDRequest", Notes = "Get Melnotro Private Vault AlnevioID From MelnotroID Request.")]
    [Api(Description = "Get Melnotro Private Vault AlnevioID From MelnotroID Request.")]
    [ApiMethod(Name = "A9FC0009-CAA5-49BF-8158-49945AFA7E09", Description = "GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDRequest")]
    public class GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDRequest : IReturn<GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDResponse>
    {
        /// <summary>
        /// MelnotroVaultGuid
        /// </summary>
        [Category("Optional")]
        [Description("Melnotro Vault GUID")]
        public string MelnotroVaultGuid { get; set; }

        /// <summary>
        /// MelnotroId
        /// </summary>
        [Description("MelnotroId")]
        public string MelnotroId { get; set; }
    }

    /// <summary>
    /// GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDResponse
    /// </summary>
    public class GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDResponse
    {
        /// <summary>
        /// Ids of corresponding Private Vault AlnevioIds
        /// </summary>
        public List<long> AlnevioIds { get; set; }
    }



    /// <summary>
    /// Reverse lookup of the request above: one AlnevioId in, a list of MelnotroIds out. More than
    /// one match is allowed.
    /// </summary>
    [Route("/8261B70B-E7EE-4121-BB0B-2A9CDC7CA7A5", "GET, POST", Summary = "GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDRequest", Notes = "Get Melnotro Vault MelnotroID From AlnevioID.")]
    [ApiMethod(Name = "8261B70B-E7EE-4121-BB0B-2A9CDC7CA7A5", Description = "GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDRequest")]
    [Api(Description = "Get Melnotro Private Vault MelnotroID From Alnevio ID.")]
    public class GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDRequest : IReturn<GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDResponse>
    {
        /// <summary>
        /// MelnotroVaultGuid
        /// </summary>
        [Description("Melnotro Vault GUID")]
        [Category("Optional")]
        public string MelnotroVaultGuid { get; set; }

        /// <summary>
        /// AlnevioId
        /// </summary>
        [Description("AlnevioId")]
        public long AlnevioId { get; set; }
    }

    /// <summary>
    /// GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDResponse
    /// </summary>
    public class GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDResponse
    {
        /// <summary>
        /// GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDResponse
        /// </summary>
        public GetMelnotroPrivateVaultMelnotroIDFromAlnevioIDResponse()
        {
            // Pre-creating the list means that a lookup with no matches can be returned as an
            // empty list rather than null.
            MelnotroIds = new List<string>();
        }
        /// <summary>
        /// Ids of corresponding Vault MelnotroIds
        /// </summary>
        public List<string> MelnotroIds { get; set; }

    }



    /// <summary>
    /// This is a paged read. Start and Limit are plain ints, so values the caller omits bind as 0.
    /// The DefaultValue attributes of 0 and 20 are only metadata for the API description.
    /// </summary>
    [Api(Description = "Get Melnotro Vault MelnotroID To AlnevioID Mappings Request.")]
    [ApiMethod(Name = "33452375-64C4-4C41-8B84-33EC11F45E8A", Description = "GetMelnotroVaultMelnotroIDToAlnevioIDMappingsRequest")]
    [Route("/33452375-64C4-4C41-8B84-33EC11F45E8A", "GET, POST", Summary = "GetMelnotroVaultMelnotroIDToAlnevioIDMappingsRequest", Notes = "Get Melnotro Vault MelnotroID From AlnevioID.")]
    public class GetMelnotroVaultMelnotroIDToAlnevioIDMappingsRequest : IReturn<GetMelnotroVaultMelnotroIDToAlnevioIDMappingsResponse>
    {
        /// <summary>
        /// MelnotroVaultGuid
        /// </summary>
        [Description("Melnotro Vault GUID")]
        [Category("Optional")]
        public string MelnotroVaultGuid { get; set; }

        /// <summary>
        /// Start
        /// </summary>
        [DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// Limit
        /// </summary>
        [DefaultValue(20)]
        public int Limit { get; set; }

    }

    /// <summary>
    /// GetMelnotroVaultMelnotroIDToAlnevioIDMappingsResponse
    /// </summary>
    public class GetMelnotroVaultMelnotroIDToAlnevioIDMappingsResponse
    {
        /// <summary>
        /// GetMelnotroVaultMelnotroIDToAlnevioIDMappingsResponse
        /// </summary>
        public GetMelnotroVaultMelnotroIDToAlnevioIDMappingsResponse()
        {
            // An empty page is returned as an empty list. This lets clients stop paging on Count
            // == 0 without checking for null.
            MelnotroMappingItems = new List<MelnotroMappingItem>();
        }
        /// <summary>
        /// Mappings of Vault MelnotroIds to AlnevioIds
        /// </summary>
        public List<MelnotroMappingItem> MelnotroMappingItems { get; set; }
    }


    /// <summary>
    /// IsPreferred is a bool, so leaving it out is the same as sending false. The request cannot
    /// express "no filter" separately from false.
    /// </summary>
    [Route("/D55062FA-67BF-4B59-87FD-3FC8123D6FD3", "GET, POST", Summary = "GetAllSuppliersRequest", Notes = "Get All Supplier Objects.")]
    [ApiMethod(Name = "D55062FA-67BF-4B59-87FD-3FC8123D6FD3", Description = "GetAllSuppliersRequest")]
    [Api(Description = "Get All Get All Supplier Objects.")]
    public class GetAllSuppliersRequest : IReturn<GetAllSuppliersResponse>
    {
        public bool IsPreferred { get; set; }

    }

    /// <summary>
    /// The response is a dictionary keyed by string, so it serializes as a JSON object, not an
    /// array. Keys are unique, so no two suppliers can share a key.
    /// </summary>
    public class GetAllSuppliersResponse : Dictionary<string, Supplier>
    {
    }


    /// <summary>
    /// This is the set counterpart of ClearMelnotroPrivateVaultMappingsRequest. It uses the same
    /// fields and is bound to PUT and POST instead of POST and DELETE.
    /// </summary>
    [Route("/7774002A-1867-4F62-87EF-A6DA48E02D13", "PUT,POST", Summary = "Set Melnotro Private Vault Mappings Request.")]
    [Api(Description = "Set Melnotro Private Vault Mappings Request.")]
    public class SetMelnotroPrivateVaultMappingsRequest : IReturnVoid
    {
        /// <summary>
        /// An empty list is the value when Mappings is absent. A handler loop then processes
        /// nothing instead of throwing.
        /// </summary>
        public SetMelnotroPrivateVaultMappingsRequest()
        {
            Mappings = new List<MelnotroMappingItem>();
        }
        public string MelnotroVaultId { get; set; }
        public List<MelnotroMappingItem> Mappings { get; set; }
    }


    /// <summary>
    /// This is the single-pair form of the batch set request above. AlnevioId binds as 0 when it is
    /// omitted.
    /// </summary>
    [Route("/CF956077-5ED2-499C-ACDF-E269FEEC0039", "PUT,POST", Summary = "Set Melnotro Private Vault MelnotroId To AlnevioId Request.")]
    [Api(Description = "Set Melnotro Private Vault MelnotroId To AlnevioId Request.")]
    public class SetMelnotroPrivateVaultMelnotroIdToAlnevioIdRequest : IReturnVoid
    {
        public string MelnotroVaultId { get; set; }
        public string MelnotroId { get; set; }
        public long AlnevioId { get; set; }
    }
}
