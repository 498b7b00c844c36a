/*
 * Postprocessing-only run of `score`, which reuses a results interface file already present in the
 * working directory instead of solving. `PreExecute` records the run and validates it, copies the
 * structure file, and checks that the results interface file exists. It then fills in the command
 * files and writes a specification without solver input or load file. Both the local and the cloud
 * command lines carry `-p`, which selects this mode.
 */
using System;
using System.IO;
using MELVENIX.Sesam.Core.Messages;
using GALDALOR.Sesam.Wind.ExecutionModel.Contexts;
using MELVENIX.Sesam.Wind.Helpers.File;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.ExecutionModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel.Tasks.SesamCore;

public class SesamCorePostprocessingTask : SesamCoreBaseTask
{
    public const string ApplicationDisplayName = "Sesam Core";

    protected override string GetDisplayApplicationName()
    {
        return ApplicationDisplayName;
    }

    public SesamCorePostprocessingTask()
    {
        Name = "Run Sesam Core Postprocessing";
    }

    protected override void PreExecute(IScope scope, object context)
    {
        base.PreExecute(scope, context);

        // Contexts that are not load cases get only the base preparation.
        if (!(context is SesamWindLoadcase loadcase))
        {
            return;
        }

        try
        {
            if (!AppVersionExists(Application, MinimumVersionOfSesamCore, loadcase))
            {
                LogAndThrowException(Application + " " + MinimumVersionOfSesamCore + " is needed.", loadcase.WorkingDirectory,
                    Application);
            }

            SetJobStatus(loadcase, scope, "");

            WriteApplicationVersionUsedToDisk(loadcase, loadcase.WorkingDirectory, GetDisplayApplicationName());
            WriteMetaDataToDisk(loadcase);
            WriteTimingToDisk(loadcase, loadcase.GetSimulationLength(), loadcase.Model.ProjectSettings.TimeStep,
                loadcase.Model.ProjectSettings.TimeIncrement, loadcase.Model.ProjectSettings.OutputPostProcessingTimeIncrement);
            WriteSelectedAnalysisStepForTheRunToDisk(loadcase);

            // Drops any reference recorded under the combined fatigue task's display name, so this
            // run is listed only under its own name.
            RemoveApplicationReference(loadcase, SesamCoreFatigueAnalysisTask.ApplicationDisplayName);

            // Copies the scope status onto the combination.
            loadcase.Combination.JobStatus = scope.Status;

            ValidateLoadCase(loadcase);
            CopyFemFile(loadcase);

            var input = loadcase.SesamCoreInput;
            if (input == null)
            {
                LogAndThrowException("Sesam Core input file not found.", loadcase.WorkingDirectory,
                    GetDisplayApplicationName(), "PreExecute");
                return;
            }

            // The results interface name is derived from the structure file. That file must
            // already exist in the working directory, for example from an earlier full fatigue
            // run.
            var sinFile = FileNames.GetResultsInterfaceFile(loadcase.Model.ProjectSettings.StructureFile);
            if (!File.Exists(Path.Combine(loadcase.WorkingDirectory, sinFile)))
            {
                LogAndThrowException($"The required SIN results file {sinFile} does not exist.", loadcase.WorkingDirectory,
                    GetDisplayApplicationName(), "PreExecute");
            }

            var hsJnl = CreateJnlFile(loadcase, input.HotSpotCheckInput?.CommandFilePath);
            var scrJnl = CreateJnlFile(loadcase, input.ScreeningCheckInput?.CommandFilePath);

            // There is no `SestraInputFile` or `LoadFile` here, because this mode reads existing
            // results rather than running the solver.
            var scoreInput = new FatigueAnalysisSpecification
            {
                HotSpotCommandFile = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(hsJnl, loadcase),
                HotSpotModelFile = GetHotSpotModelFilePathRelativeToWorkingDirectory(input.HotSpotCheckInput?.ModelFilePath, loadcase),
                ScreeningCommandFile = GetPathRelativeToWorkingDirectoryAndCheckIfFileExists(scrJnl, loadcase),
                ScreeningModelFile = GetScreeningModelFilePathRelativeToWorkingDirectory(input.ScreeningCheckInput?.ModelFilePath, loadcase),
                ModelFile = System.IO.Path.GetFileName(loadcase.StructureFilePath),
                ResultsInterfaceFile = sinFile
            };

            // Runs before the arguments are built, so the applications-used record is complete
            // even if building the arguments fails.
            UpdateApplicationsUsedWithSesamCoreInformation(loadcase);
            PrepareSesamCoreRunSpecification(input, scoreInput, loadcase);
        }
        catch (Exception ex)
        {
            // Any failure above is logged and thrown again under the "PreExecute" step name.
            LogAndThrowException(ex, loadcase.WorkingDirectory, GetDisplayApplicationName(), "PreExecute");
        }
    }

    protected internal override string PrepareArgsForLocal(string jsonFilePath, string loadcaseDirectory,
        SesamCoreContext input, SesamWindLoadcase loadcase = null)
    {
        // This differs from the fatigue task only by the `-p` flag after "fatigue". For example,
        // with screening on it gives `fatigue -p -i "<json>" -wd "<dir>" -s  full` when the extra
        // arguments are empty.
        return $"fatigue -p -i \"{jsonFilePath}\" -wd \"{loadcaseDirectory}\""
               + (input.RunHotSpotsCheck ? " -hs" : string.Empty)
               + (input.RunScreeningCheck ? " -s" : string.Empty)
               + (input.Debug ? " -dbg" : string.Empty)
               + $" {input.ExtraCmdLineArgs}"
               + " full";
    }

    protected internal override string PrepareArgsForCloud(SesamCoreContext input)
    {
        // The `-p` flag comes after any `-dbg` added by the base method.
        return base.PrepareArgsForCloud(input) + " -p";
    }
}
