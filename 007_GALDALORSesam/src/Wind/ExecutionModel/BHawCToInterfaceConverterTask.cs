/*
 * Converts the BHawC file named in the load case's BHawC/VTS context into an interface file in the
 * project directory, as one task step. PreExecute posts a status to the scope and combination;
 * ExecuteTask then checks the input, deletes any old output and calls the converter with either
 * six user channel numbers or the axial-load flag. It then checks the returned message and that
 * the output file exists. Each failure goes through StatusAndLogAndThrowException, which writes
 * the message to the combination's job status before passing it to LogAndThrowException.
 */
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using GALDALOR.Sesam.ExecutionModel;
using System;
using System.IO;
using System.Reflection;

namespace GALDALOR.Sesam.Wind.ExecutionModel;

public class BHawCToInterfaceConverterTask : SesamExecutableTask<SesamWindLoadcase>
{
    private const string ExplicitlyGivenApplicationName = "BHawC to .interface Converter";
    private readonly BHawCToWindConverter bHawCToWindConverter = new BHawCToWindConverter();
    /// <summary>
    /// Logger keyed on the declaring type, found by reflection.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType!);

    /// <summary>
    /// true if .interface uses axial loads in format as in e1-n1
    /// </summary>
    private static bool UseE1N1 => true;

    protected override void PreExecute(IScope scope, object context)
    {
        SetJobStatus(ExecutionFileHelper.GetLc(context), scope);
    }

    /// <summary>
    /// Set Job status, both in combination and framework
    /// </summary>
    private static void SetJobStatus(SesamWindLoadcase lc, IScope scope)
    {
        // Without a combination nothing is set, not even the scope status.
        if (lc.Combination == null) return;

        scope.Status = "Converting BHawC to Interface";
        lc.Combination.JobStatus = "Converting BHawC to Interface";
    }

    protected override void ExecuteTask(IScope scope, SesamWindLoadcase lc)
    {
        if (Log.IsDebugEnabled)
        {
            Log.Debug($"{nameof(ExecuteTask)}");
        }
        // Check context
        if (lc.BHawCAndVtsToInterfaceContext == null)
            StatusAndLogAndThrowException(lc, "BHawC context is empty.");
        if (!File.Exists(lc.BHawCAndVtsToInterfaceContext.FileToConvert))
            StatusAndLogAndThrowException(lc, "BHawC input file file could not be found '" +
                                              lc.BHawCAndVtsToInterfaceContext.FileToConvert + "'");

        var outputFileName = Path.Combine(lc.ProjectDirectory,
            bHawCToWindConverter.GenerateWindFileName(lc.BHawCAndVtsToInterfaceContext.FileToConvert));
        // Removing any old output first means the File.Exists check after conversion only passes
        // for a file this run wrote.
        FileUtils.TryToDeleteFile(outputFileName, false);

        string msg;
        // Manual input passes six channel numbers in the order Fx, Fy, Fz, Mx, My, Mz; otherwise
        // the converter gets UseE1N1, which is always true.
        if (lc.BHawCAndVtsToInterfaceContext.ManualChannelInput)
        {
            var channels = new Tuple<int, int, int, int, int, int>(lc.BHawCAndVtsToInterfaceContext.UserDefinedFx,
                lc.BHawCAndVtsToInterfaceContext.UserDefinedFy,
                lc.BHawCAndVtsToInterfaceContext.UserDefinedFz,
                lc.BHawCAndVtsToInterfaceContext.UserDefinedMx,
                lc.BHawCAndVtsToInterfaceContext.UserDefinedMy,
                lc.BHawCAndVtsToInterfaceContext.UserDefinedMz);
            msg = bHawCToWindConverter.Convert(lc.BHawCAndVtsToInterfaceContext.FileToConvert, outputFileName,
                channels);
        }
        else
        {
            msg = bHawCToWindConverter.Convert(lc.BHawCAndVtsToInterfaceContext.FileToConvert, outputFileName,
                UseE1N1);
        }

        // The converter reports failure through its returned text, so a message starting with
        // "Could not" is treated as an error.
        if (msg.StartsWith("Could not"))
        {
            StatusAndLogAndThrowException(lc, msg);
        }

        // Check output
        if (!File.Exists(outputFileName))
            StatusAndLogAndThrowException(lc, "File could not be created. '" + outputFileName + "'");

        // On success the converter's message becomes the final scope status, with progress set to
        // 1.
        scope.Progress = 1;
        scope.Status = msg;
        scope.Update();
    }

    private static void StatusAndLogAndThrowException(SesamWindLoadcase lc, string msg)
    {
        lc.Combination.JobStatus = msg;
        LogAndThrowException(msg, lc.WorkingDirectory, ExplicitlyGivenApplicationName, nameof(ExecuteTask));
    }
}
