/*
 * Request list query with request filters.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class RequestQueryResource : QueryResource
    {
        public RequestQueryResource()
        {
            // Descending Created, unlike the Created default of the folder and service queries.
            Sort = "Created desc";
        }

        [FromQuery(Name = Strings.Filter)]
        public RequestFilterResource Filter { get; set; }
    }
}
