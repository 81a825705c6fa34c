// Stand-in for Microsoft.Owin.Host.SystemWeb with the cookie and OpenID Connect middleware (not served here): an
// IHttpModule that runs the sign-in the application configured in Startup (Owin.AppBuilder). The authority's
// form_post sign-in response is validated with the configured TokenValidationParameters against the authority's
// published metadata and keys, kept in the sign-in cookie, and becomes the request's user on later requests; a
// failure goes to the AuthenticationFailed notification. A 401 answer becomes a challenge, as the active OpenID
// Connect middleware does. Without OpenID Connect options (on-premises installs) it does nothing.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using System.Threading;
using System.Web;
using Microsoft.IdentityModel.Protocols;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Notifications;
using Microsoft.Owin.Security.OpenIdConnect;

namespace Microsoft.Owin.Host.SystemWeb
{
    public class OwinHttpModule : IHttpModule
    {
        private static ConfigurationManager<OpenIdConnectConfiguration> _metadata;

        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) => Authenticate(((HttpApplication)sender).Context);
            application.EndRequest += (sender, e) =>
            {
                var context = ((HttpApplication)sender).Context;
                if (context.Response.StatusCode == 401 && global::Owin.AppBuilder.Current?.OpenIdConnect != null)
                {
                    new HttpContextWrapper(context).GetOwinContext().Authentication.Challenge(
                        new AuthenticationProperties { RedirectUri = context.Request.RawUrl }, global::Owin.AppBuilder.Current.OpenIdConnect.AuthenticationType);
                }
            };
        }

        public void Dispose()
        {
        }

        private static void Authenticate(HttpContext context)
        {
            var app = global::Owin.AppBuilder.Current;
            var options = app?.OpenIdConnect;
            if (options == null)
            {
                return;
            }
            var cookieName = app.Cookies?.CookieName ?? ".AspNet.Cookies";

            var signInResponse = context.Request.HttpMethod == "POST" ? context.Request.Form["id_token"] : null;
            if (signInResponse != null)
            {
                try
                {
                    Validate(options, signInResponse);
                }
                catch (Exception exception) when (exception is SecurityTokenException || exception is ArgumentException)
                {
                    var notification = new AuthenticationFailedNotification<OpenIdConnectMessage, OpenIdConnectAuthenticationOptions>(
                        new HttpContextWrapper(context).GetOwinContext(), options)
                    {
                        Exception = exception,
                        ProtocolMessage = new OpenIdConnectMessage(context.Request.Form),
                    };
                    options.Notifications?.AuthenticationFailed?.Invoke(notification).Wait();
                    if (!notification.Handled)
                    {
                        throw new HttpException(401, "The sign-in response is not valid: " + exception.Message, exception);
                    }
                    context.ApplicationInstance.CompleteRequest();
                    return;
                }
                context.Response.Cookies.Add(new HttpCookie(cookieName, signInResponse) { HttpOnly = true });
                var state = context.Request.Form["state"];
                context.Response.Redirect(state != null && state.StartsWith("/", StringComparison.Ordinal) && !state.StartsWith("//", StringComparison.Ordinal) ? state : "/", false);
                context.ApplicationInstance.CompleteRequest();
                return;
            }

            var cookie = context.Request.Cookies[cookieName]?.Value;
            if (!string.IsNullOrEmpty(cookie))
            {
                try
                {
                    context.User = Validate(options, cookie);
                }
                catch (Exception exception) when (exception is SecurityTokenException || exception is ArgumentException)
                {
                    // An expired or altered sign-in cookie signs nobody in.
                }
            }
        }

        /// <summary>The authority's metadata, read from {Authority}/.well-known/openid-configuration as the middleware does.</summary>
        internal static OpenIdConnectConfiguration Metadata(OpenIdConnectAuthenticationOptions options)
        {
            if (_metadata == null)
            {
                Interlocked.CompareExchange(ref _metadata, new ConfigurationManager<OpenIdConnectConfiguration>(
                    options.Authority.TrimEnd('/') + "/.well-known/openid-configuration",
                    new OpenIdConnectConfigurationRetriever(),
                    new HttpDocumentRetriever { RequireHttps = options.Authority.StartsWith("https:", StringComparison.OrdinalIgnoreCase) }), null);
            }
            return _metadata.GetConfigurationAsync(CancellationToken.None).GetAwaiter().GetResult();
        }

        /// <summary>Validates a token the authority issued, with the application's parameters and the authority's keys.</summary>
        private static ClaimsPrincipal Validate(OpenIdConnectAuthenticationOptions options, string token)
        {
            var configuration = Metadata(options);
            var parameters = (options.TokenValidationParameters ?? new TokenValidationParameters()).Clone();
            parameters.ValidAudience = parameters.ValidAudience ?? options.ClientId;
            parameters.ValidIssuer = parameters.ValidIssuer ?? configuration.Issuer;
            parameters.IssuerSigningKeys = configuration.SigningKeys;
            return new JwtSecurityTokenHandler().ValidateToken(token, parameters, out _);
        }
    }
}
