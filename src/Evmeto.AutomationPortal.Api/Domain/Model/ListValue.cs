/*
 * One entry of a List: shown Description, stored Value and Order, linked to its list by ListId.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class ListValue
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        public string Description { get; set; } = null!;

        public int ListId { get; set; }

        public int Order { get; set; }

        public string Value { get; set; } = null!;

        public bool Deleted { get; set; }
    }
}
