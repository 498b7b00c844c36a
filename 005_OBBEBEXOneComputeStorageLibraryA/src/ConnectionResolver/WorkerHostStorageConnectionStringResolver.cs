/*
 * Resolves a worker host's storage connection string by preferring an override parsed from
 * command-line arguments and falling back to the base resolver.
 */
using OBBEBEX.One.Compute.StorageLibrary.ConnectionResolver;
using OBBEBEX.One.Compute.StorageLibrary.Settings;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.ConnectionResolver
{
    public class WorkerHostStorageConnectionStringResolver : StorageConnectionStringResolver
    {
        private readonly string[] cmdLineArgs;

        public WorkerHostStorageConnectionStringResolver(string[] cmdLineArgs)
        {
            this.cmdLineArgs = cmdLineArgs;
        }

        public override string ResolveStorageConnectionString()
        {
            string storageConnectionString = string.Empty;

            if (this.cmdLineArgs != null && this.cmdLineArgs.Length > 0)
            {
                storageConnectionString = SettingsHelper.FromCommandLine<FlowModelWorkerSettings>(this.cmdLineArgs)?.OverrideEnvironmentDefaultStorageConnectionString ?? string.Empty;
            }

            // The base resolver decides whenever the string is still empty: null or no arguments,
            // a null settings result, or an empty override.
            if (string.IsNullOrEmpty(storageConnectionString))
            {
                storageConnectionString = base.ResolveStorageConnectionString();
            }

            return storageConnectionString;
        }
    }
}
