/*
 * Runs the Sesam Core "precompute unit-response" step for a wind load case. PreExecute checks the
 * Sesam Core and WADAM versions and creates the exe and inp folders under the working directory.
 * It then copies the structure model into inp, once more as T{n}.FEM, adds any WADAM .FEM files
 * and prepares the run specification. PrepareArgsForLocal builds a command line that points at
 * those folders, with output written to the working directory itself. After the run, PostExecute
 * moves the .SIN and ResponseDatabase.json results into the project's precompute subfolder unless
 * the case runs in the cloud.
 */
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Helpers.File;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Logger;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using System;
using System.IO;
using System.Reflection;
using System.Text;
using MELVENIX.Sesam.Wind.Helpers.String;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks.SesamCore;

public class SesamCorePreComputeUnitResponseTask : SesamCoreBaseTask
{
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Compared through AppVersionExists in PreExecute, and the run stops if this WADAM version is
    /// not found.
    /// </summary>
    private const string MinimumVersionOfWadamForPrecomputeUnitResponse = "10.4.0";

    public const string ApplicationDisplayName = "Sesam Core Precompute";

    private const string ExecutionFolderName = "exe";

    private const string InputFolderName = "inp";

    /// <summary>
    /// "." makes OutDir resolve to the working directory itself, so with WorkingDirectory
    /// C:\run\lc1 the output goes to C:\run\lc1 while ExeDir gives C:\run\lc1\exe.
    /// </summary>
    private const string OutputFolderName = ".";

    protected override string GetDisplayApplicationName()
    {
        return ApplicationDisplayName;
    }

    protected override void PostExecute(IScope scope, object context)
    {
        var loadcase = ExecutionFileHelper.GetLc(context);

        // Cloud runs leave the results where they are. Only local runs move them into the project
        // folder.
        if (!loadcase.Model.General.ShallRunInCloud)
        {
            SetJobStatus(loadcase, scope,
                $"Copying precompute output to '{loadcase.Model.ProjectSettings.ResponseReconstruction?.PrecomputeSubFolderPath}'");

            MovePrecomputedFilesToInputPrecomputeFolder(
                loadcase, OutDir(loadcase), loadcase.ProjectDirectory, loadcase.Model.ProjectSettings?.ResponseReconstruction?.PrecomputeSubFolderPath);
        }

        // Called for both cloud and local runs, after any move.
        WriteApplicationVersionUsedEndDateTimeToDisk(loadcase.WorkingDirectory);
    }

    private void MovePrecomputedFilesToInputPrecomputeFolder(
        SesamWindLoadcase lc,
        string fromFolder,
        string projectFolderPath,
        string? precomputeSubFolderPath)
    {
        try
        {
            // The target is the precompute subfolder under the project directory, created if
            // needed before anything is moved into it.
            var targetDirPath = Path.Combine(projectFolderPath, precomputeSubFolderPath);

            FileUtils.EnsureDirectoryExists(targetDirPath);

            // Moves every file matching "*R*.SIN" and then ResponseDatabase.json from the output
            // folder, which is the working directory.
            FilesInFolders.MoveAllFilesWithTheGivenExtensionFromWorkingDirectoryToTheProjectDirectory(fromFolder, targetDirPath, "*R*.SIN");
            FilesInFolders.MoveAllFilesWithTheGivenExtensionFromWorkingDirectoryToTheProjectDirectory(fromFolder, targetDirPath, "ResponseDatabase.json");
        }
        catch (ApplicationException ex)
        {
            // Only ApplicationException is wrapped with this message. Other exceptions leave the
            // method unchanged.
            LogAndThrowException("Could not copy precomputed files file. Exception: " + Log.Debug(ex),
                lc.WorkingDirectory, GetDisplayApplicationName(), nameof(PreExecute));
        }
    }

    public SesamCorePreComputeUnitResponseTask()
    {
        Name = "Sesam Core Precompute Unit Response";
    }

    protected override void PreExecute(IScope scope, object context)
    {
        base.PreExecute(scope, context);

        // A context that is not a SesamWindLoadcase gets only the base preparation and no folders,
        // copies or run specification.
        if (context is not SesamWindLoadcase loadcase) return;

        try
        {
            // Both version checks run before any file work, so a missing tool stops the task
            // before the working directory is changed.
            if (!AppVersionExists(Application, MinimumVersionOfSesamCore, loadcase))
            {
                LogAndThrowException(Application + " 4.1.0 is needed.", loadcase.WorkingDirectory, Application);
            }

            if (!AppVersionExists("WADAM", MinimumVersionOfWadamForPrecomputeUnitResponse, loadcase))
            {
                LogAndThrowException("WADAM 10.4.0 is needed to run precompute unit response.", loadcase.WorkingDirectory, DefaultExecutableName ?? Application);
            }

            DeleteXmlFileStoringExecutionInformation(loadcase);

            SetJobStatusAndApplicationsUsedData(scope, loadcase);

            var inpDir = InpDir(loadcase);
            var exeDir = ExeDir(loadcase);

            var _ = OutDir(loadcase);

            // CreateDirectory does nothing for a folder that already exists, so a rerun in the
            // same working directory does not fail here.
            Directory.CreateDirectory(exeDir);
            Directory.CreateDirectory(inpDir);

            CopyFemFile(loadcase, InputFolderName);

            // It is the structure file that how response reconstruction is based on
            var superElementNumber = FileNames.
                GetSuperelementNumberFromStructureFileName(loadcase.Model.ProjectSettings.StructureFile);
            // Reads the structure file from inp, so it must come after CopyFemFile with the inp
            // folder name. With superelement number 3 the copy is inp\T3.FEM, and an existing copy
            // is overwritten.
            File.Copy(Path.Combine(inpDir, loadcase.Model.ProjectSettings.StructureFile),
                Path.Combine(inpDir, $"T{superElementNumber}.FEM"), true);

            CheckAndCopyWadamFiles(loadcase);

            // No fatigue specification is passed, unlike the reconstruction task.
            PrepareSesamCoreRunSpecification(loadcase.SesamCoreInput, null, loadcase);

            Log.Info(loadcase.Arguments);
        }
        catch (Exception ex)
        {
            LogAndThrowException(ex, loadcase.WorkingDirectory, GetDisplayApplicationName(), nameof(PreExecute));
        }
    }

    private void CheckAndCopyWadamFiles(SesamWindLoadcase loadcase)
    {
        // With no precompute input folder set, the WADAM copy is skipped entirely.
        if (string.IsNullOrEmpty(loadcase.Model.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath))
        {
            return;
        }
    
        var femFiles = Directory.GetFiles(loadcase.Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath, "*.FEM");

        // An empty folder is treated as an error, not as a folder that has nothing to copy.
        if (femFiles.Length == 0)
        {
            LogAndThrowException("No WADAM input files found in folder " +
                                 loadcase.Model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath, 
                                 loadcase.WorkingDirectory,
                                 GetDisplayApplicationName(),
                                 nameof(PreExecute));
            return;
        }

        foreach (var fileName in femFiles)
        {
            // When the folder path is rooted, each name from GetFiles is rooted too, and
            // Path.Combine then returns it unchanged. Every file goes into inp, and an existing
            // file is overwritten.
            ExecutionFileHelper.CopyFileToWaveWindCombinationDirectory(
                Path.Combine(loadcase.ProjectDirectory, fileName),
                InpDir(loadcase),
                true);
        }
    }

    protected internal override string PrepareArgsForLocal(string jsonFilePath, string loadcaseDirectory, SesamCoreContext input, SesamWindLoadcase? loadcase = null)
    {
        var inpDir = InpDir(loadcase);
        var exeDir = ExeDir(loadcase);
        var out_ = OutDir(loadcase);

        // With no load case or no structure file, this is just the inp folder path.
        var structureFilePath = Path.Combine(inpDir,
            loadcase?.Model?.ProjectSettings?.StructureFile ?? "");

        // Each folder is quoted to allow spaces. The node and Morison lists add one flag pair per
        // integer. ExtraCmdLineArgs goes last after a space, so an empty value leaves a trailing
        // space.
        return new StringBuilder()
            .Append(" precompute")
            .Append(" unit-response")
            .Append($" -i \"{inpDir}\"")
            .Append($" -o \"{out_}\"")
            .Append($" -e \"{exeDir}\"")
            .Append($" -m \"{structureFilePath}\"")
            .Append(" -p")
            .Append($" --max-parallel {GeneralNumberOfParallelTasksBetweenOneAndEight(loadcase)}")
            .Append(" --remove-loads")
            .Append(NodesAsInputForSesamCore(loadcase))
            .Append(MorisonSectionsAsInputForSesamCore(loadcase))
            .Append(input.Debug ? " -dbg" : string.Empty)
            .Append($" {input.ExtraCmdLineArgs}")
            .ToString();
    }

    private static int GeneralNumberOfParallelTasksBetweenOneAndEight(SesamWindLoadcase? loadcase)
    {
        var numberOfParallelTasks = loadcase?.Model?.General?.NumberOfParallelTasks ?? 1;
        // Clamps to 1..8. A missing setting gives 1, 0 gives 1, 12 gives 8 and 4 stays 4.
        return numberOfParallelTasks < 1 ? 1 : numberOfParallelTasks > 8 ? 8 : numberOfParallelTasks;
    }

    private static string ExeDir(SesamWindLoadcase? loadcase)
    {
        // A null load case combines "" with "exe", so GetFullPath resolves "exe" against the
        // process's current directory. InpDir does the same.
        return Path.GetFullPath(Path.Combine(loadcase?.WorkingDirectory ?? "", ExecutionFolderName));
    }

    private static string InpDir(SesamWindLoadcase? loadcase)
    {
        return Path.GetFullPath(Path.Combine(loadcase?.WorkingDirectory ?? "", InputFolderName));
    }

    /// <summary>
    /// Unlike ExeDir and InpDir, this needs a non-null load case because WorkingDirectory is read
    /// without a null check.
    /// </summary>
    private static string OutDir(SesamWindLoadcase loadcase)
    {
        return Path.GetFullPath(Path.Combine(loadcase.WorkingDirectory, OutputFolderName));
    }

    private static string NodesAsInputForSesamCore(SesamWindLoadcase loadcase)
    {
        return BuildCommandLineList("-n", loadcase.Model.ProjectSettings?.ResponseReconstruction?.NodeList ?? string.Empty);
    }

    private static string MorisonSectionsAsInputForSesamCore(SesamWindLoadcase loadcase)
    {
        return BuildCommandLineList("-c", loadcase.Model.ProjectSettings?.ResponseReconstruction?.MorisonList ?? string.Empty);
    }

    private static string BuildCommandLineList(string commandlineArgument, string commaSeparatedList)
    {
        var result = new StringBuilder();

        // Each integer gets its own flag, so the list "5,7" with "-n" becomes " -n 5 -n 7".
        foreach (var ints in commaSeparatedList.GetIntegersFromCommaSeparatedString())
        {
            result.Append($" {commandlineArgument} {ints}");
        }

        return result.ToString();
    }
}
