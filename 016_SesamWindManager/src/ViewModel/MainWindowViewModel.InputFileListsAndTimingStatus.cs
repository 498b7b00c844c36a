/*
 * Exposes the input-file lists and the timing status of a project's settings for data binding.
 * There are three families of input files: the WAJAC sea-state files, the framework files and the
 * SesamCore files. Each family keeps a count of additional files in Model.ProjectSettings and
 * derives its name list from that count, one base name plus one numbered name per additional file.
 * Setters write through to the settings and raise change notifications for every dependent
 * property. The sea-state list is paged through a window that starts at wajacListViewedFrom.
 * Timing checks run from the SeastateSimlength setter and from SetSimulationLengthAndTimeSteps.
 * Both go through IsThereErrorInTiming, which first builds the explanatory texts, then classifies
 * any error, and finally calls ApplyTimingResult to set the colour scheme and the short status
 * text.
 */
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using static SesamWindManager.Controls.InformationBox;
using SesamWindManager.Helpers;
using SesamWindModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// Gets or sets the wajac files to show in the combo box
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<WajacFileInfo> WajacFiles
        {
            get
            {
                return wajacFiles;
            }
            set
            {
                // Replacing the collection also changes NumberOfSeaStateFiles, which is 0 for an
                // empty collection, and the end of the visible window, so those are re-announced
                // together with WajacFiles.
                wajacFiles = value;
                OnPropertyChanged(() => WajacFiles);
                OnPropertyChanged(() => NumberOfSeaStateFiles);
                OnPropertyChanged(() => WajacListViewedTo);
                RefreshNotificationWorkflowSettings();
            }
        }

        /// <summary>
        /// The index we start viewing the wajac files in
        /// </summary>
        public int WajacListViewedFrom { get => wajacListViewedFrom; set 
            {
                // A start equal to the additional-file count is still accepted, so the window can
                // show just the last file. Any value above it, or a missing settings object,
                // leaves the window unchanged and raises nothing.
                if (Model?.ProjectSettings is null || value > Model.ProjectSettings.NumberOfAdditionalSeaStateFiles)
                {
                    return;
                }
                wajacListViewedFrom = value;
                OnPropertyChanged(() => WajacListViewedFrom);
                OnPropertyChanged(() => WajacListViewedTo);
                // Moving the start also moves the computed end, so both are announced before the
                // shown list is rebuilt.
                UpdateWajacFilesList();
            } }
        /// <summary>
        /// Gets or sets the index of the wajac file finishing the list
        /// </summary>
        public int WajacListViewedTo
        {
            get
            {
                if (Model?.ProjectSettings is null)
                {
                    return 0;
                }
                // The total file count is the additional count plus the base file, so the end is
                // capped there. For example, with a window size of 20, a start of 10 and 24
                // additional files, Min(30, 25) gives 25. Any exception while reading falls back
                // to 0.
                try { return Math.Min(wajacListViewedFrom + OnlyShowSoManyDlcsInLog, Model.ProjectSettings.NumberOfAdditionalSeaStateFiles + 1); }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of additional sea state files.
        /// Values below 0 are ignored.
        /// </summary>
        public int NumberOfAdditionalSeaStateFiles
        {
            // Returns 0 rather than throwing when the model or its settings are not loaded yet.
            get { return Model?.ProjectSettings?.NumberOfAdditionalSeaStateFiles ?? 0; }
            set
            {
                // A missing settings object, an unchanged value or a negative value leaves
                // everything as it is and raises no notifications.
                if (Model?.ProjectSettings is null ||
                    Model.ProjectSettings.NumberOfAdditionalSeaStateFiles == value ||
                    value < 0)
                {
                    return;
                }

                Model.ProjectSettings.NumberOfAdditionalSeaStateFiles = value;

                // Clamp WajacListViewedFrom so we never request an access beyond array bounds
                if (value < wajacListViewedFrom)
                {
                    // The backing field is written directly instead of through the
                    // WajacListViewedFrom setter, so the list rebuild in that setter does not run
                    // here. For example, a start of 30 with a new count of 12 becomes 12.
                    wajacListViewedFrom = Math.Max(0, value);
                    OnPropertyChanged(() => WajacListViewedFrom);
                }

                // Every property derived from the count is re-announced: the window end, the
                // generated WAJAC name list and the visibility of the range control.
                OnPropertyChanged(() => NumberOfAdditionalSeaStateFiles);
                OnPropertyChanged(() => WajacListViewedTo);
                OnPropertyChanged(() => WajacInpFilesList);
                OnPropertyChanged(() => IsSeaStateFilesViewRangeVisible);
            }
        }

        /// <summary>
        /// Gets whether the view range control should be visible.
        /// Only visible when the number of additional wajac files reaches <see cref="OnlyShowSoManyDlcsInLog"/>
        /// </summary>
        public bool IsSeaStateFilesViewRangeVisible
        {
            // Compares the additional count, not the total, with the window size. With a window
            // size of 20, the control shows up once there are 20 additional files, which is 21 in
            // total.
            get => NumberOfAdditionalSeaStateFiles >= OnlyShowSoManyDlcsInLog;
        }

        /// <summary>
        /// Gets or sets the number of sea state files. Offset by 1, since the 1st, one, isn't related to Seastate files, since it exists for fixed-direct and
        /// integrated purposes 
        /// </summary>
        public int NumberOfSeaStateFiles
        {
            get
            {
                // An empty or missing collection reports 0 even when the settings hold a positive
                // additional count.
                if (WajacFiles == null || !WajacFiles.Any())
                {
                    return 0;
                }

                return NumberOfAdditionalSeaStateFiles + 1;
            }

            set
            {
                // Totals below 1 are ignored because the base file always counts. A total of 5
                // stores 4 additional files, which raises its own notifications, and then the
                // shown list is rebuilt.
                if (value < 1)
                {
                    return;
                }

                NumberOfAdditionalSeaStateFiles = value - 1;
                UpdateWajacFilesList();
                OnPropertyChanged(() => NumberOfSeaStateFiles);
            }
        }

        /// <summary>
        /// Gets the list of seastate input files used to run DLCs in the cloud in parallel. 
        /// </summary>
        /// <remarks>DLCs = Design Load Cases</remarks>
        public List<string> WajacInpFilesList
        {
            get
            {
                // The base name is always first, followed by numbered names for indices 1 to N.
                // With two additional files the list has three entries. If name generation throws,
                // the entries collected so far are returned.
                var additionalFileNames = new List<string>
                {
                    "WAJAC.INP"
                };
                try
                {
                    for (int i = 1; i <= NumberOfAdditionalSeaStateFiles; i++)
                    {
                        additionalFileNames.Add(InputFileNameUtil.GenerateInputFileNameWithNumber("WAJAC.INP", i));
                    }
                }
                catch { } // model not yet intialized

                return additionalFileNames;
            }
        }

        /// <summary>
        /// Finds or creates the settings entry for a framework file and derives its number from the
        /// name. The extension is removed, and the name is number 0 when it equals the base name or
        /// is null. Otherwise the text after the base name is parsed: "Framework_const3.jnl"
        /// becomes "Framework_const3", and the text after the 15-character base is "3", giving
        /// number 3. A remainder that is not an integer, or a name shorter than the base, makes
        /// this method throw.
        /// </summary>
        internal InputFileSpecification GetCreateFrameworkInputFileSpecification(string fileName)
        {
            var ifs = Model.ProjectSettings.FrameworkFiles;
            string fileNameNoExtension = Path.GetFileNameWithoutExtension(fileName);
            string frameworkConstNoExtension = Path.GetFileNameWithoutExtension("Framework_const.jnl");
            int number = fileNameNoExtension == null || fileNameNoExtension.Equals(frameworkConstNoExtension) ? 0 : Convert.ToInt32(fileNameNoExtension.Substring(frameworkConstNoExtension.Length));
            // With no array yet, the file becomes the only entry, with Lifetime 1. The same
            // instance is returned, so callers' edits to it land in the settings.
            if (ifs == null)
            {
                InputFileSpecification v = new() { Number = number, Name = fileName, Lifetime = 1 };
                Model.ProjectSettings.FrameworkFiles = new InputFileSpecification[] { v };
                return v;
            }
            // Names match exactly, including the extension. SingleOrDefault throws if two entries
            // share the name.
            InputFileSpecification ifs2 = ifs.SingleOrDefault(f => f.Name == fileName);

            // Arrays cannot grow, so a new entry is appended through a list and the settings get a
            // new array. An existing entry keeps its Lifetime and only has its number refreshed.
            if (ifs2 == null)
            {
                ifs2 = new InputFileSpecification() { Number = number, Name = fileName, Lifetime = 1 };
                var fileLst = ifs.ToList();
                fileLst.Add(ifs2);
                Model.ProjectSettings.FrameworkFiles = fileLst.ToArray();
            }
            else
            {
                ifs2.Number = number;
            }
            return ifs2;
        }


        /// <summary>
        /// Works the same way as the framework version, using the SesamCore base name and the
        /// SesamCoreFiles array. Here a new entry is appended with LINQ Append instead of through a
        /// list.
        /// </summary>
        internal InputFileSpecification GetCreateSesamCoreInputFileSpecification(string fileName)
        {
            var ifs = Model.ProjectSettings.SesamCoreFiles;
            string fileNameNoExtension = Path.GetFileNameWithoutExtension(fileName);
            string sesamCoreConstNoExtension = Path.GetFileNameWithoutExtension("SesamCore_const.jnl");
            int number = fileNameNoExtension == null || fileNameNoExtension.Equals(sesamCoreConstNoExtension) ? 0 : Convert.ToInt32(fileNameNoExtension.Substring(sesamCoreConstNoExtension.Length));
            if (ifs == null)
            {
                InputFileSpecification v = new() { Number = number, Name = fileName, Lifetime = 1 };
                Model.ProjectSettings.SesamCoreFiles = new InputFileSpecification[] { v };
                return v;
            }
            InputFileSpecification ifs2 = ifs.SingleOrDefault(f => f.Name == fileName);

            if (ifs2 == null)
            {
                ifs2 = new InputFileSpecification() { Number = number, Name = fileName, Lifetime = 1 };
                Model.ProjectSettings.SesamCoreFiles = ifs.Append(ifs2).ToArray();
            }
            else
            {
                ifs2.Number = number;
            }
            return ifs2;
        }

        /// <summary>
        /// Gets the frameworks files list available
        /// </summary>
        public List<string> FrameworkFilesList { get {
                // Built the same way as the WAJAC list. The count getter used here has no null
                // guard, so a missing model throws inside the try and only the base name is
                // returned.
                var additionalFileNames = new List<string>()
                {
                    "Framework_const.jnl"
                };
                try
                {
                    for (int i = 1; i <= NumberOfAdditionalFrameworkFiles; i++)
                    {
                        additionalFileNames.Add(InputFileNameUtil.GenerateInputFileNameWithNumber("Framework_const.jnl", i));
                    }
                }
                catch { } // model not yet intialized
                return additionalFileNames;
            } }

        /// <summary>
        /// Gets the sesamcore files list available
        /// </summary>
        public List<string> SesamCoreFilesList
        {
            get
            {
                // Base SesamCore name first, then one numbered name for each additional SesamCore
                // file.
                var additionalFileNames = new List<string>()
                {
                    "SesamCore_const.jnl"
                };
                try
                {
                    for (int i = 1; i <= NumberOfAdditionalSesamCoreFiles; i++)
                    {
                        additionalFileNames.Add(InputFileNameUtil.GenerateInputFileNameWithNumber("SesamCore_const.jnl", i));
                    }
                }
                catch { } // model not yet intialized
                return additionalFileNames;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<FrameworkFileInfo> FrameworkFiles
        {
            get
            {
                return frameworkFiles;
            }
            set
            {
                // The visibility and the total count both depend on whether the collection has
                // items, so they are re-announced with it.
                frameworkFiles = value;
                OnPropertyChanged(() => FrameworkFiles);
                OnPropertyChanged(() => FrameworkFilesVisibility);
                OnPropertyChanged(() => NumberOfFrameworkFiles);
            }
        }

        public Visibility FrameworkFilesVisibility
        {
            get
            {
                // Hidden when the collection is missing or empty, so the grid does not show an
                // empty frame.
                if (FrameworkFiles == null || !FrameworkFiles.Any())
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<FrameworkFileInfo> SesamCoreFiles
        {
            get
            {
                return sesamCoreFiles;
            }
            set
            {
                sesamCoreFiles = value;
                OnPropertyChanged(() => SesamCoreFiles);
                OnPropertyChanged(() => SesamCoreFilesVisibility);
                OnPropertyChanged(() => NumberOfSesamCoreFiles);
            }
        }

        public Visibility SesamCoreFilesVisibility
        {
            get
            {
                if (SesamCoreFiles == null || !SesamCoreFiles.Any())
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// The WajacFiles setter does not raise a notification for this property, so the binding
        /// only re-reads it when it is refreshed some other way.
        /// </summary>
        public Visibility WajacFilesVisibility
        {
            get
            {
                if (WajacFiles == null || !WajacFiles.Any())
                {
                    return Visibility.Collapsed;
                }

                return Visibility.Visible;
            }
        }

        public int NumberOfAdditionalFrameworkFiles
        {
            // Unlike the sea-state count, this reads the settings directly and needs
            // Model.ProjectSettings to be non-null.
            get { return Model.ProjectSettings.NumberOfAdditionalFrameworkFiles; }
            set
            {
                // Unchanged and negative values are ignored. ULSRunVisibility is re-announced
                // because it depends on this count being above zero.
                if (Model.ProjectSettings.NumberOfAdditionalFrameworkFiles != value && value >= 0)
                {
                    Model.ProjectSettings.NumberOfAdditionalFrameworkFiles = value;
                    OnPropertyChanged(() => NumberOfAdditionalFrameworkFiles);
                    OnPropertyChanged(() => FrameworkFilesList);
                    OnPropertyChanged(() => ULSRunVisibility);
                }
            }
        }
        public int NumberOfAdditionalSesamCoreFiles
        {
            get { return Model.ProjectSettings.NumberOfAdditionalSesamCoreFiles; }
            set
            {
                // Same rule as the framework count: only a changed, non-negative value is stored,
                // and then the generated name list is re-announced.
                if (Model.ProjectSettings.NumberOfAdditionalSesamCoreFiles != value && value >= 0)
                {
                    Model.ProjectSettings.NumberOfAdditionalSesamCoreFiles = value;
                    OnPropertyChanged(() => NumberOfAdditionalSesamCoreFiles);
                    OnPropertyChanged(() => SesamCoreFilesList);
                }
            }
        }
        public int NumberOfSesamCoreFiles
        {
            get
            {
                // Returns 0 while no SesamCore files are loaded, whatever the stored additional
                // count is.
                if (SesamCoreFiles == null || !SesamCoreFiles.Any())
                {
                    return 0;
                }

                return NumberOfAdditionalSesamCoreFiles + 1;
            }

            set
            {
                // Totals below 1 are ignored. A total of n stores n − 1 additional files and then
                // rebuilds the shown SesamCore list.
                if (value < 1)
                {
                    return;
                }

                NumberOfAdditionalSesamCoreFiles = value - 1;
                UpdateSesamCoreFilesList();
            }
        }

        /// <summary>
        /// Gets or sets the number of framework files. Offset by 1, since the 1st one is the constant framework file.
        /// </summary>
        public int NumberOfFrameworkFiles
        {
            get
            {
                // Returns 0 while no framework files are loaded. Otherwise the total is the
                // additional count plus the constant file.
                if (FrameworkFiles == null || !FrameworkFiles.Any())
                {
                    return 0;
                }

                return NumberOfAdditionalFrameworkFiles + 1;
            }

            set
            {
                if (value < 1)
                {
                    return;
                }

                // A total of 3 stores 2 additional files. The list is rebuilt even when the count
                // setter ignored an unchanged value.
                NumberOfAdditionalFrameworkFiles = value - 1;
                UpdateFrameworkFilesList();
            }
        }

        /// <summary>
        /// While StandardReturnWhenNothingIsSetup reports nothing set up, the model is not
        /// consulted and the false visibility is returned.
        /// </summary>
        public Visibility FLSVisibility => !StandardReturnWhenNothingIsSetup() ? BooleanToVisibility(Model.FLSVisible()) : BooleanToVisibility(false);

        public DataGridHeadersVisibility FrameworkFilesHeaderVisibility
        {
            get
            {
                // Headers are hidden when no settings are loaded and in the ULS workspace type.
                // Every other workspace type shows column headers.
                if (Model?.ProjectSettings == null)
                    return DataGridHeadersVisibility.None;

                // Hide headers for LoadSynthesis mode
                return Model.ProjectSettings.WorkspaceType != WorkspaceType.ULS ? DataGridHeadersVisibility.Column : DataGridHeadersVisibility.None;
            }
        }

        /// <summary>
        /// Follows the same pattern as FLSVisibility, using Model.ULSVisible().
        /// </summary>
        public Visibility ULSVisibility => !StandardReturnWhenNothingIsSetup() ? BooleanToVisibility(Model.ULSVisible()) : BooleanToVisibility(false);

        public Visibility ULSRunVisibility
        {
            get
            {
                if (Model?.ProjectSettings == null)
                    return Visibility.Collapsed;

                // Shown only once there is at least one additional framework file besides the
                // constant one.
                return Model.ProjectSettings.NumberOfAdditionalFrameworkFiles > 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        public bool SumProbabilitiesForSelectedOnly
        {
            // Passes straight through to the settings. This property has no null guard.
            get { return Model.ProjectSettings.SumProbabilitiesForSelectedOnly; }
            set
            {
                Model.ProjectSettings.SumProbabilitiesForSelectedOnly = value;
                OnPropertyChanged(() => SumProbabilitiesForSelectedOnly);
            }
        }

        public ProbabilityMode ProbabilityMode
        {
            // The mode is stored as a string. If parsing fails, the enum's default value is
            // returned. Every read also raises a notification for AccumulatedTimeInUse.
            get { Enum.TryParse(Model.ProjectSettings.ProbabilityMode, out ProbabilityMode probabilityMode); OnPropertyChanged(() => AccumulatedTimeInUse); return probabilityMode; }
            set { Model.ProjectSettings.ProbabilityMode = value.ToString(); OnPropertyChanged(() => ProbabilityMode); OnPropertyChanged(() => AccumulatedTimeInUse); }
        }

        public double AccumulateResultsYears
        {
            get { return Model.ProjectSettings.AccumulationTime; }
            set
            {
                // The tolerance comparison keeps tiny floating-point differences from rewriting
                // the value and raising notifications.
                if (!Basics.NearlyEqual(Model.ProjectSettings.AccumulationTime, value))
                {
                    Model.ProjectSettings.AccumulationTime = value;
                    OnPropertyChanged(() => AccumulateResultsYears);
                }
            }
        }

        public double WaveWindCombinationProbability
        {
            // Kept in a view-model field, not in ProjectSettings.
            get { return waveWindCombinationProbability; }
            set
            {
                if (!Basics.NearlyEqual(waveWindCombinationProbability, value))
                {
                    waveWindCombinationProbability = value;
                    OnPropertyChanged(() => WaveWindCombinationProbability);
                }
            }
        }

        #region Errors
        /// <summary>
        /// These error flags are plain auto-properties and raise no change notifications. Some of
        /// the getters below reset them when read.
        /// </summary>
        public bool DepthError
        {
            get; set;
        }

        public bool SmallestWavePeriodError
        {
            get; set;
        }
        public bool SeastateSimlengthError
        {
            get; set;
        }

        public bool TimeStepError
        {
            get; set;
        }

        public bool WindForceNodeError
        {
            get; set;
        }

        public bool TimeIncrementError
        {
            get; set;
        }


        public bool LifetimeFrameworkError
        {
            get; set;
        }


        public bool RampUpTimeError
        {
            get; set;
        }

        #endregion

        public double Depth
        {
            get
            {
                // Every read of Depth clears DepthError.
                DepthError = false;
                return Model.ProjectSettings.Depth;
            }
            set
            {
                // Negative depths are stored as 0. The notification is raised even when the value
                // did not change.
                Model.ProjectSettings.Depth = value >= 0 ? value : 0;
                OnPropertyChanged(() => Depth);
            }
        }

        public string DepthModifierMinMaxText
        {
            get
            {
                // Formats the tide range with at most two decimals and invariant culture. For
                // example, tides of −1.5 and 2 with a depth of 30 give "-1.5m to 2m | Depth Range:
                // 28.5m to 32m".
                var (minTide, maxTide) = TideCalculator.CalculateTide(Model);
                return FormattableString.Invariant($"{minTide:####0.##}m to {maxTide:####0.##}m | Depth Range: {Depth + minTide:####0.##}m to {Depth + maxTide:####0.##}m");
            }
        }

        public double BelowMud
        {
            get
            {
                // Reading BelowMud also clears DepthError, the same flag the Depth getter clears.
                DepthError = false;
                return Model.ProjectSettings.BelowMud;
            }
            set
            {
                if (Basics.NearlyEqual(Model.ProjectSettings.BelowMud, value))
                {
                    return;
                }
                Model.ProjectSettings.BelowMud = value;
                OnPropertyChanged(() => BelowMud);
            }
        }

        public double SeastateSimlength
        {
            get
            {
                // Every read clears SeastateSimlengthError.
                SeastateSimlengthError = false;
                return Model.ProjectSettings.SeastatsSimulationLength;
            }
            set
            {
                if (!Basics.NearlyEqual(value, Model.ProjectSettings.SeastatsSimulationLength))
                {
                    // The new length is stored first so that the status texts, which read from the
                    // settings, show it. The timing check then uses the current time-step
                    // properties, and the dependent texts are re-announced.
                    Model.ProjectSettings.SeastatsSimulationLength = value;
                    IsThereErrorInTiming(value, TimeStep, TimeIncrement, OutputPostProcessingTimeIncrement);
                    OnPropertyChanged(() => TimeIncrement);
                    OnPropertyChanged(() => TimingStatusText);
                    OnPropertyChanged(() => TimingStatusLongText);
                    OnPropertyChanged(() => OutputPostProcessingTimeIncrement);
                    OnPropertyChanged(() => SeastateSimlength);
                    OnPropertyChanged(() => SpliceInputFile);
                    OnPropertyChanged(() => RunInCloudHeaderText);
                }
            }
        }

        /// <summary>
        /// Writes all three values before validating once, so an intermediate mix of old and new
        /// values is never checked. The output increment is only used for the check here and is not
        /// stored.
        /// </summary>
        public void SetSimulationLengthAndTimeSteps(double length, double waveTimeStep, double structuralAnalysisTimeStep, double outputPostProcessingTimeIncrement, bool showErrors = true)
        {
                Model.ProjectSettings.SeastatsSimulationLength = length;
                Model.ProjectSettings.TimeStep = waveTimeStep;
                Model.ProjectSettings.TimeIncrement = structuralAnalysisTimeStep;

                if (showErrors)
                {
                    IsThereErrorInTiming(length, waveTimeStep, structuralAnalysisTimeStep, outputPostProcessingTimeIncrement);
                }
                else
                {
                    // With showErrors false, the status is forced to the information scheme and
                    // text, whatever the values are.
                    TimingBoxColorScheme = SesamWindManager.Controls.InformationBox.ColorSchemeDefinition.Information;
                    TimingStatusText = TimingStatusInformationText;
                }
                OnPropertyChanged(() => SeastateSimlength);
                OnPropertyChanged(() => TimeStep);
                OnPropertyChanged(() => TimeIncrement);
                OnPropertyChanged(() => TimingStatusText);
                OnPropertyChanged(() => TimingStatusLongText);
                OnPropertyChanged(() => OutputPostProcessingTimeIncrement);
        }

        
        /// <summary>
        /// These texts raise no change notifications. They are rewritten on each timing check and
        /// combined into TimingStatusLongText.
        /// </summary>
        public string TimingStatusSimulationLengthText {get;set; }
        public string TimingStatusTimeStepsText { get;set;  }

        /// <summary>
        /// Clears every status text first so that no text from an earlier check is left over. The
        /// simulation-length text then gets a default that only survives when the later builders do
        /// not overwrite it.
        /// </summary>
        private void IsThereErrorInTiming(double simulationLength, double waveTimeStep, double combinedTimeStep, double outputPostProcessingTimeIncrement)
        {
            TimingStatusSimulationLengthText = string.Empty;
            TimingStatusTimeStepsText = string.Empty;
            TimingStatusLongText = string.Empty;
            // assume correct from this point of time and check, if incorrect, generate error
            TimingStatusSimulationLengthText = "The simulation length specified for a load case will be checked as part of the analysis.";
            // Fixed structures with the IntegratedDirectResults workflow use their own rules,
            // which check only the simulation length and the result output step.
            if (Model?.ProjectSettings != null && Model.ProjectSettings.StructureType == StructureType.Fixed && Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
            {
                IsThereErrorInTimingFixedIntegratedDirect(simulationLength);
                return;
            }

            // The texts are built before classifying, so the long text matches the values just
            // written to the settings.
            BuildTimingStatusTexts();

            // Error checking is only a good idea if the simulation length and time steps are both over zero (and simulation length is multiple of time step, if simulation length per load case is in use).
            if (simulationLength >= double.Epsilon || UseSimulationLengthPerLoadCase)
            {
                // A passing check goes straight to the information state. Otherwise
                // ClassifyTimingError names the failing part, and an empty name from it also leads
                // to the information state.
                if (CheckTimeValuesOk(false, UseSimulationLengthPerLoadCase, simulationLength, waveTimeStep, combinedTimeStep, outputPostProcessingTimeIncrement))
                {
                    ApplyTimingResult(string.Empty);
                    return;
                }
            }

            ApplyTimingResult(
                ClassifyTimingError(
                    UseSimulationLengthPerLoadCase,
                    simulationLength,
                    waveTimeStep,
                    combinedTimeStep,
                    outputPostProcessingTimeIncrement));
        }

        /// <summary>
        /// Reads the values from the settings, not from the arguments of the check, so callers must
        /// store the new values before calling this.
        /// </summary>
        private void BuildTimingStatusTexts()
        {
            var ps = Model.ProjectSettings;
            var timeStepsText = FormattableString.Invariant($"The structural analysis time step ({ps.TimeIncrement} s) should be equal to or a whole division of the wave time step ({ps.TimeStep} s).");
            timeStepsText += Environment.NewLine;
            timeStepsText += FormattableString.Invariant($"The result output time step ({ps.OutputPostProcessingTimeIncrement} s) should be equal to or a whole division of the wave time step ({ps.TimeStep} s).");
            timeStepsText += Environment.NewLine;
            timeStepsText += FormattableString.Invariant($"The result output time step ({ps.OutputPostProcessingTimeIncrement} s) should be equal to, a multiple of, or a whole division of the structural analysis time step ({ps.TimeIncrement} s).");
            TimingStatusTimeStepsText = timeStepsText;
            // With a length per load case there is no global length to explain, so the long text
            // lists only the time-step rules and the default length text is kept.
            if (UseSimulationLengthPerLoadCase)
            {
                TimingStatusLongText = TimingStatusTimeStepsText ?? "";
                return;
            }
            var simulationLengthText = FormattableString.Invariant($"The simulation length ({ps.SeastatsSimulationLength} s) should be greater than zero and a multiple of the time steps.");
            TimingStatusSimulationLengthText = simulationLengthText;
            TimingStatusLongText = TimingStatusSimulationLengthText + Environment.NewLine + TimingStatusTimeStepsText;
        }

        /// <summary>
        /// Builds a label naming the failing parts. For example, a length of 0 with no
        /// per-load-case lengths and a wave time step of 0 gives "Length, Time Steps". An empty
        /// result means that no error was found.
        /// </summary>
        internal static string ClassifyTimingError(bool useSimulationLengthPerLoadCase, double simulationLength, double waveTimeStep, double combinedTimeStep, double outputPostProcessingTimeIncrement)
        {
            string timingError = string.Empty;
            if (!useSimulationLengthPerLoadCase && (simulationLength < double.Epsilon))
            {
                timingError += "Length";
            }
            // Any step at or below double.Epsilon counts as a time-step error without looking at
            // how the steps divide one another.
            if (waveTimeStep <= double.Epsilon || combinedTimeStep <= double.Epsilon || outputPostProcessingTimeIncrement <= double.Epsilon ||
                CheckTimeValuesNotOk(false, useSimulationLengthPerLoadCase, simulationLength, waveTimeStep, combinedTimeStep, outputPostProcessingTimeIncrement))
            {
                if (!string.IsNullOrEmpty(timingError))
                {
                    timingError += ", ";
                }
                timingError += "Time Steps";
            }
            // Only when no other label was found is the length checked against the wave time step,
            // giving the label "Length vs Time Steps".
            if (string.IsNullOrEmpty(timingError))
            {
                if (CheckTimeValuesNotOk(false, useSimulationLengthPerLoadCase, simulationLength, waveTimeStep, combinedTimeStep, outputPostProcessingTimeIncrement))
                {
                    timingError = "Time Steps";
                }
                else if (!useSimulationLengthPerLoadCase && !Basics.IsMultipleOf(simulationLength, waveTimeStep))
                {
                    timingError = "Length vs Time Steps";
                }
            }
            return timingError;
        }
        
        /// <summary>
        /// The simulation length comes in as an argument. The other inputs are read from the
        /// settings and from UseSimulationLengthGlobal.
        /// </summary>
        private void IsThereErrorInTimingFixedIntegratedDirect(double simulationLength)
        {
            var timingError = ClassifyTimingErrorFixedIntegratedDirect(
                UseSimulationLengthGlobal,
                Model.ProjectSettings.WorkspaceType,
                Model.ProjectSettings.OutputPostProcessingTimeIncrement,
                simulationLength);
            BuildTimingStatusTextsFixedIntegratedDirect(simulationLength);
            ApplyTimingResult(timingError);
        }

        /// <summary>
        /// "Length" applies only to a global length that is zero within 1e-13. Workspace types
        /// other than FLS and ULS return at this point, because their result output step is not
        /// checked. With a global length, the output step must be positive and the length must be a
        /// multiple of it; otherwise it only has to be positive. For example, FLS with a global
        /// length of 0 and an output step of 0 gives "Length vs Result Output Time Step".
        /// </summary>
        internal static string ClassifyTimingErrorFixedIntegratedDirect(bool useSimulationLengthGlobal, WorkspaceType workspaceType, double outputPostProcessingTimeIncrement, double simulationLength)
        {
            var timingError = string.Empty;
            if (useSimulationLengthGlobal)
            {
                if (Basics.IsZero(simulationLength, 1e-13))
                {
                    timingError = "Length";
                }
            }
            var directOrIntegrated = workspaceType == WorkspaceType.FLS ||
                                     workspaceType == WorkspaceType.ULS;
            if (!directOrIntegrated)
            {
                return timingError;
            }
            var resultOutputIntervalError = useSimulationLengthGlobal
                ? outputPostProcessingTimeIncrement <= double.Epsilon || !Basics.IsMultipleOf(simulationLength, outputPostProcessingTimeIncrement)
                : outputPostProcessingTimeIncrement <= double.Epsilon;
            if (resultOutputIntervalError)
            {
                timingError = string.IsNullOrEmpty(timingError) ? "Result Output Time Step" : timingError + " vs Result Output Time Step";
            }
            return timingError;
        }

        /// <summary>
        /// The time-step text is set only for FLS and ULS, so for other types it stays empty from
        /// the reset and the long text is just the length text. Without a global length, the length
        /// text is the default set in IsThereErrorInTiming.
        /// </summary>
        private void BuildTimingStatusTextsFixedIntegratedDirect(double simulationLength)
        {
            var ps = Model.ProjectSettings;
            var directOrIntegrated = Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS ||
                                     Model.ProjectSettings.WorkspaceType == WorkspaceType.ULS;
            if (directOrIntegrated)
            {
                var timeStepsText = FormattableString.Invariant($"The result output time step ({ps.OutputPostProcessingTimeIncrement} s) should be equal to, or a whole division of the simulation length");
                TimingStatusTimeStepsText = UseSimulationLengthGlobal
                    ? $"{timeStepsText} ({simulationLength} s)." : timeStepsText + ".";
            }
            if (UseSimulationLengthGlobal)
            {
                TimingStatusSimulationLengthText = directOrIntegrated
                    ? FormattableString.Invariant($"The simulation length ({ps.SeastatsSimulationLength} s) should be greater than zero and a multiple of the time steps.")
                    : FormattableString.Invariant($"The simulation length ({ps.SeastatsSimulationLength} s) should be greater than zero.");
            }
            TimingStatusLongText = string.IsNullOrEmpty(TimingStatusTimeStepsText) ? TimingStatusSimulationLengthText : TimingStatusSimulationLengthText + Environment.NewLine + TimingStatusTimeStepsText;
        }

        /// <summary>
        /// A non-empty label sets the error scheme with a text such as "Error in Timing (Length,
        /// Time Steps)."; an empty label sets the information scheme and the standard information
        /// text.
        /// </summary>
        private void ApplyTimingResult(string timingError)
        {
            if (!string.IsNullOrEmpty(timingError))
            {
                TimingBoxColorScheme = ColorSchemeDefinition.Error;
                TimingStatusText = "Error in Timing (" + timingError + ").";
                return;
            }
            TimingBoxColorScheme = Controls.InformationBox.ColorSchemeDefinition.Information;
            TimingStatusText = TimingStatusInformationText;
        }

        /// <summary>
        /// Check whether timing values are ok.
        /// For quasi-static analysis, only check that load case lengths are a multiple of wave time steps, and that the wave time steps are multiples of the output interval.
        /// For regular time domain and QSTD analysis, check that the simulation length is a multiple of the wave time step, 
        /// wave time steps are multiples of the combined ones, and that these are multiples of the output interval.
        /// </summary>
        /// <param name="checkForQuasiStaticAnalysisOnly"></param>
        /// <param name="useSimulationLengthPerLoadCase"></param>
        /// <param name="simulationLength"></param>
        /// <param name="waveTimeStep"></param>
        /// <param name="combinedTimeStep"></param>
        /// <param name="outputPostProcessingTimeIncrement"></param>
        /// <returns></returns>
        internal static bool CheckTimeValuesOk(bool checkForQuasiStaticAnalysisOnly, bool useSimulationLengthPerLoadCase,
            double simulationLength, double waveTimeStep, double combinedTimeStep, double outputPostProcessingTimeIncrement)
        {
            // Both modes require a wave time step of at least double.Epsilon, and both waive only
            // the length-versus-wave-step rule when lengths are given per load case. The full mode
            // additionally requires a positive structural step, and it accepts an output step that
            // is either a multiple or a whole division of that structural step.
            if (!checkForQuasiStaticAnalysisOnly)
            {
                // sesam chain: simulation length must be multiple of wave time steps, unless what is specified is simulation length per load case; wave time steps must be multiple of the structural analysis time steps.
                // also results are output at a given interval, which must be multiple of both wave and structural analysis time step, or multiple of the output interval
                return (Basics.IsMultipleOf(simulationLength, waveTimeStep) || useSimulationLengthPerLoadCase) && 
                    Basics.IsMultipleOf(waveTimeStep, combinedTimeStep) && (Basics.IsMultipleOf(combinedTimeStep, 
                    outputPostProcessingTimeIncrement) || Basics.IsMultipleOf(outputPostProcessingTimeIncrement, 
                    combinedTimeStep)) && Basics.IsMultipleOf(waveTimeStep, outputPostProcessingTimeIncrement) && waveTimeStep >= double.Epsilon && combinedTimeStep >= double.Epsilon;
            }
            // quasi-static analysis

            // output at output interval. even with load case simulation length, this must be multiple of wave time steps
            return (Basics.IsMultipleOf(simulationLength, waveTimeStep) || useSimulationLengthPerLoadCase) &&
                Basics.IsMultipleOf(waveTimeStep, outputPostProcessingTimeIncrement) && waveTimeStep >= double.Epsilon;
        }
    }
}
