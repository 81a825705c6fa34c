/*
 * Builds the API's service container and its HTTP pipeline. ConfigureServices registers EF Core on
 * SQL Server, controllers with a custom date converter and a replacement model-validation
 * response, API versioning with Swagger, keyset pagination, optional IP throttling, scoped
 * repositories and services, Azure AD and a group-user cache. Configure sets the middleware order:
 * optional rate limiting, Swagger, HTTPS redirect, routing, authentication, authorization,
 * licensing, then controller endpoints. The Throttling:EnableThrottling flag is read in both
 * methods, so the limiter's services and middleware are turned on together.
 */
using System;
using System.Linq;
using System.Text.Json.Serialization;
using AspNetCoreRateLimit;
using AutoMapper;
using Evmeto.AutomationPortal.Api.Converter;
using Evmeto.AutomationPortal.Api.Database;
using Evmeto.AutomationPortal.Api.Domain;
using Evmeto.AutomationPortal.Api.Domain.Database;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Extension;
using Evmeto.AutomationPortal.Api.Licensing;
using Evmeto.AutomationPortal.Api.Middleware;
using Evmeto.AutomationPortal.Api.Permission;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Evmeto.AutomationPortal.Api.Persistence.Repository;
using Evmeto.AutomationPortal.Api.Resource;
using Evmeto.AutomationPortal.Api.Service;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using Microsoft.AspNetCore.Routing;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.AzureAppServices;
using Microsoft.Extensions.Options;
using MR.AspNetCore.Pagination;
using MR.EntityFrameworkCore.KeysetPagination;
using Swashbuckle.AspNetCore.SwaggerGen;
using Resources = Evmeto.AutomationPortal.Api.Resources;

namespace Evmeto.AutomationPortal.Api
{
	public class Startup
	{
		public Startup(IConfiguration configuration)
		{
			Configuration = configuration;
		}

		public IConfiguration Configuration { get; }

		// This method gets called by the runtime. Use this method to add services to the container.
		public void ConfigureServices(IServiceCollection services)
		{
			//configure EF
			services.AddDbContext<AppDbContext>(ConfigureDbContextOptions);

			//configure MVC
			services.AddControllers().AddJsonOptions(opt => { opt.JsonSerializerOptions.Converters.Add(new JsonDateTimeConverter()); });

			//disable default invalid response factory
			services.Configure<ApiBehaviorOptions>(opt =>
			{
				// This replaces the default 400 body. Each ModelState key gives one message per
				// error, built from the ValidationFailed template and the key, so a key "Name"
				// with two errors gives two identical messages. The error texts themselves are not
				// included.
				opt.InvalidModelStateResponseFactory = context =>
				{
					var messages = context.ModelState.Keys.SelectMany(key =>
						context.ModelState[key]?.Errors.Select(x => string.Format(Resources.ValidationFailed, key)));

					var errorResource = new ErrorResource(messages.ToList());

					var response = new BadRequestObjectResult(errorResource);
					// Forces a JSON response whatever Accept header the request sent.
					response.ContentTypes.Add("application/json");

					return response;
				};
			});

			services.AddHttpContextAccessor();
			services.AddScoped<IGraphClient, GraphClient>();

			//AutoMapper
			services.AddAutoMapper(typeof(Startup));

			//API versioning
			services.AddApiVersioning(setup =>
			{
				setup.DefaultApiVersion = new ApiVersion(1, 0);
				// A request that names no version is routed as 1.0.
				setup.AssumeDefaultVersionWhenUnspecified = true;
				setup.ReportApiVersions = true;
			});

			services.AddVersionedApiExplorer(setup =>
			{
				// Version 1.0 becomes the group name "v1", which is the documentname in the
				// swagger.json path the UI loads.
				setup.GroupNameFormat = "'v'VVV";
				// Replaces the version route parameter with the concrete version in explored
				// paths, so the documents show real URLs.
				setup.SubstituteApiVersionInUrl = true;
			});

			services.AddPagination(c =>
			{
				c.PageSizeQueryParameterName = Strings.PageSize;
				c.FirstQueryParameterName = Strings.PageFirst;
				c.BeforeQueryParameterName = Strings.PageBefore;
				c.AfterQueryParameterName = Strings.PageAfter;
				c.LastQueryParameterName = Strings.PageLast;
				// The page size can then be set from the query string, using the PageSize
				// parameter name above.
				c.CanChangeSizeFromQuery = true;
			});

			services.AddSwaggerGen();
			// Supplies the SwaggerGen options through the options pattern instead of inline in
			// AddSwaggerGen.
			services.AddTransient<IConfigureOptions<SwaggerGenOptions>, ConfigureSwaggerOptions>();

			services.AddScoped<IConfigRepository, ConfigRepository>();
			services.AddScoped<IUnitOfWork, UnitOfWork>();

			// needed to load configuration from appsettings.json
			services.AddOptions();

			// needed to store rate limit counters and ip rules
			services.AddMemoryCache();

			//load general configuration from appsettings.json
			services.Configure<IpRateLimitOptions>(Configuration.GetSection("IpRateLimiting"));
			// Convert.ToBoolean returns false for a missing (null) setting, so throttling is off
			// by default. A value that is not a boolean string throws FormatException at startup.
			if (Convert.ToBoolean(Configuration["Throttling:EnableThrottling"]))
			{
				services.AddInMemoryRateLimiting();
				// The rate-limit middleware resolves these services, so they are registered only
				// when the same flag enables UseIpRateLimiting in Configure.
				services.AddSingleton<IRateLimitConfiguration, RateLimitConfiguration>();
			}

			//licensing
			services.AddScoped<ILicenseSvc, LicenseSvc>();

			//request
			services.AddScoped<IRequestRepository, RequestRepository>();
			services.AddScoped<IRequestSvc, RequestSvc>();

			//services
			services.AddScoped<IFieldSvc, FieldSvc>();
			services.AddScoped<IServiceRepository, ServiceRepository>();
			services.AddScoped<IFieldRepository, FieldRepository>();
			services.AddScoped<ICustomQueryService, CustomQueryService>();

			//offering
			services.AddScoped<IOfferingSvc, OfferingSvc>();
			services.AddScoped<IOfferingFolderSvc, OfferingFolderSvc>();
			services.AddScoped<IOfferingRepository, OfferingRepository>();

			//service
			services.AddScoped<IServiceSvc, ServiceSvc>();

			//favorite
			services.AddScoped<IFavoriteSvc, FavoriteSvc>();
			services.AddScoped<IFavoriteRepository, FavoriteRepository>();

			//user
			services.AddScoped<IPermissionSvc, PermissionSvc>();
			services.AddGroupUserCache(Configuration);

			//auth
			services.AddScoped<IAuthSvc, AuthSvc>();

			//azure ad
			services.AddAzureAd(Configuration);

			services.Configure<AzureBlobLoggerOptions>(options =>
			{
				// Sets the blob file name that App Service blob logging writes to.
				options.BlobName = "api-log.txt";
			});
		}

		// This method gets called by the runtime. Use this method to configure the HTTP request pipeline.
		public void Configure(IApplicationBuilder app, IWebHostEnvironment env, IApiVersionDescriptionProvider provider)
		{
			if (env.IsDevelopment())
			{
				// Detailed exception pages are shown only in the Development environment.
				app.UseDeveloperExceptionPage();
			}

			var throttleEnabled = Convert.ToBoolean(Configuration["Throttling:EnableThrottling"]);
			if (throttleEnabled)
			{
				// Runs ahead of Swagger and routing, so a throttled request is rejected before any
				// later middleware does work.
				app.UseIpRateLimiting();
			}

			app.UseSwaggerDocumentation(Configuration, provider);
			app.UseHttpsRedirection();

			app.UseRouting();

			// Authentication has to run before authorization, and both sit between UseRouting and
			// UseEndpoints so that endpoint metadata is available to them.
			app.UseAuthentication();
			app.UseAuthorization();

			//licensing
			app.UseMiddleware<LicensingMiddleware>();

			// Licensing runs before this point, so it sees each request after authentication and
			// authorization and before any controller executes.
			app.UseEndpoints(endpoints => { endpoints.MapControllers(); });
		}

		/// <summary>
		/// Because this is virtual, a derived Startup can override it to use another database
		/// provider or connection.
		/// </summary>
		protected virtual void ConfigureDbContextOptions(DbContextOptionsBuilder options)
			=> options.UseSqlServer(Configuration.GetConnectionString("PortalConnection"));
	}
}
