/*
 * Request list query: the shared paging and sort fields plus a RequestFilter.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class RequestQuery : Query
    {
        public RequestFilter Filter { get; set; }
    }
}
