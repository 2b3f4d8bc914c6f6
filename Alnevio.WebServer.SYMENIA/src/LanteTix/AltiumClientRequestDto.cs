/*
 * Request and response DTOs for ServiceStack endpoints. Each request is bound by a Route attribute
 * to a fixed GUID path and declares its reply type through IReturn. One request creates a BOM from
 * XML text and gets back a BomID and two URLs. Other requests take a BomID with row indices, or a
 * list of QueryItem rows, and return AnalyseData. The two realtime requests share a SessionId: one
 * submits SupCmpIds and returns a string, and the other returns RealtimeAnalyseData, which has an
 * IsFinished flag.
 */
using System;
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.WebServer.SYMENIA.LanteTix.Analyse;

namespace Alnevio.WebServer.SYMENIA.LanteTix
{
    /// <summary>
    /// Values start at 1, so the enum's default zero names no member.
    /// </summary>
    public enum MatchLevel
    {
        Cell = 1,
        Column = 2
    }
    [Route("/34F76F71-94BB-44D0-9ABE-0F7B44A4B7C6", Verbs = "POST")]
    public class AltiumCreateBomFromXmlRequest : IReturn<AltiumCreateBomFromXmlResponse>
    {
        public AltiumCreateBomFromXmlRequest()
        {
            // A client that omits MatchLevel still gets Cell rather than the unnamed zero value.
            MatchLevel =MatchLevel.Cell;
        }
        public string XmlBom { get; set; }
        public MatchLevel MatchLevel { get; set; }
    }

    public class AltiumCreateBomFromXmlResponse
    {
        public Guid BomID { get; set; }
        public string BomUrlForAltium { get; set; }
        public string BomUrlForBrowser { get; set; }
    }

    /// <summary>
    /// Inherits List&lt;QueryItem&gt;, so the request is the list of items itself, with no other
    /// properties.
    /// </summary>
    [Route("/A4115F57-7342-4BE4-BDF2-C8E0B8481D3D",Verbs="POST")]
    public class AltiumQueryAnalyseDataRequest : List<QueryItem>, IReturn<AnalyseData>
    {
    }

    [Route("/A7247AEA-4826-4810-9DDB-E0030676F543", Verbs = "POST")]
    public class AltiumQueryRealtimeAnalyzeDataRequest : IReturn<string>
    {
        public AltiumQueryRealtimeAnalyzeDataRequest()
        {
            // The list starts empty rather than null, so ids can be added without a null check.
            SupCmpIds=new List<long>();
        }
        public List<long> SupCmpIds { get; set; }
        public string SessionId { get; set; }
    }

    [Route("/3F59D463-7F6A-4696-8BE7-5CC064CC1B81", Verbs = "GET,POST")]
    public class AltiumQueryRealtimeAnalyzeDataResultRequest:IReturn<RealtimeAnalyseData>
    {
        public string SessionId { get; set; }
    }

    [Route("/E59DD568-D6A1-46DD-B0F9-A7EF4A9B2CF0", Verbs = "POST")]
    public class AltiumQueryRowAnalyseDataRequest : IReturn<AnalyseData>
    {
        public AltiumQueryRowAnalyseDataRequest()
        {
            // Rows starts as an empty list, so a request that sends no rows has a list with no
            // entries rather than null.
            Rows=new List<int>();
        }
        public Guid BomID { get; set; }
        public List<int> Rows { get; set; }
    }

    [Route("/DEBEAFE0-A048-4380-A9C0-2C27156BEA5B", Verbs = "POST")]
    public class AltiumQueryRowAnalyzeManCmpsRequest : IReturn<AnalyseData>
    {
        public AltiumQueryRowAnalyzeManCmpsRequest()
        {
            Rows=new List<int>();
        }
        public Guid BomID { get; set; }
        public List<int> Rows { get; set; }
    }
}
