namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// The location of working directory to clean.
    /// </summary>
    public enum CleanUpLocation
    {
        /// <summary>
        /// The undefined (and default) value, used to indicate that Clean should be ignored while unloading.
        /// </summary>
        Undefined,

        /// <summary>
        /// The local working directory for the environment.
        /// </summary>
        Local,

        /// <summary>
        /// The cloud remote working directory for the environment.
        /// </summary>
        Cloud,
    }
}
