/*
 * Serves read endpoints for offerings: a filtered listing, a listing of favorites, one offering's
 * details and its markdown. Each action passes its route id or query-string resource straight to
 * the offering service. Results then go through CheckError, which returns an error status for a
 * failed response and lets a successful one become 200 OK. The two listing actions take the same
 * query resource type and return the same result type. They differ only in which service method
 * they call and in their path.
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
    [ControllerName("Offerings")]
    [ApiExplorerSettings(GroupName = "Offerings")]
    [Route("/v{version:apiVersion}/offerings")]
    public class OfferingController : PortalApiControllerBase
    {
        private readonly IOfferingSvc _offeringSvc;

        public OfferingController(IOfferingSvc offeringSvc)
        {
            EnsureArg.IsNotNull(offeringSvc, nameof(offeringSvc));
            _offeringSvc = offeringSvc;
        }

        [HttpGet]
        [ProducesResponseType(typeof(QueryResultResource<OfferingOrFolderResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        public async Task<IActionResult> GetOfferingsAsync([FromQuery] OfferingOrFolderQueryResource queryResource)
        {
            var response = await _offeringSvc.GetOfferingsAsync(queryResource);
            return CheckError(response) ?? Ok(response);
        }

        [HttpGet]
        [Route("/v{version:apiVersion}/favoriteOfferings")]
        [ProducesResponseType(typeof(QueryResultResource<OfferingOrFolderResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        public async Task<IActionResult> GetFavoriteOfferingsAsync([FromQuery] OfferingOrFolderQueryResource queryResource)
        {
            var response = await _offeringSvc.GetFavoriteOfferingsAsync(queryResource);
            return CheckError(response) ?? Ok(response);
        }

        /// <summary>
        /// A relative template, so it is appended to the controller route to give
        /// /v{version}/offerings/{offeringId}. The int type on the parameter means a non-numeric id
        /// does not bind as a valid integer.
        /// </summary>
        [HttpGet("{offeringId}")]
        [ProducesResponseType(typeof(ResultResource<OfferingDetailsResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> GetOfferingAsync(int offeringId)
        {
            var response = await _offeringSvc.GetOfferingAsync(offeringId);
            return CheckError(response) ?? Ok(response);
        }
        
        [HttpGet]
        [Route("/v{version:apiVersion}/offerings/{offeringId}/markdown")]
        [ProducesResponseType(typeof(ResultResource<OfferingMarkdownResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> GetOfferingMarkdownAsync(int offeringId)
        {
            var response = await _offeringSvc.GetOfferingMarkdownAsync(offeringId);
            return CheckError(response) ?? Ok(response);
        }
    }
}
