namespace MELVENIX.Sesam.Wind.Common
{
    /// <summary>
    /// The JobDescription user property of a cloud job (the first member, whose name is the
    /// property name) and the tags of the analysis steps it lists, ';'-separated, for a job that
    /// is not a superelement job.
    /// </summary>
    public enum JobDescriptionTag
    {
        JobDescription,
        Wajac,
        Merger,
        FloatingWasimSetup,
        FloatingWasimSolve,
        FloatingWasimSnapshots,
        StructuralAnalysis,
        PostProcessing,
        PrecomputeUnitResponse,
        ResponseReconstruction
    }
}
