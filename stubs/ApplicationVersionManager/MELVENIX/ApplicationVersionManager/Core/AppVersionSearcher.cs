// Stand-in for the Application Version Manager (MELVENIX.ApplicationVersionManager.Core).
// An application folder holds one folder per program and in it one folder per version, with the
// executable in the version folder or its bin folder:
//   <application folder>/Wajac/7.10.0/Wajac(.exe)
//   <application folder>/Framework/3.6.6/bin/Framework(.exe)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace MELVENIX.ApplicationVersionManager.Core
{
    /// <summary>
    /// Finds the installed versions of a program and their executables.
    /// </summary>
    public class AppVersionSearcher
    {
        private readonly IReadOnlyList<string> applicationFolders;

        public AppVersionSearcher(IEnumerable<string> applicationFolders)
        {
            this.applicationFolders = (applicationFolders ?? Enumerable.Empty<string>()).ToList();
        }

        /// <summary>
        /// The highest installed version of the program, or null when it is not installed. Its
        /// executable is the one named after the program, else the first in the version folder
        /// (SesamCore's executable is score).
        /// </summary>
        public AppVersion GetDefaultApplication(string applicationId)
        {
            return FindVersions(applicationId, null).FirstOrDefault();
        }

        /// <summary>
        /// The executable of the highest installed version that matches requiredVersion ("7.10"
        /// matches 7.10.0 and 7.10.2; null or empty matches every version), or null when none is
        /// installed. The executable is named defaultExeName, or else after the program. Every
        /// version here is for the one platform of this machine, so platform does not narrow the
        /// search. A folder that cannot be read gives an ApplicationException, which callers retry.
        /// </summary>
        public string GetExecutablePath(string applicationName, string requiredVersion, string platform, string defaultExeName)
        {
            return FindVersions(applicationName, defaultExeName)
                .FirstOrDefault(version => VersionMatches(version.VersionNumber, requiredVersion))
                ?.ExecutablePath;
        }

        private IEnumerable<AppVersion> FindVersions(string applicationName, string exeName)
        {
            if (string.IsNullOrEmpty(applicationName))
            {
                return Enumerable.Empty<AppVersion>();
            }

            var found = new List<(Version version, AppVersion app)>();
            try
            {
                foreach (var root in applicationFolders.Where(Directory.Exists))
                {
                    foreach (var programFolder in Directory.GetDirectories(root)
                                 .Where(d => string.Equals(Path.GetFileName(d), applicationName, StringComparison.OrdinalIgnoreCase)))
                    {
                        foreach (var versionFolder in Directory.GetDirectories(programFolder))
                        {
                            var versionText = Path.GetFileName(versionFolder);
                            if (!Version.TryParse(versionText, out var version))
                            {
                                continue;
                            }

                            var exePath = string.IsNullOrEmpty(exeName)
                                ? FindExecutable(versionFolder, applicationName) ?? FindExecutable(versionFolder, null)
                                : FindExecutable(versionFolder, exeName);
                            if (exePath != null)
                            {
                                found.Add((version, new AppVersion(applicationName, versionText, exePath)));
                            }
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new ApplicationException($"Could not search the application folders for {applicationName}: {e.Message}", e);
            }

            return found.OrderByDescending(f => f.version).Select(f => f.app);
        }

        private static string FindExecutable(string versionFolder, string exeName)
        {
            var baseName = Path.GetFileNameWithoutExtension(exeName);
            foreach (var folder in new[] { versionFolder, Path.Combine(versionFolder, "bin") }.Where(Directory.Exists))
            {
                var match = Directory.GetFiles(folder).OrderBy(file => file, StringComparer.Ordinal).FirstOrDefault(file => baseName == null ||
                    string.Equals(Path.GetFileName(file), baseName, StringComparison.OrdinalIgnoreCase) ||
                    string.Equals(Path.GetFileName(file), baseName + ".exe", StringComparison.OrdinalIgnoreCase));
                if (match != null)
                {
                    return match;
                }
            }

            return null;
        }

        private static bool VersionMatches(string installed, string required)
        {
            if (string.IsNullOrEmpty(required))
            {
                return true;
            }

            if (!Version.TryParse(installed, out var installedVersion) || !Version.TryParse(required, out var requiredVersion))
            {
                return string.Equals(installed, required, StringComparison.OrdinalIgnoreCase);
            }

            // Only the parts that the required version names are compared.
            int[] installedParts = { installedVersion.Major, installedVersion.Minor, installedVersion.Build, installedVersion.Revision };
            int[] requiredParts = { requiredVersion.Major, requiredVersion.Minor, requiredVersion.Build, requiredVersion.Revision };
            for (var i = 0; i < requiredParts.Length && requiredParts[i] >= 0; i++)
            {
                if (installedParts[i] != requiredParts[i])
                {
                    return false;
                }
            }

            return true;
        }
    }
}
