/*
 * Filter for request history entries, deriving from FilterBase directly and declaring only Created
 * and Id itself, so it has no Updated filter.
 */
using AutoFilterer.Attributes;
using AutoFilterer.Enums;
using AutoFilterer.Types;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class RequestHistoryFilter : FilterBase
    {
        public DateTimeFilter Created { get; set; }

        public IdFilter Id { get; set; }

        public StringFilter Action { get; set; }

        public StringFilter User { get; set; }
    }
}
