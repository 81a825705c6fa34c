/*
 * Filter shape for offerings, built on ObjectFilterBase so it also inherits the id and timestamp
 * filters. Each property uses the filter type that matches its column: decimal, int and id filters
 * for numbers, LongStringFilter for description text, and StringFilter or BoolFilter for other
 * string and bool fields.
 */
using AutoFilterer.Attributes;
using AutoFilterer.Enums;
using AutoFilterer.Types;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class OfferingFilter : ObjectFilterBase
    {
        public DecimalFilter CostSaved { get; set; }

        public LongStringFilter Description { get; set; }

        public NullableBoolFilter MobileActive { get; set; }

        public StringFilter Name { get; set; }

        public OfferingTypeFilter OfferingType { get; set; }

        public StringFilter Owner { get; set; }

        public BoolFilter RequiresApproval { get; set; }

        public BoolFilter RequiresExternalId { get; set; }

        /// <summary>
        /// Uses the nullable id filter, so callers can also ask for rows whose parent is or is not
        /// null.
        /// </summary>
        public NullableIdFilter ItemParentId { get; set; }

        public IdFilter ServiceId { get; set; }
        
        public StringFilter Tag { get; set; }

        public IntFilter TimeSaved { get; set; }
    }
}
