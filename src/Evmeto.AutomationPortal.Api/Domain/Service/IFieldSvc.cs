/*
 * Runs a field's custom query from a request resource and returns column results as resources.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IFieldSvc
{
    Task<CustomQueryResultResource<CustomQueryColumnResource>> QueryAsync(int fieldId, CustomQueryResource customQueryResource);
}
