namespace Weldetec.TaskExecution
{
    /// <summary>
    /// Base interface for the activity attached to a task; a task runs it as an
    /// <see cref="IAtomicTaskActivity"/> or wraps its children with an <see cref="ICompositeTaskActivity"/>.
    /// </summary>
    public interface ITaskActivity
    {
    } // interface
} // namespace
