/*
 * Fans each job event out to a list of handlers in registration order, isolating the handlers from
 * one another's failures.
 */
using System;
using System.Collections.Generic;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    class JobEventDispatcher : ITaskExecutionEvent
    {
        internal List<ITaskExecutionEvent> Callbacks = new List<ITaskExecutionEvent>();

        internal void AddCallback(ITaskExecutionEvent callback)
        {
            // Contains uses Equals, so an EventDispatcher wrapping the same delegate or handler as
            // one already added is not registered twice.
            if (!Callbacks.Contains(callback))
                Callbacks.Add(callback);
        }

        public void NotifyEvent(TaskExecutionEvent e)
        {
            foreach (var c in Callbacks)
            {
                try
                {
                    c.NotifyEvent(e);
                }
                catch (Exception exc)
                {
                    Log.Error(String.Format("Exception during task event callback. Job = {0}, event type={1}, state={2}. Exception details: {3}.", e.JobId, e.EventType, e.JobState, exc.Message));
                }
            }
        }
    }
}
