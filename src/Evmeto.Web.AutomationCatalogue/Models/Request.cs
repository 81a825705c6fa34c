using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// Stores an order instance
    /// </summary>
    public class Request
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// RequestState
        /// </summary>
        [ForeignKey(nameof(State))]
        public virtual RequestState RequestState { get; set; }

        /// <summary>
        /// StateReason
        /// </summary>
        public string StateReason { get; set; }

        /// <summary>
        /// Creation Date
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Creation Date for grid
        /// </summary>
        [NotMapped]
        public string CreatedDate => Created.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// Modified Date
        /// </summary>
        public DateTime Updated { get; set; }

        /// <summary>
        /// Updated Date for grid
        /// </summary>
        [NotMapped]
        public string UpdatedDate => Updated.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>
        /// RequestedBy
        /// </summary>
        [DisplayName("Requested By")]
        public string RequestedBy { get; set; }

        /// <summary>
        /// RunbookOwner
        /// </summary>
        [DisplayName("Runbook Owner")]
        public string RunbookOwner { get; set; }

        /// <summary>
        /// Data
        /// </summary>
        public string Data { get; set; }

        /// <summary>
        /// Message
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// External Reference Id
        /// </summary>
        [DisplayName("External Ref. ID")]
        public string ExternalId { get; set; }

        /// <summary>
        /// Whether the request has been deleted
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Entity Framework uses this as a concurrency token. An update whose row version no longer
        /// matches the database raises a concurrency exception instead of silently overwriting a
        /// change saved in between, for example a state change and an edit landing at the same
        /// time. The database sets the value, so code should leave it alone, but it must keep the
        /// value loaded with the entity for updates to succeed.
        /// </summary>
        [Timestamp]
        public byte[] RowVersion { get; set; }

        /// <summary>
        /// ServiceID
        /// </summary>
        public int ServiceID { get; set; }

        /// <summary>
        /// ServiceName
        /// </summary>
        public string ServiceName { get; set; }

        /// <summary>
        /// OfferingID
        /// </summary>
        public int OfferingID { get; set; }

        /// <summary>
        /// Offering
        /// </summary>
        [JsonIgnore]
        public virtual Offering Offering { get; set; }

        /// <summary>
        /// OfferingName
        /// </summary>
        public string OfferingName { get; set; }

        /// <summary>
        /// Tag
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// TimeSaved
        /// </summary>
        public int TimeSaved { get; set; }

        /// <summary>
        /// CostSaved
        /// </summary>
        public decimal CostSaved { get; set; }

        /// <summary>
        /// Connected history
        /// </summary>
        public virtual ICollection<RequestHistory> History { get; set; }
    }
}
