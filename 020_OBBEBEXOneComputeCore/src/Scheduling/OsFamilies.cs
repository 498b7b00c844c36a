namespace OBBEBEX.One.Compute.Core.Scheduling
{
    /// <summary>
    /// Operating system family of an execution environment.
    /// </summary>
    public enum OsFamilies
    {
    }
}
