// Stand-in for Windows (integrated) authentication, which only IIS offers: every request that carries HTTP Basic
// credentials of a user in windows-users.json (the file named by the appSetting Stubs:WindowsUsersFile) is signed in
// as that user, with the user's Windows groups as its roles, so IsInRole checks run as they would on a domain.
// A request refused with 401 is told to authenticate. It also registers the SQL functions the portal's queries
// need on SQLite (SqlFunctions.cs), and creates the portal database from the schema script named by
// Stubs:SchemaFile when its file does not exist yet; both before the application starts, as is the reading of
// appSettings from the environment (AppSettings__Section__Key).
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Web;
using System.Web.Hosting;
using Newtonsoft.Json;

[assembly: PreApplicationStartMethod(typeof(Evmeto.Stubs.WebHost.WindowsAuthenticationModule), nameof(Evmeto.Stubs.WebHost.WindowsAuthenticationModule.Start))]

namespace Evmeto.Stubs.WebHost
{
    public class WindowsAuthenticationModule : IHttpModule
    {
        private static readonly Lazy<Dictionary<string, WindowsUser>> Users = new Lazy<Dictionary<string, WindowsUser>>(() =>
        {
            var file = Path.Combine(HostingEnvironment.MapPath("~/") ?? "", ConfigurationManager.AppSettings["Stubs:WindowsUsersFile"]);
            return JsonConvert.DeserializeObject<List<WindowsUser>>(File.ReadAllText(file)).ToDictionary(u => u.Name, StringComparer.OrdinalIgnoreCase);
        });

        private static readonly object DatabaseLock = new object();

        /// <summary>Runs before the application starts: the database it reads at start must exist by then.</summary>
        public static void Start()
        {
            // Stand-in for per-environment IIS configuration: AppSettings__Evmeto__Portal__AzureInstall=true in
            // the environment sets the appSetting Evmeto:Portal:AzureInstall (the tests start the site this way).
            var appSettings = ConfigurationManager.AppSettings;
            typeof(System.Collections.Specialized.NameObjectCollectionBase)
                .GetProperty("IsReadOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(appSettings, false);
            foreach (System.Collections.DictionaryEntry variable in Environment.GetEnvironmentVariables())
            {
                var name = (string)variable.Key;
                if (name.StartsWith("AppSettings__", StringComparison.Ordinal))
                {
                    appSettings[name.Substring("AppSettings__".Length).Replace("__", ":")] = (string)variable.Value;
                }
            }

            // EVMETO_DATA_DIR, where set, holds the database in place of App_Data (the tests use it).
            var dataDirectory = Environment.GetEnvironmentVariable("EVMETO_DATA_DIR");
            if (!string.IsNullOrEmpty(dataDirectory))
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
            }
            SqlFunctions.Register();
            CreateDatabase();
        }

        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) => Authenticate(((HttpApplication)sender).Context);
            application.EndRequest += (sender, e) =>
            {
                var context = ((HttpApplication)sender).Context;
                if (context.Response.StatusCode == 401)
                {
                    context.Response.AppendHeader("WWW-Authenticate", "Basic realm=\"Evmeto Automation Portal\"");
                }
            };
        }

        private static void CreateDatabase()
        {
            lock (DatabaseLock)
            {
                var builder = new System.Data.SQLite.SQLiteConnectionStringBuilder(ConfigurationManager.ConnectionStrings["PortalConnection"].ConnectionString);
                var file = builder.DataSource.Replace("|DataDirectory|", (AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? HostingEnvironment.MapPath("~/App_Data")) + Path.DirectorySeparatorChar);
                if (File.Exists(file))
                {
                    return;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                var script = File.ReadAllText(Path.Combine(HostingEnvironment.MapPath("~/") ?? "", ConfigurationManager.AppSettings["Stubs:SchemaFile"]));
                using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + file))
                {
                    connection.Open();
                    using (var command = new System.Data.SQLite.SQLiteCommand(script, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private static void Authenticate(HttpContext context)
        {
            // Azure installs sign in through OpenID Connect instead.
            if (string.Equals(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"], "true", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            var header = context.Request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            string[] credentials;
            try
            {
                credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim())).Split(new[] { ':' }, 2);
            }
            catch (FormatException)
            {
                return;
            }
            if (credentials.Length == 2 && Users.Value.TryGetValue(credentials[0], out var user) && user.Password == credentials[1])
            {
                context.User = new GenericPrincipal(new GenericIdentity(user.Name, "Windows"), user.Groups.ToArray());
            }
        }

        public void Dispose()
        {
        }

        private class WindowsUser
        {
            public string Name { get; set; }
            public string Password { get; set; }
            public List<string> Groups { get; set; } = new List<string>();
        }
    }
}
