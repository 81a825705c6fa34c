/*
 * Key/value setting row whose Id maps to the "ID" column.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Config
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        public string ConfigKey { get; set; } = null!;

        public string ConfigValue { get; set; } = null!;
    }
}
