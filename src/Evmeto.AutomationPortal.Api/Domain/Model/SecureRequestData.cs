/*
 * Holds one field's value for a request, linked by RequestID and FieldID; Request.SecureData
 * collects these rows.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class SecureRequestData
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        [Column(name: "RequestID")]
        public int RequestId { get; set; }

        [Column(name: "FieldID")]
        public int FieldId { get; set; }

        [Column(name: "Value")]
        public string Value { get; set; } = null!;
    }
}
