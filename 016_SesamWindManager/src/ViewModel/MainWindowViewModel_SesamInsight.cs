/*
 * Builds the view model for uploading analysis results and manages the authenticator that upload
 * uses. Fatigue and ultimate results are attached to a ResultsUploader, and a package-creation
 * task is started from the view model's current project settings. Both are handed to
 * SesamInsightUploaderViewModel together with the ensure and log-out methods as delegates, so that
 * view model can fetch or drop the cached authenticator later. The authenticator lives in a field
 * that is created on first request and cleared on log-out or on a creation error. A short
 * fatigue-mode description is added to the package only when the model's structure is floating.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MELVENIX.One.Compute.Platform.Client.Extensions;
using MELVENIX.Sesam.Insight.Integrator.Upload;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Cloud.Shared.CloudEnvironmentSettings;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.DamageResults.Floating;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel
    {
        /// <summary>
        /// structureType and workspaceType come from the caller. Every other package input is read
        /// from the view model's properties at the moment of the call, so they must already hold
        /// the project's values.
        /// </summary>
        private SesamInsightUploaderViewModel CreateSesamInsightUploaderViewModel(
            SesamWindModel.StructureType structureType,
            SesamWindModel.WorkspaceType workspaceType)
        {
            // The FLS export scope depends on a feature flag. When UploadAllResultsToSesamInsight
            // is set, every FLS result is exported; otherwise the scope is
            // OnlyFlsWothPositiveDamage.
            var resultsUploader = new ResultsUploader().AttachFlsResults(
                    FatDamResults,
                    MELVENIX.Sesam.Wind.Helpers.Feature.Features.UploadAllResultsToSesamInsight ? ResultExportScope.All : ResultExportScope.OnlyFlsWothPositiveDamage
                    )
                .AttachUlsResults(UlsResults);

            var packageCreationInput = new PackageCreationInput
            {
                ProjectFolderPath = ProjectFolderPath,
                Model = Model,
                SetupFileName = SetupFileName,
                StructureType = structureType,
                WorkspaceType = workspaceType,
                ShallUploadMemberCheckResults = ShallUploadMemberCheckResults,
                ShallUploadJointPunchCheckResults = ShallUploadJointPunchCheckResults,
                FloatingFlsReportType = FloatingFlsDamageReportType,
                FloatingFlsResults = FloatingFlsResults,
                FloatingFlsDescription = GenerateFloatingFlsDescription()
            };

            // The Task is passed to the uploader view model without being awaited, so this method
            // returns before the package is finished and the view model is left to wait for the
            // result.
            Task<FileCreationResult> uploadPackageCreator = new UploadPackageCreator().PrepareUploadPackage(packageCreationInput);

            // The first argument is the setup file name with its extension removed: "Tower.xml"
            // becomes "Tower".
            return new SesamInsightUploaderViewModel(System.IO.Path.GetFileNameWithoutExtension(SetupFileName),
                                                     uploadPackageCreator,
                                                     CurrentSesamInsightEnvironment,
                                                     resultsUploader,
                                                     EnsureSesamInsightUploaderOneComputePlatformClientAuthenticator
                                                     , LogOutFromSesamInsightUploaderOneComputePlatformClientAuthenticator,
                                                     TelemetryProxy);
        }

        /// <summary>
        /// Returns the cached authenticator and builds it on first use from the current
        /// environment's main URI, API id, authentication client id and reply URL. If no
        /// environment is configured, or if creation throws, the error is logged, the field is set
        /// to null and null is returned. Callers therefore have to cope with a null result, and the
        /// next call tries to create the authenticator again.
        /// </summary>
        private OneComputePlatformClientAuthenticatorNativeAutoRefresh EnsureSesamInsightUploaderOneComputePlatformClientAuthenticator()
        {
            try
            {
                // A missing environment is turned into an exception so that it goes through the
                // same log-and-return-null path as a failing constructor.
                ISesamInsightEnvironmentSettings sesamInsightEnvironmentSettings = CurrentSesamInsightEnvironment ?? throw new ApplicationException("Sesam Insight environment is not configured properly");
                if (sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefresh is null)
                {
                    sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefresh = new OneComputePlatformClientAuthenticatorNativeAutoRefresh(sesamInsightEnvironmentSettings.SesamInsightMainUri, sesamInsightEnvironmentSettings.SesamInsightApiId, sesamInsightEnvironmentSettings.SesamInsightAuthenticationClientId)
                    {
                        ClientAuthenticationRedirectUri = sesamInsightEnvironmentSettings.SesamInsightAuthenticationReplyUrl
                    };

                    // This debug line is written only when developer mode is visible and debug
                    // logging is on.
                    if (DeveloperModeEnabled == Visibility.Visible && Log.IsDebugEnabled)
                    {
                        Log.Debug("DEV DEBUG: SI authenticator created (should happen only once)");
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error($"Error during authentication to '{CurrentSesamInsightEnvironment}' and '{CurrentSesamInsightEnvironment?.SesamInsightMainUri}'. Exception: ", e);
                sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefresh = null;
            }

            return sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefresh;
        }

        private void LogOutFromSesamInsightUploaderOneComputePlatformClientAuthenticator()
        {
            // Clearing the field only drops the cached instance, and nothing else is called here.
            // The next call to EnsureSesamInsightUploaderOneComputePlatformClientAuthenticator
            // builds a fresh authenticator.
            sesamInsightUploaderOneComputePlatformClientAuthenticatorNativeAutoRefresh = null;
        }

        /// <summary>
        /// This method checks Model.ProjectSettings.StructureType, not the structureType argument
        /// given to CreateSesamInsightUploaderViewModel. With any mode other than NoProbability,
        /// the accumulation period is appended and pluralised above one: 1 gives "Time Period: 1
        /// year" and 20 gives "Time Period: 20 years".
        /// </summary>
        private string GenerateFloatingFlsDescription()
        {
            if (Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Floating)
            {
                if (ProbabilityMode != ProbabilityMode.NoProbability)
                {
                    return $"Mode: {ProbabilityMode}, Time Period: {AccumulateResultsYears} year{(AccumulateResultsYears > 1 ? "s" : "")}";
                }

                return $"Mode: {ProbabilityMode}";
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
