/*
 * Locates an application's executable or its installed version by application and version
 * identifiers.
 */
namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public interface IApplicationFinder
    {
        string FindApplicationExecutable(string applicationId, string versionId, string executableName = null);
        string FindApplicationVersion(string applicationId);
    }
}
