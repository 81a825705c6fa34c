/*
 * Runs a saved Query against its own SQL Server database and returns one page of rows as
 * name/value strings. The caller builds a connection from the Query, then a command with its
 * parameters, then executes it with a CustomQuery that holds the search, sort and paging options.
 * All rows are loaded first, and search, sort and paging then run in memory.
 */
using Evmeto.AutomationPortal.Api.Domain.Database;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using EnsureThat;

namespace Evmeto.AutomationPortal.Api.Database
{
    public class CustomQueryService : ICustomQueryService
    {
        /// <summary>
        /// GetDataTable reads back only the table that Fill stored under this name.
        /// </summary>
        private const string TableName = "Custom";
        private const int PageSize = 50;

        public SqlConnection BuildSqlConnection(Domain.Model.Query query)
        {
            EnsureArg.IsNotNull(query, nameof(query));

            var builder = new SqlConnectionStringBuilder
            {
                DataSource = query.DataSource,
                InitialCatalog = query.InitialCatalog,
            };

            // Any other AuthenticationType keeps the builder's defaults and sets no credentials.
            if (query.AuthenticationType == SqlAuthenticationType.SqlAuthentication)
            {
                builder.IntegratedSecurity = false;
                builder.UserID = query.Login;
                builder.Password = query.Password;
            }
            else if (query.AuthenticationType == SqlAuthenticationType.WindowsAuthentication)
            {
                builder.IntegratedSecurity = true;
            }

            return new SqlConnection(builder.ConnectionString);
        }

        /// <summary>
        /// SqlQuery maps to CommandType.Text and any other value maps to StoredProcedure, where the
        /// text is a procedure name; the connection is not opened here.
        /// </summary>
        public SqlCommand BuildSqlCommand(SqlConnection connection, Domain.Model.Query query, IList<CustomQueryParameter> parameters, int queryTimeOut)
        {
            EnsureArg.IsNotNull(connection, nameof(connection));
            EnsureArg.IsNotNull(query, nameof(query));
            EnsureArg.IsNotNullOrEmpty(query.SqlQuery, nameof(query.SqlQuery));

            var command = new SqlCommand(query.SqlQuery, connection)
            {
                CommandTimeout = queryTimeOut,
                CommandType = query.CommandType == SqlCommandType.SqlQuery ? CommandType.Text : CommandType.StoredProcedure
            };

            SetCommandParameters(command, parameters);

            return command;
        }

        public CustomQueryData ExecuteCommand(SqlCommand command, Domain.Query.CustomQuery query)
        {
            EnsureArg.IsNotNull(command, nameof(command));
            EnsureArg.IsNotNull(query, nameof(query));

            var table = GetDataTable(command, query, out var totalCount);
            var rows = GetRows(table);

            return new CustomQueryData
            {
                Rows = rows,
                Count = rows.Count,
                TotalCount = totalCount
            };
        }

        private static DataTable GetDataTable(SqlCommand command, Domain.Query.CustomQuery query, out int totalCount)
        {
            totalCount = 0;
            var adapter = new SqlDataAdapter(command);
            var dataSet = new DataSet();

            // Fill opens a closed connection itself and closes it again, so callers need not open
            // it.
            adapter.Fill(dataSet, TableName);

            var dataTable = dataSet.Tables[TableName];

            // No table, for example when there is no result set, gives an empty result and a
            // TotalCount of 0.
            if (dataTable == null)
                return new DataTable();

            IEnumerable<DataRow> resultRows = dataTable.AsEnumerable();
            totalCount = dataTable.Rows.Count;

            if (!string.IsNullOrEmpty(query.Search))
            {
                // TotalCount is recounted after the search, so it describes the matching rows and
                // not the whole table.
                resultRows = resultRows.Where(row => row.Contains(query.Search)).ToList();
                totalCount = resultRows.Count();
            }

            if (!string.IsNullOrEmpty(query.Sort))
            {
                resultRows = resultRows.Order(query.Sort, query.Descending);
            }

            // Example: 120 rows, 80 match, Offset 50 and PageSize null give Skip(50).Take(50),
            // which returns rows 51 to 80; Count is 30 and TotalCount is 80.
            resultRows = resultRows.Skip(query.Offset ?? 0).Take(query.PageSize ?? PageSize).ToList();

            // CopyToDataTable throws on an empty sequence, so an empty page returns a table with
            // no columns instead.
            if (!resultRows.Any())
                return new DataTable();

            return resultRows.CopyToDataTable();
        }

        private void SetCommandParameters(SqlCommand command, IList<CustomQueryParameter> parameters)
        {
            EnsureArg.IsNotNull(command, nameof(command));

            foreach (var parameter in parameters)
            {
                // "Id" becomes "@Id" and "@Id" stays as it is; the value's CLR type sets the SQL
                // type.
                var sqlParameter = new SqlParameter
                {
                    ParameterName = parameter.Name.StartsWith('@') ? parameter.Name : $"@{parameter.Name}",
                    Value = parameter.Value
                };

                command.Parameters.Add(sqlParameter);
            }
        }

        /// <summary>
        /// Builds one list per row with one entry per column; ToString turns DBNull into an empty
        /// string and formats numbers and dates in the current culture.
        /// </summary>
        private IList<IList<CustomQueryColumn>> GetRows(DataTable table)
        {
            EnsureArg.IsNotNull(table, nameof(table));

            var rows = new List<IList<CustomQueryColumn>>();

            foreach (DataRow row in table.Rows)
            {
                var columns = new List<CustomQueryColumn>();

                foreach (DataColumn column in table.Columns)
                {
                    var customQueryColumn = new CustomQueryColumn
                    {
                        Name = column.ColumnName,
                        Value = row[column.ColumnName].ToString()
                    };
                    columns.Add(customQueryColumn);
                }

                rows.Add(columns);
            }

            return rows;
        }
    }
}
