/*
 * Declares asynchronous reads of services: a filtered list, one service by id, and the offerings
 * and folders under a given service id, each filtered by its own query resource.
 */
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IServiceSvc
{
    public Task<QueryResultResource<ServiceResource>> GetServicesAsync(ServiceQueryResource queryResource);

    public Task<ResultResource<ServiceResource>> GetServiceAsync(int serviceId);

    public Task<QueryResultResource<OfferingResource>> GetServiceOfferings(int serviceId, OfferingQueryResource queryResource);

    public Task<QueryResultResource<FolderResource>> GetServiceFolders(int serviceId, FolderQueryResource queryResource);
}
