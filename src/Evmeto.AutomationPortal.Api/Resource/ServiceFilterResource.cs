/*
 * Service list filters: description and name on top of the inherited id and date filters.
 */
using Evmeto.AutomationPortal.Api.Domain.Query;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ServiceFilterResource : ObjectFilterResourceBase
    {
        [FromQuery(Name = "description")]
        public LongStringFilter Description { get; set; }

        [FromQuery(Name = "name")]
        public StringFilter Name { get; set; }
    }
}
