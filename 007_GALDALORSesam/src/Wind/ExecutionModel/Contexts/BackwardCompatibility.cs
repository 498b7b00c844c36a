using System;
using System.Reflection;
using MELVENIX.Sesam.Wind.Common;

#nullable enable
namespace GALDALOR.Sesam.Wind.ExecutionModel.Contexts
{
    public static class BackwardCompatibility
    {
        /// <summary>
        /// A non-empty softwareVersion replaces the running version. Software at 4.3 or later: a
        /// model at 4.3 or later, or saved by a development build, uses
        /// NumberOfInternalModesForSuperelement, and an older model uses the older setting (an
        /// unversioned model counts as 4.2). Older software: older models use the older setting and
        /// newer models throw. E.g. software 4.5 with model 4.2.1 gives the older setting; software
        /// 4.2 with model 4.4 throws WindDataException.
        /// </summary>
        public static int GetNoOfEigenvaluesForSuperelement(this SesamWindLoadcase lc, string? softwareVersion = null)
        {
            var newVersion = "4.3";
            var defaultVersion = "4.2";
            var actualVersion = IsDevelopmentBuild ? newVersion : CurrentVersion.ToString();

            if (!string.IsNullOrEmpty(softwareVersion))
            {
                actualVersion = softwareVersion;
            }

            if (CanUseNewProperty(newVersion, actualVersion))
            {
                actualVersion = lc.Model.Version == DevelopmentBuildNo ? newVersion : lc.Model.Version;
                if (string.IsNullOrEmpty(actualVersion))
                {
                    actualVersion = defaultVersion;
                }

                if (!CanUseNewProperty(newVersion, actualVersion))
                {
                    return lc.Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition;
                }
                else
                {
                    return lc.Model.ProjectSettings.NumberOfInternalModesForSuperelement;
                }
            }
            else
            {
                if (!CanUseNewProperty(newVersion, lc.Model.Version))
                {
                    return lc.Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition; // Default value.
                }
                else
                {
                    // Not possible to show dialog box, as this is executed on job runner.
                    throw new WindDataException("The workspace requires a later version of the software. Please upgrade to the latest version.");
                }
            }
        }

        public static bool IsDevelopmentBuild => CurrentVersion.ToString() == DevelopmentBuildNo;
        public static Version CurrentVersion => Assembly.GetExecutingAssembly().GetName().Version;
        public static string DevelopmentBuildNo => "1.0.0.0";
        public static string VersionWhenWaveDataBinCheckWasIntroduced => "4.4";

        /// <summary>
        /// An empty or null version counts as too old; a non-empty string that System.Version
        /// cannot parse makes the constructor throw.
        /// </summary>
        private static bool CanUseNewProperty(string requiredVersion, string? actualVersion)
        {
            if (string.IsNullOrEmpty(actualVersion))
            {
                return false;
            }

            var version = new Version(actualVersion);
            var requiredVersionAsVersion = new Version(requiredVersion);

            return version >= requiredVersionAsVersion;
        }
    }
}
#nullable disable
