/*
 * Request history list query: the shared paging and sort fields plus a RequestHistoryFilter.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class RequestHistoryQuery : Query
    {
        public RequestHistoryFilter Filter { get; set; }
    }
}
