/*
 * Response types that reuse shared models through inheritance. The by-id component response is
 * itself a ManufacturerComponent, and the part number, pricing and stock responses are lists of
 * their item types with no extra fields.
 */
using ServiceStack.ServiceHost;
using System.Collections.Generic;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class GetManufacturerComponentByIdResponse : ManufacturerComponent
    {
    }

    public class GetManufacturerComponentsByPartNumberResponse : List<ManufacturerComponent>
    {
    }

    public class GetPricingForSupplierComponentByIdResponse : List<CurrentPrice>
    {
    }

    public class GetPricingForMultipleSupplierComponentsByIdResponse : List<CurrentPrice>
    {
    }

    public class GetStockForSupplierComponentByIdResponse : List<Stock>
    {
    }

    public class GetStockForMultipleSupplierComponentsByIdResponse : List<Stock>
    {
    }
}
