using System;

namespace SesamWindModel;

public static class SesamWindModelExtensions
{
    /// <summary>
    /// Any analysis type other than Bladed falls back to the Sima folder.
    /// </summary>
    public static string OutputFilesFolder(this SesamWindExtensionSetUpWaveWindCombination wwc, CoupledAnalysisType analysisType)
    {
        return analysisType == CoupledAnalysisType.Bladed 
            ? wwc.BladedOutputFilesFolder 
            : wwc.SimaOutputFilesFolder;
    }

    public static string OutputFilesName(this SesamWindExtensionSetUpWaveWindCombination wwc, CoupledAnalysisType analysisType)
    {
        return analysisType == CoupledAnalysisType.Bladed 
            ? wwc.BladedOutputFilesName 
            : wwc.SimaOutputFilesName;
    }

    public static bool HasDirectResultInputFile(this SesamWindExtensionSetUpWaveWindCombination combination)
    {
        // A path of only whitespace counts as no file.
        return !string.IsNullOrWhiteSpace(combination.ResultInputFile);
    }

    public static bool HasNoDirectResultInputFile(this SesamWindExtensionSetUpWaveWindCombination combination)
    {
        return !combination.HasDirectResultInputFile();
    }

    /// <summary>
    /// Return the simulation length where the current rules are included:
    /// - The simulation length from the general settings in settings.wind can be overruled for each combination.
    /// - For floating structures, an overruling simulation length applies only for Response Reconstruction
    ///   (the Direct Load Generation will use the global simulation length).
    /// </summary>
    public static double GetSimulationLength(this SesamWindExtensionSetUpWaveWindCombination combination, SesamWindExtensionSetUpProjectSettings projectSettings)
    {
        // A missing settings or combination yields a length of 0 rather than throwing.
        if (projectSettings == null || combination == null) return 0;

        // Floating structures with Response Reconstruction always take the per-combination length,
        // ignoring UseSimulationLengthPerLoadCase.
        if (projectSettings.StructureType == StructureType.Floating && (projectSettings.AnalysisMethod?.ResponseReconstruction ?? false))
        {
            return combination.SeastatsSimulationLength;
        }
        
        return projectSettings.UseSimulationLengthPerLoadCase
            ? combination.SeastatsSimulationLength
            : projectSettings.SeastatsSimulationLength;
    }

    /// <summary>
    /// Leaves any UniqueId that already parses as a Guid untouched, whatever its prefix; otherwise
    /// draws new Guids until one starts with shouldStartWith, giving up after 1000 tries.
    /// </summary>
    public static void EnsureUniqueId(this SesamWindExtensionSetUpWaveWindCombination combination, string shouldStartWith = "")
    {
        if (Guid.TryParse(combination.UniqueId, out var _))
        {
            return;
        }

        var attempt = 0;
        // With the default empty prefix every string matches, so one new Guid suffices; a prefix
        // containing non-hex characters can never match and ends after 1000 draws with an
        // arbitrary Guid.
        while ((string.IsNullOrEmpty(combination.UniqueId) || !combination.UniqueId.StartsWith(shouldStartWith)) && attempt++ < 1000)
        {
            combination.UniqueId = Guid.NewGuid().ToString();
        }
    }

    /// <summary>
    /// The number of additional post-processing files: the Sesam Core files when the code check
    /// runs with Sesam Core, otherwise the Framework files.
    /// </summary>
    public static int GetNumberOfAdditionalPostProcessingFiles(this SesamWindExtensionSetUpProjectSettings projectSettings)
    {
        return projectSettings.CodeCheckWithSesamCore
            ? projectSettings.NumberOfAdditionalSesamCoreFiles
            : projectSettings.NumberOfAdditionalFrameworkFiles;
    }
}
