// Stand-in for Owin, Microsoft.Owin, Microsoft.Owin.Host.SystemWeb and Microsoft.Owin.Security (+ .Cookies,
// .OpenIdConnect, .Notifications), not served here. The app builder keeps the cookie and OpenID Connect options
// the web catalogue sets; the request's authentication manager answers a challenge with a redirect to the
// authority's authorize endpoint (from its metadata), and a sign-out by clearing the sign-in cookie and, for
// OpenID Connect, redirecting to the authority's end-session endpoint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Microsoft.IdentityModel.Protocols.OpenIdConnect;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.Cookies;
using Microsoft.Owin.Security.Notifications;
using Microsoft.Owin.Security.OpenIdConnect;

namespace Owin
{
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }
    }

    /// <summary>The application's OWIN pipeline settings; the last one built serves the requests.</summary>
    public class AppBuilder : IAppBuilder
    {
        public AppBuilder() { Current = this; }

        public static AppBuilder Current { get; private set; }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        internal string DefaultSignInAsAuthenticationType { get; set; }

        internal CookieAuthenticationOptions Cookies { get; set; }

        internal OpenIdConnectAuthenticationOptions OpenIdConnect { get; set; }
    }

    public static class AppBuilderSecurityExtensions
    {
        public static void SetDefaultSignInAsAuthenticationType(this IAppBuilder app, string authenticationType) => ((AppBuilder)app).DefaultSignInAsAuthenticationType = authenticationType;

        /// <summary>
        /// Only the options are kept, and no middleware is added as it is in Katana; a second call
        /// replaces the first options.
        /// </summary>
        public static IAppBuilder UseCookieAuthentication(this IAppBuilder app, CookieAuthenticationOptions options)
        {
            ((AppBuilder)app).Cookies = options;
            return app;
        }

        public static IAppBuilder UseOpenIdConnectAuthentication(this IAppBuilder app, OpenIdConnectAuthenticationOptions options)
        {
            ((AppBuilder)app).OpenIdConnect = options;
            return app;
        }
    }
}

namespace Microsoft.Owin
{
    public interface IOwinContext
    {
        IAuthenticationManager Authentication { get; }
    }

    internal class OwinContext : IOwinContext
    {
        public OwinContext(HttpContextBase httpContext) { Authentication = new AuthenticationManager(httpContext); }

        public IAuthenticationManager Authentication { get; }
    }
}

namespace System.Web
{
    public static class HttpContextBaseExtensions
    {
        /// <summary>
        /// Each call builds a new context whose manager reads the options of the last AppBuilder
        /// created, not a context kept for the request.
        /// </summary>
        public static IOwinContext GetOwinContext(this HttpContextBase context) => new OwinContext(context);
    }
}

namespace Microsoft.Owin.Security
{
    public class AuthenticationProperties
    {
        public string RedirectUri { get; set; }
    }

    public interface IAuthenticationManager
    {
        void Challenge(AuthenticationProperties properties, params string[] authenticationTypes);

        void Challenge(params string[] authenticationTypes);

        void SignOut(params string[] authenticationTypes);
    }

    internal class AuthenticationManager : IAuthenticationManager
    {
        private readonly HttpContextBase _context;

        public AuthenticationManager(HttpContextBase context) { _context = context; }

        private static OpenIdConnectAuthenticationOptions OpenIdConnect => global::Owin.AppBuilder.Current?.OpenIdConnect;

        private static bool Names(string[] types, string type) => types.Length == 0 || types.Contains(type, StringComparer.Ordinal);

        public void Challenge(params string[] authenticationTypes) => Challenge(new AuthenticationProperties(), authenticationTypes);

        /// <summary>Redirects to the authority's authorize endpoint with the client id and the redirect URI.</summary>
        public void Challenge(AuthenticationProperties properties, params string[] authenticationTypes)
        {
            var options = OpenIdConnect;
            if (options == null || !Names(authenticationTypes, options.AuthenticationType))
            {
                _context.Response.StatusCode = 401;
                return;
            }
            // Here state carries the redirect URI in plain text and the nonce is not kept, whereas
            // Katana's middleware protects the properties it puts in state and stores the nonce in
            // a cookie so it can check it on return.
            var query = new Dictionary<string, string>
            {
                ["client_id"] = options.ClientId,
                ["redirect_uri"] = options.RedirectUri,
                ["response_type"] = "code id_token",
                ["response_mode"] = "form_post",
                ["scope"] = "openid profile",
                ["state"] = properties?.RedirectUri ?? "/",
                ["nonce"] = Guid.NewGuid().ToString("N"),
            };
            _context.Response.Redirect(Host.SystemWeb.OwinHttpModule.Metadata(options).AuthorizationEndpoint + "?" + string.Join("&", query.Select(q => q.Key + "=" + Uri.EscapeDataString(q.Value ?? ""))), false);
        }

        /// <summary>Clears the sign-in cookie; for OpenID Connect also redirects to the authority's end-session endpoint.</summary>
        public void SignOut(params string[] authenticationTypes)
        {
            var cookies = global::Owin.AppBuilder.Current?.Cookies ?? new CookieAuthenticationOptions();
            if (Names(authenticationTypes, cookies.AuthenticationType))
            {
                _context.Response.Cookies.Add(new HttpCookie(cookies.CookieName) { Expires = DateTime.UtcNow.AddYears(-1), HttpOnly = true });
            }
            var options = OpenIdConnect;
            if (options != null && authenticationTypes.Contains(options.AuthenticationType, StringComparer.Ordinal))
            {
                _context.Response.Redirect(Host.SystemWeb.OwinHttpModule.Metadata(options).EndSessionEndpoint + "?post_logout_redirect_uri=" + Uri.EscapeDataString(options.PostLogoutRedirectUri ?? ""), false);
            }
        }
    }
}

namespace Microsoft.Owin.Security.Cookies
{
    public static class CookieAuthenticationDefaults
    {
        public const string AuthenticationType = "Cookies";
    }

    public class CookieAuthenticationOptions
    {
        public string AuthenticationType { get; set; } = CookieAuthenticationDefaults.AuthenticationType;

        public string CookieName { get; set; } = ".AspNet." + CookieAuthenticationDefaults.AuthenticationType;
    }
}

namespace Microsoft.Owin.Security.Notifications
{
    public class AuthenticationFailedNotification<TMessage, TOptions>
    {
        public AuthenticationFailedNotification(IOwinContext context, TOptions options) { OwinContext = context; Options = options; }

        public IOwinContext OwinContext { get; }

        public TOptions Options { get; }

        public Exception Exception { get; set; }

        public TMessage ProtocolMessage { get; set; }

        public bool Handled { get; private set; }

        public void HandleResponse() => Handled = true;
    }
}

namespace Microsoft.Owin.Security.OpenIdConnect
{
    public static class OpenIdConnectAuthenticationDefaults
    {
        public const string AuthenticationType = "OpenIdConnect";
    }

    public class OpenIdConnectAuthenticationNotifications
    {
        public Func<AuthenticationFailedNotification<OpenIdConnectMessage, OpenIdConnectAuthenticationOptions>, Task> AuthenticationFailed { get; set; }
    }

    public class OpenIdConnectAuthenticationOptions
    {
        public string AuthenticationType { get; set; } = OpenIdConnectAuthenticationDefaults.AuthenticationType;
        public string ClientId { get; set; }
        public string Authority { get; set; }
        public string RedirectUri { get; set; }
        public string PostLogoutRedirectUri { get; set; }
        public OpenIdConnectAuthenticationNotifications Notifications { get; set; }
        public TokenValidationParameters TokenValidationParameters { get; set; }
    }
}
