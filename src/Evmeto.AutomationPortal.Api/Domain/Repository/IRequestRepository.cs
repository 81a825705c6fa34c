/*
 * Stores requests, their history and secure data. Reads return QueryResult or Result wrappers.
 * Adds are asynchronous, while Remove and Update are synchronous. Update returns the request it
 * was given or tracks. ReloadAsync refreshes an existing Request instance. GetRequestState looks
 * up a state by its string name.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Request = Evmeto.AutomationPortal.Api.Domain.Model.Request;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IRequestRepository
{
    Task<QueryResult<Request>> GetRequestsAsync(RequestQuery query);
    Task<Result<Request>> GetRequestAsync(int requestId);
    Task<QueryResult<RequestHistory>> GetRequestHistoryAsync(int requestId, RequestHistoryQuery query);
    Task<Result<RequestState>> GetRequestState(string state);
    Task<Result<Request>> AddAsync(Request request);
    Task<Result<RequestHistory>> AddHistoryAsync(RequestHistory requestHistory);
    Task<Result<SecureRequestData>> AddSecureRequestDataAsync(SecureRequestData secureRequestData);
    Task ReloadAsync(Request request);
    void Remove(Request request);
    Request Update(Request request);
}
