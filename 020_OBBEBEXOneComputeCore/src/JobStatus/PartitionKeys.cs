namespace OBBEBEX.One.Compute.Core.JobStatus
{
    /// <summary>
    /// Names of the storage tables that are keyed by job; the table name is the lower-cased member
    /// name.
    /// </summary>
    public enum PartitionKeys
    {
        WorkToSchedule
    }
}
