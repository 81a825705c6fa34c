/*
 * Fetches the display names of every group the signed-in user belongs to, directly or through
 * nested groups, via Microsoft Graph. TransitiveMemberOf wraps the paged fetch in
 * TryTransitiveMemberOf inside a retry loop. Each ApiException is logged, then its exception chain
 * is scanned by IsTokenExpired. An expired token ends the loop at once with a
 * TokenExpiredException. Any other ApiException is retried, up to five attempts in all.
 */
using System.Globalization;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Microsoft.Extensions.Logging;

namespace Evmeto.AutomationPortal.Api.Permission;

public class GraphClient : IGraphClient
{
    private const int MaxTryCount = 5;
    private const string ExpiredTokenErrorCode = "AADSTS500133";

    private readonly Microsoft.Graph.GraphServiceClient _graphServiceClient;
    private readonly ILogger _logger;

    public GraphClient(
        Microsoft.Graph.GraphServiceClient graphServiceClient,
        ILogger<GraphClient> logger)
    {
        _graphServiceClient = graphServiceClient;
        _logger = logger;
    }

    public async Task<List<string>> TransitiveMemberOf()
    {
        var currentTry = 1;
        while (true)
        {
            try
            {
                return await TryTransitiveMemberOf();
            }
            catch (Microsoft.Kiota.Abstractions.ApiException e)
            {
                var message = string.Format(CultureInfo.InvariantCulture, Resources.GraphClientGroupError, e.Message);
                _logger.LogError(e, message);

                // Retrying cannot succeed once the token has expired, so this case leaves the loop
                // on the first attempt rather than waiting out the backoff.
                if (IsTokenExpired(e, out var errorMessages))
                {
                    message = string.Format(CultureInfo.InvariantCulture, Resources.GraphClientGroupError, "Token expired");
                    // The summary goes first, so the collected messages start with it, followed by
                    // the chain messages from the outer exception inward.
                    errorMessages.Insert(0, message);
                    throw new TokenExpiredException(errorMessages);
                }

                if (currentTry >= MaxTryCount)
                {
                    throw;
                }

                // Exponential backoff
                var sleepSeconds = Math.Pow(2, currentTry);
                // Waits 2, 4, 8 and 16 seconds after failed tries 1 to 4, which is 30 seconds of
                // waiting before the fifth failure is rethrown. Thread.Sleep blocks the calling
                // thread during each wait.
                Thread.Sleep(TimeSpan.FromSeconds(sleepSeconds));
                currentTry++;
            }
        }
    }

    private async Task<List<string>> TryTransitiveMemberOf()
    {
        var names = new List<string>();

        var userMemberOfPage = await _graphServiceClient
            .Me
            .TransitiveMemberOf
            .GetAsync();

        // OfType keeps only Group objects from the mixed member list, and names that are null or
        // empty are dropped, so the result can be shorter than the member count.
        names.AddRange(userMemberOfPage.Value
            .OfType<Microsoft.Graph.Models.Group>()
            .Select(x => x.DisplayName)
            .Where(name => !string.IsNullOrEmpty(name)));

        // Graph returns results in pages; a null next link marks the last page, and each further
        // page is fetched by its full link URL.
        while (userMemberOfPage.OdataNextLink != null)
        {
            userMemberOfPage = await _graphServiceClient.Me.TransitiveMemberOf.WithUrl(userMemberOfPage.OdataNextLink).GetAsync();
            names.AddRange(userMemberOfPage.Value
                .OfType<Microsoft.Graph.Models.Group>()
                .Select(x => x.DisplayName)
                .Where(name => !string.IsNullOrEmpty(name)));
        }

        return names;
    }

    /// <summary>
    /// Walks the InnerException chain and does a case-insensitive match for the error code in each
    /// message. errorMessages is never null and holds every message visited up to and including the
    /// matching one.
    /// </summary>
    private static bool IsTokenExpired(Exception exception, out List<string> errorMessages)
    {
        Exception? current = exception;
        errorMessages = new List<string>();

        while (current is not null)
        {
            errorMessages.Add(current.Message);

            if (current.Message.Contains(ExpiredTokenErrorCode, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            current = current.InnerException;
        }

        return false;
    }
}
