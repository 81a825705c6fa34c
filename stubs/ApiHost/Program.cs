// Stand-in host for the Portal API: starts its Startup on SQLite (SqliteStartup), bound to 127.0.0.1.
using Evmeto.Stubs.ApiHost;

Host.CreateDefaultBuilder(args)
    .ConfigureAppConfiguration(config => config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "stubs.settings.json"), optional: false))
    .ConfigureWebHostDefaults(webBuilder => webBuilder.UseStartup<SqliteStartup>())
    .Build()
    .Run();
