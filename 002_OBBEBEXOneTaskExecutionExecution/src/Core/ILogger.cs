/*
 * A single-method contract that takes an error message string.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel.Core
{
    public interface ILogger
    {
        void LogError(string message);
    }
}
