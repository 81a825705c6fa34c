// Stand-in for Microsoft.SqlServer.Management.AlwaysEncrypted.AzureKeyVaultProvider (not served here): the Always
// Encrypted key store provider whose column master keys live in Azure Key Vault. It wraps and unwraps column
// encryption keys with the vault key named by the master key path, through the served Key Vault client.
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Microsoft.Azure.KeyVault;

namespace Microsoft.SqlServer.Management.AlwaysEncrypted.AzureKeyVaultProvider
{
    public class SqlColumnEncryptionAzureKeyVaultProvider : SqlColumnEncryptionKeyStoreProvider
    {
        public const string ProviderName = "AZURE_KEY_VAULT";

        private const string Algorithm = "RSA-OAEP";

        private readonly KeyVaultClient _client;

        public SqlColumnEncryptionAzureKeyVaultProvider(KeyVaultClient.AuthenticationCallback authenticationCallback)
        {
            _client = new KeyVaultClient(authenticationCallback ?? throw new ArgumentNullException(nameof(authenticationCallback)));
        }

        public override byte[] DecryptColumnEncryptionKey(string masterKeyPath, string encryptionAlgorithm, byte[] encryptedColumnEncryptionKey) =>
            Task.Run(() => _client.UnwrapKeyAsync(masterKeyPath, Algorithm, encryptedColumnEncryptionKey)).Result.Result;

        public override byte[] EncryptColumnEncryptionKey(string masterKeyPath, string encryptionAlgorithm, byte[] columnEncryptionKey) =>
            Task.Run(() => _client.WrapKeyAsync(masterKeyPath, Algorithm, columnEncryptionKey)).Result.Result;
    }
}
