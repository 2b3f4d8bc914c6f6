/*
 * Plain record of a stock quantity held at a location, with the lead time kept as free text. The
 * parameterless constructor leaves the strings null and the quantity at zero and gives serializers
 * such as XmlSerializer the constructor they need; the other constructor copies its three
 * arguments into the public fields.
 */
using System;
using System.Xml.Serialization;

namespace Alnevio.Platform.Core
    {
        public class StockObject
        {
        public String location;
        public Decimal quantity;
        public String leadTime;

        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        #region construction and initialisation
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        public StockObject()
            {
            }

        public StockObject(String initLocation,
                           Decimal initQuantity,
                           String initLeadTime)
            {
            this.location = initLocation;
            this.quantity = initQuantity;
            this.leadTime = initLeadTime;
            }
        #endregion
        //-----------------------------------------------------------------------------
        //-----------------------------------------------------------------------------
        }
    }
