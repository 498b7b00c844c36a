namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// Selection types to allow named methods so we don't need to add more methods into interfaces for every variation.
    /// </summary>
    public enum GridOperation
    {
        /// <summary>
        /// The unknown
        /// </summary>    
        Unknown,

        /// <summary>
        /// The selected
        /// </summary>
        Selected,

        /// <summary>
        /// The unselected
        /// </summary>
        Unselected,
    }
}
