/*
 * Builds one running copy of the API for a test collection: the constructor starts the sign-in
 * server and a TDS listener, points the host's configuration at them and at a fresh SQLite file,
 * starts the host on an in-memory test server, and seeds a small catalogue whose generated ids it
 * keeps in Data. Tests call As to get a DI scope whose IHttpContextAccessor returns a request
 * signed in with the given name and roles. UserScope.Controller then builds controllers from that
 * scope. The ApiCollection definition makes xUnit share one fixture across every class in the
 * "api" collection. Dispose stops the host and servers before deleting the database file and the
 * data folder.
 */
using System.Security.Claims;
using System.Text.Json;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Evmeto.Stubs.ApiHost;
using Evmeto.Stubs.SignIn;
using Evmeto.Stubs.SqlServer;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Api;

/// <summary>
/// The API as its Startup builds it (on SQLite through the stubs' SqliteStartup), in a test server,
/// with a portal database seeded with a small catalogue.
/// </summary>
public sealed class ApiFixture : IDisposable
{
    /// <summary>
    /// A GUID in "N" format (32 hex digits, no hyphens) gives each fixture its own database file,
    /// so separate runs do not collide on one; Dispose deletes it.
    /// </summary>
    private readonly string _databaseFile = Path.Combine(Path.GetTempPath(), $"portal-api-{Guid.NewGuid():N}.db");

    public ApiFixture()
    {
        // The sign-in server is started first because its Address and Tenant go into the AzureAd
        // and Graph settings of the host built below; GetAwaiter().GetResult() blocks because a
        // constructor cannot await.
        SignIn = SignInServer.StartAsync(0).GetAwaiter().GetResult();
        // SqlServerData already holds its path here, because property initializers run before the
        // constructor body.
        System.IO.Directory.CreateDirectory(SqlServerData);
        SqlServer = new TdsListener(0, SqlServerData, "portal", "portal-pw");
        // The in-memory values are added after appsettings.json, so for the same keys they win:
        // the connection string, AzureAd and Graph settings point at this fixture's file and
        // sign-in server. Start builds and starts the host synchronously.
        Host = new HostBuilder()
            .ConfigureAppConfiguration(config => config
                .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
                .AddInMemoryCollection(new Dictionary<string, string>
                {
                    ["ConnectionStrings:PortalSqlite"] = $"Data Source={_databaseFile}",
                    ["AzureAd:Instance"] = SignIn.Address + "/",
                    ["AzureAd:TenantId"] = SignIn.Tenant,
                    ["AzureAd:RequireHttpsMetadata"] = "false",
                    ["Graph:BaseUrl"] = SignIn.Address + "/v1.0",
                }))
            .ConfigureWebHost(web => web.UseTestServer().UseStartup<SqliteStartup>())
            .Start();
        // Seeding needs the started host's services, so it runs after Start; the tests depend on
        // the rows and ids it writes.
        Seed();
    }

    /// <summary>The sign-in stand-in (Azure AD and Graph) the API's settings point at.</summary>
    public SignInServer SignIn { get; }

    /// <summary>The SQL Server stand-in that field queries run on, with its SQLite catalogs in SqlServerData.</summary>
    public TdsListener SqlServer { get; }

    public string SqlServerData { get; } = Path.Combine(Path.GetTempPath(), $"portal-sql-{Guid.NewGuid():N}");

    public IHost Host { get; }

    /// <summary>
    /// Every read returns a new HttpClient from the test server, so headers one test sets on its
    /// client do not carry over into other tests.
    /// </summary>
    public HttpClient Client => Host.GetTestClient();

    public Catalogue Data { get; } = new();

    /// <summary>An access token for the API, issued by the sign-in stand-in to a user of its users file.</summary>
    public async Task<string> TokenAsync(string user)
    {
        // A plain HttpClient is used because the token endpoint lives on the sign-in server, not
        // inside the test server.
        using var http = new HttpClient();
        // A password grant with only the user name and client id. If the reply has no
        // access_token, GetProperty throws KeyNotFoundException and the calling test fails.
        var response = await http.PostAsync($"{SignIn.Address}/{SignIn.Tenant}/oauth2/v2.0/token", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["grant_type"] = "password", ["username"] = user, ["client_id"] = "api://evmeto-automation-portal",
        }));
        return JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement.GetProperty("access_token").GetString();
    }

    /// <summary>
    /// A DI scope whose current request is signed in as the given user; query holds the request's query string.
    /// </summary>
    public UserScope As(string name, string[] roles, string query = "", string token = null)
    {
        // The scope is not disposed here: UserScope takes it over and disposes it when it is
        // disposed itself.
        var scope = Host.Services.CreateScope();
        // Name and NameIdentifier both carry the name, and each role becomes one Role claim, so
        // As("alice", new[] { "operator" }) yields three claims. The non-empty authentication type
        // "Test" makes the identity count as authenticated.
        var identity = new ClaimsIdentity(
            new[] { new Claim(ClaimTypes.Name, name), new Claim(ClaimTypes.NameIdentifier, name) }.Concat(roles.Select(r => new Claim(ClaimTypes.Role, r))),
            "Test");
        var context = new DefaultHttpContext { RequestServices = scope.ServiceProvider, User = new ClaimsPrincipal(identity) };
        // QueryString accepts only an empty string or one starting with '?', such as "?page=2";
        // any other value throws ArgumentException.
        context.Request.QueryString = new QueryString(query);
        // With no token, the default StringValues leaves the Authorization header empty.
        context.Request.Headers.Authorization = token == null ? default : "Bearer " + token;
        // Putting the context into the scope's IHttpContextAccessor is what lets services resolved
        // from this scope see the signed-in user, the query string and the token, as they would
        // inside a real request.
        scope.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext = context;
        return new UserScope(scope, context);
    }

    public void Dispose()
    {
        // The host is disposed first. ClearAllPools then closes pooled SQLite connections, so
        // File.Delete can remove a database file that an open connection could keep locked.
        Host.Dispose();
        SignIn.DisposeAsync().AsTask().Wait();
        SqlServer.Dispose();
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        File.Delete(_databaseFile);
        // Deleted recursively, with everything under it.
        System.IO.Directory.Delete(SqlServerData, true);
    }

    /// <summary>
    /// Saves in stages because later rows read the generated ids of earlier ones. Services are
    /// saved before offerings take ServiceId, and offerings, lists and queries are saved before
    /// fields take OfferingId, ListId and QueryId. An id read before its row is saved would still
    /// be 0.
    /// </summary>
    private void Seed()
    {
        using var scope = Host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<AppDbContext>();
        var now = DateTime.UtcNow;

        // Created is now plus Order minutes, so creation times follow Order; Storage, order 2, is
        // created two minutes after now.
        Service NewService(string name, int order, bool deleted = false) =>
            new() { Name = name, Order = order, Active = true, Deleted = deleted, Created = now.AddMinutes(order), Updated = now };
        var compute = NewService("Compute", 1);
        var storage = NewService("Storage", 2);
        // This is the only deleted service; the tests expect it to be left out of the service list
        // and to give 404.
        var retired = NewService("Retired", 3, deleted: true);
        db.Services.AddRange(compute, storage, retired);
        db.SaveChanges();

        // TimeSaved and Tag derive from order, so Backup (order 4) gets TimeSaved 40 and Tag
        // "tag4". Parent is set as a navigation, so Create VM can point at the folder before the
        // folder has an id.
        Offering NewOffering(Service service, string name, int order, string group, OfferingType type = OfferingType.Offering, Offering parent = null) =>
            new()
            {
                Name = name, Order = order, ServiceId = service.Id, OfferingType = type, Active = true, AdSecurityGroup = group,
                Parent = parent, Created = now.AddMinutes(order), Updated = now, TimeSaved = order * 10, Tag = "tag" + order,
            };
        // The folder has no security group. Create VM sits in it, while Delete VM and Backup have
        // no parent.
        var folder = NewOffering(compute, "Virtual machines", 1, null, OfferingType.Folder);
        var createVm = NewOffering(compute, "Create VM", 2, "vm-users", parent: folder);
        // Delete VM is the only offering that needs approval, by the vm-approvers group.
        var deleteVm = NewOffering(compute, "Delete VM", 3, "vm-admins");
        deleteVm.RequiresApproval = true;
        deleteVm.AdApprovalGroup = "vm-approvers";
        var backup = NewOffering(storage, "Backup", 4, "storage-users");
        db.Offerings.AddRange(folder, createVm, deleteVm, backup);
        db.SaveChanges();

        // The Select index gives the two values Order 0 and 1.
        var sizes = new List { Name = "Sizes", Type = ListType.Select, Values = new[] { "small", "large" }.Select((v, i) => new ListValue { Value = v, Description = v, Order = i }).ToList() };
        var query = new Query
        {
            Name = "Hosts", DataSource = "127.0.0.1,1", InitialCatalog = "cmdb", Login = "reader", Password = "secret", SqlQuery = "select 1",
            Created = now, Updated = now, QueryParameters = new List<QueryParameter>(), QueryOutputs = new List<QueryOutput>(),
        };
        db.Lists.Add(sizes);
        db.Queries.Add(query);
        db.SaveChanges();

        // Type holds the FieldType enum as its int value.
        Field NewField(Offering offering, string name, FieldType type, int order) =>
            new() { Name = name, Type = (int)type, Order = order, OfferingId = offering.Id, Created = now, Updated = now };
        var hostname = NewField(createVm, "Hostname", FieldType.TextBox, 1);
        hostname.Required = true;
        // Hostnames must consist of lower-case letters only; every hostname the tests send
        // matches.
        hostname.RegEx = "^[a-z]+$";
        var size = NewField(createVm, "Size", FieldType.ListSingleSelection, 2);
        size.ListId = sizes.Id;
        var password = NewField(createVm, "Password", FieldType.SecureTextBox, 3);
        var hostField = NewField(backup, "Host", FieldType.TableSingleSelection, 1);
        hostField.QueryId = query.Id;
        var noteField = NewField(backup, "Note", FieldType.TextArea, 2);
        db.Fields.AddRange(hostname, size, password, hostField, noteField);
        db.OfferingMarkdowns.Add(new OfferingMarkdown { OfferingId = createVm.Id, Title = "How to", Text = "# Create a VM" });
        // Alice's one favourite, Backup, is what the favourites test expects back.
        db.Favorites.Add(new Favorite { ResourceId = backup.Id, ResourceType = "Offering", User = "alice" });
        db.SaveChanges();

        // The generated ids are copied to Data only after the last save, when every one of them is
        // set.
        Data.Compute = compute.Id;
        Data.Storage = storage.Id;
        Data.Retired = retired.Id;
        Data.Folder = folder.Id;
        Data.CreateVm = createVm.Id;
        Data.DeleteVm = deleteVm.Id;
        Data.Backup = backup.Id;
        Data.Hostname = hostname.Id;
        Data.Size = size.Id;
        Data.Password = password.Id;
        Data.HostField = hostField.Id;
        Data.NoteField = noteField.Id;
    }

    /// <summary>
    /// Plain public fields that hold the seeded rows' ids for the tests.
    /// </summary>
    public class Catalogue
    {
        public int Compute, Storage, Retired, Folder, CreateVm, DeleteVm, Backup, Hostname, Size, Password, HostField, NoteField;
    }
}

/// <summary>
/// Pairs a DI scope with the fake request made in As. Disposing it ends the scope and the scoped
/// services resolved from it, such as the database context.
/// </summary>
public sealed class UserScope : IDisposable
{
    private readonly IServiceScope _scope;

    public UserScope(IServiceScope scope, HttpContext context)
    {
        _scope = scope;
        Context = context;
    }

    public HttpContext Context { get; }

    public IServiceProvider Services => _scope.ServiceProvider;

    /// <summary>
    /// A controller made by the container, as MVC makes it for a request.
    /// </summary>
    public T Controller<T>() where T : ControllerBase
    {
        // ActivatorUtilities fills the constructor from the scope's services, so the controller
        // needs no registration of its own. Setting ControllerContext gives it this scope's
        // HttpContext, and with it the User and the query string.
        var controller = ActivatorUtilities.CreateInstance<T>(Services);
        controller.ControllerContext = new ControllerContext { HttpContext = Context };
        return controller;
    }

    public void Dispose() => _scope.Dispose();
}

/// <summary>
/// xUnit creates one ApiFixture for all test classes in the "api" collection and disposes it after
/// the last of them. It does not run those classes in parallel with each other.
/// </summary>
[CollectionDefinition(Name)]
public class ApiCollection : ICollectionFixture<ApiFixture>
{
    public const string Name = "api";
}
