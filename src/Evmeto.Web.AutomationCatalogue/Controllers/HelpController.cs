/*
 * Serves two help pages to signed-in users. Each action builds claims from the current user and
 * redirects to the unauthorized-request page if they fail. Otherwise it runs the base licence
 * check and portal settings before rendering its view.
 */
using Evmeto.Web.AutomationCatalogue.Utils;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    [Authorize]
    public class HelpController : BaseController
    {
        public HelpController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {

        }

        [HttpGet]
        public ActionResult AccessibilityStatement()
        {
            var claims = AuthorizationHelper.CreateClaims(User);

            if (!claims.IsAuthorized())
            {
                // Returning here skips the licence check and the view entirely.
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            return View();
        }

        [HttpGet]
        public ActionResult Mobile()
        {
            var claims = AuthorizationHelper.CreateClaims(User);

            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            ViewBag.TenantId = ConfigHelper.TenantId;
            ViewBag.ApplicationId = ConfigHelper.ClientId;
            ViewBag.PortalUrl = Request.Url.Scheme + "://" + Request.Url.Authority;
            return View();
        }
    }
}
