namespace SesamWindManager.Mvvm
{
    /// <summary>
    /// Defines a unload environment operation state.
    /// </summary>
    public enum OperationState
    {
        /// <summary>
        /// The idle operation state.
        /// </summary>
        Idle,

        /// <summary>
        /// The fetching operation state.
        /// </summary>
        Fetching,

        /// <summary>
        /// The complete operation state.
        /// </summary>
        Complete,

        /// <summary>
        /// The error operation state.
        /// </summary>
        Error,
    }
}
