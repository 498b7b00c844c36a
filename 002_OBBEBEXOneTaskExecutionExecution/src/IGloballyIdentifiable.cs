/*
 * Gives implementers a Guid identity through the read-only Oid property.
 */
using System;

namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public interface IGloballyIdentifiable
    {
        Guid Oid { get; }
    }
}
