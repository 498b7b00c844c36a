/*
 * Shared base for tasks that run the `score` executable on a wind load case. Subclasses call its
 * helpers from their `PreExecute` in this order: validate the load case, copy the structure file,
 * and write the command files with the fatigue window filled in. They then build a
 * `FatigueAnalysisSpecification` whose paths are relative to the working directory.
 * `PrepareSesamCoreRunSpecification` serializes that specification to JSON and stores the command
 * line on `loadcase.Arguments`. `PostExecute` then records the end time of the run in the working
 * directory.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using MELVENIX.Sesam.Core.API.Client;
using MELVENIX.Sesam.Core.Messages;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.ExecutionModel;
using Newtonsoft.Json;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks.SesamCore;

public abstract class SesamCoreBaseTask: SesamExecutableTask<SesamWindLoadcase>
{
    /// <summary>
    /// Subclasses check this version with `AppVersionExists` before preparing any input, and stop
    /// the run if it is not available.
    /// </summary>
    protected const string MinimumVersionOfSesamCore = "4.1.0";
    /// <summary>
    /// Only used by `PrepareArgsForCloud`, where it becomes the `-url` value of the `openapi`
    /// command.
    /// </summary>
    protected const string ScoreApiUrl = "http://localhost:5100";
    protected FatigueAnalysisClient scoreClient;
    protected FatigueAnalysisSpecification fatigueAnalysisSpecification;
    protected FatigueExecutionOptions fatigueExecutionOptions;

    /// <summary>
    /// Builds the local command line from the absolute JSON path and the working directory. Each
    /// subclass supplies its own mode flags.
    /// </summary>
    protected internal abstract string PrepareArgsForLocal(string jsonFilePath, string loadcaseDirectory,
        SesamCoreContext input, SesamWindLoadcase loadcase = null);

    protected SesamCoreBaseTask()
    {
        // `Application` is the name used for version checks and version records.
        // `DefaultExecutableName` is the program that is started.
        Application = "SesamCore";
        DefaultExecutableName = "score";
    }

    protected override void PostExecute(IScope scope, object context)
    {
        base.PostExecute(scope, context);
        // `loadCase` is null when the context is not a `SesamWindLoadcase`, and then a null
        // working directory is passed on.
        var loadCase = context as SesamWindLoadcase;
        WriteApplicationVersionUsedEndDateTimeToDisk(loadCase?.WorkingDirectory,
            GetDisplayApplicationName());
    }

    /// <summary>
    /// Enforces these rules: input must exist, at least one of the hot-spot or screening checks
    /// must be enabled, and every enabled check must name a model file.
    /// </summary>
    protected virtual void ValidateLoadCase(SesamWindLoadcase windLoadCase)
    {
        if (windLoadCase.SesamCoreInput == null)
        {
            LogAndThrowException("Sesam Core input file not found.", windLoadCase.InitialWorkingDirectory,
                GetDisplayApplicationName(), "ValidateLoadCase");
        }

        if ((windLoadCase.SesamCoreInput?.HotSpotCheckInput == null) &&
            (windLoadCase.SesamCoreInput?.ScreeningCheckInput == null))
        {
            LogAndThrowException("Hot Spot Check or Screening Check is not enabled.", GetDisplayApplicationName(),
                "ValidateLoadCase");
        }

        if (windLoadCase.SesamCoreInput?.HotSpotCheckInput != null &&
            string.IsNullOrEmpty(windLoadCase.SesamCoreInput.HotSpotCheckInput.ModelFilePath))
        {
            LogAndThrowException("Hot Spot Model file is not specified.", GetDisplayApplicationName(),
                "ValidateLoadCase");
        }

        if (windLoadCase.SesamCoreInput?.ScreeningCheckInput != null &&
            string.IsNullOrEmpty(windLoadCase.SesamCoreInput.ScreeningCheckInput.ModelFilePath))
        {
            LogAndThrowException("Screening Model file is not specified.", GetDisplayApplicationName(),
                "ValidateLoadCase");
        }
    }

    /// <summary>
    /// Returns null for a null or empty name, which later becomes an empty path in the
    /// specification, so a disabled check passes through without a file.
    /// </summary>
    protected string CreateJnlFile(SesamWindLoadcase loadcase, string inputJnlFile)
    {
        if (string.IsNullOrEmpty(inputJnlFile))
        {
            return null;
        }

        // The template is read relative to the project directory. The filled copy keeps the same
        // relative name under the working directory.
        string fullFilePath = Path.Combine(loadcase.ProjectDirectory, inputJnlFile);
        string outputJnlFile = Path.Combine(loadcase.WorkingDirectory, inputJnlFile);

        try
        {
            string fileData = File.ReadAllText(fullFilePath);

            double length = loadcase.GetSimulationLength();
            double dpStart = loadcase.Combination.OffsetTime;
            // Unlike the start, the end of the fatigue window is derived by the calculator from
            // the simulation length and the stop time.
            double dpEnd = TimingsCalculator.GetFatigueEndValue(length,
                loadcase.Combination.OffsetTime, loadcase.Combination.FatigueStopTime);

            // `InvariantCulture` keeps a decimal point in the output, so an offset of 12.5 is
            // written as "12.5" and never as "12,5". For example, an `OffsetTime` of 600 replaces
            // every "#FATIGUESTART#" with "600".
            fileData = fileData.Replace("#FATIGUESTART#", dpStart.ToString(CultureInfo.InvariantCulture));
            fileData = fileData.Replace("#FATIGUEEND#", dpEnd.ToString(CultureInfo.InvariantCulture));

            // Any copy left by an earlier run is deleted before the new one is written.
            if (File.Exists(outputJnlFile))
            {
                File.Delete(outputJnlFile);
            }

            File.WriteAllText(outputJnlFile, fileData);

            return outputJnlFile;
        }
        catch (Exception ex)
        {
            // Any read, replace or write failure is reported under the "PreExecute" step name.
            LogAndThrowException(ex, loadcase.InitialWorkingDirectory, GetDisplayApplicationName(), "PreExecute");
        }

        return null;
    }

    protected virtual void PrepareSesamCoreRunSpecification(SesamCoreContext input, FatigueAnalysisSpecification scoreInput,
        SesamWindLoadcase loadcase, FatigueAnalysisSpecification responseReconstructionInput = null)
    {
        // Both branches write to the same `SesamCore_input.json`, so only one specification exists
        // per working directory. Response reconstruction input is chosen whenever it is supplied.
        var inputFile = responseReconstructionInput == null ? PrepareSesamCoreInputJson(scoreInput, loadcase) : PrepareSesamCoreResponseReconstructionInputJson(responseReconstructionInput,loadcase);
        // The JSON must already be on disk here, because the arguments hold its absolute path.
        var args = PrepareArgsForLocal(inputFile, loadcase.WorkingDirectory, input, loadcase);

        loadcase.Arguments = args;
    }

    protected static string PrepareSesamCoreResponseReconstructionInputJson(
        FatigueAnalysisSpecification scoreInput, SesamWindLoadcase loadcase)
    {
        string scoreInputData = JsonConvert.SerializeObject(scoreInput, Formatting.Indented);
        string outputFile = Path.Combine(loadcase.WorkingDirectory, "SesamCore_input.json");

        if (File.Exists(outputFile))
        {
            File.Delete(outputFile);
        }

        File.WriteAllText(outputFile, scoreInputData);

        return outputFile;
    }
    protected static string PrepareSesamCoreInputJson(
        FatigueAnalysisSpecification scoreInput, SesamWindLoadcase loadcase)
    {
        string scoreInputData = JsonConvert.SerializeObject(scoreInput, Formatting.Indented);
        string outputFile = Path.Combine(loadcase.WorkingDirectory, "SesamCore_input.json");

        if (File.Exists(outputFile))
        {
            File.Delete(outputFile);
        }

        File.WriteAllText(outputFile, scoreInputData);

        return outputFile;
    }

    /// <summary>
    /// With `Debug` set, this gives "openapi -url " followed by `ScoreApiUrl` and then " -dbg".
    /// Subclasses may append their own flags.
    /// </summary>
    protected internal virtual string PrepareArgsForCloud(SesamCoreContext input)
    {
        var cmdArgs = $"openapi -url {ScoreApiUrl}";
        if (input.Debug)
        {
            cmdArgs += " -dbg";
        }

        return cmdArgs;
    }

    /// <summary>
    /// Records the run in the working directory: job status, version, metadata, timing and the
    /// selected analysis step.
    /// </summary>
    protected void SetJobStatusAndApplicationsUsedData(IScope scope, SesamWindLoadcase loadcase)
    {
        SetJobStatus(loadcase, scope, "");

        WriteApplicationVersionUsedToDisk(loadcase, loadcase.WorkingDirectory, GetDisplayApplicationName());
        WriteMetaDataToDisk(loadcase);
        WriteTimingToDisk(loadcase, loadcase.GetSimulationLength(), loadcase.Model.ProjectSettings.TimeStep,
            loadcase.Model.ProjectSettings.TimeIncrement, loadcase.Model.ProjectSettings.OutputPostProcessingTimeIncrement);
        WriteSelectedAnalysisStepForTheRunToDisk(loadcase);

        // The references under these two names are removed, and then a version entry is written
        // for each application separately.
        RemoveApplicationReference(loadcase, "Sestra");
        RemoveApplicationReference(loadcase, "Sesam Core");

        WriteApplicationVersionUsedToDisk(loadcase, loadcase.WorkingDirectory, "Sestra");
        WriteApplicationVersionUsedToDisk(loadcase, loadcase.WorkingDirectory, "SesamCore");
        UpdateApplicationsUsedWithSesamCoreInformation(loadcase);
        // Runs last, after all records are written.
        RenameScoreMlgToBak(loadcase.WorkingDirectory);
    }

    private static void RenameScoreMlgToBak(string workingDirectory)
    {
        // This renaming is a workaround. SESAM Core is creating fh folders of old files.
        // score mlg file is regenerated for a log file and it isn't added to toNetCdf output mlg file

        try
        {
            // Any failure in the move is swallowed, so a locked or missing log never stops task
            // preparation. An older `.bak` file is overwritten.
            var mlgFilePath = Path.Combine(workingDirectory, "SCORE.MLG");
            if (File.Exists(mlgFilePath))
            {
                File.Move(mlgFilePath, Path.Combine(workingDirectory, @"SCORE.MLG.bak"), true);
            }
        }
        catch
        {
        }
    }

    protected static string GetHotSpotModelFilePathRelativeToWorkingDirectory(string filename, SesamWindLoadcase loadcase)
    {
        return GetModelFilePathRelativeToWorkingDirectory(filename, true, loadcase);
    }

    protected static string GetScreeningModelFilePathRelativeToWorkingDirectory(string filename, SesamWindLoadcase loadcase)
    {
        return GetModelFilePathRelativeToWorkingDirectory(filename, false, loadcase);
    }

    /// <summary>
    /// Catches `FileNotFoundException` and throws a new one that names the model type. For example,
    /// the message becomes "Hot Spot Model file not found: x.fem", and the list of files in the
    /// folder is dropped.
    /// </summary>
    private static string GetModelFilePathRelativeToWorkingDirectory(string filename, bool isHotSpotModelFile, SesamWindLoadcase loadcase)
    {
        string errorText = $"{(isHotSpotModelFile ? "Hot Spot" : "Screening")} Model file not found: {filename}";

        try
        {
            return GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(filename, loadcase);
        }
        catch (FileNotFoundException)
        {
            throw new FileNotFoundException(errorText);
        }
    }

    protected static string GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(string filename, SesamWindLoadcase loadcase)
    {
        // An empty result tells the solver that this optional file is not used.
        if (String.IsNullOrEmpty(filename))
        {
            return String.Empty;
        }

        // A relative name is resolved against the process's current directory, not the working
        // directory.
        filename = Path.GetFullPath(filename);

        if (File.Exists(filename))
        {
            // The path is stored relative to the working directory, because that is where the
            // solver runs.
            return FileUtils.MakeRelativePath(loadcase.WorkingDirectory, filename);
        }

        // For the error message, this lists the names of the files that are present in the
        // expected folder. If the folder itself is missing, `Directory.GetFiles` throws
        // `DirectoryNotFoundException`, which the model-file wrapper does not catch.
        string extensions = String.Join(", ", Directory.GetFiles(Path.GetDirectoryName(filename) ?? loadcase.ProjectDirectory).Select<string, string>(Path.GetFileName));
        string errorText = $"File not found: '{filename}' [{extensions}]";

        throw new FileNotFoundException(errorText);
    }

    protected void CopyFemFile(SesamWindLoadcase loadcase, string additionalSubDir = "")
    {
        // With a subdirectory given, for example "sub", the file is copied to
        // `WorkingDirectory\sub`.
        string targetDirectory = string.IsNullOrEmpty(additionalSubDir) ? loadcase.WorkingDirectory : Path.Combine(loadcase.WorkingDirectory, additionalSubDir);
        var copyFileSucceeded = ExecutionFileHelper.CopyFileToWaveWindCombinationDirectory(loadcase.StructureFilePath, targetDirectory, true);

        if (!copyFileSucceeded)
        {
            LogAndThrowException("Unable to copy structure file to " + (targetDirectory ?? "null"),
                loadcase.WorkingDirectory, GetDisplayApplicationName(), "CopyFemFile");
        }
    }
}
