/*
 * Record of one submitted request for an offering, holding cost and time saved, an external id, a
 * state and a reason. OfferingName and ServiceName are stored as text beside OfferingId and
 * ServiceId.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Request : ObjectBase
    {
        [CanSort]
        public decimal CostSaved { get; set; }

        public string? Data { get; set; }

        public bool Deleted { get; set; }

        [CanSort]
        public string? ExternalId { get; set; }

        public string? Message { get; set; }

        [CanSort]
        [Column(name: "OfferingID")]
        public int OfferingId { get; set; }

        [CanSort]
        public string OfferingName { get; set; } = null!;

        public Offering Offering { get; set; } = null!;

        [CanSort]
        public string? RequestedBy { get; set; }

        /// <summary>
        /// The string State property is the foreign key and is matched to RequestState.Value.
        /// </summary>
        [ForeignKey(name: nameof(State))]
        public virtual RequestState? RequestState { get; set; }

        [CanSort]
        public string? RunbookOwner { get; set; }

        public List<SecureRequestData>? SecureData { get; set; }

        [CanSort]
        [Column(name: "ServiceID")]
        public int ServiceId { get; set; }

        [CanSort]
        public string ServiceName { get; set; } = null!;

        [CanSort]
        public string? State { get; set; }

        [CanSort]
        public string? StateReason { get; set; }

        [CanSort]
        public string? Tag { get; set; }

        [CanSort]
        public int TimeSaved { get; set; }

        /// <summary>
        /// Yields 15 names: Id, Created and Updated plus the 12 tagged here; Data, Message and
        /// Deleted are excluded.
        /// </summary>
        public static IList<string> SortableFields => CanSortAttribute.GetSortableFields<Request>();
    }
}
