/*
 * Exposes the v1 request endpoints: list, fetch, update and delete requests, read a request's
 * history and add history entries. Each action passes its bound input unchanged to IRequestSvc and
 * awaits a result wrapper. The base class's CheckError either turns that wrapper into an error
 * response or yields null, and the ?? then falls through to a success response. Reads, updates and
 * deletes answer 200 with the wrapper as body. The two create actions answer 201 through private
 * Created overloads that build the Location path.
 */
using System.Threading.Tasks;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Controller;

/// <summary>
/// A caller in any one of the four listed roles passes this check, which every action inherits;
/// with version 1.0 the base path is /v1/requests.
/// </summary>
[Authorize(Roles = "operator, administrator, dashboard, developer")]
[ApiVersion("1.0")]
[ControllerName("Requests")]
[ApiExplorerSettings(GroupName = "Requests")]
[Route("/v{version:apiVersion}/requests")]
public class RequestController : PortalApiControllerBase
{
    private readonly IRequestSvc _requestSvc;

    public RequestController(IRequestSvc requestSvc)
    {
        // EnsureArg throws on a null service, so _requestSvc is never null once construction
        // succeeds.
        _requestSvc = EnsureArg.IsNotNull(requestSvc, nameof(requestSvc));
    }

    /// <summary>
    /// Query-string values bind into RequestQueryResource, and the service's collection wrapper
    /// becomes the whole 200 body.
    /// </summary>
    [HttpGet]
    [ProducesResponseType(typeof(QueryResultResource<RequestResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    public async Task<IActionResult> GetRequestsAsync([FromQuery]RequestQueryResource queryResource)
    {
        var result = await _requestSvc.GetRequestsAsync(queryResource);

        return CheckError(result) ?? (IActionResult)Ok(result);
    }

    /// <summary>
    /// Any 403 or 404 listed here can only come from CheckError, since this method itself returns
    /// only Ok.
    /// </summary>
    [HttpGet("{requestId}")]
    [ProducesResponseType(typeof(ResultResource<RequestDetailsResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> GetRequestAsync(int requestId, [FromQuery]RequestDetailQueryResource queryResource)
    {
        var result = await _requestSvc.GetRequestAsync(requestId, queryResource);

        return CheckError(result) ?? Ok(result);
    }

    /// <summary>
    /// The leading slash makes this route absolute rather than appended to the controller prefix,
    /// giving /v1/requests/{requestId}/history.
    /// </summary>
    [HttpGet]
    [Route("/v{version:apiVersion}/requests/{requestId}/history")]
    [ProducesResponseType(typeof(QueryResultResource<RequestHistoryResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> GetRequestHistoryAsync(int requestId, [FromQuery] RequestHistoryQueryResource queryResource)
    {
        var result = await _requestSvc.GetRequestHistoryAsync(requestId, queryResource);

        return CheckError(result) ?? Ok(result);
    }

    [HttpPost]
    [Route("/v{version:apiVersion}/requests/history")]
    [ProducesResponseType(typeof(ResultResource<RequestHistoryResource>), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> CreateRequestHistoryAsync([FromBody] NewRequestHistoryResource requestHistoryResource)
    {
        var result = await _requestSvc.CreateRequestHistoryAsync(requestHistoryResource);

        return CheckError(result) ?? Created(result);
    }

    /// <summary>
    /// This action shares the base route with GetRequestsAsync and differs only by verb; a new
    /// request with Id 42 gets Location /v1/requests/42.
    /// </summary>
    [HttpPost]
    [ProducesResponseType(typeof(ResultResource<RequestDetailsResource>), StatusCodes.Status201Created)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> CreateRequestAsync([FromBody] NewRequestResource requestResource)
    {
        var result = await _requestSvc.CreateRequestAsync(requestResource);

        return CheckError(result) ?? Created(result);
    }

    /// <summary>
    /// Overload resolution sends request-detail results here; the new Id is appended to the current
    /// path, and ControllerBase.Created answers 201 with that Location. If Resource is null, the
    /// path ends in a bare slash, such as /v1/requests/.
    /// </summary>
    private CreatedResult Created(ResultResource<RequestDetailsResource> result)
    {
        var path = $"{Request.Path}/{result.Resource?.Id}";

        return Created(path, result);
    }

    /// <summary>
    /// This overload takes history results, so a history entry with Id 7 posted to
    /// /v1/requests/history gets Location /v1/requests/history/7.
    /// </summary>
    private CreatedResult Created(ResultResource<RequestHistoryResource> result)
    {
        var path = $"{Request.Path}/{result.Resource?.Id}";

        return Created(path, result);
    }

    [HttpPut("{requestId}")]
    [ProducesResponseType(typeof(ResultResource<RequestResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> UpdateRequestAsync(int requestId, [FromBody] UpdateRequestResource requestResource)
    {
        var result = await _requestSvc.UpdateRequestAsync(requestId, requestResource);

        return CheckError(result) ?? Ok(result);
    }

    /// <summary>
    /// The body binds to DeleteResource and goes to the service with the route Id, so clients must
    /// send one with the DELETE.
    /// </summary>
    [HttpDelete("{requestId}")]
    [ProducesResponseType(typeof(DeleteResultResource), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> DeleteRequestAsync(int requestId, [FromBody] DeleteResource deleteResource)
    {
        var result = await _requestSvc.DeleteRequestAsync(requestId, deleteResource);

        return CheckError(result) ?? Ok(result);
    }
}
