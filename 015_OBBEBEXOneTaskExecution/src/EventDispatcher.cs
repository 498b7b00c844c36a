/*
 * Forwards each event to either a delegate or an ITaskExecutionEvent handler, marshalled onto the
 * SynchronizationContext that was current when the dispatcher was built. The delegate takes
 * precedence over the handler. With no captured context, the call runs on the notifying thread.
 */
using System;
using System.Threading;
using Weldetec.TaskExecution;

namespace OBBEBEX.One.TaskExecution
{
    class EventDispatcher : ITaskExecutionEvent
    {
        private readonly Action<TaskExecutionEvent> _callback;
        private readonly ITaskExecutionEvent _eventHandler;
        private readonly SynchronizationContext _syncContext;

        internal EventDispatcher(Action<TaskExecutionEvent> callback)
        {
            _callback = callback;
            // Captured at construction, so build the dispatcher on the thread that must receive
            // events, for example a UI thread.
            _syncContext = SynchronizationContext.Current;
        }

        internal EventDispatcher(ITaskExecutionEvent eventHandler)
        {
            _eventHandler = eventHandler;
            _syncContext = SynchronizationContext.Current;
        }

        public void NotifyEvent(TaskExecutionEvent e)
        {

            if (_syncContext == null)
            {
                if (_callback != null)
                    _callback(e);
                else if (_eventHandler != null)
                    _eventHandler.NotifyEvent(e);
            }
            else
            {
                SendOrPostCallback callback = delegate(object o)
                {
                    if (_callback != null)
                        _callback(e);
                    else if (_eventHandler != null)
                        _eventHandler.NotifyEvent(e);
                };

                // Send blocks the notifying thread until the handler has run on the captured
                // context.
                _syncContext.Send(callback, null);

            }
        }

        /// <summary>
        /// The delegate and the handler are both compared, so dispatchers built from different
        /// handlers are not equal. GetHashCode is not overridden.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is EventDispatcher)
            {
                if ((obj as EventDispatcher)._callback == _callback
                    && object.Equals((obj as EventDispatcher)._eventHandler, _eventHandler))
                    return true;
            }
            return false;
        }
    }
}
