namespace MELVENIX.Sesam.RecTool.RecTool1;

/// <summary>
/// Load case specific response reconstruction settings, read from ReconstructionInput.json by
/// their property names.
/// </summary>
public struct RecToolInput
{
    public bool UseWaveElevationForDiffraction { get; set; }
}
