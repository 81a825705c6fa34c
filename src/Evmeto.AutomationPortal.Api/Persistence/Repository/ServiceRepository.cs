/*
 * Reads services for the current user with filtering, sorting and keyset paging. Administrators
 * and developers see every active, non-deleted service. Other users see only services owning at
 * least one active, non-deleted offering of type Offering that the permission service authorizes.
 * GetServiceAsync applies the same rule to a single id. The sort dictionary from the query drives
 * both ApplySort and the keyset builder, so both order rows the same way.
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

namespace Evmeto.AutomationPortal.Api.Persistence.Repository;

using Service = Evmeto.AutomationPortal.Api.Domain.Model.Service;

public class ServiceRepository : RepositoryBase, IServiceRepository
{
    private readonly IPermissionSvc _permissionService;

    public ServiceRepository(
        AppDbContext context,
        IPaginationService paginationService,
        IPermissionSvc permissionService)
        : base(context, paginationService)
    {
        _permissionService = permissionService;
    }

    public async Task<QueryResult<Service>> GetServicesAsync(ServiceQuery query)
    {
        IDictionary<string, SortOrder> sort = query.GetSortDictionary<Service>();

        IQueryable<Service> queryable;

        if (_permissionService.IsAdministrator() || _permissionService.IsDeveloper())
        {
            // Let administrators and developer see all services
            queryable = Context.Services
                .AsNoTracking()
                .Where(s => !s.Deleted && s.Active)
                .ApplyQueryFilter(query.Filter)

                // Apply order BEFORE paging
                .ApplySort(sort);
        }
        else
        {
            var offeringFilter = new OfferingFilter();
            // Carries the caller's service Id filter over to the offering query, so only offerings
            // of the requested services go through the permission check.
            if (query.Filter?.Id != null)
            {
                offeringFilter.ServiceId = query.Filter.Id;
            }

            if (query.MobileActive)
            {
                offeringFilter.MobileActive = new NullableBoolFilter { Equal = true };
            }

            // The ids are loaded into memory first; Contains on the list is then translated into
            // an IN condition in the services query.
            IList<int> permittedServiceIds = await GetAuthorizedServiceIds(offeringFilter);

            queryable = Context.Services
                .AsNoTracking()
                .Where(s => !s.Deleted && s.Active && permittedServiceIds.Contains(s.Id))
                .ApplyQueryFilter(query.Filter)

                // Apply order BEFORE paging
                .ApplySort(sort);
        }

        // Take runs before paging, so Limit caps the total rows across all pages; zero or a
        // negative value leaves the result uncapped.
        if (query.Limit > 0)
        {
            queryable = queryable.Take(query.Limit);
        }

        // The callback resolves the reference id into the Service entity whose key values the
        // paginator uses as the cursor for the next or previous page.
        KeysetPaginationResult<Service> pagedResult = await PaginationService.KeysetPaginateAsync(
            queryable,
            builder => BuildKeysetPaginationSort(sort, builder),
            async id => await Context.Services.FindAsync(GetId<Service>(id)),
            query.PageSize);

        // FirstId and LastId stay null when the page is empty, and the null-conditional also
        // covers a null element at either end.
        var serviceResult = new QueryResult<Service>(pagedResult)
        {
            FirstId = pagedResult.Data.Any() ? pagedResult.Data[0]?.Id : null,
            LastId = pagedResult.Data.Any() ? pagedResult.Data[^1]?.Id : null,
        };

        return serviceResult;
    }

    public async Task<Result<Service>> GetServiceAsync(int serviceId)
    {
        Service? service = await Context.Services.FindAsync(serviceId);

        // Existence is checked before permission, so a missing, deleted or inactive service gives
        // not-found even to a user who could not access it.
        if (service is null || service.Deleted || !service.Active)
        {
            throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Service", serviceId));
        }

        if (!_permissionService.IsAdministrator() && !_permissionService.IsDeveloper())
        {
            // Check if the logged in User can access this service
            OfferingFilter offeringFilter = new()
            {
                ServiceId = new IdFilter { Equal = serviceId },
            };
            IList<int> permittedServiceIds = await GetAuthorizedServiceIds(offeringFilter);

            if (!permittedServiceIds.Contains(serviceId))
            {
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, "Service", serviceId));
            }
        }

        return new Result<Service>(service);
    }

    /// <summary>
    /// Returns the distinct ServiceId values of the offerings that survive the permission check.
    /// Several offerings of one service collapse to a single id, and the list is empty when none
    /// are authorized.
    /// </summary>
    private async Task<IList<int>> GetAuthorizedServiceIds(AutoFilterer.Abstractions.IFilter offeringFilter)
    {
        IQueryable<Offering> query = Context.Offerings
            .AsNoTracking()
            .Where(o => !o.Deleted && o.Active && o.OfferingType == OfferingType.Offering)
            .ApplyQueryFilter(offeringFilter);

        List<Offering> allowedOfferings = await OfferingRepository.GetOfferingsForAuthorizationCheck(query);

        IEnumerable<Offering> authorizedOfferings =
            await _permissionService.GetAuthorizedOfferingsAsync(
                allowedOfferings,
                OfferingGroupType.All,
                true
            );

        return authorizedOfferings.Select(o => o.ServiceId).Distinct().ToList();
    }

    /// <summary>
    /// Adds one keyset column per sort key, in dictionary order. An unsupported key throws an
    /// OrderByException that lists Service.SortableFields.
    /// </summary>
    private static void BuildKeysetPaginationSort(
        IDictionary<string, SortOrder> sort,
        KeysetPaginationBuilder<Service> builder)
    {
        foreach (var (field, direction) in sort)
        {
            switch (field)
            {
                case nameof(Service.Id):
                    builder = BuildKeysetPaginationSort(builder, direction, entity => entity.Id);
                    break;

                case nameof(Service.Created):
                    builder = BuildKeysetPaginationSort(builder, direction, entity => entity.Created);
                    break;

                case nameof(Service.Updated):
                    builder = BuildKeysetPaginationSort(builder, direction, entity => entity.Updated);
                    break;

                case nameof(Service.Name):
                    builder = BuildKeysetPaginationSort(builder, direction, entity => entity.Name);
                    break;

                case nameof(Service.Order):
                    builder = BuildKeysetPaginationSort(builder, direction, entity => entity.Order);
                    break;

                case nameof(Service.Owner):
                    builder = BuildKeysetPaginationSort(builder, direction, entity => entity.Owner);
                    break;

                default:
                    var supportedFields = string.Join(",", Service.SortableFields);
                    throw new OrderByException(string.Format(Resources.NotSupportedOrderByField, field, supportedFields));
            }
        }

        // Keyset paging needs a unique final key, so Id is appended ascending unless the caller
        // already sorted on it; for example, a Name sort becomes Name then Id ascending.
        if (!sort.ContainsKey(nameof(Service.Id)))
        {
            builder.Ascending(entity => entity.Id);
        }
    }
}
