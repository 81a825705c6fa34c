/*
 * Folder list query with paging and sort inherited and folder filters added; sorting defaults to
 * Created unless the query string sets one.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class FolderQueryResource : QueryResource
    {
        public FolderQueryResource()
        {
            Sort = "Created";
        }

        [FromQuery(Name = Strings.Filter)]
        public FolderFilterResource Filter { get; set; }
    }
}
