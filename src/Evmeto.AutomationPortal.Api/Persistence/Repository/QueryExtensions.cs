/*
 * Turns a query's comma-separated sort text into an ordered map from property name to ascending or
 * descending order for type T. Each requested field must appear in the sortable fields reported by
 * CanSortAttribute and must also match a public instance property of T; if either check fails, an
 * OrderByException lists the allowed fields. The resulting map has the shape that ApplySort takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    public static class QueryExtensions
    {
        public static IDictionary<string, SortOrder> GetSortDictionary<T>(this Domain.Query.Query query)
        {
            var sortDictionary = new Dictionary<string, SortOrder>();
            // A null query or a blank Sort returns an empty map, which means no ordering is
            // applied.
            if (string.IsNullOrWhiteSpace(query?.Sort))
            {
                return sortDictionary;
            }

            var splitSortBy = query.Sort.Trim().Split(',');
            var props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            var sortableProperties = CanSortAttribute.GetSortableFields<T>();

            foreach (var sortBy in splitSortBy)
            {
                var trimmedSort = sortBy.Trim();
                if (string.IsNullOrWhiteSpace(trimmedSort))
                {
                    continue;
                }

                // The field name is the text before the first space. For example, "Name desc"
                // gives "Name".
                var propertyFromQueryName = trimmedSort.Split(" ")[0];
                if (!sortableProperties.Contains(propertyFromQueryName, StringComparer.InvariantCultureIgnoreCase))
                {
                    var exceptionMessage = string.Format(Resources.InvalidOrderByField, propertyFromQueryName, string.Join(',', sortableProperties));
                    throw new OrderByException(exceptionMessage);
                }

                // The key stores the property's declared casing, so a request for "name" is stored
                // as "Name".
                var objectProperty = props.FirstOrDefault(pi => pi.Name.Equals(propertyFromQueryName, StringComparison.InvariantCultureIgnoreCase));
                if (objectProperty == null)
                {
                    var exceptionMessage = string.Format(Resources.InvalidOrderByField, propertyFromQueryName, string.Join(',', sortableProperties));
                    throw new OrderByException(exceptionMessage);
                }

                // Only a trailing " desc" matches, in any case, and gives Descending. Any other
                // suffix, such as "asc" or a typo, gives Ascending.
                var sortOrder = trimmedSort.EndsWith(" desc", StringComparison.InvariantCultureIgnoreCase) ? SortOrder.Descending : SortOrder.Ascending;
                // Add throws if the same property is requested twice, for example "name, Name
                // desc".
                sortDictionary.Add(objectProperty.Name, sortOrder);
            }

            return sortDictionary;
        }
    }
}
