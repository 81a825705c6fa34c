/*
 * Tests that run POST field queries through FieldController.QueryAsync against the fixture's SQL
 * Server endpoint. The catalog data is written into a SQLite file, cmdb.db, under SqlServerData.
 * The constructor rebuilds the Hosts and StoredProcedure tables before every test. FieldWithQuery
 * saves a new Field and Query through AppDbContext and returns the field id. QueryAsync calls the
 * controller as an administrator, and Rows flattens each returned row into "Name=Value" strings
 * for comparison.
 */
using Evmeto.AutomationPortal.Api.Controller;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Api;

/// <summary>
/// POST /v1/fields/{fieldId}/query through the API's own code against the SQL Server stand-in.
/// </summary>
[Collection(ApiCollection.Name)]
public class FieldQueryTests
{
    private static readonly string[] Admin = { "administrator" };
    private readonly ApiFixture _api;

    public FieldQueryTests(ApiFixture api)
    {
        _api = api;
        // xUnit builds a new instance for each test, so the DELETE and INSERT statements restore
        // the same five hosts every time.
        using var catalog = new SqliteConnection($"Data Source={Path.Combine(api.SqlServerData, "cmdb.db")}");
        catalog.Open();
        using var command = catalog.CreateCommand();
        command.CommandText = @"
            CREATE TABLE IF NOT EXISTS Hosts (Name TEXT, Site TEXT, Cores INTEGER);
            CREATE TABLE IF NOT EXISTS StoredProcedure (Name TEXT PRIMARY KEY, Body TEXT);
            DELETE FROM Hosts; DELETE FROM StoredProcedure;
            INSERT INTO Hosts VALUES ('web1', 'north', 4), ('web2', 'north', 16), ('db1', 'north', 32), ('web3', 'south', 8), ('web4', 'north', 2);
            INSERT INTO StoredProcedure VALUES ('HostsAtLeast', 'SELECT Name FROM Hosts WHERE Cores >= @cores ORDER BY Name');";
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// The login defaults to "portal". Passing a different login gives a query whose login is
    /// refused.
    /// </summary>
    private int FieldWithQuery(string sql, SqlCommandType commandType, string login = "portal")
    {
        // A scope of its own disposes the DbContext after the save. The field id is assigned by
        // SaveChanges and read afterwards.
        using var scope = _api.Host.Services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<AppDbContext>();
        var query = new Query
        {
            Name = "cmdb", DataSource = $"127.0.0.1,{_api.SqlServer.Port}", InitialCatalog = "cmdb", AuthenticationType = SqlAuthenticationType.SqlAuthentication,
            Login = login, Password = "portal-pw", SqlQuery = sql, CommandType = commandType, Created = DateTime.UtcNow, Updated = DateTime.UtcNow,
            QueryParameters = new List<QueryParameter>(), QueryOutputs = new List<QueryOutput>(),
        };
        var field = new Field { Name = "Host", Type = (int)FieldType.TableMultipleSelection, OfferingId = _api.Data.Backup, Query = query, Created = DateTime.UtcNow, Updated = DateTime.UtcNow };
        db.Fields.Add(field);
        db.SaveChanges();
        return field.Id;
    }

    private async Task<IActionResult> QueryAsync(int fieldId, CustomQueryResource body)
    {
        using var scope = _api.As("admin", Admin);
        return await scope.Controller<FieldController>().QueryAsync(fieldId, body);
    }

    /// <summary>
    /// Asserts a 200 OkObjectResult with column rows, so error results fail here rather than
    /// returning empty rows.
    /// </summary>
    private static string[][] Rows(IActionResult result) =>
        Assert.IsType<CustomQueryResultResource<CustomQueryColumnResource>>(Assert.IsType<OkObjectResult>(result).Value).Rows
            .Select(row => row.Select(column => $"{column.Name}={column.Value}").ToArray()).ToArray();

    [Fact]
    public async Task TextQueryWithAParameterIsSearchedSortedAndPaged()
    {
        var field = FieldWithQuery("SELECT Name, Cores FROM Hosts WHERE Site = @site", SqlCommandType.SqlQuery);
        var result = await QueryAsync(field, new CustomQueryResource
        {
            Parameters = new List<CustomQueryParameterResource> { new() { Name = "site", Value = "north" } },
            Search = "web", Sort = "Cores", Descending = true, Offset = 1, PageSize = 2,
        });

        // The north hosts are web1/4, web2/16, db1/32 and web4/2. Searching "web" leaves web2,
        // web1 and web4; sorting by Cores descending gives 16, 4, 2. Offset 1 skips web2, and page
        // size 2 returns web1 and web4.
        Assert.Equal(new[] { new[] { "Name=web1", "Cores=4" }, new[] { "Name=web4", "Cores=2" } }, Rows(result));
        var page = (CustomQueryResultResource<CustomQueryColumnResource>)((OkObjectResult)result).Value;
        // TotalCount counts the three search matches before offset and paging are applied.
        Assert.Equal(3, page.TotalCount);
        Assert.Equal(1, page.Offset);
    }

    [Fact]
    public async Task StoredProcedureReturnsItsRows()
    {
        var field = FieldWithQuery("HostsAtLeast", SqlCommandType.StoredProcedure);
        // The parameter is named with its @ prefix. Cores of 10 or more leaves db1 and web2,
        // ordered by Name.
        var result = await QueryAsync(field, new CustomQueryResource { Parameters = new List<CustomQueryParameterResource> { new() { Name = "@cores", Value = "10" } } });
        Assert.Equal(new[] { new[] { "Name=db1" }, new[] { "Name=web2" } }, Rows(result));
    }

    [Fact]
    public async Task SqlErrorsMissingParametersAndRefusedLoginsComeBackAsErrorResults()
    {
        // The three failures are a misspelt column, a missing @site value (the parameter list is
        // empty) and a login that is refused. Each comes back as a 400 carrying only the one
        // generic message.
        foreach (var field in new[] { FieldWithQuery("SELECT Nme FROM Hosts", SqlCommandType.SqlQuery), FieldWithQuery("SELECT Name FROM Hosts WHERE Site = @site", SqlCommandType.SqlQuery), FieldWithQuery("SELECT 1", SqlCommandType.SqlQuery, login: "intruder") })
        {
            var error = Assert.IsType<BadRequestObjectResult>(await QueryAsync(field, new CustomQueryResource { Parameters = new List<CustomQueryParameterResource>() }));
            Assert.Equal("Error occurred executing query", Assert.IsType<ErrorResource>(error.Value).Messages.Single());
        }
    }
}
