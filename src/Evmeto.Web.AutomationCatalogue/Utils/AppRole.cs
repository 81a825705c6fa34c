/*
 * Data shape for one app role assignment read from JSON under RestSharp's DeserializeAs names.
 * AzureUserClaim matches its AppRoleId against ApplicationRole.Id to decide a user's role.
 * PrincipalId and ResourceId parse as Guids.
 */
using System;
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class AppRole
    {
        [DeserializeAs(Name = "id")]
        public string Id { get; set; }

        [DeserializeAs(Name = "principalDisplayName")]
        public string PrincipalDisplayName { get; set; }

        [DeserializeAs(Name = "principalId")]
        public Guid PrincipalId { get; set; }

        [DeserializeAs(Name = "principalType")]
        public string PrincipalType { get; set; }

        [DeserializeAs(Name = "resourceDisplayName")]
        public string ResourceDisplayName { get; set; }

        [DeserializeAs(Name = "resourceId")]
        public Guid ResourceId { get; set; }

        [DeserializeAs(Name = "appRoleId")]
        public string AppRoleId { get; set; }
    }
}
