/// <summary>
/// Determines what should happen if some serialised data is already present in the specified path.
/// </summary>
public enum OverwriteBehaviour
{
    /// <summary>
    /// Any existing output it overwritten without warning.
    /// </summary>
    OverwriteExistingOutput = 0, 
    
    /// <summary>
    /// The write operation is aborted if the output directory is already populated.
    /// </summary>
    DoNotOverwriteExistingOutput = 1
};
