/*
 * Summary of an offering as returned to clients: display details, placement under a service and
 * optional folder, ownership, approval and external-id requirements, and the cost and time it
 * saves.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingResource : ObjectResourceBase
    {
        public string Color { get; set; }
        public decimal CostSaved { get; set; }
        public bool Deleted { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so an offering can be sent without a favorite.
        /// </summary>
        public int? FavoriteId { get; set; }
        public int? FolderId { get; set; }
        public string Icon { get; set; }
        public bool? MobileActive { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public string Owner { get; set; }
        public bool RequiresApproval { get; set; }
        public bool RequiresExternalId { get; set; }
        public int ServiceId { get; set; }
        public string Tag { get; set; }
        public int TimeSaved { get; set; }
    }
}
