/*
 * Grouping of offerings with display settings such as Icon, Color and Order; Offerings holds the
 * offerings under it.
 */
using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Service : ObjectBase
    {
        [CanSort]
        public string Name { get; set; } = null!;

        public string? Description { get; set; }

        public string? Icon { get; set; }

        [CanSort]
        public int Order { get; set; }

        public bool Active { get; set; }

        [CanSort]
        public string? Owner { get; set; }

        public bool Deleted { get; set; }

        public string? Color { get; set; }

        public List<Offering>? Offerings { get; set; }

        /// <summary>
        /// Yields six names: Id, Created and Updated from ObjectBase plus Name, Order and Owner.
        /// </summary>
        public static IList<string> SortableFields => CanSortAttribute.GetSortableFields<Service>();
    }
}
