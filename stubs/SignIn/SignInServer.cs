// Stand-in for Azure AD and Microsoft Graph (a sign-in service, not rebuilt here). One small server on
// 127.0.0.1 that reads its users from users.json (name, object id, app roles, group names) and serves:
//   - OpenID Connect metadata, its signing keys, and a token endpoint for the password, client-credentials,
//     on-behalf-of (jwt-bearer) and authorization-code grants, plus authorize and logout pages, both in the
//     v2.0 form ({tenant}/v2.0, {tenant}/oauth2/v2.0/...) and in the v1 form ({tenant}, {tenant}/oauth2/...),
//     whose tokens name the user in unique_name and upn;
//   - the Graph calls the programs make, for tokens issued to Graph (https://graph.microsoft.com):
//     me/transitiveMemberOf, users/{oid}/transitiveMemberOf, users/{oid}/appRoleAssignments,
//     groups?$filter=startsWith(...), applications and servicePrincipals ?$filter=appId eq '...', each paged
//     with @odata.nextLink.
// Every answer is computed from the users file and the request.
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace Evmeto.Stubs.SignIn;

public sealed class SignInServer : IAsyncDisposable
{
    private readonly WebApplication _app;
    private readonly Directory _directory;
    /// <summary>
    /// A fresh key is made on each start, so a token issued before a restart no longer validates.
    /// </summary>
    private readonly RsaSecurityKey _key = new(RSA.Create(2048)) { KeyId = "stand-in" };
    private readonly Dictionary<string, string> _codes = new();

    private SignInServer(WebApplication app, Directory directory)
    {
        _app = app;
        _directory = directory;
    }

    /// <summary>Base address, e.g. http://127.0.0.1:5090 (the Azure AD instance is this plus "/").</summary>
    public string Address { get; private set; }

    public string Tenant => _directory.Tenant;

    /// <summary>Starts the server on 127.0.0.1:port (0 picks a free port) with the users of usersFile.</summary>
    public static async Task<SignInServer> StartAsync(int port, string usersFile = null)
    {
        var directory = JsonSerializer.Deserialize<Directory>(File.ReadAllText(usersFile ?? Path.Combine(AppContext.BaseDirectory, "users.json")),
            new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        var builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
        var server = new SignInServer(builder.Build(), directory);
        server.Map();
        await server._app.StartAsync();
        server.Address = server._app.Urls.First().TrimEnd('/');
        return server;
    }

    public ValueTask DisposeAsync() => _app.DisposeAsync();

    private const string GraphResource = "https://graph.microsoft.com";

    private string Issuer(bool v1) => v1 ? $"{Address}/{Tenant}/" : $"{Address}/{Tenant}/v2.0";

    private void Map()
    {
        foreach (var (prefix, endpoints, v1) in new[] { ("/{tenant}/v2.0", "oauth2/v2.0", false), ("/{tenant}", "oauth2", true) })
        {
            _app.MapGet(prefix + "/.well-known/openid-configuration", () => Results.Json(new Dictionary<string, object>
            {
                ["issuer"] = Issuer(v1),
                ["authorization_endpoint"] = $"{Address}/{Tenant}/{endpoints}/authorize",
                ["token_endpoint"] = $"{Address}/{Tenant}/{endpoints}/token",
                ["end_session_endpoint"] = $"{Address}/{Tenant}/{endpoints}/logout",
                ["jwks_uri"] = $"{Address}/{Tenant}/discovery/v2.0/keys",
                ["response_types_supported"] = new[] { "code", "id_token", "code id_token" },
                ["subject_types_supported"] = new[] { "pairwise" },
                ["id_token_signing_alg_values_supported"] = new[] { "RS256" },
            }));
            _app.MapPost($"/{{tenant}}/{endpoints}/token", (Delegate)((HttpContext c) => Token(c, v1)));
            _app.MapGet($"/{{tenant}}/{endpoints}/authorize", (HttpContext c) => Authorize(c, v1));
            // Any post_logout_redirect_uri is followed, whereas Azure AD only redirects to an
            // address registered for the app.
            _app.MapGet($"/{{tenant}}/{endpoints}/logout", (string post_logout_redirect_uri) =>
                post_logout_redirect_uri == null ? Results.Text("Signed out.") : Results.Redirect(post_logout_redirect_uri));
        }
        _app.MapGet("/{tenant}/discovery/v2.0/keys", () =>
        {
            var jwk = JsonWebKeyConverter.ConvertFromRSASecurityKey(_key);
            return Results.Json(new { keys = new[] { new { kty = "RSA", use = "sig", kid = jwk.Kid, n = jwk.N, e = jwk.E } } });
        });

        var graph = _app.MapGroup("/v1.0");
        // A token whose oid names no listed user arrives here as a placeholder user with no
        // groups, so /me gives an empty page; Graph refuses /me for app-only tokens.
        graph.MapGet("/me/transitiveMemberOf", (HttpContext c) => WithCaller(c, user => Page(c, user.Groups.Select(Group))));
        graph.MapGet("/users/{oid}/transitiveMemberOf", (HttpContext c, string oid) => WithCaller(c, _ => Page(c, FindUser(oid)?.Groups.Select(Group))));
        graph.MapGet("/users/{oid}/appRoleAssignments", (HttpContext c, string oid) => WithCaller(c, _ =>
        {
            var user = FindUser(oid);
            var resourceId = Filter(c, @"resourceId eq '?([0-9a-fA-F-]+)'?");
            var app = _directory.Application;
            // A missing or different resourceId, or an unknown user, gives 404 here. Graph answers
            // an unfiltered request with all of the user's assignments, and another resourceId
            // with an empty list.
            var assignments = user == null || !string.Equals(resourceId, app.ServicePrincipalId, StringComparison.OrdinalIgnoreCase)
                ? null
                : app.AppRoles.Where(r => user.Roles.Contains(r.Value)).Select(r => (object)new
                {
                    id = Id($"{user.ObjectId}/{r.Id}"), appRoleId = r.Id, principalId = user.ObjectId, principalDisplayName = user.Name,
                    principalType = "User", resourceId = app.ServicePrincipalId, resourceDisplayName = app.DisplayName,
                });
            return Page(c, assignments);
        }));
        graph.MapGet("/groups", (HttpContext c) => WithCaller(c, _ =>
        {
            var prefix = Filter(c, @"startsWith\(displayName,\s*'((?:[^']|'')*)'\)")?.Replace("''", "'") ?? "";
            var names = _directory.Users.SelectMany(u => u.Groups).Distinct().Where(g => g.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).OrderBy(g => g);
            return Page(c, names.Select(Group));
        }));
        graph.MapGet("/applications", (HttpContext c) => WithCaller(c, _ => Page(c, ForApp(c, new
        {
            id = _directory.Application.ObjectId, appId = _directory.Application.AppId, displayName = _directory.Application.DisplayName,
            appRoles = _directory.Application.AppRoles.Select(r => new { id = r.Id, value = r.Value, displayName = r.DisplayName, description = r.DisplayName, isEnabled = true, origin = "Application", allowedMemberTypes = new[] { "User" } }),
        }))));
        graph.MapGet("/servicePrincipals", (HttpContext c) => WithCaller(c, _ => Page(c, ForApp(c, new
        {
            id = _directory.Application.ServicePrincipalId, appId = _directory.Application.AppId, displayName = _directory.Application.DisplayName,
        }))));
    }

    private User FindUser(string key) => _directory.Users.FirstOrDefault(u =>
        string.Equals(u.Name, key, StringComparison.OrdinalIgnoreCase) || string.Equals(u.ObjectId, key, StringComparison.OrdinalIgnoreCase));

    private static object Group(string name) => new Dictionary<string, object> { ["@odata.type"] = "#microsoft.graph.group", ["id"] = Id(name), ["displayName"] = name };

    private static string Id(string seed) => new Guid(MD5.HashData(Encoding.UTF8.GetBytes(seed))).ToString();

    private static string Filter(HttpContext c, string pattern)
    {
        var match = Regex.Match(c.Request.Query["$filter"].ToString(), pattern, RegexOptions.IgnoreCase);
        return match.Success ? match.Groups[1].Value : null;
    }

    private IEnumerable<object> ForApp(HttpContext c, object app) =>
        string.Equals(Filter(c, @"appId eq '([^']*)'"), _directory.Application.AppId, StringComparison.OrdinalIgnoreCase) ? new[] { app } : Array.Empty<object>();

    /// <summary>One page of items from $skiptoken on, with a next link while more remain.</summary>
    private IResult Page(HttpContext c, IEnumerable<object> items)
    {
        if (items == null)
        {
            return Results.Json(new { error = new { code = "Request_ResourceNotFound", message = "The resource does not exist." } }, statusCode: 404);
        }
        var all = items.ToList();
        // The skip token is a plain item offset and $top is not read, whereas Graph's skip tokens
        // are opaque and $top sets its page size.
        var skip = int.TryParse(c.Request.Query["$skiptoken"], out var s) ? s : 0;
        var size = _directory.GraphPageSize > 0 ? _directory.GraphPageSize : 100;
        var body = new Dictionary<string, object> { ["@odata.context"] = $"{Address}/v1.0/$metadata", ["value"] = all.Skip(skip).Take(size) };
        if (skip + size < all.Count)
        {
            var query = c.Request.Query.Where(q => q.Key != "$skiptoken").Select(q => $"{q.Key}={Uri.EscapeDataString(q.Value.ToString())}")
                .Append($"$skiptoken={skip + size}");
            body["@odata.nextLink"] = $"{Address}{c.Request.PathBase}{c.Request.Path}?{string.Join("&", query)}";
        }
        return Results.Json(body);
    }

    /// <summary>Runs the Graph call for the caller of a valid bearer token issued to Graph, else answers 401 as Graph does.</summary>
    private IResult WithCaller(HttpContext c, Func<User, IResult> answer)
    {
        var header = c.Request.Headers.Authorization.ToString();
        var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..] : null;
        var claims = token == null ? null : Validate(token).Claims;
        // Only the signature, issuer, lifetime and audience are checked, not any scope or role.
        // Graph answers 403 when a token lacks the permission it needs.
        if (claims == null || !claims.TryGetValue("aud", out var audience) || !Equals(audience, GraphResource))
        {
            return Results.Json(new { error = new { code = "InvalidAuthenticationToken", message = "Access token is empty or invalid." } }, statusCode: 401);
        }
        var user = claims.TryGetValue("oid", out var oid) ? FindUser(oid.ToString()) : null;
        return answer(user ?? new User { Name = "application" });
    }

    /// <summary>The claims of a token this server issued and that is still valid (no clock skew), else null with the failure.</summary>
    private (IDictionary<string, object> Claims, Exception Failure) Validate(string token)
    {
        var result = new JsonWebTokenHandler().ValidateTokenAsync(token, new TokenValidationParameters
        {
            ValidIssuers = new[] { Issuer(false), Issuer(true) }, ValidateAudience = false, IssuerSigningKey = _key, ClockSkew = TimeSpan.Zero,
        }).Result;
        return result.IsValid ? (result.Claims, null) : (null, result.Exception);
    }

    /// <summary>An access token for a user of the users file, for the audience, that expires at the given time.</summary>
    public string AccessToken(string userName, string audience, DateTime expires) => Issue(FindUser(userName), audience, expires: expires);

    private string Issue(User user, string audience, string nonce = null, bool v1 = false, DateTime? expires = null)
    {
        var claims = new Dictionary<string, object> { ["tid"] = Tenant, ["ver"] = v1 ? "1.0" : "2.0" };
        if (user != null)
        {
            claims["oid"] = user.ObjectId;
            claims["sub"] = user.ObjectId;
            claims["name"] = user.Name;
            claims[v1 ? "unique_name" : "preferred_username"] = user.Name;
            if (v1)
            {
                claims["upn"] = user.Name;
            }
            claims["roles"] = user.Roles.ToArray();
        }
        if (nonce != null)
        {
            claims["nonce"] = nonce;
        }
        var expiry = expires ?? DateTime.UtcNow.AddHours(1);
        return new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Issuer = Issuer(v1), Audience = audience, Claims = claims, IssuedAt = expiry.AddHours(-1), NotBefore = expiry.AddHours(-1), Expires = expiry,
            SigningCredentials = new SigningCredentials(_key, SecurityAlgorithms.RsaSha256),
        });
    }

    private async Task<IResult> Token(HttpContext c, bool v1)
    {
        var form = await c.Request.ReadFormAsync();
        var scope = form["scope"].ToString().Split(' ', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        var audience = scope?.EndsWith("/.default") == true ? scope[..^"/.default".Length] : form["client_id"].ToString();
        User user;
        switch (form["grant_type"].ToString())
        {
            case "password":
                // The password is never read, so any password signs in a listed user.
                user = FindUser(form["username"]);
                break;
            case "client_credentials":
                // No client secret or client assertion is checked, and the token carries no oid,
                // name or roles.
                return TokenResult(Issue(null, audience, v1: v1));
            case "urn:ietf:params:oauth:grant-type:jwt-bearer":
                // The assertion's audience is not checked, so any unexpired token from this server
                // can be exchanged.
                var (claims, failure) = Validate(form["assertion"]);
                if (failure is SecurityTokenExpiredException)
                {
                    return Results.Json(new { error = "invalid_grant", error_description = "AADSTS500133: Assertion is not within its valid time range." }, statusCode: 400);
                }
                user = claims != null && claims.TryGetValue("oid", out var oid) ? FindUser(oid.ToString()) : null;
                break;
            case "authorization_code":
                user = _codes.Remove(form["code"], out var name) ? FindUser(name) : null;
                break;
            default:
                return Results.Json(new { error = "unsupported_grant_type" }, statusCode: 400);
        }
        return user == null
            ? Results.Json(new { error = "invalid_grant", error_description = "No such user in the stand-in's users file." }, statusCode: 400)
            : TokenResult(Issue(user, audience, v1: v1), Issue(user, form["client_id"], v1: v1));
    }

    private static IResult TokenResult(string accessToken, string idToken = null) => Results.Json(new Dictionary<string, object>
    {
        ["token_type"] = "Bearer", ["expires_in"] = 3600, ["access_token"] = accessToken, ["id_token"] = idToken,
    });

    /// <summary>
    /// Signs in the user named by login_hint (there is no password) and posts the code and id token
    /// back to redirect_uri as a form, as Azure AD does with response_mode=form_post; without a
    /// login_hint it lists the users to choose from.
    /// </summary>
    private IResult Authorize(HttpContext c, bool v1)
    {
        var q = c.Request.Query;
        var user = FindUser(q["login_hint"]);
        if (user == null)
        {
            var links = _directory.Users.Select(u => $"<li><a href=\"?{WebUtility.HtmlEncode(q.Where(p => p.Key != "login_hint").Aggregate("", (s, p) => s + $"{p.Key}={Uri.EscapeDataString(p.Value.ToString())}&"))}login_hint={u.Name}\">{u.Name}</a></li>");
            return Results.Content($"<html><body><h1>Sign in as</h1><ul>{string.Concat(links)}</ul></body></html>", "text/html");
        }
        var code = Guid.NewGuid().ToString("N");
        _codes[code] = user.Name;
        var fields = new Dictionary<string, string>
        {
            ["code"] = code, ["id_token"] = Issue(user, q["client_id"], q["nonce"], v1), ["state"] = q["state"], ["session_state"] = Guid.NewGuid().ToString(),
        };
        var inputs = fields.Where(f => f.Value != null).Select(f => $"<input type=\"hidden\" name=\"{f.Key}\" value=\"{WebUtility.HtmlEncode(f.Value)}\"/>");
        // The answer is always a form post of the code and id token, whatever response_type and
        // response_mode ask for. The redirect_uri is not checked against any registration.
        return Results.Content($"<html><body onload=\"document.forms[0].submit()\"><form method=\"post\" action=\"{WebUtility.HtmlEncode(q["redirect_uri"])}\">{string.Concat(inputs)}<noscript><button>Continue</button></noscript></form></body></html>", "text/html");
    }

    private class Directory
    {
        public string Tenant { get; set; }
        public int GraphPageSize { get; set; }
        public App Application { get; set; }
        public List<User> Users { get; set; } = new();
    }

    private class App
    {
        public string AppId { get; set; }
        public string ObjectId { get; set; }
        public string ServicePrincipalId { get; set; }
        public string DisplayName { get; set; }
        public List<Role> AppRoles { get; set; } = new();
    }

    private class Role
    {
        public string Id { get; set; }
        public string Value { get; set; }
        public string DisplayName { get; set; }
    }

    private class User
    {
        public string Name { get; set; }
        public string ObjectId { get; set; }
        public List<string> Roles { get; set; } = new();
        public List<string> Groups { get; set; } = new();
    }
}
