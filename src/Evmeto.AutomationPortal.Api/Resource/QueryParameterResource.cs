/*
 * A named parameter of a data query, tied through QueryOutputId to one query output.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class QueryParameterResource
    {
        public int Id { get; set; }
        public int QueryId { get; set; }
        public string ParameterName { get; set; }
        public int QueryOutputId { get; set; }
    }
}
