using System.Collections.Generic;

namespace Weldetec.TaskExecution
{

    /// <summary>
    /// Creates child contexts and keeps them by key so they can be found again.
    /// </summary>
    public interface ITaskContextDerivation
    {
        IExecutionContext Fork();

        /// <summary>
        /// Used to create a derived task context for a single task execution  
        /// </summary>
        IExecutionContext New(object self);
        /// <summary>
        /// The index becomes the lookup key, for example the position of an item in a loop.
        /// </summary>
        IExecutionContext New(object index, object self);

        IExecutionContext OuterContext
        {
            get;
        }

        IExecutionContext RootContext
        {
            get;
        }

        IDictionary<object, IExecutionContext> DerivedTaskContexts
        {
            get;
        }

        IExecutionContext FindTaskExecutionContext(object contextKey);
    }
} // ns
