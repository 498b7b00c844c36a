/*
 * Read-only pairing of a variable name with its value; neither has a setter.
 */
namespace Weldetec.TaskExecution
{
    public interface IContextVariable
    {
        string Name { get; }
        object Value { get; }
    }
}
