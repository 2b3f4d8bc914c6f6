using System;
using System.Collections.Generic;
using System.ComponentModel;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.ApiServer.SYMENIA.LanteTix.Entity
{
    /// <summary>
    /// Represents user defined sheet entry
    /// </summary>
    public class UDSEntry
    {
        /// <summary>
        /// GUID - Unique Identifier
        /// </summary>
        public string GUID { get; set; }

        /// <summary>
        /// CategoryName - Name of category this entry belongs to
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// CategoryId - Id of category this entry belongs to. If both category name and category id are provided, CategoryId is being assigned to match matching CategoryName
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// UserId - Id of that could be used to retrieve user information.
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// UserAgent - Contains user agent string that is assumed to specify a software or software version to which particular data belongs.
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// DataType - provides type of DataContent member.
        /// </summary>
        public Int16 DataTypeId { get; set; }

        /// <summary>
        /// DataName - name of UDS-entry field: e.g. setting name etc.
        /// </summary>
        public string DataName { get; set; }

        /// <summary>
        /// DataContent - Unique storage of data: string, settings, Xml or Json serialized objects
        /// </summary>
        public string DataContent { get; set; }

        /// <summary>
        /// IsUniqueName - if TRUE, data value will be overriden
        /// </summary>
        public bool IsUniqueName { get; set; }

        /// <summary>
        /// Timestamp – Unique moment in time - the moment of new data storage
        /// </summary>
        public DateTime Timestamp { get; set; }
    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    /// <summary>
    /// The request inherits every field of UDSEntry, so the entry itself is the request body.
    /// Adding a property to UDSEntry also adds it to this endpoint. The reply is a bare Int32.
    /// </summary>
    [Route("/71129948-EDC2-4BE4-B349-18BCE5C08EEB", "PUT,POST", Summary = "CreateUDSEntryRequest")]
    [Api(Description = "Create UDS entry")]
    public class CreateUDSEntryRequest : UDSEntry, IReturn<Int32>
    {
    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix.Entity
{
    /// <summary>
    /// Represents user defined sheet filter condition object
    /// </summary>
    public class UDSFilterCondition
    {
        /// <summary>
        /// FilterCategoryName - category name that must be present filtering
        /// </summary>
        public string FilterCategoryName { get; set; }

        /// <summary>
        /// FilterCategoryId - category id that must be present filtering
        /// </summary>
        public Int32? FilterCategoryId { get; set; }

        /// <summary>
        /// FilterDataName - name or part of  name that must be present filtering
        /// </summary>
        public string FilterDataName { get; set; }
    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    /// <summary>
    /// The request inherits UDSFilterCondition, so the filter fields are posted directly as the
    /// body. FilterCategoryId is nullable, so an absent id can be told apart from 0, which the int
    /// CategoryId on UDSEntry cannot do. The Int32 reply is a plain count-style value.
    /// </summary>
    [Route("/B7B5A981-D6F3-4767-A7A8-25A6F917D8B4", "POST,DELETE", Summary = "DeleteUDSEntriesByConditionRequest")]
    [Api(Description = "DeleteUDSEntriesByConditionRequest")]
    public class DeleteUDSEntriesByConditionRequest : UDSFilterCondition, IReturn<Int32>
    {
    }

    /// <summary>
    /// Deletion matches a single GUID string. A null or missing GUID is passed through to the
    /// handler unchanged.
    /// </summary>
    [Route("/23860C3A-D344-4AD9-9415-8871C74D564B", "POST,DELETE", Summary = "DeleteUDSEntryByGuidRequest")]
    [Api(Description = "DeleteUDSEntryByGuidRequest")]
    public class DeleteUDSEntryByGuidRequest : IReturn<Int32>
    {        
        /// <summary>
        /// GUID - unique identifier of the entry to be deleted
        /// </summary>
        public string GUID { get; set; }
    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    /// <summary>
    /// Supplier
    /// </summary>
    public class Supplier
    {
        /// <summary>
        /// SupName
        /// </summary>
        public string SupName { get; set; }
        /// <summary>
        /// SupId
        /// </summary>
        public long SupId { get; set; }

        /// <summary>
        /// IsPreferred
        /// </summary>
        public bool IsPreferred { get; set; }

        /// <summary>
        /// Aliases
        /// </summary>
        public List<string> Aliases { get; set; }

    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix.Entity
{
    /// <summary>
    /// Represents ECAD data object
    /// </summary>
    public class ECADData
    {
        /// <summary>
        /// Description - ECAD description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// VaultGUID - Melnotro Vault GUID
        /// </summary>
        public string VaultGUID { get; set; }

        /// <summary>
        /// VaultItemGUID - Melnotro Vault item Guid
        /// </summary>
        public string VaultItemGUID { get; set; }

        /// <summary>
        /// VaultItemRevisionGUID - Melnotro Vault item revision Guid
        /// </summary>
        public string VaultItemRevisionGUID { get; set; }

        /// <summary>
        /// ImageData - Ecad image data.
        /// </summary>
        public Dictionary<string, string> ImageData { get; set; }
    }
}

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    /// <summary>
    /// The lookup takes one Octopart GUID and returns a list, because one GUID may map to several
    /// AlnevioIds.
    /// </summary>
    [Route("/70469B80-B6C0-4DA8-B4FE-223FF1E6EC39", "GET, POST", Summary = "GetAlnevioIDFromOctopartGUIDRequest", Notes = "Get AlnevioID From Octopart GUID Request")]
    [ApiMethod(Name = "70469B80-B6C0-4DA8-B4FE-223FF1E6EC39", Description = "GetAlnevioIDFromOctopartGUIDRequest")]
    [Api(Description = "Get AlnevioID From Octopart GUID Request.")]
    public class GetAlnevioIDFromOctopartGUIDRequest : IReturn<GetAlnevioIDFromOctopartGUIDResponse>
    {
        /// <summary>
        /// OctopartGUID
        /// </summary>
        [Category("Required")]
        [Description("Octopart GUID.")]
        public string OctopartGUID { get; set; }
    }

    /// <summary>
    /// GetAlnevioIDFromOctopartGUIDResponse
    /// </summary>
    public class GetAlnevioIDFromOctopartGUIDResponse
    {
        /// <summary>
        /// GetAlnevioIDFromOctopartGUIDResponse
        /// </summary>
        public GetAlnevioIDFromOctopartGUIDResponse()
        {
            // Pre-creating the list means that no match yields an empty list rather than null.
            AlnevioIDs = new List<long>();
        }
        /// <summary>
        /// AlnevioIDs Ids of corresponding AlnevioIds
        /// </summary>
        public List<long> AlnevioIDs { get; set; }
    }



    /// <summary>
    /// AlnevioID is a long, so leaving it out sends 0 as the id to look up.
    /// </summary>
    [Route("/C6BECD82-1F18-46FF-A28F-3375A28A6FCE", "GET, POST", Summary = "GetOctopartGUIDFromAlnevioIDRequest", Notes = "Get Octopart GUID From Alnevio ID")]
    [ApiMethod(Name = "C6BECD82-1F18-46FF-A28F-3375A28A6FCE", Description = "GetOctopartGUIDFromAlnevioIDRequest")]
    [Api(Description = "Get Octopart GUID From Alnevio ID.")]
    public class GetOctopartGUIDFromAlnevioIDRequest : IReturn<GetOctopartGUIDFromAlnevioIDResponse>
    {
        /// <summary>
        /// AlnevioID
        /// </summary>
        [Category("Required")]
        [Description("alnevio's id.")]
        public long AlnevioID { get; set; }
    }

    /// <summary>
    /// GetOctopartGUIDFromAlnevioIDResponse
    /// </summary>
    public class GetOctopartGUIDFromAlnevioIDResponse
    {
        /// <summary>
        /// GetOctopartGUIDFromAlnevioIDResponse
        /// </summary>
        public GetOctopartGUIDFromAlnevioIDResponse()
        {
            // The empty list is the reply shape when no Octopart GUID corresponds to the id.
            OctopartGUIDs = new List<string>();
        }

        /// <summary>
        /// OctopartGuIds Ids of corresponding  OctopartGuIds.
        /// </summary>
        public List<string> OctopartGUIDs { get; set; }
    }


    /// <summary>
    /// This is the non-private vault counterpart of
    /// GetMelnotroPrivateVaultAlnevioIDFromMelnotroIDRequest. Its response names the list
    /// AlnevioId, not AlnevioIds, and the two must not be swapped.
    /// </summary>
    [Route("/33F5E2BB-CE87-4407-9A76-DC7795BBBAF0", "GET, POST", Summary = "GetMelnotroVaultAlnevioIDFromMelnotroIDRequest", Notes = "Get Melnotro Vault AlnevioID From MelnotroID.")]
    [Api(Description = "Get Melnotro Vault AlnevioID From MelnotroID.")]
    [ApiMethod(Name = "33F5E2BB-CE87-4407-9A76-DC7795BBBAF0", Description = "GetMelnotroVaultAlnevioIDFromMelnotroIDRequest")]
    public class GetMelnotroVaultAlnevioIDFromMelnotroIDRequest : IReturn<GetMelnotroVaultAlnevioIDFromMelnotroIDResponse>
    {
        /// <summary>
        /// MelnotroVaultGuid
        /// </summary>
        [Description("Melnotro Vault GUID")]
        [Category("Optional")]
        public string MelnotroVaultGuid { get; set; }

        /// <summary>
        /// MelnotroId
        /// </summary>
        [Description("MelnotroId")]
        public string MelnotroId { get; set; }
    }

    /// <summary>
    /// GetMelnotroVaultAlnevioIDFromMelnotroIDResponse
    /// </summary>
    public class GetMelnotroVaultAlnevioIDFromMelnotroIDResponse
    {
        /// <summary>
        /// Ids of corresponding Vault AlnevioIds
        /// </summary>
        public List<long> AlnevioId { get; set; }
    }


    /// <summary>
    /// Its response property is MelnotroId, singular, though it holds a list. It is also not
    /// pre-created, so a reply without it is null.
    /// </summary>
    [Api(Description = "Get Melnotro Vault MelnotroID From AlnevioID.")]
    [ApiMethod(Name = "5378E0F4-5EFE-4117-8EA9-5CB216CE4357", Description = "GetMelnotroVaultMelnotroIDFromAlnevioIDRequest")]
    [Route("/5378E0F4-5EFE-4117-8EA9-5CB216CE4357", "GET, POST", Summary = "GetMelnotroVaultMelnotroIDFromAlnevioIDRequest", Notes = "Get Melnotro Vault MelnotroID From AlnevioID.")]
    public class GetMelnotroVaultMelnotroIDFromAlnevioIDRequest : IReturn<GetMelnotroVaultMelnotroIDFromAlnevioIDResponse>
    {
        /// <summary>
        /// MelnotroVaultGuid
        /// </summary>
        [Category("Optional")]
        [Description("Melnotro Vault GUID")]
        public string MelnotroVaultGuid { get; set; }

        /// <summary>
        /// AlnevioId
        /// </summary>
        [Description("AlnevioId")]
        public long AlnevioId { get; set; }
    }

    /// <summary>
    /// GetMelnotroVaultMelnotroIDFromAlnevioIDResponse
    /// </summary>
    public class GetMelnotroVaultMelnotroIDFromAlnevioIDResponse
    {
        /// <summary>
        /// Ids of corresponding Vault MelnotroIds
        /// </summary>
        public List<string> MelnotroId { get; set; }

    }

    /// <summary>
    /// Structure with Name, Value and Unit for parametric information
    /// </summary>
    public class NormalisedParametricParameter
    {
        /// <summary>
        /// Name of Parameter
        /// </summary>
        public string ParameterName { get; set; }

        /// <summary>
        /// Value of Parameter; could be whether single value or list of values
        /// </summary>
        public List<string> ParameterValue { get; set; }

        /// <summary>
        /// Unit of Parameter
        /// </summary>
        public string ParameterUnit { get; set; }
    }


    /// <summary>
    /// The request takes no parameters and returns the whole set in one response, with no paging.
    /// </summary>
    [Api(Description = "Get All Manufacturers.")]
    [Route("/4E13BC85-D536-40F9-AE93-7350213E3DF1", "GET, POST", Summary = "GetAllManufacturersRequest", Notes = "Get All Manufacturers.")]
    [ApiMethod(Name = "4E13BC85-D536-40F9-AE93-7350213E3DF1", Description = "GetAllManufacturersRequest")]
    public class GetAllManufacturersRequest : IReturn<GetAllManufacturersResponse>
    {
    }

    /// <summary>
    /// The response serializes as a JSON object from a string key to a list of strings. The key is
    /// unique per entry.
    /// </summary>
    public class GetAllManufacturersResponse : Dictionary<string, List<string>>
    {
    }

    /// <summary>
    /// Same dictionary shape as GetAllManufacturersResponse. IsPreferred omitted binds as false.
    /// </summary>
    [ApiMethod(Name = "2129D415-7221-4C07-B798-1404AF9BFB4C", Description = "GetAllSupplierAliasesRequest")]
    [Api(Description = "Get All Get All Supplier Aliases.")]
    [Route("/2129D415-7221-4C07-B798-1404AF9BFB4C", "GET, POST", Summary = "GetAllSupplierAliasesRequest", Notes = "Get All Supplier Aliases.")]
    public class GetAllSupplierAliasesRequest : IReturn<GetAllSupplierAliasesResponse>
    {
        /// <summary>
        /// A bool has no unset state here; an absent value and false are the same.
        /// </summary>
        public bool IsPreferred { get; set; }
    }

    /// <summary>
    /// The string-keyed dictionary means each key appears once, so its aliases are grouped under
    /// that single key.
    /// </summary>
    public class GetAllSupplierAliasesResponse : Dictionary<string, List<string>>
    {
    }

    /// <summary>
    /// This is a paged request. Omitted Start and Limit bind as 0 because they are plain ints. The
    /// DefaultValue attributes only describe the API.
    /// </summary>
    [Api(Description = "Query potential alternative manufacturer component by id.")]
    [ApiMethod(Name = "D13392AB-5B8C-4215-B5F5-56D1E3F450FD", Description = "GetAlternativeManufacturerComponentsForMelnotroByIdRequest")]
    [Route("/D13392AB-5B8C-4215-B5F5-56D1E3F450FD", "GET, POST", Summary = "GetAlternativeManufacturerComponentsForMelnotroByIdRequest",
        Notes = "Search alternative components of a manufacturer components for melnotro given its ID.")]
    public class GetAlternativeManufacturerComponentsForMelnotroByIdRequest : IReturn<GetAlternativeManufacturerComponentsForMelnotroByIdResponse>
    {
        /// <summary>
        /// ManufacturerComponentId
        /// </summary>
        [Description("Id of manufacturer component.")]
        [Category("Required")]
        public long ManufacturerComponentId { get; set; }

        /// <summary>
        /// Start
        /// </summary>
        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// Limit
        /// </summary>
        [Description("Maximum mumber of records to return; in range [0,100].")]
        [Category("Optional")]
        [DefaultValue(20)]
        public int Limit { get; set; }
    }

    /// <summary>
    /// The response is a flat list of components, serialized as a JSON array. An empty array means
    /// no alternatives in the requested page.
    /// </summary>
    public class GetAlternativeManufacturerComponentsForMelnotroByIdResponse : List<AltiumManufacturerComponent>
    {
    }

    /// <summary>
    /// This is the batch form of GetHistoricalPriceForSupplierComponentByIdRequest. The reply is
    /// one flat list of HistoricalPrice, not grouped per id.
    /// </summary>
    [Api(Description = "Query prices of supplier components by id.")]
    [ApiMethod(Name = "F26B57EC-19BA-43BA-AB1B-77BD5227973D", Description = "GetHistoricalPriceForMultipleSupplierComponentsById")]
    [Route("/F26B57EC-19BA-43BA-AB1B-77BD5227973D", "GET, POST", Summary = "Get prices of supplier components by id.",
        Notes = "")]
    public class GetHistoricalPriceForMultipleSupplierComponentsByIdRequest : IReturn<GetHistoricalPriceForMultipleSupplierComponentsByIdResponse>
    {
        /// <summary>
        /// GetHistoricalPriceForMultipleSupplierComponentsByIdRequest
        /// </summary>
        public GetHistoricalPriceForMultipleSupplierComponentsByIdRequest()
        {
            // The empty list is the value when SupplierComponentIds is absent, so the handler
            // receives zero ids, not null.
            SupplierComponentIds = new List<long>();
        }
        /// <summary>
        /// SupplierComponentIds.
        /// </summary>
        [Category("Requried")]
        [Description("List of Ids of supplier components.")]
        public List<long> SupplierComponentIds { get; set; }
    }

    /// <summary>
    /// Prices for all requested ids come back in a single JSON array.
    /// </summary>
    public class GetHistoricalPriceForMultipleSupplierComponentsByIdResponse : List<HistoricalPrice>
    {
    }
    /// <summary>
    /// Single-id variant. SupplierComponentId is a long and binds as 0 when the caller omits it.
    /// </summary>
    [Route("/CB2874E3-63A2-4B22-BE10-569A9FBE5003", "GET, POST", Summary = "Get prices of supplier component by id.",
       Notes = "")]
    [Api(Description = "Query history prices of supplier component by id.")]
    [ApiMethod(Name = "CB2874E3-63A2-4B22-BE10-569A9FBE5003", Description = "GetHistoricalPriceForSupplierComponentById")]
    public class GetHistoricalPriceForSupplierComponentByIdRequest : IReturn<GetHistoricalPriceForSupplierComponentByIdResponse>
    {
        /// <summary>
        /// SupplierComponentId
        /// </summary>
        [Category("Required")]
        [Description("Id of supplier component.")]
        public long SupplierComponentId { get; set; }

    }

}
