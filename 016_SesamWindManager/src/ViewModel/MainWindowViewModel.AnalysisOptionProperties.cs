/*
 * Exposes the main window's analysis options as bindable properties. Most of them read and write
 * Model.ProjectSettings and raise a change notification only when the stored value actually
 * changes. The feature toggles read and write static members of the Features type, so they are
 * shared by the whole process rather than held per project. Several setters cascade into other
 * setters: the three analysis types exclude each other, splice and stress stiffening exclude each
 * other, and response reconstruction refreshes a long list of visibility properties. A few getters
 * also have side effects, such as refreshing the yaw and wind headers, clearing DepthError or
 * filling in a default WAJAC input file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Math;
using SesamWindManager.Controls;
using SesamWindManager.Models;
using Feature = MELVENIX.Sesam.Wind.Helpers.Feature.Features;
using Path = System.IO.Path;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        #region Member properties

        public string SesamCoreScreeningModelFile
        {
            // Returns an empty string when no project settings are loaded, so a bound text box
            // shows nothing instead of null.
            get => Model.ProjectSettings?.SesamCoreScreeningModelFile ?? string.Empty;
            set
            {
                // The comparison is null-tolerant, and the notification is raised only on a real
                // change, which keeps repeated identical writes from the UI quiet.
                if (Model.ProjectSettings?.SesamCoreScreeningModelFile != value)
                {
                    Model.ProjectSettings.SesamCoreScreeningModelFile = value;
                    OnPropertyChanged(() => SesamCoreScreeningModelFile);
                }
            }
        }
        public string SesamCorePostProcessedElements
        {
            get => Model.ProjectSettings?.SesamCorePostProcessedElements ?? string.Empty;
            set
            {
                if (Model.ProjectSettings?.SesamCorePostProcessedElements != value)
                {
                    Model.ProjectSettings.SesamCorePostProcessedElements = value;
                    OnPropertyChanged(() => SesamCorePostProcessedElements);
                }
            }
        }
        public string SesamCorePostProcessedSets
        {
            get => Model.ProjectSettings?.SesamCorePostProcessedSets ?? string.Empty;
            set
            {
                if (Model.ProjectSettings?.SesamCorePostProcessedSets != value)
                {
                    Model.ProjectSettings.SesamCorePostProcessedSets = value;
                    OnPropertyChanged(() => SesamCorePostProcessedSets);
                }
            }
        }

        /// <summary>
        /// SesamCoreDebug only.
        /// </summary>
        public bool SesamCoreDebug { get; set; }

        /// <summary>
        /// Floating line calculation between FLS global loads and FLS Sesam results
        /// </summary>
        public bool AllowUploadingFloatingResultsFeature
        {
            // Feature is an alias for the Features type, so this reads a static member and the
            // toggle applies to every view model instance.
            get => Feature.UploadFloatingFlsToSesamInsight;
            set
            {
               Feature.UploadFloatingFlsToSesamInsight = value;
               OnPropertyChanged(() => AllowUploadingFloatingResultsFeature);
            }
        }
       
        /// <summary>
        /// Feature to allow wave slam and slap to be applied by FIOV in SeSam Core
        /// </summary>
        public bool AllowWaveSlamAndSlapFeature
        {
            get => Feature.WaveSlamAndSlap;
            set
            {
                Feature.WaveSlamAndSlap = value;
                OnPropertyChanged(() => AllowWaveSlamAndSlapFeature);
            }
        }

        /// <summary>
        /// Feature to allow picking multiple load files for FLS analysis
        /// </summary>
        public bool AllowMultipleLoadFilesFeature
        {
            get => Feature.MultipleLoadFilesSupport;
            set
            {
                Feature.MultipleLoadFilesSupport = value;
                OnPropertyChanged(() => AllowMultipleLoadFilesFeature);
            }
        }

        /// <summary>
        /// Feature to allow score, will activate AllowScoreForBeamUls.
        /// </summary>
        public bool AllowScoreForBeamUls
        {
            get => Feature.AllowScoreForBeamUls;
            set
            {
                Feature.AllowScoreForBeamUls = value;
                // The null-conditional assignment is skipped when Model or its ProjectSettings is
                // null, so the static feature flag is still updated and the notifications below
                // still run. When settings exist, the project's code-check flag mirrors the
                // feature.
                Model?.ProjectSettings?.CodeCheckWithSesamCore = value;

                OnPropertyChanged(() => AllowScoreForBeamUls);
                // Toggling the score feature changes which input groups apply, so the environment,
                // framework-file and Sesam Core file visibilities are re-queried along with the
                // flag itself.
                OnPropertyChanged(() => EnvironmentVisible);
                OnPropertyChanged(() => FrameworkFilesVisible);
                OnPropertyChanged(() => SesamCoreFilesVisible);
            }
        }

        /// <summary>
        /// Feature to allow the inclusion of Bladed structure's hydrodynamic line load in the final hydrodynamic structure load sent to Sesam. It is false by default, 
        /// and the Bladed structure's hydrodynamic line load is ignored for the final hydrodynamic structure load. 
        /// MELVENIX note: The MELVENIX interpretation of Bladed structure's hydrodynamic line load is that it is the wave component of the structural dynamics load calculated 
        /// from the rigid body structure motion while the MELVENIX calculated structural dynamics load takes into account of the flexibility of the structure.
        /// For structure with low flexibility, the MELVENIX calculated hydrodynamic line load could be close to that of the Bladed, therefore, it makes no difference for 
        /// the final structural FLS analysis results even if Bladed load is included in the hydrodynamic structure load sent to Sesam. For high flexible structure, 
        /// the MELVENIX calculated hydrodynamic load could have a higher frequency response, which excites higher structure dynamic response, than that of the Bladed load, 
        /// therefore, it will give higher fatigue damages.
        /// We suggest that you don't include Bladed load, and let MELVENIX calculate the structural dynamic load, which is believed to be the real wave load on the structure.
        /// </summary>
        public bool IncludeBladedLineLoads
        {
            get => Feature.IncludeBladedLineLoads;
            set
            {
                Feature.IncludeBladedLineLoads = value;
                OnPropertyChanged(() => IncludeBladedLineLoads);
            }
        }

        /// <summary>
        /// Add extra feature to show runtime estimation to user
        /// </summary>
        public bool ShowRuntimePredictionEstimates
        {
            get => Feature.ShowRuntimePredictionEstimates;
            set
            {
                Feature.ShowRuntimePredictionEstimates = value;
                // Only the header text is notified, because the prediction flag is consumed
                // through RunInCloudHeaderText and this property itself is not re-raised.
                OnPropertyChanged(() => RunInCloudHeaderText);
            }
        }

        public bool ShowResponseReconstructionWorkflow
        {
            // True only when response reconstruction is selected and the structure is floating;
            // for example, a fixed structure with reconstruction enabled still reports false.
            get => Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true
                && Model.ProjectSettings.StructureType == StructureType.Floating;
            set
            {
                // Missing settings objects are created first, so the workflow can be switched on
                // even for a project whose settings have no analysis method yet.
                Model.ProjectSettings ??= new SesamWindExtensionSetUpProjectSettings();
                Model.ProjectSettings.AnalysisMethod ??= new SesamWindExtensionSetUpProjectSettingsAnalysisMethod();
                Model.ProjectSettings.AnalysisMethod.ResponseReconstruction = value;
                // Response reconstruction and direct load generation are kept as opposites, so
                // setting true stores ResponseReconstruction=true and DirectLoadGeneration=false,
                // and the reverse for false.
                Model.ProjectSettings.AnalysisMethod.DirectLoadGeneration = !value;
                ShallRunResponseReconstruction = value;

                // The flag was just written, so this amounts to value && SesamCoreRunHotSpotCheck.
                // With value=true and a hot spot check, screening is turned off; in every other
                // combination screening is turned on.
                if (Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true && SesamCoreRunHotSpotCheck)
                {
                    SesamCoreRunScreeningCheck = false;
                }
                else
                {
                    SesamCoreRunScreeningCheck = true;
                }
                // Each workflow-dependent visibility is re-queried, including this property
                // itself, since its getter also depends on the structure type.
                OnPropertyChanged(() => FloatingWasimSetupVisible);
                OnPropertyChanged(() => FloatingWasimSnapshotsVisible);
                OnPropertyChanged(() => FloatingWasimSolveVisible);
                OnPropertyChanged(() => FloatingWasimSetupMorisonOnlyVisible);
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
                OnPropertyChanged(() => SimulationLengthPerLoadCaseVisibility);
            }
        }

        public bool SaveDisplacementsToFileEnabled
        {
            // Reads as false when no settings are loaded.
            get => Model.ProjectSettings?.SaveDisplacementsToFile ?? false;
            set
            {
                // An unchanged value returns early, so no notification is raised for redundant
                // writes.
                if (Model.ProjectSettings?.SaveDisplacementsToFile == value)
                    return;
                Model.ProjectSettings.SaveDisplacementsToFile = value;
                OnPropertyChanged(() => SaveDisplacementsToFileEnabled);
            }
        }

        public bool SesamCoreExtraCmdLineArgsEnabled
        {
            get => Model.ProjectSettings?.SesamCoreExtraCmdLineArgsEnabled ?? false;
            set
            {
                if (Model.ProjectSettings?.SesamCoreExtraCmdLineArgsEnabled == value)
                    return;
                Model.ProjectSettings.SesamCoreExtraCmdLineArgsEnabled = value;
                OnPropertyChanged(() => SesamCoreExtraCmdLineArgsEnabled);
            }
        }

        public string SesamCoreExtraCmdLineArgs
        {
            // An empty string stands in for missing settings so the bound text box never receives
            // null.
            get => Model.ProjectSettings?.SesamCoreExtraCmdLineArgs ?? string.Empty;
            set
            {
                if (Model.ProjectSettings?.SesamCoreExtraCmdLineArgs == value)
                    return;
                Model.ProjectSettings.SesamCoreExtraCmdLineArgs = value;
                OnPropertyChanged(() => SesamCoreExtraCmdLineArgs);
            }
        }

        /// <summary>
        /// Minimum elevation Z for the access platforms/walkways.
        /// </summary>
        public double StructureFileMinZ
        {
            // Unlike most options here, the elevation bounds live in view-model fields, not in the
            // project settings.
            get => structureFileMinZ;
            set
            {
                // Values that Basics.NearlyEqual judges equal within 1e-13 are treated as
                // unchanged, so tiny floating-point noise from text round-trips raises no
                // notification.
                if (Basics.NearlyEqual(structureFileMinZ, value, 1e-13))
                    return;

                structureFileMinZ = value;
                OnPropertyChanged(() => StructureFileMinZ);
            }
        }

        /// <summary>
        /// Maximum elevation Z for the access platforms/walkways.
        /// </summary>
        public double StructureFileMaxZ
        {
            get => structureFileMaxZ;
            set
            {
                if (Basics.NearlyEqual(structureFileMaxZ, value, 1e-13))
                    return;

                structureFileMaxZ = value;
                OnPropertyChanged(() => StructureFileMaxZ);
            }
        }

        /// <summary>
        /// Force a validation of the Structure File TextBox, so the layout updates immediately.
        /// </summary>
        private void RevalidateStructureFileTextBox()
        {
            // Returns silently when the window or its binding is not available, so it can be
            // called before the window exists.
            var textBox = MainWindow?.StructureFileTextBox;
            if (textBox == null)
                return;

            var bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);
            if (bindingExpression == null)
                return;

            // UpdateSource pushes the text box's current text back into its bound source property,
            // which runs the binding's validation again and refreshes the error display without
            // the user editing the text.
            bindingExpression.UpdateSource();
        }

        /// <summary>
        /// Visibility of the structure file error box.
        /// </summary>
        public Visibility StructureFileErrorBoxVisible
        {
            get => structureFileErrorBoxVisible;
            set
            {
                // Assigning the same visibility returns early to avoid a redundant layout pass.
                if (structureFileErrorBoxVisible == value)
                    return;

                structureFileErrorBoxVisible = value;
                OnPropertyChanged(() => StructureFileErrorBoxVisible);
            }
        }

        /// <summary>
        /// Structure File tooltip
        /// </summary>
        public string StructureFileToolTip
        {
            get
            {
                // With no project folder or no structure file there is nothing to resolve, so no
                // tooltip is shown.
                if (string.IsNullOrEmpty(ProjectFolderPath) || string.IsNullOrEmpty(StructureFile))
                    return string.Empty;

                // The structure file is resolved against the project folder by
                // FileUtils.GetValidatedPathUnderRoot. An existing file shows its resolved path;
                // otherwise the same path is shown prefixed with "Cannot find file ".
                var resultPath = FileUtils.GetValidatedPathUnderRoot(ProjectFolderPath, StructureFile);
                return (File.Exists(resultPath))
                    ? resultPath
                    : "Cannot find file " + resultPath;
            }
        }

        /// <summary>
        /// Number of EigenValues used for ModalSuperposition
        /// </summary>
        public int NumberOfEigenvaluesUsedForModalSuperPosition
        {
            get => Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition;
            set
            {
                // Negative counts are clamped to 0, for example -3 is stored as 0. The
                // notification is raised on every write, even if the value is unchanged.
                Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition = value > 0 ? value : 0;
                OnPropertyChanged(() => NumberOfEigenvaluesUsedForModalSuperPosition);
            }
        }

        /// <summary>
        /// Number of internal modes for superelement
        /// </summary>
        public int NumberOfInternalModesForSuperelement
        {
            get => Model.ProjectSettings.NumberOfInternalModesForSuperelement;
            set
            {
                // Same clamping as the eigenvalue count: any value below 1 is stored as 0.
                Model.ProjectSettings.NumberOfInternalModesForSuperelement = value > 0 ? value : 0;
                OnPropertyChanged(() => NumberOfInternalModesForSuperelement);
            }
        }

        /// <summary>
        /// Generate a response for each discrete wind speed through a specified number of revolutions (integer).
        /// </summary>
        public int WaveLoadCaseNumber
        {
            get
            {
                // Reading the value also clears DepthError, so each read by a binding resets that
                // flag.
                DepthError = false;

                return Model.ProjectSettings.LoadCaseNumber;
            }
            set
            {
                // The minimum is 1 rather than 0, so an entry of 0 or -2 is stored as 1.
                Model.ProjectSettings.LoadCaseNumber = value > 0 ? value : 1;
                OnPropertyChanged(() => WaveLoadCaseNumber);
            }
        }

        /// <summary>
        /// Rayleigh damping Stiffness matrix factor 
        /// </summary>
        public string RayleighDampingStiffnessMatrixFactor
        {
            // Formatting uses the invariant culture, so the text always uses "." as the decimal
            // separator, whatever the user's locale.
            get => Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor.ToString(CultureInfo.InvariantCulture);
            set
            {
                // Input is truncated to its first 10 characters before parsing. For example,
                // "0.00012345678" becomes "0.00012345", which parses to 1.2345E-05.
                if (value.Length > 10)
                    value = value[..10];

                // Text that does not parse leaves the stored factor unchanged and raises no
                // notification.
                if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
                {
                    Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor = result;
                    OnPropertyChanged(() => RayleighDampingStiffnessMatrixFactor);
                }
            }
        }

        /// <summary>
        /// Rayleigh damping Mass matrix factor 
        /// </summary>
        public string RayleighDampingMassMatrixFactor
        {
            get => Model.ProjectSettings.RayleighDampingMassMatrixFactor.ToString(CultureInfo.InvariantCulture);
            set
            {
                // Same 10-character truncation and invariant parsing as the stiffness factor;
                // unparsable text keeps the previous factor.
                if (value.Length > 10)
                    value = value[..10];

                if (double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
                {
                    Model.ProjectSettings.RayleighDampingMassMatrixFactor = result;
                    OnPropertyChanged(() => RayleighDampingMassMatrixFactor);
                }
            }
        }

        /// <summary>
        /// Shall Do Calculate Damping For Superelement
        /// </summary>
        public bool ShallDoCalculateDampingForSuperelement
        {
            get => Model.ProjectSettings.CalculateDampingForSuperelement;
            set
            {
                // No change check: every write raises the notification.
                Model.ProjectSettings.CalculateDampingForSuperelement = value;
                OnPropertyChanged(() => ShallDoCalculateDampingForSuperelement);
            }
        }

        /// <summary>
        /// Constant acceleration of gravity in m/s2.
        /// </summary>
        public double Gravity
        {
            get => Model.ProjectSettings.Gravity;
            set
            {
                // Writes within 1e-13 of the stored gravity are ignored.
                if (Basics.NearlyEqual(Model.ProjectSettings.Gravity, value, 1e-13))
                    return;
                Model.ProjectSettings.Gravity = value;
                OnPropertyChanged(() => Gravity);
            }
        }

        /// <summary>
        /// Wind Turbine Mass in kg
        /// </summary>
        public double WindTurbineMass
        {
            get => Model.ProjectSettings.WindTurbineMass;
            set
            {
                // The near-equality check compares the raw input, so entering -5 while 0 is stored
                // still passes here, stores 0 and notifies.
                if (Basics.NearlyEqual(Model.ProjectSettings.WindTurbineMass, value, 1e-13))
                    return;
                // Zero and negative masses are stored as 0, so the stored mass is never negative.
                if (value <= 0d)
                {
                    Model.ProjectSettings.WindTurbineMass = 0;
                }
                else
                {
                    Model.ProjectSettings.WindTurbineMass = value;
                }
                OnPropertyChanged(() => WindTurbineMass);
            }
        }
        public double TurbineBendingMoment
        {
            get
            {
                // Reading the moment also refreshes the yaw and wind-direction column headers, so
                // they follow the current annotation-only state whenever the binding reads this
                // value.
                UpdateWindDirAndYawErrorColumns(YawErrorAndWindDirAreForAnnotationOnly(Model.ProjectSettings));
                return Model.ProjectSettings.TurbineBendingMoment;
            }
            set
            {
                if (Basics.NearlyEqual(Model.ProjectSettings.TurbineBendingMoment, value, 1e-13))
                    return;
                // The moment is stored before the headers are refreshed, because
                // YawErrorAndWindDirAreForAnnotationOnly reads it from the settings.
                Model.ProjectSettings.TurbineBendingMoment = value;
                UpdateWindDirAndYawErrorColumns(YawErrorAndWindDirAreForAnnotationOnly(Model.ProjectSettings));
                OnPropertyChanged(() => YawErrorWindDirectionTooltipVisibility);
                OnPropertyChanged(() => TurbineBendingMoment);
            }
        }
        public bool InstantaneousSurfaceElevation
        {
            // This property and CalmSea act as a radio pair over the single
            // BuoyancyAndMarineGrowth setting.
            get => Model.ProjectSettings.BuoyancyAndMarineGrowth == BuoyancyAndMarineGrowthType.InstantaneousSurfaceElevation;
            set
            {
                // Only a true value changes the model. A false write from the UI is ignored,
                // because selecting the other option sets the mode.
                if (value)
                {
                    Model.ProjectSettings.BuoyancyAndMarineGrowth = BuoyancyAndMarineGrowthType.InstantaneousSurfaceElevation;
                }
                OnPropertyChanged(() => InstantaneousSurfaceElevation);
                // The partner option is notified too, so its radio button re-reads the shared mode
                // and unchecks.
                OnPropertyChanged(() => CalmSea);
            }
        }

        public bool CalmSea
        {
            get => Model.ProjectSettings.BuoyancyAndMarineGrowth == BuoyancyAndMarineGrowthType.CalmSea;
            set
            {
                // Mirrors InstantaneousSurfaceElevation: true selects calm sea, while false leaves
                // the mode as it is.
                if (value)
                {
                    Model.ProjectSettings.BuoyancyAndMarineGrowth = BuoyancyAndMarineGrowthType.CalmSea;
                }

                OnPropertyChanged(() => CalmSea);
                OnPropertyChanged(() => InstantaneousSurfaceElevation);
            }
        }

        public Visibility YawErrorWindDirectionTooltipVisibility
        {
            get
            {
                // The tooltip is shown exactly when yaw error and wind direction are
                // annotation-only.
                if (!YawErrorAndWindDirAreForAnnotationOnly(Model.ProjectSettings))
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        public bool IncludeSelfWeight
        {
            get => Model.ProjectSettings.IncludeSelfWeight;
            set
            {
                if (Model.ProjectSettings.IncludeSelfWeight != value)
                {
                    // The flag is stored before the header refresh, because the annotation-only
                    // check reads IncludeSelfWeight from the settings.
                    Model.ProjectSettings.IncludeSelfWeight = value;
                    UpdateWindDirAndYawErrorColumns(YawErrorAndWindDirAreForAnnotationOnly(Model.ProjectSettings));
                    OnPropertyChanged(() => IncludeSelfWeight);
                    OnPropertyChanged(() => YawErrorWindDirectionTooltipVisibility);
                }
            }
        }


        internal static bool YawErrorAndWindDirAreForAnnotationOnly(SesamWindExtensionSetUpProjectSettings projectSettings)
        {
            // Returns false, meaning the yaw and wind columns take effect, only when settings
            // exist, the workspace is not FLS, self weight is included and the bending moment is
            // non-zero within 1e-13. For example, a non-FLS workspace with self weight and a
            // moment of 0 returns true.
            if (projectSettings != null && projectSettings.WorkspaceType != WorkspaceType.FLS && projectSettings.IncludeSelfWeight && !Basics.IsZero(projectSettings.TurbineBendingMoment, 1e-13))
            {
                return false;
            }
            return true;
        }

        public string YawHeaderText
        {
            get => yawHeaderText;
            set
            {
                // No change check: each assignment notifies, and the header refresh assigns this
                // text on every call.
                yawHeaderText = value;
                OnPropertyChanged(() => YawHeaderText);
            }
        }

        public string WindDirHeaderText
        {
            get => windDirHeaderText;
            set
            {
                windDirHeaderText = value;
                OnPropertyChanged(() => WindDirHeaderText);
            }
        }

        public void UpdateWindDirAndYawErrorColumns(bool showParenthesis = false)
        {
            // In annotation-only mode both headers are wrapped in parentheses, giving "(Yaw",
            // newline, "Error)"; otherwise they read "Yaw", newline, "Error".
            string leftParenthesis = string.Empty;
            string rightParenthesis = string.Empty;
            if (showParenthesis)
            {
                leftParenthesis = "(";
                rightParenthesis = ")";
            }

            YawHeaderText = $"{leftParenthesis}Yaw{Environment.NewLine}Error{rightParenthesis}";
            WindDirHeaderText = $"{leftParenthesis}Wind{Environment.NewLine}Dir.{rightParenthesis}";
            // The window is asked to update its wave and wind layout after the headers change. The
            // call is skipped when no window is attached.
            MainWindow?.WaveWindUpdateLayout();
        }

        public bool DoQuasiStaticAnalysis
        {
            // Quasi-static analysis is held in a view-model field, whereas the two dynamic
            // analysis types are stored in the project settings.
            get => doQuasiStaticAnalysis;
            set
            {
                if (doQuasiStaticAnalysis != value)
                {
                    // The field is set before the cascade below. When DoDynamicAnalysis is
                    // cleared, its setter enables the pile-soil box through
                    // IncludePileSoilCheckBoxEnabled, which already needs to see quasi-static as
                    // true.
                    doQuasiStaticAnalysis = value;
                    // CheckAnalysisTypeChange runs only when switching away from a dynamic type
                    // that is still set, and before those flags are cleared.
                    if ((DoDynamicAnalysisModalSuperposition || DoDynamicAnalysis) && value)
                    {
                        CheckAnalysisTypeChange();
                    }
                    // The three analysis types exclude each other: choosing quasi-static clears
                    // both dynamic types. Leaving quasi-static disables pile soil and switches
                    // splice off, because splice needs quasi-static.
                    if (value)
                    {
                        DoDynamicAnalysisModalSuperposition = false;
                        DoDynamicAnalysis = false;
                        IncludePileSoilCheckBoxEnabled = true;
                    }
                    else
                    {
                        IncludePileSoilCheckBoxEnabled = false;
                        ShallRunSplice = false;
                    }
                    // Timing is checked again with the current simulation values, because the
                    // selected analysis type changed.
                    IsThereErrorInTiming(SeastateSimlength, TimeStep, TimeIncrement, OutputPostProcessingTimeIncrement);
                    OnPropertyChanged(() => DoQuasiStaticAnalysis);
                    OnPropertyChanged(() => ShallRunSplice);
                    OnPropertyChanged(() => IncludePileSoilCheckBoxEnabled);
                    OnPropertyChanged(() => DoQuasiStaticAnalysisWithoutPileSoil);
                    OnPropertyChanged(() => RampUpTimeIsEnabled);
                    OnPropertyChanged(() => RampingIsEnabled);
                    OnPropertyChanged(() => RunInCloudHeaderText);
                }
            }
        }

        public bool DoQuasiStaticAnalysisWithoutPileSoil
        {
            // Mirrors DoQuasiStaticAnalysis. ShallRunSplice re-raises it so dependent bindings
            // refresh.
            get => DoQuasiStaticAnalysis;
        }

        public bool IncludePileSoilCheckBoxEnabled
        {
            get => includePileSoilCheckBoxEnabled;
            set
            {
                // A request to enable the pile-soil box is honoured only when
                // FrameworkVersionOkForPileSoil passes and quasi-static analysis is selected;
                // otherwise the box is forced off.
                if (FrameworkVersionOkForPileSoil() && DoQuasiStaticAnalysis)
                {
                    includePileSoilCheckBoxEnabled = value;
                }
                else
                {
                    includePileSoilCheckBoxEnabled = false;
                }

                // Notifies even when the value is unchanged, so the checkbox re-reads after a
                // forced false.
                OnPropertyChanged(() => IncludePileSoilCheckBoxEnabled);
            }
        }

        public bool DoDynamicAnalysis
        {
            get => Model.ProjectSettings.DoDynamicAnalysis;
            set
            {
                if (Model.ProjectSettings.DoDynamicAnalysis != value)
                {
                    Model.ProjectSettings.DoDynamicAnalysis = value;
                    // CheckAnalysisTypeChange runs only when moving from quasi-static to this
                    // dynamic type.
                    if (DoQuasiStaticAnalysis && value)
                    {
                        CheckAnalysisTypeChange();
                    }
                    if (value)
                    {
                        DoDynamicAnalysisModalSuperposition = false;
                        // Clearing quasi-static runs its false branch, which disables pile soil
                        // and switches splice off.
                        DoQuasiStaticAnalysis = false;
                    }
                    // Selecting dynamic analysis disables the pile-soil box. Clearing it requests
                    // enabling, which IncludePileSoilCheckBoxEnabled grants only if quasi-static
                    // is already selected.
                    IncludePileSoilCheckBoxEnabled = !value;
                    IsThereErrorInTiming(SeastateSimlength, TimeStep, TimeIncrement, OutputPostProcessingTimeIncrement);
                    OnPropertyChanged(() => DoDynamicAnalysis);
                }
            }
        }

        public bool DoDynamicAnalysisModalSuperposition
        {
            get => Model.ProjectSettings.DoDynamicAnalysisModalSuperposition;
            set
            {
                if (Model.ProjectSettings.DoDynamicAnalysisModalSuperposition != value)
                {
                    Model.ProjectSettings.DoDynamicAnalysisModalSuperposition = value;
                    // Same rules as DoDynamicAnalysis: a check on leaving quasi-static, mutual
                    // exclusion with the other two types, and the pile-soil box follows the
                    // inverse of the value.
                    if (DoQuasiStaticAnalysis && value)
                    {
                        CheckAnalysisTypeChange();
                    }
                    if (value)
                    {
                        DoDynamicAnalysis = false;
                        DoQuasiStaticAnalysis = false;
                    }
                    IncludePileSoilCheckBoxEnabled = !value;
                    IsThereErrorInTiming(SeastateSimlength, TimeStep, TimeIncrement, OutputPostProcessingTimeIncrement);
                    OnPropertyChanged(() => DoDynamicAnalysisModalSuperposition);
                }
            }
        }

        public bool ShowPileSoilInformationBox
        {
            // The pile-soil information box appears only with the fixed workflow on and splice
            // enabled.
            get => FixedWorkflowOn && ShallRunSplice;
        }

        public Controls.InformationBox.ColorSchemeDefinition PileSoilBoxColorScheme
        {
            get => pileSoilBoxColorScheme;
            set
            {
                if (pileSoilBoxColorScheme != value)
                {
                    pileSoilBoxColorScheme = value;
                    OnPropertyChanged(() => PileSoilBoxColorScheme);
                }
            }
        }

        public string PileSoilStatusText
        {
            get => pileSoilStatusText;
            set
            {
                if (pileSoilStatusText != value)
                {
                    pileSoilStatusText = value;
                    OnPropertyChanged(() => PileSoilStatusText);
                }
            }
        }

        public bool ShowPileSoilDetails
        {
            // The details link is shown whenever a long status text is present.
            get => !string.IsNullOrEmpty(PileSoilStatusLongText);
        }

        public string PileSoilStatusLongText
        {
            get => pileSoilStatusLongText;
            set
            {
                if (pileSoilStatusLongText != value)
                {
                    pileSoilStatusLongText = value;
                    OnPropertyChanged(() => PileSoilStatusLongText);
                    // ShowPileSoilDetails is computed from the long text, so it is re-raised with
                    // it.
                    OnPropertyChanged(() => ShowPileSoilDetails);
                }
            }
        }

        /// <summary>
        /// Do pile soil. Splice responses will be included.
        /// </summary>
        public bool ShallRunSplice
        {
            get => Model.ProjectSettings.RunSplice;
            set
            {
                // Splice can be turned on only while quasi-static analysis is selected. A true
                // request in any other state falls into the else branch and switches splice off.
                if (DoQuasiStaticAnalysis && value)
                {
                    // The early returns stop the loop with ShallDoStressStiffening: each setter
                    // calls the other, and the nested call returns immediately once the state
                    // already matches.
                    if (Model.ProjectSettings.RunSplice)
                        return;
                    Model.ProjectSettings.RunSplice = true;
                    // Splice and stress stiffening exclude each other, so enabling splice switches
                    // stiffening off.
                    ShallDoStressStiffening = false;
                }
                else
                {
                    if (!Model.ProjectSettings.RunSplice)
                        return;
                    Model.ProjectSettings.RunSplice = false;
                }
                // The status texts and colour are rebuilt before the notifications below, so
                // bindings read the updated values.
                UpdatePileSoilGuiTextAndColor();

                OnPropertyChanged(() => ShallRunSplice);
                OnPropertyChanged(() => DoQuasiStaticAnalysisWithoutPileSoil);
                OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
                OnPropertyChanged(() => ShowPileSoilInformationBox);
                OnPropertyChanged(() => PileSoilBoxColorScheme);
                OnPropertyChanged(() => PileSoilStatusText);
                OnPropertyChanged(() => PileSoilStatusLongText);
            }
        }

        /// <summary>
        /// Flag to determine of stress stiffening will be performed
        /// </summary>
        public bool ShallDoStressStiffening
        {
            get => Model.ProjectSettings.ShallDoStressStiffening;
            set
            {
                if (Model.ProjectSettings.ShallDoStressStiffening != value)
                {
                    Model.ProjectSettings.ShallDoStressStiffening = value;
                    // Enabling stiffening switches splice off. That nested setter sees RunSplice
                    // true, clears it and refreshes the pile-soil box.
                    if (value)
                    {
                        ShallRunSplice = false;
                    }
                    OnPropertyChanged(() => ShallDoStressStiffening);
                }
            }
        }

        /// <summary>
        /// Load case to be modified by the stress stiffening
        /// </summary>
        public int StressStiffeningLoadCase
        {
            get => Model.ProjectSettings.StressStiffeningLoadCaseNumber;
            set
            {
                // Only a real change is stored and notified.
                if (Model.ProjectSettings.StressStiffeningLoadCaseNumber != value)
                {
                    Model.ProjectSettings.StressStiffeningLoadCaseNumber = value;
                    OnPropertyChanged(() => StressStiffeningLoadCase);
                }
            }
        }

        public string SelectedWajacInpFile
        {
            get
            {
                // When nothing is selected, the getter adopts "WAJAC.INP" if the list contains it.
                // It writes the field without raising a notification.
                if (string.IsNullOrEmpty(selectedWajacInpFile) && WajacInpFilesList.Contains("WAJAC.INP"))
                {
                    selectedWajacInpFile = "WAJAC.INP";
                }
                return selectedWajacInpFile;
            }
            set
            {
                // A null selection, for example when the list is refreshed, falls back to
                // "WAJAC.INP" even if that file is not in the list.
                if (value == null)
                {
                    value = "WAJAC.INP";
                }
                if (selectedWajacInpFile != value)
                {
                    selectedWajacInpFile = value;
                    OnPropertyChanged(() => SelectedWajacInpFile);
                    // The file list is notified along with the selection, so the combo box
                    // re-reads its items.
                    OnPropertyChanged(() => WajacInpFilesList);
                }
            }
        }
        #endregion
    }
}
