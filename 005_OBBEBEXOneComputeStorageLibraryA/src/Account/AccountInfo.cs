using System;
using System.Runtime.Serialization;
using Azure.Data.Tables;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.Account
{
    /// <summary>
    ///     The list of configuration properties for the Storage/Service application.
    /// </summary>
    [Serializable]
    [DataContract]
    public class AccountInfo
    {
        private readonly bool useEmulator;

        /// <summary>
        /// Only this constructor selects the development storage emulator; the account fields are
        /// left null.
        /// </summary>
        public AccountInfo()
        {
            this.useEmulator = true;
        }

        /// <summary>
        ///     Determines the configuration of an Azure Tables storage application.
        /// </summary>
        /// <param name="connectionString">The connection string to an Azure Storage account.</param>
        public AccountInfo(string connectionString)
        {
            // The client parses connectionString, so a malformed string throws before any field is
            // set.
            var tsc = new TableServiceClient(connectionString);
            this.ConnectionString = connectionString;
            this.AccountName = tsc.AccountName;

            string[] parts = connectionString.Split(';');

            foreach (string part in parts)
            {
                // The key value keeps any '=' padding, because only the "AccountKey=" prefix is
                // removed; when no key part exists, AccountKey stays null.
                if (part.StartsWith("AccountKey=", StringComparison.OrdinalIgnoreCase))
                {
                    this.AccountKey = part.Substring("AccountKey=".Length);
                    return;
                }
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="AccountInfo" /> class.
        /// </summary>
        /// <param name="accountName">Name of the account.</param>
        /// <param name="accountKey">The account key.</param>
        public AccountInfo(string accountName, string accountKey)
        {
            this.AccountName = accountName;
            this.AccountKey = accountKey;
            this.ConnectionString = $"DefaultEndpointsProtocol=https;AccountName={accountName};AccountKey={accountKey};EndpointSuffix=core.windows.net";
        }

        /// <summary>
        ///     Gets the connection string.
        /// </summary>
        /// <value>The connection string.</value>
        [DataMember]
        public string ConnectionString { get; }

        /// <summary>
        ///     Gets the name of the account.
        /// </summary>
        /// <value>The name of the account.</value>
        [DataMember]
        public string AccountName { get; }

        /// <summary>
        ///     Gets the account key.
        /// </summary>
        /// <value>The account key.</value>
        [DataMember]
        public string AccountKey { get; }

        /// <summary>
        /// A client built from a URI alone carries no other credential, so any authorization must
        /// come from the URI itself, such as a SAS token.
        /// </summary>
        public static TableClient GetTableClient(Uri uri)
        {
            return new TableClient(uri, GetTableClientOptions());
        }

        public TableServiceClient GetTableServiceClient()
        {
            // The emulator client ignores the custom retry settings and service version.
            return this.useEmulator
                ? new TableServiceClient("UseDevelopmentStorage=true")
                : new TableServiceClient(this.ConnectionString, GetTableClientOptions());
        }

        private static TableClientOptions GetTableClientOptions()
        {
            // The pinned service version keeps request behaviour independent of the library
            // default; retries back off exponentially from the base delay, so with defaults they
            // start at 500 ms.
            return new TableClientOptions(TableClientOptions.ServiceVersion.V2020_12_06)
            {
                Retry =
                {
                    Mode = global::Azure.Core.RetryMode.Exponential,
                    Delay = TimeSpan.FromMilliseconds(StorageLibrary.Azure.Constants.DefaultRetryInterval),
                    MaxRetries = StorageLibrary.Azure.Constants.DefaultRetryCount
                }
            };
        }
    }
}
