/*
 * Result wrappers for list endpoints. QueryResult reads its items, total count, page size and
 * previous/next flags through from a keyset pagination result, while FirstId and LastId are plain
 * settable values. CustomQueryResult instead holds rows as lists of values with explicit counts
 * and an offset.
 */
using System.Collections.Generic;
using EnsureThat;
using MR.AspNetCore.Pagination;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class QueryResult<T>
    {
        private readonly KeysetPaginationResult<T> _paginationResult;

        public QueryResult(KeysetPaginationResult<T> paginationResult)
        {
            // Null is rejected here, so the read-through properties below can dereference the
            // pagination result without checks.
            EnsureArg.IsNotNull(paginationResult, nameof(paginationResult));

            _paginationResult = paginationResult;
        }

        public IReadOnlyList<T> Items => _paginationResult.Data;

        public int ItemCount => _paginationResult.TotalCount;

        public int PageSize => _paginationResult.PageSize;

        public bool HasPrevious => _paginationResult.HasPrevious;

        public bool HasNext => _paginationResult.HasNext;

        /// <summary>
        /// Neither id is derived from the pagination result; each stays null unless the caller
        /// assigns it.
        /// </summary>
        public int? FirstId { get; set; }

        public int? LastId { get; set; }
    }

    public class CustomQueryResult<T>
    {
        /// <summary>
        /// Starts as an empty list, so a result with no rows serializes an empty collection rather
        /// than null.
        /// </summary>
        public IList<IList<T>> Rows { get; set; } = new List<IList<T>>();

        public int TotalCount { get; set; }

        public int Count { get; set; }

        public int Offset { get; set; }
    }
}
