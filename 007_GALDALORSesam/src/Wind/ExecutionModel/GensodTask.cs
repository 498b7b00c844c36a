/*
 * Prepares and closes out one run of the gensod executable for a load case. The `PreExecute`
 * override first calls the public `PreExecute` overload, which copies the structure file and the
 * project's gensod.inp into the working directory and deletes any earlier soil.10 there. It then
 * records the job status, checks the input data, and writes the application version and the
 * selected analysis step into the working directory. `PostExecute` sets the job status again and
 * records the end time under the same display name.
 */
using System;
using System.IO;
using System.Reflection;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

/// <summary>
/// A task that wraps a Sesam Wind Executable pipeline
/// </summary>
public class GensodTask : SesamExecutableTask<SesamWindLoadcase>
{
    /// <summary>
    /// `DeletePreviouslyGeneratedOutputIfExists` deletes this file before each run, so a soil.10
    /// from an earlier run is not left in the working directory.
    /// </summary>
    public const string GensodOutputFile = "soil.10";

    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Display name used in `Name`, the job status text and the version records. It is kept apart
    /// from `Application`, which is "Splice".
    /// </summary>
    private string ApplicationDisplay { get; set; }

    public GensodTask()
    {
        // Settings for basic execution
        Application = "Splice";
        ApplicationDisplay = "Gensod";
        DefaultExecutableName = "gensod";
        ExpectedReturnCode = 0;
        Name = $"Run {ApplicationDisplay}";
    }

    // copy input files, delete previous output
    protected override void PreExecute(IScope scope, object context)
    {
        // Files are copied and old output removed before any status or version data is written for
        // this run.
        PreExecute(context, DefaultExecutableName);
        SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
        SetJobStatus(lc);
        CheckUpdateInputData(lc);
        WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory, ApplicationDisplay);
        WriteSelectedAnalysisStepForTheRunToDisk(lc);
    }

    public void PreExecute(object context, string application)
    {
        if (Log.IsDebugEnabled)
            Log.Debug("PreExecute");

        SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
        try
        {
            bool copyStructureSuccessful = ExecutionFileHelper.CopyStructureFileToWaveWindCombinationDirectory(lc, true);
            if (copyStructureSuccessful == false)
            {
                // The null fallbacks keep the message and application text usable when
                // `WorkingDirectory` or `DefaultExecutableName` is null.
                LogAndThrowException("Unable to copy structure file to " + (lc.WorkingDirectory ?? "null"), lc.WorkingDirectory,
                    DefaultExecutableName ?? Application, nameof(PreExecute));
            }
            CopyGensodInpFromProjectFolderToCombinationFolder(lc, application);

            DeletePreviouslyGeneratedOutputIfExists(lc.WorkingDirectory, application);
        }
        catch (Exception exception)
        {
            LogAndThrowException(exception, lc?.WorkingDirectory, application, nameof(PreExecute));
        }
    }

    protected override void PostExecute(IScope scope, object context)
    {
        SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);

        SetJobStatus(lc);
        WriteApplicationVersionUsedEndDateTimeToDisk(lc.WorkingDirectory, ApplicationDisplay);
    }

    private void SetJobStatus(SesamWindLoadcase lc)
    {
        try
        {
            // The status is set only when a `Combination` exists, and any exception is swallowed,
            // so a failed status update never stops the task.
            if (lc.Combination != null)
                lc.Combination.JobStatus = "Processing in " + ApplicationDisplay;
        }
        catch { }
    }

    internal static void CopyGensodInpFromProjectFolderToCombinationFolder(SesamWindLoadcase lc, string application = "")
    {
        try
        {
            // The input is always read from the project directory under the fixed name gensod.inp,
            // and a missing file is reported before any copy is tried.
            string sourceFilePath = Path.Combine(lc.ProjectDirectory, "gensod.inp");
            if (File.Exists(sourceFilePath) == false)
            {
                LogAndThrowException("Gensod input file " + sourceFilePath + " does not exist", lc?.WorkingDirectory, application,
                    nameof(CopyGensodInpFromProjectFolderToCombinationFolder));
            }
            string destinationFilePath = Path.Combine(lc.WorkingDirectory, "gensod.inp");
            // Attributes are reset to normal before the copy so an existing read-only destination
            // can be overwritten, and again after it so the new copy is left writable.
            ExecutionFileHelper.SetFileAttributeToNormal(destinationFilePath);
            File.Copy(sourceFilePath, destinationFilePath, true);
            ExecutionFileHelper.SetFileAttributeToNormal(destinationFilePath);
        }
        catch (Exception exception)
        {
            LogAndThrowException(exception, lc?.WorkingDirectory, application, nameof(CopyGensodInpFromProjectFolderToCombinationFolder));
        }
    }

    internal static void DeletePreviouslyGeneratedOutputIfExists(string workingDirectory, string application)
    {
        if (Log.IsDebugEnabled)
            Log.Debug("DeletePreviouslyGeneratedOutputIfExists");

        try
        {
            FileUtils.DeleteFileIfExists(Path.Combine(workingDirectory, GensodOutputFile));

        }
        catch (Exception exception)
        {
            LogAndThrowException(exception, workingDirectory, application);
        }
    }

}
