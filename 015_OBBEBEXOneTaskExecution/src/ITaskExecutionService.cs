using System;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Service side of the connection, and the only one that takes a priority on QueueJob.
    /// </summary>
    public interface ITaskExecutionService
    {
        /// <summary>
        /// Submits a job for asynchronous execution and return a valid GUID in any cases.
        /// Is the job not taken for execution by a work item consumer (queue full, no processors etc)
        /// the job is uploaded to the job result store at once. The caller can monitor the status of the
        /// job via the GetJobState function.
        /// </summary>
        /// <param name="job">The job to submit</param>
        /// <param name="priority">The job priority</param>
        /// <param name="logEvents">Log all messages for this job</param>
        Guid QueueJob(TaskExecutionJob job, int priority, bool logEvents);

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
        /// Post an event to the task execution manager event dispatcher thread
        /// </summary>
        /// <param name="e">The event</param>
        void PostMessage(TaskExecutionEvent e);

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
        /// Caller wants to complete job execution
        /// </summary>
        void Complete(Guid jobId);

        /// <summary>
        /// Returns all pending jobs
        /// </summary>
        TaskExecutionJob[] GetPendingJobs();

        /// <summary>
        /// Lists are split by job state; only this interface lists faulted jobs.
        /// </summary>
        TaskExecutionJob[] GetExecutingJobs();
        TaskExecutionJob[] GetSuspendedJobs();
        TaskExecutionJob[] GetAbortedJobs();
        TaskExecutionJob[] GetCompletedJobs();
        TaskExecutionJob[] GetFaultedJobs();

        TaskExecutionJob[] GetAllJobs();

        /// <summary>
        /// Gets job for given ID
        /// </summary>
        TaskExecutionJob GetJob(Guid jobId);

        /// <summary>
        /// Return the state of the given job
        /// </summary>
        TaskExecutionJobState GetJobState(Guid jobId);

        /// <summary>
        /// Stops all work
        /// </summary>
        void Terminate();

        /// <summary>
        /// Flushes internal queues and mem. cache to disk
        /// </summary>
        void Flush();
    }
}
