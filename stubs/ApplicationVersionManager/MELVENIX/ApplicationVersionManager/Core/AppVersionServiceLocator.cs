// Stand-in for the Application Version Manager (MELVENIX.ApplicationVersionManager.Core).
using System;

namespace MELVENIX.ApplicationVersionManager.Core
{
    /// <summary>
    /// The default version service: it searches the folder that the SESAM_AVM_FOLDER environment
    /// variable names. Without the variable no program is found.
    /// </summary>
    public static class AppVersionServiceLocator
    {
        public const string ApplicationFolderVariable = "SESAM_AVM_FOLDER";

        /// <summary>
        /// Built on each call, so a change of the variable is seen at once.
        /// </summary>
        public static AppVersionService Default
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(ApplicationFolderVariable);
                return new AppVersionService(string.IsNullOrWhiteSpace(folder) ? Array.Empty<string>() : new[] { folder });
            }
        }
    }
}
