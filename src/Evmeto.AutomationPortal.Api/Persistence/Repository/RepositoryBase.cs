/*
 * Base type for repositories that shares the database context and pagination service. It also
 * provides static helpers for adding keyset columns and parsing string IDs.
 */
using System;
using System.Linq.Expressions;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using MR.AspNetCore.Pagination;
using MR.EntityFrameworkCore.KeysetPagination;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    public abstract class RepositoryBase
    {
        protected RepositoryBase(AppDbContext context, IPaginationService paginationService)
        {
            Context = context;
            PaginationService = paginationService;
        }

        protected AppDbContext Context { get; }

        protected IPaginationService PaginationService { get; }

        /// <summary>
        /// Adds one keyset column in the requested direction and returns the builder. Callers chain
        /// one call per sort column, so the call order sets column priority.
        /// </summary>
        protected static KeysetPaginationBuilder<T> BuildKeysetPaginationSort<T, TProp>(KeysetPaginationBuilder<T> builder, SortOrder sortValue, Expression<Func<T, TProp>> propertyExpression)
            where T : class
        {
            builder = sortValue == SortOrder.Descending
                ? builder.Descending(propertyExpression)
                : builder.Ascending(propertyExpression);

            return builder;
        }

        protected static int GetId<T>(string id)
        {
            // Null text, non-numeric text such as "abc", and values outside the int range all fail
            // here. Each failure throws a PortalApiException that names T.
            if (!int.TryParse(id, out int lId))
            {
                throw new PortalApiException($"'{id}' is not a valid ID for type {typeof(T).Name}.");
            }

            return lId;
        }
    }
}
