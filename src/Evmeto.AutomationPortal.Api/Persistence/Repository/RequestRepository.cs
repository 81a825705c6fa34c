/*
 * Reads and stages changes to service requests and their history through the EF Core context,
 * keeping non-administrators to the requests their offering permissions allow. The two list
 * methods follow the same path. They build a queryable, apply the caller's filter and sort, and
 * optionally cap the row count. Then they pass it to the keyset pagination service with a sort
 * builder that turns sort field names into key expressions. The single-request reads load the
 * request, throw not-found if it is missing, then ask the permission service and throw forbidden
 * if access is denied. The add, update and remove methods only stage changes in the shared
 * context, so saving is left to the caller.
 */
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Persistence.Context;

using Microsoft.EntityFrameworkCore;

using MR.AspNetCore.Pagination;
using MR.EntityFrameworkCore.KeysetPagination;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    /// <summary>
    /// Implementation for the <see cref="IRequestRepository"/>
    /// </summary>
    public class RequestRepository : RepositoryBase, IRequestRepository
    {
        /// <summary>
        /// Answers every access question here: whether the user is an administrator or developer,
        /// which offerings they are authorized for, their user name, and whether they may see a
        /// given request.
        /// </summary>
        private readonly IPermissionSvc _permissionService;

        public RequestRepository(AppDbContext context, IPaginationService paginationService, IPermissionSvc permissionService) : base(context, paginationService)
        {
            _permissionService = permissionService;
        }

        /// <summary>
        /// Administrators get every request not flagged as deleted. Everyone else gets a request
        /// only through one of three permission routes, checked per offering. The sort dictionary
        /// is computed once and feeds both ApplySort and the keyset builder, so the query order and
        /// the pagination keys agree.
        /// </summary>
        public async Task<QueryResult<Request>> GetRequestsAsync(RequestQuery query)
        {
            var sort = query.GetSortDictionary<Request>();

            IQueryable<Request> queryable;

            if (_permissionService.IsAdministrator())
            {
                // No need to check permissions, returning all the requests
                queryable = Context.Requests.AsNoTracking()
                    .Include(r => r.Offering)
                    .Where(r => !r.Deleted)
                    .ApplyQueryFilter(query.Filter)
                    .ApplySort(sort);
            }
            else
            {
                // Copies only the offering-related fields of the request filter. This limits the
                // permission check to offerings the request filter could match. With no filter,
                // every non-deleted, active offering of type Offering is checked.
                var offeringFilter = new OfferingFilter();

                if (query.Filter?.OfferingId != null)
                {
                    offeringFilter.Id = query.Filter.OfferingId;
                }

                if (query.Filter?.OfferingName != null)
                {
                    offeringFilter.Name = query.Filter.OfferingName;
                }

                if (query.Filter?.ServiceId != null)
                {
                    offeringFilter.ServiceId = query.Filter.ServiceId;
                }

                var offeringsQueryable = Context.Offerings
                    .AsNoTracking()
                    .Where(o => !o.Deleted && o.Active && o.OfferingType == OfferingType.Offering)
                    .ApplyQueryFilter(offeringFilter);

                // Get the list of offerings that must be validated for permission access
                var offerings = await OfferingRepository.GetOfferingsForAuthorizationCheck(offeringsQueryable);

                // Get the offerings for approval and team group types
                var offeringsForApprovalAndTeamGroup = await _permissionService.GetAuthorizedOfferingsAsync(offerings, OfferingGroupType.AdTeamGroup, false);
                // Materialized as a list of ids so that Contains in the request query below can be
                // translated by EF Core into an IN condition.
                var authorizedOfferingsForApprovalAndTeamGroups = offeringsForApprovalAndTeamGroup.Select(o => o.Id).ToList();

                // Get the offerings for the security group type
                var offeringsForSecurityGroup = await _permissionService.GetAuthorizedOfferingsAsync(offerings, OfferingGroupType.AdSecurityGroup, false);
                var authorizedOfferingsForSecurityGroups = offeringsForSecurityGroup.Select(o => o.Id).ToList();

                // Compared with RequestedBy in the two routes that only expose the user's own
                // requests.
                var currentUser = _permissionService.GetUserName();

                // Worked example: a user authorized for offering 5 through a team group sees every
                // request on offering 5. If authorized for offering 7 only through a security
                // group, they see just the requests on 7 they made themselves. If the user is a
                // developer, they also see their own requests on any offering. The request filter
                // is applied on top of this.
                queryable = Context.Requests.AsNoTracking()
                    .Include(r => r.Offering)
                    .Where(r => !r.Deleted &&
                             (authorizedOfferingsForApprovalAndTeamGroups.Contains(r.OfferingId)
                             || (authorizedOfferingsForSecurityGroups.Contains(r.OfferingId) && r.RequestedBy == currentUser)
                             || ((_permissionService.IsDeveloper() && r.RequestedBy == currentUser))))
                    .ApplyQueryFilter(query.Filter)
                    .ApplySort(sort);
            }

            // A Limit of zero or less leaves the query uncapped. Otherwise only the first Limit
            // rows of the sorted query reach pagination.
            if (query.Limit > 0)
            {
                queryable = queryable.Take(query.Limit);
            }

            // The last delegate turns a cursor id string into a key via GetId and loads that row
            // with FindAsync. That row is the reference the keyset pagination works from; PageSize
            // sets the page length.
            var result = await PaginationService.KeysetPaginateAsync(queryable, builder => BuildKeysetPaginationSort(sort, builder), async (string id) => await Context.Requests.FindAsync(GetId<Request>(id)),
                query.PageSize);

            // On an empty page both ids are null. Otherwise they are the ids of the first and last
            // rows of the returned page.
            return new QueryResult<Request>(result)
            {
                FirstId = !result.Data.Any() ? null : result.Data[0]?.Id,
                LastId = !result.Data.Any() ? null : result.Data[^1]?.Id,
            };
        }

        /// <summary>
        /// Loads the offering with its fields and the secure data, and keeps the entity tracked,
        /// unlike the list query. Existence is checked before permission, so an unknown id gives
        /// not-found while an existing but inaccessible one gives forbidden.
        /// </summary>
        public async Task<Result<Request>> GetRequestAsync(int requestId)
        {
            var request = await Context.Requests.Include(r => r.Offering)
                .ThenInclude(o => o.Fields)
                .Include(r => r.SecureData)
                .SingleOrDefaultAsync(i => i.Id == requestId);

            if (request is null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, nameof(Request), requestId));
            }

            var isAuthorized = await _permissionService.IsRequestAuthorizedAsync(request);
            if (!isAuthorized)
            {
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, nameof(Request), requestId));
            }

            return new Result<Request>(request);
        }

        /// <summary>
        /// Authorizes against the parent request before touching history. An unknown or
        /// inaccessible request id therefore fails the same way as in GetRequestAsync, and no
        /// history rows are read. History rows are then restricted to that request id before the
        /// caller's filter and sort.
        /// </summary>
        public async Task<QueryResult<RequestHistory>> GetRequestHistoryAsync(int requestId, RequestHistoryQuery query)
        {
            var request = await Context.Requests.Include(r => r.Offering)
                .SingleOrDefaultAsync(i => i.Id == requestId);

            if (request is null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, nameof(Request), requestId));
            }

            var isAuthorized = await _permissionService.IsRequestAuthorizedAsync(request);
            if (!isAuthorized)
            {
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, nameof(Request), requestId));
            }

            var sort = query.GetSortDictionary<RequestHistory>();

            var queryable = Context.RequestHistories.AsNoTracking()
                .Where(history => history.RequestId == requestId)
                .ApplyQueryFilter(query.Filter)
                .ApplySort(sort);

            // Same cap rule as the request list: zero or less means no cap.
            if (query.Limit > 0)
            {
                queryable = queryable.Take(query.Limit);
            }
            var result = await PaginationService.KeysetPaginateAsync(queryable, builder => BuildKeysetPaginationSort(sort, builder), async (string id) => await Context.RequestHistories.FindAsync(GetId<RequestHistory>(id)),
                query.PageSize);

            return new QueryResult<RequestHistory>(result)
            {
                FirstId = !result.Data.Any() ? null : result.Data[0]?.Id,
                LastId = !result.Data.Any() ? null : result.Data[^1]?.Id,
            };
        }

        /// <summary>
        /// Looks the state up by its key string with FindAsync, which can return an already-tracked
        /// instance without a database query. An unknown state throws not-found instead of
        /// returning null.
        /// </summary>
        public async Task<Result<RequestState>> GetRequestState(string state)
        {
            var requestState = await Context.RequestStates.FindAsync(state);

            if (requestState is null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.RequestStateNotFound, state));
            }

            return new Result<RequestState>(requestState);
        }

        /// <summary>
        /// Only starts tracking the request as added; the insert happens when the caller saves the
        /// context. The returned entity is the tracked instance.
        /// </summary>
        public async Task<Result<Request>> AddAsync(Request request)
        {
            var entry = await Context.Requests.AddAsync(request);
            return new Result<Request>(entry.Entity);
        }

        /// <summary>
        /// Staged like AddAsync; nothing is written until the context is saved.
        /// </summary>
        public async Task<Result<RequestHistory>> AddHistoryAsync(RequestHistory requestHistory)
        {
            var entry = await Context.RequestHistories.AddAsync(requestHistory);
            return new Result<RequestHistory>(entry.Entity);
        }

        /// <summary>
        /// Staged like AddAsync; nothing is written until the context is saved.
        /// </summary>
        public async Task<Result<SecureRequestData>> AddSecureRequestDataAsync(SecureRequestData secureRequestData)
        {
            var entry = await Context.SecureRequestData.AddAsync(secureRequestData);
            return new Result<SecureRequestData>(entry.Entity);
        }

        /// <summary>
        /// Overwrites the tracked request's values with the current database values, discarding any
        /// unsaved changes made to it in this context.
        /// </summary>
        public async Task ReloadAsync(Request request)
        {
            var entry = Context.Entry(request);
            await entry.ReloadAsync();
        }

        /// <summary>
        /// Attaches the request and marks it for update in the context. The database row changes
        /// only when the caller saves.
        /// </summary>
        public Request Update(Request request)
        {
            var entry = Context.Requests.Update(request);
            return entry.Entity;
        }

        /// <summary>
        /// Marks the request for a real delete on save. This differs from the Deleted flag that the
        /// list query filters on.
        /// </summary>
        public void Remove(Request request)
        {
            Context.Requests.Remove(request);
        }

        /// <summary>
        /// Each sort entry is applied in dictionary order, so the first entry is the primary key of
        /// the keyset. A name outside the switch throws OrderByException. The exception message
        /// lists Request.SortableFields.
        /// </summary>
        private static void BuildKeysetPaginationSort(IDictionary<string, SortOrder> sort, KeysetPaginationBuilder<Request> builder)
        {
            foreach (var (name, sortOrder) in sort)
            {
                switch (name)
                {
                    case "Id":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Id);
                        break;
                    case "Created":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Created);
                        break;
                    case "Updated":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Updated);
                        break;
                    case "CostSaved":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.CostSaved);
                        break;
                    case "ExternalId":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.ExternalId);
                        break;
                    case "OfferingId":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.OfferingId);
                        break;
                    case "OfferingName":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.OfferingName);
                        break;
                    case "RequestedBy":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.RequestedBy);
                        break;
                    case "RunbookOwner":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.RunbookOwner);
                        break;
                    case "ServiceId":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.ServiceId);
                        break;
                    case "ServiceName":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.ServiceName);
                        break;
                    case "State":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.State);
                        break;
                    case "StateReason":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.StateReason);
                        break;
                    case "Tag":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Tag);
                        break;
                    case "TimeSaved":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.TimeSaved);
                        break;
                    default:
                        var supportedOrders = string.Join(",", Request.SortableFields);
                        throw new OrderByException(string.Format(Resources.NotSupportedOrderByField, name, supportedOrders));
                }
            }

            // Id is added as a final ascending key when the caller did not sort by it, to make
            // keyset positions unique. Example: sort {Created: descending} becomes Created
            // descending then Id ascending. Two requests created at the same instant still keep a
            // fixed order across pages.
            if (!sort.ContainsKey("Id"))
            {
                builder.Ascending(entity => entity.Id);
            }
        }

        /// <summary>
        /// Same mapping as the request overload, but over the RequestHistory fields. Unknown names
        /// report RequestHistory.SortableFields.
        /// </summary>
        private static void BuildKeysetPaginationSort(IDictionary<string, SortOrder> sort, KeysetPaginationBuilder<RequestHistory> builder)
        {
            foreach (var (name, sortOrder) in sort)
            {
                switch (name)
                {
                    case "Id":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Id);
                        break;
                    case "Created":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Created);
                        break;
                    case "RequestId":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.RequestId);
                        break;
                    case "Action":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.Action);
                        break;
                    case "User":
                        RepositoryBase.BuildKeysetPaginationSort(builder, sortOrder, entity => entity.User);
                        break;
                    default:
                        var supportedOrders = string.Join(",", RequestHistory.SortableFields);
                        throw new OrderByException(string.Format(Resources.NotSupportedOrderByField, name, supportedOrders));
                }
            }

            // Same Id tie-breaker rule as for requests, so history rows with equal sort values
            // keep a stable order between pages.
            if (!sort.ContainsKey("Id"))
            {
                builder.Ascending(entity => entity.Id);
            }
        }
    }
}
