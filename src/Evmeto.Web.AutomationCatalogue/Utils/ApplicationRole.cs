/*
 * One role defined on an application registration, read from JSON through DeserializeAs names.
 * AzureUserClaim picks roles by DisplayName, such as "administrator", and compares their Id with
 * each assignment's AppRoleId. That check reads no other field.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class ApplicationRole
    {
        [DeserializeAs(Name = "allowedMemberTypes")]
        public List<string> AllowedMemberTypes { get; internal set; }

        [DeserializeAs(Name = "description")]
        public string Description { get; set; }

        [DeserializeAs(Name = "displayName")]
        public string DisplayName { get; set; }

        [DeserializeAs(Name = "id")]
        public string Id { get; set; }

        [DeserializeAs(Name = "isEnabled")]
        public bool IsEnabled { get; set; }

        [DeserializeAs(Name = "origin")]
        public string Origin { get; set; }

        [DeserializeAs(Name = "value")]
        public string Value { get; set; }
    }
}
