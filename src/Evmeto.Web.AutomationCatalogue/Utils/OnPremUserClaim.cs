/*
 * Resolves the role and permissions of a Windows-authenticated user from configured
 * semicolon-separated lists of group names, using the principal's IsInRole. The constructor
 * rejects any null list. It then sets Role once, checking the administrator, dev, dashboard and
 * operator lists in that order. Offering checks first consult names already confirmed in Groups.
 * They then fall back to IsInRole through CheckForAuthorization, which records the name that
 * matched. Wiki checks always call IsInRole. Group search is handed to WindowsAdHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using Evmeto.Web.AutomationCatalogue.Helpers;
using Evmeto.Web.AutomationCatalogue.Models;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class OnPremUserClaim : UserClaim
    {
        public OnPremUserClaim(IPrincipal user, string userGroups, string administratorGroups, string dashboardUserGroups, string devUserGroups)
            : base(user)
        {
            if (userGroups == null) throw new ArgumentNullException("userGroups");
            if (administratorGroups == null) throw new ArgumentNullException("administratorGroups");
            if (dashboardUserGroups == null) throw new ArgumentNullException("dashboardUserGroups");
            if (devUserGroups == null) throw new ArgumentNullException("devUserGroups");

            Initialize(userGroups, administratorGroups, dashboardUserGroups, devUserGroups);
        }

        private void Initialize(string userGroups, string administratorGroups, string dashboardUserGroups, string devUserGroups)
        {
            // The first match wins and returns, so a user listed as both administrator and
            // operator gets Administrator. If no list matches, Role is not assigned here.
            if (administratorGroups
            .Split(';')
            .Any(group => User.IsInRole(group.Trim())))
            {
                Role = UserRole.Administrator;
                return;
            }

            if (devUserGroups
                .Split(';')
                .Any(group => User.IsInRole(group.Trim())))
            {
                Role = UserRole.Dev;
                return;
            }

            if (dashboardUserGroups
                .Split(';')
                .Any(group => User.IsInRole(group.Trim())))
            {
                Role = UserRole.DashboardOperator;
                return;
            }

            if (userGroups
                .Split(';')
                .Any(group => User.IsInRole(group.Trim())))
            {
                Role = UserRole.Operator;
            }

        }

        public override bool IsOfferingUserAuthorized(Offering offering)
        {
            if (offering == null) throw new ArgumentNullException("offering");
            // Groups holds names that an earlier call proved through IsInRole, which spares
            // another role lookup. If Groups is null or holds none of these names, the check falls
            // through to IsInRole.
            if (Groups != null && offering.AdSecurityGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim())))
            {
                return true;
            }

            return CheckForAuthorization(offering.AdSecurityGroup.Split(';'));
        }

        public override bool IsOfferingTeamAuthorized(Offering offering)
        {
            if (offering == null) throw new ArgumentNullException("offering");
            // An empty team group denies access before either lookup.
            if (string.IsNullOrEmpty(offering.AdTeamGroup))
            {
                return false;
            }

            if (Groups != null && offering.AdTeamGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim())))
            {
                return true;
            }

            return CheckForAuthorization(offering.AdTeamGroup.Split(';'));
        }

        public override bool IsOfferingApprover(Offering offering)
        {
            if (offering == null) throw new ArgumentNullException("offering");
            if (Groups != null && offering.AdApprovalGroup.Split(';').Any(group => Groups.ContainsKey(group.Trim())))
            {
                return true;
            }

            return CheckForAuthorization(offering.AdApprovalGroup.Split(';'));
        }

        public override bool IsWikiItemAuthorized(WikiItem wikiItem)
        {
            if (wikiItem == null) throw new ArgumentNullException("wikiItem");
            bool parentAuthorized = true;
            if (wikiItem.ItemParent != null)
            {
                var parent = wikiItem.ItemParent;
                do
                {
                    // Uses IsInRole directly and ignores Groups. It stops at the first ancestor
                    // the user is not in, so the item and every ancestor must each grant access.
                    parentAuthorized = parent.AdSecurityGroup.Split(';').Any(group => 
                        User.IsInRole(group.Trim()));
                    if (!parentAuthorized) break;
                    parent = parent.ItemParent;
                } while (parent != null);
            }

            return wikiItem.AdSecurityGroup.Split(';')
                .Any(group => User.IsInRole(group.Trim()))
                && parentAuthorized;
        }

        public override IList<string> GetGroupsForOrganization(string nameFilter)
        {
            return WindowsAdHelper.GetAllGroups(nameFilter);
        }

        public override string GetUserId()
        {
            // Returns the Windows account name, unlike AzureUserClaim, which prefers an email
            // claim.
            return User.Identity.Name;
        }

        private bool CheckForAuthorization(string[] groups)
        {
            // Example: for groups ["Ops", " Dev"] and a user in Dev only, "Dev" is stored trimmed
            // in Groups with a null value, since no Group object exists, and true is returned at
            // that first hit.
            foreach (var group in groups)
            {
                if (User.IsInRole(group.Trim()))
                {
                    //There is a small workaround to use both On prem and Azure AD authentication on the same portal
                    if (Groups == null)
                    {
                        Groups = new Dictionary<string, Group>();
                    }
                    Groups.Add(group.Trim(), null);
                    return true;
                }
            }

            return false;
        }
    }
}
