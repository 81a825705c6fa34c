/*
 * HTTP tests of the admin table child actions and admin pages. The constructor seeds a service,
 * offerings, a list with values, a query, fields, log entries and feedback, and keeps the ids it
 * needs for the expected results. xUnit builds a new instance for each test and the constructor
 * deletes nothing, so each test adds its own rows. The tests therefore pick out their own rows
 * with ids, the "Adm" names, large page sizes, and the DataSource that is unique to each instance.
 * Ids reads the data-id attributes from the returned HTML in page order.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Web;

/// <summary>
/// The admin screens over HTTP: child actions answer administrators and developers with the rows their URL
/// asks for; pages check the role, then stop at the licence here.
/// </summary>
[Collection(WebCollection.Name)]
public class AdminScreenTests
{
    private readonly WebSiteFixture _site;
    private readonly long _service, _folder, _inFolder, _topLevel, _list, _query;
    /// <summary>
    /// A fresh server name for each instance, so filtering on it finds only this instance's query
    /// among the rows earlier tests left behind.
    /// </summary>
    private readonly string _server = $"cmdb-{Guid.NewGuid():N}";

    public AdminScreenTests(WebSiteFixture site)
    {
        _site = site;
        _service = site.Sql("INSERT INTO Service (Name, Created, Updated, Color) VALUES ('Adm Service', '2026-01-01', '2026-01-01', '#333333')");
        // "Order" is quoted because it is an SQL keyword. This offering is later passed as the
        // folderId and is ordered after the top-level one (2 against 1).
        _folder = site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, OfferingType, \"Order\") VALUES ('Adm Folder', '2026-01-01', '2026-01-01', @s, 1, 2)", ("@s", _service));
        _inFolder = site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, ItemParentID) VALUES ('Adm Inside', '2026-01-01', '2026-01-01', @s, @f)", ("@s", _service), ("@f", _folder));
        _topLevel = site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, \"Order\") VALUES ('Adm Top', '2026-01-01', '2026-01-01', @s, 1)", ("@s", _service));
        // The deleted offering must appear in no offering table.
        site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, Deleted) VALUES ('Adm Gone', '2026-01-01', '2026-01-01', @s, 1)", ("@s", _service));
        _list = site.Sql("INSERT INTO List (Name, Type) VALUES ('Adm Sizes', 1)");
        // The values are inserted out of their Order, so the listing order cannot come from
        // insertion order.
        site.Sql("INSERT INTO ListValue (Value, \"Order\", ListId) VALUES ('b-large', 2, @l), ('a-small', 1, @l)", ("@l", _list));
        _query = site.Sql("INSERT INTO Query (Name, Created, Updated, DataSource) VALUES ('Adm Hosts', '2026-01-01', '2026-01-01', @d)", ("@d", _server));
        // Adm Host has Order 2 and uses the query, and Adm Note has Order 1. Sorting by Order
        // therefore puts Note first, and the query's usage listing finds Adm Top.
        site.Sql("INSERT INTO Field (Name, Created, Updated, Type, OfferingID, QueryID, \"Order\") VALUES ('Adm Host', '2026-01-01', '2026-01-01', 9, @o, @q, 2), ('Adm Note', '2026-01-01', '2026-01-01', 0, @o, NULL, 1)", ("@o", _topLevel), ("@q", _query));
        site.Sql("INSERT INTO Log (ExceptionType, ExceptionMessage, Created, User) VALUES ('AdmError', 'adm disk full', '2026-02-01', 'ada'), ('AdmError', 'adm other', '2026-01-01', 'ada')");
        site.Sql("INSERT INTO Feedback (Url, Created, User, Text) VALUES ('/x', '2026-01-05', 'olive', 'adm great portal')");
    }

    /// <summary>
    /// Parses every data-id="n" attribute in document order.
    /// </summary>
    private static List<long> Ids(string html) => Regex.Matches(html, "data-id=\"(\\d+)\"").Select(m => long.Parse(m.Groups[1].Value)).ToList();

    [Fact]
    public async Task OfferingAndFieldTablesListTheirItemsInOrder()
    {
        var admin = _site.Client("ada");
        // The top level lists Adm Top (Order 1) before Adm Folder (Order 2). The offering inside
        // the folder and the deleted offering do not appear.
        Assert.Equal(new[] { _topLevel, _folder }, Ids(await admin.GetStringAsync($"/Admin/OfferingTable/{_service}?serviceId={_service}")));
        // With a folderId, only that folder's children are listed.
        Assert.Equal(new[] { _inFolder }, Ids(await admin.GetStringAsync($"/Admin/OfferingTable?serviceId={_service}&folderId={_folder}")));
        var fields = await _site.Client("devon").GetStringAsync($"/Admin/FieldTable?offeringId={_topLevel}&sort=Order");
        Assert.True(fields.IndexOf("Adm Note", StringComparison.Ordinal) < fields.IndexOf("Adm Host", StringComparison.Ordinal));
        Assert.Contains("Adm Top", await admin.GetStringAsync($"/Admin/GetOfferingsUsingQuery?queryId={_query}"));
        // A page size of 500 keeps this service on the first page despite services added by other
        // tests.
        Assert.Contains(_service, Ids(await admin.GetStringAsync("/Admin/ServiceTable?pageSize=500&sort=Name")));
    }

    [Fact]
    public async Task ListQueryLogAndFeedbackTablesPageSortAndFilter()
    {
        var admin = _site.Client("ada");
        Assert.Contains(_list, Ids(await admin.GetStringAsync("/Admin/ListTable?pageSize=500")));
        // Sorting Value_desc with a page size of 1 shows b-large alone, and page 2 then shows
        // a-small.
        var values = await admin.GetStringAsync($"/Admin/ListValueTable?listId={_list}&pageSize=1&sort=Value_desc");
        Assert.Contains("b-large", values);
        Assert.DoesNotContain("a-small", values);
        Assert.Contains("a-small", await admin.GetStringAsync($"/Admin/ListValueTable?listId={_list}&pageSize=1&sort=Value_desc&page=2"));

        // The filter is the upper-cased DataSource and still finds the query, so it matches
        // regardless of case.
        Assert.Equal(new[] { _query }, Ids(await admin.GetStringAsync($"/Admin/QueryTable?filter={_server.ToUpperInvariant()}")));
        // The filter "adm" matches both seeded entries, but size=1 shows only one of them.
        var logs = await admin.GetStringAsync("/Admin/LogTable?filter=adm&size=1");
        Assert.Contains("adm disk full", logs);
        Assert.DoesNotContain("adm other", logs);
        // This table reads its filter from the Filters parameter.
        Assert.Contains("adm great portal", await admin.GetStringAsync("/Admin/FeedbackTable?Filters=great"));
        Assert.DoesNotContain("adm great portal", await admin.GetStringAsync("/Admin/FeedbackTable?Filters=nothing-like-it"));
    }

    [Theory]
    [InlineData("/Admin/ServiceTable")]
    [InlineData("/Admin/FieldTable?offeringId=1")]
    [InlineData("/Admin/LogTable")]
    public async Task ChildActionsRefuseOtherRoles(string url)
    {
        // dana is redirected away even from the child actions, not only from the full pages.
        Assert.EndsWith("/Error/UnauthorizedRequest", (await _site.Client("dana").GetAsync(url)).Headers.Location!.OriginalString);
    }

    [Theory]
    [InlineData("/Admin", "devon")]
    [InlineData("/Admin/Services", "devon")]
    [InlineData("/Admin/ServiceDetails/1", "ada")]
    [InlineData("/Admin/OfferingDetails/1", "ada")]
    [InlineData("/Admin/OfferingFolder/1", "ada")]
    [InlineData("/Admin/Lists", "ada")]
    [InlineData("/Admin/ListDetails/1", "ada")]
    [InlineData("/Admin/Queries", "ada")]
    [InlineData("/Admin/Log", "ada")]
    [InlineData("/Admin/Feedback", "ada")]
    [InlineData("/Admin/Settings", "devon")]
    [InlineData("/Admin/About", "ada")]
    public async Task PagesCheckTheRoleThenStopAtTheLicence(string page, string user)
    {
        // olive is refused on every page. The listed user passes the role check and then reaches
        // the licence error.
        Assert.EndsWith("/Error/UnauthorizedRequest", (await _site.Client("olive").GetAsync(page)).Headers.Location!.OriginalString);
        var response = await _site.Client(user).GetAsync(page);
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("No licence is installed.", await response.Content.ReadAsStringAsync());
    }
}
