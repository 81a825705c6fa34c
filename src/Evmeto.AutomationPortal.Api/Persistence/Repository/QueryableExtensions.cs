/*
 * Applies an optional filter and then an optional ordering to a queryable source. The ordering is
 * passed to Dynamic LINQ as a single text expression.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text;
using AutoFilterer.Abstractions;
using AutoFilterer.Extensions;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Microsoft.EntityFrameworkCore;
namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    public static class QueryableExtensions
    {
        public static IQueryable<T> ApplyQueryFilter<T>(this IQueryable<T> source, IFilter filter)
        {
            // A null filter leaves the source unchanged.
            if (filter != null)
            {
                source = source.ApplyFilter(filter);
            }

            return source;
        }

        public static IQueryable<T> ApplySort<T>(this IQueryable<T> source, IDictionary<string, SortOrder> sort)
        {
            if (!sort.Any())
            {
                return source;
            }

            var sortSb = new StringBuilder();
            foreach (var sortByColumn in sort)
            {
                // The entries are written in the map's enumeration order, so {Name: Descending,
                // Id: Ascending} gives "Name Descending, Id Ascending".
                sortSb.Append($"{sortByColumn.Key} {sortByColumn.Value}, ");
            }

            // This removes the trailing ", " left by the last entry.
            var sortByString = sortSb.ToString().TrimEnd(',', ' ');
            return source.OrderBy(sortByString);
        }
    }
}
