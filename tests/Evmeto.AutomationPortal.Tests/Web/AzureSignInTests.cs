/*
 * Runs the web catalogue in Azure mode against a local sign-in server and checks the redirect
 * sign-in flow end to end. AzureWebSiteFixture extends WebSiteFixture: it starts the sign-in
 * server first, then points the site's Azure AD and Graph settings at it. SignedIn drives the
 * redirect, form and post that leave a client holding a session cookie. The tests share one such
 * site through the "azure web" collection, so rows they insert stay for later tests, and listings
 * are fetched with large page sizes.
 */
using System.Net;
using System.Text.RegularExpressions;
using Evmeto.Stubs.SignIn;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Web;

/// <summary>The web catalogue in Azure mode, signing users in through the sign-in stand-in.</summary>
public sealed class AzureWebSiteFixture : WebSiteFixture
{
    /// <summary>
    /// The port and the sign-in server are created once here and passed to the private constructor,
    /// because the base constructor's settings and the SignIn property need the same values; the
    /// server start is waited on synchronously since a constructor cannot await.
    /// </summary>
    public AzureWebSiteFixture() : this(FreePort(), SignInServer.StartAsync(0).GetAwaiter().GetResult())
    {
    }

    /// <summary>
    /// The redirect URI carries the site's own port. Instance ends in a slash so the authorize URL
    /// reads Address/Tenant/oauth2/authorize, as the challenge tests expect, and Graph lookups go
    /// to the same server under /v1.0.
    /// </summary>
    private AzureWebSiteFixture(int port, SignInServer signIn) : base(port, new Dictionary<string, string>
    {
        ["AppSettings__Evmeto__Portal__AzureInstall"] = "true",
        ["AppSettings__Evmeto__Portal__RedirectUri"] = $"http://127.0.0.1:{port}/",
        ["AppSettings__AzureAd__Instance"] = signIn.Address + "/",
        ["AppSettings__AzureAd__TenantId"] = signIn.Tenant,
        ["AppSettings__Graph__BaseUrl"] = signIn.Address + "/v1.0",
    })
    {
        SignIn = signIn;
    }

    public SignInServer SignIn { get; }

    /// <summary>A client signed in as a user of the stand-in's users file, through the real sign-in flow.</summary>
    public async Task<HttpClient> SignedIn(string user)
    {
        // Redirects stay off so each hop's Location can be read. The cookie container keeps the
        // session cookie set in answer to the final post, so later requests on this client are
        // signed in.
        var handler = new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new System.Net.CookieContainer() };
        var client = new HttpClient(handler) { BaseAddress = new Uri($"http://127.0.0.1:{Port}") };
        // An anonymous GET of /Account/SignIn answers with a redirect to the authorize URL, which
        // already holds a query string, so login_hint is appended with an ampersand.
        var authorize = (await client.GetAsync("/Account/SignIn")).Headers.Location!;
        var form = await client.GetStringAsync(authorize + "&login_hint=" + user);
        // Reads a hidden input's value from the form; the pattern needs name before value, both in
        // double quotes, and a field that is not found yields an empty string rather than an
        // error.
        string Field(string name) => WebUtility.HtmlDecode(Regex.Match(form, $"name=\"{name}\" value=\"([^\"]*)\"").Groups[1].Value);
        // The three fields are posted to the site root, the configured redirect URI, and the
        // redirect asserted next is the sign-in success signal.
        var signInResponse = await client.PostAsync("/", new FormUrlEncodedContent(new Dictionary<string, string>
        {
            ["id_token"] = Field("id_token"), ["state"] = Field("state"), ["code"] = Field("code"),
        }));
        Assert.Equal(HttpStatusCode.Redirect, signInResponse.StatusCode);
        return client;
    }

    /// <summary>
    /// The site is stopped before the sign-in server it depends on.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        SignIn.DisposeAsync().AsTask().Wait();
    }
}

[CollectionDefinition(Name)]
public class AzureWebCollection : ICollectionFixture<AzureWebSiteFixture>
{
    public const string Name = "azure web";
}

[Collection(AzureWebCollection.Name)]
public class AzureSignInTests
{
    /// <summary>
    /// Used as a role probe: it answers 200 for users whose roles allow the dashboard, 403 for
    /// others, and a redirect once the session is gone.
    /// </summary>
    private const string Stats = "/Dashboard/GetDashboardStats?period=7%20Days&periodStartDate=2026-01-01&periodEndDate=2026-01-01";
    private readonly AzureWebSiteFixture _site;

    public AzureSignInTests(AzureWebSiteFixture site)
    {
        _site = site;
    }

    [Fact]
    public async Task SignInChallengesOnlyAnonymousUsers()
    {
        // An anonymous client is sent to the tenant's authorize endpoint with the client id and
        // the site's redirect URI, escaped as a query value.
        var challenge = (await _site.Client().GetAsync("/Account/SignIn")).Headers.Location!.OriginalString;
        Assert.StartsWith($"{_site.SignIn.Address}/{_site.SignIn.Tenant}/oauth2/authorize?", challenge);
        Assert.Contains("client_id=5f1c7a52-3a5e-4c1e-9a51-6a0b6f0d7c11", challenge);
        Assert.Contains("redirect_uri=" + Uri.EscapeDataString($"http://127.0.0.1:{_site.Port}/"), challenge);

        // A signed-in user calling the same action gets an empty 200 instead of another challenge.
        var signedIn = await (await _site.SignedIn("olive")).GetAsync("/Account/SignIn");
        Assert.Equal(HttpStatusCode.OK, signedIn.StatusCode);
        Assert.Equal("", await signedIn.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task SignOutAndEndSessionClearTheSession()
    {
        var client = await _site.SignedIn("dana");
        Assert.Equal(HttpStatusCode.OK, (await client.GetAsync(Stats)).StatusCode);

        var signOut = await client.GetAsync("/Account/SignOut");
        // Signing out sends the browser to the tenant's logout endpoint and drops the local
        // session, so the statistics request is redirected again.
        Assert.StartsWith($"{_site.SignIn.Address}/{_site.SignIn.Tenant}/oauth2/logout?post_logout_redirect_uri=", signOut.Headers.Location!.OriginalString);
        Assert.Equal(HttpStatusCode.Redirect, (await client.GetAsync(Stats)).StatusCode);

        client = await _site.SignedIn("dana");
        // EndSession clears the session in place: its Set-Cookie gives .AspNet.Cookies an empty
        // value, with no redirect to the sign-in server.
        var endSession = await client.GetAsync("/Account/EndSession");
        Assert.Equal(HttpStatusCode.OK, endSession.StatusCode);
        Assert.Contains(endSession.Headers.GetValues("Set-Cookie"), cookie => cookie.StartsWith(".AspNet.Cookies=;"));
        Assert.Equal(HttpStatusCode.Redirect, (await client.GetAsync(Stats)).StatusCode);
    }

    [Theory]
    [InlineData("/Account/ForceSessionRefresh", "/Account/CheckSessionTimeout")]
    [InlineData("/RefreshTokenAAD/ForceTokenRefresh", "/RefreshTokenAAD/TokenRefreshView")]
    public async Task RefreshesChallengeEvenWhenSignedIn(string action, string returnPage)
    {
        // Both refresh actions challenge a user who is already signed in, and the state parameter
        // carries the escaped page to return to, such as /Account/CheckSessionTimeout.
        var challenge = (await (await _site.SignedIn("olive")).GetAsync(action)).Headers.Location!.OriginalString;
        Assert.StartsWith($"{_site.SignIn.Address}/{_site.SignIn.Tenant}/oauth2/authorize?", challenge);
        Assert.Contains("state=" + Uri.EscapeDataString(returnPage), challenge);
    }

    [Fact]
    public async Task SignedInUsersListTheirOwnFavourites()
    {
        var service = _site.Sql("INSERT INTO Service (Name, Created, Updated, Color) VALUES ('Favourite Service', '2026-01-01', '2026-01-01', '#444444')");
        // Both offerings sit in one service and the 'staff' group; the row id that Sql returns
        // becomes the favourite's ResourceId.
        long NewOffering(string name) => _site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, Active, AdSecurityGroup) VALUES (@n, '2026-01-01', '2026-01-01', @s, 1, 'staff')", ("@n", name), ("@s", service));
        _site.Sql("INSERT INTO Favourite (User, ResourceType, ResourceId) VALUES ('dana', 'Offering', @d), ('olive', 'Offering', @o)",
            ("@d", NewOffering("Dana Favourite")), ("@o", NewOffering("Olive Favourite")));

        var table = await (await _site.SignedIn("dana")).GetStringAsync("/Favourites/FavouriteTable");
        Assert.Contains("Dana Favourite", table);
        Assert.DoesNotContain("Olive Favourite", table);
    }

    [Fact]
    public async Task AppRolesAndGroupsComeFromGraph()
    {
        // Roles come from Graph: the same request succeeds for dana and is forbidden for olive.
        Assert.Equal(HttpStatusCode.OK, (await (await _site.SignedIn("dana")).GetAsync(Stats)).StatusCode);
        Assert.Equal(HttpStatusCode.Forbidden, (await (await _site.SignedIn("olive")).GetAsync(Stats)).StatusCode);

        // olive's third group, "staff", is on the second page of her Graph groups.
        var service = _site.Sql("INSERT INTO Service (Name, Created, Updated, Color) VALUES ('Staff Service', '2026-01-01', '2026-01-01', '#444444')");
        _site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, AdSecurityGroup) VALUES ('Staff Offering', '2026-01-01', '2026-01-01', @s, 'staff')", ("@s", service));
        // The service appears only if the 'staff' group was read from the second page of Graph
        // groups; pageSize=100 keeps services added by other tests from pushing it off the first
        // page.
        Assert.Contains($"data-id=\"{service}\"", await (await _site.SignedIn("olive")).GetStringAsync("/Service/ServiceTable?pageSize=100"));
    }
}
