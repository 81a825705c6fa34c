/*
 * Pairs a ParameterName with a FieldName under one Query, linked by QueryID, with a Deleted flag.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class FieldParameter
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        [Column(name: "QueryID")]
        public int QueryId { get; set; }

        public virtual Query? Query { get; set; }

        public string ParameterName { get; set; } = null!;

        public bool Deleted { get; set; }

        public string FieldName { get; set; } = null!;
    }
}
