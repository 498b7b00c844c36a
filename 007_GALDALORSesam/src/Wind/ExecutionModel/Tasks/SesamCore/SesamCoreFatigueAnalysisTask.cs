/*
 * Full fatigue run: a structural solve followed by the hot-spot and screening checks in one
 * `score` call. `PreExecute` checks the minimum version and records the run. It then validates the
 * load case and copies the structure file. Next it writes `SESTRA.INP`, finds the wave load file
 * and adjusts the `.s` file for dynamic analysis. Finally it builds a specification that includes
 * the solver input and the load file. The local command line ends in "full" and carries no `-p`
 * flag, unlike the postprocessing task.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MELVENIX.Sesam.Core.API.Client;
using MELVENIX.Sesam.Core.Messages;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.SFile;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.ExecutionModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks.SesamCore;

public sealed class SesamCoreFatigueAnalysisTask : SesamCoreBaseTask
{
    public const string ApplicationDisplayName = "Sestra + Sesam Core";

    protected override string GetDisplayApplicationName()
    {
        return ApplicationDisplayName;
    }

    public SesamCoreFatigueAnalysisTask()
    {
        Name = "Run Sesam Core Fatigue Analysis";
    }

    protected override void PreExecute(IScope scope, object context)
    {
        base.PreExecute(scope, context);

        // Contexts that are not load cases get only the base preparation and no solver input.
        if (!(context is SesamWindLoadcase loadcase))
        {
            return;
        }

        try
        {
            // The version is checked first, so that no files are written for a run that cannot
            // start.
            if (!AppVersionExists(Application, MinimumVersionOfSesamCore, loadcase))
            {
                LogAndThrowException(Application + " " + MinimumVersionOfSesamCore + " is needed.", loadcase.WorkingDirectory,
                    Application);
            }

            SetJobStatusAndApplicationsUsedData(scope, loadcase);
            ValidateLoadCase(loadcase);
            // The structure file is copied before the solver input is generated, so the later
            // steps and the specification can refer to it by file name alone.
            CopyFemFile(loadcase);
            var sestraInp = PrepareSestraInput(loadcase, out string loadInputFile);
            PrepareSesamCoreInput(loadcase, sestraInp, loadInputFile);
        }
        catch (Exception ex)
        {
            // Any failure above is logged against the working directory and thrown again under the
            // "PreExecute" step name.
            LogAndThrowException(ex, loadcase.WorkingDirectory, GetDisplayApplicationName(), "PreExecute");
        }
    }

    private string PrepareSestraInput(SesamWindLoadcase loadcase, out string loadInputFile)
    {
        var sestraInp = GenerateSestraInputFile(loadcase, out var ssl);

        (string structurePrefix, int macroNumber) = FileNames.GetStructureFilePrefixAndNumber(loadcase.Model.ProjectSettings.StructureFile);

        // The load file is matched to the structure file's macro number, and an empty result stops
        // preparation.
        loadInputFile = FileNames.FindWaveLoadsFile(loadcase.StructureFilePath, macroNumber, loadcase.WorkingDirectory);
        if (string.IsNullOrEmpty(loadInputFile))
        {
            LogAndThrowException("Cannot find suitable L file.", loadcase.WorkingDirectory, GetDisplayApplicationName(), "PreExecute");
        }

        var sesamFilePath = FileNames.GetSesamFilePath(loadcase.WorkingDirectory, structurePrefix, FileSymbol.s, macroNumber);
        // Rewrites the `.s` file for a dynamic run from the first wave time point over the
        // simulation length, using the post-processing output increment. The ramp-up time is then
        // applied to the same file.
        SFileHelper.ModifySfileForDynamicAnalyses(sesamFilePath, true,
            loadcase.GetFirstPointInTimeForWaveSimulation(),
            loadcase.Model.ProjectSettings.OutputPostProcessingTimeIncrement,
            loadcase.GetSimulationLength());
        SestraTaskBase.HandleRampUpTime(loadcase, sesamFilePath);

        return sestraInp;
    }

    private void PrepareSesamCoreInput(SesamWindLoadcase loadcase, string sestraInp, string loadInputFile)
    {
        var input = loadcase.SesamCoreInput;
        // A disabled check gives a null command file, and that entry becomes an empty string in
        // the specification.
        var hsJnl = CreateJnlFile(loadcase, input.HotSpotCheckInput?.CommandFilePath);
        var scrJnl = CreateJnlFile(loadcase, input.ScreeningCheckInput?.CommandFilePath);

        var scoreInput = new FatigueAnalysisSpecification
        {
            SestraInputFile = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(sestraInp, loadcase),
            HotSpotCommandFile = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(hsJnl, loadcase),
            HotSpotModelFile = GetHotSpotModelFilePathRelativeToWorkingDirectory(input.HotSpotCheckInput?.ModelFilePath, loadcase),
            ScreeningCommandFile = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(scrJnl, loadcase),
            ScreeningModelFile = GetScreeningModelFilePathRelativeToWorkingDirectory(input.ScreeningCheckInput?.ModelFilePath, loadcase),
            ModelFile = System.IO.Path.GetFileName(loadcase.StructureFilePath),
            LoadFile = loadInputFile,
            ResultsInterfaceFile = FileNames.GetResultsInterfaceFile(loadcase.Model.ProjectSettings.StructureFile)
        };
        PrepareSesamCoreRunSpecification(input, scoreInput, loadcase);
    }

    /// <summary>
    /// Returns the full path of the generated `SESTRA.INP`. It also returns the superelement number
    /// as the top-level superelement.
    /// </summary>
    internal string GenerateSestraInputFile(SesamWindLoadcase lc, out int topLevelSuperElementNumber)
    {
        (string structurePrefix, string resultFilePrefix, int superElementNumber) = TasksHelper.GetPrefixesAndSuperelementNumber(lc);

        if (!DomainValidation.IsValidSuperelementNumber(superElementNumber))
        {
            LogAndThrowException($"Superelement number {superElementNumber} is invalid.", lc.InitialWorkingDirectory, GetDisplayApplicationName(), "GenerateSestraInputFile");
        }

        SestraInputFile.OutputModes outputMode = SestraInputFile.OutputModes.WriteStressResults2000;
        var numberOfEigenvalues = ExecutionFileHelper.GetNumberOfOfSuperElementPoints(lc);
        topLevelSuperElementNumber = superElementNumber;

        // Clean the .s file in case it exists.
        var fileNamePath = FileNames.GetSesamFilePath(lc.WorkingDirectory, resultFilePrefix, FileSymbol.s, superElementNumber);
        // Deletes the `.s` file under the result prefix before any new input is written.
        SFileHelper.DeleteSFile(fileNamePath);

        // Saving displacements adds the joint-displacement flag to the stress output. It also
        // switches result files to the structure prefix, so results and structure share one
        // prefix.
        if (lc.Model.ProjectSettings.SaveDisplacementsToFile)
        {
            outputMode |= SestraInputFile.OutputModes.WriteStatusJointsDisplacements;
            resultFilePrefix = structurePrefix;
        }

        var sestraInputFile = new SestraInputFile(lc.ProjectDirectory, lc.WorkingDirectory,
            "SESTRA.INP")
        {
            TopLevelSuperElement = topLevelSuperElementNumber,
            OutputMode = outputMode,
            FixedStructureType = lc.Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Fixed
        };

        sestraInputFile.CreateInputFile(SestraInputPrefixesFactory.CreatePrefixes(structurePrefix, resultFilePrefix, resultFilePrefix),
            "SingleSuperElement", lc.DoDynamicAnalysis, lc.Model.ProjectSettings.TimeIncrement,
            lc.DoDynamicanalysisModelSuperPosition,
            lc.Model.ProjectSettings.NumberOfEigenvaluesUsedForModalSuperPosition, numberOfEigenvalues,
            lc.Model.ProjectSettings.RayleighDampingMassMatrixFactor,
            lc.Model.ProjectSettings.RayleighDampingStiffnessMatrixFactor, lc.ConvertFormat);

        return sestraInputFile.GetFileWithFullPath();
    }

    /// <summary>
    /// Adds the structure file requirements to the base rules: a path must be given and the file
    /// must exist.
    /// </summary>
    protected override void ValidateLoadCase(SesamWindLoadcase windLoadCase)
    {
        base.ValidateLoadCase(windLoadCase);

        if (string.IsNullOrEmpty(windLoadCase.StructureFilePath))
        {
            LogAndThrowException("Structure Model file is not specified.", windLoadCase.InitialWorkingDirectory,
                GetDisplayApplicationName(), "ValidateLoadCase");
        }

        if (!File.Exists(windLoadCase.StructureFilePath))
        {
            LogAndThrowException("Structure Model file " + windLoadCase.StructureFilePath + " does not exist.", GetDisplayApplicationName(),
                "ValidateLoadCase");
        }
    }

    /// <summary>
    /// For example, with hot spot on, screening off, Debug off and empty extra arguments, the
    /// result is `fatigue -i "&lt;json&gt;" -wd "&lt;dir&gt;" -hs  full`. The double space comes
    /// from the empty extra arguments.
    /// </summary>
    protected internal override string PrepareArgsForLocal(string jsonFilePath, string loadcaseDirectory,
        SesamCoreContext input, SesamWindLoadcase loadcase = null)
    {
        return new StringBuilder()
            .Append($"fatigue -i \"{jsonFilePath}\" -wd \"{loadcaseDirectory}\"")
            .Append(input.RunHotSpotsCheck ? " -hs" : string.Empty)
            .Append(input.RunScreeningCheck ? " -s" : string.Empty)
            .Append(input.Debug ? " -dbg" : string.Empty)
            .Append($" {input.ExtraCmdLineArgs}")
            .Append(" full")
            .ToString();
    }
}
