using Evmeto.Web.AutomationCatalogue.Utils;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Cookies;
using Microsoft.Owin.Security.OpenIdConnect;
using System.IdentityModel.Tokens;
using System.Security.Claims;
using System.Web.Mvc;
using System.Web;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    public class AccountController : BaseController
    {
        public static string ClaimTypeObjectIdentifier { get; } = "http://schemas.microsoft.com/identity/claims/objectidentifier";        

        public AccountController(IAuthorizationHelper authorizationHelper)
            : base(authorizationHelper)
        {

        }

        public void SignIn()
        {
            // Only users who are not signed in are challenged. A signed-in user gets an empty
            // response.
            if (!Request.IsAuthenticated)
            {
                System.Web.HttpContextBaseExtensions.GetOwinContext(HttpContext).Authentication.Challenge(new AuthenticationProperties { RedirectUri = "/" }, OpenIdConnectAuthenticationDefaults.AuthenticationType);
            }
        }

        public void SignOut()
        {
            // Signing out of both schemes clears the local cookie and lets the OpenID Connect
            // middleware also end the session at the identity provider.
            System.Web.HttpContextBaseExtensions.GetOwinContext(HttpContext).Authentication.SignOut(new string[] { 
            OpenIdConnectAuthenticationDefaults.AuthenticationType, CookieAuthenticationDefaults.AuthenticationType}
            );
        }

        /// <summary>
        /// Only the cookie scheme is signed out, so the local session ends without another round
        /// trip to the identity provider.
        /// </summary>
        public void EndSession()
        {
            // If AAD sends a single sign-out message to the app, end the user's session, but don't redirect to AAD for sign out.
            System.Web.HttpContextBaseExtensions.GetOwinContext(HttpContext).Authentication.SignOut(CookieAuthenticationDefaults.AuthenticationType);
        }

        [HttpGet]
        public ActionResult CheckSessionTimeout()
        {
            return PartialView();
        }

        /// <summary>
        /// Unlike SignIn, this challenges even when the user is already signed in, so a new sign-in
        /// round trip always runs. It returns to the session-timeout check view afterwards.
        /// </summary>
        public void ForceSessionRefresh()
        {
            // Send an OpenID Connect sign-in request to get a new set of tokens.
            // If the user still has a valid session with AAD, they will not be prompted for their credentials.
            // The OpenID Connect middleware will return to this controller after the sign-in response has been handled.
            System.Web.HttpContextBaseExtensions.GetOwinContext(HttpContext).Authentication.Challenge(new AuthenticationProperties { RedirectUri = "/Account/CheckSessionTimeout" }, OpenIdConnectAuthenticationDefaults.AuthenticationType);
        }
    }
}
