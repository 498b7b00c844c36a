/*
 * Ties a task context to a TaskExecutionJob and lazily opens a connection from that job's own
 * connection. PostMessage forwards events through it, and does nothing if no connection could be
 * opened because Job was null.
 */
using OBBEBEX.One.TaskExecution;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public abstract class ExecutableJobContextBase : ExecutableTaskContextBase, IExecutableJobContext
    {
        private ITaskExecutionMonitorAndControl _connection;

        [System.Xml.Serialization.XmlIgnore]
        public TaskExecutionJob Job { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public ITaskExecutionMonitorAndControl Connection
        {
            get
            {
                // Opened once on first read and then cached, so setting Job afterwards keeps the
                // earlier connection.
                if (_connection == null && Job != null)
                    _connection = Job.Connection.NewConnection();
                return _connection;
            }
        }

        /// <summary>
        /// Post an event to the task execution manager event dispatcher thread
        /// </summary>
        /// <param name="e">The event</param>
        public void PostMessage(TaskExecutionEvent e)
        {
            if (Connection != null)
                Connection.PostMessage(e);
        }
    }
}
