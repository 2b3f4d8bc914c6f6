/*
 * Request carrying one BomID, routed on GET or POST, whose typed response is a Bom.
 */
using System;
using ServiceStack.ServiceHost;

namespace Alnevio.WebServer.SYMENIA.Dto
{
    [Route("/A9D1D9E4-416C-4030-8447-19C9492D83C3", Verbs = "GET, POST")]
    public class AltiumBomRequest : IReturn<Alnevio.WebServer.SYMENIA.LanteTix.Analyse.Bom>
    {
        public Guid BomID { get; set; }
    }
}
