/*
 * Full view of one offering: base offering data plus its type, the StayOnRequest flag and its
 * input fields.
 */
using System.Collections.Generic;
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Resource
{ 
    public class OfferingDetailsResource : OfferingResource
    {
        public OfferingType OfferingType { get; set; }
        public bool StayOnRequest { get; set; }
        public List<FieldResource> Fields { get; set; }
    }
}
