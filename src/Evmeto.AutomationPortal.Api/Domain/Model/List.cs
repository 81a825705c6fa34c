/*
 * Named, typed list whose Values are what Field.Values reads through a field's List navigation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class List
    {
        [Column(name: "ID")]
        public int Id { get; set; }

        public string Name { get; set; } = null!;

        public ListType Type { get; set; }

        public ICollection<ListValue>? Values { get; set; }
    }
}
