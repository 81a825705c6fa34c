/*
 * An application registration read from JSON. AzureUserClaim looks up its AppRoles by display name
 * to find the Id of each role.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class Application
    {
        [DeserializeAs(Name = "id")]
        public string Id { get; set; }

        [DeserializeAs(Name = "appId")]
        public string AppId { get; set; }

        [DeserializeAs(Name = "displayName")]
        public string DisplayName { get; set; }

        [DeserializeAs(Name = "appRoles")]
        public List<ApplicationRole> AppRoles { get; internal set; }
    }
}
