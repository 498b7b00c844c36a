/*
 * Converts a load case's Bladed result file into a SIN file as one step of task execution.
 * PreExecute takes the load case from the untyped context and sets a starting status. ExecuteTask
 * builds a default conversion context if the load case has none, checks that the Bladed result and
 * project files exist, deletes any earlier SIN output, runs the converter and then checks its
 * messages and the output file. Each failure path writes the message to the combination's job
 * status and passes it to LogAndThrowException. On success, ExecuteTask sets the scope's progress
 * to 1 and calls Update.
 */
namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers;
    using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
    using MELVENIX.Sesam.Wind.Bladed.Reader;
    using MELVENIX.Sesam.Wind.Helpers.File;
    using MELVENIX.Sesam.Wind.Logger;

    using OBBEBEX.One.TaskExecution.ExecutionModel;

    using GALDALOR.Sesam.ExecutionModel;
    using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

    /// <summary>
    /// This task starts up a Bladed to Sin file conversion.
    /// </summary>
    public class BladedToSinConverterTask : SesamExecutableTask<SesamWindLoadcase>
    {
        #region Constants

        /// <summary>
        /// Passed as the application name to LogAndThrowException with every failure message.
        /// </summary>
        private const string ExplicitlyGivenApplicationName = "Bladed to SIN Converter";

        #endregion

        #region Private fields

        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        #endregion

        /// <summary>
        /// The pre execute.
        /// </summary>
        /// <param name="scope">
        /// The scope.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        protected override void PreExecute(IScope scope, object context)
        {
            // ExecutionFileHelper.GetLc reads the load case out of the untyped context before the
            // status is set.
            SetJobStatus(ExecutionFileHelper.GetLc(context), scope);
        }

        /// <summary>
        /// The set job status for starting the task
        /// </summary>
        /// <param name="lc">
        /// The lc.
        /// </param>
        /// <param name="scope">
        /// The scope.
        /// </param>
        private static void SetJobStatus(SesamWindLoadcase lc, IScope scope)
        {
            // Without a combination, neither the scope status nor the job status is set.
            if (lc.Combination == null)
            {
                return;
            }

            scope.Status = "Converting Bladed to SIN";
            lc.Combination.JobStatus = "Converting Bladed to SIN";
        }

        /// <summary>
        /// The execute task.
        /// </summary>
        /// <param name="scope">
        /// The scope.
        /// </param>
        /// <param name="lc">
        /// The lc.
        /// </param>
        protected override void ExecuteTask(IScope scope, SesamWindLoadcase lc)
        {
            // A null message gives null from the ?. chain, which is not equal to true, so it never
            // counts as an error. The match is case-sensitive: "Error: missing data" matches, but
            // "error: missing data" does not.
            static bool StartsWithError(string bs) => bs?.StartsWith("Error") == true;

            if (Log.IsDebugEnabled)
            {
                Log.Debug("ExecuteTask");
            }

            // Compose the Bladed to Sin context
            if (lc.BladedToSinContext == null)
            {
                // A default context is built only when none is preset, and it looks for results in
                // a "BladedResults" folder under the working directory. BladedEfFilePath and
                // IncludeBladedLineLoads are not set here, so they keep their defaults.
                string bladedResultFilesPath = Path.Combine(lc.WorkingDirectory, "BladedResults");
                string bladedResultFileName = BladedFile.FindBladedFile(bladedResultFilesPath, false);
                // The SIN name comes from the result file name: "run01.dat" becomes
                // "run01_R1.SIN". The default has an empty header name, no materials and no
                // undeformed forces.
                lc.BladedToSinContext = new BladedToSinExecutionContext
                                            {
                                                BladedProjectFilePath = lc.ProjectDirectory,
                                                BladedProjectFileName = lc.Model.ProjectSettings.BladedPjFile,
                                                BladedResultFilesPath = bladedResultFilesPath,
                                                BladedHeaderFileName = "",
                                                BladedResultFileName = bladedResultFileName,
                                                SinResultFilePath = lc.WorkingDirectory,
                                                SinResultFileName = Path.GetFileNameWithoutExtension(bladedResultFileName) + "_R1.SIN",
                                                Materials = new List<StructureWithResults.StructureWithResultsBeamMaterial>(),
                                                ConvertUndeformedForces = false
                                            };
            }

            // The checks read from the context, so a preset context is validated the same way as
            // the default one.
            string bladedResultsFile = Path.Combine(lc.BladedToSinContext.BladedResultFilesPath, lc.BladedToSinContext.BladedResultFileName);
            if (!File.Exists(bladedResultsFile))
            {
                string errMsg = "Bladed result file could not be found in " + lc.BladedToSinContext.BladedResultFilesPath;
                StatusAndLogAndThrowException(lc, errMsg);
            }

            // The project file path joins the context's Bladed project folder and project file
            // name.
            string sinProjFile = Path.Combine(lc.BladedToSinContext.BladedProjectFilePath, lc.BladedToSinContext.BladedProjectFileName);
            if (!File.Exists(sinProjFile))
            {
                string errMsg = "Bladed project file could not be found. [" + sinProjFile + "]";
                StatusAndLogAndThrowException(lc, errMsg);
            }

            string sinResultFile = Path.Combine(lc.BladedToSinContext.SinResultFilePath, lc.BladedToSinContext.SinResultFileName);
            // Removing any earlier output means the existence check after conversion reflects this
            // run rather than a stale file. Path.Combine with one element returns that path
            // unchanged.
            FileUtils.TryToDeleteFile(Path.Combine([sinResultFile]), false);
            // The converter returns a list of message lines, which the next steps log and scan for
            // errors.
            List<string> result = SinConverterThreadStarter.ConvertToSinFile(
                new BladedDataReaderSettings
                {
                    BladedProjectFile = sinProjFile,
                    BladedLoadFile = bladedResultsFile,
                    BladedEfFile = lc.BladedToSinContext.BladedEfFilePath,
                    Materials = lc.BladedToSinContext.Materials,
                    ConvertUndeformedForces = lc.BladedToSinContext.ConvertUndeformedForces
                },
                sinResultFile,
                lc.BladedToSinContext.IncludeBladedLineLoads);

            foreach (string resultElement in result)
            {
                // Null entries are logged as empty strings.
                Log.Info(resultElement ?? string.Empty);
            }

            // Only the first message starting with "Error" is reported. Any other error messages
            // appear only in the log written above.
            if (result.Any(StartsWithError))
            {
                StatusAndLogAndThrowException(lc, result.First(StartsWithError));
            }

            // This catches the case where the converter reports no error but writes no file.
            if (!File.Exists(sinResultFile))
            {
                string errMsg = "SIN file could not be created. [" + sinResultFile + "]";
                StatusAndLogAndThrowException(lc, errMsg);
            }

            // A progress of 1 marks the task finished, and Update publishes the progress and
            // status.
            scope.Progress = 1;
            scope.Status = "Bladed converted to SIN completed";
            scope.Update();
        }

        /// <summary>
        /// The status and log and throw exception.
        /// </summary>
        /// <param name="lc">
        /// The lc.
        /// </param>
        /// <param name="msg">
        /// The msg.
        /// </param>
        /// <exception cref="Exception">
        /// </exception>
        private static void StatusAndLogAndThrowException(SesamWindLoadcase lc, string msg)
        {
            // With no combination, the job status is skipped, but the message is still handed on
            // for logging.
            if (lc.Combination != null)
            {
                lc.Combination.JobStatus = msg;
            }

            // "ExecuteTask" is passed as the method name whichever check failed.
            LogAndThrowException(msg, lc.WorkingDirectory, ExplicitlyGivenApplicationName, "ExecuteTask");
        }
    }
}
