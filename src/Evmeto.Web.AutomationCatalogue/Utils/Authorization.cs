using System.Collections.Generic;
using System.Security.Principal;
using Evmeto.Web.AutomationCatalogue.Models;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    /// <summary>The portal roles, highest first: a user holds the highest one any of their groups or app roles gives.</summary>
    public enum UserRole
    {
        Administrator,
        Dev,
        DashboardOperator,
        Operator,
    }

    /// <summary>What the signed-in user may do.</summary>
    public interface IUserClaim
    {
        IPrincipal User { get; }

        UserRole? Role { get; }

        /// <summary>Any portal role at all.</summary>
        bool IsAuthorized();

        bool IsAdmin();

        bool IsDevAuthorized();

        /// <summary>The dashboard is for dashboard operators and the roles above them.</summary>
        bool IsDashboardAuthorized();

        bool IsOfferingUserAuthorized(Offering offering);

        bool IsOfferingTeamAuthorized(Offering offering);

        bool IsOfferingApprover(Offering offering);

        bool IsWikiItemAuthorized(WikiItem wikiItem);

        IList<string> GetGroupsForOrganization(string nameFilter);

        string GetUserId();
    }

    public abstract class UserClaim : IUserClaim
    {
        protected UserClaim(IPrincipal user)
        {
            User = user;
        }

        public IPrincipal User { get; }

        public UserRole? Role { get; protected set; }

        /// <summary>The user's groups by name, as far as they have been looked up.</summary>
        protected Dictionary<string, Group> Groups { get; set; }

        public bool IsAuthorized() => Role.HasValue;

        public bool IsAdmin() => Role == UserRole.Administrator;

        public bool IsDevAuthorized() => Role == UserRole.Dev;

        public bool IsDashboardAuthorized() => Role.HasValue && Role.Value <= UserRole.DashboardOperator;

        public abstract bool IsOfferingUserAuthorized(Offering offering);

        public abstract bool IsOfferingTeamAuthorized(Offering offering);

        public abstract bool IsOfferingApprover(Offering offering);

        public abstract bool IsWikiItemAuthorized(WikiItem wikiItem);

        public abstract IList<string> GetGroupsForOrganization(string nameFilter);

        public abstract string GetUserId();
    }

    /// <summary>Makes the claims of a request's user.</summary>
    public interface IAuthorizationHelper
    {
        /// <summary>Builds the user's claims afresh.</summary>
        IUserClaim CreateClaims(IPrincipal user);

        /// <summary>The user's claims, built once per request.</summary>
        IUserClaim GetClaims(IPrincipal user);
    }

    public abstract class AuthorizationHelper : IAuthorizationHelper
    {
        private const string ClaimsKey = "Evmeto.UserClaims";

        public abstract IUserClaim CreateClaims(IPrincipal user);

        public IUserClaim GetClaims(IPrincipal user)
        {
            var items = System.Web.HttpContext.Current?.Items;
            if (items?[ClaimsKey] is IUserClaim claims && ReferenceEquals(claims.User, user))
            {
                return claims;
            }
            claims = CreateClaims(user);
            if (items != null)
            {
                items[ClaimsKey] = claims;
            }
            return claims;
        }
    }

    /// <summary>On-premises installs: roles come from the Windows groups named in the portal settings.</summary>
    public class OnPremAuthorizationHelper : AuthorizationHelper
    {
        private readonly string _userGroups;
        private readonly string _administratorGroups;
        private readonly string _dashboardUserGroups;
        private readonly string _devUserGroups;

        public OnPremAuthorizationHelper(string userGroups, string administratorGroups, string dashboardUserGroups, string devUserGroups)
        {
            _userGroups = userGroups ?? string.Empty;
            _administratorGroups = administratorGroups ?? string.Empty;
            _dashboardUserGroups = dashboardUserGroups ?? string.Empty;
            _devUserGroups = devUserGroups ?? string.Empty;
        }

        public override IUserClaim CreateClaims(IPrincipal user) =>
            new OnPremUserClaim(user, _userGroups, _administratorGroups, _dashboardUserGroups, _devUserGroups);
    }

    /// <summary>Azure installs: roles and groups come from Microsoft Graph.</summary>
    public class AzureAuthorizationHelper : AuthorizationHelper
    {
        private readonly GraphHelper _graphHelper;

        public AzureAuthorizationHelper(GraphHelper graphHelper)
        {
            _graphHelper = graphHelper;
        }

        public override IUserClaim CreateClaims(IPrincipal user) => new AzureUserClaim(user, _graphHelper);
    }
}
