namespace OBBEBEX.One.Compute.Core.FlowModel
{
    /// <summary>
    /// The part a work unit plays in its job; a plain unit is Normal.
    /// </summary>
    public enum TaskRoles
    {
        Normal,
        JobPreparationTask,
        JobReleaseTask,
        JobControllerTask,
        ReductionTask
    }
}
