/*
 * Configures Swagger generation with one OpenAPI document per API version that the version
 * description provider reports, each keyed by that description's group name. Actions are assigned
 * to a document by matching their major API version against the document name, and are tagged by
 * their ApiExplorer group name or, failing that, their controller. The named overload forwards to
 * the unnamed one, so every named options instance gets the same setup.
 */
using AutoFilterer.Swagger;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace Evmeto.AutomationPortal.Api.Middleware;

public class ConfigureSwaggerOptions : IConfigureNamedOptions<SwaggerGenOptions>, IConfigureOptions<SwaggerGenOptions>
{
    private readonly IApiVersionDescriptionProvider _provider;

    public ConfigureSwaggerOptions(IApiVersionDescriptionProvider provider)
    {
        _provider = provider;
    }

    public void Configure(SwaggerGenOptions options)
    {
        options.UseAutoFiltererParameters();

        foreach (var description in _provider.ApiVersionDescriptions)
        {
            options.SwaggerDoc(description.GroupName, CreateVersionInfo(description));
        }

        // Controllers name their Swagger tag in ApiExplorerSettings.GroupName, so documents are
        // chosen by API version rather than by group name.
        options.DocInclusionPredicate((documentName, api) => $"v{api.GetApiVersion()?.MajorVersion}" == documentName);
        options.TagActionsBy(api => new[] { api.GroupName ?? api.ActionDescriptor.RouteValues["controller"] });
    }

    public void Configure(string name, SwaggerGenOptions options)
    {
        Configure(options);
    }

    private static OpenApiInfo CreateVersionInfo(ApiVersionDescription description)
    {
        var info = new OpenApiInfo()
        {
            Title = "Evmeto Automation Portal API",
            Version = description.ApiVersion.ToString()
        };

        // Description starts out null, and concatenating onto null yields just this sentence,
        // leading space included.
        if (description.IsDeprecated)
        {
            info.Description += " This API version has been deprecated.";
        }

        return info;
    }
}
