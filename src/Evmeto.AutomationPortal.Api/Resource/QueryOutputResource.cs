/*
 * A named output column of a data query, linked by QueryId.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class QueryOutputResource
    {
        public int Id { get; set; }
        public int QueryId { get; set; }
        public string ColumnName { get; set; }
    }
}
