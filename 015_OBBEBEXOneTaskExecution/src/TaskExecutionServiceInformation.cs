namespace OBBEBEX.One.TaskExecution
{
    public static class TaskExecutionServiceInformation
    {
        /// <summary>
        /// Namespace used in service contracts; changing it breaks existing clients.
        /// </summary>
        public const string XMLNamespace = "http://vendor.example/TaskExecution";

        /// <summary>
        /// SOAP header type for identifying the origin of the request
        /// </summary>
        public const string RequestOriginHeader = "RequestOrigin";
    }
}
