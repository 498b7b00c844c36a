/*
 * Exposes the project model's response-reconstruction, WASIM and Sesam Core settings as bindable
 * view-model properties. Getters read through null-conditional chains and fall back to empty
 * strings, zero or false. Setters create the ResponseReconstruction or ExplicitData containers
 * under ProjectSettings when needed, write the value, then raise change notifications for the
 * property and for the visibility and validation properties that depend on it. Several boolean
 * pairs are kept opposite: each setter writes its own flag and assigns the negation to its
 * partner, and equality guards stop the two setters from calling each other forever. Validation
 * results are computed fresh on every read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Cryptography;
using System.Threading.Channels;
using System.Windows;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.String;
using GALDALOR.Sesam.Wind.ExecutionModel;
using Newtonsoft.Json;
using SesamWindManager.Helpers;
using SesamWindManager.Validation;
using SesamWindModel;
using MELVENIX.Sesam.Wind.StructureCompute;
using MELVENIX.Sesam.Wind.Workflow;
using SesamWindManager.View;
using MELVENIX.Sesam.Insight.Integrator.Upload;
using MELVENIX.Sesam.Results.Floating;

namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Comma-separated list of integers stored in normalized form. The setter parses the input,
    /// drops duplicates and sorts the rest before joining them again. For example, "5,3,3,1"
    /// becomes the list 1, 3, 5 before it is turned back into a string.
    /// </summary>
    public string ResponseReconstructionMorisonList
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.MorisonList ?? string.Empty;
        set
        {
            // The guard compares the raw input with the stored normalized string. Input "3,1"
            // against a stored "1,3" therefore still writes and notifies, even though the
            // normalized result is the same.
            if (Model.ProjectSettings?.ResponseReconstruction?.MorisonList == value)
                return;

            // When ProjectSettings is null nothing is stored, but the notification below is still
            // raised, so the binding re-reads the empty default.
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

                // Create comma separated string from validated list of integers
                Model.ProjectSettings.ResponseReconstruction.MorisonList =
                    value.GetIntegersFromCommaSeparatedString().Distinct().ToList().OrderBy(x => x).CreateCommaSeparatedStringFromIntegers();
            }

            OnPropertyChanged(() => ResponseReconstructionMorisonList);
        }
    }

    /// <summary>
    /// The explicit offset and rotation setters have no equality guard. Each assignment writes the
    /// value and notifies, even if the value has not changed.
    /// </summary>
    public double ExplicitWasimMorisonDx
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitData?.Dx ?? 0.0;
        set
        {
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                // ExplicitData lives inside ResponseReconstruction, so the outer container must be
                // created first; the reverse order would dereference null.
                Model.ProjectSettings.ResponseReconstruction.ExplicitData ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData.Dx = value;
            }

            OnPropertyChanged(() => ExplicitWasimMorisonDx);
        }
    }

    public double ExplicitWasimMorisonDy
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitData?.Dy ?? 0.0;
        set
        {
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData.Dy = value;
            }

            OnPropertyChanged(() => ExplicitWasimMorisonDy);
        }
    }

    public double ExplicitWasimMorisonDz
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitData?.Dz ?? 0.0;
        set
        {
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData.Dz = value;
            }

            OnPropertyChanged(() => ExplicitWasimMorisonDz);
        }
    }

    /// <summary>
    /// Heel, Trim and RotZ are passed through InputCheck.GetDirectionBetweenMinus359And359 before
    /// they are stored. The getter returns the stored result, so after the notification a bound
    /// field shows the adjusted angle rather than the typed one.
    /// </summary>
    public double ExplicitWasimMorisonHeel
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitData?.Heel ?? 0.0;
        set
        {
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData.Heel = InputCheck.GetDirectionBetweenMinus359And359(value);
            }

            OnPropertyChanged(() => ExplicitWasimMorisonHeel);
        }
    }

    public double ExplicitWasimMorisonTrim
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitData?.Trim ?? 0.0;
        set
        {
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData.Trim = InputCheck.GetDirectionBetweenMinus359And359(value);
            }

            OnPropertyChanged(() => ExplicitWasimMorisonTrim);
        }
    }

    public double ExplicitWasimMorisonRotZ
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitData?.RotZ ?? 0.0;
        set
        {
            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstructionExplicitData();
                Model.ProjectSettings.ResponseReconstruction.ExplicitData.RotZ = InputCheck.GetDirectionBetweenMinus359And359(value);
            }

            OnPropertyChanged(() => ExplicitWasimMorisonRotZ);
        }
    }

    /// <summary>
    /// Turning this flag on or off changes which floating WASIM and workflow sections apply. The
    /// setter therefore refreshes a long list of dependent visibility properties as well as its own
    /// value.
    /// </summary>
    public bool ShallIncludeMorisonLoads
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads ?? false;
        set
        {
            // The null-conditional comparison yields null when ProjectSettings or
            // ResponseReconstruction is missing. A null never equals a bool, so setting false on a
            // missing container still goes on to create it.
            if (Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == value)
                return;

            if (Model.ProjectSettings != null)
            {
                Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
                Model.ProjectSettings.ResponseReconstruction.IncludeMorisonLoads = value;

                // Reset Floating WASIM steps when IncludeMorisonLoads is turned off
                if (!Model.ProjectSettings.ResponseReconstruction.IncludeMorisonLoads)
                {
                    // The four step flags are cleared through their public setters, not the model,
                    // so their own change notifications and any side effects in those setters also
                    // run.
                    ShallRunFloatingWasimSetup = false;
                    ShallRunFloatingWasimSolve = false;
                    ShallRunFloatingWasimSnapshots = false;
                    ShallRunFloatingWasimStru = false;
                }
            }

            // Each name below is a computed property that reads this flag. Leaving one out would
            // keep its binding showing a stale state until something else refreshes it.
            OnPropertyChanged(() => ShallIncludeMorisonLoads);
            OnPropertyChanged(() => FloatingWasimSetupMorisonOnlyVisible);
            OnPropertyChanged(() => FloatingWasimSetupVisible);
            OnPropertyChanged(() => FloatingWasimSnapshotsVisible);
            OnPropertyChanged(() => FloatingWasimSolveVisible);
            OnPropertyChanged(() => FloatingWasimStruVisible);
            OnPropertyChanged(() => FloatingWasimSnapshotsSettingsVisible);
            OnPropertyChanged(() => FloatingWasimSolveSettingsVisible);
            OnPropertyChanged(() => FloatingWasimStruSettingsVisible);
            OnPropertyChanged(() => StructuralAnalysisVisible);
            OnPropertyChanged(() => PostProcessingVisible);
            OnPropertyChanged(() => ShowResponseReconstructionWorkflow);
            OnPropertyChanged(() => SestraFilesVisible);
            OnPropertyChanged(() => InitialConditionVisible);
            OnPropertyChanged(() => AnalysisTypeVisible);
            OnPropertyChanged(() => SimulationTimingVisible);
            OnPropertyChanged(() => WasimSolveMassInputVisible);
            OnPropertyChanged(() => DepthVisible);
            OnPropertyChanged(() => EnvironmentVisible);
            OnPropertyChanged(() => SimulationLengthPerLoadCaseVisibility);
            OnPropertyChanged(() => ResponseReconstructionFilesValidationResult);
        }
    }

    /// <summary>
    /// Resolves the name of one response-reconstruction file. A name that is already set is
    /// returned as given. Otherwise the default name is built as prefix + "R" + superelement number
    /// + ".SIN", for example prefix "A" with superelement 2 gives "AR2.SIN". That default is
    /// returned only if such a file exists; otherwise the original empty value comes back. The
    /// result is a bare file name, not a full path.
    /// </summary>
    private string SetResponseReconstructionFileIfItExists(string filePrefix, string oneOfTheEightResponseReconstructionFiles)
    {
        if (!string.IsNullOrEmpty(oneOfTheEightResponseReconstructionFiles))
            return oneOfTheEightResponseReconstructionFiles;

        // Without settings, a project folder or a structure file, no superelement number can be
        // derived, so the empty string is returned.
        if (Model.ProjectSettings == null || ProjectFolderPath == null || string.IsNullOrEmpty(Model.ProjectSettings.StructureFile))
            return string.Empty;

        // This lookup can create an empty ResponseReconstruction container as a side effect.
        Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

        // The superelement number comes from the structure file's name, resolved under the project
        // folder.
        var superelementNumber = FileNames.GetSuperelementNumberFromStructureFileName(ProjectFolderPath.GetValidatedPathUnderRoot(Model.ProjectSettings.StructureFile));
        // The existence check looks inside PrecomputeSubFolderPath, resolved under the project
        // folder, when that path is set, and directly in the project folder otherwise.
        return !File.Exists(string.IsNullOrEmpty(Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath)
                ? ProjectFolderPath.GetValidatedPathUnderRoot($"{filePrefix}R{superelementNumber}.SIN")
                : ProjectFolderPath.GetValidatedPathUnderRoot(Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath)
                    .GetValidatedPathUnderRoot($"{filePrefix}R{superelementNumber}.SIN"))
        ? oneOfTheEightResponseReconstructionFiles
        :  $"{filePrefix}R{superelementNumber}.SIN";
    }

    /// <summary>
    /// The setter creates ProjectSettings and ResponseReconstruction if they are missing. File
    /// monitoring is restarted only when the path actually changes. The two re-read calls run on
    /// every assignment, including an unchanged one.
    /// </summary>
    public string PrecomputeSubFolderPath
    {
        get => Model?.ProjectSettings?.ResponseReconstruction?.PrecomputeSubFolderPath ?? "";
        set
        {
            Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
            Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

            if (Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath != value)
            {
                // The new path is stored before monitoring is set up and before the files are
                // read, so those calls see the new folder.
                Model.ProjectSettings.ResponseReconstruction.PrecomputeSubFolderPath = value;
                InitializeFileMonitoringForResponseDatabaseJson();
            }

            ReadResponseDatabaseJsonAndUpdateLoadConditionFields();
            ReadWadam1FemAndUpdateDepthField();

            OnPropertyChanged(() => PrecomputeSubFolderPath);
            OnPropertyChanged(() => ResponseReconstructionFilesValidationResult);
            OnPropertyChanged(() => WadamFileValidationResult);
        }
    }

    /// <summary>
    /// The setter stores the input folder and revalidates the response-reconstruction and Wadam
    /// files. It does not restart monitoring or re-read anything.
    /// </summary>
    public string PrecomputeInputFolderPath
    {
        get => Model?.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath ?? "";
        set
        {
            // This early return avoids creating containers when the value is unchanged. The check
            // is repeated after creation, against the newly created container.
            if (Model?.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath == value) return;

            Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
            Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

            if (Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath == value) return;
            Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath = value;

            OnPropertyChanged(() => PrecomputeInputFolderPath);
            OnPropertyChanged(() => ResponseReconstructionFilesValidationResult);
            OnPropertyChanged(() => WadamFileValidationResult);
        }
    }

    /// <summary>
    /// The getter has a side effect: if neither the structure-model flag nor the separate Morison
    /// flag is set, it sets the structure-model flag to true. Any read therefore leaves one of the
    /// two options selected. ProjectSettings must be non-null here.
    /// </summary>
    public bool WasimUseStructureModelFile
    {
       get
        {
            if (!Model.ProjectSettings.WasimUseStructureModelFile && !Model.ProjectSettings.SeparateMorisonModelFile)
                Model.ProjectSettings.WasimUseStructureModelFile = true;

            return Model.ProjectSettings.WasimUseStructureModelFile;
        }

       set
       {
           if (Model.ProjectSettings.WasimUseStructureModelFile == value) return;

           Model.ProjectSettings.WasimUseStructureModelFile = value;
           // Setting the partner to the negation calls its setter, which in turn assigns
           // WasimUseStructureModelFile = value. That assignment hits the equality guard above and
           // returns, which ends the recursion.
           UseMorisonModelFile = !value;

           OnPropertyChanged(() => WasimUseStructureModelFile);
           OnPropertyChanged(() => UseMorisonModelFile);
       }
    }

    /// <summary>
    /// UseMorisonModelFile is the opposite of WasimUseStructureModelFile. Its setter also refreshes
    /// the Morison model file validation, because that validation depends on the flag.
    /// </summary>
    public bool UseMorisonModelFile
    {
        get => Model.ProjectSettings.SeparateMorisonModelFile;

        set
        {
            if (Model.ProjectSettings.SeparateMorisonModelFile == value) return;

            Model.ProjectSettings.SeparateMorisonModelFile = value;
            WasimUseStructureModelFile = !value;

            OnPropertyChanged(() => UseMorisonModelFile);
            OnPropertyChanged(() => WasimUseStructureModelFile);
            OnPropertyChanged(() => MorisonModelFileValidationResult);
        }
    }

    public string MorisonModelFile
    {
        get => Model.ProjectSettings.MorisonModelFile ?? string.Empty;
        set
        {
            Model.ProjectSettings.MorisonModelFile = string.Empty;
            OnPropertyChanged(() => MorisonModelFile); // To clear the tooltip box

            // The stored name is trimmed, so leading and trailing spaces typed into the field are
            // dropped before validation.
            Model.ProjectSettings.MorisonModelFile = value.Trim();
            OnPropertyChanged(() => MorisonModelFile);
            OnPropertyChanged(() => MorisonModelFileValidationResult);
        }
    }

    /// <summary>
    /// Each read calls the validator with the current flag, folder and file values and caches
    /// nothing. Setters must raise a notification for this property whenever an input to it
    /// changes.
    /// </summary>
    public ValidationResult MorisonModelFileValidationResult => modelFileValidator.ValidateMorisonModelFile(
        UseMorisonModelFile, ProjectFolderPath, StructureFile, MorisonModelFile);

    /// <summary>
    /// Recomputed on every read from the project folder, the structure file, the structure type and
    /// the workflow type.
    /// </summary>
    public ValidationResult StructureModelFileValidationResult => ModelFileValidator.ValidateStructureModelFile(
        ProjectFolderPath, StructureFile, Model.ProjectSettings.StructureType,
        Model.ProjectSettings.WorkflowType);

    /// <summary>
    /// Recomputed on every read from the whole model and the project folder.
    /// </summary>
    public ValidationResult WadamFileValidationResult => ModelFileValidator.ValidateWadamModelFile(
        Model, ProjectFolderPath);

    /// <summary>
    /// Recomputed on every read. The setters for the Morison flag, the precompute folders and the
    /// explicit loading conditions notify it.
    /// </summary>
    public ValidationResult ResponseReconstructionFilesValidationResult =>
        ModelFileValidator.ValidateResponseReconstructionFiles(Model, ProjectFolderPath);

    /// <summary>
    /// This pair follows the same pattern as the model-file pair. If neither elevation option is
    /// set, the read selects the plain wave elevation file, and the setter keeps the components
    /// option opposite.
    /// </summary>
    public bool WasimSolveSimaUseWaveElevationFile
    {
        get
        {
            if (!Model.ProjectSettings.WasimSolveSimaUseWaveElevationFile &&
                !Model.ProjectSettings.WasimSolveSimaUseWaveComponentsElevationFile)
                Model.ProjectSettings.WasimSolveSimaUseWaveElevationFile = true;

            return Model.ProjectSettings.WasimSolveSimaUseWaveElevationFile;
        }
        set
        {
            if (Model.ProjectSettings.WasimSolveSimaUseWaveElevationFile == value) return;

            Model.ProjectSettings.WasimSolveSimaUseWaveElevationFile = value;
            WasimSolveSimaUseWaveComponentsElevationFile = !value;

            OnPropertyChanged(() => WasimSolveSimaUseWaveElevationFile);
            OnPropertyChanged(() => WasimSolveSimaUseWaveComponentsElevationFile);
        }
    }

    /// <summary>
    /// The response-reconstruction variant of the elevation choice. Unlike the project-level pair,
    /// its getter creates ProjectSettings and ResponseReconstruction on read before applying the
    /// same default.
    /// </summary>
    public bool WasimSolveResponseReconstructionSimaUseWaveElevationFile
    {
        get
        {
            Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
            Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

            if (!Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveElevationFile &&
                !Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveComponentsElevationFile)
                Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveElevationFile = true;

            return Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveElevationFile;
        }

        set
        {
            Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
            Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

            if (Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveElevationFile == value) return;

            Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveElevationFile = value;
            WasimSolveResponseReconstructionSimaUseWaveComponentsElevationFile = !value;

            OnPropertyChanged(() => WasimSolveResponseReconstructionSimaUseWaveElevationFile);
            OnPropertyChanged(() => WasimSolveResponseReconstructionSimaUseWaveComponentsElevationFile);
        }
    }

    public bool WasimSolveSimaUseWaveComponentsElevationFile
    {
        get => Model.ProjectSettings.WasimSolveSimaUseWaveComponentsElevationFile;

        set
        {
            if (Model.ProjectSettings.WasimSolveSimaUseWaveComponentsElevationFile == value) return;

            Model.ProjectSettings.WasimSolveSimaUseWaveComponentsElevationFile = value;
            WasimSolveSimaUseWaveElevationFile = !value;

            OnPropertyChanged(() => WasimSolveSimaUseWaveComponentsElevationFile);
            OnPropertyChanged(() => WasimSolveSimaUseWaveElevationFile);
        }
    }

    /// <summary>
    /// The getter is null-safe and returns false without creating any containers. The setter
    /// creates both containers and keeps the plain elevation option opposite.
    /// </summary>
    public bool WasimSolveResponseReconstructionSimaUseWaveComponentsElevationFile
    {
        get => Model?.ProjectSettings?.ResponseReconstruction?.WasimSolveSimaUseWaveComponentsElevationFile ?? false;

        set
        {
            Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
            Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();

            if (Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveComponentsElevationFile == value) return;

            Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveComponentsElevationFile = value;
            WasimSolveResponseReconstructionSimaUseWaveElevationFile = !value;

            OnPropertyChanged(() => WasimSolveResponseReconstructionSimaUseWaveComponentsElevationFile);
            OnPropertyChanged(() => WasimSolveResponseReconstructionSimaUseWaveElevationFile);
        }
    }

    /// <summary>
    /// The setter has no equality guard. Every assignment writes, notifies and revalidates the
    /// response-reconstruction files.
    /// </summary>
    public bool ExplicitWasimLoadingConditions
    {
        get => Model.ProjectSettings?.ResponseReconstruction?.ExplicitWasimLoadingConditions ?? false;
        set
        {
            Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
            Model.ProjectSettings.ResponseReconstruction ??= new SesamWindExtensionSetUpProjectSettingsResponseReconstruction();
            Model.ProjectSettings.ResponseReconstruction.ExplicitWasimLoadingConditions = value;

            OnPropertyChanged(() => ExplicitWasimLoadingConditions);
            OnPropertyChanged(() => ResponseReconstructionFilesValidationResult);
        }
    }

    /// <summary>
    /// The setter returns early when ProjectSettings is null. When the analysis method is response
    /// reconstruction, the screening and hot-spot checks exclude each other. For example, with the
    /// hot-spot check on, setting screening to true clears the hot-spot check through its setter.
    /// That nested call has value false, so it does not turn screening off again.
    /// </summary>
    public bool SesamCoreRunScreeningCheck
    {
        get => Model.ProjectSettings?.SesamCoreRunScreeningCheck ?? false;
        set
        {
            if (Model.ProjectSettings == null) return;
            // The property pattern matches only when ProjectSettings is non-null and binds its
            // current flag, so this is an equality guard.
            if (Model.ProjectSettings is { SesamCoreRunScreeningCheck: var sesamCoreRunScreeningCheck } && sesamCoreRunScreeningCheck == value) return;
            Model.ProjectSettings.SesamCoreRunScreeningCheck = value;

            if ((Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction ?? false) && value && SesamCoreRunHotSpotCheck)
                SesamCoreRunHotSpotCheck = false;

            OnPropertyChanged(() => SesamCoreRunScreeningCheck);
        }
    }

    /// <summary>
    /// This is the mirror of the screening setter. Turning the hot-spot check on under response
    /// reconstruction clears screening, and the nested assignment of false stops there.
    /// </summary>
    public bool SesamCoreRunHotSpotCheck
    {
        get => Model.ProjectSettings?.SesamCoreRunHotSpotCheck ?? false;
        set
        {
            // When ProjectSettings is null the pattern does not match, so the guard does not
            // return and the write goes ahead.
            if (Model.ProjectSettings is { SesamCoreRunHotSpotCheck: var sesamCoreRunHotSpotCheck } && sesamCoreRunHotSpotCheck == value) return;
            Model.ProjectSettings.SesamCoreRunHotSpotCheck = value;

            if ((Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction ?? false) && value && SesamCoreRunScreeningCheck)
                SesamCoreRunScreeningCheck = false;

            OnPropertyChanged(() => SesamCoreRunHotSpotCheck);
        }
    }

    /// <summary>
    /// The setter notifies only when the stored name actually changes. The value is stored as
    /// given, without trimming.
    /// </summary>
    public string SesamCoreHotSpotModelFile
    {
        get => Model.ProjectSettings?.SesamCoreHotSpotModelFile ?? string.Empty;
        set
        {
            if (Model.ProjectSettings?.SesamCoreHotSpotModelFile != value)
            {
                Model.ProjectSettings.SesamCoreHotSpotModelFile = value;
                OnPropertyChanged(() => SesamCoreHotSpotModelFile);
            }
        }
    }
}
