/*
 * Service list query with service filters and a Created default sort.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ServiceQueryResource:QueryResource
    {
        public ServiceQueryResource()
        {
            Sort = "Created";
        }
        [FromQuery(Name = Strings.Filter)]
        public ServiceFilterResource Filter { get; set; }

        /// <summary>
        /// Plain bool, so it is false when the query string omits it.
        /// </summary>
        [FromQuery(Name = Strings.MobileActive)]
        public bool MobileActive { get; set; }
    }
}
