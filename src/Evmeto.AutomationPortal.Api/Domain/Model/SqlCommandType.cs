/*
 * Selects whether command text is a query or a stored-procedure name.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Model;

public enum SqlCommandType
{
    SqlQuery = 0,
    StoredProcedure = 1
}
