using System.Collections.Generic;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    /// <summary>
    /// The single result derives from SupplierComponent; list results serialize as bare arrays.
    /// </summary>
    public class GetSupplierComponentByIdResponse : SupplierComponent
    {
    }

    public class GetSupplierComponentsByManufacturerComponentIdResponse : List<SupplierComponent>
    {
    }

#if DUPLICATE_OF_PROXYAPIRESOURCEDESCRIPTIONS
    public class GetSupplierComponentsByPartNumberResponse : List<SupplierComponent>
    {
    }
#endif
}
