/*
 * Ties a parameter name of a Query to a QueryOutput column. Both foreign keys are non-nullable
 * ints, so each row needs both.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class QueryParameter
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        [Column(name: "QueryID")]
        public int QueryId { get; set; }

        public Query Query { get; set; } = null!;

        public string ParameterName { get; set; } = null!;

        [Column(name: "QueryOutputID")]
        public int QueryOutputId { get; set; }

        public QueryOutput QueryOutput { get; set; } = null!;

        public bool Deleted { get; set; }
    }
}
