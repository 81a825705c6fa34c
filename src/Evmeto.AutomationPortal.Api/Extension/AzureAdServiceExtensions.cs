/*
 * Sets up bearer-token authentication against an Azure AD v2.0 authority and a Microsoft Graph
 * client for each request. The Graph client is built from the incoming Authorization header. Its
 * authentication provider asks OnBehalfOfTokenProvider for a token each time, and that provider
 * trades the caller's token for a Graph token at the tenant's token endpoint. The authority and
 * the token URL are both built from AzureAd:Instance and AzureAd:TenantId, so both always point at
 * the same tenant.
 */
using System.Net.Http.Headers;
using System.Text.Json;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Graph;
using Microsoft.Kiota.Abstractions;
using Microsoft.Kiota.Abstractions.Authentication;

namespace Evmeto.AutomationPortal.Api.Extension;

public static class AzureAdServiceExtensions
{
    /// <summary>
    /// Validates Azure AD bearer tokens issued by AzureAd:Instance/AzureAd:TenantId for the audience
    /// AzureAd:Audience (or AzureAd:ClientId), and registers the Graph client that calls Graph
    /// (Graph:BaseUrl) with a token it gets on behalf of the caller.
    /// </summary>
    public static void AddAzureAd(this IServiceCollection services, IConfiguration configuration)
    {
        var azureAd = configuration.GetSection("AzureAd");
        // TrimEnd keeps a trailing slash from doubling: Instance "X/" with TenantId "t1" gives
        // "X/t1/v2.0", the same as Instance "X".
        var authority = $"{azureAd["Instance"]?.TrimEnd('/')}/{azureAd["TenantId"]}/v2.0";

        services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
            .AddJwtBearer(options =>
            {
                options.Authority = authority;
                // Audience wins when set; ClientId is used only when Audience is missing.
                options.Audience = azureAd["Audience"] ?? azureAd["ClientId"];
                // Defaults to true when the key is absent.
                options.RequireHttpsMetadata = azureAd.GetValue("RequireHttpsMetadata", true);
                // Makes the token's "name" claim the identity name.
                options.TokenValidationParameters.NameClaimType = "name";
            });

        services.AddHttpContextAccessor();
        // Scoped, so each request gets a client bound to its own caller's token.
        services.AddScoped(serviceProvider =>
        {
            var httpContext = serviceProvider.GetRequiredService<Microsoft.AspNetCore.Http.IHttpContextAccessor>().HttpContext;
            // A missing or unparsable header leaves the assertion null, and the provider is still
            // built with it.
            var token = AuthenticationHeaderValue.TryParse(httpContext?.Request.Headers.Authorization, out var header) ? header.Parameter : null;
            var tokenProvider = new BaseBearerTokenAuthenticationProvider(new OnBehalfOfTokenProvider(token, configuration));
            return new GraphServiceClient(new HttpClient(), tokenProvider, configuration["Graph:BaseUrl"]);
        });
    }

    /// <summary>
    /// Gets a Graph token for the caller through the on-behalf-of grant, the caller's token as assertion,
    /// from the authority's token endpoint; a refusal (e.g. AADSTS500133, an expired assertion) is thrown
    /// as an ApiException holding the token endpoint's answer.
    /// </summary>
    private class OnBehalfOfTokenProvider : IAccessTokenProvider
    {
        private readonly string _assertion;
        private readonly IConfiguration _configuration;

        public OnBehalfOfTokenProvider(string assertion, IConfiguration configuration)
        {
            _assertion = assertion;
            _configuration = configuration;
            // Tokens are only requested for the Graph:BaseUrl host, which must be an absolute URI
            // or the Uri constructor throws.
            AllowedHostsValidator = new AllowedHostsValidator(new[] { new Uri(configuration["Graph:BaseUrl"]).Host });
        }

        public AllowedHostsValidator AllowedHostsValidator { get; }

        public async Task<string> GetAuthorizationTokenAsync(Uri uri, Dictionary<string, object> additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
        {
            var azureAd = _configuration.GetSection("AzureAd");
            using var http = new HttpClient();
            var response = await http.PostAsync($"{azureAd["Instance"]?.TrimEnd('/')}/{azureAd["TenantId"]}/oauth2/v2.0/token", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "urn:ietf:params:oauth:grant-type:jwt-bearer",
                ["assertion"] = _assertion,
                ["requested_token_use"] = "on_behalf_of",
                ["client_id"] = azureAd["ClientId"],
                ["client_secret"] = azureAd["ClientSecret"],
                ["scope"] = "https://graph.microsoft.com/.default",
            }), cancellationToken);
            var body = await response.Content.ReadAsStringAsync(cancellationToken);
            if (!response.IsSuccessStatusCode)
            {
                // Keeps the HTTP status so callers can tell a refused exchange from other errors.
                throw new ApiException(body) { ResponseStatusCode = (int)response.StatusCode };
            }

            // GetProperty throws if a success body has no access_token.
            return JsonDocument.Parse(body).RootElement.GetProperty("access_token").GetString();
        }
    }
}
