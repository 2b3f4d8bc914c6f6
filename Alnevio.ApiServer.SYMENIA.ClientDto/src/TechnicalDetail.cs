/*
 * Name and value pair describing one technical attribute of a manufacturer component.
 */
using ServiceStack.ServiceHost;

namespace Alnevio.ApiServer.SYMENIA.ClientDto
{
    public class TechnicalDetail
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
