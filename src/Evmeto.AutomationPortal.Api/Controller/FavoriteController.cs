/*
 * Serves HTTP endpoints to read, create and delete favorites, each handing the route id or request
 * body to the injected favorite service. Each action awaits the service and passes its response to
 * the shared CheckError; a non-null error result is returned unchanged, otherwise the response is
 * wrapped in 200 OK or, for creation, 201 Created with a location header. Callers need one of the
 * four listed roles.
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
    [ControllerName("Favorites")]
    [ApiExplorerSettings(GroupName = "Favorites")]
    [Route("/v{version:apiVersion}/favorites")]
    public class FavoriteController : PortalApiControllerBase
    {
        private readonly IFavoriteSvc _favoriteSvc;

        public FavoriteController(IFavoriteSvc favoriteSvc)
        {
            // Guarding here makes a missing service registration fail when the controller is
            // built, not at the first request that uses it.
            EnsureArg.IsNotNull(favoriteSvc, nameof(favoriteSvc));
            _favoriteSvc = favoriteSvc;
        }

        [HttpGet("{favoriteId}")]
        [ProducesResponseType(typeof(ResultResource<FavoriteResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> GetFavoriteAsync(int favoriteId)
        {
            var response = await _favoriteSvc.GetFavoriteAsync(favoriteId);
            // CheckError returns null only when the response reports success, so the
            // null-coalescing falls through to the 200 result exactly in that case.
            return CheckError(response) ?? Ok(response);
        }

        [HttpPost]
        [ProducesResponseType(typeof(ResultResource<FavoriteResource>), StatusCodes.Status201Created)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> CreateFavoriteAsync([FromBody] NewFavoriteResource favoriteResource)
        {
            var response = await _favoriteSvc.CreateFavoriteAsync(favoriteResource);
            return CheckError(response) ?? Created(response);
        }

        /// <summary>
        /// Builds the location from the incoming request path plus the new id, so a POST to
        /// /v1/favorites returning id 7 yields /v1/favorites/7. If Resource is null, the
        /// interpolation inserts nothing and the location ends in a slash.
        /// </summary>
        private CreatedResult Created(ResultResource<FavoriteResource> result)
        {
            var url = $"{Request.Path}/{result.Resource?.Id}";
            return Created(url, result);
        }


        [HttpDelete("{favoriteId}")]
        [ProducesResponseType(typeof(DeleteResultResource), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> DeleteFavoriteAsync(int favoriteId)
        {
            var response = await _favoriteSvc.DeleteFavoriteAsync(favoriteId);
            return CheckError(response) ?? Ok(response);
        }
    }
}
