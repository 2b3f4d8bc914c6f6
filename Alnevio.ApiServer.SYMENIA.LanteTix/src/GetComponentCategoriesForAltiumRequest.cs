/*
 * Defines the request for listing component categories and its response. The request has no
 * fields, so any GET or POST to its route is a complete call. The response is a bare list of
 * categories that link to each other through ParentCategoryId.
 */
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Alnevio.ApiServer.SYMENIA.ClientDto;

namespace Alnevio.ApiServer.SYMENIA.LanteTix
{
	[Route("/D1D2594C-C71E-4769-93CE-CE7430961AB0", Verbs = "GET, POST", Summary= "GetComponentCategoriesForAltium", Notes= "Get component categories for Altium.")]
    [Api(Description = "Get component categories for Altium.")]
    [ApiMethod(Name = "D1D2594C-C71E-4769-93CE-CE7430961AB0", Description = "GetComponentCategoriesForAltium")]
    public class GetComponentCategoriesForAltiumRequest : IReturn<GetComponentCategoriesForAltiumResponse> { }

    public class GetComponentCategoriesForAltiumResponse : List<ComponentCategory> { }

    public class ComponentCategory
    {
        public string CategoryName { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// Nullable, so a category can carry no parent id at all, which sets it apart from
        /// categories nested under another one.
        /// </summary>
        public int? ParentCategoryId { get; set; }
    }
}
