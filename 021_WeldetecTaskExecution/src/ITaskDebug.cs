/*
 * Exposes breakpoint identifiers as a list; the property has no setter, though the list itself can
 * be edited.
 */
using System.Collections.Generic;

namespace Weldetec.TaskExecution
{
    public interface ITaskDebug
    {
        IList<string> BreakPoints
        {
            get;
        }
    }
}
