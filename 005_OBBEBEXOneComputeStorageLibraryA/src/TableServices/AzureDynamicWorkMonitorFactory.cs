/*
 * Keeps the connection string and gives each Create call a new AzureDynamicWorkMonitor with its
 * own table client and empty task list.
 */
using OBBEBEX.One.Compute.Core.JobStatus;

// ReSharper disable once CheckNamespace
namespace OBBEBEX.One.Compute.StorageLibrary.Azure.TableServices
{
    public class AzureDynamicWorkMonitorFactory : IDynamicWorkMonitorFactory
    {
        private readonly string connectionString;

        public AzureDynamicWorkMonitorFactory(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public IDynamicWorkMonitor Create()
        {
            return new AzureDynamicWorkMonitor(this.connectionString);
        }
    }
}
