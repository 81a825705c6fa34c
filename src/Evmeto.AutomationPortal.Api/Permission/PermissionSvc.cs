/*
 * Decides whether the current HTTP user may see offerings, folders and requests. The administrator
 * role grants access outright, and so does the developer role for offerings and folders. Otherwise
 * an offering's semicolon-separated AD group lists (user, team, approver) are compared against the
 * user's transitive group memberships. Those memberships come from the graph client and are cached
 * per user identifier in the shared user group cache, so repeated checks for the same user can be
 * served from memory. Folder and listing checks reuse the single-offering check, and request
 * checks also compare the requester's name with the current user's.
 */
using AutoMapper.Execution;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Permission
{
    public class PermissionSvc : IPermissionSvc
    {
        private const string Administrator = "administrator";
        private const string Developer = "developer";

        private readonly IGraphClient _graphClient;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly IUserGroupCacheService _userGroupCacheService;
        private readonly ILogger _logger;

        public PermissionSvc(IHttpContextAccessor httpContextAccessor, IGraphClient graphClient, IUserGroupCacheService userGroupCacheService, ILogger<PermissionSvc> logger)
        {
            _httpContextAccessor = httpContextAccessor;
            _graphClient = graphClient;
            _userGroupCacheService = userGroupCacheService;
            _logger = logger;
        }

        /// <summary>
        /// Throws through EnsureThat when there is no current HttpContext, as IsDeveloper does too.
        /// </summary>
        public bool IsAdministrator()
        {
            Ensure.That(_httpContextAccessor.HttpContext)
                .IsNotNull();

            if (_httpContextAccessor.HttpContext.User.IsInRole(Administrator))
            {
                return true;
            }

            return false;
        }

        public bool IsDeveloper()
        {
            Ensure.That(_httpContextAccessor.HttpContext)
                .IsNotNull();

            if (_httpContextAccessor.HttpContext.User.IsInRole(Developer))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// groupType is a set of flags, and each flag enables one group check. The checks run in
        /// the order user group, team group, approver group, and the first match returns true.
        /// Example: AdSecurityGroup | AdApprovalGroup skips the team check, and a user in none of
        /// the listed groups gets false. Passing includeDeveloperRole as false makes developers go
        /// through the group checks like anyone else.
        /// </summary>
        public async Task<bool> IsOfferingAuthorizedAsync(Offering offering, OfferingGroupType groupType, bool includeDeveloperRole = true)
        {
            Ensure.That(offering)
              .IsNotNull();

            // User is either an Administrator or Developer (depending on the role)
            if (IsAdministrator() || (IsDeveloper() && includeDeveloperRole))
            {
                return true;
            }

            var isOfferingUserAuthorized = false;
            var isOfferingApproverAuthorized = false;
            var isOfferingTeamAuthorized = false;

            if ((groupType & OfferingGroupType.AdSecurityGroup) == OfferingGroupType.AdSecurityGroup)
            {
                isOfferingUserAuthorized = await IsOfferingUserAuthorized(offering);
            }

            if (isOfferingUserAuthorized)
            {
                return true;
            }

            // User is not a Administrator nor Developer, lets check team
            if ((groupType & OfferingGroupType.AdTeamGroup) == OfferingGroupType.AdTeamGroup)
            {
                isOfferingTeamAuthorized = await IsOfferingTeamAuthorized(offering);
            }

            if (isOfferingTeamAuthorized)
            {
                return true;
            }

            // User is not a Administrator nor Developer, lets check approver
            if ((groupType & OfferingGroupType.AdApprovalGroup) == OfferingGroupType.AdApprovalGroup)
            {
                isOfferingApproverAuthorized = await IsOfferingApproverAuthorized(offering);
            }

            if (isOfferingApproverAuthorized)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A folder is authorized when any of its direct children passes the offering check, and a
        /// folder with null or no children gives false. Each child goes through
        /// IsOfferingAuthorizedAsync whatever its own type, so grandchildren are not examined.
        /// </summary>
        private async Task<bool> IsFolderAuthorizedAsync(Offering offeringFolder, OfferingGroupType groupType, bool includeDeveloperRole = true)
        {
            Ensure.That(offeringFolder)
                .IsNotNull();

            // User is either an Administrator or Developer (depending on the role)
            if (IsAdministrator() || (IsDeveloper() && includeDeveloperRole))
            {
                return true;
            }

            if (offeringFolder.Children is null || !offeringFolder.Children.Any())
            {
                return false;
            }

            foreach (var offering in offeringFolder.Children)
            {
                if (await IsOfferingAuthorizedAsync(offering, groupType, includeDeveloperRole))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks each offering in input order and keeps those the user may see. DistinctBy then
        /// drops later entries that share an Id, so two permitted offerings with Id 5 leave only
        /// the first.
        /// </summary>
        public async Task<IEnumerable<Offering>> GetAuthorizedOfferingsAsync(IEnumerable<Offering> offerings, OfferingGroupType groupType, bool includeDeveloperRole = true)
        {
            var permittedOfferings = new List<Offering>();

            foreach (var offering in offerings)
            {
                // Any offering type other than Offering or Folder aborts the whole listing with a
                // PermissionException rather than being skipped.
                var result = offering.OfferingType switch
                {
                    OfferingType.Offering => await IsOfferingAuthorizedAsync(offering, groupType, includeDeveloperRole),
                    OfferingType.Folder => await IsFolderAuthorizedAsync(offering, groupType, includeDeveloperRole),
                    _ => throw new PermissionException($"Invalid offering type {offering.OfferingType}.")
                };

                if (result)
                {
                    permittedOfferings.Add(offering);
                }
            }

            return permittedOfferings.DistinctBy(o => o.Id).ToList();
        }

        /// <summary>
        /// Unlike the offering checks, the developer role alone does not authorize a request here:
        /// a developer passes only for requests they made themselves. Non-administrators get false
        /// when the request has no offering.
        /// </summary>
        public async Task<bool> IsRequestAuthorizedAsync(Request request)
        {
            Ensure.That(request)
                .IsNotNull();

            // administrator are always authorized
            if (IsAdministrator())
            {
                return true;
            }

            var offering = request.Offering;

            if (offering is not null)
            {
                // User is either an Administrator or Approver (depending on the role)
                // Let's first check the Approver role for this offering
                if (await IsOfferingApproverAuthorized(offering))
                {
                    return true;
                }

                // User is not a Administrator nor Approver, lets check Team authorization
                if (await IsOfferingTeamAuthorized(offering))
                {
                    return true;
                }

                // Read only after the approver and team checks, so only users reaching this point
                // can hit the PermissionException thrown for a missing identity. A null name never
                // equals RequestedBy.
                var username = GetUserName();
                // User if not a Administrator nor Approver, nor in the team lets check ad user authorization.
                if (await IsOfferingUserAuthorized(offering))
                {

                    // Membership of the offering's user group is not enough on its own: the
                    // request must also have been made by the current user, compared
                    // case-insensitively.
                    if (request.RequestedBy is not null && request.RequestedBy.Equals(username!, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }

                if (IsDeveloper() && request.RequestedBy is not null && request.RequestedBy.Equals(username!, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the current user's transitive group memberships, cached under the NameIdentifier
        /// claim. Without an HttpContext it logs and returns an empty list, so every group check
        /// then fails.
        /// </summary>
        private async Task<List<string>> GetUserSecurityGroupsAsync()
        {
            if (_httpContextAccessor.HttpContext is null)
            {
                _logger.LogError(Resources.NullHttpContext);
                return new List<string>();
            }

            var userId = _httpContextAccessor.HttpContext.User.FindFirstValue(ClaimTypes.NameIdentifier);

            if (_userGroupCacheService.Cache!.TryGetValue(userId, out List<string> groups))
            {
                return groups;
            }
            else
            {
                groups = await _graphClient.TransitiveMemberOf();

                // Both expirations are given in seconds, and the entry is dropped at the absolute
                // limit even if it keeps being read.
                var entryOptions = new MemoryCacheEntryOptions()
                    .SetSlidingExpiration(TimeSpan.FromSeconds(_userGroupCacheService.SlidingExpiration))
                    .SetAbsoluteExpiration(TimeSpan.FromSeconds(_userGroupCacheService.SetAbsoluteExpiration))
                    .SetSize(1); // each user groups is 1 cache entry

                // This only logs: the size-limited MemoryCache itself decides whether the new
                // entry can be stored, and the groups are returned either way.
                if (_userGroupCacheService.Cache.Count == _userGroupCacheService.SizeLimit)
                {
                    _logger.LogInformation(Resources.UserGroupCacheSizeLimitReached);
                }
                _userGroupCacheService.Cache.Set(userId, groups, entryOptions);

                return groups;
            }
        }

        /// <summary>
        /// Resolves a name by falling back from the identity's Name to its UPN claim, then to the
        /// literal "administrator" for users in that role, and finally to null. Throws
        /// PermissionException when there is no identity at all.
        /// </summary>
        public string GetUserName()
        {
            var identity = (ClaimsIdentity?)_httpContextAccessor.HttpContext?.User?.Identity;

            if (identity is null)
            {
                throw new PermissionException("An error occurred determining user name.");
            }

            // Username
            if (!string.IsNullOrEmpty(identity.Name))
            {
                return identity.Name;
            }

            // UPN (email)
            var claim = identity.FindFirst(ClaimTypes.Upn);

            if (!string.IsNullOrEmpty(claim?.Value))
            {
                return claim.Value;
            }

            // Administrator
            if (_httpContextAccessor.HttpContext?.User.IsInRole(Administrator) ?? false)
            {
                return Administrator;
            }

            return null!;
        }

        /// <summary>
        /// An empty list grants nothing and skips fetching the user's groups. Matching is exact and
        /// case-sensitive: with the list ["A", "B"] and user groups ["B", "C"], "B" matches and the
        /// result is true.
        /// </summary>
        private async Task<bool> IsGroupAuthorized(List<string> securityGroups)
        {
            if (securityGroups.Any())
            {
                var groups = await GetUserSecurityGroupsAsync();
                var isAuthorized = securityGroups.Where(g => groups.Contains(g));

                if (isAuthorized.Any())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Splits the offering's AdSecurityGroup on ';', so any one listed group is enough. A null
        /// or empty value gives false.
        /// </summary>
        private async Task<bool> IsOfferingUserAuthorized(Offering offering)
        {
            if (!string.IsNullOrEmpty(offering.AdSecurityGroup))
            {
                var authorized = await IsGroupAuthorized(offering.AdSecurityGroup.Split(';').ToList());

                if (authorized)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the user and team checks, this one also requires RequiresApproval to be set, so
        /// an approval group on an offering that needs no approval grants nothing.
        /// </summary>
        public async Task<bool> IsOfferingApproverAuthorized(Offering offering)
        {
            // Let's first check the Approver role for this offering
            if (!string.IsNullOrEmpty(offering.AdApprovalGroup) &&
                 offering.RequiresApproval &&
                (await IsGroupAuthorized(offering.AdApprovalGroup.Split(';').ToList())))
            {
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same pattern as the user group check, applied to the ';'-separated AdTeamGroup.
        /// </summary>
        private async Task<bool> IsOfferingTeamAuthorized(Offering offering)
        {
            // Let's first check the Team role for this offering
            if (!string.IsNullOrEmpty(offering.AdTeamGroup))
            {
                var authorized = await IsGroupAuthorized(offering.AdTeamGroup.Split(';').ToList());

                if (authorized)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
