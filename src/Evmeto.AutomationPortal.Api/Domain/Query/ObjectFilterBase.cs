/*
 * Shared base for entity filters, adding id and created/updated timestamp filters on top of
 * AutoFilterer's FilterBase.
 */
using AutoFilterer.Types;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class ObjectFilterBase : FilterBase
    {
        public IdFilter Id { get; set; }

        public DateTimeFilter Created { get; set; }

        public DateTimeFilter Updated { get; set; }
    }
}
