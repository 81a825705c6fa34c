using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class FolderQueryResource : QueryResource
    {
        /// <summary>
        /// Lists sort by creation time unless the caller passes a sort.
        /// </summary>
        public FolderQueryResource()
        {
            Sort = "Created";
        }

        [FromQuery(Name = "filter")]
        public FolderFilterResource Filter { get; set; }
    }
}
