/*
 * Wires Swagger into the request pipeline. JSON documents are served under
 * swagger/internal/{documentname}/swagger.json, and the Swagger UI is mounted at the site root and
 * pointed at the v1 document.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.Extensions.Configuration;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.Swagger;

namespace Evmeto.AutomationPortal.Api.Extension
{
	public static class SwaggerServiceExtensions
	{
		public static void UseSwaggerDocumentation(
			this IApplicationBuilder app, IConfiguration configuration,
			IApiVersionDescriptionProvider apiVersionProvider)
		{
			app.UseSwagger(options =>
				{
					options.RouteTemplate = "swagger/internal/{documentname}/swagger.json";
					options.PreSerializeFilters.Add((swaggerDoc, httpReq) =>
						swaggerDoc.Servers = new List<OpenApiServer> { new OpenApiServer { Url = $"{httpReq.Scheme}://{httpReq.Host.Value}" } });
				})
				.UseSwaggerUI(options =>
				{
					options.DocExpansion(Swashbuckle.AspNetCore.SwaggerUI.DocExpansion.None);
					var swaggerConfiguration = configuration.GetSection("Swagger");

					// This path has to match RouteTemplate with documentname set to v1, or the UI
					// cannot load the document.
					options.SwaggerEndpoint("/swagger/internal/v1/swagger.json",
						swaggerConfiguration.GetValue<string>("DocumentationTitle"));
					// An empty prefix serves the UI at "/" instead of "/swagger".
					options.RoutePrefix = string.Empty;
				});
		}
	}
}
