/*
 * Drives the remaining controller actions on the shared "web" site with Basic-authenticated
 * clients and checks status codes, redirects and bodies. Two helpers name outcomes that several
 * tests share: a 500 carrying the licence refusal, and a redirect to the unauthorized page. The
 * dashboard test inserts a service, an offering and four requests, then reads each JSON endpoint
 * for March 2026. Its counts come out of those four rows, with the April request falling outside
 * the range.
 */
using System.Net;
using System.Text.Json;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Web;

/// <summary>
/// The actions of the web catalogue's controllers over HTTP. Page actions that check the licence stop at its
/// refusal here (no licence can pass it), after their role check.
/// </summary>
[Collection(WebCollection.Name)]
public class WebActionTests
{
    /// <summary>
    /// Covers 1 to 31 March; a request updated on 31 March at 23:00 still counts, so the end date
    /// takes in its whole day.
    /// </summary>
    private const string Range = "period=Range&periodStartDate=2026-03-01&periodEndDate=2026-03-31";
    private readonly WebSiteFixture _site;

    public WebActionTests(WebSiteFixture site)
    {
        _site = site;
    }

    /// <summary>
    /// Asserts the licence refusal and hands back the body so a caller can check more of it.
    /// </summary>
    private static async Task<string> RefusedByLicence(HttpResponseMessage response)
    {
        var body = await response.Content.ReadAsStringAsync();
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("No licence is installed.", body);
        return body;
    }

    /// <summary>
    /// The client does not follow redirects, so the 302 and its Location can be read directly.
    /// </summary>
    private static void SentToUnauthorized(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
        Assert.EndsWith("/Error/UnauthorizedRequest", response.Headers.Location!.OriginalString);
    }

    [Theory]
    [InlineData("/Dashboard")]
    [InlineData("/Help/Accessibility")]
    [InlineData("/Help/Mobile")]
    public async Task PagesCheckTheRoleThenStopAtTheLicence(string page)
    {
        SentToUnauthorized(await _site.Client("guest").GetAsync(page));
        // The dashboard needs a role that dana has and olive lacks, while olive may open the help
        // pages. An anonymous client gets 401 rather than the redirect a signed-in guest gets.
        await RefusedByLicence(await _site.Client(page == "/Dashboard" ? "dana" : "olive").GetAsync(page));
        Assert.Equal(HttpStatusCode.Unauthorized, (await _site.Client().GetAsync(page)).StatusCode);
    }

    [Fact]
    public async Task ErrorPagesAnswerWithTheirStatus()
    {
        var client = _site.Client("olive");
        Assert.Equal(HttpStatusCode.NotFound, (await client.GetAsync("/Error/NotFound")).StatusCode);
        Assert.Equal(HttpStatusCode.InternalServerError, (await client.GetAsync("/Error/InternalServerError")).StatusCode);
        Assert.Contains("<h1>Unauthorized</h1>", await client.GetStringAsync("/Error/UnauthorizedRequest"));
        Assert.Contains("<h1>File Too Large</h1>", await client.GetStringAsync("/Error/FileSizeExceeded"));
        // A missing page is logged and sent to the not-found page.
        var missing = await client.GetAsync("/Nowhere/AtAll");
        // A missing path is answered with a redirect to the not-found page, not with a 404 of its
        // own.
        Assert.EndsWith("/Error/NotFound", missing.Headers.Location!.OriginalString);
    }

    [Fact]
    public async Task FileServesTheDefaultLogoAndStoredFiles()
    {
        var client = _site.Client("olive");
        var logo = await client.GetAsync("/File/Index/0");
        Assert.Equal("image/png", logo.Content.Headers.ContentType!.MediaType);
        // The first four bytes are the PNG signature, showing that id 0 serves the built-in logo
        // image.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, (await logo.Content.ReadAsByteArrayAsync()).Take(4));

        // The content is bound as a byte array and served back with the content type stored beside
        // it.
        var id = _site.Sql("INSERT INTO File (Name, Created, ContentType, Content, Type) VALUES ('notes.txt', '2026-01-01 00:00:00', 'text/plain', @content, 0)",
            ("@content", "stored text"u8.ToArray()));
        var file = await client.GetAsync($"/File/Index/{id}");
        Assert.Equal("text/plain", file.Content.Headers.ContentType!.MediaType);
        Assert.Equal("stored text", await file.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task SessionAndTokenRefreshPagesAnswer()
    {
        Assert.Contains("data-authenticated=\"true\"", await _site.Client("olive").GetStringAsync("/Account/CheckSessionTimeout"));
        Assert.Equal("@{Layout = null;}", await _site.Client("olive").GetStringAsync("/RefreshTokenAAD/TokenRefreshView"));
    }

    [Fact]
    public async Task DashboardEndpointsAnswerFromTheRequests()
    {
        var service = _site.Sql("INSERT INTO Service (Name, Created, Updated, Color) VALUES ('Dashboard Service', '2026-01-01', '2026-01-01', '#123456')");
        var offering = _site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, TimeSaved, CostSaved) VALUES ('Dashboard Offering', '2026-01-01', '2026-01-01', @s, 30, 2.5)", ("@s", service));
        void Request(string state, string user, string updated) => _site.Sql(
            "INSERT INTO Request (State, Created, Updated, RequestedBy, ServiceID, ServiceName, OfferingID, OfferingName, TimeSaved, CostSaved) VALUES (@state, @updated, @updated, @user, @s, 'Dashboard Service', @o, 'Dashboard Offering', 30, 2.5)",
            ("@state", state), ("@user", user), ("@updated", updated), ("@s", service), ("@o", offering));
        // Zed completes two requests in March, yan fails one in March and completes one in April,
        // which Range leaves out, so March holds three.
        Request("Complete", "zed", "2026-03-10 09:00:00");
        Request("Complete", "zed", "2026-03-31 23:00:00");
        Request("Failed", "yan", "2026-03-15 12:00:00");
        Request("Complete", "yan", "2026-04-02 08:00:00");

        var client = _site.Client("dana");
        async Task<JsonElement> Get(string endpoint) => JsonDocument.Parse(await client.GetStringAsync($"/Dashboard/{endpoint}?{Range}")).RootElement;
        // Finds the label's index in dataGraph.labels and reads the same index of the first
        // dataset; a missing label gives index -1, and the indexer throws.
        int Count(JsonElement graph, string label) => graph.GetProperty("dataGraph").GetProperty("datasets")[0].GetProperty("data")[
            graph.GetProperty("dataGraph").GetProperty("labels").EnumerateArray().Select(l => l.GetString()).ToList().IndexOf(label)].GetInt32();

        var byState = await Get("GetRequestsByState");
        // Complete counts 2, not 3, because yan's April completion is outside the range.
        Assert.Equal(2, Count(byState, "Complete"));
        Assert.Equal(1, Count(byState, "Failed"));
        Assert.Equal(3, Count(await Get("GetRequestsPerService"), "Dashboard Service"));
        Assert.Equal(3, Count(await Get("GetTopRequestsByOffering"), "Dashboard Offering"));
        var users = await Get("GetTopUsers");
        // Zed owns both March completions; yan has only the failed one in range.
        Assert.Equal(2, Count(users, "zed"));
        Assert.Equal(1, Count(users, "yan"));
        Assert.Contains("Dashboard Offering", (await Get("GetTopOfferingsByCostSaved")).GetRawText());
        Assert.Contains("Dashboard Offering", (await Get("GetTopOfferingsByTimeSaved")).GetRawText());
        var stats = await Get("GetDashboardStats");
        Assert.Equal(3, stats.GetProperty("numberOfrequests").GetInt32());
        // A range from 10 March to 10 March counts only the 09:00 request, so a single date spans
        // the whole day.
        var oneDay = JsonDocument.Parse(await client.GetStringAsync("/Dashboard/GetDashboardStats?period=Range&periodStartDate=2026-03-10&periodEndDate=2026-03-10")).RootElement;
        Assert.Equal(1, oneDay.GetProperty("numberOfrequests").GetInt32());
        // The same day given with a +02:00 offset (%2B escapes the plus) still selects just that
        // one request.
        var withOffset = JsonDocument.Parse(await client.GetStringAsync("/Dashboard/GetDashboardStats?period=Range&periodStartDate=2026-03-10T00:00:00%2B02:00&periodEndDate=2026-03-10T00:00:00%2B02:00")).RootElement;
        Assert.Equal(1, withOffset.GetProperty("numberOfrequests").GetInt32());

        // A 48 Hours period is expected to count none of these rows, despite the start and end
        // dates passed.
        var recent = JsonDocument.Parse(await client.GetStringAsync("/Dashboard/GetDashboardStats?period=48%20Hours&periodStartDate=2026-01-01&periodEndDate=2026-01-01")).RootElement;
        Assert.Equal(0, recent.GetProperty("numberOfrequests").GetInt32());

        // Olive lacks a dashboard role, so the data endpoints answer her with 403 rather than a
        // redirect.
        var refused = await _site.Client("olive").GetAsync($"/Dashboard/GetTopUsers?{Range}");
        Assert.Equal(HttpStatusCode.Forbidden, refused.StatusCode);
    }

    [Theory]
    [InlineData("ada", true)]
    [InlineData("devon", true)]
    [InlineData("dana", true)]
    [InlineData("olive", false)]
    [InlineData("guest", false)]
    public async Task DashboardDataFollowsTheRolePrecedence(string user, bool allowed)
    {
        var response = await _site.Client(user).GetAsync("/Dashboard/GetDashboardStats?period=7%20Days&periodStartDate=2026-01-01&periodEndDate=2026-01-01");
        Assert.Equal(allowed ? HttpStatusCode.OK : HttpStatusCode.Forbidden, response.StatusCode);
    }
}
