/*
 * Sorts rows by one named column, ascending or descending, using GetKeySelector for keys. Because
 * ordering is deferred, a missing column or unsupported type throws only when the result is
 * enumerated.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EnsureThat;

namespace Evmeto.AutomationPortal.Api.Database
{
    public static class EnumerableDataRowsExtensions
    {
        public static IOrderedEnumerable<DataRow> Order(this IEnumerable<DataRow> dataRows, string columnName, bool descending)
        {
            EnsureArg.IsNotNull(dataRows, nameof(dataRows));
            EnsureArg.IsNotNullOrEmpty(columnName, nameof(columnName));
            return (descending) ? dataRows.OrderByDescending(r => r.GetKeySelector(columnName)) : dataRows.OrderBy(r => r.GetKeySelector(columnName));
        }
    }
}
