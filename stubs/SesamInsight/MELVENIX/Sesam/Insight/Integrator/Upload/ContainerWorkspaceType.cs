// Stand-in for the Sesam Insight integrator (MELVENIX.Sesam.Insight.Integrator.Upload): the kind of
// workspace an uploaded file opens in; the in-process service keeps each kind in its own folder.
namespace MELVENIX.Sesam.Insight.Integrator.Upload
{
    public enum ContainerWorkspaceType
    {
        TimeHistoryResult
    }
}
