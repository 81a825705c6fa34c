/*
 * Helpers on a DataRow used for filtering and sorting custom query results. Contains does a text
 * search across all of a row's columns. GetKeySelector pulls one column's value as a sort key, and
 * the row-ordering extensions call it once per row.
 */
using System;
using System.Data;
using System.Linq;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Exception;

namespace Evmeto.AutomationPortal.Api.Database
{
    public static class DataRowExtensions
    {
        /// <summary>
        /// Converts every column value to text and matches if any contains the search value,
        /// ignoring case. DBNull converts to empty text, so null cells never contain a non-empty
        /// term.
        /// </summary>
        public static bool Contains(this DataRow row, string value)
        {
            return (from DataColumn column in row.Table.Columns
                    select row[column].ToString()).Any(rowValue => (rowValue?.Contains(value, StringComparison.OrdinalIgnoreCase)) ?? false);
        }

        /// <summary>
        /// Returns the cell value boxed as the column's own type, so the default object comparer
        /// used by LINQ ordering compares numbers as numbers rather than as text.
        /// </summary>
        public static object GetKeySelector(this DataRow row, string columnName)
        {
            EnsureArg.IsNotNull(row, nameof(row));
            EnsureArg.IsNotNullOrEmpty(columnName, nameof(columnName));
            // The string indexer on the column collection returns null for an unknown name instead
            // of throwing, which is why the null check follows.
            var dataColumn = row.Table.Columns[columnName];
            if (dataColumn == null)
            {
                throw new CustomQueryException($"Custom Query Column: '{columnName}' is not found");
            }
            var type = dataColumn.DataType;
            // Field<T> throws InvalidCastException when the cell is DBNull and T is a value type.
            // Only the string and byte-array branches yield null for missing values.
            if (type == typeof(bool)) return row.Field<bool>(columnName);
            if (type == typeof(byte)) return row.Field<byte>(columnName);
            if (type == typeof(char)) return row.Field<char>(columnName);
            if (type == typeof(DateTime)) return row.Field<DateTime>(columnName);
            if (type == typeof(decimal)) return row.Field<decimal>(columnName);
            if (type == typeof(Guid)) return row.Field<Guid>(columnName);
            if (type == typeof(short)) return row.Field<short>(columnName);
            if (type == typeof(int)) return row.Field<int>(columnName);
            if (type == typeof(long)) return row.Field<long>(columnName);
            if (type == typeof(sbyte)) return row.Field<sbyte>(columnName);
            if (type == typeof(string)) return row.Field<string>(columnName);
            if (type == typeof(TimeSpan)) return row.Field<TimeSpan>(columnName);
            if (type == typeof(ushort)) return row.Field<ushort>(columnName);
            if (type == typeof(uint)) return row.Field<uint>(columnName);
            if (type == typeof(ulong)) return row.Field<ulong>(columnName);
            // Byte arrays have no order of their own; their hex text sorts them byte by byte.
            if (type == typeof(byte[])) return row.Field<byte[]>(columnName) is { } bytes ? Convert.ToHexString(bytes) : null;
            // Types not listed, such as double or float, are rejected here.
            throw new CustomQueryException($"Custom Query Column: '{columnName}', Type: {type} not supported");
        }
    }
}
