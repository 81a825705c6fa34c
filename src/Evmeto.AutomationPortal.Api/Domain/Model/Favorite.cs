/*
 * Links a user to a resource by ResourceType and ResourceId; Offering.Favorites joins on
 * ResourceId. Every property is tagged CanSort.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Favorite
    {
        [CanSort]
        [Column(name: "ID")]
        public int Id { get; set; }

        [CanSort]
        [Column(name: "ResourceId")]
        public int ResourceId { get; set; }

        [CanSort]
        [Column(name: "ResourceType")]
        public string? ResourceType { get; set; }

        [CanSort]
        [Column(name: "User")]
        public string? User { get; set; }
    }
}
