namespace SesamWindModel;

/// <summary>
///  Contains visibility logic for the 7.2 project
/// </summary>
public static class SesamWindModelVisibilityExtensions
{

	/// <summary>
	/// Return true if a fixed OWT is selected
	/// and analysis is run in the SuperelementSequential workflow
	/// </summary>
	public static bool FixedSuperelementOwt(this SesamWindExtensionSetUp model)
	{
		if (!FixedOwtStructureType(model))
		{
			return false;
		}

		// Undefined and IntegratedDirectResults workflows both give false.
		if (model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Return true if a floating OWT have been selected,
	/// and if bladed is the coupled analysis software
	/// </summary>
	public static bool CoupledAnalysisBladedVisible(this SesamWindExtensionSetUp model)
	{
		// The floating check returns true when settings are absent, and those cases show this
		// section as well.
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		if (!FloatingOwtVisible(model))
		{
			return false;
		}

		if (model.ProjectSettings.CoupledAnalysisType == CoupledAnalysisType.Bladed)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Return true if a floating OWT have been selected,
	/// and if sima is the coupled analysis software
	/// </summary>
	public static bool CoupledAnalysisSimaVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		if (!FloatingOwtVisible(model))
		{
			return false;
		}

		if (model.ProjectSettings.CoupledAnalysisType == CoupledAnalysisType.Sima)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Return true if the default, or FLS, workspace type is used, and the FLS analysis has been selected
	/// </summary>
	public static bool FLSVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		// The pattern "is FLS or Default" tests WorkspaceType only. Because Default is zero, an
		// unset workspace shows both FLS and ULS sections.
		return FixedOwtStructureType(model) && model.ProjectSettings.WorkspaceType is WorkspaceType.FLS or WorkspaceType.Default;
	}

	/// <summary>
	/// Return true if the default, or ULS, workspace type is used, and the ULS analysis has been selected
	/// </summary>
	public static bool ULSVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		return FixedOwtStructureType(model) && model.ProjectSettings.WorkspaceType is WorkspaceType.ULS or WorkspaceType.Default;
	}

	/// <summary>
	/// True if the project settings have been defined and that is a fixed OWT
	/// </summary>
	public static bool FixedOwtStructureType(this SesamWindExtensionSetUp model)
	{
		// The model itself must not be null, because only ProjectSettings is null-guarded. Missing
		// settings yield false, not the true fallback the visibility methods use.
		return model.ProjectSettings?.StructureType == StructureType.Fixed;
	}

	/// <summary>
	/// True if the project settings have been defined and that is a floating OWT
	/// </summary>
	public static bool FloatingOwtStructureType(this SesamWindExtensionSetUp model)
	{
		// Unlike FixedOwtStructureType, this also tolerates a null model and returns false.
		return model?.ProjectSettings?.StructureType == StructureType.Floating;
	}

	/// <summary>
	/// Return true if the project are not defined, or a floating OWT is selected
	/// </summary>
	public static bool FloatingOwtVisible(this SesamWindExtensionSetUp model)
	{
		// A null model or null settings shows floating sections, so the input is fully visible
		// before a structure type is chosen.
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		return FloatingOwtStructureType(model);
	}

	/// <summary>
	/// Return true if the project settings have been defined, and that fixed OWT has been selected,
	/// and the workflow type is SuperelementSequential
	/// </summary>
	public static bool FixedSequentialCommonVisible(this SesamWindExtensionSetUp model)
	{
		// Missing settings show the section. Otherwise it is shown only for a fixed structure with
		// the SuperelementSequential workflow.
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		return FixedOwtStructureType(model) && model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
	}

	/// <summary>
	/// Return true if the project settings have been defined, and that fixed OWT has been selected,
	/// and the workflow type is SuperelementSequential, and workspace type is not FLS
	/// </summary>
	public static bool FixedSequentialConstrainedVisible(this SesamWindExtensionSetUp model)
	{
		// The model must be non-null. Missing settings hide this section.
		if (model.ProjectSettings == null)
		{
			return false;
		}

		if (model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)
		{
			return false;
		}

		return FixedOwtStructureType(model) && model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
	}

	/// <summary>
	/// Return true if fixed OWT, SuperelementSequential workflow,
	/// and the settings does read or calculate seismic files
	/// </summary>
	public static bool SeismicAccelerationFilesVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		// Seismic files are hidden unless at least one of the three seismic application options is
		// set, whatever the structure or workflow.
		if (!model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode
			&& !model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes
			&& !model.ProjectSettings.UseSeismicApplicationPerZLevel)
		{
			return false;
		}

		if (!FixedOwtStructureType(model))
		{
			return false;
		}

		return model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
	}

	/// <summary>
	/// Return true if fixed OWT, SuperelementSequential workflow,
	/// and the settings does read or calculate seismic files
	/// </summary>
	public static bool SeismicDisplacementFilesVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		if (!model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode
			&& !model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes
			&& !model.ProjectSettings.UseSeismicApplicationPerZLevel)
		{
			return false;
		}

		if (!FixedOwtStructureType(model))
		{
			return false;
		}

		return model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
	}

	/// <summary>
	/// Return true if settings is not defined, or does not use FLS workspace type,
	/// and that fixed OWT is selected, with SuperelementSequential workflow
	/// </summary>
	public static bool FixedFGravBuoVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		// FLS is rejected before the structure test, so an FLS workspace hides this section even
		// for a fixed SuperelementSequential model.
		if (model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)
		{
			return false;
		}

		return FixedOwtStructureType(model)
			   && model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential
			   && model.ProjectSettings.WorkspaceType != WorkspaceType.FLS;
	}

	/// <summary>
	/// Return true if project settings have not been defined, or a floating OWT,
	/// or fixed OWT, with SuperelementSequential workflow, and workspace type is not ULS,
	/// or IntegratedDirectResults workflow, and the workspace type is not ULS
	/// </summary>

	public static bool FixedOccProbVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null || FloatingOwtStructureType(model))
		{
			return true;
		}

		// Missing settings and floating models have already returned true above, so this rule
		// applies only to fixed or unrecognised structures.
		if (model.ProjectSettings.WorkspaceType == WorkspaceType.ULS)
		{
			return false;
		}

		// && binds tighter than ||, so the workspace test attaches only to the
		// IntegratedDirectResults branch. A SuperelementSequential workflow passes on workflow
		// alone, and ULS was already excluded above.
		return FixedOwtStructureType(model)
			   && (model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential
				   || model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults
				   && model.ProjectSettings.WorkspaceType != WorkspaceType.ULS);
	}

	/// <summary>
	/// Return false if response reconstruction is used, otherwise true if project settings have not been defined,
	/// or a floating OWT, or fixed OWT with SuperelementSequential workflow,
	/// or IntegratedDirectResults workflow, and the workspace type is not FLS
	/// </summary>
	public static bool DepthVisible(this SesamWindExtensionSetUp model)
	{
		// Response reconstruction hides depth even when settings are otherwise missing, so this
		// check must stay ahead of the null-settings fallback.
		if (model?.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true)
		{
			return false;
		}

		if (model?.ProjectSettings == null)
		{
			return true;
		}

		if (FloatingOwtStructureType(model))
		{
			return true;
		}

		// && binds tighter than ||, so the FLS exclusion applies only to IntegratedDirectResults.
		// A fixed SuperelementSequential model shows depth in every workspace.
		return FixedOwtStructureType(model)
			   && (model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential
				   || model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults
				   && model.ProjectSettings.WorkspaceType != WorkspaceType.FLS);
	}

	/// <summary>
	/// Return true if project settings have not been defined,
	/// or if a fixed OWT have been chosen, and the workflow type is IntegratedDirectResults
	/// </summary>
	public static bool FixedDirectResultsCommonVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		return FixedOwtStructureType(model) && model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults;
	}

	/// <summary>
	/// Return true if project settings have not been defined,
	/// or if a fixed OWT have been chosen, and the force sequence have been chosen, with SuperelementSequential workflow
	/// </summary>
	public static bool InterfaceLoadsFilesVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		// Force- and displacement-controlled flags are checked independently, so both interface
		// file sections can be visible at once.
		return FixedOwtStructureType(model)
			   && model.ProjectSettings.ForceControlledAnalysis
			   && model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
	}

	/// <summary>
	/// Return true if project settings have not been defined,
	/// or if a fixed OWT have been chosen, and the displacement sequence have been chosen, with SuperelementSequential workflow
	/// </summary>
	public static bool InterfaceDisplacementFilesVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		return FixedOwtStructureType(model)
			   && model.ProjectSettings.DisplacementControlledAnalysis
			   && model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential;
	}

	/// <summary>
	/// Return true if fixed OWT is seleced and fls is not selected
	/// </summary>
	public static bool FixedFEnvVisible(this SesamWindExtensionSetUp model)
	{
		if (model?.ProjectSettings == null)
		{
			return true;
		}

		// Workflow is not considered, so both fixed workflows show this section outside FLS.
		return FixedOwtStructureType(model)
			   && model.ProjectSettings.WorkspaceType != WorkspaceType.FLS;
	}

	public static bool SimulationLengthPerLoadCaseVisible(this SesamWindExtensionSetUp model)
	{
		// Missing settings hide this section, the opposite of most methods here, which show
		// everything when settings are absent.
		if (model.ProjectSettings == null)
		{
			return false;
		}

		// Floating structures ignore UseSimulationLengthPerLoadCase. They show the section only
		// when response reconstruction is on, and a null AnalysisMethod counts as off.
		if (model.ProjectSettings.StructureType == StructureType.Floating)
		{
			return model.ProjectSettings.AnalysisMethod?.ResponseReconstruction ?? false;
		}

		return model.ProjectSettings.UseSimulationLengthPerLoadCase;
	}
}
