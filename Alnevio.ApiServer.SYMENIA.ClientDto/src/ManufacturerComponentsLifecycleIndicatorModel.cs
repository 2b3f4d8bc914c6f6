/*
 * One lifecycle indicator record for a manufacturer component, holding an optional float value and
 * an optional modification date.
 */
using ServiceStack.ServiceHost;
using System;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class ManufacturerComponentsLifecycleIndicatorModel
    {
        public Int64 ManufacturerComponentID { get; set; }

        public float? IndicatorValue { get; set; }  

        public DateTime? ModifiedDate  { get; set; }

    }
}
