/*
 * Query-string filters for listing offerings, adding to the inherited id and date filters one per
 * offering property a client may narrow by, including cost and time saved, folder, service,
 * approval and external-id requirements and tag.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingFilterResource : ObjectFilterResourceBase
    {
        /// <summary>
        /// Filter types follow the property types: decimal for cost saved, int for time saved,
        /// nullable kinds for the nullable folder id and mobile flag.
        /// </summary>
        [FromQuery(Name = "costSaved")]
        public DecimalFilter CostSaved { get; set; }

        [FromQuery(Name = "description")]
        public LongStringFilter Description { get; set; }

        [FromQuery(Name = "folderId")]
        public NullableIdFilter FolderId { get; set; }

        [FromQuery(Name = "mobileActive")]
        public NullableBoolFilter MobileActive { get; set; }
        
        [FromQuery(Name = "name")]
        public StringFilter Name { get; set; }

        [FromQuery(Name = "owner")]
        public StringFilter Owner { get; set; }

        [FromQuery(Name = "requiresApproval")]
        public BoolFilter RequiresApproval { get; set; }

        [FromQuery(Name = "requiresExternalId")]
        public BoolFilter RequiresExternalId { get; set; }
        
        [FromQuery(Name = "serviceId")]
        public IdFilter ServiceId { get; set; }

        [FromQuery(Name = "tag")]
        public StringFilter Tag { get; set; }

        [FromQuery(Name = "timeSaved")]
        public IntFilter TimeSaved { get; set; }
    }
}
