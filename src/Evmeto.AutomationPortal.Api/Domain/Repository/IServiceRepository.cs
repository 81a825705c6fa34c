/*
 * Lists and fetches services. The type is written as Model.Service because a bare Service would
 * resolve to the sibling Domain.Service namespace.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IServiceRepository
{
    Task<QueryResult<Model.Service>> GetServicesAsync(ServiceQuery query);

    Task<Result<Model.Service>> GetServiceAsync(int serviceId);
}
