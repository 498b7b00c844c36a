/*
 * Binds the run-step check boxes to both the loaded model and the saved user settings, drives the
 * two ULS report commands, and works out which panels, file lists and step buttons the main window
 * shows. Each run flag reads Model.General first and falls back to Properties.Settings.Default
 * when no model or General section is loaded; its setter writes both stores and then raises change
 * notifications for the flag and any derived properties. Most visibility getters start with
 * StandardReturnWhenNothingIsSetup, so a missing project or a disabled main window gives a fixed
 * default, usually visible, before any project setting is read. Both report commands clear their
 * table and then await SummaryOfUlsResultsAsync, which hands over to DoUlsMemberCheck.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MELVENIX.Sesam.Insight.Integrator;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Helpers;
using SesamWindModel;

namespace SesamWindManager.ViewModel
{
	public partial class MainWindowViewModel : ScalableBaseViewModel
	{
		#region Business Logic ViewModel

		#region Model binding

		/// <summary>
		/// Maps to ShallAddWaveLoads in the model and ShallRunWajac in the settings. The getter's
		/// null-conditional chain covers only the read, because the setter writes Model.General
		/// directly and so needs a loaded model. Besides itself it notifies
		/// ReadyToStartNewBHawCProcessEnabled and RunInCloudHeaderText, so bindings on those
		/// re-read their values.
		/// </summary>
		public bool ShallRunWajac
		{
			get => Model?.General?.ShallAddWaveLoads ?? Properties.Settings.Default.ShallRunWajac;
			set
			{
				Properties.Settings.Default.ShallRunWajac = value;
				Model.General.ShallAddWaveLoads = value;
				OnPropertyChanged(() => ShallRunWajac);
				OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
				OnPropertyChanged(() => RunInCloudHeaderText);
			}
		}
		/// <summary>
		/// Maps to ShallAddInterfaceLoads in the model and ShallRunMerger in the settings, and
		/// raises the same three notifications as ShallRunWajac.
		/// </summary>
		public bool ShallRunMerger
		{
			get => Model?.General?.ShallAddInterfaceLoads ?? Properties.Settings.Default.ShallRunMerger;
			set
			{
				Properties.Settings.Default.ShallRunMerger = value;
				Model.General.ShallAddInterfaceLoads = value;
				OnPropertyChanged(() => ShallRunMerger);
				OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
				OnPropertyChanged(() => RunInCloudHeaderText);
			}
		}

		/// <summary>
		/// The four floating WASIM step flags that follow share one pattern: read from the model
		/// with a settings fallback, write both on set, and notify only the flag itself.
		/// </summary>
		public bool ShallRunFloatingWasimSetup
		{
			get => Model?.General?.ShallRunFloatingWasimSetup ?? Properties.Settings.Default.ShallRunFloatingWasimSetup;
			set
			{
				Properties.Settings.Default.ShallRunFloatingWasimSetup = value;
				Model.General.ShallRunFloatingWasimSetup = value;
				OnPropertyChanged(() => ShallRunFloatingWasimSetup);
			}
		}

		public bool ShallRunFloatingWasimSolve
		{
			get => Model?.General?.ShallRunFloatingWasimSolve ?? Properties.Settings.Default.ShallRunFloatingWasimSolve;
			set
			{
				Properties.Settings.Default.ShallRunFloatingWasimSolve = value;
				Model.General.ShallRunFloatingWasimSolve = value;
				OnPropertyChanged(() => ShallRunFloatingWasimSolve);
			}
		}

		public bool ShallRunFloatingWasimSnapshots
		{
			get => Model?.General?.ShallRunFloatingWasimSnapshots ?? Properties.Settings.Default.ShallRunFloatingWasimSnapshots;
			set
			{
				Properties.Settings.Default.ShallRunFloatingWasimSnapshots = value;
				Model.General.ShallRunFloatingWasimSnapshots = value;
				OnPropertyChanged(() => ShallRunFloatingWasimSnapshots);
			}
		}

		public bool ShallRunFloatingWasimStru
		{
			get => Model?.General?.ShallRunFloatingWasimStru ?? Properties.Settings.Default.ShallRunFloatingWasimStru;
			set
			{
				Properties.Settings.Default.ShallRunFloatingWasimStru = value;
				Model.General.ShallRunFloatingWasimStru = value;
				OnPropertyChanged(() => ShallRunFloatingWasimStru);
			}
		}

		/// <summary>
		/// Maps to ShallRunStructuralAnalysis in the model and ShallRunSestra in the settings, and
		/// notifies the start-enabled and cloud-header properties as well.
		/// </summary>
		public bool ShallRunSestra
		{
			get => Model?.General?.ShallRunStructuralAnalysis ?? Properties.Settings.Default.ShallRunSestra;
			set
			{
				Properties.Settings.Default.ShallRunSestra = value;
				Model.General.ShallRunStructuralAnalysis = value;
				OnPropertyChanged(() => ShallRunSestra);
				OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
				OnPropertyChanged(() => RunInCloudHeaderText);
			}
		}

		/// <summary>
		/// Maps to ShallRunBladedAnalysis and, like the floating WASIM flags, notifies only itself.
		/// </summary>
		public bool ShallRunBladed
		{
			get => Model?.General?.ShallRunBladedAnalysis ?? Properties.Settings.Default.ShallRunBladed;
			set
			{
				Properties.Settings.Default.ShallRunBladed = value;
				Model.General.ShallRunBladedAnalysis = value;
				OnPropertyChanged(() => ShallRunBladed);
			}
		}

		/// <summary>
		/// Falls back to the ShallRunFramework setting, which ShallRunResponseReconstruction also
		/// reads as its fallback, but this setter is the one that writes it.
		/// </summary>
		public bool ShallRunPostProcessing
		{
			get => Model?.General?.ShallRunPostProcessing ?? Properties.Settings.Default.ShallRunFramework;
			set
			{
				Properties.Settings.Default.ShallRunFramework = value;
				Model.General.ShallRunPostProcessing = value;
				OnPropertyChanged(() => ShallRunPostProcessing);
				OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
				OnPropertyChanged(() => RunInCloudHeaderText);
			}
		}

		/// <summary>
		/// This is the only flag here that persists at once. The setting is written and Save is
		/// called only when the value differs from the stored one, so setting the same value again
		/// does not save. The model is updated and the notification raised in both cases.
		/// </summary>
		public bool ShallRunResponseReconstructionPrecompute
		{
			get => Model?.General?.ShallRunPrecomputeUnitResponse ?? Properties.Settings.Default.ShallRunResponseReconstructionPrecompute;
			set
			{
				if (Properties.Settings.Default.ShallRunResponseReconstructionPrecompute != value)
				{
					Properties.Settings.Default.ShallRunResponseReconstructionPrecompute = value;
					Properties.Settings.Default.Save();
				}
				Model.General.ShallRunPrecomputeUnitResponse = value;
				OnPropertyChanged(() => ShallRunResponseReconstructionPrecompute);
			}
		}

		/// <summary>
		/// The setter writes the model only and never the settings. Setting it to true also turns
		/// IncludeSelfWeight and SaveDisplacementsToFileEnabled off before the notifications go
		/// out, so the raised SaveDisplacementsToFileEnabled change reports the new value. Setting
		/// it to false leaves both as they are. The notified visibilities are all ones whose
		/// getters read the response reconstruction state.
		/// </summary>
		public bool ShallRunResponseReconstruction
		{
			get => Model?.General?.ShallRunResponseReconstruction ?? Properties.Settings.Default.ShallRunFramework;
			set
			{
				Model.General.ShallRunResponseReconstruction = value;
				if (value)
				{
					IncludeSelfWeight = false;
					SaveDisplacementsToFileEnabled = false;
				}
				OnPropertyChanged(() => ShallRunResponseReconstruction);
				OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
				OnPropertyChanged(() => RunInCloudHeaderText);
				OnPropertyChanged(() => StructuralAnalysisVisible);
				OnPropertyChanged(() => PostProcessingVisible);
				OnPropertyChanged(() => EnvironmentVisible);
				OnPropertyChanged(() => SaveDisplacementsToFileEnabled);
				OnPropertyChanged(() => WasimSolveMassInputVisible);
				OnPropertyChanged(() => SimulationLengthPerLoadCaseVisibility);
				OnPropertyChanged(() => DepthVisible);
			}
		}

        #endregion Model binding

        #endregion Business Logic ViewModel

        #region Command

        /// <summary>
        /// Bound to GenerateUlsMemberCheckReportAsync, with CanGenerateUlsMemberCheckReport as its
        /// guard.
        /// </summary>
        public ICommand GenerateFixedUlsMemberCheckReportCommand { get; private set; }

		/// <summary>
		/// Disabled while member results are still being read, and when no wave and wind
		/// combination is selected.
		/// </summary>
		internal bool CanGenerateUlsMemberCheckReport()
		{
			return !UlsMemberResultReadingInProgress && SelectedWaveWindCombinations.Any();
		}

		/// <summary>
		/// Tried to separate as much of the logic away from the view but some
		/// code in here unavoidably has knowledge about the UI to provide immediate cursor feedback
		/// for for the user.
		/// </summary>
		private async Task GenerateUlsMemberCheckReportAsync()
		{
			Log.Debug("GenerateUlsMemberCheckReportAsync");
			// The WinForms cursor is set to wait before the table is cleared and the read is
			// awaited, then restored to the default after the await completes.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            UlsMemberResultsTable?.Clear();
			await SummaryOfUlsResultsAsync();
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		/// <summary>
		/// Bound to GenerateFixedUlsPunchCheckReportAsync, with CanGenerateFixedUlsPunchCheckReport
		/// as its guard.
		/// </summary>
		public ICommand GenerateFixedUlsPunchCheckResultsReportCommand { get; private set; }

		/// <summary>
		/// Same rule as the member check guard, but tied to the punch result read flag.
		/// </summary>
		internal bool CanGenerateFixedUlsPunchCheckReport()
		{
			return !UlsPunchResultReadingInProgress && SelectedWaveWindCombinations.Any();
		}
		/// <summary>
		/// Tried to separate as much of the logic away from the view but some
		/// code in here unavoidably has knowledge about the UI to provide immediate cursor feedback
		/// for for the user.
		/// </summary>
		private async Task GenerateFixedUlsPunchCheckReportAsync()
		{
			Log.Debug("GenerateFixedUlsPunchCheckReportAsync");
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // The punch table is cleared first, so old rows are gone before the new read starts.
            UlsPunchResultsTable?.Clear();

            await SummaryOfUlsResultsAsync(punchCheck: true);
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

		public async Task SummaryOfUlsResultsAsync(bool punchCheck = false)
		{
			// This only picks the table to log. DoUlsMemberCheck replaces that table with the rows
			// it reads.
			var dataTable = punchCheck ? UlsPunchResultsTable :  UlsMemberResultsTable;

			// The logged flag is true when the chosen table is null.
			Log.Debug($"SummaryOfUlsResultsAsync - Punch = {punchCheck}, dataTable = {dataTable == null}");

			// Both report commands arrive here. Only the punchCheck value is passed on, and
			// DoUlsMemberCheck uses it to choose between the member and punch paths.
			await DoUlsMemberCheck(punchCheck);
		}

		#endregion Command

		#region Visiblities for Specific Textboxes

		/// <summary>
		/// Response reconstruction is tested before the set-up check, so it reads
		/// Model.ProjectSettings directly and hides the section even when nothing else is set up.
		/// The AllowScoreForBeamUls feature flag then hides the section for any set-up project. For
		/// example, a Fixed project with IntegratedDirectResults in the ULS workspace returns true,
		/// while the same project in FLS returns false.
		/// </summary>
		public bool EnvironmentVisible
		{
			get
			{
                if (Model.ProjectSettings.AnalysisMethod?.ResponseReconstruction ?? false)
                {
                    return false;
                }
				if (StandardReturnWhenNothingIsSetup()) return true;
				if (MELVENIX.Sesam.Wind.Helpers.Feature.Features.AllowScoreForBeamUls) return false;
				switch (Model.ProjectSettings.StructureType)
				{
					case StructureType.Fixed:
						// For fixed structures the section shows in superelement sequential workflows and in
						// integrated workflows, except the fatigue workspace.
						return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential ||
						       (Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults &&
						        Model.ProjectSettings.WorkspaceType != WorkspaceType.FLS);
					case StructureType.Floating:
						return true;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// For a set-up project, a Fixed structure shows superelement fields only in the
		/// SuperelementSequential workflow, Floating never shows them, and any other structure type
		/// shows them.
		/// </summary>
		public bool SuperelementVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				switch (Model.ProjectSettings.StructureType)
				{
					case StructureType.Fixed:
						return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
					case StructureType.Floating:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// Uses the same structure and workflow rule as SuperelementVisible, but an empty or null
		/// WajacFiles list hides the list first for any set-up project.
		/// </summary>
		public bool WajacFilesVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (WajacFiles == null || WajacFiles.Any() == false) return false;

				switch (Model.ProjectSettings.StructureType)
				{
					case StructureType.Fixed:
						return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
					case StructureType.Floating:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// For a set-up Fixed project the calm sea files show only in the SuperelementSequential
		/// workflow and in the FLS or ULS workspace. Floating and all other structure types show
		/// them.
		/// </summary>
		public bool WajacCalmSeaFilesVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Fixed)
				{
					if (Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential) return false;
					return Model.ProjectSettings == null ||
					       Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS ||
					       Model.ProjectSettings.WorkspaceType == WorkspaceType.ULS;
				}
				switch (Model.ProjectSettings.StructureType)
				{
					case StructureType.Floating:
						return true;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// Unlike most getters here, this one defaults to hidden when nothing is set up. All five
		/// conditions must hold: Sesam Core code checking on, ULS workspace, a non-floating
		/// structure, and a non-empty SesamCoreFiles list.
		/// </summary>
		public bool SesamCoreFilesVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup()) return false;
				if (!(Model.ProjectSettings.CodeCheckWithSesamCore && Model.ProjectSettings.WorkspaceType == WorkspaceType.ULS && Model.ProjectSettings.StructureType != StructureType.Floating && SesamCoreFiles != null && SesamCoreFiles.Any())) return false;
				return true;

			}
		}

		/// <summary>
		/// Same rule as SuperelementVisible: Fixed needs SuperelementSequential, Floating is
		/// hidden, and other types are shown.
		/// </summary>
		public bool SpliceFilesVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup()) return true;
				switch (Model.ProjectSettings.StructureType)
				{
					case StructureType.Fixed:
						return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
					case StructureType.Floating:
						return false;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// Differs from SpliceFilesVisible only for Floating, where the files show unless the
		/// analysis method uses response reconstruction. A null AnalysisMethod counts as not using
		/// it.
		/// </summary>
		public bool SestraFilesVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup()) return true;
				switch (Model.ProjectSettings.StructureType)
				{
					case StructureType.Fixed:
						return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
					case StructureType.Floating:
                        return Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true;
					default:
						return true;
				}
			}
		}
		/// <summary>
		/// Reduces to SestraFilesVisible and a non-floating structure. For example, a floating
		/// project without response reconstruction has SestraFilesVisible true, and this still
		/// returns false.
		/// </summary>
		public bool FixedOwtSuperelementSequentialVisible => !(SestraFilesVisible && Model.ProjectSettings.StructureType == StructureType.Floating) && SestraFilesVisible;

		/// <summary>
		/// True when there is no model, no project settings, or the main window fields are
		/// disabled. Callers use it to skip every rule that needs ProjectSettings.
		/// </summary>
		private bool StandardReturnWhenNothingIsSetup()
		{
			return Model?.ProjectSettings == null || MainWindowFieldsEnabled == false;
		}

		/// <summary>
		/// Shown for a set-up project only when FrameworkFiles has entries, the structure is not
		/// Floating, and Sesam Core code checking is off.
		/// </summary>
		public bool FrameworkFilesVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (FrameworkFiles == null || FrameworkFiles.Any() == false) return false;
				if (Model.ProjectSettings.StructureType == StructureType.Floating) return false;
				if (Model.ProjectSettings.CodeCheckWithSesamCore) return false;
				return true;
			}
		}
		/// <summary>
		/// Floating always shows time steps. Other structure types show them only in
		/// SuperelementSequential.
		/// </summary>
		public bool TimeStepsVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Floating) return true;
				return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
			}
		}
		/// <summary>
		/// The integrated ULS/FLS test returns false, but any other workflow that is not
		/// SuperelementSequential returns false too. The result is therefore true only for a
		/// non-floating SuperelementSequential project.
		/// </summary>
		public bool WhenIntegratedAndUlsThenNotVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Floating) return false;
				if (Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults 
				    && (Model.ProjectSettings.WorkspaceType == WorkspaceType.ULS 
				     || Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)) return false;
				return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
			}
		}
		/// <summary>
		/// Defaults to hidden when nothing is set up. Otherwise true only for Fixed,
		/// IntegratedDirectResults and FLS together.
		/// </summary>
		public bool IntegratedAndFlsThenVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return false;
				return Model.ProjectSettings.StructureType == StructureType.Fixed &&
				       Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults &&
				       Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS;
			}
		}
		/// <summary>
		/// The only set-up case that hides timing is a Floating structure whose analysis method
		/// uses response reconstruction.
		/// </summary>
		public bool SimulationTimingVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Floating)
				{
					if (Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction is true)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Extends TimeStepsVisible: the label also shows for IntegratedDirectResults in ULS or
		/// FLS, while time steps do not.
		/// </summary>
		public bool TimeStepsLabelVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Floating) return true;
				if (Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults 
				    && (Model.ProjectSettings.WorkspaceType == WorkspaceType.ULS
				     || Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)) return true;
				return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
			}
		}
		/// <summary>
		/// Same rule as TimeStepsLabelVisible.
		/// </summary>
		public bool ResultOutputTimeStepsVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Floating) return true;
				if (Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults 
				    && (Model.ProjectSettings.WorkspaceType == WorkspaceType.ULS
				     || Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)) return true;
				return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;

			}
		}
		/// <summary>
		/// No set-up check here, so it reads Model.ProjectSettings directly. It is true for any
		/// non-floating structure whose workflow is not IntegratedDirectResults.
		/// </summary>
		public bool SuperelementOutputTimeStepsVisible
		{
			get
			{
				return Model.ProjectSettings.StructureType != StructureType.Floating 
				&&!(Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults); 
			}
		}
		/// <summary>
		/// Floating shows the initial conditions unless response reconstruction is used. Other
		/// structure types show them only in SuperelementSequential.
		/// </summary>
		public bool InitialConditionVisible
		{
			get
			{
			   if (StandardReturnWhenNothingIsSetup()) return true;
				if (Model.ProjectSettings.StructureType == StructureType.Floating)
                {
                    if (Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction is true)
                        return false;
                    else
                        return true;
                }
                    
				return Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
			}
		}
		public Visibility ShowStructureLoadsColumn
		{
			get
			{
			   // The structure loads column is collapsed only for a set-up fixed project whose
			   // workflow is neither superelement sequential nor integrated.
			   if (StandardReturnWhenNothingIsSetup() == false && Model.ProjectSettings.StructureType != StructureType.Floating && Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential && Model.ProjectSettings.WorkflowType != WorkflowType.IntegratedDirectResults)
				   return Visibility.Collapsed;
			   else
				   return Visibility.Visible;
			}
		}

        /// <summary>
        /// This getter and the five that follow share one pattern. When nothing is set up the
        /// result is visible; otherwise the matching Model method decides, and BooleanToVisibility
        /// turns its result into a Visibility.
        /// </summary>
        public Visibility FixedDirectResultsCommonVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.FixedDirectResultsCommonVisible());
                else
                    return BooleanToVisibility(true);
            }
        }
        public Visibility FixedSequentialCommonVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.FixedSequentialCommonVisible());
                else
                    return BooleanToVisibility(true);
            }
        }
        
		public Visibility FixedSequentialConstrainedVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.FixedSequentialConstrainedVisible());
                else
                    return BooleanToVisibility(true);
            }
        }
        /// <summary>
        /// ShallRunResponseReconstruction raises a change for this property, so the Model rule is
        /// re-run whenever that flag changes.
        /// </summary>
        public Visibility DepthVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.DepthVisible());
                else
                    return BooleanToVisibility(true);
            }
        }

        public Visibility FixedOccProbVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.FixedOccProbVisible());
                else
                    return BooleanToVisibility(true);
            }
        }
        public Visibility FixedFGravBuoVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.FixedFGravBuoVisible());
                else
                    return BooleanToVisibility(true);
            }
        }
        public Visibility FixedFEnvVisible
        {
            get
            {
                if (StandardReturnWhenNothingIsSetup() == false)
                    return BooleanToVisibility(Model.FixedFEnvVisible());
                else
                    return BooleanToVisibility(true);
            }
        }
        
		/// <summary>
		/// Hidden for a set-up project using IntegratedDirectResults or the floating workflow.
		/// Shown otherwise.
		/// </summary>
		public Visibility WaveLoadsVisible
		{
			get
			{
                if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(Model.ProjectSettings.WorkflowType != WorkflowType.IntegratedDirectResults && !FloatingWorkflowOn );
				return BooleanToVisibility(true);
			}
		}

		/// <summary>
		/// Same rule as WaveLoadsVisible, applied to the interface loads step.
		/// </summary>
		public Visibility InterfaceLoadsVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(Model.ProjectSettings.WorkflowType != WorkflowType.IntegratedDirectResults && !FloatingWorkflowOn );
				return BooleanToVisibility(true);
			}
		}
		
		/// <summary>
		/// The floating WASIM step rows show only with the floating workflow on and the response
		/// reconstruction workflow off. The settings rows below also show under response
		/// reconstruction when Morison loads are included. For example, with both workflows on and
		/// Morison loads off, steps and settings are all hidden; turning Morison loads on shows the
		/// settings and the Morison-only setup row.
		/// </summary>
		public Visibility FloatingWasimSetupVisible
		{
			get
			{
                if (StandardReturnWhenNothingIsSetup() == false)
				    return BooleanToVisibility(FloatingWorkflowOn && !ShowResponseReconstructionWorkflow);
				return BooleanToVisibility(true);
			}
		}

		/// <summary>
		/// Shown only with the floating workflow, response reconstruction and Morison loads all on,
		/// which is the case where the plain setup row is hidden.
		/// </summary>
		public Visibility FloatingWasimSetupMorisonOnlyVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(FloatingWorkflowOn && ShowResponseReconstructionWorkflow && ShallIncludeMorisonLoads);
				return BooleanToVisibility(true);
			}
		}

		public Visibility FloatingWasimSolveVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(FloatingWorkflowOn && !ShowResponseReconstructionWorkflow);
				return BooleanToVisibility(true);
			}
		}

		public Visibility FloatingWasimSolveSettingsVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(FloatingWorkflowOn && (!ShowResponseReconstructionWorkflow || ShallIncludeMorisonLoads));
				return BooleanToVisibility(true);
			}
		}

		/// <summary>
		/// Depends only on FloatingWorkflowOn once the project is set up.
		/// </summary>
		public Visibility WasimSolveMassInputVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(FloatingWorkflowOn);
				return BooleanToVisibility(true);
			}
		}

		public Visibility FloatingWasimSnapshotsVisible
		{
			get
			{
                if (StandardReturnWhenNothingIsSetup() == false)
				    return BooleanToVisibility(FloatingWorkflowOn && !ShowResponseReconstructionWorkflow);
				return BooleanToVisibility(true);
			}
		}
		public Visibility FloatingWasimSnapshotsSettingsVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(FloatingWorkflowOn && (!ShowResponseReconstructionWorkflow || ShallIncludeMorisonLoads));
				return BooleanToVisibility(true);
			}
		}

		public Visibility FloatingWasimStruVisible
		{
			get
			{
                if (StandardReturnWhenNothingIsSetup() == false)
				    return BooleanToVisibility(FloatingWorkflowOn && !ShowResponseReconstructionWorkflow);
				return BooleanToVisibility(true);
			}
		}

		public Visibility FloatingWasimStruSettingsVisible
		{
			get
			{
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(FloatingWorkflowOn && (!ShowResponseReconstructionWorkflow || ShallIncludeMorisonLoads));
				return BooleanToVisibility(true);
			}
		}
		
		/// <summary>
		/// The response reconstruction check comes before the set-up check and reads
		/// Model.ProjectSettings directly. A floating project using it is collapsed whatever the
		/// set-up state. Otherwise IntegratedDirectResults hides the step.
		/// </summary>
		public Visibility StructuralAnalysisVisible
		{
			get
			{
				if (Model.ProjectSettings.StructureType == StructureType.Floating)
				{
					if (Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction is true)
						return Visibility.Collapsed;
				}
				if (StandardReturnWhenNothingIsSetup() == false)
					return BooleanToVisibility(Model.ProjectSettings.WorkflowType != WorkflowType.IntegratedDirectResults);
				return BooleanToVisibility(true);
			}
		}
		/// <summary>
		/// The step numbers differ because the floating workflow's step list differs from the fixed
		/// one.
		/// </summary>
		public string StructuralAnalysisButtonText
		{
			get
			{
				if (FloatingWorkflowOn)
					return "2. Structural Analysis";
				return "3. Structural Analysis";
			}
		}

        /// <summary>
        /// There is no set-up check, so Model.ProjectSettings is read directly. Fixed always shows
        /// post-processing; any other structure hides it only when response reconstruction is true.
        /// </summary>
        public bool PostProcessingVisible
        {
            get
            {
                if (Model.ProjectSettings.StructureType == StructureType.Fixed)
                    return true;
                
                return Model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true;
            }
        }
        public string PostProcessingButtonText
        {
            get
            {
                // The floating workflow wins first with step 3. A Fixed structure gets an
                // unnumbered label unless it is SuperelementSequential, which gets step 4. The
                // final return is reached only for structures that are not Fixed, because the
                // if-else above returns on both branches.
                if (FloatingWorkflowOn)
                    return "3. Post-Processing";
                if (Model.ProjectSettings.StructureType == StructureType.Fixed)
                    if (Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
                        return "Post-Processing";
                    else
                        return "4. Post-Processing";
                    return "4. Post-Processing";
            }
        }
		/// <summary>
		/// Collapsed only when both developer mode and the floating OWT structure type are Visible.
		/// Otherwise it returns DeveloperModeEnabled itself. For example, developer mode Visible
		/// with floating OWT Collapsed gives Visible, and developer mode Collapsed gives Collapsed.
		/// </summary>
		public Visibility StressStiffeningVisible
		{
			get
			{
				if (DeveloperModeEnabled != Visibility.Visible || StructureTypeFloatingOwtVisible != Visibility.Visible)
					return DeveloperModeEnabled;
				return Visibility.Collapsed;
			}
		}
		/// <summary>
		/// Shown when nothing is set up. Otherwise the Model's FixedSuperelementOwt rule decides.
		/// </summary>
		public bool InterfacePointVisible
		{
			get
			{
				return StandardReturnWhenNothingIsSetup() || Model.FixedSuperelementOwt();
			}
		}

		/// <summary>
		/// Same rule as InterfacePointVisible.
		/// </summary>
		public bool InterfaceControlVisible
		{
			get
			{
				return StandardReturnWhenNothingIsSetup() || Model.FixedSuperelementOwt();
			}
		}

		/// <summary>
		/// The || short-circuit means the Model method is called only for a set-up project.
		/// </summary>
		public bool CoupledAnalysisBladedVisible => StandardReturnWhenNothingIsSetup() || Model.CoupledAnalysisBladedVisible();

		public bool CoupledAnalysisSimaVisible => StandardReturnWhenNothingIsSetup() || Model.CoupledAnalysisSimaVisible();

		/// <summary>
		/// The coupled analysis output goes into an _Input subfolder of the project folder.
		/// </summary>
		public string CoupledAnalysisOutputFolder => Path.Combine(ProjectFolderPath, "_Input");

		#endregion Visiblities for Specific Textboxes
	}
}
