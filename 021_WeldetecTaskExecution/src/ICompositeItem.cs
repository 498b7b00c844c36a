using System;
using System.Collections.Generic;

namespace Weldetec.TaskExecution
{

    /// <summary>
    /// Interface to manage composites (tasks or activities)
    /// </summary>
    public interface ICompositeItem<I> : IIdentity
        where I : IIdentity
    {
        /// <summary>
        /// Accessor by Task Name
        /// </summary>
        I this[string name] { get; }

        /// <summary>
        /// Late binding Task accessor by oid
        /// </summary>
        I this[Guid oid] { get; }

        /// <summary>
        /// Returns the list of items directly owned by this task
        /// </summary>
        IList<I> Items
        {
            get;
        }

        /// <summary>
        /// Add a task child
        /// </summary>
        ICompositeItem<I> Add(I item);

        /// <summary>
        /// Remove a task child
        /// </summary>
        void Remove(I item);
        
        /// <summary>
        /// Remove a task child by name
        /// </summary>
        void Remove(string name);


    } // interface

} // ns
