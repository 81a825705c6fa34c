/*
 * Binds paging, sort and one combined filter for a list query over offerings and folders.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingOrFolderQueryResource : QueryResource
    {
        /// <summary>
        /// Defaults to sorting by creation time.
        /// </summary>
        public OfferingOrFolderQueryResource()
        {
            // A sort in the query string replaces this default during binding.
            Sort = "Created";
        }
        [FromQuery(Name = Strings.Filter)]
        public OfferingOrFolderFilterResource Filter { get; set; }
    }
}
