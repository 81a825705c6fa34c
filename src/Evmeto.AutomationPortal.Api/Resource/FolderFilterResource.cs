/*
 * Binds the optional filters clients may apply when listing folders, each read from the
 * query-string key named in its attribute, on top of the id and date filters inherited from the
 * base.
 */
using Evmeto.AutomationPortal.Api.Domain.Query;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class FolderFilterResource : ObjectFilterResourceBase
    {
        [FromQuery(Name = "description")]
        public LongStringFilter Description { get; set; }

        [FromQuery(Name = "folderId")]
        public NullableIdFilter FolderId { get; set; }

        [FromQuery(Name = "mobileActive")]
        public NullableBoolFilter MobileActive { get; set; }

        [FromQuery(Name = "name")]
        public StringFilter Name { get; set; }

        [FromQuery(Name = "owner")]
        public StringFilter Owner { get; set; }

        [FromQuery(Name = "serviceId")]
        public IdFilter ServiceId { get; set; }
    }
}
