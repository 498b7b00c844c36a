namespace SesamWindManager.ViewModel
{
    /// <summary>
    /// Types of files that can be imported for Spectral methods.
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// Interface load file type (*.ild).
        /// </summary>
        InterfaceLoadsFile,

        /// <summary>
        /// Interface Displacement file type (*.idd).
        /// </summary>
        InterfaceDisplacementFile,

        /// <summary>
        /// Seismic Acceleration file type (*.sad).
        /// </summary>
        SeismicAccelerationFile,

        /// <summary>
        /// Seismic Displacement file type (*.sdd).
        /// </summary>
        SeismicDisplacementFile,
    }
}
