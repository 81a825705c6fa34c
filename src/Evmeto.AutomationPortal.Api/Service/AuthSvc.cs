using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Service
{
    public class AuthSvc : IAuthSvc
    {
        private readonly ILogger<AuthSvc> _logger;
        /// <summary>
        /// Used both as the target of the login redirect and as the return address after logout.
        /// </summary>
        private const string CallbackScheme = "portal";

        public AuthSvc(ILogger<AuthSvc> logger)
        {
            EnsureArg.IsNotNull(logger, nameof(logger));
            _logger = logger;
        }

        public async Task Login(string scheme, HttpContext httpContext)
        {
            // Reads whatever ticket the given scheme already holds for this request.
            var signInResult = await httpContext.AuthenticateAsync(scheme);

            // Any missing principal, missing access token or token already past a given expires_at
            // leads to a fresh challenge instead of a redirect.
            if (!signInResult.Succeeded ||
                signInResult?.Principal == null ||
                !signInResult.Principal.Identities.Any(id => id.IsAuthenticated) ||
                string.IsNullOrEmpty(signInResult.Properties.GetTokenValue("access_token")) ||
                DateTimeOffset.TryParse(signInResult.Properties.GetTokenValue("expires_at"), out var expiresAt) &&
                expiresAt < DateTimeOffset.UtcNow) // not authenticated; issue challenge
            {
                await httpContext.ChallengeAsync(scheme);
            }
            else
            {
                // Only the first identity's claims are read. A missing name claim becomes an empty
                // string, and empty values are later left out of the URL.
                var claims = signInResult.Principal.Identities?.FirstOrDefault()?.Claims;

                var userDisplayName = claims?.FirstOrDefault(c => c.Type == "name")?.Value ?? string.Empty;
                var preferredUserName = claims?.FirstOrDefault(c => c.Type == "preferred_username")?.Value ?? string.Empty;

                var pathParams = new Dictionary<string, string>
                {
                    { "access_token", signInResult.Properties.GetTokenValue("access_token") },
                    { "expires_at", signInResult.Properties.GetTokenValue("expires_at") },
                    { "expires_in", signInResult.Properties.ExpiresUtc?.ToUnixTimeSeconds().ToString() ?? "-1" },
                    { "user_display_name", userDisplayName },
                    { "preferred_username", preferredUserName }
                };

                var callbackUrl = $"{CallbackScheme}://#" + string.Join("&",
            pathParams
                .Where(kvp => !string.IsNullOrEmpty(kvp.Value) && kvp.Value != "-1")
                .Select(kvp => $"{WebUtility.UrlEncode(kvp.Key)}={WebUtility.UrlEncode(kvp.Value)}"));
                httpContext.Response.Redirect(callbackUrl);
            }

        }

        public async Task Logout(string scheme, HttpContext httpContext)
        {
            var signInProperties = new AuthenticationProperties
            {
                // This is the URL the end-user will return to once logout on the IdP
                // is complete.
                RedirectUri = $"{CallbackScheme}://",
            };

            await httpContext.SignOutAsync(scheme, signInProperties);

            // Remove the user's session cookie.
            await httpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        }
    }
}
