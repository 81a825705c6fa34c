/*
 * Offering list query: the shared paging and sort fields plus an OfferingFilter.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class OfferingQuery : Query
    {
        public OfferingFilter Filter { get; set; }
    }
}
