namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Delegates task execution events
    /// </summary>
    /// <param name="e"></param>
    public delegate void TaskExecutionEventCallback(TaskExecutionEvent e);
}
