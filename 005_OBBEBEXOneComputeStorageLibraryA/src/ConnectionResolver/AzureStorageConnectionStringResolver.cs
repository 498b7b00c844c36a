/*
 * Chooses how a storage connection string is produced. By default it defers to the base resolver.
 * Once SetStorageAccountNameAndAccessKey has been called, it instead builds an HTTPS
 * core.windows.net connection string from the stored account name and key. That setter must
 * therefore run before ResolveStorageConnectionString for the key-based string to be returned.
 */
using OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver;
using System;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.ConnectionResolver
{
    public class AzureStorageConnectionStringResolver : StorageConnectionStringResolver
    {
        private AzureStorageAuthenticationMechanism StorageAuthenticationMechanism { get; set; } = AzureStorageAuthenticationMechanism.EnvironmentVariable;

        private string StorageAccountName { get; set; }

        private string StorageAccountAccessKey { get; set; }

        /// <summary>
        /// Switches this instance to the key-based mode, and no call switches it back to the base
        /// resolver.
        /// </summary>
        public void SetStorageAccountNameAndAccessKey(string storageAccountName, string storageAccessKey)
        {
            this.StorageAuthenticationMechanism = AzureStorageAuthenticationMechanism.AzureStorageAccessKey;
            this.StorageAccountName = storageAccountName;
            this.StorageAccountAccessKey = storageAccessKey;
        }

        public override string ResolveStorageConnectionString()
        {
            return this.StorageAuthenticationMechanism switch
            {
                AzureStorageAuthenticationMechanism.AzureStorageAccessKey => this.BuildStringWithAzureStorageAccessKey(),
                AzureStorageAuthenticationMechanism.EnvironmentVariable => base.ResolveStorageConnectionString(),
                _ => throw new Exception("Unable to determine which authentication mechanism to use to determine connection string."),
            };
        }

        private string BuildStringWithAzureStorageAccessKey()
        {
            // Values are inserted as given, so a null name or key yields an empty segment such as
            // "AccountName=;".
            return $"DefaultEndpointsProtocol=https;AccountName={StorageAccountName};AccountKey={StorageAccountAccessKey};EndpointSuffix=core.windows.net";
        }

        private enum AzureStorageAuthenticationMechanism
        {
            AzureStorageAccessKey = 0,
            EnvironmentVariable = 2
        }
    }
}
