/*
 * Sets up OWIN authentication: Configuration passes the app builder to ConfigureAuth.
 * ConfigureAuth adds cookie and OpenID Connect middleware only when the AzureInstall app setting
 * is true, and adds nothing otherwise. A missing setting counts as false, while any value other
 * than true or false throws FormatException. For Azure installs, users sign in through OpenID
 * Connect with the client ID, authority and redirect URI from ConfigHelper, and the resulting
 * identity is then kept in the cookie.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Utils;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Cookies;
using Microsoft.Owin.Security.Notifications;
using Microsoft.Owin.Security.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using Owin;

namespace Evmeto.Web.AutomationCatalogue
{
    public static class Startup
    {
        /// <summary>
        /// Claim type under which the signed-in user's object identifier can be read.
        /// </summary>
        public static string ObjectIdClaimType { get; } = "http://schemas.microsoft.com/identity/claims/objectidentifier";
        public static void ConfigureAuth(IAppBuilder app)
        {
            // Define authentication for Azure-integrated installations
            if (Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"], CultureInfo.InvariantCulture))
            {
                // The OpenID Connect middleware hands its sign-in result to the cookie middleware
                // registered next, so later requests are authenticated from the cookie.
                app.SetDefaultSignInAsAuthenticationType(CookieAuthenticationDefaults.AuthenticationType);
                app.UseCookieAuthentication(new CookieAuthenticationOptions());
                app.UseOpenIdConnectAuthentication(
                    new OpenIdConnectAuthenticationOptions
                    {
                        ClientId = ConfigHelper.ClientId,
                        Authority = ConfigHelper.Authority,
                        RedirectUri = ConfigHelper.RedirectUri,
                        PostLogoutRedirectUri = ConfigHelper.RedirectUri,
                        Notifications = new OpenIdConnectAuthenticationNotifications
                        {
                            AuthenticationFailed = context =>
                            {
                                // For this error code the default error response is suppressed and
                                // a new challenge is issued, which sends the user back through
                                // sign-in; any other failure continues with normal error handling.
                                if (context.Exception.Message.Contains("IDX21323"))
                                {
                                    context.HandleResponse();
                                    context.OwinContext.Authentication.Challenge();
                                }
                                return Task.FromResult(0);
                            }
                        },
                        TokenValidationParameters = new TokenValidationParameters
                        {
                            ValidateIssuer = true,
                            RoleClaimType = "roles"
                        }
                    });
            }
        }

        public static void Configuration(IAppBuilder app)
        {
            // For more information on how to configure your application, visit https://go.microsoft.com/fwlink/?LinkID=316888
            ConfigureAuth(app);
        }
    }
}
