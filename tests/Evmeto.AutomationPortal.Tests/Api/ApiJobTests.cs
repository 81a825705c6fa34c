/*
 * Exercises the API's jobs against the shared ApiFixture. The first two tests go over HTTP: a
 * routed request without a token gets 401, a signed-in one gets a 403 licensing error, and Swagger
 * serves its UI and v1 operations. The remaining tests build each controller through UserScope, as
 * MVC would, and call its action directly, so the licence check that refuses requests over HTTP is
 * bypassed. One fixture and database serve the whole collection, so tests that write data create
 * their own requests or favourites and check those ids instead of exact row totals.
 */
using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using Evmeto.AutomationPortal.Api.Controller;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Api;

/// <summary>
/// One test per API job: the licence check over HTTP, then each controller made by the API's own
/// container and called as MVC calls it (the licence check stands before them and refuses here).
/// </summary>
[Collection(ApiCollection.Name)]
public class ApiJobTests
{
    /// <summary>
    /// Role names passed to As; each becomes one Role claim of the fake user.
    /// </summary>
    private static readonly string[] Admin = { "administrator" };
    private static readonly string[] Operator = { "operator" };
    private readonly ApiFixture _api;

    public ApiJobTests(ApiFixture api)
    {
        _api = api;
    }

    /// <summary>
    /// Accepts any ObjectResult, such as OkObjectResult or CreatedResult, and then requires its
    /// Value to be exactly T. Any other result type fails the test.
    /// </summary>
    private static T Ok<T>(IActionResult result) => Assert.IsType<T>(Assert.IsAssignableFrom<ObjectResult>(result).Value);

    /// <summary>
    /// Values for the three fields seeded on Create VM. The hostname must pass the seeded ^[a-z]+$
    /// check, and "large" is one of the values in the Sizes list.
    /// </summary>
    private static NewRequestResource NewVmRequest(int offeringId, string hostname) => new()
    {
        OfferingId = offeringId,
        Data = new List<NewFieldValueResource>
        {
            new() { Name = "Hostname", Value = hostname },
            new() { Name = "Size", Value = "large" },
            new() { Name = "Password", Value = "s3cret" },
        },
    };

    /// <summary>
    /// Creates the request in a scope of its own, which is disposed before the caller opens
    /// another, so the caller reads the request back through a fresh scope and context.
    /// </summary>
    private async Task<int> CreateVmRequestAsync(string hostname)
    {
        using var scope = _api.As("admin", Admin);
        var created = Ok<ResultResource<RequestDetailsResource>>(await scope.Controller<RequestController>().CreateRequestAsync(NewVmRequest(_api.Data.CreateVm, hostname)));
        return created.Resource.Id;
    }

    [Fact]
    public async Task EveryRoutedRequestStopsAtTheLicenceCheck()
    {
        var client = _api.Client;
        // There is no Authorization header yet, so the request is refused as unauthenticated.
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/v1/services")).StatusCode);

        // A token for olive from the sign-in server lets the request pass authentication and reach
        // the licence check. The check answers 403, with its message first in Messages.
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", await _api.TokenAsync("olive"));
        var response = await client.GetAsync("/v1/services");

        Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
        var error = JsonDocument.Parse(await response.Content.ReadAsStringAsync()).RootElement;
        Assert.Contains("licensing error", error.GetProperty("Messages")[0].GetString());
    }

    [Fact]
    public async Task SwaggerServesTheUiAndTheV1Operations()
    {
        var client = _api.Client;
        Assert.Contains("swagger-ui", await client.GetStringAsync("/index.html"));
        Assert.Contains("\"/swagger/internal/v1/swagger.json\"", await client.GetStringAsync("/index.js"));
        var paths = JsonDocument.Parse(await client.GetStringAsync("/swagger/internal/v1/swagger.json")).RootElement.GetProperty("paths");
        // Sums the members of each path object, one per HTTP method such as get or post, so the
        // spec must list 21 operations in all.
        Assert.Equal(21, paths.EnumerateObject().Sum(path => path.Value.EnumerateObject().Count()));
        Assert.True(paths.TryGetProperty("/v1/fields/{fieldId}/query", out _));
    }

    [Fact]
    public async Task GetServicesListsTheActiveServices()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<QueryResultResource<ServiceResource>>(await scope.Controller<ServiceController>().GetServicesAsync(new ServiceQueryResource()));
        // Assert.Equal compares sequences in order, so exactly Compute and then Storage must come
        // back, and the deleted Retired must be left out.
        Assert.Equal(new[] { "Compute", "Storage" }, result.Items.Select(s => s.Name));
    }

    [Fact]
    public async Task GetServiceReturnsOneService()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<ResultResource<ServiceResource>>(await scope.Controller<ServiceController>().GetServiceAsync(_api.Data.Storage));
        Assert.Equal("Storage", result.Resource.Name);
        // The deleted service is answered as not found.
        Assert.Equal(404, Assert.IsAssignableFrom<ObjectResult>(await scope.Controller<ServiceController>().GetServiceAsync(_api.Data.Retired)).StatusCode);
    }

    [Fact]
    public async Task GetServiceOfferingsListsItsOfferings()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<QueryResultResource<OfferingResource>>(await scope.Controller<ServiceController>().GetServiceOfferingsAsync(_api.Data.Compute, new OfferingQueryResource()));
        // Delete VM belongs to Compute and Backup belongs to Storage, so only Delete VM may
        // appear.
        Assert.Contains("Delete VM", result.Items.Select(o => o.Name));
        Assert.DoesNotContain("Backup", result.Items.Select(o => o.Name));
    }

    [Fact]
    public async Task GetServiceFoldersListsItsFolders()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<QueryResultResource<FolderResource>>(await scope.Controller<ServiceController>().GetServiceFoldersAsync(_api.Data.Compute, new FolderQueryResource()));
        // Virtual machines is the only folder seeded under Compute.
        Assert.Equal(new[] { "Virtual machines" }, result.Items.Select(o => o.Name));
    }

    [Fact]
    public async Task GetOfferingsListsOfferingsAndFolders()
    {
        using var scope = _api.As("admin", Admin);
        // One list holds both kinds: Virtual machines is a folder and Backup is an offering.
        var result = Ok<QueryResultResource<OfferingOrFolderResource>>(await scope.Controller<OfferingController>().GetOfferingsAsync(new OfferingOrFolderQueryResource()));
        Assert.Contains("Virtual machines", result.Items.Select(o => o.Name));
        Assert.Contains("Backup", result.Items.Select(o => o.Name));
    }

    [Fact]
    public async Task GetFavoriteOfferingsListsTheUsersFavourites()
    {
        using var scope = _api.As("alice", Operator);
        // Fills the group cache for alice with storage-users before the call, so her groups come
        // from the cache. The entry is given a size because a MemoryCache with a SizeLimit refuses
        // entries that have none.
        scope.Services.GetRequiredService<IUserGroupCacheService>().Cache.Set("alice", new List<string> { "storage-users" }, new MemoryCacheEntryOptions().SetSize(1));
        var result = Ok<QueryResultResource<OfferingOrFolderResource>>(await scope.Controller<OfferingController>().GetFavoriteOfferingsAsync(new OfferingOrFolderQueryResource()));
        // Alice's seeded favourite is Backup, whose security group, storage-users, is the one
        // cached for her.
        Assert.Equal(new[] { "Backup" }, result.Items.Select(o => o.Name));
    }

    [Fact]
    public async Task GetOfferingReturnsItsFields()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<ResultResource<OfferingDetailsResource>>(await scope.Controller<OfferingController>().GetOfferingAsync(_api.Data.CreateVm));
        Assert.Equal("Create VM", result.Resource.Name);
        // Sorted by Order, which was seeded as 1 to 3.
        Assert.Equal(new[] { "Hostname", "Size", "Password" }, result.Resource.Fields.OrderBy(f => f.Order).Select(f => f.Name));
    }

    [Fact]
    public async Task GetOfferingMarkdownReturnsItsText()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<ResultResource<OfferingMarkdownResource>>(await scope.Controller<OfferingController>().GetOfferingMarkdownAsync(_api.Data.CreateVm));
        Assert.Equal("# Create a VM", result.Resource.Text);
    }

    [Fact]
    public async Task GetFolderReturnsTheFolder()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<ResultResource<FolderResource>>(await scope.Controller<FolderController>().GetFolderAsync(_api.Data.Folder));
        Assert.Equal("Virtual machines", result.Resource.Name);
    }

    [Fact]
    public async Task GetFolderOfferingsListsTheOfferingsInIt()
    {
        using var scope = _api.As("admin", Admin);
        var result = Ok<QueryResultResource<OfferingResource>>(await scope.Controller<FolderController>().GetFolderOfferingsAsync(_api.Data.Folder, new OfferingQueryResource()));
        // Create VM is the only offering whose parent is the folder.
        Assert.Equal(new[] { "Create VM" }, result.Items.Select(o => o.Name));
    }

    [Fact]
    public async Task CreateRequestStoresTheDataAndItsHistory()
    {
        using var scope = _api.As("admin", Admin);
        var result = await scope.Controller<RequestController>().CreateRequestAsync(NewVmRequest(_api.Data.CreateVm, "web"));

        var created = Assert.IsType<CreatedResult>(result);
        var request = Assert.IsType<ResultResource<RequestDetailsResource>>(created.Value).Resource;
        // A new request starts in state New, and the secure Password value is left out of the
        // returned data.
        Assert.Equal("New", request.State);
        Assert.Equal("web", request.Data.Single(d => d.Name == "Hostname").Value);
        Assert.DoesNotContain("Password", request.Data.Select(d => d.Name));

        var blankSecret = NewVmRequest(_api.Data.CreateVm, "blank");
        // The last entry is Password, so this sends a null secret, and creation must still
        // succeed.
        blankSecret.Data.Last().Value = null;
        Assert.IsType<CreatedResult>(await scope.Controller<RequestController>().CreateRequestAsync(blankSecret));
    }

    [Fact]
    public async Task GetRequestsListsTheRequests()
    {
        var id = await CreateVmRequestAsync("listed");
        using var scope = _api.As("admin", Admin);
        var result = Ok<QueryResultResource<RequestResource>>(await scope.Controller<RequestController>().GetRequestsAsync(new RequestQueryResource()));
        // Other tests add requests to the shared database too, so the test checks only that this
        // id is present.
        Assert.Contains(id, result.Items.Select(r => r.Id));
    }

    [Fact]
    public async Task GetRequestWithSecureDataShowsTheProtectedValue()
    {
        var id = await CreateVmRequestAsync("secure");
        using var scope = _api.As("admin", Admin);
        // SecureData = true asks for protected values, so the Password stored at creation comes
        // back as s3cret.
        var result = Ok<ResultResource<RequestDetailsResource>>(await scope.Controller<RequestController>().GetRequestAsync(id, new RequestDetailQueryResource { SecureData = true }));
        Assert.Equal("s3cret", result.Resource.Data.Single(d => d.Name == "Password").Value);
    }

    [Fact]
    public async Task CreateAndGetRequestHistory()
    {
        var id = await CreateVmRequestAsync("history");
        using var scope = _api.As("admin", Admin);
        var controller = scope.Controller<RequestController>();
        Assert.IsType<CreatedResult>(await controller.CreateRequestHistoryAsync(new NewRequestHistoryResource { RequestId = id, Action = "Checked" }));

        var history = Ok<QueryResultResource<RequestHistoryResource>>(await controller.GetRequestHistoryAsync(id, new RequestHistoryQueryResource()));
        // Ordered by Id, the Created entry written at creation comes before the Checked entry just
        // added.
        Assert.Equal(new[] { "Created", "Checked" }, history.Items.OrderBy(h => h.Id).Select(h => h.Action));
    }

    [Fact]
    public async Task UpdateRequestChangesItsStateAndWritesHistory()
    {
        var id = await CreateVmRequestAsync("update");
        using var scope = _api.As("admin", Admin);
        var controller = scope.Controller<RequestController>();
        var result = Ok<ResultResource<RequestResource>>(await controller.UpdateRequestAsync(id, new UpdateRequestResource { State = "In Progress", RunbookOwner = "ops" }));

        Assert.Equal("In Progress", result.Resource.State);
        Assert.Equal("ops", result.Resource.RunbookOwner);
        var history = Ok<QueryResultResource<RequestHistoryResource>>(await controller.GetRequestHistoryAsync(id, new RequestHistoryQueryResource()));
        // The state change is also written as a history action.
        Assert.Contains("In Progress", history.Items.Select(h => h.Action));
    }

    [Fact]
    public async Task DeleteRequestHidesItAndPurgeRemovesIt()
    {
        var hidden = await CreateVmRequestAsync("hidden");
        var purged = await CreateVmRequestAsync("purged");
        using var scope = _api.As("admin", Admin);
        var controller = scope.Controller<RequestController>();

        // Both deletes answer with the request's id. Without Purge the request only disappears
        // from the list; with Purge it is gone, and GetRequestAsync gives 404.
        Assert.Equal(hidden, Ok<DeleteResultResource>(await controller.DeleteRequestAsync(hidden, new DeleteResource())).Id);
        Assert.Equal(purged, Ok<DeleteResultResource>(await controller.DeleteRequestAsync(purged, new DeleteResource { Purge = true })).Id);

        var list = Ok<QueryResultResource<RequestResource>>(await controller.GetRequestsAsync(new RequestQueryResource())).Items.Select(r => r.Id).ToList();
        Assert.DoesNotContain(hidden, list);
        Assert.Equal(404, Assert.IsAssignableFrom<ObjectResult>(await controller.GetRequestAsync(purged, new RequestDetailQueryResource())).StatusCode);
    }

    [Fact]
    public async Task FavoritesAreCreatedReadAndDeleted()
    {
        using var scope = _api.As("admin", Admin);
        var controller = scope.Controller<FavoriteController>();

        // The favourite's user is taken from the signed-in name, admin, since the new resource
        // carries no user.
        var created = Assert.IsType<CreatedResult>(await controller.CreateFavoriteAsync(new NewFavoriteResource { ResourceId = _api.Data.CreateVm, ResourceType = "Offering" }));
        var id = Assert.IsType<ResultResource<FavoriteResource>>(created.Value).Resource.Id;

        var read = Ok<ResultResource<FavoriteResource>>(await controller.GetFavoriteAsync(id));
        Assert.Equal(_api.Data.CreateVm, read.Resource.ResourceId);
        Assert.Equal("admin", read.Resource.User);

        // The favourite is deleted last, so a later read of the same id must give 404.
        Assert.Equal(id, Ok<DeleteResultResource>(await controller.DeleteFavoriteAsync(id)).Id);
        Assert.Equal(404, Assert.IsAssignableFrom<ObjectResult>(await controller.GetFavoriteAsync(id)).StatusCode);
    }

    [Fact]
    public async Task FieldQueryRefusesAMissingFieldAndAFieldWithoutAQueryType()
    {
        using var scope = _api.As("admin", Admin);
        var controller = scope.Controller<FieldController>();

        // 9999 matches none of the five seeded fields, so the answer is 404.
        Assert.Equal(404, Assert.IsAssignableFrom<ObjectResult>(await controller.QueryAsync(9999, new CustomQueryResource())).StatusCode);
        // Note is a TextArea with no query, so the query is refused with 400 and one fixed error
        // message.
        var wrongType = Assert.IsAssignableFrom<ObjectResult>(await controller.QueryAsync(_api.Data.NoteField, new CustomQueryResource()));
        Assert.Equal(400, wrongType.StatusCode);
        Assert.Equal("Error occurred executing query", Assert.IsType<ErrorResource>(wrongType.Value).Messages.Single());
    }
}
