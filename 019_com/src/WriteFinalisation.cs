/// <summary>
/// A two-valued write choice with fixed values: DontFinalise is 0 and Finalise is 1.
/// </summary>
public enum WriteFinalisation
{
    DontFinalise = 0, 
    Finalise = 1
};
