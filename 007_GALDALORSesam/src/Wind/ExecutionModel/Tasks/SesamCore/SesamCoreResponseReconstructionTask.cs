/*
 * Prepares a Sesam Core fatigue run with response reconstruction for a wind load case. PreExecute
 * checks the Sesam Core version and the fatigue time window, copies the FEM file and builds a
 * FatigueAnalysisSpecification. The specification combines precomputed unit-response files, SIMA
 * output files, optional Morison loads and optional hot spot and screening inputs. Optional
 * per-case reconstruction settings are read from ReconstructionInput.json in the SIMA output
 * folder. PrepareArgsForLocal turns the input flags into the "fatigue" command line that points at
 * the specification file.
 */
using MELVENIX.Sesam.Core.Messages;
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.RecTool.RecTool1;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks.SesamCore;

public sealed class SesamCoreResponseReconstructionTask : SesamCoreBaseTask
{
    public const string ApplicationDisplayName = "Sesam Core Response Reconstruction";

    protected override string GetDisplayApplicationName()
    {
        return ApplicationDisplayName;
    }

    public SesamCoreResponseReconstructionTask()
    {
        Name = "Run Sesam Core Response Reconstruction";
    }

    protected override void PreExecute(IScope scope, object context)
    {
        base.PreExecute(scope, context);

        // A context that is not a SesamWindLoadcase gets only the base preparation.
        if (context is not SesamWindLoadcase loadcase) return;

        try
        {
            if (!AppVersionExists(Application, MinimumVersionOfSesamCore, loadcase))
            {
                LogAndThrowException(Application + " 4.1.0 is needed.", loadcase.WorkingDirectory, Application);
            }

            // A stop time of zero or below skips this check. With an offset of 600, a stop time of
            // 600 fails and 601 passes.
            if ((loadcase.Combination.FatigueStopTime > 0) &&
                (loadcase.Combination.FatigueStopTime <= loadcase.Combination.OffsetTime))
            {
                LogAndThrowException("Stop time must be greater than start time.", loadcase.WorkingDirectory, GetDisplayApplicationName(), nameof(PreExecute));
            }

            // The stored execution information is deleted only when Morison loads are excluded.
            // With Morison loads included it is left in place.
            if (!loadcase.Model.ProjectSettings.ResponseReconstruction.IncludeMorisonLoads)
            {
                DeleteXmlFileStoringExecutionInformation(loadcase);
            }

            // Status is set and the load case validated before any file is copied. The run input
            // is built last, after the FEM file is in place.
            SetJobStatusAndApplicationsUsedData(scope, loadcase);
            ValidateLoadCase(loadcase);
            CopyFemFile(loadcase);
            
            PrepareSesamCoreInput(loadcase);
        }
        catch (Exception ex)
        {
            LogAndThrowException(ex, loadcase.WorkingDirectory, GetDisplayApplicationName(), nameof(PreExecute));
        }
    }

    private void PrepareSesamCoreInput(SesamWindLoadcase loadcase)
    {
        var sesamCoreInput = loadcase.SesamCoreInput;

        // The returned command file paths are later joined to the project directory. An empty
        // result leaves the hot spot or screening entries empty.
        var hotSpotCommandFileRelativePath =
            CreateJnlFile(loadcase, sesamCoreInput.HotSpotCheckInput?.CommandFilePath);
        var screeningCommandFileRelativePath = 
            CreateJnlFile(loadcase, sesamCoreInput.ScreeningCheckInput?.CommandFilePath);

        // The last two items of the returned tuple are not used. A missing path is turned into ""
        // before its existence check below.
        var (errorMessage, 
            diffractionUnitResponsesPath, 
            nodalUnitResponsesPath, 
            wavePath, 
            radiationTxPath, 
            radiationTyPath, 
            radiationTzPath, 
            radiationRxPath, radiationRyPath, radiationRzPath, _, _) = 
                PrecomputeFiles.GetPrecomputedUnitResponseFilesAndMessages(loadcase.Model, loadcase.ProjectDirectory);

        // A non-empty message from the lookup of precomputed files stops preparation before the
        // SIMA folder is checked.
        if (!string.IsNullOrEmpty(errorMessage))
        {
            LogAndThrowException(errorMessage, loadcase.WorkingDirectory, GetDisplayApplicationName(), nameof(PreExecute));
        }

        // The SIMA folder must be set and exist. The existence check is made with the path
        // joined to the project directory.
        if (string.IsNullOrEmpty(loadcase.Combination.SimaOutputFilesFolder) ||
            !Directory.Exists(Path.Combine(loadcase.ProjectDirectory, loadcase.Combination.SimaOutputFilesFolder)))
        {
            LogAndThrowException("Sima output files folder is missing.",
                loadcase.WorkingDirectory,
                GetDisplayApplicationName(),
                nameof(PreExecute));
        }

        // The "?? """ only guards the type, since the check above has already rejected an empty
        // folder.
        var absoluteSimaOutputFilesFolderPath = Path.Combine(loadcase.ProjectDirectory,
            loadcase.Combination.SimaOutputFilesFolder ?? "");

        // All four SIMA files share one base name. With the name "dlc1" they are dlc1.motion,
        // dlc1.wave, dlc1.wavecomponents and dlc1.force.
        var simaMotionsPath = Path.Combine(absoluteSimaOutputFilesFolderPath,
            loadcase.Combination.SimaOutputFilesName + ".motion");
        var simaWavePath = Path.Combine(absoluteSimaOutputFilesFolderPath,
            loadcase.Combination.SimaOutputFilesName + ".wave");
        var simaWaveComponentsPath = Path.Combine(absoluteSimaOutputFilesFolderPath,
            loadcase.Combination.SimaOutputFilesName + ".wavecomponents");
        var simaForcePath = Path.Combine(absoluteSimaOutputFilesFolderPath,
            loadcase.Combination.SimaOutputFilesName + ".force");

        var recToolInput = ReadDlcSpecificRecToolInputIfItExists(absoluteSimaOutputFilesFolderPath);

        // The second timing item is not used. The other three are used only when Morison loads are
        // included.
        var (morisonLoadTimeInitial, _, morisonLoadTimeDelta, morisonLoadNumberOfSteps) =
            GetTimingParameters(loadcase, true);

        // The diffraction step uses the plain wave elevation unless the wave-components file is
        // selected, so this flag is the negation of that setting. It is changed on a local and
        // assigned back.
        var recToolInputValue = recToolInput.Value;
        recToolInputValue.UseWaveElevationForDiffraction = !loadcase.Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveComponentsElevationFile;
        recToolInput = recToolInputValue;

        // Without Morison loads the path is null and the three Morison timing fields below are 0.
        var morisonLoadPath = loadcase.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == true ?
            GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(GetMorisonLoadPath(loadcase), loadcase) : null;

        // Each path goes through GetPathRelativeToWorkingDirectoryAndCheckIfFileExists. The motion
        // and force files are always required. The .wave and .wavecomponents files are required
        // only when their settings are on, and are empty otherwise. The model file is the bare
        // file name of the structure path.
        var fatigueSpecifications = new FatigueAnalysisSpecification
        {
            MorisonLoadPath = morisonLoadPath,
            MorisonLoadTimeInitial = loadcase.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == true ? morisonLoadTimeInitial : 0,
            MorisonLoadTimeDelta = loadcase.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == true ? morisonLoadTimeDelta : 0,
            MorisonLoadNumberOfSteps = loadcase.Model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads == true ? morisonLoadNumberOfSteps : 0,
            
            // Check hotspot and screening input
            HotSpotCommandFile = string.IsNullOrEmpty(hotSpotCommandFileRelativePath)
                ? "" 
                : GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(Path.Combine(loadcase.ProjectDirectory, hotSpotCommandFileRelativePath), loadcase),
            HotSpotModelFile = string.IsNullOrEmpty(sesamCoreInput.HotSpotCheckInput?.ModelFilePath)
                ? "" 
                : GetHotSpotModelFilePathRelativeToWorkingDirectory(Path.Combine(loadcase.ProjectDirectory, sesamCoreInput.HotSpotCheckInput.ModelFilePath), loadcase),
            ScreeningCommandFile = string.IsNullOrEmpty(screeningCommandFileRelativePath)
                ? "" 
                : GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(Path.Combine(loadcase.ProjectDirectory, screeningCommandFileRelativePath), loadcase),
            ScreeningModelFile = string.IsNullOrEmpty(sesamCoreInput.ScreeningCheckInput?.ModelFilePath) 
                ? "" 
                : GetScreeningModelFilePathRelativeToWorkingDirectory(Path.Combine(loadcase.ProjectDirectory, sesamCoreInput.ScreeningCheckInput.ModelFilePath), loadcase),

            // Response reconstruction input
            ModelFile = Path.GetFileName(loadcase.StructureFilePath),
            ResultsInterfaceFile = FileNames.GetResultsInterfaceFile(loadcase.Model.ProjectSettings?.StructureFile ?? ""),
            
            NodalUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(nodalUnitResponsesPath ?? "", loadcase),
            DiffractionUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(diffractionUnitResponsesPath ?? "",loadcase),
            RadiationTxUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(radiationTxPath ?? "",loadcase),
            RadiationTyUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(radiationTyPath ?? "",loadcase),
            RadiationTzUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(radiationTzPath ?? "",loadcase),
            RadiationRxUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(radiationRxPath ?? "",loadcase),
            RadiationRyUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(radiationRyPath ?? "",loadcase),
            RadiationRzUnitResponsesPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(radiationRzPath ?? "",loadcase),

            // Sima response output for RAO motion and waveforce for Morison load state
            SimaMotionsPath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(Path.Combine(loadcase.ProjectDirectory, simaMotionsPath),loadcase),
            SimaWaveComponentsPath = loadcase.Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveComponentsElevationFile
                ? GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(Path.Combine(loadcase.ProjectDirectory, simaWaveComponentsPath),loadcase) : string.Empty,
            SimaWavePath = loadcase.Model.ProjectSettings.ResponseReconstruction.WasimSolveSimaUseWaveElevationFile
                ? GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(Path.Combine(loadcase.ProjectDirectory, simaWavePath),loadcase) : string.Empty,
            SimaForcePath = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(Path.Combine(loadcase.ProjectDirectory, simaForcePath),loadcase),
            ReconstructionInput = recToolInput
        };

        // Unlike the precompute task, this passes a fatigue specification with the run
        // specification.
        PrepareSesamCoreRunSpecification(sesamCoreInput, null, loadcase, fatigueSpecifications);
    }

    private string GetMorisonLoadPath(SesamWindLoadcase loadcase)
    {
        var (prefixStruLc, _, superElementNumber) =
            TasksHelper.GetPrefixesAndSuperelementNumber(loadcase);

        // The FEM name is the prefix, "L" and the superelement number. With prefix "P" and number
        // 2 it is PL2.FEM in the working directory.
        var morisonInputFemFile = $"{prefixStruLc}L{superElementNumber}.FEM";

        return Path.Combine(loadcase.WorkingDirectory, morisonInputFemFile);
    }

    /// <summary>
    /// A missing folder, a missing file or an empty file gives a default RecToolInput. An
    /// unreadable file, text that does not parse, no known property or failed deserialization
    /// throws ApplicationException.
    /// </summary>
    public static RecToolInput? ReadDlcSpecificRecToolInputIfItExists(string folder)
    {
        if (string.IsNullOrEmpty(folder))
        {
            return new RecToolInput();
        }

        var filename = Path.Combine(folder, "ReconstructionInput.json");
    
        if (!File.Exists(filename))
        {
            return new RecToolInput();
        }
    
        string jsonText;
        try
        {
            jsonText = File.ReadAllText(filename);
        }
        catch (Exception)
        {
            throw new ApplicationException("Cannot read contents of 'ReconstructionInput.json'");
        }
    
        if (string.IsNullOrEmpty(jsonText))
        {
            return new RecToolInput();
        }
    
        var recToolInfo = new RecToolInput();
        // Collects the public instance property names of RecToolInput to test the JSON against.
        var validProperties = typeof(RecToolInput)
            .GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Select(p => p.Name);
    
        IEnumerable<string> jsonProperties;
        JObject parsedJson;
        try
        {
            parsedJson = JObject.Parse(jsonText);
            jsonProperties = validProperties.Select(property => property);
        }
        catch (Exception)
        {
            throw new ApplicationException("'ReconstructionInput.json' seems to have the wrong format.");
        }
    
        // At least one of those names must appear as a top-level key with the exact spelling. For
        // example {"foo": 1} is rejected.
        if (!jsonProperties.Any(property => parsedJson[property] != null))
        {
            throw new ApplicationException("'ReconstructionInput.json' does not contain any valid RecToolInput properties.");
        }
    
        try
        {
            // Deserialization runs only after the key check, on the full original text.
            recToolInfo = JsonConvert.DeserializeObject<RecToolInput>(jsonText);
        }
        catch (Exception)
        {
            throw new ApplicationException("Cannot read deserialize contents of 'ReconstructionInput.json'");
        }
    
        return recToolInfo;
    }

    protected internal override string PrepareArgsForLocal(string jsonFilePath, string loadcaseDirectory, SesamCoreContext input, SesamWindLoadcase? loadcase = null)
    {
        // The spec file path is quoted, and -rec is always present. For example, with hot spots on
        // and nothing else set, the result is: fatigue -i "run.json" -rec -hs, with a trailing
        // space.
        return new StringBuilder()
            .Append($"fatigue -i \"{jsonFilePath}\"")
            .Append(" -rec")
            .Append(input.RunHotSpotsCheck ? " -hs" : string.Empty)
            .Append(input.RunScreeningCheck ? " -s" : string.Empty)
            .Append(input.Debug ? " -dbg" : string.Empty)
            .Append($" {input.ExtraCmdLineArgs}")
            .ToString();
    }
}
