namespace OBBEBEX.One.Compute.StorageLibrary.Azure
{
    /// <summary>
    ///     A list of constants that can be used in the library.
    /// </summary>
    public static class Constants
    {
        public const int KB = 1024;
        /// <summary>
        /// 48 × 1024 = 49152 bytes.
        /// </summary>
        public const int MaxQueueMessageSize = 49152; // 48 KB

        /// <summary>
        ///     Default value of maximum number of simultaneous working threads.
        /// </summary>
        public const int DefaultQueueConnectionLimit = 20;

        /// <summary>
        ///     Maximum number of rows easily saved in a Table operation batch.
        /// </summary>
        public const int MaxTableSaveBatchSize = 100; // 4 MB total size limitation, therefore we could have as many as 100 of our chosen rows.

        /// <summary>
        ///     Azure Blob Storage container for Service Configuration.
        /// </summary>
        public const string ServiceConfigurationTable = "ServiceConfigurations";

        /// <summary>
        ///     The default progress log interval when submitting jobs using the Execution Service.
        /// </summary>
        public const int DefaultExecutionWorkerProgressLogInterval = 15;

        /// <summary>
        ///     The default task monitoring interval for the WorkerHost.
        /// </summary>
        public const int DefaultTaskMonitoringInterval = 10;

        /// <summary>
        ///     The default task scheduling interval between scans of incomplete dynamic jobs in the WorkerHost.
        /// </summary>
        public const int DefaultTaskSchedulingInterval = 10;

        /// <summary>
        ///     The maximum concurrent jobs per scheduler. If this changes the SchedulerConfiguration.MaxJobs default needs update.
        /// </summary>
        public const int DefaultMaxConcurrentJobsPerScheduler = 10;

        /// <summary>
        ///     The default job progress logging interval (in milliseconds) when updating progress per 5 seconds.
        /// </summary>
        public const int JobProgressTimeInterval = 5 * 1000;

        /// <summary>
        ///     The default work-timeout in hours.
        /// </summary>
        public const int DefaultWorkTimeout = 24;

        /// <summary>
        ///     The maximum retry count when trying to process work.
        /// </summary>
        /// <remarks>20 is the maximum retry count for Azure Tables.</remarks>
        public const int DefaultRetryCount = 20;

        /// <summary>
        /// The default interval between retries in milliseconds (which will exponentially increment).
        /// </summary>
        public const int DefaultRetryInterval = 500;

        /// <summary>
        ///     The message marked for any missing job or work items
        /// </summary>
        public const string JobPendingStatusMessage = "Pending";
    }
}
