/*
 * Gathers table names as compile-time string constants so callers share one spelling for each
 * table.
 */
namespace OBBEBEX.One.Compute.StorageLibrary.Table
{
    public static class TableConstants
    {
        /// <summary>
        /// Unlike the lowercase names below, this and the job status table name use mixed case.
        /// </summary>
        public const string TaskStatusInfoTable = "WorkItemStatus";
        public const string JobStatusInfoTable = "JobStatus";
        public const string WorkItemsTable = "workitems";
        public const string WorkItemResultsTable = "workitemresults";
        public const string JobPropertiesTable = "jobproperties";
        public const string WorkItemPropertiesTable = "workitemproperties";
        public const string WorkToScheduleTable = "worktoschedule";
        public const string MessagesTable = "messages";
    }
}
