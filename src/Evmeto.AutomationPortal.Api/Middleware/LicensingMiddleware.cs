/*
 * Checks the license before a request goes further down the pipeline. If license validation
 * throws, the request is answered with a 403 JSON error carrying the exception message and is not
 * passed on. Request body buffering is enabled first so the body can be rewound before it is
 * handed downstream.
 */
using Evmeto.AutomationPortal.Api.Licensing;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using System;
using System.Text.Json;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Middleware;

public class LicensingMiddleware
{
    private readonly RequestDelegate _next;
    private readonly ILogger _logger;

    public LicensingMiddleware(RequestDelegate next, ILogger<LicensingMiddleware> logger)
    {
        _next = next;
        _logger = logger;
    }

    public async Task Invoke(HttpContext httpContext, ILicenseSvc licenseSvc)
    {
        httpContext.Request.EnableBuffering();

        try
        {
            licenseSvc.ValidateLicense();
        }
        catch (Exception e)
        {
            await RespondWithAnError(httpContext, $"A Evmeto Automation Portal API licensing error has occurred: {e.Message}");
            return;
        }
        
        // Rewinds the buffered body so later readers start at its first byte.
        httpContext.Request.Body.Seek(0, System.IO.SeekOrigin.Begin);
        await _next(httpContext);
    }

    private async Task RespondWithAnError(HttpContext context, string errorMessge)
    {
        _logger.LogError(errorMessge);

        // Clearing resets any headers and status already set, so the 403 JSON error is written on
        // its own.
        context.Response.Clear();
        context.Response.ContentType = $"application/json; charset=utf-8";
        context.Response.StatusCode = StatusCodes.Status403Forbidden;

        var error = new ErrorResource(errorMessge);
        await context.Response.WriteAsync(JsonSerializer.Serialize(error));
    }
}
