/*
 * Starts the web catalogue as a child process group on a free loopback port, with its own
 * temporary run folder and database, waits until it answers, and stops it on Dispose. The
 * constructor finds the solution root, launches the start script with ports and folders passed in
 * environment variables, and polls until a request succeeds and the database file exists. Client
 * builds clients that do not follow redirects, adding Basic credentials when a user is named. Sql
 * writes to the database file the site uses.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Text;
using Microsoft.Data.Sqlite;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Web;

/// <summary>
/// The web catalogue started as the README starts it (stubs/WebHost/start-web.sh: fastcgi-mono-server4 behind
/// nginx on 127.0.0.1), on a database of its own in a temporary folder.
/// </summary>
public class WebSiteFixture : IDisposable
{
    private readonly Process _site;
    private readonly string _runDirectory = Path.Combine(Path.GetTempPath(), $"evmeto-web-test-{Guid.NewGuid():N}");

    public WebSiteFixture() : this(FreePort(), new Dictionary<string, string>())
    {
    }

    /// <summary>The site on the given port, with appSettings given as AppSettings__Section__Key variables.</summary>
    protected WebSiteFixture(int port, IDictionary<string, string> environment)
    {
        Directory.CreateDirectory(_runDirectory);
        var root = AppContext.BaseDirectory;
        // Walks up from the test binaries to the folder holding the solution, so tests must run
        // from somewhere below it.
        while (!File.Exists(Path.Combine(root, "Evmeto.AutomationPortal.sln")))
        {
            root = Path.GetDirectoryName(root)!;
        }
        Port = port;
        // setsid starts the script in a new session; Dispose relies on its process group id
        // matching this process's id to stop the script and everything it launched.
        var start = new ProcessStartInfo("setsid", $"bash {Path.Combine(root, "stubs/WebHost/start-web.sh")}")
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.Environment["PORT"] = Port.ToString();
        // A second free port for the FastCGI server; the run folder doubles as the data folder,
        // which is where DatabaseFile looks.
        start.Environment["FCGI_PORT"] = FreePort().ToString();
        start.Environment["RUN_DIR"] = _runDirectory;
        start.Environment["EVMETO_DATA_DIR"] = _runDirectory;
        start.Environment["SKIP_BUILD"] = "1";
        // Caller settings are applied last, so they override any name set above.
        foreach (var (name, value) in environment)
        {
            start.Environment[name] = value;
        }
        _site = Process.Start(start)!;
        // Redirected output is read and discarded so the script never blocks writing to a full
        // pipe.
        _site.OutputDataReceived += (_, _) => { };
        _site.ErrorDataReceived += (_, _) => { };
        _site.BeginOutputReadLine();
        _site.BeginErrorReadLine();

        // The first request starts the application, which creates the database.
        var deadline = DateTime.UtcNow.AddMinutes(3);
        while (true)
        {
            try
            {
                // Ready means the unauthorized page answers 200 and the database file exists; a
                // refused connection surfaces as an AggregateException from Result and is retried
                // a second later.
                if (Client("ada").GetAsync("/Error/UnauthorizedRequest").Result.StatusCode == HttpStatusCode.OK && File.Exists(DatabaseFile))
                {
                    break;
                }
            }
            catch (AggregateException)
            {
            }
            if (DateTime.UtcNow > deadline || _site.HasExited)
            {
                // On timeout or early exit, the last 15 lines of each .out and .log file in the
                // run folder go into the exception.
                var log = string.Join("\n", Directory.GetFiles(_runDirectory, "*.out").Concat(Directory.GetFiles(_runDirectory, "*.log"))
                    .Select(file => file + ":\n" + string.Join("\n", File.ReadLines(file).TakeLast(15))));
                throw new InvalidOperationException("The web catalogue did not start:\n" + log);
            }
            Thread.Sleep(1000);
        }
    }

    public int Port { get; }

    public string DatabaseFile => Path.Combine(_runDirectory, "portal.db");

    /// <summary>A client signed in as a user of stubs/WebHost/windows-users.json (password = name), or anonymous.</summary>
    public HttpClient Client(string user = null)
    {
        var client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri($"http://127.0.0.1:{Port}") };
        if (user != null)
        {
            // Username and password are the same, so "olive" sends olive:olive, base64-encoded.
            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes($"{user}:{user}")));
        }
        return client;
    }

    /// <summary>Runs SQL on the site's database and returns the last inserted row id.</summary>
    public long Sql(string sql, params (string Name, object Value)[] parameters)
    {
        // With pooling off, each call closes its file handle, so none stays open when Dispose
        // deletes the folder.
        using var connection = new SqliteConnection($"Data Source={DatabaseFile};Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        // last_insert_rowid gives this connection's last inserted id; because the connection is
        // new, a statement that inserts nothing yields 0.
        command.CommandText = sql + "; SELECT last_insert_rowid();";
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        }
        return (long)command.ExecuteScalar()!;
    }

    public virtual void Dispose()
    {
        // A negative id makes kill signal the whole process group started by setsid; the launcher
        // then gets up to 10 seconds to exit before the folder is removed.
        Process.Start("kill", $"-TERM -- -{_site.Id}")!.WaitForExit();
        _site.WaitForExit(10000);
        Directory.Delete(_runDirectory, true);
    }

    protected static int FreePort()
    {
        // Port 0 lets the system pick a free loopback port, which is read and released for the
        // site to bind.
        var listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}

/// <summary>
/// All tests in the "web" collection share one running site and database.
/// </summary>
[CollectionDefinition(Name)]
public class WebCollection : ICollectionFixture<WebSiteFixture>
{
    public const string Name = "web";
}
