/*
 * Registers the key store providers that SqlClient uses to unwrap Always Encrypted column keys,
 * one for Azure Key Vault and one for the Windows certificate store, for every SqlConnection in
 * the process. The Key Vault provider receives GetToken as its authentication callback. Whenever
 * it must reach the vault, it calls GetToken with the authority and resource it needs, and
 * GetToken requests an app-only token using the client ID and secret from the AzureAd app
 * settings.
 */
using Microsoft.Azure.KeyVault;
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using Microsoft.SqlServer.Management.AlwaysEncrypted.AzureKeyVaultProvider;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace Evmeto.Web.AutomationCatalogue
{
    public class AlwaysEncryptedConfig
    {
        /// <summary>
        /// Configure Column Encryption Key (CEK) store providers
        /// </summary>
        public static void InitializeAzureKeyVaultProvider()
        {
            SqlColumnEncryptionAzureKeyVaultProvider azureKeyVaultProvider =
               new SqlColumnEncryptionAzureKeyVaultProvider(GetToken);
            SqlColumnEncryptionCertificateStoreProvider sqlColumnEncryptionCertificateStoreProvider =
               new SqlColumnEncryptionCertificateStoreProvider();

            Dictionary<string, SqlColumnEncryptionKeyStoreProvider> providers =
                new Dictionary<string, SqlColumnEncryptionKeyStoreProvider>();
            providers.Add(SqlColumnEncryptionAzureKeyVaultProvider.ProviderName, azureKeyVaultProvider);
            providers.Add("CERTIFICATE_STORE", sqlColumnEncryptionCertificateStoreProvider);
            // SqlClient accepts this registration only once per application domain and throws
            // InvalidOperationException on a second call, so this method must run a single time at
            // startup.
            SqlConnection.RegisterColumnEncryptionKeyStoreProviders(providers);
        }

        /// <summary>
        /// Create the authentication token
        /// </summary>
        /// <param name="authority"></param>
        /// <param name="resource"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        public async static Task<string> GetToken(string authority, string resource, string scope)
        {
            string clientID = ConfigurationManager.AppSettings["AzureAd:ClientId"];
            string clientSecret = ConfigurationManager.AppSettings["AzureAd:ClientSecret"];

            var credential =
                new ClientCredential(
                    clientID,
                    clientSecret);

            var authContext = new AuthenticationContext(authority);
            AuthenticationResult authResult = await authContext.AcquireTokenAsync(resource, credential);

            // A missing result becomes an exception here, so the provider never gets an empty
            // token.
            if (authResult == null)
            {
                throw new System.InvalidOperationException("Failed to obtain the access token");
            }

            return authResult.AccessToken;
        }
    }
}
