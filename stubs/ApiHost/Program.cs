// Stand-in host for the Portal API: starts its Startup on SQLite (SqliteStartup), bound to 127.0.0.1,
// together with the sign-in stand-in (Azure AD and Graph) that its settings point at and the SQL Server
// stand-in that field queries can name as their data source.
using Evmeto.Stubs.ApiHost;
using Evmeto.Stubs.SignIn;
using Evmeto.Stubs.SqlServer;

var host = Host.CreateDefaultBuilder(args)
    .UseContentRoot(AppContext.BaseDirectory)
    .ConfigureAppConfiguration(config => config.AddJsonFile(Path.Combine(AppContext.BaseDirectory, "stubs.settings.json"), optional: false)
        .AddEnvironmentVariables().AddCommandLine(args))
    .ConfigureWebHostDefaults(webBuilder => webBuilder.UseStartup<SqliteStartup>())
    .Build();

var configuration = host.Services.GetRequiredService<IConfiguration>();
await using var signIn = await SignInServer.StartAsync(configuration.GetValue<int>("Stubs:SignInPort"));
var sqlServer = configuration.GetSection("Stubs:SqlServer");
Directory.CreateDirectory(sqlServer["DataFolder"]!);
using var tds = new TdsListener(sqlServer.GetValue<int>("Port"), sqlServer["DataFolder"]!, sqlServer["Login"]!, sqlServer["Password"]!);
await host.RunAsync();
