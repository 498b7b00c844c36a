using System.Collections.Generic;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// An execution context provides a dictionary of variables etc.
    /// </summary>
    public interface IExecutionContext
    {
        #region generic indexed variable dictionary
        object this[string varName] { get; set; }

        // Provide a list of variable objects laying in context
        IList<IContextVariable> Variables { get; }
                
        bool HasVariable(string varName);
        #endregion

        // this is a reference to the value evaluation for this execution context
        object This
        { 
            get; 
        }

        #region progress control
        /// <summary>
        /// Get or Set access to the job execution progress aggregator
        /// </summary>
        IExecutionProgressAggregator ProgressAggregator
        {
            get;
            set;
        }

        void SetProgressAndCompute(ITask task, double progress, string msg);

        #endregion

        #region job hierarchy (workflow) derivation

        /// <summary>
        /// Called between steps so that a suspend can block here and an abort can stop execution.
        /// </summary>
        void CheckIfSuspendOrAbort();

        IExecutionContext OuterContext
        {
            get;
        }

        IExecutionContext RootContext
        {
            get;
        }
        #endregion

        bool IsExecuting
        {
            get;
        }

        void Clear();
    }
}
