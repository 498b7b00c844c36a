namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Selects how a client reaches the task execution service.
    /// </summary>
    public enum ConnectionType
    {
        /// <summary>
        /// Tcp is used when service is provided by separate XServiceHost on another machine
        /// </summary>
        Tcp,

        /// <summary>
        /// Ipc is used when service and client use the same service host
        /// </summary>
        Ipc,

        /// <summary>
        /// http is used when service is provided as a RESTful service
        /// </summary>
        Http
    }
}
