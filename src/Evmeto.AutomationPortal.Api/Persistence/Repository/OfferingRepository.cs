/*
 * Serves offering and folder reads for the current user from the EF Core context, with access
 * decided by the injected permission service. Single-item reads load one row, throw not-found or
 * forbidden exceptions, and wrap the entity in a Result. Each list read builds a base IQueryable
 * and passes it to the private GetOfferingsAsync, which applies the caller's filter and sort. For
 * users who are neither administrator nor developer, that method also narrows the set to permitted
 * IDs, and it then keyset-paginates the result. Both GetAuthorizedOfferingIds overloads load a
 * slim projection of the candidate rows and ask the permission service which ones the user may
 * access. The BuildKeysetPaginationSort overloads map sort names to keyset columns and always
 * include Id among them.
 */
using System.Text.Json;
using AutoFilterer.Abstractions;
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

public class OfferingRepository : RepositoryBase, IOfferingRepository
{
    /// <summary>
    /// Supplies the current user name, the administrator and developer role checks, and the
    /// per-offering authorization decisions used by every read in this class.
    /// </summary>
    private readonly IPermissionSvc _permissionService;

    /// <summary>
    /// The context and pagination service go to the base class, which exposes them here as Context
    /// and PaginationService.
    /// </summary>
    public OfferingRepository(AppDbContext context, IPaginationService paginationService,
        IPermissionSvc permissionService) : base(context,
        paginationService)
    {
        _permissionService = permissionService;
    }

    /// <summary>
    ///     Get the offering with its associated fields and query by given offeringId
    /// </summary>
    /// <exception cref="ResourceNotFoundException"></exception>
    public async Task<Result<Offering>> GetOfferingAsync(int offeringId)
    {
        // The user name scopes the Favorites include, so only the caller's own favorite rows are
        // loaded.
        var userName = _permissionService.GetUserName();

        // Soft-deleted fields, list values, parameters and outputs are filtered out, and fields
        // are ordered by Order. The later Include(o => o.Fields) calls only open further
        // ThenInclude paths from Fields. A missing id becomes a ResourceNotFoundException rather
        // than a null result.
        var offering =
            await Context.Offerings
                    .Include(o => o.Favorites.Where(f => f.User == userName && f.ResourceType == "Offering"))
                    .Include(o => o.Fields.Where(f => f.Deleted == false).OrderBy(f => f.Order))
                    .Include(o => o.Fields)
                    .ThenInclude(f => f.List)
                    .ThenInclude(l => l.Values.Where(v => v.Deleted == false)) // filter allowed value deleted
                    .Include(o => o.Fields)
                    .ThenInclude(f => f.Query)
                    .ThenInclude(q => q.FieldParameters.Where(p => p.Deleted == false))
                    .Include(o => o.Fields)
                    .ThenInclude(f => f.Query)
                    .ThenInclude(q => q.QueryParameters.Where(p => p.Deleted == false))
                    .Include(o => o.Fields)
                    .ThenInclude(f => f.Query)
                    .ThenInclude(q => q.QueryOutputs.Where(qo => qo.Deleted == false))
                    .SingleOrDefaultAsync(o => o.Id == offeringId)
                ?? throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Offering", offeringId));

        // Plain offerings are checked directly against the permission service across all group
        // types, whatever the caller's role.
        if (offering.OfferingType == OfferingType.Offering)
        {
            var isOfferingAuthorized =
                await _permissionService.IsOfferingAuthorizedAsync(offering, OfferingGroupType.All);
            if (!isOfferingAuthorized)
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, "Offering",
                    offeringId));
        }

        // If it is a folder and the user getting it is not an administrator or developer role, we must still check authorization
        if (offering.OfferingType == OfferingType.Folder && !_permissionService.IsAdministrator() &&
            !_permissionService.IsDeveloper())
        {
            // The set check runs on a filter matching only this id. Because
            // GetAuthorizedOfferingIds adds not-deleted and active conditions, a deleted or
            // inactive folder yields an empty list and is reported as forbidden to these users.
            var folderFilter = new Domain.Query.OfferingFilter
                { Id = new IdFilter { Equal = offeringId } };
            var permittedIds = await GetAuthorizedOfferingIds(folderFilter);
            if (!permittedIds.Contains(offeringId))
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, "Offering",
                    offeringId));
        }

        return new Result<Offering>(offering);
    }

    /// <summary>
    /// Loads the row without includes and accepts it only if it is not a plain offering. An
    /// offering id therefore produces a "Folder" not-found error rather than a forbidden one.
    /// </summary>
    public async Task<Result<Offering>> GetFolderAsync(int folderId)
    {
        var offering = await Context.Offerings
            .SingleOrDefaultAsync(o => o.Id == folderId);

        if (offering == null || offering.OfferingType == OfferingType.Offering)
            throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Folder", folderId));

        // If it is a folder and the user getting it is not an administrator or developer role, we must still check authorization
        if (offering.OfferingType == OfferingType.Folder && !_permissionService.IsAdministrator() &&
            !_permissionService.IsDeveloper())
        {
            // Same set-based check as in GetOfferingAsync. A non-admin user gets forbidden for a
            // folder that is deleted or inactive, while administrators and developers get the row
            // back regardless.
            var folderFilter = new Domain.Query.OfferingFilter
                { Id = new IdFilter { Equal = folderId } };
            var permittedIds = await GetAuthorizedOfferingIds(folderFilter);
            if (!permittedIds.Contains(folderId))
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, "Folder",
                    folderId));
        }

        return new Result<Offering>(offering);
    }

    /// <summary>
    ///     Get all accessible offerings
    /// </summary>
    public async Task<QueryResult<Offering>> GetOfferingsAsync(OfferingQuery query)
    {
        var userName = _permissionService.GetUserName();

        // The base set for all list reads is non-deleted, active offerings of any type, with only
        // the caller's favorites attached.
        var offeringsQuery = Context.Offerings
            .AsNoTracking()
            .Include(o => o.Favorites.Where(f => f.ResourceType == "Offering" && f.User == userName))
            .Where(o => !o.Deleted && o.Active);

        return await GetOfferingsAsync(query, offeringsQuery);
    }

    /// <summary>
    ///     Get all accessible offerings that are marked as favorites by the user
    /// </summary>
    public async Task<QueryResult<Offering>> GetFavoriteOfferingsAsync(OfferingQuery query)
    {
        var userName = _permissionService.GetUserName();

        // An offering qualifies only if at least one favorite row of resource type "Offering"
        // belongs to this user. The same condition filters the included favorites.
        var offeringsQuery = Context.Offerings
            .AsNoTracking()
            .Include(o => o.Favorites.Where(f => f.ResourceType == "Offering" && f.User == userName))
            .Where(o => !o.Deleted && o.Active && o.Favorites.Count(f => f.ResourceType == "Offering" && f.User == userName) > 0);

        return await GetOfferingsAsync(query, offeringsQuery);
    }

    /// <summary>
    ///     Get all accessible offerings based on the service ID
    /// </summary>
    public async Task<QueryResult<Offering>> GetServiceOfferingsAsync(int serviceId, OfferingQuery query)
    {
        // The service must exist, be active and not be deleted. Otherwise a not-found error is
        // raised before any offering query runs.
        var service = await Context.Services.FindAsync(serviceId);
        if (service == null || service.Deleted || !service.Active) throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Service", serviceId));

        var userName = _permissionService.GetUserName();

        // Only top-level plain offerings are returned: ItemParentId == null excludes offerings
        // placed inside a folder.
        var offeringsQuery = Context.Offerings
            .AsNoTracking()
            .Include(o => o.Favorites.Where(f => f.User == userName && f.ResourceType == "Offering"))
            .Where(o => !o.Deleted && o.Active && o.ServiceId == serviceId && o.OfferingType == OfferingType.Offering 
                                               && o.ItemParentId == null);

        return await GetOfferingsAsync(query, offeringsQuery);
    }
        
    /// <summary>
    ///     Get all accessible Folders based on the service ID
    /// </summary>
    public async Task<QueryResult<Offering>> GetServiceFoldersAsync(int serviceId, OfferingQuery query)
    {
        var service = await Context.Services.FindAsync(serviceId);
        if (service == null || service.Deleted || !service.Active) throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Service", serviceId));

        // Folders are listed without the Favorites include, and nested folders are not excluded by
        // parent.
        var offeringsQuery = Context.Offerings
            .AsNoTracking()
            .Where(o => !o.Deleted && o.Active && o.ServiceId == serviceId && o.OfferingType == OfferingType.Folder);

        return await GetOfferingsAsync(query, offeringsQuery);
    }

    /// <summary>
    /// Lists the active, non-deleted plain offerings whose parent is the given folder, after
    /// confirming a folder row with that id exists.
    /// </summary>
    public async Task<QueryResult<Offering>> GetFolderOfferingsAsync(int folderId, OfferingQuery query)
    {
        var folder = await Context.Offerings
            .FirstOrDefaultAsync(o => o.Id == folderId && o.OfferingType == OfferingType.Folder);
        if (folder == null) throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Folder", folderId));

        var userName = _permissionService.GetUserName();

        var offeringsQuery = Context.Offerings
            .AsNoTracking()
            .Include(o => o.Favorites.Where(f => f.User == userName && f.ResourceType == "Offering"))
            .Where(o => !o.Deleted && o.Active && o.ItemParentId == folderId && o.OfferingType == OfferingType.Offering);

        return await GetOfferingsAsync(query, offeringsQuery);
    }
        
    /// <summary>
    /// Execute query based on report query builder DTO against the previous offering set
    /// </summary>
    /// <param name="apiQuery">Object containing filter, sorting and pagination parameters</param>
    /// <param name="offeringsQuery">Previous query set</param>
    private async Task<QueryResult<Offering>> GetOfferingsAsync(OfferingQuery apiQuery, IQueryable<Offering> offeringsQuery)
    {
        // The sort dictionary drives both the query order and the keyset columns built later, so
        // the two always agree.
        var sort = apiQuery.GetSortDictionary<Offering>();

        // Administrators and developers skip the permission narrowing, so their filtered, sorted
        // query goes straight to pagination.
        if (_permissionService.IsAdministrator() || _permissionService.IsDeveloper())
        {
            // No further filtering required
            offeringsQuery = offeringsQuery.ApplyQueryFilter(apiQuery.Filter)
                .ApplySort(sort);
        }
        else
        {
            // For other users, the filtered set is first used only to collect candidate ids for
            // the permission check, which loads every matching row before paging.
            offeringsQuery = offeringsQuery.ApplyQueryFilter(apiQuery.Filter);
            var permittedOfferingIds = await GetAuthorizedOfferingIds(offeringsQuery);

            var userName = _permissionService.GetUserName();

            // The query is rebuilt from Context.Offerings restricted to the permitted ids. The
            // favorites include and the sort are applied again because the new query starts fresh.
            // Example: the filter matches ids 3, 5 and 8 and permission allows 3 and 8, so the
            // query becomes Where Id in {3, 8}.
            offeringsQuery = Context.Offerings
                .AsNoTracking()
                .Include(o => o.Favorites.Where(f => f.ResourceType == "Offering" && f.User == userName))
                .Where(o => permittedOfferingIds.Contains(o.Id))
                .ApplySort(sort);
        }

        // A positive Limit caps the rows handed to the paginator, while zero or a negative value
        // leaves the set uncapped.
        if (apiQuery.Limit > 0)
            offeringsQuery = offeringsQuery.Take(apiQuery.Limit);

        // The reference callback turns the cursor id from the request into the Offering row the
        // keyset comparison starts from, and PageSize sets the number of rows per page.
        var result = await PaginationService.KeysetPaginateAsync(
            offeringsQuery,
            builder => BuildKeysetPaginationSort(sort, builder),
            async id => await Context.Offerings.FindAsync(GetId<Offering>(id)),
            apiQuery.PageSize
        );

        // FirstId and LastId are taken from the returned page and stay null when the page is
        // empty.
        return new QueryResult<Offering>(result)
        {
            FirstId = result.Data.Any() ? result.Data[0]?.Id : null,
            LastId = result.Data.Any() ? result.Data[^1]?.Id : null
        };
    }

    /// <summary>
    ///     Find out which IDs from filtered set of offerings can the user actually access
    /// </summary>
    private async Task<IList<int>> GetAuthorizedOfferingIds(IFilter offeringFilter)
    {
        // Only active, non-deleted offerings are candidates, and the given filter is applied on
        // top. The single-item checks pass an Id-equals filter, so this set has at most one row.
        var offeringQuery = Context.Offerings.AsNoTracking().Where(o => !o.Deleted && o.Active)
            .ApplyQueryFilter(offeringFilter);

        return await GetAuthorizedOfferingIds(offeringQuery);
    }

    /// <summary>
    ///     Find out which IDs from filtered set of offerings can the user actually access
    /// </summary>
    private async Task<IList<int>> GetAuthorizedOfferingIds(IQueryable<Offering> offeringQuery)
    {
        // The candidate rows are materialised once, and the permission service then decides which
        // of them this user may access across all group types.
        var authorizationOfferings = await GetOfferingsForAuthorizationCheck(offeringQuery);

        var authorizedOfferings =
            await _permissionService.GetAuthorizedOfferingsAsync(authorizationOfferings,
                OfferingGroupType.All);

        // Only the ids are kept, for the Contains checks and the
        // Where(permittedOfferingIds.Contains(o.Id)) filter used by callers.
        return authorizedOfferings.Select(o => o.Id).ToList();
    }

    /// <summary>
    ///     Optimise EF query throughput by reducing the number of database calls needed when performing the matrix lookup.
    /// </summary>
    public static Task<List<Offering>> GetOfferingsForAuthorizationCheck(IQueryable<Offering> offeringQuery)
    {
        // The projection copies only Id, ServiceId, the three group columns, OfferingType,
        // RequiresApproval, ItemParentId and Children. The permission service therefore receives
        // Offering objects whose other properties hold default values.
        return offeringQuery.Include(o => o.Children).Select(o => new Offering
        {
            Id = o.Id,
            ServiceId = o.ServiceId,
            AdSecurityGroup = o.AdSecurityGroup,
            AdApprovalGroup = o.AdApprovalGroup,
            AdTeamGroup = o.AdTeamGroup,
            OfferingType = o.OfferingType,
            RequiresApproval = o.RequiresApproval,
            ItemParentId = o.ItemParentId,
            Children = o.Children
        }).ToListAsync();
    }

    /// <summary>
    /// Checks run in order: the offering exists, it is a plain offering, and the user is
    /// authorized. Folders raise PortalApiException before any markdown lookup, and a missing
    /// markdown row is reported as not found.
    /// </summary>
    public async Task<Result<OfferingMarkdown>> GetOfferingMarkdownAsync(int offeringId)
    {
        var offering = await Context.Offerings.FindAsync(offeringId);
        if (offering == null)
            throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Offering", offeringId));

        if (offering.OfferingType != OfferingType.Offering)
            throw new PortalApiException(Resources.MarkdownNotSupported);

        var isOfferingAuthorized = await _permissionService.IsOfferingAuthorizedAsync(offering, OfferingGroupType.All);
        if (!isOfferingAuthorized)
            throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, "Offering", offeringId));

        // If several markdown rows share the offering id, FirstOrDefaultAsync returns one of them.
        var offeringMarkdown =
            await Context.OfferingMarkdowns.Where(markdown => markdown.OfferingId == offeringId).FirstOrDefaultAsync();

        if (offeringMarkdown == null)
            throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "OfferingMarkdown",
                offeringId));

        return new Result<OfferingMarkdown>(offeringMarkdown);
    }
    
    /// <summary>
    /// Each sort entry becomes one keyset column in dictionary order. Example: {Name: descending}
    /// yields Name in the given order, followed by Id ascending.
    /// </summary>
    private static void BuildKeysetPaginationSort(IDictionary<string, SortOrder> sort,
        KeysetPaginationBuilder<Offering> builder)
    {
        foreach (var (field, order) in sort)
            switch (field)
            {
                case nameof(Offering.Id):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Id);
                    break;
                case nameof(Offering.Created):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Created);
                    break;
                case nameof(Offering.Updated):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Updated);
                    break;
                case nameof(Offering.CostSaved):
                    BuildKeysetPaginationSort(builder, order, entity => entity.CostSaved);
                    break;
                case nameof(Offering.ItemParentId):
                    BuildKeysetPaginationSort(builder, order, entity => entity.ItemParentId);
                    break;
                case nameof(Offering.MobileActive):
                    BuildKeysetPaginationSort(builder, order, entity => entity.MobileActive);
                    break;
                case nameof(Offering.Name):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Name);
                    break;
                case nameof(Offering.Order):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Order);
                    break;
                case nameof(Offering.Owner):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Owner);
                    break;
                case nameof(Offering.RequiresApproval):
                    BuildKeysetPaginationSort(builder, order, entity => entity.RequiresApproval);
                    break;
                case nameof(Offering.RequiresExternalId):
                    BuildKeysetPaginationSort(builder, order, entity => entity.RequiresExternalId);
                    break;
                case nameof(Offering.ServiceId):
                    BuildKeysetPaginationSort(builder, order, entity => entity.ServiceId);
                    break;
                case nameof(Offering.Tag):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Tag);
                    break;
                case nameof(Offering.TimeSaved):
                    BuildKeysetPaginationSort(builder, order, entity => entity.TimeSaved);
                    break;
                default:
                    // An unknown sort name aborts the request, and the message lists
                    // Offering.SortableFields joined with commas.
                    var inlineFields = string.Join(",", Offering.SortableFields);
                    throw new OrderByException(string.Format(Resources.NotSupportedOrderByField, field, inlineFields));
            }

        // Id is appended as the last column unless it was requested, so rows with equal sort
        // values still get a unique keyset position between pages.
        if (!sort.ContainsKey(nameof(Offering.Id)))
            builder.Ascending(entity => entity.Id);
    }
    
    /// <summary>
    /// Applies the same mapping to Field entities, using Field.SortableFields in the error message
    /// for unknown names.
    /// </summary>
    private static void BuildKeysetPaginationSort(IDictionary<string, SortOrder> sort,
        KeysetPaginationBuilder<Field> builder)
    {
        foreach (var (field, order) in sort)
            switch (field)
            {
                case nameof(Field.Id):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Id);
                    break;
                case nameof(Field.Created):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Created);
                    break;
                case nameof(Field.Updated):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Updated);
                    break;
                case nameof(Field.DefaultValue):
                    BuildKeysetPaginationSort(builder, order, entity => entity.DefaultValue);
                    break;
                case nameof(Field.Deleted):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Deleted);
                    break;
                case nameof(Field.IsQueryInput):
                    BuildKeysetPaginationSort(builder, order, entity => entity.IsQueryInput);
                    break;
                case nameof(Field.ListId):
                    BuildKeysetPaginationSort(builder, order, entity => entity.ListId);
                    break;
                case nameof(Field.Name):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Name);
                    break;
                case nameof(Field.OfferingId):
                    BuildKeysetPaginationSort(builder, order, entity => entity.OfferingId);
                    break;
                case nameof(Field.Order):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Order);
                    break;
                case nameof(Field.QueryId):
                    BuildKeysetPaginationSort(builder, order, entity => entity.QueryId);
                    break;
                case nameof(Field.ReadOnly):
                    BuildKeysetPaginationSort(builder, order, entity => entity.ReadOnly);
                    break;
                case nameof(Field.Required):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Required);
                    break;
                case nameof(Field.Type):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Type);
                    break;
                case nameof(Field.Value):
                    BuildKeysetPaginationSort(builder, order, entity => entity.Value);
                    break;
                default:
                    var inlineFields = string.Join(",", Field.SortableFields);
                    throw new OrderByException(string.Format(Resources.NotSupportedOrderByField, field, inlineFields));
            }

        // As with offerings, Id ascending is appended as the last column only when the sort does
        // not already name Id.
        if (!sort.ContainsKey(nameof(Field.Id)))
            builder.Ascending(entity => entity.Id);
    }
}
