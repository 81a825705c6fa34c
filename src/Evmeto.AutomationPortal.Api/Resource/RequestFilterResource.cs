/*
 * Defines the query-string filters for listing requests and for listing one request's history, and
 * the history list query that carries the latter under the shared filter key with Created as its
 * default sort.
 */
using System;
using Evmeto.AutomationPortal.Api.Domain;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// Request filters, one per request property a client may narrow by, on top of inherited id and
    /// date filters; offering and service names come as string filters beside their id filters.
    /// </summary>
    public class RequestFilterResource : ObjectFilterResourceBase
    {
        [FromQuery(Name = "costSaved")]
        public DecimalFilter CostSaved { get; set; }

        [FromQuery(Name = "externalId")]
        public StringFilter ExternalId { get; set; }

        [FromQuery(Name = "message")]
        public LongStringFilter Message { get; set; }

        [FromQuery(Name = "offeringId")]
        public IdFilter OfferingId { get; set; }

        [FromQuery(Name = "offeringName")]
        public StringFilter OfferingName { get; set; }

        [FromQuery(Name = "requestedBy")]
        public StringFilter RequestedBy { get; set; }

        [FromQuery(Name = "runbookOwner")]
        public StringFilter RunbookOwner { get; set; }

        [FromQuery(Name = "serviceId")]
        public IdFilter ServiceId { get; set; }

        [FromQuery(Name = "serviceName")]
        public StringFilter ServiceName { get; set; }

        [FromQuery(Name = "state")]
        public StringFilter State { get; set; }

        [FromQuery(Name = "stateReason")]
        public StringFilter StateReason { get; set; }

        [FromQuery(Name = "tag")]
        public StringFilter Tag { get; set; }

        [FromQuery(Name = "timeSaved")]
        public IntFilter TimeSaved { get; set; }

    }
    public class RequestHistoryQueryResource : QueryResource
    {
        public RequestHistoryQueryResource()
        {
            Sort = "Created";
        }
        [FromQuery(Name = Strings.Filter)]
        public RequestHistoryFilterResource Filter { get; set; }
    }
    /// <summary>
    /// Does not derive from the shared base, so it has its own created and id filters and no
    /// updated filter, plus action and user.
    /// </summary>
    public class RequestHistoryFilterResource 
    {
        [FromQuery(Name = "created")]
        public DateTimeFilter Created { get; set; }

        [FromQuery(Name = "id")]
        public IdFilter Id { get; set; }

        [FromQuery(Name = "action")]
        public StringFilter Action { get; set; }

        [FromQuery(Name = "user")]
        public StringFilter User { get; set; }
    }
}
