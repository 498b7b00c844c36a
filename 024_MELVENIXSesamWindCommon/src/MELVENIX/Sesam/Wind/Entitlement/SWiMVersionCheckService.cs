using System;
using SesamWindModel;

namespace MELVENIX.Sesam.Wind.Entitlement
{
    /// <summary>
    /// Compares the program version that saved a workspace with a version where a behaviour
    /// began.
    /// </summary>
    public static class SWiMVersionCheckService
    {
        /// <summary>
        /// True when the workspace was saved by the given version or a later one. Missing parts
        /// count as 0, so "4.3" equals "4.3.0.0". A workspace without a readable version gives
        /// false.
        /// </summary>
        public static bool ModelVersionIsGreaterThanOrEqualTo(SesamWindExtensionSetUp model, string version)
        {
            if (!Version.TryParse(model?.Version, out var modelVersion) || !Version.TryParse(version, out var requiredVersion))
            {
                return false;
            }

            return Normalize(modelVersion) >= Normalize(requiredVersion);
        }

        private static Version Normalize(Version version)
        {
            return new Version(version.Major, version.Minor, System.Math.Max(0, version.Build), System.Math.Max(0, version.Revision));
        }
    }
}
