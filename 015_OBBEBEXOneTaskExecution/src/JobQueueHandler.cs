/*
 * Keeps the process-wide registry of task execution jobs in static collections. These are a
 * priority queue of pending jobs, a dictionary of executing jobs, lists of completed, aborted,
 * faulted and suspended jobs, and a table keyed by JobId that holds every job scheduled since the
 * last Flush or RemoveJob. ScheduleJob or RescheduleJob put a job in the table and the pending
 * queue, ExecuteJob moves it into the executing set, and CompleteJob, AbortJob, FaultJob,
 * SuspendJob and ResumeJob move it between the state collections. Most members take _queueLock
 * with hand-paired Monitor.Enter and Exit calls. The snapshot properties return fresh arrays, so
 * callers can enumerate them without the lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    internal static class JobQueueHandler
    {
        /// <summary>
        /// The single lock for all collections below. Methods pair Monitor.Enter with Exit by hand,
        /// so every exit path must release it exactly once.
        /// </summary>
        private static object _queueLock = new Object();
        private static MessageQueue<TaskExecutionJob> _pendingJobQueue = new MessageQueue<TaskExecutionJob>();
        private static List<TaskExecutionJob> _completedJobs = new List<TaskExecutionJob>();
        private static List<TaskExecutionJob> _abortedJobs = new List<TaskExecutionJob>();
        private static List<TaskExecutionJob> _faultedJobs = new List<TaskExecutionJob>();
        private static List<TaskExecutionJob> _suspendedJobs = new List<TaskExecutionJob>();
        private static Dictionary<Guid, TaskExecutionJob> _executingJobs = new Dictionary<Guid, TaskExecutionJob>();
        /// <summary>
        /// Looks up every known job by id; the state-change methods ignore any id not found here.
        /// </summary>
        private static Dictionary<Guid, TaskExecutionJob> _jobTable = new Dictionary<Guid, TaskExecutionJob>();

        /// <summary>
        /// HasPendingJobs, HasExecutingJobs, JobIsPending and JobIsExecuting read without taking
        /// _queueLock, so the answer can change before the caller acts on it.
        /// </summary>
        public static bool HasPendingJobs
        {
            get { return _pendingJobQueue.Count > 0; }
        }

        public static bool HasExecutingJobs
        {
            get { return _executingJobs.Count > 0; }
        }

        public static bool JobIsPending(Guid jobId)
        {
            return _pendingJobQueue.MessageIsPending(jobId);
        }

        public static bool JobIsExecuting(Guid jobId)
        {
            return _executingJobs.ContainsKey(jobId);
        }

        /// <summary>
        /// Returns null for an unknown id rather than throwing.
        /// </summary>
        public static TaskExecutionJob GetJob(Guid jobId)
        {
            TaskExecutionJob result = null;

            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                result = _jobTable[jobId];
            }
            Monitor.Exit(_queueLock);

            return result;
        }

        /// <summary>
        /// Add new job to the task execution queue.
        /// </summary>
        /// <param name="job"></param>
        public static void ScheduleJob(TaskExecutionJob job)
        {
            // The duplicate check and the insertion happen under one hold of the lock, so two
            // threads cannot both add the same JobId.
            Monitor.Enter(_queueLock);
            if (!_jobTable.ContainsKey(job.JobId))
            {
                try
                {
                    // The queue insert comes before the table insert. If AddMessage throws, the
                    // table is left unchanged and the lock is released before the exception is
                    // rethrown.
                    _pendingJobQueue.AddMessage(job.Priority, job.JobId, job);
                    _jobTable.Add(job.JobId, job);
                }
                catch
                {
                    Monitor.Exit(_queueLock);
                    throw;
                }
            }
            else
            {
                // A JobId already in the table, whatever its state, is rejected: it is logged and
                // reported as an ApplicationException after the lock is released.
                Monitor.Exit(_queueLock);

                string m = string.Format("Task execution job {0} already in message queue", job.JobId);
                Log.Error(m, job, LogEventTypes.ComputeTask);
                throw new ApplicationException(m);
            }

            try
            {
                // job.Start runs while the lock is still held. The finally block releases the lock
                // whether or not Start throws.
                job.Start();
            }
            finally
            {
                Monitor.Exit(_queueLock);
            }
        }

        /// <summary>
        /// Add job to the task execution queue, but if it already is there, 
        /// reschedule the job by changing its priority and move it to its new place 
        /// in the queue.
        /// </summary>
        /// <param name="job"></param>
        public static void RescheduleJob(TaskExecutionJob job)
        {
            // Unlike ScheduleJob, a known JobId is not an error. Both branches pass the job to
            // AddMessage with its current Priority, and only a new id is also added to the table.
            // Start runs under the lock here too.
            Monitor.Enter(_queueLock);
            
            try
            {
                if (_jobTable.ContainsKey(job.JobId))
                {
                    _pendingJobQueue.AddMessage(job.Priority, job.JobId, job);
                }
                else
                {
                    _pendingJobQueue.AddMessage(job.Priority, job.JobId, job);
                    _jobTable.Add(job.JobId, job);
                }

                job.Start();
            }
            finally
            {
                Monitor.Exit(_queueLock);
            }
        }

        /// <summary>
        /// Removes the job from the pending queue and the table but leaves it in any state list or
        /// executing set it was in.
        /// </summary>
        public static void RemoveJob(Guid jobId)
        {
            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                if (_pendingJobQueue.HasMessage(jobId))
                {
                    _pendingJobQueue.Remove(jobId);
                }
                _jobTable.Remove(jobId);
            }
            Monitor.Exit(_queueLock);
        }

        /// <summary>
        /// Takes the job out of pending, executing and suspended, then appends it to the completed
        /// list. A second call for the same id appends it twice, because the list does not check
        /// for duplicates.
        /// </summary>
        public static void CompleteJob(Guid jobId)
        {
            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                TaskExecutionJob job = _jobTable[jobId];

                if (_pendingJobQueue.HasMessage(jobId))
                {
                    _pendingJobQueue.Remove(jobId);
                }

                if (_executingJobs.ContainsKey(jobId))
                {
                    _executingJobs.Remove(jobId);
                }

                if (_suspendedJobs.Contains(job))
                {
                    _suspendedJobs.Remove(job);
                }

                _completedJobs.Add(job);
            }
            Monitor.Exit(_queueLock);
        }

        /// <summary>
        /// Removes the job from pending and executing and appends it to the aborted list; the
        /// suspended list is left as it is.
        /// </summary>
        public static void AbortJob(Guid jobId)
        {
            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                TaskExecutionJob job = _jobTable[jobId];

                if (_pendingJobQueue.HasMessage(jobId))
                {
                    _pendingJobQueue.Remove(jobId);
                }

                if (_executingJobs.ContainsKey(jobId))
                {
                    _executingJobs.Remove(jobId);
                }

                _abortedJobs.Add(job);
            }
            Monitor.Exit(_queueLock);
        }

        /// <summary>
        /// Same steps as AbortJob, but the job goes to the faulted list.
        /// </summary>
        public static void FaultJob(Guid jobId)
        {
            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                TaskExecutionJob job = _jobTable[jobId];

                if (_pendingJobQueue.HasMessage(jobId))
                {
                    _pendingJobQueue.Remove(jobId);
                }

                if (_executingJobs.ContainsKey(jobId))
                {
                    _executingJobs.Remove(jobId);
                }

                _faultedJobs.Add(job);
            }
            Monitor.Exit(_queueLock);
        }

        /// <summary>
        /// Adds the job to the suspended list, then removes it from pending and executing, all
        /// under one lock hold so no locked reader sees a state in between.
        /// </summary>
        public static void SuspendJob(Guid jobId)
        {
            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                TaskExecutionJob job = _jobTable[jobId];
                _suspendedJobs.Add(job);

                if (_pendingJobQueue.HasMessage(jobId))
                {
                    _pendingJobQueue.Remove(jobId);
                }

                if (_executingJobs.ContainsKey(jobId))
                {
                    _executingJobs.Remove(jobId);
                }
            }
            Monitor.Exit(_queueLock);
        }

        /// <summary>
        /// A resumed job goes straight into the executing set, not back to the pending queue, and
        /// is added only if it is not already there.
        /// </summary>
        public static void ResumeJob(Guid jobId)
        {
            Monitor.Enter(_queueLock);
            if (_jobTable.ContainsKey(jobId))
            {
                TaskExecutionJob job = _jobTable[jobId];

                if (_suspendedJobs.Contains(job))
                {
                    _suspendedJobs.Remove(job);
                }

                if (!_executingJobs.ContainsKey(jobId))
                {
                    _executingJobs.Add(jobId, job);
                }
            }
            Monitor.Exit(_queueLock);
        }

        /// <summary>
        /// Returns the head of the pending queue without removing it.
        /// </summary>
        public static TaskExecutionJob PeekJob()
        {
            Monitor.Enter(_queueLock);
            TaskExecutionJob job = _pendingJobQueue.Peek();
            Monitor.Exit(_queueLock);
            return job;
        }

        /// <summary>
        /// Dequeuing and registering in the executing set happen under one lock hold, so a locked
        /// reader never finds the job in neither. A null from the queue is returned as is.
        /// </summary>
        public static TaskExecutionJob ExecuteJob()
        {
            TaskExecutionJob job = null;

            Monitor.Enter(_queueLock);

            job = _pendingJobQueue.Dequeue();
            if (job != null)
            {
                _executingJobs.Add(job.JobId, job);
            }

            Monitor.Exit(_queueLock);
            return job;
        }

        /// <summary>
        /// Returns a new array sized from NumberOfPendingMessages. It is filled from a copy of the
        /// queue only when Count is above zero.
        /// </summary>
        public static TaskExecutionJob[] PendingJobs
        {
            get
            {
                TaskExecutionJob[] pendingJobs = null;
                
                Monitor.Enter(_queueLock);

                pendingJobs = new TaskExecutionJob[_pendingJobQueue.NumberOfPendingMessages];

                if (_pendingJobQueue.Count > 0)
                {
                    List<TaskExecutionJob> jobs = new List<TaskExecutionJob>();
                    _pendingJobQueue.CopyTo(jobs);
                    jobs.CopyTo(pendingJobs);
                }

                Monitor.Exit(_queueLock);

                return pendingJobs;
            }
        }

        /// <summary>
        /// A snapshot of every job in the table regardless of its state.
        /// </summary>
        public static TaskExecutionJob[] AllJobs
        {
            get
            {
                TaskExecutionJob[] jobs = null;

                Monitor.Enter(_queueLock);

                jobs = new TaskExecutionJob[_jobTable.Count];
                if (_jobTable.Count > 0)
                {
                    _jobTable.Values.CopyTo(jobs, 0);
                }

                Monitor.Exit(_queueLock);

                return jobs;
            }
        }

        /// <summary>
        /// Each state property copies its collection under the lock, so later changes do not affect
        /// the array it returns.
        /// </summary>
        public static TaskExecutionJob[] CompletedJobs
        {
            get
            {
                TaskExecutionJob[] completedJobs = null;
                Monitor.Enter(_queueLock);
                completedJobs = _completedJobs.ToArray();
                Monitor.Exit(_queueLock);
                return completedJobs;
            }
        }

        public static TaskExecutionJob[] FaultedJobs
        {
            get
            {
                TaskExecutionJob[] faultedJobs = null;
                Monitor.Enter(_queueLock);
                faultedJobs = _faultedJobs.ToArray();
                Monitor.Exit(_queueLock);
                return faultedJobs;
            }
        }

        public static TaskExecutionJob[] ExecutingJobs
        {
            get
            {
                TaskExecutionJob[] result = null;
                Monitor.Enter(_queueLock);
                result = new TaskExecutionJob[_executingJobs.Count];
                if (_executingJobs.Count > 0)
                {
                    _executingJobs.Values.CopyTo(result, 0);
                }
                Monitor.Exit(_queueLock);
                return result;
            }
        }

        public static TaskExecutionJob[] AbortedJobs
        {
            get
            {
                TaskExecutionJob[] abortedJobs = null;
                Monitor.Enter(_queueLock);
                abortedJobs = _abortedJobs.ToArray();
                Monitor.Exit(_queueLock);
                return abortedJobs;
            }
        }

        public static TaskExecutionJob[] SuspendedJobs
        {
            get
            {
                TaskExecutionJob[] suspendedJobs = null;
                Monitor.Enter(_queueLock);
                suspendedJobs = _suspendedJobs.ToArray();
                Monitor.Exit(_queueLock);
                return suspendedJobs;
            }
        }

        /// <summary>
        /// Close queue for all input.
        /// </summary>
        public static void CloseQueue()
        {
            // Called without taking _queueLock; what a blocked queue refuses is up to
            // MessageQueue.
            _pendingJobQueue.Block();
        }

        /// <summary>
        /// Empties every collection in one lock hold, including the job table, so ids seen before
        /// can be scheduled again.
        /// </summary>
        public static void Flush()
        {
            Monitor.Enter(_queueLock);
            _jobTable.Clear();
            _abortedJobs.Clear();
            _faultedJobs.Clear();
            _executingJobs.Clear();
            _suspendedJobs.Clear();
            _pendingJobQueue.Clear();
            _completedJobs.Clear();
            Monitor.Exit(_queueLock);
        }
    }
}
