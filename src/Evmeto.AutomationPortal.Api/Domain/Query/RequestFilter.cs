/*
 * Filter shape for requests, inheriting id and timestamp filters and adding filters on cost, time,
 * state, ownership and linked offering or service fields. Message uses LongStringFilter; the other
 * text fields use StringFilter.
 */
using AutoFilterer.Attributes;
using AutoFilterer.Enums;
using AutoFilterer.Types;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class RequestFilter : ObjectFilterBase
    {
        public DecimalFilter CostSaved { get; set; }

        public StringFilter ExternalId { get; set; }

        public LongStringFilter Message { get; set; }

        public IdFilter OfferingId { get; set; }

        public StringFilter OfferingName { get; set; }

        public StringFilter RequestedBy { get; set; }

        public StringFilter RunbookOwner  { get; set; }

        public IdFilter ServiceId { get; set; }

        public StringFilter ServiceName { get; set; }

        public StringFilter State { get; set; }

        public StringFilter StateReason { get; set; }

        public StringFilter Tag { get; set; }

        public IntFilter TimeSaved { get; set; }
    }
}
