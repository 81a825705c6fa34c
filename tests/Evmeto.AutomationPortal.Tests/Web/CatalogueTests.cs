/*
 * Checks over HTTP that the catalogue's list actions filter rows by the caller's groups, and that
 * pages stop at the licence after the role check. xUnit builds a new CatalogueTests for each test,
 * so the constructor seeds a fresh set of rows into the shared database and keeps their ids. The
 * set is a service with a folder of two offerings, a service holding only an admin-group offering,
 * favourites, and a wiki folder with two documents. Tests compare those ids with the data-id
 * attributes that Ids parses from each response.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Web;

/// <summary>
/// The catalogue screens over HTTP: the child actions list what the user may see, paged and sorted; the pages
/// check the role, then stop at the licence here.
/// </summary>
[Collection(WebCollection.Name)]
public class CatalogueTests
{
    private readonly WebSiteFixture _site;
    /// <summary>
    /// Rows pile up across tests in the shared database, so assertions look for these ids rather
    /// than counting rows.
    /// </summary>
    private readonly long _service, _hiddenService, _folder, _offering, _hidden, _wikiFolder, _wikiDoc, _wikiHidden;

    public CatalogueTests(WebSiteFixture site)
    {
        _site = site;
        // Appends the first eight hex digits of a new GUID; "Cat Compute" (11 characters) becomes
        // a 20-character name, so each test's services get different names.
        string Unique(string name) => $"{name} {Guid.NewGuid():N}".Substring(0, name.Length + 9);
        _service = site.Sql("INSERT INTO Service (Name, Description, Created, Updated, \"Order\", Color) VALUES (@n, 'compute things', '2026-01-01', '2026-01-01', 1, '#111111')", ("@n", Unique("Cat Compute")));
        _hiddenService = site.Sql("INSERT INTO Service (Name, Created, Updated, Color) VALUES (@n, '2026-01-01', '2026-01-01', '#222222')", ("@n", Unique("Cat Secret")));
        _folder = site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, OfferingType, \"Order\") VALUES ('Cat Folder', '2026-01-01', '2026-01-01', @s, 1, 1)", ("@s", _service));
        // This offering names two groups in one semicolon-separated value; its sibling names only
        // vm-users. Both sit inside the folder through ItemParentID.
        _offering = site.Sql("INSERT INTO Offering (Name, Description, Created, Updated, ServiceID, ItemParentID, AdSecurityGroup, \"Order\") VALUES ('Cat Create VM', 'make a vm', '2026-01-01', '2026-01-01', @s, @f, 'visitors; vm-users', 1)", ("@s", _service), ("@f", _folder));
        site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, ItemParentID, AdSecurityGroup, \"Order\") VALUES ('Cat Resize VM', '2026-01-01', '2026-01-01', @s, @f, 'vm-users', 2)", ("@s", _service), ("@f", _folder));
        _hidden = site.Sql("INSERT INTO Offering (Name, Created, Updated, ServiceID, AdSecurityGroup) VALUES ('Cat Secret VM', '2026-01-01', '2026-01-01', @s, 'vm-admins')", ("@s", _hiddenService));
        // Olive favours both the visible offering and the one in the admin-only service, which
        // favourite listings must leave out.
        site.Sql("INSERT INTO Favourite (User, ResourceType, ResourceId) VALUES ('olive', 'Offering', @o), ('olive', 'Offering', @h), ('dana', 'Offering', @o)", ("@o", _offering), ("@h", _hidden));
        _wikiFolder = site.Sql("INSERT INTO WikiItem (Name, Description, Created, Updated, WikiItemType, AdSecurityGroup) VALUES ('Cat Guides', 'guides', '2026-01-01', '2026-01-01', 1, 'portal-users')");
        _wikiDoc = site.Sql("INSERT INTO WikiItem (Name, Description, Created, Updated, WikiItemType, Text, ItemParentID, AdSecurityGroup) VALUES ('Cat Howto', 'how to', '2026-01-01', '2026-01-01', 0, '# Hello', @f, 'vm-users')", ("@f", _wikiFolder));
        _wikiHidden = site.Sql("INSERT INTO WikiItem (Name, Description, Created, Updated, WikiItemType, Text, ItemParentID, AdSecurityGroup) VALUES ('Cat Admin Howto', 'how to', '2026-01-01', '2026-01-01', 0, 'x', @f, 'portal-admins')", ("@f", _wikiFolder));
    }

    /// <summary>
    /// Returns the data-id values in page order, so Assert.Equal against an array also checks the
    /// sort.
    /// </summary>
    private static IEnumerable<long> Ids(string html) => Regex.Matches(html, "data-id=\"(\\d+)\"").Select(m => long.Parse(m.Groups[1].Value));

    [Fact]
    public async Task ServiceChildActionsListWhatTheUserMaySee()
    {
        var olive = _site.Client("olive");
        Assert.Contains(_service, Ids(await olive.GetStringAsync("/Service/ServiceCards")));
        Assert.DoesNotContain(_hiddenService, Ids(await olive.GetStringAsync("/Service/ServiceTable")));
        Assert.Contains(_hiddenService, Ids(await _site.Client("ada").GetStringAsync("/Service/ServiceTable?pageSize=100")));
        // Only the folder is listed at service level, because both offerings hang under it through
        // ItemParentID.
        Assert.Equal(new[] { _folder }, Ids(await olive.GetStringAsync($"/Service/OfferingTable?ServiceID={_service}&Page=1&Rows=10")));
        Assert.Empty(Ids(await _site.Client("dana").GetStringAsync($"/Service/OfferingTable?ServiceID={_service}")));

        // With one row per page sorted by name descending, "Cat Resize VM" precedes "Cat Create
        // VM". Page 1 shows Resize and links to page=2, which shows Create.
        var folderItems = await olive.GetStringAsync($"/Service/OfferingFolderTable?offeringId={_folder}&pageSize=1&sort=Name_desc");
        Assert.Contains("Cat Resize VM", folderItems);
        Assert.DoesNotContain("Cat Create VM", folderItems);
        Assert.Contains("page=2", folderItems);
        Assert.Contains("Cat Create VM", await olive.GetStringAsync($"/Service/OfferingFolderTable?offeringId={_folder}&pageSize=1&sort=Name_desc&page=2"));
    }

    [Fact]
    public async Task FavouritesAreTheUsersOwnVisibleOnes()
    {
        var cards = Ids(await _site.Client("olive").GetStringAsync("/Favourites/FavouriteCards")).ToList();
        Assert.Contains(_offering, cards);
        Assert.DoesNotContain(_hidden, cards);
        Assert.Contains("Cat Create VM", await _site.Client("olive").GetStringAsync("/Favourites/FavouriteTable"));
        // Devon has no favourite rows, so another user's favourite must not show in his table.
        Assert.DoesNotContain(_offering, Ids(await _site.Client("devon").GetStringAsync("/Favourites/FavouriteTable")));
    }

    [Fact]
    public async Task SearchMatchesNamesAndDescriptionsTheUserMaySee()
    {
        var olive = _site.Client("olive");
        // The upper-case words match the lower-case description, and '+' in the query decodes to a
        // space.
        Assert.Contains(_service, Ids(await olive.GetStringAsync("/Search/ServiceTable?query=COMPUTE+THINGS")));
        var offerings = Ids(await olive.GetStringAsync("/Search/OfferingTable?query=cat&pageSize=50")).ToList();
        Assert.Contains(_offering, offerings);
        Assert.DoesNotContain(_hidden, offerings);
        // The folder's name also contains "cat", yet offering search does not return it.
        Assert.DoesNotContain(_folder, offerings);
        var docs = Ids(await olive.GetStringAsync("/Search/WikiTable?query=how+to&pageSize=50")).ToList();
        Assert.Contains(_wikiDoc, docs);
        Assert.DoesNotContain(_wikiHidden, docs);
    }

    [Fact]
    public async Task WikiListsFoldersAndDocumentsByGroup()
    {
        var olive = _site.Client("olive");
        Assert.Contains(_wikiFolder, Ids(await olive.GetStringAsync("/Wiki/WikiCards")));
        Assert.Contains(_wikiFolder, Ids(await olive.GetStringAsync("/Wiki/WikiTable?PageSize=50")));
        // Olive sees the vm-users document but not the portal-admins one in the same folder.
        Assert.Equal(new[] { _wikiDoc }, Ids(await olive.GetStringAsync($"/Wiki/WikiFolderTable?WikiFolderID={_wikiFolder}")));
        // Descending by name, "Cat Howto" comes before "Cat Admin Howto". Each test seeds its own
        // folder, so it holds just these two documents.
        Assert.Equal(new[] { _wikiDoc, _wikiHidden }, Ids(await _site.Client("ada").GetStringAsync($"/Wiki/WikiFolderTable?WikiFolderID={_wikiFolder}&sortby=Name_desc")));
    }

    [Fact]
    public async Task TableHeadingsAreCellsForTheTableViewsRow()
    {
        // Two headings parameters yield two th cells with no enclosing row.
        var headings = (await _site.Client("olive").GetStringAsync("/Offering/TableHeadingsAction?headings=Name&headings=Site")).Trim();
        Assert.StartsWith("<th data-field=\"Name\"", headings);
        Assert.EndsWith("Site</th>", headings);
        Assert.DoesNotContain("<tr", headings);
    }

    [Theory]
    [InlineData("/")]
    [InlineData("/Favorites")]
    [InlineData("/Search?query=vm")]
    [InlineData("/Wiki")]
    [InlineData("/Wiki/Doc/1")]
    [InlineData("/Offering/Index/1")]
    public async Task PagesCheckTheRoleThenStopAtTheLicence(string page)
    {
        // A guest is redirected to the unauthorized page before any licence check, while olive
        // passes the role check and reaches the licence refusal.
        Assert.EndsWith("/Error/UnauthorizedRequest", (await _site.Client("guest").GetAsync(page)).Headers.Location!.OriginalString);
        var response = await _site.Client("olive").GetAsync(page);
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("No licence is installed.", await response.Content.ReadAsStringAsync());
    }
}
