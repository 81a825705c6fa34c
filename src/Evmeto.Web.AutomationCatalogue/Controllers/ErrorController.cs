/*
 * Renders the site's error pages. Each GET action first builds claims from the current user and
 * passes them to SetPortalSettings, then picks a view. The not-found and internal-error actions
 * also set the HTTP status code, while the unauthorized and file-size actions leave it unchanged.
 */
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    public class ErrorController : BaseController
    {
        public ErrorController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        [HttpGet]
        public ActionResult NotFound()
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            SetPortalSettings(claims);

            // Setting the status makes clients see a real 404, not a successful page that shows
            // the named "404" view.
            Response.StatusCode = 404;

            return View("404");
        }

        [HttpGet]
        public ActionResult InternalServerError()
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            SetPortalSettings(claims);
            Response.StatusCode = 500;

            return View("500");
        }

        [HttpGet]
        public ActionResult UnauthorizedRequest()
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            SetPortalSettings(claims);

            return View();
        }

        [HttpGet]
        public ActionResult FileSizeExceeded()
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            SetPortalSettings(claims);

            return View();
        }
    }
}
