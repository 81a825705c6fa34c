using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class RequestQueryResource : QueryResource
    {
        public RequestQueryResource()
        {
            // Newest requests come first by default, unlike other lists.
            Sort = "Created desc";
        }

        [FromQuery(Name = "filter")]
        public RequestFilterResource Filter { get; set; }
    }
}
