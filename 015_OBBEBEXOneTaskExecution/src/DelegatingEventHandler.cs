using System;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Use methods and constructors that take Action&lt;TaskExecutionEvent&gt; directly.
    /// </summary>
    [Obsolete("Use methods and constructors that take Action<TaskExecutionEvent> directly")]
    public class DelegatingEventHandler:ITaskExecutionEvent    
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DelegatingEventHandler()
        {
        }

        /// <summary>
        /// Constructor which takes a parameter.
        /// </summary>
        public DelegatingEventHandler(TaskExecutionEventCallback callback)
        {
            // The callback may be null, in which case NotifyEvent does nothing.
            this.Callback = callback;
        }

        /// <summary>
        /// Provides access to the callback.
        /// </summary>
        public TaskExecutionEventCallback Callback { get; private set; }

        /// <summary>
        /// Call callback, passing a <see cref="TaskExecutionEvent"/> object. 
        /// </summary>
        /// <param name="e"></param>
        public void NotifyEvent(TaskExecutionEvent e)
        {
            // A null callback makes notification a no-op instead of an error.
            if (this.Callback != null)
            {
                this.Callback(e);
            }
        }
    }
}
