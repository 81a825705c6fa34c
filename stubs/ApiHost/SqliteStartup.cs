// Stand-in for SQL Server: the API's own Startup, with the portal database on SQLite.
using Evmeto.AutomationPortal.Api;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace Evmeto.Stubs.ApiHost;

public class SqliteStartup : Startup
{
    public SqliteStartup(IConfiguration configuration) : base(configuration)
    {
        CreateDatabase(Configuration.GetConnectionString("PortalSqlite"));
    }

    protected override void ConfigureDbContextOptions(DbContextOptionsBuilder options)
        => options.UseSqlite(Configuration.GetConnectionString("PortalSqlite"));

    /// <summary>
    /// Creates the database from the shared schema script when its file does not exist yet.
    /// </summary>
    public static void CreateDatabase(string connectionString)
    {
        var file = new SqliteConnectionStringBuilder(connectionString).DataSource;
        if (File.Exists(file))
        {
            return;
        }

        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file))!);
        using var connection = new SqliteConnection(connectionString);
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Portal.sql"));
        command.ExecuteNonQuery();
    }
}
