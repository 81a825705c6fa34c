using System.Web;
using System.Web.Mvc;
using Microsoft.Owin.Security;

namespace RefreshTokenForAjaxRequest.Azure.ActiveDirectory
{
    public class RefreshTokenAADController : Controller
    {
        public ActionResult TokenRefreshView()
        {
            // This view is never actually looked for.  All we need was something for the browser to
            // go into that has a 200 response.  We could probably be more efficient and just make it
            // an empty body, but that felt off.  It also can't colide with the action.
            return Content("@{Layout = null;}");
        }

        public ActionResult ForceTokenRefresh()
        {
            // Challenge only records the request; the OpenIdConnect middleware turns the 401 into
            // the redirect to the identity provider, then returns the browser to TokenRefreshView.
            HttpContext.GetOwinContext().Authentication.Challenge(new AuthenticationProperties
            {
                RedirectUri = "/RefreshTokenAAD/TokenRefreshView"
            }, "OpenIdConnect");
            // Returning null leaves the response to that middleware.
            return null;
        }
    }
}
