namespace MELVENIX.Sesam.Core.Messages;

/// <summary>
/// How a fatigue analysis is run: where, with how many parallel workers, and which checks.
/// </summary>
public class FatigueExecutionOptions
{
    public string WorkingDirectory { get; set; }

    public string InputRootDirectory { get; set; }

    public int DegreeOfParallelism { get; set; }

    public bool VerboseLogging { get; set; }

    public bool CheckHotSpots { get; set; }

    public bool Screen { get; set; }
}
