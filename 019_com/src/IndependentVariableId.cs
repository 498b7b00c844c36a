// IndependentVariableId C# enum wrapper.  GENERATED FILE. DO NOT EDIT. 

/// <summary>
/// Hints in a human-readable format whether to extract from a 2D group entities associated with the primary (e.g., the primary axis for dictionary lookup) or secondary independent variable (axis).
/// </summary>

public enum IndependentVariableId
{
        Primary = 0,

        Secondary = 1
};
