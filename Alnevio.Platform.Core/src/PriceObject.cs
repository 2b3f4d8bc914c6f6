using System;

namespace Alnevio.Platform.Core
{
	/// <summary>
	/// Plain price data for one currency and order quantity, with no checks on the values.
	/// </summary>
	public class PriceObject
	{
        /// <summary>
        /// The currency code of the price object
        /// </summary>
        public String currency;

        /// <summary>
        /// The minimum(greater than 1) quantity which the supplier will supply
        /// </summary>
        public Int32 minimumOrderQuantity;

        /// <summary>
        /// The unit price of the supply
        /// </summary>
        public Decimal unitPrice;

        public PriceObject(){}

        public PriceObject(String initCurrency, Int32 initMinimumOrderQuantity, Decimal initUnitPrice)
        {
            currency = initCurrency;
            minimumOrderQuantity = initMinimumOrderQuantity;
            unitPrice = initUnitPrice;
        }
	}
}
