// Stand-in for the Application Version Manager (MELVENIX.ApplicationVersionManager.Core).
namespace MELVENIX.ApplicationVersionManager.Core
{
    /// <summary>
    /// One installed version of a program.
    /// </summary>
    public class AppVersion
    {
        public AppVersion(string name, string versionNumber, string executablePath)
        {
            Name = name;
            VersionNumber = versionNumber;
            ExecutablePath = executablePath;
        }

        public string Name { get; }

        public string VersionNumber { get; }

        public string ExecutablePath { get; }
    }
}
