/*
 * Fixed short user-facing messages held as const strings. The compiler copies each value into
 * every place that uses it, so changing one needs those callers rebuilt.
 */
namespace SesamWindManager;

public class TooltipsConstants
{
    public const string RunAllWaveWindCombinations = "Runs all selected wave/wind combinations.";
    public const string SelectAnalysisStep = "Please select one or more analysis step(s).";
    public const string SelectWaveWindCombinations = "Please select one or more combinations.";
    public const string SelectProcessingAnalysisStep = "Please select the Post Processing analysis step.";
    public const string SelectIntegratedAnalysisStep = "Please select the integrated workflow type.";
    public const string MissingPileSoilFiles = "Not all pile/soil files are in place.";
    public const string OnGoingAnalysis = "One or more analyses are ongoing.";
}
