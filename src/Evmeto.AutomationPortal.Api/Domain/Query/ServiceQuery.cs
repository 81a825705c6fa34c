/*
 * Service list query with a ServiceFilter and a separate MobileActive flag outside the filter.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class ServiceQuery : Query
    {
        public ServiceFilter Filter { get; set; }

        public bool MobileActive { get; set; }
    }
}
