namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Represents an aggregator of progress reports
    /// 
    /// This is general enough to track progress on any item: job, task, source, stream...
    /// </summary>
    public interface IExecutionProgressAggregator
    {
        /// <summary>
        /// Signal a reboot in the computation, in which case progress values may have to be discarded
        /// </summary>        
        void Reset();

        /// <summary>
        /// Update progress and progress message of an item
        /// </summary>
        void UpdateProgress(object item, double progress, string message);

        /// <summary>
        /// Update progress of an item
        /// </summary>
        void UpdateProgress(object item, double progress);

        /// <summary>
        /// Update the status message for an item
        /// </summary>
        void UpdateStatus(object item, string message );

        /// <summary>
        /// Acess the aggregated progress read for an item
        /// </summary>
        double GetProgress(object item);
        
        /// <summary>
        /// Acess the current status message for an item
        /// </summary>
        string GetStatus(object item);

        /// <summary>
        /// Returns the current progress description
        /// </summary>
        string ProgressMessage
        {
            get;
        }

        /// <summary>
        /// Returns the item that was the last updated
        /// </summary>
        object LastUpdatedItem
        {
            get;
        }
    }
} // ns
