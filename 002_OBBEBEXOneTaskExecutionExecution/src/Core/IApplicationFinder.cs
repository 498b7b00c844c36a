/*
 * Contract returning a deployment directory and an executable string for an application id and
 * version id.
 */
namespace OBBEBEX.One.TaskExecution.ExecutionModel.Core
{
    public interface IApplicationFinder
    {
        string FindApplicationDeploymentDirectory(string applicationId, string versionId);

        string FindApplicationExecutable(string applicationId, string versionId, string executableName = null);
    }
}
