/*
 * Filter for services, inheriting id and timestamp filters and adding long-text description and
 * name filters.
 */
using AutoFilterer.Attributes;
using AutoFilterer.Enums;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class ServiceFilter : ObjectFilterBase
    {
        public LongStringFilter Description { get; set; }

        public StringFilter Name { get; set; }
    }
}
