/*
 * Runs a field's stored lookup query for a caller and returns a page of its rows. QueryAsync loads
 * the field with its query and offering. It then rejects, in this order, a missing or deleted
 * field, an offering the caller may not use, a field that is not a list or table, and a field with
 * no query. Only after all four checks does it pass the stored query to the custom query service.
 * That service builds the connection and the command, then runs it.
 */
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Database;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using MR.AspNetCore.Pagination;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    public class FieldRepository : RepositoryBase, IFieldRepository
    {
        private readonly IPermissionSvc _permissionService;
        private readonly ICustomQueryService _customQueryService;

        public FieldRepository(AppDbContext context, IPaginationService paginationService, IPermissionSvc permissionService, ICustomQueryService customQueryService) : base(context, paginationService)
        {
            _permissionService = permissionService;
            _customQueryService = customQueryService;
        }

        public async Task<CustomQueryResult<CustomQueryColumn>> QueryAsync(int fieldId, CustomQuery customQuery, int queryTimeOut)
        {
            EnsureArg.IsNotNull(customQuery);

            // Both includes are needed because Query and Offering are read below. A soft-deleted
            // field or offering matches nothing here, so it is reported as not found.
            Field? field = await Context.Fields
                                    .Include(f => f.Query)
                                    .Include(f => f.Offering)
                                    .FirstOrDefaultAsync(f => f.Id == fieldId && !f.Deleted && !f.Offering!.Deleted);
            if (field == null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, "Field", fieldId));
            }
            // Access is checked before the field type, so a caller without access gets a forbidden
            // error whatever the field's type.
            if(!await _permissionService.IsOfferingAuthorizedAsync(field.Offering!, OfferingGroupType.All, true))
            {
                throw new ResourceForbiddenException(string.Format(Resources.ResourceForbidden, "Offering", field.Offering!.Id));
            }
            // Only list and table fields carry a lookup query; any other type is
            // rejected.
            var fieldType = (FieldType)field.Type;
            if (fieldType != FieldType.ListSingleSelection && fieldType != FieldType.ListMultipleSelection && fieldType != FieldType.TableMultipleSelection && fieldType != FieldType.TableSingleSelection)
            {
                throw new FieldTypeException("Invalid field type. Valid field types: List (Single Selection), List (Multiple Selection), Table (Single Selection), Table (Multiple Selection)");  
            }
            if (field.Query == null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.FieldQueryNotFound, field.Id));
            }

            // The await using disposes the connection when the method exits, which comes after the
            // command below has run on it.
            await using var connection = _customQueryService.BuildSqlConnection(field.Query);
            // The caller's parameters and timeout go straight into the command unchanged.
            var command = _customQueryService.BuildSqlCommand(connection, field.Query, customQuery.Parameters, queryTimeOut);
            var data = _customQueryService.ExecuteCommand(command, customQuery);
            return new CustomQueryResult<CustomQueryColumn>
            {
                Rows = data.Rows,
                Offset = customQuery.Offset ?? 0,
                Count = data.Count,
                TotalCount = data.TotalCount
            };
        }
    }
}
