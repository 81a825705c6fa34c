/*
 * Serves read-only endpoints for offering folders: fetching one folder by id and listing the
 * offerings inside it. Both pass the route id, plus query-string options for the listing, to the
 * folder service. CheckError turns failed responses into 400, 401, 403 or 404 results, and
 * successes return 200. The controller-level route names the resource offeringFolders, and both
 * actions repeat that prefix in absolute templates.
 */
using System.Threading.Tasks;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Controller
{
    [Authorize(Roles = "operator, administrator, dashboard, developer")]
    [ApiVersion("1.0")]
    [ControllerName("Folders")]
    [ApiExplorerSettings(GroupName = "Offering Folders")]
    [Route("/v{version:apiVersion}/offeringFolders")]
    public class FolderController : PortalApiControllerBase
    {
        private readonly IOfferingFolderSvc _offeringFolderSvc;

        public FolderController(IOfferingFolderSvc offeringFolderSvc)
        {
            EnsureArg.IsNotNull(offeringFolderSvc, nameof(offeringFolderSvc));
            _offeringFolderSvc = offeringFolderSvc;
        }

        [HttpGet]
        [Route("/v{version:apiVersion}/offeringFolders/{folderId}")]
        [ProducesResponseType(typeof(ResultResource<FolderResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> GetFolderAsync(int folderId)
        {
            var response = await _offeringFolderSvc.GetFolderAsync(folderId);
            return CheckError(response) ?? Ok(response);
        }

        [HttpGet]
        [Route("/v{version:apiVersion}/offeringFolders/{folderId}/offerings")]
        [ProducesResponseType(typeof(QueryResultResource<OfferingResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> GetFolderOfferingsAsync(int folderId, [FromQuery] OfferingQueryResource queryResource)
        {
            var response = await _offeringFolderSvc.GetFolderOfferingsAsync(folderId, queryResource);
            return CheckError(response) ?? Ok(response);
        }
    }
}
