/*
 * Holds the id, created and updated filters shared by the filter types derived from it, each bound
 * from its named query-string key.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ObjectFilterResourceBase
    {
        [FromQuery(Name = "id")]
        public IdFilter Id { get; set; }

        [FromQuery(Name = "created")]
        public DateTimeFilter Created { get; set; }

        [FromQuery(Name = "updated")]
        public DateTimeFilter Updated { get; set; }
    }
}
