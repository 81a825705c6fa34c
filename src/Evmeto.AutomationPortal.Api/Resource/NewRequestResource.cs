/*
 * Input for a new request against an offering.
 */
using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class NewRequestResource
    {
        public int OfferingId { get; set; }
        public string ExternalId { get; set; }
        public int TimezoneOffset { get; set; }
        /// <summary>
        /// Starts empty, so a body without data yields an empty list.
        /// </summary>
        public IList<NewFieldValueResource> Data { get; set; } = new List<NewFieldValueResource>();
    }
}
