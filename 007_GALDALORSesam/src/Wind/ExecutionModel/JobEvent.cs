/*
 * Event arguments that carry a job's property change to PropertyChanged subscribers, with the
 * causing execution event, the job and, for JobState changes, the previous state.
 */
using OBBEBEX.One.TaskExecution;
using System.ComponentModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

public class JobEvent : PropertyChangedEventArgs
{
    #region Properties
    public TaskExecutionEvent ExecutionEvent { get; private set; }
    public WindAnalysisJob Job { get; set; }

    public TaskExecutionJobState? PreviousState { get; set; }
    #endregion Properties
    #region Constructors

    public JobEvent(string propertyName, TaskExecutionEvent executionEvent, WindAnalysisJob job, TaskExecutionJobState? previousState = null) : base(propertyName)
    {
        ExecutionEvent = executionEvent;
        Job = job;
        PreviousState = previousState;
    }
    #endregion Constructors
    #region Methods
    public override string ToString()
    {
        // A null execution event, as the Loadcase setter raises, falls back to text built from the
        // property name and job id.
        return ExecutionEvent != null ? ExecutionEvent.ToString() : $"Property {PropertyName} on job {Job.JobId} changed";
    }
    #endregion Methods
}
