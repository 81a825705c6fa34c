/*
 * Tests for the API's request-data pipeline, permissions, paging, filtering, state changes and
 * error mapping. The pipeline tests build fields in memory and run RequestInputDataBuilder,
 * RequestDataValidator, RequestDataSerializer and RequestOutputDataBuilder directly. The
 * controller tests open one UserScope per caller through _api.As, and some also seed that caller's
 * groups in the user-group cache. They use the ids and names the fixture has seeded in _api.Data,
 * so their expected lists depend on that data set. Value<T> takes a typed body out of an
 * ObjectResult, and status codes are read from the same wrapper.
 */
using System.Net;
using System.Text.Json;
using Evmeto.AutomationPortal.Api.Controller;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Resource;
using Evmeto.AutomationPortal.Api.Service;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Evmeto.AutomationPortal.Tests.Api;

/// <summary>
/// The rules the API jobs rest on: request data building, validation and serialisation,
/// group permissions, keyset paging and filtering, state changes and error mapping.
/// </summary>
[Collection(ApiCollection.Name)]
public class ApiRuleTests
{
    /// <summary>
    /// Role lists passed to _api.As: Admin for the unrestricted listings, Operator for callers
    /// whose access is decided by their groups.
    /// </summary>
    private static readonly string[] Admin = { "administrator" };
    private static readonly string[] Operator = { "operator" };
    private readonly ApiFixture _api;

    public ApiRuleTests(ApiFixture api)
    {
        _api = api;
    }

    private static Field NewField(int id, string name, FieldType type) => new() { Id = id, Name = name, Type = (int)type };

    /// <summary>
    /// Clone gives an element that stays readable on its own, apart from the parsed JsonDocument,
    /// which is never disposed here.
    /// </summary>
    private static JsonElement Json(string json) => JsonDocument.Parse(json).RootElement.Clone();

    /// <summary>
    /// Opens a scope as an operator and stores the given groups in the user-group MemoryCache under
    /// the user name. Permission checks made within that scope can then find the groups there.
    /// </summary>
    private UserScope AsUserInGroups(string name, string query, params string[] groups)
    {
        var scope = _api.As(name, Operator, query);
        // The size of 1 counts against the cache's size limit when one is configured. A cache with
        // a limit rejects entries that have no size.
        scope.Services.GetRequiredService<IUserGroupCacheService>().Cache.Set(name, groups.ToList(), new MemoryCacheEntryOptions().SetSize(1));
        return scope;
    }

    /// <summary>
    /// Asserts that the result is some ObjectResult, such as an OkObjectResult, and that its Value
    /// is exactly T, then returns that value typed.
    /// </summary>
    private static T Value<T>(IActionResult result) => Assert.IsType<T>(Assert.IsAssignableFrom<ObjectResult>(result).Value);

    [Fact]
    public void InputBuilderNormalisesValuesByFieldType()
    {
        var hidden = NewField(6, "Hidden", FieldType.Hidden);
        // The field's own Value is preset. The "from-form" expected below shows that a Hidden
        // field keeps this value and drops the submitted "typed".
        hidden.Value = "from-form";
        var fields = new List<Field>
        {
            NewField(1, "Agree", FieldType.CheckBox), NewField(2, "Day", FieldType.Date), NewField(3, "Tags", FieldType.ListMultipleSelection),
            NewField(4, "Host", FieldType.TableSingleSelection), NewField(5, "At", FieldType.Time), hidden,
        };
        // The second argument, 60, comes back as TimezoneOffset "60" on the Time field only. The
        // Date field's offset stays null.
        var data = new RequestInputDataBuilder(fields, 60).BuildRequestData(new[]
        {
            new NewFieldValueResource { Id = 1, Value = "TRUE" },
            new NewFieldValueResource { Name = "Day", Value = "2024-03-05T10:00:00" },
            new NewFieldValueResource { Name = "Tags", Value = Json("\"a , b\"") },
            new NewFieldValueResource { Name = "Host", Value = Json("[{\"name\":\"Name\",\"value\":\"web1\"}]") },
            new NewFieldValueResource { Name = "At", Value = "14:05:30" },
            new NewFieldValueResource { Name = "Hidden", Value = "typed" },
        }).RequestFields;

        // Traced in input order: "TRUE" becomes "True", the date-time is cut to its date, "a , b"
        // loses the spaces around the comma, the one-row table becomes XML, 14:05:30 becomes
        // 12-hour "2:05 PM", and Hidden keeps its configured value.
        Assert.Equal(new[] { "True", "2024-03-05", "a,b", "<table><row><Name>web1</Name></row></table>", "2:05 PM", "from-form" }, data.Select(f => f.Value));
        Assert.Equal("60", data.Single(f => f.Name == "At").TimezoneOffset);
        Assert.Null(data.Single(f => f.Name == "Day").TimezoneOffset);
    }

    [Fact]
    public void InputBuilderRejectsUnknownAmbiguousAndMistypedValues()
    {
        // Two fields share the name "Twin", so looking up a value by that name alone is ambiguous.
        var fields = new List<Field> { NewField(1, "Agree", FieldType.CheckBox), NewField(2, "Twin", FieldType.TextBox), NewField(3, "Twin", FieldType.TextBox) };
        var builder = new RequestInputDataBuilder(fields);

        // A value with neither an Id nor a Name matches no field.
        Assert.Throws<FieldValueException>(() => builder.BuildRequestData(new[] { new NewFieldValueResource() }));
        // The message for an unknown name carries both the name and the submitted value.
        Assert.Equal("The value specified in the Ghost field is not a valid value for that field (x)",
            Assert.Throws<FieldValueException>(() => builder.BuildRequestData(new[] { new NewFieldValueResource { Name = "Ghost", Value = "x" } })).Message);
        Assert.Throws<FieldValueException>(() => builder.BuildRequestData(new[] { new NewFieldValueResource { Name = "Twin", Value = "x" } }));
        // The checkbox accepts "TRUE" and "true" but not "yes".
        Assert.Throws<FieldValueException>(() => builder.BuildRequestData(new[] { new NewFieldValueResource { Name = "Agree", Value = "yes" } }));
        // An id match wins over a name that points to another field.
        Assert.Equal("True", builder.BuildRequestData(new[] { new NewFieldValueResource { Id = 1, Name = "Twin", Value = "true" } }).RequestFields.Single().Value);
    }

    [Fact]
    public void ValidatorChecksRequiredFieldsPatternsAndListValues()
    {
        var name = NewField(1, "Name", FieldType.TextBox);
        name.Required = true;
        // Name is required and may hold lower-case letters only.
        name.RegEx = "^[a-z]+$";
        var size = NewField(2, "Size", FieldType.ListSingleSelection);
        var tags = NewField(3, "Tags", FieldType.ListMultipleSelection);
        size.ListId = tags.ListId = 1;
        // Both list fields allow just "s" and "l". The multi-select value is a comma-separated
        // list of these.
        size.List = tags.List = new List { Values = new[] { "s", "l" }.Select(v => new ListValue { Value = v }).ToList() };
        var validator = new RequestDataValidator(new List<Field> { name, size, tags });
        // Sets only Id and Value, so the validator must match each value to its field by id.
        RequestData Data(params (int Id, string Value)[] values) => new() { RequestFields = values.Select(v => new RequestDataField { Id = v.Id, Value = v.Value }).ToList() };

        validator.Validate(Data((1, "web"), (2, "l"), (3, "s,l")));
        // A missing optional field and an empty single-select value both pass.
        validator.Validate(Data((1, "web"), (2, "")));
        // Fails because the required Name is absent.
        Assert.Throws<FieldValueException>(() => validator.Validate(Data((2, "s"))));
        // "Web1" breaks the pattern through its capital letter and its digit. The message quotes
        // the pattern and the field name.
        Assert.Equal("Value does not match the regex pattern \"^[a-z]+$\" on Field \"Name\"", Assert.Throws<FieldValueException>(() => validator.Validate(Data((1, "Web1")))).Message);
        Assert.Throws<FieldValueException>(() => validator.Validate(Data((1, "web"), (2, "xl"))));
        // Each comma-separated part is checked on its own, so "xl" fails even though "s" is
        // allowed.
        Assert.Throws<FieldValueException>(() => validator.Validate(Data((1, "web"), (3, "s,xl"))));
        // An id that belongs to none of the fields is rejected.
        Assert.Throws<FieldValueException>(() => validator.Validate(Data((1, "web"), (9, "?"))));
    }

    [Fact]
    public void SerializedDataReadsBackWithSecureValuesOnlyWhenAsked()
    {
        var fields = new List<Field> { NewField(1, "Agree", FieldType.CheckBox), NewField(2, "Pass", FieldType.SecureTextBox), NewField(3, "Rows", FieldType.TableMultipleSelection) };
        var serializer = new RequestDataSerializer(fields);
        var xml = serializer.ToXml(new RequestInputDataBuilder(fields).BuildRequestData(new[]
        {
            new NewFieldValueResource { Id = 1, Value = "false" },
            new NewFieldValueResource { Id = 2, Value = "pw" },
            new NewFieldValueResource { Id = 3, Value = Json("[[{\"name\":\"A\",\"value\":\"1\"}],[{\"name\":\"A\",\"value\":\"2\"}]]") },
        }));
        // The secure value is kept out of the XML. It can only come back through the
        // SecureRequestData list passed at read time.
        Assert.DoesNotContain("pw", xml);

        var output = new RequestOutputDataBuilder(fields);
        // Without secure data, Pass is left out of the result altogether rather than returned
        // blank.
        var withoutSecure = output.BuildFieldData(serializer.FromXml(xml), null);
        Assert.Equal(new[] { "Agree", "Rows" }, withoutSecure.Select(f => f.Name));
        // The checkbox reads back as the boolean false, not as text.
        Assert.Equal(false, withoutSecure[0].Value);
        // A multi-row table reads back as a list of rows, and each row is a list of name/value
        // cells.
        var rows = Assert.IsType<List<List<RequestOutputDataBuilder.TableFieldValue>>>(withoutSecure[1].Value);
        Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.Single().Value));

        var withSecure = output.BuildFieldData(serializer.FromXml(xml), new List<SecureRequestData> { new() { FieldId = 2, Value = "pw" } });
        Assert.Equal("pw", withSecure.Single(f => f.Name == "Pass").Value);
        // Empty XML yields null rather than empty request data.
        Assert.Null(serializer.FromXml(""));
    }

    [Fact]
    public async Task GroupsDecideWhatAUserMaySee()
    {
        using (var scope = AsUserInGroups("vera", "", "vm-users"))
        {
            var permissions = scope.Services.GetRequiredService<IPermissionSvc>();
            var offerings = await scope.Controller<OfferingController>().GetOfferingsAsync(new OfferingOrFolderQueryResource());
            // The folder is visible through its child Create VM; Delete VM and Backup are not.
            Assert.Equal(new[] { "Virtual machines", "Create VM" }, Value<QueryResultResource<OfferingOrFolderResource>>(offerings).Items.Select(o => o.Name));
            var services = await scope.Controller<ServiceController>().GetServicesAsync(new ServiceQueryResource());
            Assert.Equal(new[] { "Compute" }, Value<QueryResultResource<ServiceResource>>(services).Items.Select(s => s.Name));
            // A service outside the caller's groups answers 403, not 404.
            Assert.Equal(403, Assert.IsAssignableFrom<ObjectResult>(await scope.Controller<ServiceController>().GetServiceAsync(_api.Data.Storage)).StatusCode);
            Assert.False(await permissions.IsOfferingAuthorizedAsync(new Offering { AdSecurityGroup = "vm-admins" }));
            // AdTeamGroup holds a semicolon-separated list, and a match with any one entry
            // authorises.
            Assert.True(await permissions.IsOfferingAuthorizedAsync(new Offering { AdTeamGroup = "other;vm-users" }));
        }

        using (var scope = AsUserInGroups("dev", "", "none"))
        {
            // The developer role arrives as an extra identity on the user, while the group list
            // still matches nothing.
            scope.Context.User.AddIdentity(new System.Security.Claims.ClaimsIdentity(new[] { new System.Security.Claims.Claim(System.Security.Claims.ClaimTypes.Role, "developer") }));
            var permissions = scope.Services.GetRequiredService<IPermissionSvc>();
            // By default the developer role alone authorises the offering.
            Assert.True(await permissions.IsOfferingAuthorizedAsync(new Offering { AdSecurityGroup = "vm-admins" }));
            // With includeDeveloperRole false, the developer role no longer counts and the groups
            // decide.
            Assert.False(await permissions.IsOfferingAuthorizedAsync(new Offering { AdSecurityGroup = "vm-admins" }, OfferingGroupType.All, includeDeveloperRole: false));
            var folder = new Offering { OfferingType = OfferingType.Folder, Children = new List<Offering> { new() { AdSecurityGroup = "vm-admins" } } };
            // The folder's only child is not authorised, so the folder is dropped as well.
            Assert.Empty(await permissions.GetAuthorizedOfferingsAsync(new[] { folder }, OfferingGroupType.All, includeDeveloperRole: false));
        }
    }

    [Fact]
    public async Task KeysetPagesFollowTheSortAndTheCursor()
    {
        ServiceController Services(UserScope scope) => scope.Controller<ServiceController>();
        int[] Ids(IActionResult result) => Value<QueryResultResource<ServiceResource>>(result).Items.Select(s => s.Id).ToArray();

        // The cursor options (page.size, page.after, page.before, page.last) are read from the
        // scope's query string. Sort and PageSize come from the resource.
        using var first = _api.As("admin", Admin, "?page.size=1");
        var page = Value<QueryResultResource<ServiceResource>>(await Services(first).GetServicesAsync(new ServiceQueryResource { Sort = "name desc", PageSize = 1 }));
        Assert.Equal(new[] { _api.Data.Storage }, page.Items.Select(s => s.Id));
        Assert.True(page.HasNext);
        Assert.False(page.HasPrevious);
        // ItemCount is the number of matches across all pages, here two services, not the size of
        // this page.
        Assert.Equal(2, page.ItemCount);

        // page.after with the last id moves forward past that item. That reaches the final page,
        // so HasNext is false.
        using var next = _api.As("admin", Admin, $"?page.after={page.LastId}");
        var second = Value<QueryResultResource<ServiceResource>>(await Services(next).GetServicesAsync(new ServiceQueryResource { Sort = "name desc", PageSize = 1 }));
        Assert.Equal(new[] { _api.Data.Compute }, second.Items.Select(s => s.Id));
        Assert.False(second.HasNext);
        Assert.True(second.HasPrevious);

        // page.before with the first id steps back to the page that comes before it.
        using var back = _api.As("admin", Admin, $"?page.before={second.FirstId}");
        Assert.Equal(new[] { _api.Data.Storage }, Ids(await Services(back).GetServicesAsync(new ServiceQueryResource { Sort = "name desc", PageSize = 1 })));

        using var last = _api.As("admin", Admin, "?page.last=true");
        Assert.Equal(new[] { _api.Data.Compute }, Ids(await Services(last).GetServicesAsync(new ServiceQueryResource { Sort = "name desc", PageSize = 1 })));

        // An unknown sort column answers 400 rather than throwing. This reuses the first scope.
        var badSort = Assert.IsAssignableFrom<ObjectResult>(await Services(first).GetServicesAsync(new ServiceQueryResource { Sort = "color" }));
        Assert.Equal(400, badSort.StatusCode);
    }

    [Fact]
    public async Task FiltersNarrowTheListAsTheirOperatorsSay()
    {
        using var scope = _api.As("admin", Admin);
        var offerings = scope.Controller<OfferingController>();
        // Each call sorts by name, so the expected arrays can be compared in order.
        async Task<string[]> Names(OfferingOrFolderFilterResource filter) =>
            Value<QueryResultResource<OfferingOrFolderResource>>(await offerings.GetOfferingsAsync(new OfferingOrFolderQueryResource { Filter = filter, Sort = "name" }))
                .Items.Select(o => o.Name).ToArray();

        Assert.Equal(new[] { "Create VM", "Delete VM" }, await Names(new() { Name = new() { Contains = "VM" } }));
        // Two operators on one field combine: names containing "VM" that are not "Create VM".
        Assert.Equal(new[] { "Delete VM" }, await Names(new() { Name = new() { Contains = "VM", NotEqual = "Create VM" } }));
        // No seeded offering satisfies both conditions on Owner.
        Assert.Empty(await Names(new() { Owner = new() { Equal = "ann", NotContains = "bob" } }));
        Assert.Equal(new[] { "Create VM" }, await Names(new() { FolderId = new() { Equal = _api.Data.Folder } }));
        // IsNull on FolderId keeps only offerings outside any folder, so "Create VM" is excluded.
        Assert.DoesNotContain("Create VM", await Names(new() { FolderId = new() { IsNull = true } }));
        Assert.Equal(new[] { "Backup", "Delete VM" }, await Names(new() { TimeSaved = new() { GreaterThanOrEqual = 30 } }));
        Assert.Equal(new[] { "Delete VM" }, await Names(new() { RequiresApproval = new() { Equal = true } }));
    }

    [Fact]
    public async Task OnlyAnApproverMovesARequestOutOfPendingApproval()
    {
        int id;
        using (var admin = _api.As("admin", Admin))
        {
            // Delete VM requires approval, as the filter test shows, so the new request starts in
            // Pending Approval.
            var created = await admin.Controller<RequestController>().CreateRequestAsync(new NewRequestResource { OfferingId = _api.Data.DeleteVm });
            var request = Assert.IsType<ResultResource<RequestDetailsResource>>(Assert.IsType<CreatedResult>(created).Value).Resource;
            Assert.Equal("Pending Approval", request.State);
            id = request.Id;
            // Even an administrator cannot move a request straight from Pending Approval to In
            // Progress (400). An unknown state name answers 404.
            Assert.Equal(400, Assert.IsAssignableFrom<ObjectResult>(await admin.Controller<RequestController>().UpdateRequestAsync(id, new UpdateRequestResource { State = "In Progress" })).StatusCode);
            Assert.Equal(404, Assert.IsAssignableFrom<ObjectResult>(await admin.Controller<RequestController>().UpdateRequestAsync(id, new UpdateRequestResource { State = "Lost" })).StatusCode);
        }

        using (var team = AsUserInGroups("tom", "", "vm-admins"))
        {
            // Membership of vm-admins does not make a caller an approver for this request.
            Assert.Equal(403, Assert.IsAssignableFrom<ObjectResult>(await team.Controller<RequestController>().UpdateRequestAsync(id, new UpdateRequestResource { State = "Approved" })).StatusCode);
        }

        using (var approver = AsUserInGroups("amy", "", "vm-approvers"))
        {
            // A vm-approvers member may reject the request. The reason is stored with the state,
            // and the result reports that a reject reason can be set.
            var result = Value<ResultResource<RequestResource>>(await approver.Controller<RequestController>().UpdateRequestAsync(id, new UpdateRequestResource { State = "Rejected", StateReason = "not now" }));
            Assert.Equal("Rejected", result.Resource.State);
            Assert.Equal("not now", result.Resource.StateReason);
            Assert.True(result.Resource.CanSetRejectReason);
        }
    }

    [Fact]
    public async Task AnExpiredCallerTokenIsAnswered401InvalidToken()
    {
        // The token is issued with an expiry one minute in the past.
        var token = _api.SignIn.AccessToken("olive", "api://evmeto-automation-portal", DateTime.UtcNow.AddMinutes(-1));
        using var scope = _api.As("olive-expired", Operator, token: token);
        var controller = scope.Controller<OfferingController>();

        var result = Assert.IsAssignableFrom<ObjectResult>(await controller.GetOfferingAsync(_api.Data.Backup));
        Assert.Equal(401, result.StatusCode);
        // Besides the 401, the controller writes "invalid_token" to the www-authenticate response
        // header.
        Assert.Equal("invalid_token", controller.Response.Headers["www-authenticate"]);
    }

    [Fact]
    public async Task GroupsComeFromGraphForThePlainUserAcrossPages()
    {
        // The caller is identified by this object id, and a real access token is fetched for the
        // user. Groups are therefore not seeded in the cache here.
        const string olive = "11111111-0000-4000-8000-000000000002";
        using var scope = _api.As(olive, Operator, token: await _api.TokenAsync("olive"));

        // The group list comes from the IGraphClient's TransitiveMemberOf call, and permission
        // checks use that same list.
        Assert.Equal(new[] { "vm-users", "storage-users", "staff" }, await scope.Services.GetRequiredService<IGraphClient>().TransitiveMemberOf());
        var permissions = scope.Services.GetRequiredService<IPermissionSvc>();
        Assert.True(await permissions.IsOfferingAuthorizedAsync(new Offering { AdSecurityGroup = "staff" }));
        Assert.False(await permissions.IsOfferingAuthorizedAsync(new Offering { AdSecurityGroup = "vm-admins" }));
    }

    /// <summary>
    /// Subclass that exposes the base controller's protected CheckError so it can be called
    /// directly.
    /// </summary>
    private class ErrorMapping : PortalApiControllerBase
    {
        public ObjectResult Map(BaseResponse response) => CheckError(response);
    }

    [Fact]
    public void CheckErrorMapsFailuresToTheirStatusCodes()
    {
        // A DefaultHttpContext gives CheckError a Response whose headers can be written and then
        // read back.
        var controller = new ErrorMapping { ControllerContext = new ControllerContext { HttpContext = new DefaultHttpContext() } };
        // A response with no error maps to null, meaning the caller goes on with no error result.
        Assert.Null(controller.Map(new BaseResponse()));
        Assert.Equal(404, controller.Map(new BaseResponse("x", null, HttpStatusCode.NotFound)).StatusCode);
        Assert.Equal(403, controller.Map(new BaseResponse("x", null, HttpStatusCode.Forbidden)).StatusCode);
        // Conflict has no status of its own in this mapping and becomes 400.
        Assert.Equal(400, controller.Map(new BaseResponse("x", null, HttpStatusCode.Conflict)).StatusCode);

        // An expired-token failure becomes 401 with the invalid_token header. The exception's
        // message is passed through as the single error message.
        var expired = controller.Map(new DeleteResultResource(new TokenExpiredException("AADSTS500133")));
        Assert.Equal(401, expired.StatusCode);
        Assert.Equal("invalid_token", controller.Response.Headers["www-authenticate"]);
        Assert.Equal(new[] { "AADSTS500133" }, Assert.IsType<ErrorResource>(expired.Value).Messages);
    }
}
