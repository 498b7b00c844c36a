/*
 * Holds the input for one fatigue run of Sesam Core: the Sestra input, hot spot and screening
 * files, the model, load and results interface files, and the Morison loads, unit responses and
 * SIMA files used for response reconstruction. It is a plain settable bag with no checks or
 * defaults, and the load-case settings sit in an optional nested struct.
 */
using MELVENIX.Sesam.RecTool.RecTool1;

namespace MELVENIX.Sesam.Core.Messages;

/// <summary>
/// The files of one Sesam Core fatigue analysis, each path relative to the working directory.
/// Written as SesamCore_input.json, so the property names are the JSON names.
/// </summary>
public class FatigueAnalysisSpecification
{
    public string SestraInputFile { get; set; }

    public string HotSpotCommandFile { get; set; }

    public string HotSpotModelFile { get; set; }

    public string ScreeningCommandFile { get; set; }

    public string ScreeningModelFile { get; set; }

    public string ModelFile { get; set; }

    public string LoadFile { get; set; }

    public string ResultsInterfaceFile { get; set; }

    // Response reconstruction input.
    public string MorisonLoadPath { get; set; }

    /// <summary>
    /// A double and an int cannot be null, so if these are never set they stay at 0 rather than
    /// showing as missing.
    /// </summary>
    public double MorisonLoadTimeInitial { get; set; }

    public double MorisonLoadTimeDelta { get; set; }

    public int MorisonLoadNumberOfSteps { get; set; }

    public string NodalUnitResponsesPath { get; set; }

    public string DiffractionUnitResponsesPath { get; set; }

    public string RadiationTxUnitResponsesPath { get; set; }

    public string RadiationTyUnitResponsesPath { get; set; }

    public string RadiationTzUnitResponsesPath { get; set; }

    public string RadiationRxUnitResponsesPath { get; set; }

    public string RadiationRyUnitResponsesPath { get; set; }

    public string RadiationRzUnitResponsesPath { get; set; }

    public string SimaMotionsPath { get; set; }

    public string SimaWaveComponentsPath { get; set; }

    public string SimaWavePath { get; set; }

    public string SimaForcePath { get; set; }

    /// <summary>
    /// Nullable, so a specification without reconstruction settings keeps null here instead of a
    /// default struct. A non-null value is a struct, so reading it gives a copy.
    /// </summary>
    public RecToolInput? ReconstructionInput { get; set; }
}
