/*
 * HTTP tests of the admin field and query pickers and of the EditField and EditQuery pages. Rows
 * are seeded through _site.Sql, which returns the new id, and requests are sent with a client for
 * each named user. ada and devon pass the role check, while dana and olive are redirected to
 * /Error/UnauthorizedRequest. Pages that pass the role check then fail with a 500 page saying no
 * licence is installed.
 */
using System.Net;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Web;

/// <summary>Admin EditField and EditQuery, and the pickers their forms load, over HTTP.</summary>
[Collection(WebCollection.Name)]
public class AdminEditTests
{
    private readonly WebSiteFixture _site;

    public AdminEditTests(WebSiteFixture site)
    {
        _site = site;
    }

    [Fact]
    public async Task PickersListLiveListsAndQueriesThroughBothParameterSpellings()
    {
        // The returned id is used to match the option value in the rendered picker.
        var selectList = _site.Sql("INSERT INTO List (Name, Type, Description) VALUES ('Picker Sizes', 1, 'VM sizes')");
        // A list marked Deleted must not show in any picker.
        _site.Sql("INSERT INTO List (Name, Type, Deleted) VALUES ('Picker Gone', 1, 1)");
        var stringList = _site.Sql("INSERT INTO List (Name, Type) VALUES ('Picker Tags', 2)");
        var query = _site.Sql("INSERT INTO Query (Name, Created, Updated) VALUES ('Picker Hosts', '2026-01-01', '2026-01-01')");
        _site.Sql("INSERT INTO Query (Name, Created, Updated, Deleted) VALUES ('Picker Retired', '2026-01-01', '2026-01-01', 1)");
        var admin = _site.Client("ada");

        // This spelling uses fieldType and requestExistForOffering. Select shows only the Type 1
        // lists, and an offering that already has requests gets disabled markup.
        var single = await admin.GetStringAsync("/Admin/GetLists?fieldType=Select&requestExistForOffering=true");
        Assert.Contains($"<option value=\"{selectList}\" tooltip=\"VM sizes\">Picker Sizes</option>", single);
        Assert.DoesNotContain("Picker Tags", single);
        Assert.DoesNotContain("Picker Gone", single);
        Assert.Contains("disabled", single);
        // This spelling uses Type and DisableLists. String shows only the Type 2 lists, and
        // DisableLists=false leaves out the disabled attribute.
        var multiple = await admin.GetStringAsync("/Admin/GetLists?Type=String&DisableLists=false");
        Assert.Contains($"<option value=\"{stringList}\"", multiple);
        Assert.DoesNotContain("Picker Sizes", multiple);
        Assert.DoesNotContain(" disabled", multiple);

        // Each query picker is reached through its own parameter spelling, and both ask for a
        // disabled control.
        foreach (var url in new[] { "/Admin/GetQueriesForSingleSelection?requestExistForOffering=true&requestSourceType=list", "/Admin/GetQueriesForMultiSelection?DisableSelect=true" })
        {
            var picker = await _site.Client("devon").GetStringAsync(url);
            Assert.Contains($"<option value=\"{query}\">Picker Hosts</option>", picker);
            Assert.DoesNotContain("Picker Retired", picker);
            Assert.Contains(" disabled", picker);
        }
        // With DisableSelect=false, the multi-select picker renders without the disabled
        // attribute.
        Assert.DoesNotContain(" disabled", await admin.GetStringAsync("/Admin/GetQueriesForMultiSelection?DisableSelect=false"));

        var refused = await _site.Client("olive").GetAsync("/Admin/GetLists?fieldType=Select");
        // EndsWith accepts the redirect target whether the Location header is relative or
        // absolute.
        Assert.EndsWith("/Error/UnauthorizedRequest", refused.Headers.Location!.OriginalString);
    }

    [Theory]
    [InlineData("/Admin/EditField?offeringId=1&fieldId=1")]
    [InlineData("/Admin/EditQuery/1")]
    public async Task EditPagesCheckTheRoleThenStopAtTheLicence(string page)
    {
        var refused = await _site.Client("dana").GetAsync(page);
        Assert.EndsWith("/Error/UnauthorizedRequest", refused.Headers.Location!.OriginalString);
        foreach (var user in new[] { "ada", "devon" })
        {
            var response = await _site.Client(user).GetAsync(page);
            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("No licence is installed.", await response.Content.ReadAsStringAsync());
        }
    }

    [Theory]
    [InlineData("/Admin/EditField", "ID=1&OfferingID=1&Name=Changed")]
    [InlineData("/Admin/EditQuery", "Query.ID=1&Query.Name=Changed")]
    public async Task EditPostsNeedTheFormsAntiForgeryToken(string action, string form)
    {
        // The form is posted without the anti-forgery token the edit forms carry. It is rejected
        // with a 500 whose page mentions anti-forgery, before any change is made.
        var response = await _site.Client("ada").PostAsync(action, new StringContent(form, System.Text.Encoding.UTF8, "application/x-www-form-urlencoded"));
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("anti-forgery", await response.Content.ReadAsStringAsync());
    }
}
