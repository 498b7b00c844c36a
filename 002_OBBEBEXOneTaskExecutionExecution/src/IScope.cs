/*
 * Combines task control and suspend or abort checks with a scope tree. Each scope holds a task,
 * its context, state, status and progress, and links to its parent, its root, nested scopes and a
 * chain. NestScope returns a scope for a given task and context.
 */
using System;
using System.Collections.Generic;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IScope : ITaskController, IControlEventCoordination
    {
        IExecutableTask Task { get; set; }

        object Context { get; }

        IScope ParentScope { get; }

        IScope RootScope { get; }

        TaskProgressEventType State { get; set; }

        string Status { get; set; }

        object CurrentState { get; set; }

        double Progress { get; set; }

        IEnumerable<IScope> NestedScopes { get; }

        IEnumerable<IScope> ScopeChain { get; }

        IScope NestScope(IExecutableTask task, object context);

        void AggregateProgress();

        EventTriggerBehaviour EventBehaviour { get; }

        bool SuppressEvents { get; set; }

        void Update();

        /// <summary>
        /// Both overloads default status to null, so callers may omit it.
        /// </summary>
        void PostEvent(TaskProgressEventType eventType, string status = null);

        void PostEvent(TaskProgressEventType eventType, object attachment, string status = null);
    }
}
