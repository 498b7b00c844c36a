// CompletionState C# enum wrapper. GENERATED FILE. DO NOT EDIT. 

/// <summary>
/// How a turbine simulation finished.
/// </summary>
public enum CompletionState
{
        AllCompletionStates = -3,

        UnsuccessfulRunsOnly = -2,

        Unknown = -1,

        InProgress = 0,

        CompletedNormally = 1,

        Terminated = 2,

        Errored = 3,

        Aborted = 4
};
