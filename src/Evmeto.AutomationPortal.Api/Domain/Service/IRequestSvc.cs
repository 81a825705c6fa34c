/*
 * Declares asynchronous operations on requests: listing them, fetching one with its details,
 * reading and appending its history, creating, updating and deleting. Single results come wrapped
 * in ResultResource, listings in QueryResultResource and deletions in DeleteResultResource.
 */
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IRequestSvc
{
    public Task<QueryResultResource<RequestResource>> GetRequestsAsync(RequestQueryResource queryResource);

    public Task<ResultResource<RequestDetailsResource>> GetRequestAsync(int requestId, RequestDetailQueryResource queryResource);

    public Task<QueryResultResource<RequestHistoryResource>> GetRequestHistoryAsync(int requestId, RequestHistoryQueryResource queryResource);

    public Task<ResultResource<RequestDetailsResource>> CreateRequestAsync(NewRequestResource requestResource);

    /// <summary>
    /// Unlike GetRequestHistoryAsync, no request id is passed here, so the new history entry gets
    /// only what NewRequestHistoryResource holds.
    /// </summary>
    public Task<ResultResource<RequestHistoryResource>> CreateRequestHistoryAsync(NewRequestHistoryResource requestHistoryResource);

    /// <summary>
    /// Returns the plain RequestResource, not the RequestDetailsResource that fetching or creating
    /// a request returns.
    /// </summary>
    public Task<ResultResource<RequestResource>> UpdateRequestAsync(int requestId, UpdateRequestResource requestResource);

    public Task<DeleteResultResource> DeleteRequestAsync(int requestId, DeleteResource deleteResource);
}
