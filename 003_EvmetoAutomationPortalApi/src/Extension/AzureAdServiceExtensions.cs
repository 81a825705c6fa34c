using System.Net.Http.Headers;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Graph;
using Microsoft.Kiota.Abstractions.Authentication;

namespace Evmeto.AutomationPortal.Api.Extension;

public static class AzureAdServiceExtensions
{
    /// <summary>
    /// Validates Azure AD bearer tokens issued by AzureAd:Instance/AzureAd:TenantId for the audience
    /// AzureAd:Audience (or AzureAd:ClientId), and registers the Graph client that calls Graph
    /// (Graph:BaseUrl) with the caller's own token.
    /// </summary>
    public static void AddAzureAd(this IServiceCollection services, IConfiguration configuration)
    {
        var azureAd = configuration.GetSection("AzureAd");
        var authority = $"{azureAd["Instance"]?.TrimEnd('/')}/{azureAd["TenantId"]}/v2.0";

        services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
            .AddJwtBearer(options =>
            {
                options.Authority = authority;
                options.Audience = azureAd["Audience"] ?? azureAd["ClientId"];
                options.RequireHttpsMetadata = azureAd.GetValue("RequireHttpsMetadata", true);
                options.TokenValidationParameters.NameClaimType = "name";
            });

        services.AddHttpContextAccessor();
        services.AddScoped(serviceProvider =>
        {
            var httpContext = serviceProvider.GetRequiredService<Microsoft.AspNetCore.Http.IHttpContextAccessor>().HttpContext;
            var token = AuthenticationHeaderValue.TryParse(httpContext?.Request.Headers.Authorization, out var header) ? header.Parameter : null;
            var tokenProvider = new BaseBearerTokenAuthenticationProvider(new CallerTokenProvider(token, configuration["Graph:BaseUrl"]));
            return new GraphServiceClient(new HttpClient(), tokenProvider, configuration["Graph:BaseUrl"]);
        });
    }

    /// <summary>
    /// Hands the caller's own bearer token on to Graph.
    /// </summary>
    private class CallerTokenProvider : IAccessTokenProvider
    {
        private readonly string _token;

        public CallerTokenProvider(string token, string graphBaseUrl)
        {
            _token = token;
            AllowedHostsValidator = new AllowedHostsValidator(new[] { new Uri(graphBaseUrl).Host });
        }

        public AllowedHostsValidator AllowedHostsValidator { get; }

        public Task<string> GetAuthorizationTokenAsync(Uri uri, Dictionary<string, object> additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
            => Task.FromResult(_token);
    }
}
