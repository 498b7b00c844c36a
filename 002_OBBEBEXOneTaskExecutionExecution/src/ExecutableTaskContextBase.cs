/*
 * Lets a task's context object read and drive the progress, status, state and suspend/abort
 * control of the scope set on the calling thread through Scope.Current, and raises PropertyChanged
 * on request. When the thread has no current scope, getters return defaults and setters and
 * updates do nothing.
 */
using System.ComponentModel;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public abstract class ExecutableTaskContextBase : INotifyPropertyChanged
    {
        public void NotifyPropertyChanged(string propertyName)
        {
            var args = new TaskContextPropertyChangedEventArgs(propertyName);
            PropertyChanged?.Invoke(this, args);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public class TaskContextPropertyChangedEventArgs : PropertyChangedEventArgs

        {
            /// <summary>
            /// With an internal constructor, these arguments are only created inside this assembly,
            /// for example by NotifyPropertyChanged.
            /// </summary>
            internal TaskContextPropertyChangedEventArgs(string name)
                : base(name)
            {

            }
        }

        #region IScoped Members

        public double Progress
        {
            get => Scope.Current?.Progress ?? 0;
            set
            {
                if (Scope.Current != null)
                {
                    Scope.Current.Progress = value;
                }
            }
        }

        public string Status
        {
            get => Scope.Current == null ? string.Empty : Scope.Current.Status;
            set
            {
                if (Scope.Current != null)
                {
                    Scope.Current.Status = value;
                }
            }
        }

        public TaskProgressEventType State
        {
            // With no current scope, the state reads as TaskSuspended, progress as 0 and status as
            // empty.
            get => Scope.Current?.State ?? TaskProgressEventType.TaskSuspended;
            set
            {
                if (Scope.Current != null)
                {
                    Scope.Current.State = value;
                }
            }
        }

        public void Update()
        {
            Scope.Current?.Update();
        }

        /// <summary>
        /// Sets both values before a single Update, so one update carries the new progress and
        /// status together.
        /// </summary>
        public void PostProgress(double progress, string status)
        {
            if (Scope.Current != null)
            {
                Scope.Current.Progress = progress;
                Scope.Current.Status = status;
                Scope.Current.Update();
            }
        }

        public bool IsAborted
        {
            get => Scope.Current?.IsAborted ?? false;
        }

        public bool IsSuspended
        {
            get => Scope.Current?.IsSuspended ?? false;
        }

        public void UpdateProgressAndStatus()
        {
            Scope.Current?.Update();
        }
        #endregion

        /// <summary>
        /// Delegates to the current scope's check and does nothing when no scope is set on this
        /// thread.
        /// </summary>
        public void CheckIfSuspendOrAbort()
        {
            Scope.Current?.CheckIfSuspendOrAbort();
        }

    }
}
