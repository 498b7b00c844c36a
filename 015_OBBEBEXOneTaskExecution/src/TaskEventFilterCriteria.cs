namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Used to indicate event filter criteria used by an ITaskEch
    /// </summary>
    public enum TaskEventFilterCriteria
    {
        /// <summary>
        /// All events are reported to the ITaskEventEch
        /// </summary>
        PassAllEvents = 0,

        /// <summary>
        /// Only events from the root task are reported to the ITaskEventEch.
        /// </summary>
        PassRootTaskEvents,
    }
}
