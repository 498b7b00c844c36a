using System;
using System.Collections.Generic;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Interface exposing Weldetec task execution for job submisiion and monitoring.
    /// The interface shields the client from the Weldetec ITaskExecutionMonitorAndControl interface.
    /// </summary>
    public interface ITaskExecution
    {
        /// <summary>
        /// Queue a job for execution
        /// </summary>
        /// <param name="job">Job to execute</param>
        /// <param name="logEvents">Log all message events</param>
        /// <returns>ID of queued job</returns>
        Guid QueueJob(TaskExecutionJob job, bool logEvents);

        /// <summary>
        /// Queue a task for execution
        /// </summary>
        /// <param name="task">Task to execute</param>
        /// <param name="context">Task context</param>
        /// <param name="priority">Task priority</param>
        /// <param name="logEvents">Log all message events</param>
        /// <returns>ID of queued job</returns>
        Guid QueueTask(ITask task, IExecutionContext context, int priority, bool logEvents);

        /// <summary>
        /// Post an event to the task execution manager event dispatcher thread
        /// </summary>
        /// <param name="e">The event</param>
        void PostMessage(TaskExecutionEvent e);

        /// <summary>
        /// Jobs still waiting in the queue.
        /// </summary>
        TaskExecutionJob[] GetPendingJobs();
        TaskExecutionJob[] GetAllJobs();
        TaskExecutionJob GetJob(Guid jobId);
        TaskExecutionJobState GetJobState(Guid jobId);
        /// <summary>
        /// Closes only this client's connection, not the service.
        /// </summary>
        void CloseConnection();
        /// <summary>
        /// Opens a separate connection to the same service.
        /// </summary>
        ITaskExecution NewConnection();
    }   
}
