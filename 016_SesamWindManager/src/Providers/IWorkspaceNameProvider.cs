namespace SesamWindManager.Providers
{
    /// <summary>
    /// Interface for provider of type string with the workspace name
    /// </summary>
    public interface IWorkspaceNameProvider
    {
        /// <summary>
        /// Gets the workspace name.
        /// </summary>
        /// <value>
        /// The workspace name.
        /// </value>
        string WorkspaceName { get; }

        /// <summary>
        /// Gets the workspace name with a timestamp.
        /// </summary>
        /// <value>
        /// The workspace name timestamped.
        /// </value>
        string WorkspaceNameTimestamped { get; }
    }

}
