/*
 * Request for searching supplier components by supplier name and/or supplier part number, with
 * optional manufacturer filters, an exact-match switch and Start/Limit paging. Both supplier
 * fields sit in the Required category, yet per the route notes only one of them has to be set. The
 * response is a list of supplier components.
 */
using ServiceStack.ServiceHost;
using System;
using System.ComponentModel;
using System.Linq;


namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    [ApiMethod(Name = "DFA2EB61-10A6-411B-9188-FEF7E6151F25", Description = "GetSupplierComponentsByPartNumber")]
    [Route("/DFA2EB61-10A6-411B-9188-FEF7E6151F25", Summary = "GetSupplierComponentsByPartNumber", Notes = @"Search supplier components by part number.
                At least one of the supplier name and supplier part number has to be specified. 
                If only supplier name is specified, then the query returns all supplier components from this supplier. If only supplier part number is specified, then the query returns all supplier components having this part number regardless of the supplier.
                The parameter SupplierName is matched against supplier names and aliases in our database. 
                You can switch between exact match mode and partial match mode by changing the value of the parameter ExactMatch.
                ", Verbs = "GET, POST")]
    [Api(Description = "Query supplier component by part number")]
    public class GetSupplierComponentsByPartNumberRequest : IReturn<GetSupplierComponentsByPartNumberResponse>
    {
        #region Required
        /// <summary>
        /// If only this is set, the notes say every component from the supplier is returned.
        /// </summary>
        [Description("Supplier name.")]
        [Category("Required")]
        public String SupplierName { get; set; }

        /// <summary>
        /// If only this is set, matches come from any supplier.
        /// </summary>
        [Description("Supplier part number.")]
        [Category("Required")]
        public String SupplierPartNumber { get; set; } 
        #endregion

        #region Optional
        [Description("Manufacturer name.")]
        [Category("Optional")]
        public String ManufacturerName { get; set; }

        [Description("Manufactuer part number.")]
        [Category("Optional")]
        public String ManufacturerPartNumber { get; set; }

        /// <summary>
        /// False, the C# default, selects partial matching, and true switches to exact matching.
        /// </summary>
        [Description("Exact match.")]
        [Category("Optional")]
        [DefaultValue(false)]
        public bool ExactMatch { get; set; }

        /// <summary>
        /// Start is an offset, with 0 as the first record. For example, Start 10 with Limit 5 asks
        /// for the eleventh through fifteenth records.
        /// </summary>
        [Category("Optional")]
        [Description("Ordinal position of first returned record.")]
        [DefaultValue(0)]
        public int Start { get; set; }

        /// <summary>
        /// An unset Limit is 0, not the documented 5.
        /// </summary>
        [Category("Optional")]
        [Description("Maximum mumber of records to return; in range [0,100]")]
        [DefaultValue(5)]
        public int Limit { get; set; } 
        #endregion
    }
}
