/*
 * Holds TechnicalDetail name/value pairs and the list-shaped response for the plain part-number
 * lookup.
 */
using System.Collections.Generic;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
    public class TechnicalDetail
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class GetManufacturerComponentsByPartNumberForAltiumResponse : List<AltiumManufacturerComponent>
    {
	}
}
