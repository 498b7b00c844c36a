namespace SesamWindModel;

/// <summary>
/// Who last changed the input of a combination: the user in the grid, or an autofill of the
/// program that filled the coupled analysis output files columns.
/// </summary>
public enum CoUserOrigin
{
	User,

	CoupledAnalysisAutofill
}
