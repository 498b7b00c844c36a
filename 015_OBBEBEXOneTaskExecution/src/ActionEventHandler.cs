using System;

namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Event handler class that can be supplied to many methods as a way to communicate events to a client.
    /// </summary>
    class ActionEventHandler:ITaskExecutionEvent
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ActionEventHandler()
        {
        }

        /// <summary>
        /// Constructor which takes an <see cref="Action{TaskExecutionEvent}"/> instance.
        /// </summary>
        public ActionEventHandler(Action<TaskExecutionEvent>callback)
        {
            this.Action = callback;
        }

        /// <summary>
        /// Provides access to the callback.
        /// </summary>
        public Action<TaskExecutionEvent> Action { get; private set; }

        /// <summary>
        /// Call callback, passing a <see cref="TaskExecutionEvent"/> object. 
        /// </summary>
        /// <param name="e"></param>
        public void NotifyEvent(TaskExecutionEvent e)
        {
            // Without an action, for example after the parameterless constructor, events are
            // dropped silently.
            if (Action != null)
            {
                Action(e);
            }
        }
    }
}
