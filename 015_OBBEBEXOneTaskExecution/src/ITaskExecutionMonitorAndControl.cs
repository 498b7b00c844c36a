using System;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Interface to the task execution service for clients
    /// </summary>
    public interface ITaskExecutionMonitorAndControl
    {
        /// <summary>
        /// A client calls this method to queue a job for execution
        /// </summary>
        /// <param name="job">The job to queue</param>
        /// <param name="logEvents">
        /// set to true to have all message events logged
        /// </param>
        /// <returns>
        /// The job GUID is returned for monitoring the job progress and for control over the job execution.
        /// Guid.Empty is return if the job could not be queued
        /// </returns>
        Guid QueueJob(TaskExecutionJob job, bool logEvents);

        /// <summary>
        /// A client calls this method to queue a task for execution
        /// </summary>
        /// <param name="task">The task to queue</param>
        /// <param name="context">The task context</param>
        /// <param name="priority">The task priority</param>
        /// <param name="logEvents">
        /// set to true to have all message events logged
        /// </param>
        /// <returns>
        /// The job GUID is returned for monitoring the job progress and for control over the job execution.
        /// Guid.Empty is return if the job could not be queued
        /// </returns>
        Guid QueueTask(ITask task, IExecutionContext context, int priority, bool logEvents);
               
        /// <summary>
        /// Post an event to the task execution manager event dispatcher thread
        /// </summary>
        /// <param name="e">The event</param>
        void PostMessage(TaskExecutionEvent e);

        /// <summary>
        /// Removes task from queue
        /// </summary>
        /// <param name="jobId">Job ID</param>
        void UnqueueTask(Guid jobId);

        /// <summary>
        /// Triggered by a processor wanting a new work item
        /// </summary>
        /// <returns>Next job to process</returns>
        TaskExecutionJob TakeJobFromQueue();

        /// <summary>
        /// Checkin the given job and set the new job state
        /// </summary>
        /// <param name="job">The job to save</param>
        /// <param name="nextState">The new state of the job</param>
        /// <param name="message">A processor defined message</param>
        void Checkin(TaskExecutionJob job, TaskExecutionJobState nextState, string message);

        /// <summary>
        /// Mark the job as completed
        /// </summary>
        void Complete(Guid jobId);

        /// <summary>
        /// Caller wants to suspend job execution
        /// </summary>
        void Suspend(Guid jobId);

        /// <summary>
        /// Caller wants to resume job execution
        /// </summary>
        void Resume(Guid jobId);

        /// <summary>
        /// Caller wants to abort job execution
        /// </summary>
        void Abort(Guid jobId);

        /// <summary>
        /// Jobs still waiting in the queue.
        /// </summary>
        TaskExecutionJob[] GetPendingJobs();

        TaskExecutionJob[] GetExecutingJobs();
        TaskExecutionJob[] GetSuspendedJobs();
        TaskExecutionJob[] GetAbortedJobs();
        TaskExecutionJob[] GetCompletedJobs();

        /// <summary>
        /// Gets all jobs
        /// </summary>
        TaskExecutionJob[] GetAllJobs();

        /// <summary>
        /// Returns job for given id
        /// </summary>
        TaskExecutionJob GetJob(Guid jobId);

        /// <summary>
        /// Return the state of the given job
        /// </summary>
        TaskExecutionJobState GetJobState(Guid jobId);

        /// <summary>
        /// Closes only this client's connection.
        /// </summary>
        void CloseConnection();

        /// <summary>
        /// Contexts call this for a per-context connection through
        /// ExecutableJobContextBase.Connection.
        /// </summary>
        ITaskExecutionMonitorAndControl NewConnection();

        /// <summary>
        /// Blocks until the job ends and returns its last event; with throwIfError set, an error
        /// outcome is thrown instead of returned.
        /// </summary>
        TaskExecutionEvent Wait(TaskExecutionJob job, bool throwIfError = true);

        /// <summary>
        /// Stops the service, not just this connection.
        /// </summary>
        void Terminate();

        /// <summary>
        /// Writes queued and cached state out.
        /// </summary>
        void Flush();
    }
}
