/*
 * Resolves the role and group-based permissions of a user signed in through Azure, by asking
 * GraphHelper. Construction at once fetches the application registration and the user's app role
 * assignments to set Role. It fails with AzureActiveDirectoryException when no application comes
 * back. LoadGroups fetches group memberships only on the first permission check, then caches them
 * in Groups, keyed by display name, for the object's lifetime. Each permission check splits a
 * semicolon-separated group list from an offering or wiki item, and passes if any trimmed name is
 * a cached group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using Evmeto.Web.AutomationCatalogue.Helpers;
using Evmeto.Web.AutomationCatalogue.Models;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class AzureUserClaim : UserClaim
    {
        private readonly GraphHelper _graphHelper;

        public AzureUserClaim(IPrincipal user, GraphHelper graphHelper)
            : base(user)
        {
            _graphHelper = graphHelper;
            // Runs inside the constructor, so a failed application lookup makes the claim object
            // impossible to construct instead of leaving Role unresolved.
            Initialize();
        }

        private void Initialize()
        {
            Application application = _graphHelper.GetApplication();
            if (application != null)
            {
                List<AppRole> appRoles = _graphHelper.GetAppRoles(User);
                Role = GetUserRole(application, appRoles);
            }
            else
            {
                throw new AzureActiveDirectoryException("Failed to retrieve Azure Application.");
            }
        }

        public override bool IsOfferingUserAuthorized(Offering offering)
        {
            if (offering == null) throw new ArgumentNullException("offering");
            LoadGroups();
            // Example: AdSecurityGroup "Ops; Dev" passes for a user in Dev, because each name is
            // trimmed before the lookup. The lookup is an exact, case-sensitive match on display
            // name.
            return offering.AdSecurityGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim()));
        }

        public override bool IsOfferingTeamAuthorized(Offering offering)
        {
            if (offering == null) throw new ArgumentNullException("offering");
            // An empty team group denies access before any Graph call for groups is made.
            if (string.IsNullOrEmpty(offering.AdTeamGroup))
            {
                return false;
            }

            LoadGroups();
            return offering.AdTeamGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim()));
        }

        public override bool IsOfferingApprover(Offering offering)
        {
            if (offering == null) throw new ArgumentNullException("offering");
            LoadGroups();
            return offering.AdApprovalGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim()));
        }

        public override bool IsWikiItemAuthorized(WikiItem wikiItem)
        {
            if (wikiItem == null) throw new ArgumentNullException("wikiItem");
            LoadGroups();
            // Starts as true, so an item with no parent depends on its own groups alone.
            bool parentAuthorized = true;
            if (wikiItem.ItemParent != null)
            {
                var parent = wikiItem.ItemParent;
                // Walks up the ancestor chain and stops at the first ancestor the user is not in.
                // Example: a user only in Ops, reading an item granted to Ops under a parent
                // granted to Admins, is denied.
                do
                {
                    parentAuthorized = parent.AdSecurityGroup.Split(';').Any(group =>
                        Groups.ContainsKey(group.Trim()));
                    if (!parentAuthorized) break;
                    parent = parent.ItemParent;
                } while (parent != null);
            }

            return wikiItem.AdSecurityGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim()))
                   && parentAuthorized;
        }

        public override IList<string> GetGroupsForOrganization(string nameFilter)
        {
            return _graphHelper.GetGroupsForOrganization(nameFilter)
                    .Select(group => group.DisplayName)
                    .ToList();
        }

        public override string GetUserId()
        {
            // Identity must be a ClaimsIdentity, or this cast throws InvalidCastException.
            var userIdentity = (ClaimsIdentity)User.Identity;
            var externalUserClaim =
                userIdentity.FindFirst("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress");
            // Prefers the email address claim and falls back to the identity name when that claim
            // is absent.
            if (externalUserClaim == null)
            {
                return userIdentity.Name;
            }

            return externalUserClaim.Value;
        }

        private void LoadGroups()
        {
            if (Groups == null)
            {
                List<Group> groups = _graphHelper.GetGroupsForUser(User);
                Groups = new Dictionary<string, Group>();
                // When display names repeat, the first group returned is kept, so Add never sees a
                // repeated key.
                foreach (var group in groups.Where(group => !Groups.ContainsKey(group.DisplayName)))
                {
                    Groups.Add(group.DisplayName, group);
                }
            }
        }

        private static UserRole? GetUserRole(Application application, List<AppRole> appRoles)
        {
            // Finds each role's Id by exact display name. If any one of the four is missing,
            // GetUserRole returns null whatever roles the user holds.
            string operatorId = application.AppRoles.FirstOrDefault(x => x.DisplayName == "operator")?.Id;
            string administratorId = application.AppRoles.FirstOrDefault(x => x.DisplayName == "administrator")?.Id;
            string dashboardOperatorId = application.AppRoles.FirstOrDefault(x => x.DisplayName == "dashboard operator")?.Id;
            string developerId = application.AppRoles.FirstOrDefault(x => x.DisplayName == "developer")?.Id;

            if (operatorId == null || administratorId == null || dashboardOperatorId == null || developerId == null)
            {
                return null;
            }

            // Checked from highest to lowest: a user assigned both developer and operator gets
            // Dev.
            if (appRoles.Any(role => role.AppRoleId == administratorId))
            {
                return UserRole.Administrator;
            }
            if (appRoles.Any(role => role.AppRoleId == developerId))
            {
                return UserRole.Dev;
            }
            if (appRoles.Any(role => role.AppRoleId == dashboardOperatorId))
            {
                return UserRole.DashboardOperator;
            }
            if (appRoles.Any(role => role.AppRoleId == operatorId))
            {
                return UserRole.Operator;
            }

            return null;
        }
    }
}
