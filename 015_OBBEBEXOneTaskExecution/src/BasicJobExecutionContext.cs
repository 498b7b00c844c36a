/*
 * Base execution context that holds its job and lazily opens a monitor-and-control connection from
 * it; neither the job nor the connection is XML-serialized.
 */
using System;

using Weldetec.TaskExecution;

using System.Xml.Serialization;

namespace OBBEBEX.One.TaskExecution
{
    public abstract class BasicJobExecutionContext : BasicTaskExecutionContext, IJobExecutionContext
    {
        [XmlIgnore]
        public TaskExecutionJob Job { get; set; }

        [NonSerialized]
        [XmlIgnore]
        ITaskExecutionMonitorAndControl _connection;

        public ITaskExecutionMonitorAndControl Connection
        {
            get
            {
                // Cached after the first success; while Job is null the getter returns null and
                // tries again on each call.
                if (_connection == null && Job != null)
                    _connection = Job.Connection.NewConnection();

                return _connection;
            }
        }

        protected BasicJobExecutionContext()
        {
        }
    }
}
