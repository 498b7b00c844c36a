/*
 * Prepares, runs and post-processes one Framework run for a wind load case. PreExecute picks a
 * working subfolder, writes metadata, checks the simulation length and any Direct Results input,
 * and deletes old outputs. It then builds journal files from templates by replacing placeholders,
 * adds generated load-combination lines, and sets the command-line arguments to the journal in the
 * working folder. PostExecute records the end time, builds fatdam.zip outside the ULS
 * permanent-load phases, and checks the MLG log for errors. The load case object carries state
 * between these steps: PreExecute changes WorkingDirectory, and PostExecute's finally block puts
 * it back.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using GALDALOR.Sesam.ExecutionModel;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.DamageResults;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.Extensions;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.FEMFile;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using OBBEBEX.One.TaskExecution.ExecutionModel;
using SesamWindModel;

namespace GALDALOR.Sesam.Wind.ExecutionModel
{
    /// <summary>
    /// Overrides PreExecute and PostExecute of the base task. Both read the two ULS flags and
    /// NumberOfFrameworkJnlFileToUse, so these must be set before either runs.
    /// </summary>
    public class FrameworkTask : SesamExecutableTask<SesamWindLoadcase>
    {
        /// <summary>
        /// When we perform the merge of fatigue results with UlsPostProc==true, a second parallell process of framework with a
        /// different load set (permanent load) is performed in the Uls framework experiment. This flag indicates that we are in the phase of
        /// postprocessing that result in modification of the permanent load.
        /// </summary>
        public bool IsUlsRunWithFirstPermLoad { get; set; }
        /// <summary>
        /// When true, PreExecute takes the last framework subfolder instead of the first and skips
        /// the version record. PostExecute skips fatdam.zip. LinesToAddForFactoredResultCombination
        /// passes the flag on to pick this run's gravity and buoyancy values.
        /// </summary>
        public bool IsUlsRunWithSecondPermLoad { get; set; }

        /// <summary>
        /// Number of the Framework journal file to use. 0 means the default journal file,
        /// any other number is appended to the journal file name and to the application name, like: Framework2.
        /// </summary>
        public int NumberOfFrameworkJnlFileToUse { get; set; }

        /// <summary>
        /// Used as the application key for the version and end-time records. For example, 0 gives
        /// "Framework" and 2 gives "Framework2", so numbered runs are recorded under their own
        /// name.
        /// </summary>
        private string ApplicationNameWithNumber
        {
            get
            {
                return NumberOfFrameworkJnlFileToUse == 0 ? "Framework" : $"{"Framework"}{NumberOfFrameworkJnlFileToUse}";
            }
        }

        /// <summary>
        /// One static logger for the class, named after the declaring type that is found by
        /// reflection.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Framework counts as successful only when it exits with code 0.
        /// </summary>
        public FrameworkTask()
        {
            Application = "Framework";
            ExpectedReturnCode = 0;
            Name = "Run Framework";
        }

        /// <summary>
        /// Order: job status, end time, fatdam.zip, then the MLG error check. Any exception is
        /// logged and rethrown, so the task fails. Whatever the outcome, the finally block resets
        /// WorkingDirectory to the initial folder, which is the folder later users of this load
        /// case get.
        /// </summary>
        protected override void PostExecute(IScope scope, object context)
        {
            SesamWindLoadcase lc = null;
            try
            {
                // If GetLc throws, lc stays null and the finally block leaves WorkingDirectory
                // untouched.
                lc = ExecutionFileHelper.GetLc(context);

                Log.Info($"PostExecute FrameworkTask: {lc.WorkingDirectory}. Initial Working folder: {lc.InitialWorkingDirectory}.");

                SetJobStatus(lc);

                WriteApplicationVersionUsedEndDateTimeToDisk(lc.InitialWorkingDirectory, ApplicationNameWithNumber);

                // Only an ordinary run packages its output here. In either ULS permanent-load
                // phase this step is skipped.
                if (!this.IsUlsRunWithFirstPermLoad && !this.IsUlsRunWithSecondPermLoad)
                {
                    // The zip builder reports problems into this bag instead of throwing. Each
                    // message is logged as an error, but none of them fails the task.
                    var messages = new ConcurrentBag<string>();

                    Log.Info($"Creating fatdam.zip in folder: {lc.WorkingDirectory}");
                    FatDam.CreateFatDamZipFileFromFrameworkOutput(lc.WorkingDirectory, lc.UniqueId, this.NumberOfFrameworkJnlFileToUse, messages);
                    if (messages.Count > 0)
                        foreach (string message in messages)
                            Log.Error(message);
                }

                // This throws when the log reports errors. The outer catch logs it and passes it
                // on, so the task fails.
                CheckFolderForErrorsInMlgFile(lc);
            }
            catch (Exception e)
            {
                Log.Error("PostExecute ", e);
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }
            finally
            {
                // This runs after the MLG check, because that check reads the subfolder that is
                // still set in WorkingDirectory.
                if (lc != null)
                    lc.WorkingDirectory = lc.InitialWorkingDirectory;
            }
        }

        /// <summary>
        /// Only the current WorkingDirectory is scanned. Any problem, whether a failed check or an
        /// exception from the reader, is handed to LogAndThrowException with the initial folder as
        /// its location.
        /// </summary>
        private void CheckFolderForErrorsInMlgFile(SesamWindLoadcase lc)
        {
            try
            {
                string errorMessage = null;
                bool mlgContentOk = MELVENIX.Sesam.Wind.Helpers.FrameworkMlgReader.Parse.CheckFoldersForErrorInFrameworkMlgContent(new List<string> { lc.WorkingDirectory }, out errorMessage);
                if (!mlgContentOk)
                {
                    // A false result is turned into a WindDataException, so the caller sees it the
                    // same way as a reader failure.
                    LogAndThrowException(new WindDataException("Error in FRAMEWORK.MLG"), lc?.InitialWorkingDirectory, this.Application, nameof(CheckFolderForErrorsInMlgFile));
                }
            }
            catch (Exception e) { LogAndThrowException(e, lc?.InitialWorkingDirectory, this.Application, nameof(CheckFolderForErrorsInMlgFile)); }
        }

        /// <summary>
        /// Called from both PreExecute and PostExecute. A null Combination leaves the status as it
        /// is, and any exception is swallowed, so a status update can never fail the run.
        /// </summary>
        private static void SetJobStatus(SesamWindLoadcase lc)
        {
            try
            {
                if (lc.Combination != null)
                    lc.Combination.JobStatus = "Processing in Framework";
            }
            catch
            {
                // ignored (if it fails it is of no concern. Just want to avoid crashing just because we could not log status.)
            }
        }

        /// <summary>
        /// The scope argument is not used. The work is done in the private overload that takes only
        /// the context.
        /// </summary>
        protected override void PreExecute(IScope scope, object context)
        {
            PreExecute(context);
        }

        /// <summary>
        /// Chooses the working folder first. Metadata, validation, cleanup and journal creation all
        /// depend on it. Any failure inside the try goes through LogAndThrowException.
        /// </summary>
        private void PreExecute(object context)
        {
            // This call is outside the try, so a failure here is not wrapped by
            // LogAndThrowException.
            SesamWindLoadcase lc = ExecutionFileHelper.GetLc(context);
            try
            {
                if (Log.IsDebugEnabled) Log.Debug(nameof(PreExecute));
                // Invariant formatting keeps the logged load factors with '.' decimals whatever
                // the culture.
                Log.Info(FormattableString.Invariant($"Start FrameworkTask in folder: {lc.WorkingDirectory}. Initial Working folder: {lc.InitialWorkingDirectory}, fEnv: {lc.Combination.LoadFactorEnvironment}, fGrav: {lc.Combination.LoadFactorGravity}, fBuo: {lc.Combination.LoadFactorBuoyancy}"));

                CheckUpdateInputData(lc);

                // FLS workspaces use one subfolder chosen by journal number. Other workspaces
                // choose from subfolders listed for the combination's environment, gravity and
                // buoyancy factors.
                if (lc.Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)
                {
                    lc.WorkingDirectory = FindFolder.GetFrameworksSubFolder(lc.InitialWorkingDirectory, this.NumberOfFrameworkJnlFileToUse);
                }
                else
                {
                    List<(double fEnv, double fGrav, string Item3)> frameworkSubfolders = FindFolder.GetListOfFrameworkSubFolders(lc.RunWillNotUseDirectResultInputFile(), lc.Combination.LoadFactorEnvironment, lc.Combination.LoadFactorGravity, lc.Combination.LoadFactorBuoyancy, lc.InitialWorkingDirectory, this.NumberOfFrameworkJnlFileToUse);
                    // Choose a specific working directory if this call is part of the Uls dual experiment,
                    // to have the outputs in separate folders to be able to merge them.
                    lc.WorkingDirectory = this.IsUlsRunWithSecondPermLoad ? frameworkSubfolders.Last().Item3 : frameworkSubfolders.FirstOrDefault().Item3;
                }

                // For fixed superelement-sequential runs, the execution-information XML is deleted
                // and the version, metadata and timing records are written again in the chosen
                // folder.
                if (lc.Model.ProjectSettings.StructureType == SesamWindModel.StructureType.Fixed && lc.Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential) // after we have chosen a specific workspace for the case
                {
                    DeleteXmlFileStoringExecutionInformation(lc);
                    WriteApplicationVersionUsedToDisk(lc, lc.WorkingDirectory);
                    WriteMetaDataToDisk(lc, true, false, true);
                    WriteTimingToDisk(lc, lc.GetSimulationLength(), lc.Model.ProjectSettings.TimeStep, lc.Model.ProjectSettings.TimeIncrement, lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement);
                }
                // Records which analysis step this run belongs to.
                WriteSelectedAnalysisStepForTheRunToDisk(lc);

                // Check simulation length
                if (lc.GetSimulationLength() < Basics.DefaultTolerance)
                {
                    // Zero, negative, or positive lengths below Basics.DefaultTolerance all stop
                    // the run here, before any folder is created.
                    LogAndThrowException("The simulation length must be greater than zero.", lc?.InitialWorkingDirectory, this.DefaultExecutableName ?? this.Application);
                }

                // The chosen subfolder may not exist yet, and the generated journal files are
                // written into it later.
                FileUtils.EnsureDirectoryExists(lc.WorkingDirectory);

                //singleton since it is the result of two framework runs.
                if (this.IsUlsRunWithSecondPermLoad == false)
                {
                    // The version record goes to the initial folder under
                    // ApplicationNameWithNumber. Only the first or ordinary run writes it, so the
                    // paired ULS runs produce a single record.
                    WriteApplicationVersionUsedToDisk(lc, lc.InitialWorkingDirectory, ApplicationNameWithNumber);
                }

                // The wave loads file is looked up from the structure file path and the FEM file
                // number, in the initial working folder.
                lc.SestraInputFile = FileNames.FindWaveLoadsFile(lc.StructureFilePath, lc.WindMergeData.FemFileNumber, lc.InitialWorkingDirectory);
                Log.Info($"Start FrameworkTask in folder: {lc.WorkingDirectory}. Initial Working folder: {lc.InitialWorkingDirectory}. SestraInputFile: {lc.SestraInputFile}");

                SetJobStatus(lc);

                WriteMetaDataToDisk(lc, true, false, false);
                // Old fatdam, fatigue SIN/SIF and member/punch check listings are removed from
                // both folders before Framework writes new ones.
                DeletePreviouslyGeneratedOutputIfExists(lc);

                // One branch handles results produced by Sestra: wait until the file can be read.
                // The other handles a user-supplied Direct Results file: check it exists and has
                // the right extension.
                if (lc.RunWillNotUseDirectResultInputFile())
                {
                    if (lc.Model != null)
                    {
                        // Does not throw. It only waits, for a limited time, while the Sestra file
                        // is locked.
                        CheckIfSestraOutputFileIsReadyToAccessForReadAndWaitIfNot(lc);
                    }
                }
                else
                {
                    // These checks run only for the two direct-results workflows. Other workflows
                    // that use a result input file skip them.
                    if (lc.Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults
                        || lc.Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential)
                    {
                        // The Direct Results file may sit in the project folder or the initial
                        // working folder. Both places are checked.
                        string resultInputFileInProjectDirectory = Path.Combine(lc.ProjectDirectory, lc.Combination.ResultInputFile);
                        string resultInputFileInWorkingDirectory = Path.Combine(lc.InitialWorkingDirectory, lc.Combination.ResultInputFile);
                        bool resultFileInProjectDirectoryExists = File.Exists(resultInputFileInProjectDirectory);
                        bool resultFileInWorkingDirectoryExists = File.Exists(resultInputFileInWorkingDirectory);
                        if (resultFileInProjectDirectoryExists == false && resultFileInWorkingDirectoryExists == false)
                        {
                            LogAndThrowException($"The specified Direct Results file does not exist: {lc.Combination.ResultInputFile}.", lc?.InitialWorkingDirectory, this.Application);
                        }

                        // The check compares the extension as given, case included. For example,
                        // "S1.sin" is rejected because ".sin" differs from ".SIN".
                        if (resultFileInProjectDirectoryExists &&
                            Path.GetExtension(resultInputFileInProjectDirectory) != ".SIN")
                        {
                            LogAndThrowException("The Direct Results file must have the file extension '.SIN'.",
                                lc?.InitialWorkingDirectory, this.Application);
                        }

                        if (resultFileInWorkingDirectoryExists &&
                            Path.GetExtension(resultInputFileInWorkingDirectory) != ".SIN")
                        {
                            LogAndThrowException("The Direct Results file must have the file extension '.SIN'.",
                                lc?.InitialWorkingDirectory, this.Application);
                        }

                        // A copy in the project folder is copied next to the Sestra results in the
                        // initial working folder. A file that exists only in the working folder is
                        // used as it is.
                        if (File.Exists(resultInputFileInProjectDirectory))
                            CopySinFileToWorkspaceFolder(lc.ProjectDirectory,
                                lc.Combination.ResultInputFile, lc.InitialWorkingDirectory);
                    }
                }

                // Generates all journal files in the working folder and returns the path of the
                // main one.
                string frameworkJnl = GetFrameworkJnl(lc);
                // Produces, for example, "/status=new /interface=line /command=<working
                // folder>\Framework_const.jnl /forced-exit". The path is added as it is, with no
                // quotes.
                lc.Arguments = "/status=new /interface=line /command=" + frameworkJnl + " /forced-exit";

                if (Log.IsDebugEnabled)
                    Log.Debug($"PreExecute Arguments: {lc?.Arguments}");
            }
            catch (Exception e) { LogAndThrowException(e, lc.InitialWorkingDirectory, this.Application, nameof(PreExecute)); }
        }

        /// <summary>
        /// Returns at once if the Sestra file does not exist. Otherwise it checks up to 10 times,
        /// sleeping 1, 2, …, 10 seconds between checks, so up to 55 seconds in total. After the
        /// last failed check it returns without error and Framework starts anyway.
        /// </summary>
        private static void CheckIfSestraOutputFileIsReadyToAccessForReadAndWaitIfNot(SesamWindLoadcase lc)
        {
            string sestraFilePath = FileNames.GetSestraFileNameIfFileExist(lc.InitialWorkingDirectory, FileNames.GetStructureFilePrefix(lc.Model.ProjectSettings.StructureFile));
            if (!File.Exists(sestraFilePath))
                return;

            int numberOfRetries = 10;
            for (int i = 1; i <= numberOfRetries; i++)
            {
                if (!ExecutionFileHelper.IsFileLocked(sestraFilePath))
                {
                    Log.Info($"Sestra file is ready for reading. Starting Framework.");
                    return;
                }
                Log.Info($"Sestra file [{sestraFilePath}] is locked by another process. Waiting {i} seconds.");
                Thread.Sleep(TimeSpan.FromSeconds(i));
            }
        }

        /// <summary>
        /// The source is the file in the project folder. The target keeps the same relative name
        /// under the working folder given.
        /// </summary>
        private static void CopySinFileToWorkspaceFolder(string projectDirectory, string resultInputFile, string workingDirectory)
        {
            // To make it consistent with filename of the Sestra Result, we copy the file to the workspace folder
            ExecutionFileHelper.CopyAndSetNormalAttributes(Path.Combine(projectDirectory, resultInputFile),
                workingDirectory, Path.Combine(workingDirectory, resultInputFile));
        }

        /// <summary>
        /// Sets lc.FrameworkJournalFile first, because the template copy and CreateFrameworkInput
        /// run next and CreateFrameworkInput reads it. For example, 0 gives "Framework_const.jnl"
        /// and 3 gives "Framework_const3.jnl".
        /// </summary>
        internal string GetFrameworkJnl(SesamWindLoadcase lc)
        {
            if (Log.IsDebugEnabled) Log.Debug(nameof(CopySinFileToWorkspaceFolder));
            // The numbered name is built from the template's base name plus the number, with
            // ".jnl" added back.
            lc.FrameworkJournalFile = this.NumberOfFrameworkJnlFileToUse is 0
                    ? "Framework_const.jnl"
                    : $"{Path.GetFileNameWithoutExtension("Framework_const.jnl")}{this.NumberOfFrameworkJnlFileToUse}.jnl";
            ExecutionFileHelper.CopyTemplateFrameworkJnlToProjectFolderIfNotAlreadyExists(lc);
            CreateFrameworkInput(lc);
            if (Log.IsDebugEnabled) Log.Debug($"{nameof(CopySinFileToWorkspaceFolder)} returning: {Path.Combine(lc.ProjectDirectory, lc.FrameworkJournalFile)}");

            // We return this so that we can execute the Framework from the LC-subfolder and not the project folder.
            return Path.Combine(lc.WorkingDirectory, lc.FrameworkJournalFile);
        }

        /// <summary>
        /// Picks the results file name and turns it into the prefix used for #PREFIX#. For a Sestra
        /// run the name comes from ExecutionFileHelper.GetRSinFileName. For Direct Results it is
        /// the combination's ResultInputFile. An empty name or an empty prefix goes to
        /// LogAndThrowException. The final null is reached only if that call returns without
        /// throwing.
        /// </summary>
        internal static string GetPrefix(SesamWindLoadcase lc, string application = "")
        {
            if (Log.IsDebugEnabled) Log.Debug(nameof(GetPrefix));
            string resultInputFile;
            if (lc.RunWillNotUseDirectResultInputFile())
            {
                resultInputFile = ExecutionFileHelper.GetRSinFileName(lc);
                if (string.IsNullOrEmpty(resultInputFile))
                    LogAndThrowException("Could not find the required R1.SIN results file.", lc?.InitialWorkingDirectory, application, nameof(GetPrefix));
            }
            else
            {
                resultInputFile = lc.Combination.ResultInputFile;
            }

            if (string.IsNullOrEmpty(resultInputFile))
                LogAndThrowException("The required R1.SIN results file does not exist.", lc?.InitialWorkingDirectory, application, nameof(GetPrefix));
            else
            {
                // An empty string here means no Sestra output prefix could be derived from the
                // file name.
                string name = FileNames.GetFrameworkFilePrefix(resultInputFile);

                if (name == string.Empty)
                    LogAndThrowException("Could not find Sestra Output needed as Framework input: " + resultInputFile, lc?.InitialWorkingDirectory, application, nameof(GetPrefix));

                return name;
            }

            return null;
        }

        /// <summary>
        /// Read the template input, edit, and create inplace input file.
        /// </summary>
        /// <param name="lc"></param>
        internal void CreateFrameworkInput(SesamWindLoadcase lc)
        {
            // The writer is declared outside the loop so that the finally block can close the last
            // one opened if writing throws.
            StreamWriter writer = null;
            try
            {
                // The main journal and any numbered additional journals come first. Referred
                // journals are then added only if they are not already in the list, so no file is
                // written twice.
                var allFrameworkConstFiles = GetFrameworkConstFiles(lc);
                var filesToProcess = new List<string>();
                filesToProcess.AddRange(allFrameworkConstFiles);
                if (lc.FrameworkReferredJournalFiles != null)
                {
                    foreach (var referredJournalFile in lc.FrameworkReferredJournalFiles)
                    {
                        if (!filesToProcess.Contains(referredJournalFile))
                            filesToProcess.Add(referredJournalFile);
                    }
                }

                foreach (var currentJournalFile in filesToProcess)
                {
                    // Each template is read from the project folder and written under the same
                    // relative name in the working folder. A journal name containing a subfolder
                    // therefore needs that subfolder to exist in both places.
                    var journalFileFullPath = Path.Combine(lc.ProjectDirectory, currentJournalFile);
                    var journalFileOutputFullPath = Path.Combine(lc.WorkingDirectory, currentJournalFile);
                    string templateContent = ReplaceVariablesInFrameworkJnlFile(lc, FileUtils.ReadToEndWithRetry(journalFileFullPath));

                    writer = FileUtils.StreamWriterWithRetry(journalFileOutputFullPath, append: false);
                    writer.Write(templateContent);
                    // Only the const journals get this print block, which prints member fatigue
                    // check positions to a file. Referred journals get placeholder replacement
                    // only.
                    if (allFrameworkConstFiles.Contains(currentJournalFile))
                    {
                        writer.Write($"{Environment.NewLine}SET PRINT DESTINATION FILE{Environment.NewLine}" +
                                     $"SET PRINT PAGE-HEIGHT 60000{Environment.NewLine}" +
                                     $"SET PRINT FILE '  '  FatigueCheckPositions{Environment.NewLine}" +
                                     $"SET PRINT PAGE-ORIENTATION LANDSCAPE{Environment.NewLine}" +
                                     $"SELECT MEMBERS ONLY ALL{Environment.NewLine}" +
                                     "PRINT MEMBER FATIGUE-CHECK-POSITIONS (  )" + Environment.NewLine);
                    }
                    writer.Flush();
                    writer.Close();
                    // Applied after Close so the file is no longer held open when its attributes
                    // are reset.
                    ExecutionFileHelper.SetFileAttributeToNormal(journalFileOutputFullPath);
                }
                return;
            }
            catch (Exception e) { LogAndThrowException(e, lc?.InitialWorkingDirectory, this.Application, nameof(PreExecute)); }
            finally { writer?.Close(); }
        }

        /// <summary>
        /// Always starts with lc.FrameworkJournalFile. For example,
        /// NumberOfAdditionalFrameworkFiles = 2 adds the names generated from "Framework_const.jnl"
        /// with 1 and 2, whatever the journal number. A null model or null settings gives only the
        /// main journal.
        /// </summary>
        private static List<string> GetFrameworkConstFiles(SesamWindLoadcase lc)
        {
            var allFrameworkJnlFiles = new List<string> { lc.FrameworkJournalFile };

            if (lc.Model?.ProjectSettings?.NumberOfAdditionalFrameworkFiles > 0)
            {
                for (int i = 0; i < lc.Model.ProjectSettings.NumberOfAdditionalFrameworkFiles; i++)
                {
                    allFrameworkJnlFiles.Add(
                        InputFileNameUtil.GenerateInputFileNameWithNumber(
                            "Framework_const.jnl", i + 1));
                }
            }
            return allFrameworkJnlFiles;
        }

        /// <summary>
        /// Replaces placeholders in one journal's text. The order of the steps matters: the
        /// direct-access rewrite must come before #PREFIX#, and #LCSTART#/#LCEND# are replaced only
        /// after the combination builder has shifted them.
        /// </summary>
        internal string ReplaceVariablesInFrameworkJnlFile(SesamWindLoadcase lc, string content)
        {
            double simuLength = lc.GetSimulationLength();
            // The Fatigue start time is the offset time defined by the user
            content = content.Replace("#FATIGUESTART#", lc.Combination.OffsetTime.ToString(CultureInfo.InvariantCulture));

            // TimingsCalculator derives the fatigue end from the simulation length, the offset
            // time and the fatigue stop time.
            double fatigueEndValue = TimingsCalculator.GetFatigueEndValue(
                simuLength, lc.Combination.OffsetTime, lc.Combination.FatigueStopTime);
            content = content.Replace("#FATIGUEEND#", fatigueEndValue.ToString(CultureInfo.InvariantCulture));


            // One load case per post-processing output step, including time 0. For example, 600 s
            // with a 0.5 s increment gives 1200 + 1 = 1201 steps.
            var timeStepCount = (simuLength / lc.Model.ProjectSettings.OutputPostProcessingTimeIncrement).ToInt() + 1;

            // Converts times on the 0 to simuLength scale into load case numbers from 1 to
            // timeStepCount. The start comes from the offset time and the end from
            // fatigueEndValue.
            var lcStart = TimingsCalculator.TimeTranslatesToLoadCaseNumber(
                0, simuLength, 1, timeStepCount, lc.Combination.OffsetTime);
            int lcEnd = TimingsCalculator.TimeTranslatesToLoadCaseNumber(0, simuLength, 1,
                timeStepCount, fatigueEndValue);

            string inputPrefix = GetPrefix(lc, Application)!;

            // Must run before the #PREFIX# replacement, or this pattern would no longer match. The
            // added ..\ makes Framework look for the direct-access results one folder above the
            // folder it runs in.
            content = content.Replace("SIN-DIRECT-ACCESS #PREFIX#",
                     "SIN-DIRECT-ACCESS ..\\#PREFIX#");

            content = content.Replace("#PREFIX#", inputPrefix);
            content = content.Replace("#NUMBER#", GetSuperElementNumber(lc).ToString());

            // With a null combination name, #LCNAME# is left in the text as it is.
            if (lc.Combination.Name != null)
                content = content.Replace("#LCNAME#", lc.Combination.Name.RemoveSpecialCharacterForFramework());

            // The depth written is the project depth plus the combination's water depth
            // difference. For example, 30 + 1.5 gives 31.5.
            if (lc.Model != null)
                content = content.Replace("#DEPTH#", (lc.Model.ProjectSettings.Depth + lc.Combination.WaterDepthDifference).ToString(CultureInfo.InvariantCulture));

            // These fixed names match the *MCHK1*.LIS and *PCHK1*.LIS patterns that
            // DeletePreviouslyGeneratedOutputIfExists removes before a run.
            content = content.Replace("#MemberCheckResultPrefixAndFilename#", "ULS_ MCHK1");
            content = content.Replace("#PunchCheckResultPrefixAndFilename#", "ULS_ PCHK1");

            // Comments out exit commands, since the command line already passes /forced-exit. Both
            // replacements apply to the same text: "FILE EXIT" becomes "% FILE EXIT" and then "%
            // FILE % EXIT". Any other text containing EXIT also gets "% " put in front of EXIT.
            content = content.Replace("FILE EXIT", "% FILE EXIT").Replace("EXIT", "% EXIT");

            // Returns the combination lines and may move lcStart and lcEnd by reference onto the
            // new combination numbers. That is why the two placeholders are replaced after this
            // call.
            string lfrsString = LinesToAddForFactoredResultCombination(
                lc,
                timeStepCount,
                ref lcStart, ref lcEnd, this.IsUlsRunWithSecondPermLoad);
            content = content.Replace("#FactoredResultCombinations#", lfrsString);

            content = content.Replace("#LCSTART#", lcStart.ToString(CultureInfo.InvariantCulture));
            content = content.Replace("#LCEND#", lcEnd.ToString(CultureInfo.InvariantCulture));

            return content;
        }

        /// <summary>
        /// Uses the FEM file number from the wind merge data. When a Direct Results file is used,
        /// the number is taken from that file name instead. Any number that fails validation is
        /// replaced by 1 and logged as an error.
        /// </summary>
        private static int GetSuperElementNumber(SesamWindLoadcase lc)
        {
            int superElementNumber = lc.WindMergeData.FemFileNumber;

            if (lc.RunWillUseDirectResultInputFile())
            {
                superElementNumber = FileNames.GetSesamFilePrefixAndNumber(
                    lc.Combination.ResultInputFile,
                    FileSymbol.S, ".SIN").number;
            }

            if (!DomainValidation.IsValidSuperelementNumber(superElementNumber))
            {
                // If parsing the wind model failed, we will end up here.
                Log.Error($"Superelement number could not be retrieved. Setting it to the default: {1}");
                superElementNumber = 1;
            }
            return superElementNumber;
        }

        /// <summary>
        /// Builds Framework CREATE LOAD-COMBINATION lines, one for each load case whose position k
        /// (1-based) lies in the fatigue range. Each line factors scene case k by fEnv, plus
        /// gravity or buoyancy cases where needed. It then shifts the range by the offset of the
        /// new numbers. When no combinations apply, it returns a single comment line and leaves the
        /// range unchanged.
        /// </summary>
        internal static string LinesToAddForFactoredResultCombination(
            SesamWindLoadcase lc, int numberOfLoadCases, ref int fatigueLcStart, ref int fatigueLcEnd, bool isUlsRunWithSecondPermLoad)
        {

            // The original range is kept, because the loops test each position against it while
            // the ref parameters are being shifted.
            var beginFatigueLoadCaseStart = fatigueLcStart;
            var endFatigueLoadCaseEnd = fatigueLcEnd;
            var lfrsString = new StringBuilder();
            const string lfrsWillNotBeCreatedText = "% The (FactoredResultCombinations) variable is not applicable for this analysis.";

            SesamWindExtensionSetUpWaveWindCombination combo = lc.Combination;
            var fEnv = combo.LoadFactorEnvironment;
            // True when fEnv differs from 1 according to the NotEqual extension. With fEnv = 1 no
            // plain scaling combinations are needed.
            bool ShallApplyEnvironmentScaling() => fEnv.NotEqual(1);

            // The factor is written as decimal so the invariant text is plain digits. For example,
            // a double 0.00001 prints as 1E-05, but as a decimal it prints 0.00001.
            decimal fEnvDecimal = (decimal)fEnv;
            // FLS workspaces never get combinations.
            if (lc.Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS)
            {
                lfrsString.Append(lfrsWillNotBeCreatedText);
            }
            else
            if (ShallApplyEnvironmentScaling() && lc.RunWillNotUseDirectResultInputFile() && (fEnv - ModelFileAccess.GetFirstfGrav(combo)).IsZero() && (fEnv - ModelFileAccess.GetLastfGrav(combo)).IsZero() && (fEnv - ModelFileAccess.GetFirstfBuo(combo)).IsZero() && (fEnv - ModelFileAccess.GetLastfBuo(combo)).IsZero()) // for EnvSciStaExp. The R1.Sin file is then the matching one.
            {
                // Applies when the results file comes from Sestra and every gravity and buoyancy
                // factor equals fEnv. For example, with 5 cases and range 2 to 4, it writes
                // combinations 7, 8 and 9, such as "CREATE LOAD-COMBINATION 7 None STATIC ( ONLY 2
                // 1.2 )". The range then becomes 7 to 9.
                int counter = 0;
                for (int i = numberOfLoadCases + 1; i <= numberOfLoadCases * 2; i++)
                {
                    if (++counter >= beginFatigueLoadCaseStart && counter <= endFatigueLoadCaseEnd)
                        lfrsString.Append(FormattableString.Invariant($"CREATE LOAD-COMBINATION {i} None STATIC ( ONLY {i - numberOfLoadCases} {fEnvDecimal} ){Environment.NewLine}"));
                }

                fatigueLcStart += numberOfLoadCases;
                fatigueLcEnd += numberOfLoadCases;
            }
            else if (!lc.RunUlsStaticLoadCase && lc.RunWillNotUseDirectResultInputFile())
            {
                // A Sestra-based run that is not a ULS static load case gets no combinations.
                lfrsString.Append(lfrsWillNotBeCreatedText);
            }
            else if (!lc.RunWillNotUseDirectResultInputFile()) // if new scheme of combining sub structures in environmental sea state analysis with gust analysis
            {
                if (ShallApplyEnvironmentScaling())
                {
                    // Same numbering as the Sestra scaling branch: combination N + i scales case i
                    // by fEnv, and the range moves up by N.
                    int counter = 0;
                    for (int i = 1; i <= numberOfLoadCases; i++)
                    {
                        if (++counter >= beginFatigueLoadCaseStart && counter <= endFatigueLoadCaseEnd)                       
                            lfrsString.Append(FormattableString.Invariant($"CREATE LOAD-COMBINATION {numberOfLoadCases + i} None STATIC ( ONLY {i} {fEnvDecimal} ){Environment.NewLine}"));
                    }
                    fatigueLcStart += numberOfLoadCases;
                    fatigueLcEnd += numberOfLoadCases;
                }
                else
                {
                    lfrsString.Append(lfrsWillNotBeCreatedText);
                }
            }
            else if (lc.Model.ProjectSettings.BuoyancyAndMarineGrowth == BuoyancyAndMarineGrowthType.InstantaneousSurfaceElevation)
            {
                // The factor written is this run's gravity or buoyancy factor minus fEnv, because
                // fEnv is already applied to the scene case. For example, gravity 1.0 with fEnv
                // 1.2 gives about -0.2. The second ULS run reads its own values.
                decimal gravDecimal = (decimal)(ModelFileAccess.GetGravityForThisRun(isUlsRunWithSecondPermLoad, combo) - fEnv);
                decimal buoDecimal = (decimal)(ModelFileAccess.GetBuoyancyForThisRun(isUlsRunWithSecondPermLoad, combo) - fEnv);

                // The extra cases follow the N scene cases: the first gravity case is N + 1, and
                // the next number is kept for a buoyancy case.
                int gravLoadNumber1 = numberOfLoadCases + 1;
                int buoLoadNumber1 = gravLoadNumber1 + 1;

                int numberOfPostProcLoadCasesWithoutMarineGrowth = lc.Model.ProjectSettings.IncludeSelfWeight ? 2 : 0;

                // Tells DetermineCorrectAddMarineGrowthWeightLoadCase which highest load case
                // numbers to expect without and with the marine growth case. For example, with N =
                // 5 and self weight included, these are 8 and 9.
                DetermineCorrectAddMarineGrowthWeightLoadCase(lc, (numberOfLoadCases + 1) + numberOfPostProcLoadCasesWithoutMarineGrowth, (numberOfLoadCases + 2) + numberOfPostProcLoadCasesWithoutMarineGrowth);

                // Without the marine growth case, the second buoyancy number takes the place of
                // the first. For example, with N = 5 and self weight but no marine growth, the
                // cases are gravity 6, buoyancy 7 and gravity 8.
                int buoLoadNumber2 = lc.AddMarineGrowthWeightLoadCase ? buoLoadNumber1 + 1 : gravLoadNumber1 + 1;
                int gravLoadNumber2 = buoLoadNumber2 + 1;

                int numberOfAmendedPostProcLoadCasesThatPreExist = 0;

                if (lc.AddMarineGrowthWeightLoadCase)
                    numberOfAmendedPostProcLoadCasesThatPreExist = 1;
                if (lc.Model.ProjectSettings.IncludeSelfWeight)
                    numberOfAmendedPostProcLoadCasesThatPreExist += 2;

                // The new combinations are numbered after the last existing case. For example,
                // with N = 5, self weight included and no marine growth: 6 + 2 = 8. Combinations
                // then run from 9 to 13, and the fatigue range moves up by 8.
                var maximumLoadCaseNumberIfMarineGrowthIsOmitted = gravLoadNumber1 + numberOfAmendedPostProcLoadCasesThatPreExist;
                int counter = 0;
                for (int i1 = maximumLoadCaseNumberIfMarineGrowthIsOmitted + 1; i1 <= maximumLoadCaseNumberIfMarineGrowthIsOmitted + numberOfLoadCases; i1++)
                {
                    if (++counter >= beginFatigueLoadCaseStart && counter <= endFatigueLoadCaseEnd)
                    {                        
                        // Create a StringBuilder instance to concatenate the string
                        StringBuilder stringBuilder = new StringBuilder();
                        // Traced with the same numbers, position 1 gives "CREATE LOAD-COMBINATION
                        // 9 None STATIC ( ONLY 1 fEnv 6 buo 7 grav 8 grav )", where fEnv, buo and
                        // grav are the decimal factors.
                        stringBuilder.Append(FormattableString.Invariant($"CREATE LOAD-COMBINATION {i1} None STATIC ( ONLY {i1 - maximumLoadCaseNumberIfMarineGrowthIsOmitted} {fEnvDecimal} {gravLoadNumber1} {buoDecimal} "));
                        if (lc.AddMarineGrowthWeightLoadCase)
                            stringBuilder.Append(FormattableString.Invariant($"{buoLoadNumber1} {gravDecimal} "));
                        if (lc.Model.ProjectSettings.IncludeSelfWeight)
                            stringBuilder.Append(FormattableString.Invariant($"{buoLoadNumber2} {gravDecimal} {gravLoadNumber2} {gravDecimal} "));
                        //end load comb
                        stringBuilder.Append(FormattableString.Invariant($"){Environment.NewLine}"));
                        if (Log.IsDebugEnabled)
                            Log.Debug(stringBuilder);
                        lfrsString.Append(stringBuilder);
                    }                        
                }

                fatigueLcStart += maximumLoadCaseNumberIfMarineGrowthIsOmitted;
                fatigueLcEnd += maximumLoadCaseNumberIfMarineGrowthIsOmitted;
            }
            else // takes into account the marine growth
            {
                decimal gravDecimal = (decimal)(ModelFileAccess.GetGravityForThisRun(isUlsRunWithSecondPermLoad, combo) - fEnv);
                decimal buoDecimal = (decimal)(ModelFileAccess.GetBuoyancyForThisRun(isUlsRunWithSecondPermLoad, combo) - fEnv);

                int numberOfPostProcLoadCasesWithoutMarineGrowth = lc.Model.ProjectSettings.IncludeSelfWeight ? 2 : 0;
                // This layout expects 2N cases without marine growth and 3N with it, plus 2 when
                // self weight is included. For example, with N = 5 and self weight, the expected
                // highest numbers are 12 and 17.
                DetermineCorrectAddMarineGrowthWeightLoadCase(lc, (numberOfLoadCases * 2) + numberOfPostProcLoadCasesWithoutMarineGrowth, (numberOfLoadCases * 3) + numberOfPostProcLoadCasesWithoutMarineGrowth);

                int numberOfPostProcLoadCasesWithMarineGrowth = lc.AddMarineGrowthWeightLoadCase ? 3 : 2;

                // The existing block holds 2N or 3N cases. For example, with N = 5 and marine
                // growth, it holds 15 cases, so the first gravity case is 16 and the first
                // buoyancy case is 17.
                int maximumLoadCaseNumberIfMarineGrowthIsOmitted = numberOfLoadCases * numberOfPostProcLoadCasesWithMarineGrowth;

                int offset = lc.Model.ProjectSettings.IncludeSelfWeight ? 2 : 0;
                int gravLoadNumber1 = maximumLoadCaseNumberIfMarineGrowthIsOmitted + 1;

                int buoLoadNumber1 = gravLoadNumber1 + 1;

                // With self weight, the new combinations start after the buoyancy case. Without
                // it, they start right after the existing block.
                int sceneStartLc = lc.Model.ProjectSettings.IncludeSelfWeight ? buoLoadNumber1 : maximumLoadCaseNumberIfMarineGrowthIsOmitted;
                int counter = 0;
                // The upper bound can allow more iterations than N. The position counter limits
                // the output to the fatigue range.
                for (int i1 = sceneStartLc + 1; i1 <= buoLoadNumber1 + numberOfLoadCases; i1++)
                {
                    if (++counter >= beginFatigueLoadCaseStart && counter <= endFatigueLoadCaseEnd)
                    {                        
                        // create a stringbuilder to build up lfrs data and then append it to lfrsString above
                        StringBuilder stringBuilder = new StringBuilder();
                        // Traced with N = 5, marine growth and self weight included: sceneStartLc
                        // = 17. The first combination is 18 = ONLY 1 fEnv, 18−10−2 = 6 buo, 18−5−2
                        // = 11 grav, 16 grav, 17 grav. The fatigue range then moves up by 17.
                        stringBuilder.Append(FormattableString.Invariant($"CREATE LOAD-COMBINATION {i1} None STATIC ( ONLY {i1 - sceneStartLc} {fEnvDecimal} {i1 - numberOfLoadCases * (numberOfPostProcLoadCasesWithMarineGrowth - 1) - offset} {buoDecimal} "));

                        if (lc.AddMarineGrowthWeightLoadCase)
                            stringBuilder.Append(FormattableString.Invariant($"{i1 - numberOfLoadCases - offset} {gravDecimal} "));

                        if (lc.Model.ProjectSettings.IncludeSelfWeight)
                            stringBuilder.Append(FormattableString.Invariant($"{gravLoadNumber1} {gravDecimal} {buoLoadNumber1} {gravDecimal} "));
                        //end load comb
                        stringBuilder.Append(FormattableString.Invariant($"){Environment.NewLine}"));

                        if (Log.IsDebugEnabled)
                            Log.Debug(stringBuilder);
                        lfrsString.Append(stringBuilder);
                    }                        
                }

                fatigueLcStart += sceneStartLc;
                fatigueLcEnd += sceneStartLc;

            }

            if (Log.IsDebugEnabled)
                Log.Debug($"LcStart: {fatigueLcStart}, LcEnd: {fatigueLcEnd}");

            return lfrsString.ToString();
        }

        /// <summary>
        /// Runs only when the marine growth flag is still false and was not set by the static load
        /// case Sestra task. It reads the highest load case number in the R1 SIN file. A match with
        /// the count without marine growth sets the flag false, a match with the count with it sets
        /// the flag true, and anything else throws. Exceptions are raised again through
        /// LogAndThrowException with only their message.
        /// </summary>
        private static void DetermineCorrectAddMarineGrowthWeightLoadCase(SesamWindLoadcase lc, int loadCasesWithoutMarineGrowth, int loadCasesWithMarineGrowth)
        {
            try
            {
                // In some cases (such as FLS modal analysis for long slender structures), 
                // different framework post-processing scenarios must be envisioned, 
                // with and without marine growth. During the establishment of the FrameworkTask, 
                // it is not possible to determine a priori whether the fatigue evaluation is of a regular FLS type, or of modal FLS type. 
                // The workaround is to determine the correct scenario dynamically during runtime 
                // based on number of load cases in the results files.

                // This workaround is not utilized if the automation has already detected that a separate static load case with vertical sestra task has been applied.
                if (!lc.AddMarineGrowthWeightLoadCase && !lc.AddMarineGrowthWeightLoadCaseWasSetByStaticLoadCaseSestraTask)
                {
                    string sestraFilePath = R1SinFilePath(lc);

                    // The file searched is the S-file built from the prefix and superelement
                    // number in the initial working folder.
                    int highestLoadCaseNumber = sestraFilePath.HighestLoadCaseNumber(lc?.InitialWorkingDirectory);

                    // Both expected counts are whole numbers converted to double, so NearlyEqual
                    // amounts to an exact match on the load case number.
                    if (((double)loadCasesWithoutMarineGrowth).NearlyEqual(highestLoadCaseNumber))
                    {
                        lc.AddMarineGrowthWeightLoadCase = false;
                    }
                    else if (((double)loadCasesWithMarineGrowth).NearlyEqual(highestLoadCaseNumber))
                    {
                        lc.AddMarineGrowthWeightLoadCase = true;
                    }
                    else
                    {
                        LogAndThrowException($"Number of load cases ({highestLoadCaseNumber}) does match neither the expected {loadCasesWithoutMarineGrowth} nor {loadCasesWithMarineGrowth} in {sestraFilePath}. Please check that the settings of the post-processing run are the same as they were in the original analysis.", lc?.InitialWorkingDirectory, "Framework", nameof(DetermineCorrectAddMarineGrowthWeightLoadCase));
                    }
                    Log.Info($"{highestLoadCaseNumber} was max. load case number. This means Marine Growth was{(lc.AddMarineGrowthWeightLoadCase ? " " : " not ")}added. Load cases read from: {sestraFilePath}");
                }
            }
            catch (Exception e) { LogAndThrowException(e.Message, lc?.InitialWorkingDirectory, "Framework", nameof(DetermineCorrectAddMarineGrowthWeightLoadCase)); }
        }

        /// <summary>
        /// Combines the results prefix, the S file symbol, the superelement number and the SIN
        /// extension, placed in the initial working folder rather than the subfolder. Failures are
        /// logged and raised again by message.
        /// </summary>
        private static string R1SinFilePath(SesamWindLoadcase lc)
        {
            try
            {
                var prefix = GetPrefix(lc, "Framework");
                string sestraFilePath = FileNames.GetSesamFileName(prefix, FileSymbol.S, GetSuperElementNumber(lc),
                    FileExtension.SIN);
                sestraFilePath = Path.Combine(lc.InitialWorkingDirectory, sestraFilePath);
                return sestraFilePath;
            }
            catch (Exception e) { LogAndThrowException(e.Message, lc?.InitialWorkingDirectory, "Framework", nameof(R1SinFilePath)); return null; }
        }

        /// <summary>
        /// Removes earlier fatdam, fatigue SIN/SIF and check listing files from both folders. Any
        /// exception starts a new attempt, up to 10 attempts, with the file list built again each
        /// time. After 10 failures the method returns quietly, and the run goes on with whatever
        /// files are left.
        /// </summary>
        internal static void DeletePreviouslyGeneratedOutputIfExists(SesamWindLoadcase lc)
        {
            if (Log.IsDebugEnabled) Log.Debug(nameof(DeletePreviouslyGeneratedOutputIfExists));
            int numberOfRetries = 0;
            while (numberOfRetries < 10)
            {
                try
                {
                    List<string> fileList = new List<string>();

                    fileList.AddRange(
                        Directory.GetFiles(lc.WorkingDirectory, "*.fatdam.zip")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.InitialWorkingDirectory, "*.fatdam.zip").ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.WorkingDirectory, "*_F?.SIN")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.WorkingDirectory, "*_F?.SIF")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.InitialWorkingDirectory, "*_F?.SIN")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.InitialWorkingDirectory, "*_F?.SIF")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.WorkingDirectory, "*MCHK1*.LIS")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.InitialWorkingDirectory, "*MCHK1*.LIS")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.WorkingDirectory, "*PCHK1*.LIS")
                            .ToList());
                    fileList.AddRange(
                        Directory.GetFiles(lc.InitialWorkingDirectory, "*PCHK1*.LIS")
                            .ToList());

                    // When the two folders are the same, a file can appear twice in the list.
                    // DeleteFileIfExists is given both entries.
                    foreach (string file in fileList)
                        FileUtils.DeleteFileIfExists(file);
                }
                catch (Exception e)
                {
                    Log.Error($"{nameof(DeletePreviouslyGeneratedOutputIfExists)} failed, will do garbage collection and retry. Exception: {e} | {e.InnerException}");
                    // Collects garbage and waits for finalizers so that file handles held by
                    // unreferenced objects can be released, then waits one second before the next
                    // attempt.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                    Thread.Sleep(TimeSpan.FromSeconds(1));

                    numberOfRetries++;
                    continue;
                }
                // Reached only when every listed file was handled without an exception.
                break;
            }
        }
    }
}
