/*
 * Data-contract record that ties a breakpoint id to a task through the task's Oid.
 */
using System;
using Weldetec.TaskExecution;

using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace OBBEBEX.One.TaskExecution
{
    [DataContract]
    public class TaskExecutionBreakpoint
    {
        [DataMember]
        public Guid TaskId;

        [DataMember]
        public string Id;

        public TaskExecutionBreakpoint()
        {
        }

        /// <summary>
        /// t must be non-null; only its Oid is kept.
        /// </summary>
        public TaskExecutionBreakpoint(ITask t, string id)
        {
            Id = id;
            TaskId = t.Oid;
        }
    }
}
