/*
 * Exposes the v1 service endpoints: list services, fetch one by Id, and list a service's offerings
 * or folders. Each action forwards its route and query input to IServiceSvc unchanged.
 * CheckError's non-null error response wins; otherwise the wrapper is returned as a 200 body. No
 * action here changes data.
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
/// This is the same four-role check as the request endpoints, with a base path of /v1/services.
/// </summary>
[Authorize(Roles = "operator, administrator, dashboard, developer")]
[ApiVersion("1.0")]
[ControllerName("Services")]
[ApiExplorerSettings(GroupName = "Services")]
[Route("/v{version:apiVersion}/services")]
public class ServiceController : PortalApiControllerBase
{
    private readonly IServiceSvc _serviceSvc;

    public ServiceController(IServiceSvc serviceSvc)
    {
        _serviceSvc = EnsureArg.IsNotNull(serviceSvc, nameof(serviceSvc));
    }

    [HttpGet]
    [ProducesResponseType(typeof(QueryResultResource<ServiceResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    public async Task<IActionResult> GetServicesAsync([FromQuery]ServiceQueryResource queryResource)
    {
        var result = await _serviceSvc.GetServicesAsync(queryResource);

        return CheckError(result) ?? Ok(result);
    }

    /// <summary>
    /// There is no query resource here, so the service receives only the route Id.
    /// </summary>
    [HttpGet("{serviceId}")]
    [ProducesResponseType(typeof(ResultResource<ServiceResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> GetServiceAsync(int serviceId)
    {
        var result = await _serviceSvc.GetServiceAsync(serviceId);

        return CheckError(result) ?? Ok(result);
    }

    /// <summary>
    /// The absolute route replaces the controller prefix. Offerings and folders are separate
    /// endpoints under the same service Id, and each is filtered by its own query resource.
    /// </summary>
    [HttpGet]
    [Route("/v{version:apiVersion}/services/{serviceId}/offerings")]
    [ProducesResponseType(typeof(QueryResultResource<OfferingResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> GetServiceOfferingsAsync(int serviceId, [FromQuery] OfferingQueryResource queryResource)
    {
        var result = await _serviceSvc.GetServiceOfferings(serviceId, queryResource);

        return CheckError(result) ?? Ok(result);
    }

    /// <summary>
    /// 403 is not among the documented responses here or for offerings, unlike the single-service
    /// lookup.
    /// </summary>
    [HttpGet]
    [Route("/v{version:apiVersion}/services/{serviceId}/folders")]
    [ProducesResponseType(typeof(QueryResultResource<FolderResource>), StatusCodes.Status200OK)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
    [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
    public async Task<IActionResult> GetServiceFoldersAsync(int serviceId, [FromQuery] FolderQueryResource queryResource)
    {
        var result = await _serviceSvc.GetServiceFolders(serviceId, queryResource);

        return CheckError(result) ?? Ok(result);
    }
}
