/*
 * Works out a progress value and the status text for one wave-wind combination node on the EWM
 * page, and sets the combination's AnalysisState along the way. The floating and fixed paths both
 * start from the processing time and the applications-used data read from the run folder. They
 * then look for result files and corrupt files in the expected folders and, when none are found,
 * fall back step by step to weaker signs of progress. Returned values are 0, 25, 75, 90, 100 and
 * OnlyShowSoManyDlcsInLog: 100 means results are ready for reporting and 90 means the run finished
 * without usable results. The status text is passed by ref and is sometimes appended to and
 * sometimes replaced. Several steps keep a Faulted state rather than overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

using MELVENIX.Sesam.Insight.Integrator;
using MELVENIX.Sesam.SifApi.Core;
using MELVENIX.Sesam.Wind.Bladed.Reader;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.ApplicationsUsed;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using MELVENIX.Sesam.Wind.Logger;

using OBBEBEX.One.TaskExecution;

using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;

using Microsoft.ApplicationInsights;

using SesamInsight.Explore.WebApi.Client;

using SesamWindFatigueResults;

using SesamWindFatigueResultsModel;


using SesamWindModel;

using Thales.Component.Client;
using MELVENIX.Sesam.Results.Floating;
using System.Collections.Concurrent;

using TimeZone = MELVENIX.Sesam.Wind.Helpers.Date.TimeZone;
using FrameworkMlgReader = MELVENIX.Sesam.Wind.Helpers.FrameworkMlgReader;

namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Calculates progress and imformation text to display at the EWM nodes on the EWM page.
    /// </summary>
    /// <param name="combination"></param>
    /// <param name="folder"></param>
    /// <param name="jobState"></param>
    /// <param name="textToDisplayForJob"></param>
    /// <param name="structureFile"></param>
    /// <returns></returns>
    public static int ProgressAndTextToDisplayForCompletedFloatingOwtRuns(
    SesamWindExtensionSetUpWaveWindCombination combination, string folder, TaskExecutionJobState? jobState,
    ref string textToDisplayForJob, string structureFile)
    {

        // Get the processing time text from applications used.
        string processingTimeText = Utils.GetProcessingTimeText(folder, out SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData,
            out SesamWindFatigueResults.SesamWindFatigueResults metaDataAppused);
        // The processing time goes in first, so the helper called next receives the accumulated
        // text. It can still replace that text with a Faulted or Completed line.
        textToDisplayForJob += processingTimeText;

        // Add applications used content to text shown under project.
        textToDisplayForJob = GetTextToDisplayBasedOnApplicationsUsed(combination, applicationsUsedData, textToDisplayForJob, jobState == null);


        // Check for FLS results and capture corrupt files.
        (bool doRsinFilesExist, bool areThereCorruptFiles, List<string> corruptFilesList)
            = HasFloatingFlsResults(folder, structureFile);

        // This folder check comes after the FLS lookup, so that lookup and the applications-used
        // text already ran on a missing or empty folder. In that case progress is 0 and the text
        // built so far is kept.
        if (folder == null || !Directory.Exists(folder) || Directory.GetFiles(folder).Length == 0)
        {
            return 0;
        }

        // With no result input file the run still counts as finished. The state moves to Completed
        // unless it is already Faulted, and 90 marks that nothing can be reported.
        if (!doRsinFilesExist)
        {
            if (combination.AnalysisState != AnalysisState.Faulted)
            {
                combination.AnalysisState = AnalysisState.Completed;
            }
            textToDisplayForJob += "No .SIN file for result reporting.";
            return 90;
        }

        // Corrupt files win over everything else. The text is cleared first, so the
        // applications-used text built above is discarded and replaced by the Faulted message with
        // the corrupt-file count.
        if (areThereCorruptFiles)
        {
            combination.AnalysisState = AnalysisState.Faulted;
            textToDisplayForJob = string.Empty;
            SetStatusAndLogWhenCorruptFilesFound(jobState, folder, ref textToDisplayForJob, applicationsUsedData, processingTimeText,
                corruptFilesList);

            return OnlyShowSoManyDlcsInLog;
        }

        // Result files exist and none are corrupt, so the node shows full progress.
        return 100;
    }



    /// <summary>
    /// Fixed-OWT version of the node status. The checks run in order and the first match returns:
    /// workflow mismatch (0), FRAMEWORK.MLG error (90), superelement or spatial-convergence
    /// results, FLS/ULS completion files, result folders, then single marker files (75,
    /// OnlyShowSoManyDlcsInLog, 25, 90). If nothing matches, the state is None and the result is 0.
    /// frameworkFailingFolder receives the folder reported by the MLG check.
    /// </summary>
    private int GetProgressAndTextToDisplayForFixedOwt(TaskExecutionJobState? jobState, SesamWindExtensionSetUpWaveWindCombination combination,
    string workingFolder, SuperelementFormatType? formatType, ref string textToDisplayForJob,
        ref string frameworkFailingFolder)
    {
        // applicationsUsedData and metaData come back through out parameters, and
        // processingTimeText is kept separately. Later branches append it themselves or pass it to
        // helpers.
        string processingTimeText = Utils.GetProcessingTimeText(workingFolder, out SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData,
            out SesamWindFatigueResults.SesamWindFatigueResults metaData);

        // When the stored workflow type is Undefined the types count as matching, so only a known,
        // different workflow stops the evaluation with 0.
        if (WorkFlowTypesDoNotMatch(
             Utils.GetWorkflowType(applicationsUsedData?.AnalysisInformation?.MetaData?.ProjectSettings), Model?.ProjectSettings?.WorkflowType))
        {
            return 0;
        }

        var subFolders = FoldersWhereThereShouldBeResults(combination, workingFolder);
        // A failing FRAMEWORK.MLG in any expected subfolder faults the combination. The date
        // wording follows the other texts: "on" when there is no job state and "at" when a job
        // state is known.
        if (!FrameworkMlgReader.Parse.CheckFoldersForErrorInFrameworkMlgContent(subFolders, out frameworkFailingFolder))
        {
            combination.AnalysisState = AnalysisState.Faulted;
            textToDisplayForJob += "Faulted" + (jobState == null
                ? $" on {GetLastDateTimeString(applicationsUsedData)}"
                : $" at {GetLastDateTimeString(applicationsUsedData)}") + ". Error in FRAMEWORK.MLG";
            return 90;
        }
        // Spatial convergence metadata overrides the format type passed in. Because formatType is
        // a value parameter, the change applies only inside this call, but it does feed the
        // condition below and the superelement folder check.
        if (applicationsUsedData?.AnalysisInformation?.MetaData?.SpatialConvergence == true)
        {
            formatType = SuperelementFormatType.SpatialConvergence;
        }

        // && binds tighter than ||, so this reads as two alternatives. The first is: no job state
        // and the metadata marks superelement creation or spatial convergence. The second is: the
        // job state is Completed and the format is VTS_FLEX5, Bladed, BHawC or SpatialConvergence.
        if (jobState == null &&
            (applicationsUsedData?.AnalysisInformation?.MetaData?.SuperElementCreation == true ||
             applicationsUsedData?.AnalysisInformation?.MetaData?.SpatialConvergence == true) ||
                 jobState == TaskExecutionJobState.Completed && formatType is SuperelementFormatType.VTS_FLEX5 or
                    SuperelementFormatType.Bladed or
                    SuperelementFormatType.BHawC or
                    SuperelementFormatType.SpatialConvergence)
        {
            // True only when superelement results exist and none are corrupt. On false the helper
            // has already written the reason into the text, and may have set Faulted.
            if (ForSuperelementRunsDoCheckIfResultFilesAreThereAndNotCorrupt(combination, workingFolder, ref textToDisplayForJob,
                    processingTimeText, applicationsUsedData, formatType))
            {
                return 100;
            }
            // Missing results do not fault the run: the state becomes Completed unless the helper
            // set Faulted, and progress is 90.
            if (combination.AnalysisState != AnalysisState.Faulted)
            {
                combination.AnalysisState = AnalysisState.Completed;
            }

            return 90;
        }


        //Here, TS will be set to faulted if there is a corrupt file

        var (completionDateTimeFromFile, areThereCorruptFiles, corruptFilesList) = GetCompletionDateFlsUls(subFolders);

        // A completion date from the FLS/ULS files means the analysis finished. Corrupt files
        // found in those folders still override it with a Faulted state.
        if (completionDateTimeFromFile != null)
        {
            if (areThereCorruptFiles)
            {
                combination.AnalysisState = AnalysisState.Faulted;
                SetStatusAndLogWhenCorruptFilesFound(jobState, workingFolder, ref textToDisplayForJob, applicationsUsedData, processingTimeText,
                    corruptFilesList);

                return OnlyShowSoManyDlcsInLog;
            }

            // Processing time and the applications-used text are added only after the corrupt
            // check, so a faulted node does not repeat them.
            textToDisplayForJob += processingTimeText;

            // Add applications used content to text shown under project.
            textToDisplayForJob
                = GetTextToDisplayBasedOnApplicationsUsed(combination, applicationsUsedData, textToDisplayForJob, jobState == null);

            // With result files in every folder of the combination, the node shows 100. An empty
            // text is treated as no run and gives 0.
            if (AllWaveWindCombinationFoldersContainResultFilesForFixed(combination,
                    FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, combination)))
            {
                return string.IsNullOrEmpty(textToDisplayForJob) ? 0 : 100;
            }

            if (combination.AnalysisState != AnalysisState.Faulted)
            {
                combination.AnalysisState = AnalysisState.Completed;
            }

            // The run finished but cannot be reported, so the state is Completed unless already
            // Faulted, and progress is 90.
            textToDisplayForJob += "Result files are not available for result reporting.";
            return 90;
        }


        // With no completion file, the applications-used text is built only when there is no job
        // state. For a running job the text stays as it was passed in.
        if (jobState == null)
        {
            textToDisplayForJob += processingTimeText;
            textToDisplayForJob = GetTextToDisplayBasedOnApplicationsUsed(combination, applicationsUsedData, textToDisplayForJob);
        }

        // No results found: check if folder exits
        if (AllWaveWindCombinationFoldersContainResultFilesForFixed(combination,
                FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, combination)))
        {
            // Result folders are complete even though no completion date was read. The helper
            // replaces the text with a "Completed on …" line unless it already starts with
            // "Completed ".
            SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData, processingTimeText);
            return 100;
        }



        // Any text or processing time means the run produced output. It is marked Completed
        // without reportable results, and progress is 90.
        if (!string.IsNullOrEmpty(textToDisplayForJob) || !string.IsNullOrEmpty(processingTimeText))
        {
            SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData, processingTimeText);
            textToDisplayForJob += "Result files are not available for result reporting.";
            return 90;
        }

        // From here on single marker files in the working folder show how far the run got. The
        // strongest evidence is checked first, so an existing FLS merge file (75) is found before
        // a WAJAC output file (25).
        if (!string.IsNullOrEmpty(workingFolder))
        {
            //FLS merge
            if (!string.IsNullOrEmpty(StructureFile))
            {
                // The result input file name derived from the structure file marks a finished FLS
                // merge step.
                string flsFile = ExecutionFileHelper.GetRSinFileName(StructureFile, workingFolder);
                if (!string.IsNullOrEmpty(flsFile) && File.Exists(Path.Combine(workingFolder, flsFile)))
                {
                    SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData,
                        processingTimeText);

                    return 75;
                }
            }

            // For cloud runs, the presence of both WAJAC.LIS and SESTRA.LIS counts as the same 75
            // stage. The check applies when the job is marked as in the cloud or when any
            // application in the applications-used data reports CloudRun.
            if (JobInCloud || applicationsUsedData?.ApplicationsUsed?.Any(x => x.CloudRun) == true)
            {
                if (File.Exists(Path.Combine(workingFolder, "WAJAC.LIS"))
                    && File.Exists(Path.Combine(workingFolder, "SESTRA.LIS")))
                {
                    SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData,
                        processingTimeText);

                    return 75;
                }
            }

            //FLS
            if (!string.IsNullOrEmpty(StructureFile))
            {
                // The merge output file name depends on the superelement number parsed from the
                // structure file name.
                string flsFile = FileNames.GetMergeOutputL(StructureFile, FileNames.GetSuperelementNumberFromStructureFileName(StructureFile));
                if (!string.IsNullOrEmpty(flsFile) && File.Exists(Path.Combine(workingFolder, flsFile)))
                {
                    SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData, processingTimeText);

                    return OnlyShowSoManyDlcsInLog;
                }
            }

            if (!string.IsNullOrEmpty(StructureFile))
            {
                // A WAJAC output file alone marks an early stage, so progress is 25.
                string gradFile = FileNames.GetWajacOutputL(StructureFile, FileNames.GetSuperelementNumberFromStructureFileName(StructureFile));
                if (!string.IsNullOrEmpty(gradFile) && File.Exists(Path.Combine(workingFolder, gradFile)))
                {
                    SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData, processingTimeText);

                    return 25;
                }
            }

            if (JobInCloud || applicationsUsedData?.ApplicationsUsed?.Any(x => x.CloudRun) == true)
            {
                // For cloud runs, WAJAC.LIS alone gives the same 25 stage as the WAJAC output
                // check above.
                if (File.Exists(Path.Combine(workingFolder, "WAJAC.LIS")))
                {
                    SetStateToCompletedAndAddCompletedText(combination, ref textToDisplayForJob, applicationsUsedData, processingTimeText);
                    return 25;
                }
            }

            // Only ApplicationsUsed.xml is present, which the text explains as a limit on the
            // number of (downloaded) files. The state is set to Completed even if it was Faulted.
            if (File.Exists(Path.Combine(workingFolder, "ApplicationsUsed.xml")))
            {
                combination.AnalysisState = AnalysisState.Completed;
                textToDisplayForJob +=
                    JobInCloud
                    ? $"Number of downloaded files limited by settings. {processingTimeText}"
                    : $"Number of files limited by settings. {processingTimeText}";
                return 90;
            }
        }

        // No evidence of any run was found, so the node is reset to no state and 0 progress.
        combination.AnalysisState = AnalysisState.None;
        return 0;
    }

    /// <summary>
    /// Sets Completed only when the combination is not Faulted. The text is then replaced by
    /// "Completed on &lt;last date&gt;. &lt;processing time&gt; " unless it already starts with
    /// "Completed ". A null text stays null, because the null-conditional StartsWith yields null,
    /// which is not equal to false.
    /// </summary>
    private static void SetStateToCompletedAndAddCompletedText(SesamWindExtensionSetUpWaveWindCombination combination, ref string textToDisplayForJob, SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData, string processingTimeText)
    {
        if (combination.AnalysisState != AnalysisState.Faulted)
        {
            combination.AnalysisState = AnalysisState.Completed;
            if (textToDisplayForJob?.StartsWith("Completed ") == false)
                textToDisplayForJob =
                    $"Completed on {GetLastDateTimeString(applicationsUsedData)}. {processingTimeText ?? ""} ";
        }
    }

    /// <summary>
    /// Appends a Faulted message and logs each corrupt file. The list is read for Count and its
    /// first entry, so it must not be null.
    /// </summary>
    private static void SetStatusAndLogWhenCorruptFilesFound(TaskExecutionJobState? jobState, string workingFolder, ref string textToDisplayForJob,
        SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData, string processingTimeText, List<string> corruptFilesList)
    {
        // The wording follows the rest of the page: "on <date>" when there is no job state and "at
        // <date>" when a job state is known.
        string when = jobState == null ? "on " + GetLastDateTimeString(applicationsUsedData) : "at " + GetLastDateTimeString(applicationsUsedData);

        // Example with three corrupt files a, b, c: "Faulted on D. P3 corrupt files detected: a,
        // ... (for more files, see log). If this is a cloud run, please try to re-download the
        // files." With one file the plural s and the "see log" part are left out.
        textToDisplayForJob += $"Faulted {when}. {processingTimeText}" + corruptFilesList.Count
            + $" corrupt file{(corruptFilesList.Count > 1 ? "s" : "")} detected: {corruptFilesList.FirstOrDefault()}"
            + $"{(corruptFilesList.Count > 1 ? ", ... (for more files, see log)" : "")}. If this is a cloud run,"
            + $" please try to re-download the file{(corruptFilesList.Count > 1 ? "s" : "")}.";

        foreach (var corruptFile in corruptFilesList)
        {
            // The file is logged relative to the parent of the working folder.
            Log.Error("Found corrupt file: " + workingFolder + @"\..\" + corruptFile);
        }
    }

    /// <summary>
    /// Collects the post-processing subfolders where results of this combination are expected, one
    /// call per additional file index. If none are found, it falls back to the working folder
    /// itself, so callers get an empty list only when workingFolder is null.
    /// </summary>
    private List<string> FoldersWhereThereShouldBeResults(SesamWindExtensionSetUpWaveWindCombination combination, string workingFolder)
    {
        List<string> subFolders = new List<string>();

        // Direct layout applies when the combination has no direct result input or the project
        // is superelement sequential. For OWT workspaces it is switched off below.
        bool isDirectRun = combination.HasNoDirectResultInputFile()
                           || Model?.ProjectSettings?.WorkflowType == WorkflowType.SuperelementSequential;

        var summary = Model?.ProjectSettings;
        // The folder count comes from the Sesam Core setting when code check with Sesam Core is
        // on, and from the Framework setting otherwise. If the count is null, the lifted
        // comparison i <= maxSub is false and the loop does not run.
        int? maxSub = summary?.CodeCheckWithSesamCore == true ? summary.NumberOfAdditionalSesamCoreFiles : summary?.NumberOfAdditionalFrameworkFiles;
        for (int i = 0; i <= maxSub; i++)
        {
            // combination.LoadFactorEnvironment is set to zero when load case is not per spectrum

            double lfe = Model.ProjectSettings.WorkspaceType == WorkspaceType.Default ? 1 : combination.LoadFactorEnvironment;

            // The loop is inclusive: maxSub 2 queries indices 0, 1 and 2. A Default workspace
            // always passes load factor 1 and switches off the direct layout.
            var s = FindFolder.GetListOfPostProcessingSubFolders(isDirectRun
                                                                 && (Model.ProjectSettings.WorkspaceType != WorkspaceType.Default),
                                                                 lfe,
                                                                 combination.LoadFactorGravity,
                                                                 combination.LoadFactorBuoyancy,
                                                                 workingFolder,
                                                                 i,
                                                                 true,
                                                                 Model.ProjectSettings.CodeCheckWithSesamCore);
            // Only the third tuple element, the folder path, is kept from each entry.
            subFolders.AddRange(s.Select(frameworksSubFolder => frameworksSubFolder.Item3));
        }

        if (subFolders.Count <= 0 && workingFolder != null)
        {
            subFolders.Add(workingFolder);
        }

        return subFolders;
    }

    /// <summary>
    /// Undefined on the stored side means the workflow is unknown and must not block the check.
    /// Otherwise any difference, including a null project type, counts as a mismatch.
    /// </summary>
    private static bool WorkFlowTypesDoNotMatch(WorkflowType workflowType, WorkflowType? type)
    {
        if (workflowType != WorkflowType.Undefined)
        {
            return workflowType != type;
        }

        return false;
    }

    /// <summary>
    /// First adds processing time and the applications-used text, then looks for superelement, VTS
    /// or spatial-convergence results. It returns true only when results exist and none are
    /// corrupt. It returns false both for corrupt results (state set to Faulted) and for missing
    /// results (state set to Completed unless already Faulted).
    /// </summary>
    private bool ForSuperelementRunsDoCheckIfResultFilesAreThereAndNotCorrupt(SesamWindExtensionSetUpWaveWindCombination combination,
        string folder, ref string textToDisplayForJob, string processingTimeText,
        SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData, SuperelementFormatType? formatType)
    {
        //Add content to text shown under project to user.

        textToDisplayForJob += processingTimeText;
        // This call may replace the accumulated text with a Faulted or Completed line built from
        // the applications-used data.
        textToDisplayForJob = GetTextToDisplayBasedOnApplicationsUsed(combination, applicationsUsedData, textToDisplayForJob);

        (bool exists, bool CorruptFilesExist, List<string> corruptFilesList) =
                            CheckSuperelementFolders(folder, StructureFile, formatType);

        if (exists)
        {
            if (CorruptFilesExist)
            {
                combination.AnalysisState = AnalysisState.Faulted;
                // Only the first corrupt file is named here, unlike the fixed and floating paths,
                // which also give the count.
                textToDisplayForJob += "Corrupt file(s) detected: " + corruptFilesList.FirstOrDefault()
                                         + ". If this is a cloud run, please try to re-download the file(s).";
                return false;
            }

            return true;
        }

        if (combination.AnalysisState != AnalysisState.Faulted)
        {
            combination.AnalysisState = AnalysisState.Completed;
        }

        // GetTypeOfConversion ends with a space, so a superelement run reads "No result file for
        // superelement ." and an ordinary run reads "No result file .".
        textToDisplayForJob += "No result file " + GetTypeOfConversion(applicationsUsedData) + ".";

        return false;
    }

    /// <summary>
    /// Gets text to show for special types of analyses (i.e. Superelement, VTS or Spatial convergence)
    /// </summary>
    /// <param name="applicationsUsedData"></param>
    /// <returns></returns>
    private static string GetTypeOfConversion(SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData)
    {
        // Superelement creation wins when both flags are set. The trailing space lets the result
        // go straight in front of "on" or "at", and the empty string leaves those texts unchanged.
        string type = string.Empty;

        if (applicationsUsedData?.AnalysisInformation?.MetaData != null)
        {
            if (applicationsUsedData.AnalysisInformation.MetaData.SuperElementCreation)
            {
                type = "for superelement ";
            }
            else if (applicationsUsedData.AnalysisInformation.MetaData.SpatialConvergence)
            {
                type = "for spatial convergence ";
            }
        }
        return type;
    }


    /// <summary>
    /// Despite the parameter name, callers pass the accumulated node text. The return value
    /// replaces that text: a failed application gives a Faulted line without the incoming text, and
    /// a finished analysis gives a Completed line with the incoming text appended. fullDateInfo
    /// chooses "on" with a full date or "at" with a shorter one.
    /// </summary>
    internal static string GetTextToDisplayBasedOnApplicationsUsed(SesamWindExtensionSetUpWaveWindCombination combination,
        SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData, string processingTimeText, bool fullDateInfo = true)
    {
        // For a faulted analysis, show the error type.
        SesamWindFatigueResultsApplication failedApplication = GetMessageFromFailedApplication(applicationsUsedData);

        if (failedApplication != null)
        {
            // The failure time is the application's end time when one is recorded, and its start
            // time otherwise.
            string endTime = TimeZone.GetLocalTimeAsString(
                                 TimeZone.GetLocalTime(
                                     !string.IsNullOrEmpty(failedApplication.EndTime)
                                         ? Operations.ExtractTimeFromString(
                                             failedApplication.EndDate, failedApplication.EndTime)
                                         : Operations.ExtractTimeFromString(
                                             failedApplication.StartDate, failedApplication.StartTime)), !fullDateInfo);

            // A failed application always faults the combination here, whatever state it had.
            combination.AnalysisState = AnalysisState.Faulted;

            string analysisType = applicationsUsedData?.AnalysisInformation?.MetaData != null
                                && (applicationsUsedData.AnalysisInformation.MetaData.SuperElementCreation
                                    || applicationsUsedData.AnalysisInformation.MetaData.SpatialConvergence)
                                    ? GetTypeOfConversion(applicationsUsedData)
                                    : string.Empty;

            if (fullDateInfo)
            {
                return $"Faulted {analysisType}on {endTime}. {failedApplication.Message} ";
            }
            return $"Faulted {analysisType}at {endTime}. {failedApplication.Message} ";
        }

        // Completed text is produced only for wave-wind, superelement or spatial-convergence
        // analyses. Any other metadata returns the incoming text unchanged.
        if (applicationsUsedData?.AnalysisInformation?.MetaData != null
            && (applicationsUsedData.AnalysisInformation.MetaData.WaveWindAnalysis
                || applicationsUsedData.AnalysisInformation.MetaData.SuperElementCreation
                || applicationsUsedData.AnalysisInformation.MetaData.SpatialConvergence))
        {
            DateTime lastDateTime = GetLastDateTime(applicationsUsedData);

            // No usable dates gives an empty string, which drops the incoming text as well.
            if (lastDateTime == default)
            {
                return string.Empty;
            }

            string lastDateString = TimeZone.GetLocalTimeAsString(lastDateTime, !fullDateInfo).ToString(CultureInfo.InvariantCulture);

            // This sets Completed unconditionally, so a combination marked Faulted earlier becomes
            // Completed when no failed application is listed.
            combination.AnalysisState = AnalysisState.Completed;

            if (fullDateInfo)
            {
                // Wave-wind runs get the plain "Completed" text. Superelement and
                // spatial-convergence runs get their type inserted, for example "Completed for
                // superelement on D. …".
                if (!applicationsUsedData.AnalysisInformation.MetaData.WaveWindAnalysis)
                {
                    return $"Completed {GetTypeOfConversion(applicationsUsedData)}on {lastDateString}. {processingTimeText}";
                }

                return $"Completed on {lastDateString}. {processingTimeText}";
            }

            if (!applicationsUsedData.AnalysisInformation.MetaData.WaveWindAnalysis)
            {
                return $"Completed {GetTypeOfConversion(applicationsUsedData)}at {lastDateString}. {processingTimeText}";
            }

            return $"Completed at {lastDateString}. {processingTimeText}";
        }

        return processingTimeText ?? "";
    }


    /// <summary>
    /// An application that carries a non-empty Message counts as failed, and the first such entry
    /// is the one reported.
    /// </summary>
    private static SesamWindFatigueResultsApplication GetMessageFromFailedApplication(SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData)
    {
        if (applicationsUsedData?.ApplicationsUsed == null || !applicationsUsedData.ApplicationsUsed.Any())
        {
            return null;
        }

        return applicationsUsedData.ApplicationsUsed.FirstOrDefault(a => !string.IsNullOrEmpty(a.Message));
    }

    /// <summary>
    /// Returns the latest start or end time among all applications, converted to local time. A null
    /// ApplicationsUsed gives DateTime.MinValue, and an empty date list gives default, which is the
    /// same value, so callers test both with one comparison.
    /// </summary>
    internal static DateTime GetLastDateTime(SesamWindFatigueResults.SesamWindFatigueResults results)
    {
        if (results?.ApplicationsUsed == null)
        {
            return DateTime.MinValue;
        }

        // Entries count only when both the date and the time part are present. A start without an
        // end still contributes its start time.
        List<DateTime> startDates = results.ApplicationsUsed
                                           .Where(e => e.StartDate != null && e.StartTime != null).ToList()
                                           .Select(a => Operations.ExtractTimeFromString(a.StartDate, a.StartTime))
                                           .ToList();

        List<DateTime> endDates = results.ApplicationsUsed
                                         .Where(e => e.EndDate != null && e.EndTime != null).ToList()
                                         .Select(a => Operations.ExtractTimeFromString(a.EndDate, a.EndTime))
                                         .ToList();

        List<DateTime> allDates = new List<DateTime>();
        allDates.AddRange(startDates);
        allDates.AddRange(endDates);

        if (!allDates.Any())
        {
            return default;
        }

        // Sorting ascending and taking the last element gives the maximum. For example, starts
        // 10:00 and 10:05 with end 11:30 give 11:30.
        return TimeZone.GetLocalTime(
            (from d in allDates orderby d select d).LastOrDefault());
    }

    internal static string GetLastDateTimeString(SesamWindFatigueResults.SesamWindFatigueResults applicationsUsedData)
    {
        DateTime lastDateTime = GetLastDateTime(applicationsUsedData);

        // Without any recorded date the current time is shown instead, so status texts always
        // carry a date.
        if (lastDateTime == DateTime.MinValue)
        {
            lastDateTime = DateTime.Now;
        }

        return TimeZone.GetLocalTimeAsString(lastDateTime, false);
    }

    /// <summary>
    /// Checks the result layouts that fit the format type, in order: Bladed/BHawC input, then
    /// VTS/FLEX5 input, then spatial convergence. The first layout found is returned with its
    /// corrupt-file result. A null format tries both the Bladed/BHawC and the VTS checks, and
    /// default(SuperelementFormatType) also gets the Bladed/BHawC check.
    /// </summary>
    private static (bool exists, bool CorruptFilesExist, List<string> CorruptFilesList) CheckSuperelementFolders(string folder, string structureFile, SuperelementFormatType? formatType)
    {
        // check if Bladed input exists
        if (formatType is null or SuperelementFormatType.Bladed or SuperelementFormatType.BHawC
            || formatType == default(SuperelementFormatType))
        {
            (bool existsBatDir, bool CorruptFilesExist, List<string> CorruptFilesList) = ContainsBHawCInput(folder);

            if (existsBatDir)
            {
                return (existsBatDir, CorruptFilesExist, CorruptFilesList);
            }
        }

        // check if VTS-input exists
        if (formatType is null or SuperelementFormatType.VTS_FLEX5)
        {
            (bool existsVts, bool corruptFilesExist, List<string> corruptFilesList) = ContainsVtsFlexInput(folder);

            // Reached only when the Bladed/BHawC check was skipped or found nothing.
            if (existsVts)
            {
                return (existsVts, corruptFilesExist, corruptFilesList);
            }
        }

        // check if spatial convergence exists
        if (formatType == SuperelementFormatType.SpatialConvergence && !string.IsNullOrEmpty(structureFile))
        {
            (bool existsSpatialConvergence, bool corruptFilesExist, List<string> corruptFilesList) = ContainsSpatialConvergenceResults(folder, structureFile);

            if (existsSpatialConvergence)
            {
                return (existsSpatialConvergence, corruptFilesExist, corruptFilesList);
            }
        }

        // Nothing found gives a null corrupt list. Callers read that list only when results exist.
        return (false, false, null);
    }
}
