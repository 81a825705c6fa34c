/*
 * Catalog entry that belongs to a Service through ServiceId and holds its form Fields. Offerings
 * nest through ItemParentId: Parent follows that key, Children is its inverse, and a null
 * ItemParentId means the offering has no parent.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Offering : ObjectBase
    {
        public bool Active { get; set; }

        public string? AdSecurityGroup { get; set; }

        public string? AdApprovalGroup { get; set; }

        public string? AdTeamGroup { get; set; }

        public string? Color { get; set; }

        [CanSort]
        public decimal CostSaved { get; set; }

        public bool Deleted { get; set; }

        public string? Description { get; set; }

        public string? Icon { get; set; }

        [CanSort]
        [Column(name: "ItemParentID")]
        public int? ItemParentId { get; set; }

        [CanSort]
        public bool? MobileActive { get; set; }

        [CanSort]
        public string Name { get; set; } = null!;

        public OfferingType OfferingType { get; set; }

        [CanSort]
        public int Order { get; set; }

        [CanSort]
        public string? Owner { get; set; }

        [CanSort]
        public bool RequiresApproval { get; set; }

        [CanSort]
        public bool RequiresExternalId { get; set; }

        [CanSort]
        [Column(name: "ServiceID")]
        public int ServiceId { get; set; }

        [CanSort]
        public string? Tag { get; set; }

        [CanSort]
        public int TimeSaved { get; set; }

        public List<Field>? Fields { get; set; }

        [ForeignKey(name: nameof(ItemParentId))]
        public Offering? Parent { get; set; }

        [InverseProperty(nameof(Parent))]
        public List<Offering>? Children { get; set; }

        /// <summary>
        /// Favorites are matched by Favorite.ResourceId against this offering's key.
        /// </summary>
        [ForeignKey(name: nameof(Favorite.ResourceId))]
        public List<Favorite>? Favorites { get; set; }
        /// <summary>
        /// Id of the first loaded favorite, or null when Favorites is null or empty.
        /// </summary>
        public int? FavoriteId => Favorites?.FirstOrDefault()?.Id;

        /// <summary>
        /// Yields 14 names: Id, Created and Updated plus the 11 tagged here; Active, Deleted,
        /// OfferingType and the display fields cannot be sorted on.
        /// </summary>
        public static IList<string> SortableFields => CanSortAttribute.GetSortableFields<Offering>();
    }
}
