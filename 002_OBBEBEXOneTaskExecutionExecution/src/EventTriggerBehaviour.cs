/*
 * Plain enumeration with two values, TriggerAll and TriggerRoot.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel
{
    public enum EventTriggerBehaviour{
        TriggerAll,
        TriggerRoot,
    }
}
