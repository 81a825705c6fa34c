/*
 * A directory group's Id and DisplayName. DisplayName is the key used for membership checks.
 */
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class Group
    {
        [DeserializeAs(Name = "id")]
        public string Id { get; set; }

        [DeserializeAs(Name = "displayName")]
        public string DisplayName { get; set; }
    }
}
