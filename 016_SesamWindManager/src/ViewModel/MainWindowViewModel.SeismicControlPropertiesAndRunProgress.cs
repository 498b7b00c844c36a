/*
 * Binds the main window's seismic, superelement, force/displacement, ramping and workflow options
 * to the project settings. Each setter writes its backing field and the model setting, keeps
 * paired or exclusive flags consistent, and raises change notifications for the controls that
 * depend on them. Before a run, simulation lengths of the selected wave/wind combinations are
 * checked against the configured time steps; failing combinations are collected and marked
 * faulted, and one summary message is built. It also cancels running executions, locally per task
 * or in the cloud per job, and turns finished job events into progress, status text and analysis
 * state for each combination.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using OBBEBEX.One.Compute.Core;
using MELVENIX.One.Licensing.Thales.Component;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.Core;
using MELVENIX.Sesam.Wind.Helpers.Feature;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using MELVENIX.Sesam.Wind.StructureCompute;
using OBBEBEX.One.TaskExecution;
using GALDALOR.Sesam.Wind.ExecutionModel;
using SesamWindModel;
using HelpersMath = MELVENIX.Sesam.Wind.Helpers.Math;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using Visibility = System.Windows.Visibility;

namespace SesamWindManager.ViewModel
{
    public partial class MainWindowViewModel : ScalableBaseViewModel
    {
        /// <summary>
        /// One of three seismic application modes. Turning it on clears the per-node and
        /// per-Z-level flags. Turning it off switches no other mode on, so all three can end up
        /// false.
        /// </summary>
        public bool UseSeismicApplicationSameForAllPrescribedNodes
        {
            get
            {
                return seismicApplicationSameForAllPrescribedNodes;
            }

            set
            {
                if (seismicApplicationSameForAllPrescribedNodes != value)
                {
                    seismicApplicationSameForAllPrescribedNodes = value;
                    Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes = seismicApplicationSameForAllPrescribedNodes;

                    // The other modes are cleared through their backing fields and settings rather
                    // than their setters, so those setters do not run and do not clear this flag
                    // again.
                    if (value) //Turned on -> turn off other using misc. properties
                    {
                        seismicApplicationPerPrescribedNode = false;
                        Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode = false;
                        useSeismicApplicationPerZLevel = false;
                        Model.ProjectSettings.UseSeismicApplicationPerZLevel = false;
                    }

                    // All three mode flags are notified because any of them may have changed, and
                    // the file-list and superelement visibilities depend on which mode is active.
                    OnPropertyChanged(() => UseSeismicApplicationPerZLevel);
                    OnPropertyChanged(() => UseSeismicApplicationSameForAllPrescribedNodes);
                    OnPropertyChanged(() => UseSeismicApplicationPerPrescribedNode);
                    OnPropertyChanged(() => SeismicAccelerationFilesVisibility);
                    OnPropertyChanged(() => SeismicDisplacementFilesVisibility);
                    OnPropertyChanged(() => SuperElementSeismicVisibility);
                }
            }
        }

        /// <summary>
        /// Same pattern as the shared-for-all-nodes mode: turning this on clears the other two
        /// modes, and turning it off leaves them unchanged.
        /// </summary>
        public bool UseSeismicApplicationPerZLevel
        {
            get
            {
                return useSeismicApplicationPerZLevel;
            }

            set
            {
                if (useSeismicApplicationPerZLevel != value)
                {
                    useSeismicApplicationPerZLevel = value;
                    Model.ProjectSettings.UseSeismicApplicationPerZLevel = useSeismicApplicationPerZLevel;

                    if (value) //Turned on -> turn off other using misc. properties
                    {
                        seismicApplicationSameForAllPrescribedNodes = false;
                        Model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes = false;
                        seismicApplicationPerPrescribedNode = false;
                        Model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode = false;
                    }

                    OnPropertyChanged(() => UseSeismicApplicationPerZLevel);
                    OnPropertyChanged(() => UseSeismicApplicationSameForAllPrescribedNodes);
                    OnPropertyChanged(() => UseSeismicApplicationPerPrescribedNode);
                    OnPropertyChanged(() => SeismicAccelerationFilesVisibility);
                    OnPropertyChanged(() => SeismicDisplacementFilesVisibility);
                    OnPropertyChanged(() => SuperElementSeismicVisibility);
                }
            }
        }

        /// <summary>
        /// Paired with IncludeSeismicAccDispInSuperelement as exact opposites. Setting this to true
        /// stores false in the other, in both the view model and Model.General, so the two flags
        /// never agree after either setter runs.
        /// </summary>
        public bool ChangeBoundaryConditionsIntoSupernodes
        {
            get
            {
                return changeBoundaryConditionsIntoSupernodes;
            }

            set
            {
                if (value != changeBoundaryConditionsIntoSupernodes)
                {
                    changeBoundaryConditionsIntoSupernodes = value;
                    includeSeismicAccDispInSuperelement = !value;
                    Model.General.ChangeBoundaryConditionsIntoSupernodes = changeBoundaryConditionsIntoSupernodes;
                    Model.General.IncludeSeismicAccDispInSuperelement = includeSeismicAccDispInSuperelement;

                    OnPropertyChanged(() => ChangeBoundaryConditionsIntoSupernodes);
                    OnPropertyChanged(() => IncludeSeismicAccDispInSuperelement);
                }
            }
        }

        /// <summary>
        /// Mirror of ChangeBoundaryConditionsIntoSupernodes. Setting this to false makes that flag
        /// true, and both are written to Model.General.
        /// </summary>
        public bool IncludeSeismicAccDispInSuperelement
        {
            get
            {
                return includeSeismicAccDispInSuperelement;
            }

            set
            {
                if (value != includeSeismicAccDispInSuperelement)
                {
                    includeSeismicAccDispInSuperelement = value;
                    changeBoundaryConditionsIntoSupernodes = !value;
                    Model.General.IncludeSeismicAccDispInSuperelement = includeSeismicAccDispInSuperelement;
                    Model.General.ChangeBoundaryConditionsIntoSupernodes = changeBoundaryConditionsIntoSupernodes;

                    OnPropertyChanged(() => ChangeBoundaryConditionsIntoSupernodes);
                    OnPropertyChanged(() => IncludeSeismicAccDispInSuperelement);
                }
            }
        }

        /// <summary>
        /// Force- and displacement-controlled analysis are complementary, and each setter stores
        /// the negation in the other. The interface displacement and load file lists are notified
        /// because their visibility follows this choice.
        /// </summary>
        public bool ForceControlledAnalysis
        {
            get
            {
                return forceControlledAnalysis;
            }

            set
            {
                if (value != forceControlledAnalysis)
                {
                    forceControlledAnalysis = value;
                    displacementControlledAnalysis = !value;
                    Model.ProjectSettings.ForceControlledAnalysis = forceControlledAnalysis;
                    Model.ProjectSettings.DisplacementControlledAnalysis = displacementControlledAnalysis;

                    OnPropertyChanged(() => ForceControlledAnalysis);
                    OnPropertyChanged(() => DisplacementControlledAnalysis);
                    OnPropertyChanged(() => InterfaceDisplacementFilesVisibility);
                    OnPropertyChanged(() => InterfaceLoadsFilesVisibility);
                }
            }
        }

        /// <summary>
        /// Mirror of ForceControlledAnalysis. Setting false here switches the analysis to
        /// force-controlled.
        /// </summary>
        public bool DisplacementControlledAnalysis
        {
            get
            {
                return displacementControlledAnalysis;
            }

            set
            {
                if (value != displacementControlledAnalysis)
                {
                    displacementControlledAnalysis = value;
                    forceControlledAnalysis = !value;
                    Model.ProjectSettings.DisplacementControlledAnalysis = displacementControlledAnalysis;
                    Model.ProjectSettings.ForceControlledAnalysis = forceControlledAnalysis;

                    OnPropertyChanged(() => DisplacementControlledAnalysis);
                    OnPropertyChanged(() => ForceControlledAnalysis);
                    OnPropertyChanged(() => InterfaceDisplacementFilesVisibility);
                    OnPropertyChanged(() => InterfaceLoadsFilesVisibility);
                }
            }
        }

        /// <summary>
        /// Has no backing field and reads RampingType directly. True means RampingType equals 3.
        /// Assigning false does nothing, so the choice only changes when SmoothRamping is set to
        /// true, which suits a radio-button pair.
        /// </summary>
        public bool LinearRamping
        {
            get
            {
                return Model.ProjectSettings.RampingType == 3;
            }

            set
            {
                if (value)
                {
                    Model.ProjectSettings.RampingType = 3;

                    OnPropertyChanged(() => LinearRamping);
                    OnPropertyChanged(() => SmoothRamping);
                }
            }
        }

        /// <summary>
        /// Counterpart of LinearRamping for RampingType 4. If RampingType holds any other value,
        /// both properties read false.
        /// </summary>
        public bool SmoothRamping
        {
            get
            {
                return Model.ProjectSettings.RampingType == 4;
            }

            set
            {
                if (value)
                {
                    Model.ProjectSettings.RampingType = 4;

                    OnPropertyChanged(() => LinearRamping);
                    OnPropertyChanged(() => SmoothRamping);
                }
            }
        }

        /// <summary>
        /// Derived only, with no notification of its own. True only when ramp-up time is both
        /// enabled and included.
        /// </summary>
        public bool RampingIsEnabled
        {
            get
            {
                return RampUpTimeIsEnabled && IncludeRampUpTime;
            }
        }

        /// <summary>
        /// False whenever the main window fields are disabled, so neither workflow reads as on
        /// during that time.
        /// </summary>
        public bool FixedWorkflowOn
        {
            get { return MainWindowFieldsEnabled && !FloatingWorkflowOn; }
        }

        public bool FloatingWorkflowOn
        {
            get
            {
                // The null-conditional chain turns a missing Model or ProjectSettings into a
                // failed comparison, so the result is false.
                return MainWindowFieldsEnabled && Model?.ProjectSettings?.StructureType == StructureType.Floating;
            }
        }

        public bool AnalysisTypeVisible
        {
            get
            {
                // Visible for any non-floating structure, or for a floating one when the response
                // reconstruction workflow is not shown. A null Model or ProjectSettings compares
                // as not floating, so the control is visible whenever fields are enabled.
                return MainWindowFieldsEnabled && ((Model?.ProjectSettings?.StructureType != StructureType.Floating) ||
                                                   !ShowResponseReconstructionWorkflow);
            }
        }

        /// <summary>
        /// Stored on Features rather than on the model. There is no equality check, so every
        /// assignment raises a notification.
        /// </summary>
        public bool UploadAllResultsToSesamInsight
        {
            get
            {
                return Features.UploadAllResultsToSesamInsight;
            }

            set
            {
                Features.UploadAllResultsToSesamInsight = value;

                OnPropertyChanged(() => UploadAllResultsToSesamInsight);
            }
        }

        /// <summary>
        /// There is no equality check here. Only StructureType and the floating visibility are
        /// notified from this setter.
        /// </summary>
        public StructureType StructureType
        {
            get
            {
                return Model.ProjectSettings.StructureType;
            }

            set
            {
                Model.ProjectSettings.StructureType = value;

                OnPropertyChanged(() => StructureType);
                OnPropertyChanged(() => StructureTypeFloatingOwtVisible);
            }
        }

        public Visibility StructureTypeFloatingOwtVisible
        {
            get
            {
                // Visibility comes from the model's own FloatingOwtVisible test, converted by
                // BooleanToVisibility.
                return BooleanToVisibility(Model.FloatingOwtVisible());
            }
        }

        public bool UseSuperelementOutputTimeStep
        {
            get
            {
                return Model.ProjectSettings.UseSuperelementOutputTimeStep;
            }

            set
            {
                Model.ProjectSettings.UseSuperelementOutputTimeStep = value;

                OnPropertyChanged(() => UseSuperelementOutputTimeStep);
            }
        }

        public ICommand CancelExecutionsCommand { get; private set; }

        /// <summary>
        /// Read-through counters from TasksInExecution. They have no backing state in this class.
        /// </summary>
        public int StartedExecutions
        {
            get
            {
                return TasksInExecution.StartedExecutions;
            }
        }

        public int CompletedExecutions
        {
            get
            {
                return TasksInExecution.CompletedExecutions;
            }
        }

        /// <summary>
        /// Cancellation is offered only when tasks exist and no cancellation is already under way.
        /// </summary>
        internal bool CanCancelExecutions()
        {
            return !TasksInExecution.IsCancelling && TasksInExecution.Any();
        }

        /// <summary>
        /// This is async void, so exceptions cannot reach the caller. The catch block logs them and
        /// puts the message in ActualStatus instead.
        /// </summary>
        internal async void CancelExecutions()
        {
            try
            {
                // The wait cursor is restored in the finally block, so it is also reset on the
                // early returns.
                Cursor.Current = Cursors.WaitCursor;
                var yetToCancel = TasksInExecution.TryBeginCancellation();
                // A null result means cancellation was not started. The method returns without
                // changing the status.
                if (yetToCancel == null)
                {
                    return;
                }

                ActualStatus = $"Stopping processing for {yetToCancel.Count} remaining wave/wind combinations.";
                // Cloud runs are cancelled as one job by its id, not task by task. After
                // authenticating, the id is cleared, so a second call reports that no job is set.
                // The return skips the local per-task loop.
                if (JobInCloud)
                {
                    await AuthenticateForCloudComputeAsync();
                    if (!IsAuthenticatedForCloudCompute())
                    {
                        // Thrown here so that a failed authentication reaches the catch block and
                        // appears in the status text.
                        throw new UnauthorizedAccessException("Authentication for cloud compute failed");
                    }
                    if (oneComputeJobId != null)
                    {
                        await windComputeClient.CancelJobAsync(oneComputeJobId);
                        oneComputeJobId = null;
                        ActualStatus = "Sent cancellation request to cloud.";
                    }
                    else
                    {
                        ActualStatus = "Compute job is not set. Cannot cancel job.";
                    }
                    
                    return;
                }

                // Local runs are cancelled one task at a time, over the set returned by
                // TryBeginCancellation.
                foreach (var task in yetToCancel)
                {
                    task.Cancel();
                }
            }
            catch (Exception exception)
            {
                string exceptionMessage = Log.Debug(exception);
                Log.Error("CancelExecutions Exception: " + exceptionMessage);
                ActualStatus = "Unable to stop processing. Exception: " + exceptionMessage;
            }
            finally
            {
                 Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns true when message is non-empty after the checks. Message is changed only when an
        /// error is found, so a non-empty message passed in also yields true. With a global
        /// simulation length, only the global timing message is considered. Per load case, an
        /// existing TimingError takes precedence. Otherwise each selected combination is checked
        /// and failures are appended to loadCasesWithWithIllegalTimeSteps.
        /// </summary>
        public bool GetSimulationLengthMessagesAndSetDlcStatusAndProgress(SuperelementFormatType superelementFormatType, ref string message,
                                                                          ref List<SesamWindExtensionSetUpWaveWindCombination>
                                                                              loadCasesWithWithIllegalTimeSteps, SesamWindExtensionSetUp model)
        {
            if (model.ProjectSettings.UseSimulationLengthGlobal)
            {
                MessageIfGlobalTimingError(ref message);
            }
            else
            {
                if (TimingError)
                {
                    MessageIfGlobalTimingError(ref message);
                }
                else
                {
                    // Only combinations marked Selected are validated. Unselected ones keep their
                    // current status and progress.
                    var waveWindCombinations = model.WaveWindCombination.Where(x => x.Selected).ToList();

                    foreach (var waveWindCombination in waveWindCombinations)
                    {
                        SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlc(waveWindCombination, model, superelementFormatType, loadCasesWithWithIllegalTimeSteps);
                    }

                    // The count includes every entry in the list, including any the caller added
                    // before this call.
                    if (loadCasesWithWithIllegalTimeSteps.Count > 0)
                    {
                        MessageIfPerLoadCaseTimingError(loadCasesWithWithIllegalTimeSteps.Count, ref message);
                    }
                }
            }

            return !string.IsNullOrEmpty(message);
        }

        /// <summary>
        /// Replaces message entirely. For example, 3 failing cases give "There are 3 load cases
        /// that will fail…" and 1 gives "There is 1 load case…". With lengthIssue left empty,
        /// AddErrorsToMessage appends only the time-step sentence.
        /// </summary>
        private static void MessageIfPerLoadCaseTimingError(int noOfLoadCasesWithTimeStepIssues, ref string message)
        {
            message = "The simulation length (specified per load case) should be greater than zero and a multiple of the time steps.";
            message += String.Empty + Environment.NewLine;
            message += String.Empty + Environment.NewLine;
            message += "Validation information:";
            message += String.Empty + Environment.NewLine;
            string lengthIssue = String.Empty;
            string timeStepIssue = String.Empty;

            // A count of zero leaves timeStepIssue empty, so only the header and "Validation
            // information:" lines remain.
            if (noOfLoadCasesWithTimeStepIssues > 0)
            {
                timeStepIssue = noOfLoadCasesWithTimeStepIssues > 1
                                      ? $"are {noOfLoadCasesWithTimeStepIssues} load cases"
                                      : $"is {noOfLoadCasesWithTimeStepIssues} load case";
            }

            message = AddErrorsToMessage(lengthIssue, message, timeStepIssue);
        }

        /// <summary>
        /// Each non-empty issue adds one sentence. A newline separates them only when both are
        /// present, so a single issue leaves no trailing blank line.
        /// </summary>
        private static string AddErrorsToMessage(string lengthIssue, string message, string timeStepIssue)
        {
            if (!string.IsNullOrEmpty(lengthIssue))
            {
                message += "There " + lengthIssue + " that will fail due to the specification of an illegal simulation length.";
            }

            if (!string.IsNullOrEmpty(lengthIssue) && !string.IsNullOrEmpty(timeStepIssue))
            {
                message += Environment.NewLine;
            }

            if (!string.IsNullOrEmpty(timeStepIssue))
            {
                message += "There " + timeStepIssue + " that will fail due the simulation length being zero or not being a multiple of the time steps.";
            }

            return message;
        }

        private void MessageIfGlobalTimingError(ref string message)
        {
            // Uses the view model's own Model, not a passed-in model. A null AnalysisMethod counts
            // as no response reconstruction, because the comparison is against true. When the
            // condition fails, message is left unchanged.
            if (TimingError && (Model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true))
            {
                message = "There are issues with the simulation timing, please check the message in the Global Settings and/or the Status message of the DLC";
                message += String.Empty + Environment.NewLine;
                message += String.Empty + Environment.NewLine;
                message += "The analysis cannot be run until this has been corrected.";
            }
        }

        /// <summary>
        /// Returns true when no error text was produced. Response reconstruction skips every timing
        /// check and therefore always passes. On failure, the error text goes to
        /// AddErrorMessageSetProgressAndStateToFaulted, which sets the combination's status,
        /// progress and Faulted state.
        /// </summary>
        private static bool SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlc(SesamWindExtensionSetUpWaveWindCombination lc,
                                                                                       SesamWindExtensionSetUp model, SuperelementFormatType superelementFormatType, List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithWithIllegalTimeSteps)
        {
            string errorStatus = string.Empty;

            if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true)
            {
                // Compares the enum by its underlying order. Formats at or below ExcelFile pick a
                // check by workflow type; every later format uses the conversion check.
                if (superelementFormatType <= SuperelementFormatType.ExcelFile)
                {
                    if (model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential)
                    {
                        errorStatus = SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlcForSuperelementSequential(lc, model, loadCasesWithWithIllegalTimeSteps);
                    }
                    else
                    {
                        errorStatus = SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlcForIntegratedDirectResults(lc, model, loadCasesWithWithIllegalTimeSteps);
                    }
                }
                else
                {
                    errorStatus = SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlcForSuperelementConversion(lc, model, superelementFormatType, loadCasesWithWithIllegalTimeSteps);
                }
            }

            if (string.IsNullOrEmpty(errorStatus))
            {
                return true;
            }

            AddErrorMessageSetProgressAndStateToFaulted(lc, errorStatus);
            return false;
        }

        /// <summary>
        /// Only BHawCSimultaneous also requires the length to be a multiple of TimeIncrement. Other
        /// conversion formats check only the wave TimeStep and a non-zero length. The invariant
        /// culture keeps a '.' decimal separator in the numbers in the message.
        /// </summary>
        private static string SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlcForSuperelementConversion(
            SesamWindExtensionSetUpWaveWindCombination lc, SesamWindExtensionSetUp model, SuperelementFormatType superelementFormatType, List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithWithIllegalTimeSteps)
        {
            var (isSimulationLengthNotAMultipleOfTimeStep1, isSimulationLengthNotAMultipleOfTimeStep2, _, _, _, isSimulationLengthZeroOrNegative) =
                TimingInformationForThisDlc(lc, model);

            if (superelementFormatType != SuperelementFormatType.BHawCSimultaneous)
            {
                if (isSimulationLengthNotAMultipleOfTimeStep1 || isSimulationLengthZeroOrNegative)
                {
                    loadCasesWithWithIllegalTimeSteps.Add(lc);
                    return string.Format(CultureInfo.InvariantCulture, "The simulation length ({0} s) should be greater than zero and a multiple of the wave time step ({1} s)", lc.SeastatsSimulationLength, model.ProjectSettings.TimeStep);
                }
            }
            else
            {
                if (isSimulationLengthNotAMultipleOfTimeStep1 || isSimulationLengthNotAMultipleOfTimeStep2 || isSimulationLengthZeroOrNegative)
                {
                    loadCasesWithWithIllegalTimeSteps.Add(lc);
                    return string.Format(CultureInfo.InvariantCulture, "The simulation length ({0} s) should be greater than zero and a multiple of the wave time step ({1} s) and the structural analysis timestep ({2} s)", lc.SeastatsSimulationLength, model.ProjectSettings.TimeStep, model.ProjectSettings.TimeIncrement);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// The strictest check. Besides the simulation length against all three steps, it fails
        /// when TimeStep does not pass IsMultipleOf against TimeIncrement or
        /// OutputPostProcessingTimeIncrement, even though the message names only the simulation
        /// length.
        /// </summary>
        private static string SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlcForSuperelementSequential(
            SesamWindExtensionSetUpWaveWindCombination lc, SesamWindExtensionSetUp model, List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithWithIllegalTimeSteps)
        {
            var (isSimulationLengthNotAMultipleOfTimeStep1, isSimulationLengthNotAMultipleOfTimeStep2, isSimulationLengthNotAMultipleOfTimeStep3, isSimulationLengthNotAMultipleOfTimeStep4, isSimulationLengthNotAMultipleOfTimeStep5, isSimulationLengthZeroOrNegative) =
                TimingInformationForThisDlc(lc, model);

            if (isSimulationLengthNotAMultipleOfTimeStep2 || isSimulationLengthNotAMultipleOfTimeStep1 || isSimulationLengthNotAMultipleOfTimeStep4 ||
                isSimulationLengthNotAMultipleOfTimeStep3 || isSimulationLengthNotAMultipleOfTimeStep5 || isSimulationLengthZeroOrNegative)
            {
                loadCasesWithWithIllegalTimeSteps.Add(lc);
                return string.Format(CultureInfo.InvariantCulture, "The simulation length ({0} s) should be greater than zero and a multiple of the wave time step ({1} s) and the structural analysis timestep ({2} s) and the result output time step ({3} s)",
                                     lc.SeastatsSimulationLength, model.ProjectSettings.TimeStep, model.ProjectSettings.TimeIncrement, model.ProjectSettings.OutputPostProcessingTimeIncrement);
            }

            return string.Empty;
        }

        /// <summary>
        /// FLS and ULS workspaces require the length to pass IsMultipleOf against the result output
        /// step. Default requires only a non-zero length. Any other workspace type passes with no
        /// check.
        /// </summary>
        private static string SimulationLengthMessageAndSetDlcStatusAndProgressForOneDlcForIntegratedDirectResults(
            SesamWindExtensionSetUpWaveWindCombination lc, SesamWindExtensionSetUp model,
            List<SesamWindExtensionSetUpWaveWindCombination> loadCasesWithWithIllegalTimeSteps)
        {
            var (_, _, isSimulationLengthNotAMultipleOfTimeStep3, _, _, isSimulationLengthZeroOrNegative) =
                TimingInformationForThisDlc(lc, model);

            if (model.ProjectSettings.WorkspaceType == WorkspaceType.FLS ||
                model.ProjectSettings.WorkspaceType == WorkspaceType.ULS)
            {
                if (isSimulationLengthNotAMultipleOfTimeStep3 || isSimulationLengthZeroOrNegative)
                {
                    loadCasesWithWithIllegalTimeSteps.Add(lc);
                    return string.Format(CultureInfo.InvariantCulture, "The simulation length ({0} s) should be greater than zero and a multiple of the result output time step ({1} s)", lc.SeastatsSimulationLength, model.ProjectSettings.OutputPostProcessingTimeIncrement);
                }
            }
            else if (model.ProjectSettings.WorkspaceType == WorkspaceType.Default)
            {
                if (isSimulationLengthZeroOrNegative)
                {
                    loadCasesWithWithIllegalTimeSteps.Add(lc);
                    return string.Format(CultureInfo.InvariantCulture, "The simulation length ({0} s) should be greater than zero.", lc.SeastatsSimulationLength);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Callers destructure this tuple by position, so the element order must stay fixed. Flags
        /// 1 to 3 test the simulation length against TimeStep, TimeIncrement and
        /// OutputPostProcessingTimeIncrement. Flags 4 and 5 test TimeStep against the latter two.
        /// Each flag is the negation of IsMultipleOf, so true means that test failed.
        /// </summary>
        private static (bool isSimulationLengthNotAMultipleOfTimeStep1, bool isSimulationLengthNotAMultipleOfTimeStep2,
            bool isSimulationLengthNotAMultipleOfTimeStep3, bool isSimulationLengthNotAMultipleOfTimeStep4,
            bool isSimulationLengthNotAMultipleOfTimeStep5, bool isSimulationLengthZeroOrNegative) TimingInformationForThisDlc(
                SesamWindExtensionSetUpWaveWindCombination lc, SesamWindExtensionSetUp model)
        {
            var isSimulationLengthNotAMultipleOfTimeStep1 = !HelpersMath.Basics.IsMultipleOf(lc.SeastatsSimulationLength, model.ProjectSettings.TimeStep);
            var isSimulationLengthNotAMultipleOfTimeStep2 = !HelpersMath.Basics.IsMultipleOf(lc.SeastatsSimulationLength, model.ProjectSettings.TimeIncrement);
            var isSimulationLengthNotAMultipleOfTimeStep3 = !HelpersMath.Basics.IsMultipleOf(lc.SeastatsSimulationLength, model.ProjectSettings.OutputPostProcessingTimeIncrement);
            var isSimulationLengthNotAMultipleOfTimeStep4 = !HelpersMath.Basics.IsMultipleOf(model.ProjectSettings.TimeStep, model.ProjectSettings.TimeIncrement);
            var isSimulationLengthNotAMultipleOfTimeStep5 = !HelpersMath.Basics.IsMultipleOf(model.ProjectSettings.TimeStep, model.ProjectSettings.OutputPostProcessingTimeIncrement);
            // The zero test uses a fixed tolerance of 1e-13 on the simulation length.
            var isSimulationLengthZeroOrNegative = HelpersMath.Basics.IsZero(lc.SeastatsSimulationLength, 1e-13);
            return (isSimulationLengthNotAMultipleOfTimeStep1, isSimulationLengthNotAMultipleOfTimeStep2, isSimulationLengthNotAMultipleOfTimeStep3, isSimulationLengthNotAMultipleOfTimeStep4, isSimulationLengthNotAMultipleOfTimeStep5, isSimulationLengthZeroOrNegative);
        }

        /// <summary>
        /// Takes the event's fractional progress and converts it to percent. For example, 0.4
        /// becomes 40. When the event progress is not above ZeroLimit, a minimum value is
        /// substituted so that a running job still shows something.
        /// </summary>
        private static void UpdateLoadCaseProgress(SesamWindExtensionSetUpWaveWindCombination combination, TaskExecutionEvent taskExecutionEvent)
        {
            var adjustMinimumProgress = taskExecutionEvent.Progress > ZeroLimit ? taskExecutionEvent.Progress : GetMinimumProgressValue(combination, taskExecutionEvent);
            UpdateLoadCaseProgressInPercentage(combination, adjustMinimumProgress * 100.0);
        }

        /// <summary>
        /// Returns 0.05 (5 percent after scaling) when the status is null or contains "Processing",
        /// using a case-sensitive match. Otherwise it passes the event's own low progress through,
        /// and the percentage step then turns it into 0.
        /// </summary>
        private static double GetMinimumProgressValue(SesamWindExtensionSetUpWaveWindCombination combination, TaskExecutionEvent taskExecutionEvent)
        {
            if (combination.JobStatus == null)
            {
                return 0.05;
            }

            return combination.JobStatus.Contains("Processing") ? 0.05 : taskExecutionEvent.Progress;
        }

        private static void UpdateLoadCaseProgressInPercentage(SesamWindExtensionSetUpWaveWindCombination combination, double progress)
        {
            // Values not above ZeroLimit, negatives included, are stored as exactly 0.
            combination.Progress = progress > ZeroLimit ? progress : 0.0;
        }

        private static void IncreaseTheProgressIfItIsLowToBeAbleToSeeTheColorOfTheProgressBar(SesamWindExtensionSetUpWaveWindCombination combination)
        {
            // The property pattern is false for a null combination, so no separate null check is
            // needed. Any progress up to 25, including 0, becomes 25.
            if (combination is { Progress: <= 25 })
            {
                combination.Progress = 25;
            }
        }

        /// <summary>
        /// Ignores events without a job and null combinations. It resolves the job folder and
        /// format, derives a progress value and status text from the results, updates the
        /// combination and ActualStatus, then removes the job from TasksInExecution and notifies
        /// IsProcessing. An exception is reported only through ActualStatus.
        /// </summary>
        public void UpdateProgressAndStatusTextWhenTaskIsCompleted(SesamWindExtensionSetUpWaveWindCombination combination, JobEvent jobEvent)
        {
            if (jobEvent?.Job == null || combination == null)
            {
                return;
            }

            var jobState = jobEvent.Job.JobState;
            try
            {
                var textToDisplayForJob = string.Empty;

                // Stays ExcelFile unless the job has a Loadcase that supplies its ConvertFormat.
                var formatType = SuperelementFormatType.ExcelFile; // Returned by the next method and updated during the execution
                string folder = GetFolderForThisJobEvent(combination, jobEvent, ref formatType);

                var progressValue = GetProgressAndTextToDisplay(jobEvent, combination, folder, formatType, jobState, ref textToDisplayForJob, out string frameworkFailingFolder);

                // A progress of zero or less means no matching result was found. The hint text
                // depends on whether local folders are cleaned up automatically.
                if (progressValue <= 0) // No result file found that matches the fileBasedInformation used by the Models.
                {
                    var cleanupLocalFoldersWarning = CleanupLocalFoldersAutomatically ? "Check the Clean Up settings!" : "Check .lis and .mlg files!";
                    combination.JobStatus = "No result file found. " + cleanupLocalFoldersWarning;
                    combination.AnalysisState = AnalysisState.Faulted;
                }
                else
                {
                    // The completion message of the executable context, when present, is appended
                    // after a space.
                    combination.JobStatus = textToDisplayForJob + (jobEvent.Job.ExecutableContext == null
                                                                       ? string.Empty
                                                                       : " " + jobEvent.Job.ExecutableContext.CompletionMessage);
                    combination.Progress = progressValue;
                }

                if (jobEvent.Job.Loadcase is not null)
                {
                    // A failing folder reported by the fixed-OWT result check is shown in
                    // preference to the load case working directory.
                    var path = string.IsNullOrEmpty(frameworkFailingFolder)
                        ? jobEvent.Job.Loadcase.WorkingDirectory
                        : frameworkFailingFolder;

                    ActualStatus = textToDisplayForJob + " Job Folder: " + path;
                }
                else
                {
                    // Jobs without a Loadcase are marked Completed here, after the branch above,
                    // whatever progress value it found.
                    ActualStatus = (jobEvent.Job.ExecutableContext != null
                                        ? textToDisplayForJob + ". " + jobEvent.Job.ExecutableContext.CompletionMessage
                                        : textToDisplayForJob + ".");

                    combination.AnalysisState = AnalysisState.Completed;
                }

                // The job is removed only after the status has been written, so IsProcessing is
                // re-read with the updated set.
                LogExecutionStatusListOutput();

                TasksInExecution.Remove(jobEvent.Job);
                OnPropertyChanged(() => IsProcessing);
            }
            catch (Exception exception)
            {
                ActualStatus = "Exception occurred in: " + MethodBase.GetCurrentMethod()?.Name + ": " + Log.Debug(exception);
            }
        }

        /// <summary>
        /// Returns the Job Folder for the combination
        /// </summary>
        private string GetFolderForThisJobEvent(SesamWindExtensionSetUpWaveWindCombination combination, JobEvent jobEvent, ref SuperelementFormatType formatType)
        {
            // Prefers the client-side working directory when it exists on this machine. Otherwise
            // it falls back to the load case's WorkingDirectory. Without a Loadcase, formatType is
            // left unchanged.
            string folder;
            if (jobEvent.Job.Loadcase != null)
            {
                folder = Directory.Exists(jobEvent.Job.Loadcase.ClientWorkingDirectory)
                             ? jobEvent.Job.Loadcase.ClientWorkingDirectory
                             : jobEvent.Job.Loadcase.WorkingDirectory;
                formatType = jobEvent.Job.Loadcase.ConvertFormat;
            }
            else
            {
                // Without a Loadcase, the default per-combination path under the project folder is
                // used and created when it does not exist yet.
                folder = FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, combination);
                if (folder != null && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }

            return folder;
        }

        public void LogExecutionStatusListOutput()
        {
            // Logging is limited to fewer than 10 tasks in execution, and the status list covers 5
            // runs.
            if (Log.IsInfoEnabled && TasksInExecution.Count < 10)
            {
                Log.Info($"{Environment.NewLine}{MELVENIX.Sesam.Wind.Helpers.String.OutputForConsole.GetStatusListOfSelectedCombinations(Model, noOfRuns: 5)}");
            }
        }

        /// <summary>
        /// Finds the combination's directory among the given project subdirectories and delegates
        /// with a null job event. When no directory is found, the state is reset to Created and 0
        /// is returned, so the combination reads as not yet run.
        /// </summary>
        private int GetProgressAndTextToDisplay(SesamWindExtensionSetUpWaveWindCombination combination, HashSet<string> directoriesInProjectFolder, SuperelementFormatType? formatType, TaskExecutionJobState? jobState, ref string textToDisplayForJob, out string frameworkFailingFolder)
        {
            frameworkFailingFolder = null;
            var path = GetWaveWindCombinationDirectory(combination, ProjectFolderPath, directoriesInProjectFolder);

            if (!string.IsNullOrEmpty(path))
            {
                return GetProgressAndTextToDisplay(null, combination, path, formatType, jobState, ref textToDisplayForJob, out frameworkFailingFolder);
            }

            combination.AnalysisState = AnalysisState.Created;
            return 0;
        }

        /// <summary>
        /// A null combination returns 0 without touching any state. Otherwise the state is reset to
        /// Created before evaluation, and each branch may overwrite it. A null Model or
        /// ProjectSettings counts as not floating and takes the fixed-OWT path.
        /// </summary>
        public int GetProgressAndTextToDisplay(JobEvent jobEvent, SesamWindExtensionSetUpWaveWindCombination combination, string folder, SuperelementFormatType? formatType, TaskExecutionJobState? jobState, ref string textToDisplayForJob, out string frameworkFailingFolder)
        {
            frameworkFailingFolder = null;
            if (combination == null)
            {
                return 0;
            }

            combination.AnalysisState = AnalysisState.Created;
            if (Model?.ProjectSettings?.StructureType != StructureType.Floating)
            {
                return GetProgressAndTextToDisplayForFixedOwt(jobState, combination, folder, formatType, ref textToDisplayForJob, ref frameworkFailingFolder);
            }

            return GetProgressAndTextToDisplayForFloatingOwt(jobEvent, combination, folder, jobState, ref textToDisplayForJob);
        }

        /// <summary>
        /// For floating structures, a known job state is copied into AnalysisState by numeric
        /// value. This relies on the two enums sharing their numbering.
        /// </summary>
        private int GetProgressAndTextToDisplayForFloatingOwt(JobEvent jobEvent, SesamWindExtensionSetUpWaveWindCombination combination, string folder, TaskExecutionJobState? jobState, ref string textToDisplayForJob)
        {
            if (jobState != null)
            {
                combination.AnalysisState = (AnalysisState)jobState.Value;
            }

            // With no state, or with Completed, progress comes from the result files, checked
            // against the project's structure file.
            if (jobState == null || jobState == TaskExecutionJobState.Completed)
            {
                return ProgressAndTextToDisplayForCompletedFloatingOwtRuns(combination, folder, jobState, ref textToDisplayForJob, 
                                                            Model.ProjectSettings.StructureFile);
            }

            // Any other state takes its text from the execution event's message. Progress is 100
            // when that text is present and 0 when it is not, so a failed job with a message still
            // counts as a result for the caller's zero check.
            textToDisplayForJob = jobEvent?.ExecutionEvent?.Message;

            return !string.IsNullOrEmpty(textToDisplayForJob) ? 100 : 0;
        }
    }
}
