using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;

namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Element names that the XML reader and writer must agree on; renaming one breaks reading of
    /// files already saved.
    /// </summary>
    internal static class XmlDefinition
    {
        public const string Collection = "Collection";
        public const string Int = "int";
        public const string Double = "double";
        public const string String = "string";

        /// <summary>
        /// Wraps collection items that are neither int, double nor string.
        /// </summary>
        public const string Value = "Value";
    }

    public enum CompletionType
    {
        None,
        One,
        All
    }

    public static class Constants
    {
        public const string Namespace = "Weldetec.TaskExecution";
        /// <summary>
        /// Loading strips everything up to the first colon from this to build the CLR namespace, so
        /// both constants must stay in step.
        /// </summary>
        public const string XmlNamespace = "clr-namespace:Weldetec.TaskExecution";
        public const string XmlDefaultNamespacePrefix = "al";
    }

    /// <summary>
    /// Scoped execution in context
    /// </summary>
    public delegate void RunInContext(IExecutionContext context);

    /// <summary>
    /// Scoped execution expression in context
    /// </summary>
    public delegate object ExecuteInContext(IExecutionContext context);

    /// <summary>
    /// Scoped execution expression in context with explicit context parameter
    /// </summary>
    public delegate T ExecuteInContext<T, C>(C context) where C : IExecutionContext;

    /// <summary>
    /// Scoped execution expression in task context with explicit context parameter
    /// </summary>
    public delegate T ExecuteInTaskContext<T, C>(ITask task, C context) where C : IExecutionContext;

    /// <summary>
    /// Scoped enumeration expression in context
    /// </summary>
    public delegate IEnumerable EnumerateInContext(IExecutionContext context);

    public delegate object ContextEvaluation(IExecutionContext c);

    public enum ProgressEventType
    {
        TaskStarted,
        TaskProgress,
        TaskCompleted,
        TaskAborted,
        TaskSuspended,
        TaskResumed,
        TaskBreaked
    }

    public delegate void TaskExecutionProgressNotification(ITask task, IExecutionContext context, ProgressEventType eventType, double progress, string message);

    /// <summary>
    /// Breakpoint ids for stopping before a task starts ("B") and after it ends ("E").
    /// </summary>
    public static class TaskBreakpoints
    {
        public const string Begin = "B";
        public const string End = "E";
    }
}
