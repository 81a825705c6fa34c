/*
 * Obtains an app-only access token for Microsoft Graph with the client-credentials grant. It uses
 * the token to read the application record, a user's transitive group memberships, groups by
 * display-name prefix and a user's app role assignments. Initialize, run from the constructor,
 * fetches the token and caches the application, and a one-shot timer re-runs it before the token
 * expires. Every Graph call first checks the shared token and re-runs Initialize when it is
 * missing, returning an empty list or null if that still fails. Paged responses are followed
 * through NextLink and concatenated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Evmeto.Web.AutomationCatalogue.Models;
using RestSharp;
using Timer= System.Timers.Timer;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class GraphHelper : IDisposable
    {
        private readonly string _aadInstance;
        private readonly string _directoryId;
        private readonly string _applicationId;
        private readonly string _applicationKey;
        /// <summary>
        /// Shared by every Graph call; each call checks that this object and its AccessToken are
        /// present and re-runs Initialize otherwise.
        /// </summary>
        private TokenResponse _tokenResponse;
        /// <summary>
        /// Cached by Initialize; stays null when the application lookup fails, which makes
        /// GetApplicationObjectId return null.
        /// </summary>
        private Application _application;
        private Timer _refreshTokenTimer;
        private bool _disposed;

        /// <summary>
        /// Initialize runs synchronously here, so constructing the helper makes network calls. If
        /// the token request fails, the instance is still created and later calls retry.
        /// </summary>
        public GraphHelper(string aadInstance, string directoryId, string applicationId, string applicationKey)
        {
            _aadInstance = aadInstance;
            _directoryId = directoryId;
            _applicationId = applicationId;
            _applicationKey = applicationKey;

            Initialize();
        }

        /// <summary>
        /// Fetches a token, looks up the application and schedules the next refresh. Without a
        /// usable token it returns before the other steps and sets no timer, so no refresh happens
        /// until a public call retries.
        /// </summary>
        private void Initialize()
        {
            _tokenResponse = GetToken(_aadInstance, _directoryId, _applicationId, _applicationKey);

            if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
            {
                return;
            }

            _application = GetApplication(_applicationId);

            // An ExpiresIn of 0 gives no lifetime to schedule from, so no timer is set.
            if (_tokenResponse.ExpiresIn == 0)
            {
                return;
            }

            // Drops any earlier timer before SetTimer replaces the field, so only one refresh is
            // pending.
            if (_refreshTokenTimer != null)
            {
                _refreshTokenTimer.Stop();
                _refreshTokenTimer.Dispose();
            }

            //take off 10 minutes so the token aways gets refreshed
            var expiresIn = _tokenResponse.ExpiresIn - (60 * 10);

            // Example: ExpiresIn 3599 leaves 2999 seconds, giving an interval of 2,999,000 ms.
            // ExpiresIn 300 leaves -300, so the full 300,000 ms is used instead.
            SetTimer(expiresIn <= 0 ? _tokenResponse.ExpiresIn * 1000 : expiresIn * 1000);
        }

        ~GraphHelper()
        {
            Dispose(false);
        }
        
        private void SetTimer(double interval)
        {
            // Create a timer
            _refreshTokenTimer = new Timer();
            _refreshTokenTimer.Elapsed += OnTimedEvent;
            // AutoReset false makes the timer fire once; OnTimedEvent then creates the next timer
            // through Initialize.
            _refreshTokenTimer.AutoReset = false;

            // Set the Interval to expires Ina time.
            _refreshTokenTimer.Interval = interval;
            _refreshTokenTimer.Enabled = true;
        }


        // Specify what you want to happen when the Elapsed event is raised.
        private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; it disposes the fired timer before Initialize builds a
            // replacement.
            _refreshTokenTimer.Stop();
            _refreshTokenTimer.Dispose();

            Initialize();
        }


        /// <summary>
        /// Retries Initialize when no application is cached, which also fetches a fresh token; the
        /// result can still be null.
        /// </summary>
        public Application GetApplication()
        {
            if (_application == null)
            {
                Initialize();
            }

            return _application;
        }

        /// <summary>
        /// Returns the groups the user belongs to directly or through nesting, using Graph's
        /// transitiveMemberOf. Returns an empty list when no token, user id or response data is
        /// available.
        /// </summary>
        public List<Group> GetGroupsForUser(IPrincipal user)
        {
            if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
            {
                Initialize();

                if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
                {
                    return new List<Group>();
                }
            }

            var userId = GetUserId(user);
            if (string.IsNullOrEmpty(userId))
            {
                return new List<Group>();
            }

            var client = new RestClient(ConfigHelper.GraphBaseUrl);
            var request = new RestRequest($"users/{userId}/transitiveMemberOf");
            request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

            var response = client.Execute<GroupResponse>(request);

            var groups = response.Data?.Value;

            // Each request, including every next-page request, carries the bearer header. Each
            // page's Value is appended to the first page's list until a response carries no
            // NextLink.
            while (response.Data?.NextLink != null)
            {
                request = new RestRequest(response.Data.NextLink);
                request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

                response = client.Execute<GroupResponse>(request);

                groups.AddRange(response.Data?.Value ?? new List<Group>());
            }

            return groups ?? new List<Group>();
        }

        /// <summary>
        /// Lists the organization's groups whose display name starts with nameFilter, following
        /// pages as GetGroupsForUser does; a null filter becomes an empty literal.
        /// </summary>
        public List<Group> GetGroupsForOrganization(string nameFilter)
        {
            if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
            {
                Initialize();

                if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
                {
                    return new List<Group>();
                }
            }

            // OData string literals escape a single quote by doubling it, so O'Brien becomes
            // O''Brien; the literal is then URL-encoded for the query string.
            var escapedFilter = nameFilter?.Replace("'", "''");

            var client = new RestClient(ConfigHelper.GraphBaseUrl);
            var request = new RestRequest($"groups?$filter=startsWith(displayName,'{Uri.EscapeDataString(escapedFilter ?? string.Empty)}')");
            request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

            var response = client.Execute<GroupResponse>(request);

            var groups = response.Data?.Value;

            while (response.Data?.NextLink != null)
            {
                request = new RestRequest(response.Data.NextLink);
                request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

                response = client.Execute<GroupResponse>(request);

                groups.AddRange(response.Data?.Value ?? new List<Group>());
            }

            return groups ?? new List<Group>();
        }

        /// <summary>
        /// Finds the application's service principal id, then asks Graph for the user's app role
        /// assignments on that resource. A missing token, user id or principal yields an empty
        /// list.
        /// </summary>
        public List<AppRole> GetAppRoles(IPrincipal user)
        {

            if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
            {
                Initialize();

                if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
                {
                    return new List<AppRole>();
                }
            }

            var userId = GetUserId(user);

            if (string.IsNullOrEmpty(userId))
            {
                return new List<AppRole>();
            }

            var appPrincipalObjectId = GetApplicationObjectId();

            if (appPrincipalObjectId == null)
            {
                return new List<AppRole>();
            }

            var client = new RestClient(ConfigHelper.GraphBaseUrl);
            var request = new RestRequest($"users/{userId}/appRoleAssignments?$filter=resourceId eq {appPrincipalObjectId}");
            request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

            var response = client.Execute<AppRoleResponse>(request);

            var groups = response.Data?.Value;

            while (response.Data?.NextLink != null)
            {
                request = new RestRequest(response.Data.NextLink);
                request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

                response = client.Execute<AppRoleResponse>(request);

                groups.AddRange(response.Data?.Value ?? new List<AppRole>());
            }

            return groups ?? new List<AppRole>();
        }

        /// <summary>
        /// Returns null when the application is unknown or no service principal matches its app id.
        /// </summary>
        private string GetApplicationObjectId()
        {
            if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
            {
                Initialize();

                if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
                {
                    return null;
                }
            }

            if (_application == null)
            {
                return null;
            }

            // Looks up service principals by the cached application's AppId; the first match's Id
            // is the object id that the role query filters on as resourceId.
            var client = new RestClient(ConfigHelper.GraphBaseUrl);
            var request = new RestRequest($"serviceprincipals?$filter=appId eq '{_application.AppId}'");
            request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

            var response = client.Execute<ServicePrincipleResponse>(request);

            // An empty or missing Value gives null instead of reaching FirstOrDefault.
            return response?.Data?.Value?.Any() != true ? null : response.Data.Value.FirstOrDefault()?.Id;
        }

        /// <summary>
        /// Reads the object identifier claim from a ClaimsIdentity. A null principal, another
        /// identity type or an absent claim all give an empty string, which callers treat as no
        /// user.
        /// </summary>
        private static string GetUserId(IPrincipal user)
        {
            var objectId = (user?.Identity as System.Security.Claims.ClaimsIdentity)?.FindFirst("http://schemas.microsoft.com/identity/claims/objectidentifier");

            if (objectId != null)
            {
                return objectId.Value;
            }

            return string.Empty;

        }

        /// <summary>
        /// Sends a client-credentials token request to {aadInstance}{directoryId}/oauth2/v2.0/token
        /// for the Graph default scope. Returns the deserialized body, which callers check for null
        /// and for an empty AccessToken.
        /// </summary>
        private static TokenResponse GetToken(string aadInstance, string directoryId, string applicationId, string applicationKey)
        {
            var client = new RestClient($"{aadInstance}{directoryId}/oauth2/v2.0");
            var request = new RestRequest("token", Method.POST);
            request.AddParameter("client_id", applicationId);
            request.AddParameter("scope", "https://graph.microsoft.com/.default");
            request.AddParameter("client_secret", applicationKey);
            request.AddParameter("grant_type", "client_credentials");

            var response = client.Execute<TokenResponse>(request);

            return response.Data;
        }

        /// <summary>
        /// Called only from Initialize after a token exists, so its own retry branch does not
        /// recurse there. Returns the first application matching the app id, or null.
        /// </summary>
        private Application GetApplication(string applicationId)
        {
            if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
            {
                Initialize();

                if (_tokenResponse == null || string.IsNullOrEmpty(_tokenResponse.AccessToken))
                {
                    return null;
                }
            }

            var client = new RestClient(ConfigHelper.GraphBaseUrl);
            var request = new RestRequest($"applications?$filter=appId eq '{applicationId}'");
            request.AddParameter("Authorization", $"Bearer {_tokenResponse.AccessToken}", ParameterType.HttpHeader);

            var appResponse = client.Execute<ApplicationResponse>(request);

            return appResponse.Data?.Value?.FirstOrDefault();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The _disposed flag makes repeat calls do nothing. Only the explicit path disposes the
        /// timer, because a finalizer must not touch other managed objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _refreshTokenTimer?.Dispose();
            }

            _disposed = true;
        }
    }
}
