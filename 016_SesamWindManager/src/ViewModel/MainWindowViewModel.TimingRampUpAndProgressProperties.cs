/*
 * Exposes the main window's bindable settings for simulation timing, the wind force node, the
 * initial condition before a dynamic run, progress counters, the uploaded file and the seismic
 * options. Most setters write straight into Model.ProjectSettings or a backing field and then
 * raise change notifications for every property derived from that value, so bound controls refresh
 * together. The timing setters keep TimeIncrement no larger than TimeStep and rerun
 * IsThereErrorInTiming with the current values. The ramp-up, static-equilibrium and no-condition
 * flags work like a radio group, as do the three seismic modes, and the result counters share
 * modelUpdateLock.
 */
using System;
using System.IO;
using System.Windows;
using MELVENIX.Sesam.Wind.Helpers.Math;
using static SesamWindManager.Controls.InformationBox;
using MELVENIX.Sesam.Wind.Helpers.Feature;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Prediction;
using SesamWindManager.Models;
using SesamWindModel;

#nullable disable
namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Returns true when the time steps do not nest, checking pairs with Basics.IsMultipleOf. The
    /// per-load-case flag and simulationLength are accepted but not read.
    /// </summary>
    internal static bool CheckTimeValuesNotOk(bool checkForQuasiStaticAnalysisOnly, bool useSimulationLengthPerLoadCase, double simulationLength, double waveTimeStep, double combinedTimeStep, double outputPostProcessingTimeIncrement)
    {

        // A quasi-static check only relates the wave and combined steps to the output increment;
        // the wave step is not compared with the combined step.
        if (checkForQuasiStaticAnalysisOnly)
        {
            return (!Basics.IsMultipleOf(waveTimeStep, outputPostProcessingTimeIncrement)
                    || !Basics.IsMultipleOf(combinedTimeStep, outputPostProcessingTimeIncrement));
        }
        // A dynamic check needs the wave step to fit both the combined step and the output
        // increment, while the output increment and combined step may nest in either direction.
        return (!Basics.IsMultipleOf(waveTimeStep, combinedTimeStep)
                || !Basics.IsMultipleOf(waveTimeStep, outputPostProcessingTimeIncrement)
                || (!Basics.IsMultipleOf(outputPostProcessingTimeIncrement, combinedTimeStep) && !Basics.IsMultipleOf(combinedTimeStep, outputPostProcessingTimeIncrement)));
    }

    /// <summary>
    /// Global and per-load-case simulation length are opposite flags kept in step by each setter
    /// calling the other.
    /// </summary>
    public bool UseSimulationLengthGlobal
    {
        get
        {
            // The getter writes to the settings: when neither flag is set, a read turns global on,
            // so the pair never shows as both off.
            if (!Model.ProjectSettings.UseSimulationLengthGlobal && !Model.ProjectSettings.UseSimulationLengthPerLoadCase)
            {
                Model.ProjectSettings.UseSimulationLengthGlobal = true; //set to default value
            }

            return Model.ProjectSettings.UseSimulationLengthGlobal;
        }
        set
        {
            if (value != Model.ProjectSettings.UseSimulationLengthGlobal)
            {
                Model.ProjectSettings.UseSimulationLengthGlobal = value;
                OnPropertyChanged(() => UseSimulationLengthGlobal);
                // The new value is stored before the partner setter runs, so the partner's call
                // back in here sees no change and the mutual recursion stops after one round.
                // Setting false therefore sets per-load-case true, and that path also triggers the
                // timing check.
                UseSimulationLengthPerLoadCase = !value;
                OnPropertyChanged(() => SimulationLengthPerLoadCaseVisibility);
            }
        }
    }

    public bool UseSimulationLengthPerLoadCase
    {
        get
        {
            return Model.ProjectSettings.UseSimulationLengthPerLoadCase;
        }
        set
        {
            if (value != Model.ProjectSettings.UseSimulationLengthPerLoadCase)
            {
                Model.ProjectSettings.UseSimulationLengthPerLoadCase = value;
                OnPropertyChanged(() => UseSimulationLengthPerLoadCase);
                UseSimulationLengthGlobal = !value;
                // Timing validity is rechecked with the current stored values whenever the mode
                // flips, whichever of the two flags was set.
                IsThereErrorInTiming(SeastateSimlength, TimeStep, TimeIncrement, OutputPostProcessingTimeIncrement);
                OnPropertyChanged(() => SimulationLengthPerLoadCaseVisibility);
            }
        }
    }
    /// <summary>
    /// No equality guard: every assignment raises notifications, including for the derived
    /// per-load-case enable flag.
    /// </summary>
    public bool SimulationLengthChangeIsEnabled
    {
        get => simulationLengthChangeIsEnabled;
        set
        {
            simulationLengthChangeIsEnabled = value;
            OnPropertyChanged(() => SimulationLengthChangeIsEnabled);
            OnPropertyChanged(() => UseSimulationLengthPerLoadCaseIsEnabled);
        }
    }

    /// <summary>
    /// Changes to FloatingWorkflowOn are not notified from here, so this value refreshes only when
    /// SimulationLengthChangeIsEnabled is set.
    /// </summary>
    public bool UseSimulationLengthPerLoadCaseIsEnabled => SimulationLengthChangeIsEnabled && !FloatingWorkflowOn;

    public Visibility SimulationLengthPerLoadCaseVisibility => BooleanToVisibility(Model.SimulationLengthPerLoadCaseVisible());


    public double SmallestWavePeriod
    {
        get
        {
	        // Reading the value clears its error flag, so a binding refresh resets the error
	        // state. The other timing getters below do the same.
	        SmallestWavePeriodError = false;
	        return Model.ProjectSettings.SmallestWavePeriod;
        }
        set
        {
            // Differences up to 1e-13 are treated as no change, so recomputed values that differ
            // only by rounding raise no notification.
            if (Basics.NearlyEqual(Model.ProjectSettings.SmallestWavePeriod, value, 1e-13)) return;
            Model.ProjectSettings.SmallestWavePeriod = value;
            OnPropertyChanged(() => SmallestWavePeriod);
        }
    }

    public ColorSchemeDefinition TimingBoxColorScheme
    {
        get => timingBoxColorScheme;

        set
        {
            if (timingBoxColorScheme == value) return;
            timingBoxColorScheme = value;
            OnPropertyChanged(() => TimingBoxColorScheme);
        } 
    }

    public string TimingStatusText
    {
        get => timingStatusText;

        set
        {
            if (timingStatusText == value) return;
            timingStatusText = value;
            OnPropertyChanged(() => TimingStatusText);
        } 
    }

    public string TimingStatusLongText
    {
        get => timingStatusLongText;

        set
        {
            if (timingStatusLongText == value) return;
            timingStatusLongText = value;
            OnPropertyChanged(() => TimingStatusLongText);
        } 
    }

    /// <summary>
    /// The setter has no equality guard, so every assignment reruns the timing check and all its
    /// notifications.
    /// </summary>
    public double TimeStep
    {
        get
        {
	        TimeStepError = false;
	        return Model.ProjectSettings.TimeStep;
        }

        set
        {
            // The smallest wave period is tied to the step, for example a step of 0.1 gives 0.2.
            SmallestWavePeriod = value * 2.0;
            // This keeps TimeIncrement no larger than TimeStep. The stored step is still the old
            // one here, so TimeIncrement's own raise-the-step branch does not fire: with step 0.2
            // and increment 0.1, setting 0.05 lowers the increment to 0.05, and 0.05 is not above
            // 0.2.
            if (value < TimeIncrement)
            {
                TimeIncrement = value;
            }
            Model.ProjectSettings.TimeStep = value;
            // The new step is passed explicitly together with the possibly lowered increment.
            IsThereErrorInTiming(SeastateSimlength, value, TimeIncrement, OutputPostProcessingTimeIncrement);
            OnPropertyChanged(() => TimeIncrement);
            OnPropertyChanged(() => TimeStep);
            OnPropertyChanged(() => TimingStatusText);
            OnPropertyChanged(() => TimingStatusLongText);
            OnPropertyChanged(() => OutputPostProcessingTimeIncrement);

        }
    }

    public int WindForceNode
    {
        get
        {
	        WindForceNodeError = false;
	        // With no model loaded the node reads as 0.
	        return Model?.ProjectSettings.WindForceNode ?? 0;
        }
        set
        {
            // The write also happens when the stored node is not positive, so an invalid stored
            // value is repaired even if the same value is set again.
            if ((Model.ProjectSettings.WindForceNode <= 0) ||
                (Model.ProjectSettings.WindForceNode != value))
            {
                // Values of 0 or below become 1, so setting 0 stores node 1. The internal node
                // number and external name are then recomputed from the new node.
                Model.ProjectSettings.WindForceNode = value > 0 ? value : 1;
                SetUpInternalNodeNrAndExternalNodeName();
                OnPropertyChanged(() => WindForceNode);
            }
        }
    }

    public string WindForceNodeCoordinates
    {
        // The coordinates are one comma-separated "x,y,z" string, shown as "0,0,0" without a
        // model.
        get => Model == null ? "0,0,0" : Model.ProjectSettings.WindForceNodeCoordinates;
        set
        {
            if (Model.ProjectSettings.WindForceNodeCoordinates == value) return;
            Model.ProjectSettings.WindForceNodeCoordinates = value;
            SetUpInternalNodeNrAndExternalNodeName();
            OnPropertyChanged(() => WindForceNodeCoordinates);
        }
    }

    public string WindForceNodeCoordinatesX
    {
        // Each component is parsed from the shared string and formatted with the invariant
        // culture, so a decimal point never clashes with the comma separator.
        get { return Model == null ? "0" : MELVENIX.Sesam.Wind.Helpers.String.Parse.ConvertFromStringToVector(Model.ProjectSettings.WindForceNodeCoordinates).Item1.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        set
        {
            // The setter rebuilds the whole string from the new X and the current Y and Z. It then
            // goes through WindForceNodeCoordinates, so node lookup and notification run there.
            // The string value is inserted as given.
            string proposedStringVectorConversion = value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + WindForceNodeCoordinatesY + "," + WindForceNodeCoordinatesZ;
            WindForceNodeCoordinates = proposedStringVectorConversion;
        }
    }

    public string WindForceNodeCoordinatesY
    {
        get { return Model == null ? "0" : MELVENIX.Sesam.Wind.Helpers.String.Parse.ConvertFromStringToVector(Model.ProjectSettings.WindForceNodeCoordinates).Item2.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        set
        {
            // Same rebuild with the new Y in the middle position.
            string proposedStringVectorConversion = WindForceNodeCoordinatesX + "," + value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + WindForceNodeCoordinatesZ;
            WindForceNodeCoordinates = proposedStringVectorConversion;
        }
    }

    public string WindForceNodeCoordinatesZ
    {
        get { return Model == null ? "0" : MELVENIX.Sesam.Wind.Helpers.String.Parse.ConvertFromStringToVector(Model.ProjectSettings.WindForceNodeCoordinates).Item3.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        set
        {
            // Same rebuild with the new Z in the last position.
            string proposedStringVectorConversion = WindForceNodeCoordinatesX + "," + WindForceNodeCoordinatesY + "," + value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            WindForceNodeCoordinates = proposedStringVectorConversion;
        }
    }

    public double TimeIncrement
    {
        get
        {
	        TimeIncrementError = false;
	        return Model.ProjectSettings.TimeIncrement;
        }
        set
        {
            // An increment larger than the step raises the step first. For example, with step 0.1,
            // setting 0.2 makes the step 0.2 and the smallest wave period 0.4, then the increment
            // is stored as 0.2.
            if (value > Model.ProjectSettings.TimeStep)
            {
                TimeStep = value;
            }
            Model.ProjectSettings.TimeIncrement = value;
            IsThereErrorInTiming(SeastateSimlength, TimeStep, value, OutputPostProcessingTimeIncrement);
            OnPropertyChanged(() => TimeIncrement);
            OnPropertyChanged(() => TimingStatusText);
            OnPropertyChanged(() => TimingStatusLongText);
            // The splice file and the cloud header text are derived values, so they are refreshed
            // along with the increment.
            OnPropertyChanged(() => SpliceInputFile);
            OnPropertyChanged(() => OutputPostProcessingTimeIncrement);
            OnPropertyChanged(() => RunInCloudHeaderText);
        }
    }

    /// <summary>
    /// Returns CPU time in milliseconds, core count and peak memory for one load case. All three
    /// are zero when no structure file is set.
    /// </summary>
    public (long cpuTimeInMillies, long numberOfCores, long peakMemoryUsageInMtBytes) EstimatedRuntimePerLoadCase()
    {
        // A missing project folder becomes empty, so Path.Combine yields the structure file path
        // alone.
        var projectFolderPath = this.ProjectFolderPath ?? String.Empty;
        var structureFile = this.Model.ProjectSettings.StructureFile;
        if (String.IsNullOrEmpty(structureFile))
        {
            return (0L, 0L, 0L);
        }
        // The predictor takes TimeStep as its wave increment and the output post-processing
        // increment as its time increment. Water depth difference is fixed at zero, and the four
        // run flags are passed as one tuple.
        var predictor = new Predictor.PredictorInput
        {
            FemFile = Path.Combine(projectFolderPath, structureFile),
            MudLine = Model.ProjectSettings.BelowMud,
            WaterDepth = Model.ProjectSettings.Depth,
            WaterDepthDifference = 0d,
            WaveTimeIncrement = Model.ProjectSettings.TimeStep,
            TimeIncrement = Model.ProjectSettings.OutputPostProcessingTimeIncrement,
            SimLength = Model.ProjectSettings.SeastatsSimulationLength,
            StructureType = Model.ProjectSettings.StructureType,
            WorkspaceType = Model.ProjectSettings.WorkspaceType,
            WorkflowType = Model.ProjectSettings.WorkflowType,
            DoDynamicAnalysis = Model.ProjectSettings.DoDynamicAnalysis,
            DoDynamicAnalysisModal = Model.ProjectSettings.DoDynamicAnalysisModalSuperposition,
            Applications = (ShallRunWajac, ShallRunMerger, ShallRunSestra, ShallRunPostProcessing)
        };
        return Predictor.EstimateRuntimePerLoadCase(predictor);
    }

    public string RunInCloudHeaderText
    {
        get
        {
            // With estimates enabled, every read reruns the runtime estimate. The credit figure
            // comes from the selected wind-wave combination count, the per-case CPU milliseconds
            // and the constant 3.75 passed to EstimatedAmountOfCredits.
            if (Features.ShowRuntimePredictionEstimates)
            {
                var computeHoursPredicted = MELVENIX.Sesam.Wind.Prediction.Predictor.EstimatedAmountOfCredits(
                    NumberOfSelectedWindWaveCombinations,
                    EstimatedRuntimePerLoadCase().cpuTimeInMillies, 
                    3.75);
                // Invariant formatting with two decimals keeps the figure culture independent. The
                // underscore in the text marks the WPF access key.
                return FormattableString.Invariant($"In _Cloud... (Estimated use of about {computeHoursPredicted:0.00} credits (beta))");
            }
            return $"In _Cloud...";
        }
    }

    public double OutputPostProcessingTimeIncrement
    {
        get
        {
	        // This getter clears the same TimeIncrementError flag as TimeIncrement.
	        TimeIncrementError = false;
	        return Model.ProjectSettings.OutputPostProcessingTimeIncrement;
        }
        set
        {
            // Unlike TimeStep and TimeIncrement, this value is not tied to the others. It is only
            // stored and validated.
            Model.ProjectSettings.OutputPostProcessingTimeIncrement = value;
            IsThereErrorInTiming(SeastateSimlength, TimeStep, TimeIncrement, value);
            OnPropertyChanged(() => OutputPostProcessingTimeIncrement);
            OnPropertyChanged(() => TimingStatusText);
            OnPropertyChanged(() => TimingStatusLongText);
            OnPropertyChanged(() => SpliceInputFile);
            OnPropertyChanged(() => RunInCloudHeaderText);
        }
    }

    public double SuperelementOutputTimeIncrement
    {
        // Passed straight through to the settings without validation.
        get => Model.ProjectSettings.SuperelementOutputTimeStep;
        set
        {
            Model.ProjectSettings.SuperelementOutputTimeStep = value;
            OnPropertyChanged(() => SuperelementOutputTimeIncrement);
        }
    }

    /// <summary>
    /// Ramp-up can only be edited for a direct or modal-superposition dynamic analysis.
    /// </summary>
    public bool RampUpTimeIsEnabled => DoDynamicAnalysis || DoDynamicAnalysisModalSuperposition;

    public bool NoInitialCondition
    {
        get
        {
            // No initial condition means neither ramp-up nor static equilibrium is selected.
            return !(Model.ProjectSettings.IncludeRampUpTime || Model.ProjectSettings.UseStaticEquilibrium);

        }
        set
        {
            // Assigning false does nothing. The state leaves "none" only when ramp-up or static
            // equilibrium is chosen, as in a radio group.
            if (value)
            {
                Model.ProjectSettings.IncludeRampUpTime = false;
                Model.ProjectSettings.UseStaticEquilibrium = false;

                OnPropertyChanged(() => UseStaticEquilibrium);
                OnPropertyChanged(() => IncludeRampUpTime);
                OnPropertyChanged(() => LinearRamping);
                OnPropertyChanged(() => SmoothRamping);
                OnPropertyChanged(() => NoInitialCondition);
                OnPropertyChanged(() => RampingIsEnabled);
                OnPropertyChanged(() => LinearRamping);
                OnPropertyChanged(() => SmoothRamping);
            }
        }
    }

    public bool UseStaticEquilibrium
    {
        get => Model.ProjectSettings.UseStaticEquilibrium;
        set
        {
            if (Model.ProjectSettings.UseStaticEquilibrium == value) return;
            // Only selection acts: choosing equilibrium clears ramp-up, and assigning false
            // changes nothing.
            if (value)
            {
                Model.ProjectSettings.UseStaticEquilibrium = true;
                Model.ProjectSettings.IncludeRampUpTime = false;
                OnPropertyChanged(() => UseStaticEquilibrium);
                OnPropertyChanged(() => IncludeRampUpTime);
                OnPropertyChanged(() => LinearRamping);
                OnPropertyChanged(() => SmoothRamping);
                OnPropertyChanged(() => NoInitialCondition);
                OnPropertyChanged(() => RampingIsEnabled);
                OnPropertyChanged(() => LinearRamping);
                OnPropertyChanged(() => SmoothRamping);
            }
        }
    }

    public bool IncludeRampUpTime
    {
        get => Model.ProjectSettings.IncludeRampUpTime;
        set
        {
            if (Model.ProjectSettings.IncludeRampUpTime == value) return;
            // Choosing ramp-up clears static equilibrium and refreshes the ramp-up status text and
            // colour before notifying.
            if (value)
            {
                Model.ProjectSettings.IncludeRampUpTime = true;
                Model.ProjectSettings.UseStaticEquilibrium = false;
                UpdateRampUpTimeGuiTextAndColor();
                OnPropertyChanged(() => IncludeRampUpTime);
                OnPropertyChanged(() => RampingIsEnabled);
                OnPropertyChanged(() => UseStaticEquilibrium);
                OnPropertyChanged(() => NoInitialCondition);
                OnPropertyChanged(() => LinearRamping);
                OnPropertyChanged(() => SmoothRamping);
            }
        }
    }

    /// <summary>
    /// Applies a whole initial-condition setup at once, writing the settings directly rather than
    /// through the guarded setters.
    /// </summary>
    public void SetRampUp
        (bool includeRampUpTime, bool useStaticEquilibrium,
            double rampUpTime, int rampUpType)
    {
        // This condition is true unless both flags are requested. A request for both leaves the
        // stored flags unchanged.
        if ((!includeRampUpTime && !useStaticEquilibrium) ||
            (includeRampUpTime != useStaticEquilibrium))
        {
            Model.ProjectSettings.IncludeRampUpTime = includeRampUpTime;
            Model.ProjectSettings.UseStaticEquilibrium = useStaticEquilibrium;
        }

        // The time is stored without the negative clamp and the status refresh that the RampUpTime
        // setter does.
        Model.ProjectSettings.RampUpTime = rampUpTime;

        // A type of 3 selects linear ramping and 4 selects smooth ramping. Any other value leaves
        // the current ramping choice as it is.
        switch (rampUpType)
        {
            case 3:
                LinearRamping = true;
                break;
            case 4:
                SmoothRamping = true;
                break;
        }

        // Once ramp-up is on, one ramp shape must be chosen, so linear is the fallback.
        if (IncludeRampUpTime &&
            (!LinearRamping && !SmoothRamping))
        {
            LinearRamping = true;
        }
        OnPropertyChanged(() => IncludeRampUpTime);
        OnPropertyChanged(() => RampUpTime);
        OnPropertyChanged(() => RampingIsEnabled);
        OnPropertyChanged(() => UseStaticEquilibrium);
        OnPropertyChanged(() => NoInitialCondition);
        OnPropertyChanged(() => LinearRamping);
        OnPropertyChanged(() => SmoothRamping);

    }

    public double RampUpTime
    {
        get
        {
	        RampUpTimeError = false;
	        return Model.ProjectSettings.RampUpTime;
        }
        set
        {
            // Negative times are clamped, so -5 is stored as 0. The status is then refreshed
            // before the notifications.
            if (value < 0)
                value = 0;
            Model.ProjectSettings.RampUpTime = value;
            UpdateRampUpTimeGuiTextAndColor();
            OnPropertyChanged(() => RampUpTime);
            OnPropertyChanged(() => RampUpTimeStatusBackgroundColor);
            OnPropertyChanged(() => RampUpTimeStatusText);
            OnPropertyChanged(() => RampUpTimeStatusLongText);
        }
    }

    public string RampUpTimeStatusBackgroundColor
    {
        get => rampUpTimeStatusBackgroundColor;

        set
        {
            if (rampUpTimeStatusBackgroundColor == value) return;
            rampUpTimeStatusBackgroundColor = value;
            OnPropertyChanged(() => RampUpTimeStatusBackgroundColor);
        } 
    }

    public string RampUpTimeStatusText
    {
        get => rampUpTimeStatusText;

        set
        {
            if (rampUpTimeStatusText == value) return;
            rampUpTimeStatusText = value;
            OnPropertyChanged(() => RampUpTimeStatusText);
            // The background colour is refreshed together with the text, since both describe the
            // same status.
            OnPropertyChanged(() => RampUpTimeStatusBackgroundColor);
        } 
    }

    public string RampUpTimeStatusLongText
    {
        get => rampUpTimeStatusLongText;

	set
        {
            if (rampUpTimeStatusLongText == value) return;
            rampUpTimeStatusLongText = value;
            OnPropertyChanged(() => RampUpTimeStatusLongText);
            OnPropertyChanged(() => RampUpTimeStatusBackgroundColor);
        } 
    }

    public string WaveWindTabProgressBarText
    {
        // A null text falls back to "Uploading", so assigning null restores that default.
        get => waveWindTabProgressBarText ?? "Uploading";
        set
        {
            waveWindTabProgressBarText = value;
            OnPropertyChanged(() => WaveWindTabProgressBarText);
        }
    }

    public int WaveWindTabProgressBarIsValue
    {
        get => waveWindTabProgressBarIsValue;
        set
        {
            waveWindTabProgressBarIsValue = value;
            OnPropertyChanged(() => WaveWindTabProgressBarIsValue);
            // The bar's visibility depends on this value, so it is notified as well.
            OnPropertyChanged(() => WaveWindTabProgressBarVisibility);
        }
    }

    public int NumberOfResultsCalculated
    {
        get
        {
            // The result counters share modelUpdateLock, so reads and writes from different
            // threads are serialized. The change notification is raised while the lock is held.
            lock (modelUpdateLock)
            {
                return numberOfResultsCalculated;
            }
        }
        set
        {
            lock (modelUpdateLock)
            {
                numberOfResultsCalculated = value;
                OnPropertyChanged(() => NumberOfResultsCalculated);
            }
        }
    }

    public int NumberOfUlsMemberResultsCalculated
    {
        get
        {
            lock (modelUpdateLock)
            {
                return numberOfUlsMemberResultsCalculated;
            }
        }
        set
        {
            lock (modelUpdateLock)
            {
                numberOfUlsMemberResultsCalculated = value;
                OnPropertyChanged(() => NumberOfUlsMemberResultsCalculated);
            }
        }
    }

    public int NumberOfUlsPunchResultsCalculated
    {
        get
        {
            lock (modelUpdateLock)
            {
                return numberOfUlsPunchResultsCalculated;
            }
        }
        set
        {
            lock (modelUpdateLock)
            {
                numberOfUlsPunchResultsCalculated = value;
                OnPropertyChanged(() => NumberOfUlsPunchResultsCalculated);
            }
        }
    }

    public int WaveWindTabProgressBarShallValue
    {
        get => waveWindTabProgressBarShallValue;
        set
        {
            waveWindTabProgressBarShallValue = value;
            OnPropertyChanged(() => WaveWindTabProgressBarShallValue);
        }
    }
    /// <summary>
    /// When set, the next read of CleanUpConfigurationViewModel builds a fresh instance and clears
    /// this flag.
    /// </summary>
    public bool ResetCleanupConfiguration { get; set; }

    public string UploadedFileName
    {
        get
        {
            if (!string.IsNullOrEmpty(uploadedFileName))
            {
                return uploadedFileName;
            }
            return string.Empty;
        }
        set
        {
            // Only a path that exists at assignment time is kept. Otherwise the previous name
            // stays, though both properties are still notified.
            if (File.Exists(value))
            {
                uploadedFileName = value;
            }
            OnPropertyChanged(() => UploadedFileName);
            OnPropertyChanged(() => UploadedFileSize);
        }
    }

    public string UploadedFileSize
    {
        // The size is recomputed from the stored path on every read.
        get { return FileUtils.HumanReadableFileSizeString(uploadedFileName); }
    }

    public FilterAnalysisState FilterAnalysisState
    {
        get => filterAnalysisState;
        set
        {
            filterAnalysisState = value;
            OnPropertyChanged(() => FilterAnalysisState);
        }
    }

    /// <summary>
    /// View model for cleanup configuration
    /// </summary>
    public CleanUpConfigurationViewModel CleanUpConfigurationViewModel
    {
        get
        {
            // Without a model there is nothing to configure, so null is returned. Otherwise the
            // instance is created lazily and reused until a reset is requested.
            if (Model == null) return null;
            if (this.cleanupConfigurationViewModel == null || ResetCleanupConfiguration)
            {
                this.cleanupConfigurationViewModel = new CleanUpConfigurationViewModel(Model);
                ResetCleanupConfiguration = false;
            }
            return this.cleanupConfigurationViewModel;
        }
    }

    public bool ResetCloudDownloadConfiguration { get; set; }

    public CloudDownloadFilesConfigurationViewModel CloudDownloadConfigurationViewModel
    {
	    get
	    {
		    if (Model == null) return null;
		    // A new instance is built on every read, so nothing is kept between reads. The reset
		    // flag is only cleared.
		    cloudDownloadConfigurationViewModel = new CloudDownloadFilesConfigurationViewModel(Model);
		    if (ResetCloudDownloadConfiguration)
		    {
			    ResetCloudDownloadConfiguration = false;
		    }
		    return cloudDownloadConfigurationViewModel;
	    }
    }
    /// <summary>
    /// Each file-group visibility is computed by the model and converted for WPF.
    /// </summary>
    public Visibility InterfaceDisplacementFilesVisibility => BooleanToVisibility(Model.InterfaceDisplacementFilesVisible());

    public Visibility InterfaceLoadsFilesVisibility => BooleanToVisibility(Model.InterfaceLoadsFilesVisible());

    public Visibility SeismicAccelerationFilesVisibility => BooleanToVisibility(Model.SeismicAccelerationFilesVisible());

    public Visibility SeismicDisplacementFilesVisibility => BooleanToVisibility(Model.SeismicAccelerationFilesVisible());
    public bool DoNotUseSeismic
    {
        get
        {
            // Seismic is off when none of the three application modes is selected.
            return !(
                seismicApplicationPerPrescribedNode ||
                seismicApplicationSameForAllPrescribedNodes ||
                useSeismicApplicationPerZLevel
            );
        }
        set
        {
            // Turning seismic off clears all three modes, both in the backing fields and in the
            // settings. Assigning false changes nothing but still raises notifications.
            if (value)
            {
                seismicApplicationPerPrescribedNode = false;
                Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode = false;

                seismicApplicationSameForAllPrescribedNodes = false;
                Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes = false;

                useSeismicApplicationPerZLevel = false;
                Model.ProjectSettings.UseSeismicApplicationPerZLevel = false;

                OnPropertyChanged(() => UseSeismicApplicationPerZLevel);
                OnPropertyChanged(() => UseSeismicApplicationPerPrescribedNode);
                OnPropertyChanged(() => UseSeismicApplicationSameForAllPrescribedNodes);

                OnPropertyChanged(() => SeismicAccelerationFilesVisibility);
                OnPropertyChanged(() => SeismicDisplacementFilesVisibility);
                OnPropertyChanged(() => SuperElementSeismicVisibility);
            }
            OnPropertyChanged(() => DoNotUseSeismic);
            OnPropertyChanged(() => UseSeismic);
        }
    }

    /// <summary>
    /// Superelement seismic controls follow the same on/off state.
    /// </summary>
    public Visibility SuperElementSeismicVisibility => DoNotUseSeismic ? Visibility.Collapsed : Visibility.Visible;

    public bool UseSeismic
    {
        get => !DoNotUseSeismic;
    }

    public bool UseSeismicApplicationPerPrescribedNode
    {
        get => seismicApplicationPerPrescribedNode;
        set
        {
            if (seismicApplicationPerPrescribedNode != value)
            {
                seismicApplicationPerPrescribedNode = value;
                Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode = value;
                // Selecting per-node application clears the other two modes, keeping at most one
                // active. Clearing it leaves the other two as they are.
                if (value)
                {
                    seismicApplicationSameForAllPrescribedNodes = false;
                    Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes = false;
                    useSeismicApplicationPerZLevel = false;
                    Model.ProjectSettings.UseSeismicApplicationPerZLevel = false;
                }

                OnPropertyChanged(() => UseSeismicApplicationPerZLevel);
                OnPropertyChanged(() => UseSeismicApplicationPerPrescribedNode);
                OnPropertyChanged(() => UseSeismicApplicationSameForAllPrescribedNodes);

                OnPropertyChanged(() => SeismicAccelerationFilesVisibility);
                OnPropertyChanged(() => SeismicDisplacementFilesVisibility);
                OnPropertyChanged(() => SuperElementSeismicVisibility);
            }
        }
    }
}
