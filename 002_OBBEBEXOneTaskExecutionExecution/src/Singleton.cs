/*
 * Holds one shared, settable value per type argument T, null until assigned.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel;

public static class Singleton<T>
{
    public static T? Instance { get; set; }
}
