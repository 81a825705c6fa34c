/*
 * Offering filters plus an offering-type filter, for lists that mix offerings and folders.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingOrFolderFilterResource : OfferingFilterResource
    {
        [FromQuery(Name = "offeringType")]
        public OfferingTypeFilter OfferingType { get; set; }
    }
}
