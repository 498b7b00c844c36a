namespace SesamWindManager.Properties
{
    /// <summary>
    /// Texts of the program: the job states shown in the load case grid and the filters of the
    /// file dialogs.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Job state while the job is being prepared and sent.
        /// </summary>
        internal static string Scheduling => "Scheduling";

        /// <summary>
        /// Job state once the job waits in the queue.
        /// </summary>
        internal static string Scheduled => "Scheduled";

        internal static string Processing => "Processing";

        internal static string Cancelling => "Cancelling";

        /// <summary>
        /// Job state while the input files are uploaded to the cloud.
        /// </summary>
        internal static string Uploading => "Uploading";

        /// <summary>
        /// Job state while the program connects to a running cloud job.
        /// </summary>
        internal static string Connecting => "Connecting";

        /// <summary>
        /// Name part of the load case that holds the superelement run.
        /// </summary>
        internal static string SuperElement => "SuperElement";

        internal static string ResultFileFilterPattern => "Result files (*.SIN)|*.SIN";

        internal static string InterfaceDisplacementFileFilterPattern => "Interface displacement files (*.idd)|*.idd|All files (*.*)|*.*";

        internal static string SeismicAccelerationFileFilterPattern => "Seismic acceleration files (*.sad)|*.sad|All files (*.*)|*.*";

        internal static string SeismicDisplacementFileFilterPattern => "Seismic displacement files (*.sdd)|*.sdd|All files (*.*)|*.*";

        internal static string WindfileFileFilterPattern => "Interface load files (*.ild;*.wind;*.interface;*.zip)|*.ild;*.wind;*.interface;*.zip|All files (*.*)|*.*";
    }
}
