/*
 * Starts the web host: the default host builder hands service and pipeline setup to Startup, and
 * logging is reset so that only Azure App Service diagnostics receives log output.
 */
using Microsoft.AspNetCore;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Evmeto.AutomationPortal.Api
{
	public class Program
	{
		public static void Main(string[] args)
		{
			CreateHostBuilder(args).Build().Run();
		}

		public static IHostBuilder CreateHostBuilder(string[] args)
		{
			return Host.CreateDefaultBuilder(args)
				.ConfigureWebHostDefaults(webBuilder =>
				{
					webBuilder.UseStartup<Startup>();
				})
				.ConfigureLogging(logging =>
				{
					// This drops the console and debug providers that the default builder adds.
					logging.ClearProviders();
					logging.AddAzureWebAppDiagnostics();
				});
		}
	}
}
