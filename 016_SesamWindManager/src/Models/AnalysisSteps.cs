namespace SesamWindManager.Models
{
    ///<summary>
    /// List of possible analysis steps, and whether the step should be run in a given analysis run.
    ///</summary>
    public record AnalysisSteps
    {
        /// <summary>
        /// Flag if Wajac is run
        /// </summary>
        public bool RunWajac { get; init; }

        /// <summary>
        /// Flag if merger is run
        /// </summary>
        public bool RunMerger { get; init; }

        /// <summary>
        /// Flag if hull setup is run
        /// </summary>
        public bool RunFloatingWasimSetup { get; init; }

        /// <summary>
        /// Flag if hull solve is run
        /// </summary>
        public bool RunFloatingWasimSolve { get; init; }

        /// <summary>
        /// Flag if hull snapshot is run
        /// </summary>
        public bool RunFloatingWasimSnapshots { get; init; }

        /// <summary>
        /// Like the other init-only flags, this one can be set only when the record is created; a
        /// changed copy has to be made with a with-expression. RunPrecomputeUnitResponse and
        /// RunResponseReconstruction have public setters instead. They can change after creation,
        /// and doing so changes the record's value equality and hash code.
        /// </summary>
        public bool RunFloatingWasimStru { get; init; }

        /// <summary>
        /// Flag if the structural solution is run
        /// </summary>
        public bool RunSestra { get; init; }

        /// <summary>
        /// Flag if post processing is run
        /// </summary>
        public bool RunPostProcessing { get; init; }

        /// <summary>
        /// Flag if pre-computation of reconstruction unit responses is run
        /// </summary>
        public bool RunPrecomputeUnitResponse { get; set; }

        /// <summary>
        /// Flag if response reconstruction is run
        /// </summary>
        public bool RunResponseReconstruction { get; set; }

    }
}
