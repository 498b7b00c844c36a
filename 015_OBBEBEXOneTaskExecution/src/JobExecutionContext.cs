/*
 * Parallel execution context bound to a job: it keeps the job, lazily opens a control connection
 * from it and passes the job to every derived context. CheckIfSuspendOrAbort polls the job's state
 * through that connection. It aborts when the job is aborting or aborted and blocks while the job
 * is suspended.
 */
using System;
using Weldetec.TaskExecution;
using OBBEBEX.One.TaskExecution;
using System.Xml.Serialization;

namespace OBBEBEX.One.TaskExecution
{
    [System.Serializable]
    [XmlType]
    public class JobExecutionContext : ParallelTaskExecutionContext, IJobExecutionContext
    {
        public JobExecutionContext() { }

        protected JobExecutionContext(IExecutionContext nestedContext) : base(nestedContext)
        {
        }

        [XmlIgnore]
        public TaskExecutionJob Job { get; set; }

        [NonSerialized]
        [XmlIgnore]
        ITaskExecutionMonitorAndControl _connection;

        [XmlIgnore]
        public ITaskExecutionMonitorAndControl Connection
        {
            get
            {
                if (_connection == null && Job != null)
                    _connection = Job.Connection.NewConnection();

                return _connection;
            }
        }

        /// <summary>
        /// Derived contexts share the same Job, but each opens its own connection on first use,
        /// since _connection belongs to each instance.
        /// </summary>
        protected override IExecutionContext New(object index, object self, IExecutionContext nestedContext)
        {
            var newContext = new JobExecutionContext(nestedContext) { Job = Job };
            ConnectDerivedContext(newContext, self, index);
            return newContext;
        }

        /// <summary>
        /// Does nothing without a connection or a job; any state other than aborted, aborting or
        /// suspended returns at once.
        /// </summary>
        public override void CheckIfSuspendOrAbort()
        {
            var c = Connection;
            if (c != null)
            {
                var job = Job;
                if (job != null)
                {
                    var state = c.GetJobState(job.JobId);
                    if ((state == TaskExecutionJobState.Aborted) || (state == TaskExecutionJobState.Aborting))
                    {
                        AbortTaskExecution();
                        ExitIfJobIsAborted();
                    }
                    else if (state == TaskExecutionJobState.Suspended)
                    {
                        SuspendTaskExecution();
                        // Polls every 300 ms until the state leaves Suspended, so a 3-second
                        // suspension costs about ten state queries; resuming to any non-abort
                        // state simply returns.
                        while (state == TaskExecutionJobState.Suspended)
                        {
                            System.Threading.Thread.Sleep(300);
                            state = c.GetJobState(job.JobId);
                        }
                        if ((state == TaskExecutionJobState.Aborted) || (state == TaskExecutionJobState.Aborting))
                        {
                            AbortTaskExecution();
                            ExitIfJobIsAborted();
                        }
                    }
                }
            }
        }
    }
}
