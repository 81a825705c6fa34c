/*
 * Runs a field's custom query with a caller-supplied timeout and returns column-shaped results.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IFieldRepository
{

    Task<CustomQueryResult<CustomQueryColumn>> QueryAsync(int fieldId, CustomQuery customQuery, int queryTimeOut);
}
