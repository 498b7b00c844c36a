namespace OBBEBEX.One.TaskExecution
{
    /// <summary>
    /// Describes how servcies are resolved
    /// </summary>
    public enum ServiceBindingMethod
    {
        /// <summary>
        /// The Weldetec default
        /// </summary>
        BindByServiceName = 0,

        /// <summary>
        /// The updated method added in 2.1. This tells Weldetec to find the actual implementation that is most compatible with the context
        /// </summary>
        BindByServiceCapabilities,        
    }
}
