/*
 * Common paging and sort fields inherited by the typed list queries.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class Query
    {
        public int? PageSize { get; set; }
        
        public int Limit { get; set; }

        public string Sort { get; set; }
    }
}
