/*
 * Names the Wasim executables of a floating analysis and the input files they need, as constants
 * and static arrays. There is no logic here.
 */
namespace MELVENIX.Sesam.Wind.InputCreator
{
    /// <summary>
    /// The Wasim programs of a floating analysis and the input files each needs in the workspace.
    /// </summary>
    public static class FloatingWasim
    {
        public const string WasimBjrExe = "wasim_bjr.exe";
        public const string WasimSetupExe = "wasim_setup.exe";
        public const string WasimSolveExe = "wasim_solve.exe";
        public const string WasimSnapshotsExe = "wasim_snapshots.exe";
        public const string WasimStruExe = "wasim_stru.exe";
        public const string WasimReconExes = "wasim_recon.exe";
        public const string WasimReconExeW32 = "wasim_reconw32.exe";

        /// <summary>
        /// These are the inputs shared by setup, solve and snapshots. The fields are read-only
        /// references, but any caller can still replace the array elements.
        /// </summary>
        public static readonly string[] RequirementDataCommonInputFiles = { "Wasim_setup.inp", "Wasim_solve.inp", "Wasim_snapshots.inp" };
        public static readonly string[] RequirementDataWasimStruInputFiles = { "Wasim_stru.inp" };
        public static readonly string[] RequirementDataWasimStruTemplateFiles = { "Wasim_stru_template.inp" };
    }
}
