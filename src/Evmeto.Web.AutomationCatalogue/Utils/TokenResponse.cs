/*
 * Token endpoint reply, mapped from its access_token and expires_in JSON fields into typed
 * properties.
 */
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class TokenResponse
    {
        [DeserializeAs(Name = "access_token")]
        public string AccessToken { get; set; }

        [DeserializeAs(Name = "expires_in")]
        public int ExpiresIn { get; set; }
    }
}
