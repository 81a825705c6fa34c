/*
 * Runs a stored custom SQL query. The signatures chain: build a connection from the query, build a
 * command on that connection with parameters and a timeout, then execute it.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;

namespace Evmeto.AutomationPortal.Api.Domain.Database;

public interface ICustomQueryService
{
    SqlConnection BuildSqlConnection(Model.Query query);
    SqlCommand BuildSqlCommand(SqlConnection connection, Model.Query query, IList<CustomQueryParameter> parameters, int queryTimeOut);
    CustomQueryData ExecuteCommand(SqlCommand command, CustomQuery customQuery);
}
