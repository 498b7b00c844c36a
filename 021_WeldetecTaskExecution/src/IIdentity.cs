/*
 * Identity contract: a read-only Guid plus a name that callers may change.
 */
using System;

namespace Weldetec.TaskExecution
{
    public interface IIdentity
    {
        Guid Oid { get; }
        string Name { get; set;  }
    }
}
