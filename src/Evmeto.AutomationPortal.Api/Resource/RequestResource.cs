/*
 * Request views for clients: a summary with state, offering and service names, approval flags, and
 * savings, and a details form that adds the submitted field values.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class RequestResource : ObjectResourceBase
    {
        public bool CanApprove { get; set; }
        public bool CanSetRejectReason { get; set; }
        public decimal CostSaved { get; set; }
        public string CurrencySymbol { get; set; }
        public bool Deleted { get; set; }
        public string ExternalId { get; set; }
        public string Message { get; set; }
        public int OfferingId { get; set; }
        public string OfferingName { get; set; }
        public string RequestedBy { get; set; }
        public bool RequiresApproval { get; set; }
        public string RunbookOwner { get; set; }
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        /// <summary>
        /// State and StateReason are plain strings, matching the string filters of the request
        /// list.
        /// </summary>
        public string State { get; set; }
        public string StateReason { get; set; }
        public string Tag { get; set; }
        public int TimeSaved { get; set; }
    }

    public class RequestDetailsResource : RequestResource
    {
        /// <summary>
        /// Each entry is one field value, with name, type, timezone offset and value.
        /// </summary>
        public IList<FieldValueResource> Data { get; set; }
    }

}
