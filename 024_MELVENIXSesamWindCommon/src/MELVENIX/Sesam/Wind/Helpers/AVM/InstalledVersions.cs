using System;
using MELVENIX.ApplicationVersionManager.Core;

namespace MELVENIX.Sesam.Wind.Helpers.AVM
{
    /// <summary>
    /// The Sesam programs and versions that the Application Version Manager knows on this
    /// machine.
    /// </summary>
    public static class InstalledVersions
    {
        public const string NoVersion = "0.0.0.0";

        /// <summary>
        /// The executable of the program's default (highest) version, or null when it is not
        /// installed.
        /// </summary>
        public static string GetExe(string application)
        {
            return GetDefault(application)?.ExecutablePath;
        }

        public static bool ApplicationIsListedInAvm(string application)
        {
            return GetDefault(application) != null;
        }

        /// <summary>
        /// The version of the default Framework, or 0.0.0.0 when none is installed.
        /// </summary>
        public static string FrameworkVersionNumber()
        {
            return GetDefault("Framework")?.VersionNumber ?? NoVersion;
        }

        private static AppVersion GetDefault(string application)
        {
            try
            {
                return AppVersionServiceLocator.Default.AppVersionSearcher.GetDefaultApplication(application);
            }
            catch (ApplicationException)
            {
                return null;
            }
        }
    }
}
