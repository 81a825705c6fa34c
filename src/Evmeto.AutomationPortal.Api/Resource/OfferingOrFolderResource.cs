/*
 * An offering's fields plus its OfferingType, for mixed listings.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingOrFolderResource : OfferingResource
    {
        public OfferingType OfferingType { get; set; }
    }
}
