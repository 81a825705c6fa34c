/*
 * Sorts a DataTable row collection by one named column with GetKeySelector keys. It returns the
 * DataSet ordered collection type, so ThenBy calls and the other row-collection operators remain
 * available.
 */
using System.Data;
using EnsureThat;

namespace Evmeto.AutomationPortal.Api.Database
{
    public static class EnumerableRowCollectionExtensions
    {
        public static OrderedEnumerableRowCollection<DataRow> Order(this EnumerableRowCollection<DataRow> enumerableRowCollection, string columnName, bool descending)
        {
            EnsureArg.IsNotNull(enumerableRowCollection, nameof(enumerableRowCollection));
            EnsureArg.IsNotNullOrEmpty(columnName, nameof(columnName));
            return (descending) ? enumerableRowCollection.OrderByDescending(r => r.GetKeySelector(columnName)) : enumerableRowCollection.OrderBy(r => r.GetKeySelector(columnName));
        }
    }
}
