/*
 * Names one result column of a Query, linked by QueryID. [JsonIgnore] keeps QueryParameters out of
 * System.Text.Json output.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class QueryOutput
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        [Column(name: "QueryID")]
        public int QueryId { get; set; }

        public Query Query { get; set; } = null!;

        public string ColumnName { get; set; } = null!;

        public bool Deleted { get; set; }

        [JsonIgnore]
        public ICollection<QueryParameter>? QueryParameters { get; set; }
    }
}
