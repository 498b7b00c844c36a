/*
 * Converts a VTS/Flex5 result file, named in the load case's BHawCAndVtsToInterfaceContext, into a
 * wind interface file in the project directory. PreExecute only sets the status. ExecuteTask
 * validates the context and the input file, deletes any earlier target and runs the converter with
 * either user-defined or default channels. It then reports the converter's message as the final
 * scope status. Failures go through StatusAndLogAndThrowException, which also writes the message
 * into the combination's job status.
 */
using System;
using System.IO;
using System.Reflection;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Logger;
using GALDALOR.Sesam.ExecutionModel;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    public class VtsToInterfaceConverterTask : SesamExecutableTask<SesamWindLoadcase>
    {
        // Logger
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodInfo.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// One converter instance serves both to name the target file and to run the conversion.
        /// </summary>
        private readonly BHawCToWindConverter bHawCToWindConverter = new BHawCToWindConverter();

        private const string ExplicitlyGivenApplicationName = "VTS/Flex5 to .interface Converter";

        protected override void PreExecute(IScope scope, object context)
        {
            SetJobStatus(context.GetLc(), scope);
        }

        private static void SetJobStatus(SesamWindLoadcase lc, IScope scope)
        {
            // Without a combination, neither the scope status nor the job status is changed.
            if (lc.Combination == null)
            {
                return;
            }
            scope.Status = "Converting VTS/Flex5 to Interface";
            lc.Combination.JobStatus = "Converting VTS/Flex5 to Interface";
        }

        protected override void ExecuteTask(IScope scope, SesamWindLoadcase lc)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("ExecuteTask");
            }
            if (lc.BHawCAndVtsToInterfaceContext == null)
            {
                StatusAndLogAndThrowException(lc, "VTS/Flex5 context is empty.");
            }

            if (!File.Exists(lc.BHawCAndVtsToInterfaceContext.FileToConvert))
            {
                StatusAndLogAndThrowException(lc, "VTS/Flex5 input file file could not be found '" + lc.BHawCAndVtsToInterfaceContext.FileToConvert + "'");
            }

            string targetFile = Path.Combine(lc.ProjectDirectory, bHawCToWindConverter.GenerateWindFileName(lc.BHawCAndVtsToInterfaceContext.FileToConvert));
            // Deleting the old target first makes the existence check below reflect this
            // conversion, not a file left from an earlier run.
            FileUtils.TryToDeleteFile(targetFile, false);
            string conversionOutput;
            if (lc.BHawCAndVtsToInterfaceContext.ManualChannelInput)
            {
                // Six user-defined channel numbers, in the order Fx, Fy, Fz, Mx, My, Mz, are
                // passed instead of calling the overload without channels.
                var channelData = new System.Tuple<int, int, int, int, int, int>(
                                                                                  lc.BHawCAndVtsToInterfaceContext.UserDefinedFx,
                                                                                  lc.BHawCAndVtsToInterfaceContext.UserDefinedFy,
                                                                                  lc.BHawCAndVtsToInterfaceContext.UserDefinedFz,
                                                                                  lc.BHawCAndVtsToInterfaceContext.UserDefinedMx,
                                                                                  lc.BHawCAndVtsToInterfaceContext.UserDefinedMy,
                                                                                  lc.BHawCAndVtsToInterfaceContext.UserDefinedMz);
                conversionOutput = bHawCToWindConverter.ConvertToVts(lc.BHawCAndVtsToInterfaceContext.FileToConvert, targetFile, channelData);
            }
            else
            {
                conversionOutput = bHawCToWindConverter.ConvertToVts(lc.BHawCAndVtsToInterfaceContext.FileToConvert, targetFile);
            }

            // The converter reports failure through its returned text: a message starting with
            // "Could not" is raised as an error, and any other text becomes the final status.
            if (conversionOutput.StartsWith("Could not"))
            {
                StatusAndLogAndThrowException(lc, conversionOutput);
            }

            if (!File.Exists(targetFile))
            {
                 StatusAndLogAndThrowException(lc, "File could not be created. '" + targetFile + "'");
            }
            scope.Progress = 1;
            scope.Status = conversionOutput;
            scope.Update();
        }

        /// <summary>
        /// Requires lc.Combination to be set. The message is stored as the job status, then logged
        /// and raised with ExecuteTask as the method name.
        /// </summary>
        private static void StatusAndLogAndThrowException(SesamWindLoadcase lc, string msg)
        {
            lc.Combination.JobStatus = msg;
            LogAndThrowException(msg, lc.WorkingDirectory, ExplicitlyGivenApplicationName, "ExecuteTask");
        }
    }
}
