/*
 * Binds a list query over offerings: the base class's paging and sort options plus an offering
 * filter under the filter key.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingQueryResource : QueryResource
    {
        /// <summary>
        /// Defaults to sorting by creation time.
        /// </summary>
        public OfferingQueryResource()
        {
            Sort = "Created";
        }   
        [FromQuery(Name = Strings.Filter)]
        public OfferingFilterResource Filter { get; set; }
    }
}
