/*
 * Defines a request that takes its filter properties by inheriting Entity.UDSFilterCondition and
 * adds a Start/Limit window. It is answered over GET or POST with a bare list of UDSEntry records.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.LanteTix.Entity;

namespace Alnevio.ApiServer.SYMENIA.LanteTix {
	[Route("/7EA56906-450D-4032-9E09-81734624702C", Verbs = "GET, POST", Summary= "GetUDSEntriesByCategoryRequest", Notes= "Get UDS entries by category.")]
    [Api(Description = "Get UDS entries by category.")]
    public class GetUDSEntriesByConditionRequest : UDSFilterCondition, IReturn<GetUDSEntriesByConditionResponse>
	{
		/// <summary>
		/// Neither paging value has a constructor default, so both start at 0 when omitted.
		/// </summary>
		public int Start { get; set; }
		public int Limit { get; set; }
	}

    public class GetUDSEntriesByConditionResponse : List<UDSEntry>
    {
	}
}
