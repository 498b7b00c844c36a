/*
 * Validates the input files needed by a floating wind analysis and collects their full paths into
 * a caller-owned list, both before a run starts and when the workspace is copied to the clipboard.
 * CheckFloatingOwtFiles drives the whole check in a fixed order. Its first helpers append problems
 * to one shared message string passed by ref; the later helpers return a flag and may stop the
 * sequence. Every step adds paths to requiredInputFiles, and the list is not de-duplicated. The
 * clipboard flag forces checks for tasks that are not selected and relaxes missing-file failures
 * so paths are still gathered, while showErrorMessageBox decides whether a failure shows a dialog
 * and blocks, or is only logged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindModel;

namespace SesamWindManager.Validation.Workspace;

public static class FloatingCheckAndUpdateInputFiles
{
    /// <summary>
    /// Caps how many names are handed to the message builders for missing results interface files
    /// and missing coupled-analysis folders.
    /// </summary>
    private const int MaxShownErrors = 20;
    /// <summary>
    /// The static field initializer runs inside this class's type initializer, so the declaring
    /// type of the current method is this class and the logger is named after it.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodInfo.GetCurrentMethod()?.DeclaringType);

    // Warnings in some special cases
    public static bool CheckFloatingSettings(SesamWindExtensionSetUpProjectSettings? projectSettings, SesamWindExtensionSetUpCleanUpSettings? cleanUpSettings, bool isDosMode, bool runInCloud, bool shallRunSestra, bool shallRunPostProcessing)
    {
        // Returns true with no question whenever any precondition fails: DOS mode, missing
        // settings, Sestra or post-processing not both requested, or displacements not saved to
        // file. The conflict can only arise when every one of these holds.
        if (isDosMode || cleanUpSettings is null || projectSettings is null || !shallRunSestra || !shallRunPostProcessing || !projectSettings.SaveDisplacementsToFile)
        {
            return true;
        }

        // Any exception is logged and swallowed, and control falls through to return true, so a
        // failure here never blocks the run.
        try
        {
            // A local cleanup conflict needs all of the following: a non-cloud run, automatic
            // cleanup switched on, and a selected "AnalysisResultFiles" entry. A missing entry
            // yields null, and null compared with true is false.
            bool cleanUpLocal = !runInCloud && cleanUpSettings.CleanupFoldersAutomatically &&
                cleanUpSettings.CleanUpFoldersLocal.FirstOrDefault(x => x.Name == "AnalysisResultFiles")?.Selected == true;

            // The cloud branch looks only at the selected "AnalysisResultFiles" entry of the cloud
            // list and ignores CleanupFoldersAutomatically.
            bool cleanUpCloud = runInCloud && cleanUpSettings.CleanUpFoldersCloud.FirstOrDefault(x => x.Name == "AnalysisResultFiles")?.Selected == true;

            if (cleanUpCloud || cleanUpLocal)
            {
                // The user's answer becomes the result, so accepting the warning lets the run
                // continue and declining stops it.
                return MessagePresenter.AskQuestion(MessageBuilder.InvalidCleanUpAndWriteResultsToFileSettings(), "Settings conflict");
            }
        }
        catch (Exception ex)
        {
            Log.Error("CheckFloatingSettings Exception: ", ex);
        }

        return true;
    }

    public static bool CheckFloatingOwtFiles(SesamWindExtensionSetUp model, string projectFolderPath, string projectFile, ValidationResult structureModelFileValidationResult, ValidationResult morisonModelFileValidationResult, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinations, bool shallRunSestra, bool shallRunPostProcessing, bool doQuasiStaticAnalysis, bool doDynamicAnalysis, string structureFile,
        List<string> requiredInputFiles, bool showErrorMessageBox = true, bool contextIsCopyWorkspaceToClipboard = false, bool shallRunInCloud = false)
    {
        // Collects the text from the five validators that take it by ref. An empty string after
        // them means none of them reported a problem.
        string message = string.Empty;
        // The combinations are materialized once, so each later check enumerates the same
        // snapshot.
        List<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinationsAsList = selectedWaveWindCombinations.ToList();

        // This step only adds paths and never writes to the message.
        WadamModelFileValidation(model, projectFolderPath, requiredInputFiles, contextIsCopyWorkspaceToClipboard);
        // The structure path produced here is the input for WasimStruTaskValidation, so this call
        // must come first. When the structure validation fails outside the clipboard context, the
        // path stays empty and the Stru check is skipped.
        CommonStructureFileValidation(model.ProjectSettings, projectFolderPath, structureModelFileValidationResult, requiredInputFiles, contextIsCopyWorkspaceToClipboard, out string wasimStructureFilePath, ref message);
        WasimSetupTaskValidation(model.ProjectSettings, projectFolderPath, model.General.ShallRunFloatingWasimSetup, requiredInputFiles, contextIsCopyWorkspaceToClipboard, ref message);
        WasimSolveTaskValidation(model, projectFolderPath, model.General.ShallRunFloatingWasimSolve, selectedWaveWindCombinationsAsList, requiredInputFiles, contextIsCopyWorkspaceToClipboard, ref message);
        WasimSolveAndStruTaskValidation(model.ProjectSettings, projectFolderPath, model.General.ShallRunFloatingWasimSolve, model.General.ShallRunFloatingWasimStru, morisonModelFileValidationResult, requiredInputFiles, contextIsCopyWorkspaceToClipboard, ref message);

        // A cancelled question in the Stru check ends the run at once, before the accumulated
        // message is shown.
        if (!WasimStruTaskValidation(model.General.ShallRunFloatingWasimStru, showErrorMessageBox, contextIsCopyWorkspaceToClipboard, wasimStructureFilePath, ref message))
        {
            return false;
        }

        // Without a dialog, the accumulated errors are only logged and validation goes on, so the
        // later checks can still add their paths.
        if (!string.IsNullOrEmpty(message))
        {
            Log.Error(message);
            if (showErrorMessageBox)
            {
                MessagePresenter.ShowMessage(message + Environment.NewLine + Environment.NewLine + "Analysis will not be started.", "File errors", false);
                return false;
            }
        }


        //Wasim cases when files are copied from clip board does not have these input files
        if (!WasimSolveTaskValidationWhenCopiedFromClipboard(model, projectFolderPath, requiredInputFiles, showErrorMessageBox, contextIsCopyWorkspaceToClipboard, selectedWaveWindCombinationsAsList))
        {
            return false;
        }


        // A failed Wasim file check blocks only in dialog mode. Otherwise it has already reported,
        // and the remaining checks still run.
        if (!CheckWasimFiles(projectFolderPath, model.General.ShallRunFloatingWasimSetup, model.General.ShallRunFloatingWasimSolve,
                model.General.ShallRunFloatingWasimSnapshots, model.General.ShallRunFloatingWasimStru, requiredInputFiles, contextIsCopyWorkspaceToClipboard, showErrorMessageBox))
        {
            if (showErrorMessageBox)
            {
                return false;
            }
        }

        //Sestra cases when files are copied from clip board does not have these input files
        if (!StructuralAnalysisTaskValidationWhenCopiedFromClipboard(projectFolderPath, shallRunSestra, doQuasiStaticAnalysis, doDynamicAnalysis, structureFile, requiredInputFiles, showErrorMessageBox, contextIsCopyWorkspaceToClipboard))
        {
            return false;
        }

        //Running response reconstruction (SesamCore) together with the coupled analysis is not supported
        //So there is no need to validate that case
        if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true)
        {
            // Only the post-processing-only path is validated here. The check is skipped when
            // response reconstruction is on.
            if (!StructuralAnalysisAndPostProcessingTasksWhenPostProcessingOnlyValidation(model.ProjectSettings, projectFolderPath, model.General.ShallRunFloatingWasimSetup,
                    model.General.ShallRunFloatingWasimSolve, model.General.ShallRunFloatingWasimSnapshots, model.General.ShallRunFloatingWasimStru, shallRunSestra,
                    requiredInputFiles, showErrorMessageBox, contextIsCopyWorkspaceToClipboard, selectedWaveWindCombinationsAsList))
            {
                return false;
            }
        }

        // Setup file paths are added unconditionally before the post-processing checks, whatever
        // their outcome.
        SesamWindManager.Helpers.CopyWorkspaceFilesToClipboard.AddPathsToSetupFiles(projectFolderPath, projectFile, model.ProjectSettings, requiredInputFiles);

        // shallRunSestra does not have any effect on the decision
        if (!PostProcessingTaskValidationWhenCopiedFromClipboard(model, projectFolderPath, shallRunPostProcessing, requiredInputFiles, showErrorMessageBox, contextIsCopyWorkspaceToClipboard))
        {
            return false;
        }

        // The last check's result is the overall result once every earlier step has passed.
        return PostProcessingWithoutSestraValidation(model.ProjectSettings, projectFolderPath, shallRunSestra, shallRunPostProcessing, requiredInputFiles, showErrorMessageBox, contextIsCopyWorkspaceToClipboard, shallRunInCloud, selectedWaveWindCombinationsAsList);
    }

    private static bool StructuralAnalysisAndPostProcessingTasksWhenPostProcessingOnlyValidation(SesamWindExtensionSetUpProjectSettings projectSettings, string projectFolderPath,
        bool shallRunFloatingWasimSetup, bool shallRunFloatingWasimSolve, bool shallRunFloatingWasimSnapshots, bool shallRunFloatingWasimStru,
        bool shallRunSestra, List<string> requiredInputFiles, bool showErrorMessageBox, bool contextIsCopyWorkspaceToClipboard, List<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinationsAsList)
    {
        // The load-file check applies only when Sestra runs on existing coupled results, that is,
        // when no Wasim task is scheduled to produce them.
        if (!shallRunSestra ||
            shallRunFloatingWasimSetup || shallRunFloatingWasimSolve || shallRunFloatingWasimSnapshots || shallRunFloatingWasimStru)
        {
            // Sestra is not run, or wasim tasks will be executed, so this validation is not needed
            return true;
        }

        // The OR with !showErrorMessageBox makes a failed load-file check block only when dialogs
        // are shown. Without dialogs the check still runs for its reporting and for the paths it
        // adds.
        return CheckSesamCoreLoadFilesReferences(projectFolderPath, projectSettings?.StructureFile, requiredInputFiles, selectedWaveWindCombinationsAsList, contextIsCopyWorkspaceToClipboard, showErrorMessageBox) || !showErrorMessageBox;
    }

    private static bool PostProcessingWithoutSestraValidation(SesamWindExtensionSetUpProjectSettings projectSettings, string projectFolderPath, bool shallRunSestra, bool shallRunPostProcessing,
        List<string> requiredInputFiles, bool showErrorMessageBox, bool contextIsCopyWorkspaceToClipboard, bool shallRunInCloud, List<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinationsAsList)
    {
        // Only a local run that post-processes without Sestra checks the results interface files.
        // Cloud runs, runs without post-processing and runs with Sestra pass straight through.
        if ((shallRunInCloud || !shallRunPostProcessing) || shallRunSestra) // do not validate if only sestra is requested
        {
            return true;
        }

        (bool interfaceFilesOk, string missingSimaOrBladedFiles) = CheckResultsInterfaceFiles(projectFolderPath, projectSettings?.StructureFile, requiredInputFiles, selectedWaveWindCombinationsAsList, contextIsCopyWorkspaceToClipboard);

        // The interface check has already added the paths of the files that exist, so they are
        // collected even when this branch is not taken.
        if (interfaceFilesOk)
        {
            return true;
        }

        Log.Error(missingSimaOrBladedFiles);
        // Without a dialog, missing interface files are logged but do not stop the run.
        if (!showErrorMessageBox)
        {
            return true;
        }

        MessagePresenter.ShowMessage(missingSimaOrBladedFiles, "Files missing", false);

        return false;
    }

    internal static bool PostProcessingTaskValidationWhenCopiedFromClipboard(SesamWindExtensionSetUp model, string projectFolderPath, bool shallRunPostProcessing, List<string> requiredInputFiles, bool showErrorMessageBox, bool contextIsCopyWorkspaceToClipboard)
    {
        // The check is skipped only when all three hold: no clipboard copy, no post-processing and
        // no response reconstruction. A null General section counts as no response reconstruction.
        bool noCopyToClipboardContext = !contextIsCopyWorkspaceToClipboard && !shallRunPostProcessing && !(model.General?.ShallRunResponseReconstruction ?? false);
        if (noCopyToClipboardContext)
        {
            return true;
        }

        // As elsewhere, a failure blocks only in dialog mode. Without a dialog the result is true
        // after logging.
        return CheckSesamCoreGlobalFilesReferences(projectFolderPath, model.ProjectSettings, requiredInputFiles, showErrorMessageBox, contextIsCopyWorkspaceToClipboard) ||
            !showErrorMessageBox;
    }

    private static bool StructuralAnalysisTaskValidationWhenCopiedFromClipboard(string projectFolderPath, bool shallRunSestra, bool doQuasiStaticAnalysis, bool doDynamicAnalysis, string structureFile, List<string> requiredInputFiles, bool showErrorMessageBox, bool contextIsCopyWorkspaceToClipboard)
    {
        // The Sestra files are checked when Sestra runs or when the workspace is being copied.
        if (!contextIsCopyWorkspaceToClipboard && !shallRunSestra)
        {
            return true;
        }

        // Without a dialog, a failed check is logged inside CheckSestraFiles and execution falls
        // through, so the Sestra-related paths are still added.
        if (!CheckSestraFiles(doQuasiStaticAnalysis, doDynamicAnalysis, structureFile, projectFolderPath, showErrorMessageBox))
        {
            if (showErrorMessageBox)
            {
                return false;
            }
        }

        // Add the input files
        SesamWindManager.Helpers.CopyWorkspaceFilesToClipboard.AddPathsToSestraRelatedFiles(projectFolderPath, requiredInputFiles);

        return true;
    }

    private static bool WasimSolveTaskValidationWhenCopiedFromClipboard(SesamWindExtensionSetUp model, string projectFolderPath, List<string> requiredInputFiles, bool showErrorMessageBox, bool contextIsCopyWorkspaceToClipboard, IReadOnlyCollection<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinationsAsList)
    {
        // This runs for a Wasim solve, for response reconstruction, or for a clipboard copy.
        if (!contextIsCopyWorkspaceToClipboard && !model.General.ShallRunFloatingWasimSolve && !model.General.ShallRunResponseReconstruction)
        {
            return true;
        }

        // With no selected combinations there are no coupled output folders to check.
        if (!selectedWaveWindCombinationsAsList.Any())
        {
            return true;
        }

        // Only Sima and Bladed coupled analyses have output folders to verify. A null
        // ProjectSettings also ends here, which lets the callee dereference ProjectSettings
        // safely.
        if (model.ProjectSettings?.CoupledAnalysisType != CoupledAnalysisType.Sima && model.ProjectSettings?.CoupledAnalysisType != CoupledAnalysisType.Bladed)
        {
            return true;
        }

        // "_Input" is the relative folder prefix handed to the folder-existence check. Failure
        // blocks only when dialogs are shown.
        return CheckSimaOrBladedFoldersAndFilesReferences(model, projectFolderPath, "_Input", requiredInputFiles, selectedWaveWindCombinationsAsList, contextIsCopyWorkspaceToClipboard, showErrorMessageBox) || !showErrorMessageBox;
    }

    private static bool WasimStruTaskValidation(bool shallRunFloatingWasimStru, bool showErrorMessageBox, bool contextIsCopyWorkspaceToClipboard, string wasimStructureFilePath, ref string message)
    {
        if (!contextIsCopyWorkspaceToClipboard && !shallRunFloatingWasimStru)
        {
            return true;
        }

        // An empty path means the structure validation failed or the settings were null, and that
        // case has already been reported or skipped.
        if (string.IsNullOrWhiteSpace(wasimStructureFilePath))
        {
            return true;
        }

        (bool femBackupFileExist, bool validWasimInputFile, string wasimMessage) = MELVENIX.Sesam.Wind.InputCreator.WasimInputFile.CheckFemFileForWasimStru(wasimStructureFilePath);

        // When the FEM backup file is absent, the Stru check has nothing further to say and the
        // run continues.
        if (!femBackupFileExist)
        {
            return true;
        }

        // When the check reports a valid Wasim input file, its message joins the shared message
        // and is handled with the other accumulated errors. Otherwise the user is asked directly.
        if (validWasimInputFile)
        {
            message += wasimMessage;
        }
        else
        {
            // Without a dialog this outcome is neither logged nor added to the message, and the
            // run continues.
            if (!showErrorMessageBox)
            {
                return true;
            }

            // Cancel returns false, and CheckFloatingOwtFiles then stops before showing the
            // accumulated message.
            if (!MessagePresenter.AskQuestion(wasimMessage + Environment.NewLine + Environment.NewLine + "Selecting 'Cancel' will not start the analysis.", "File errors"))
            {
                return false;
            }
        }

        return true;
    }

    private static void WasimSolveAndStruTaskValidation(SesamWindExtensionSetUpProjectSettings? projectSettings, string projectFolderPath, bool shallRunFloatingWasimSolve, bool shallRunFloatingWasimStru, ValidationResult morisonModelFileValidationResult, List<string> requiredInputFiles, bool contextIsCopyWorkspaceToClipboard, ref string message)
    {
        // This applies when a Wasim solve or Stru task runs, or when the workspace is being
        // copied.
        if (!contextIsCopyWorkspaceToClipboard && !shallRunFloatingWasimSolve && !shallRunFloatingWasimStru)
        {
            return;
        }

        // Nothing is added when the Morison model is not a separate file.
        if (projectSettings?.SeparateMorisonModelFile == true)
        {
            // In the clipboard context the validation result is ignored and only the file name is
            // needed to add the path.
            if (contextIsCopyWorkspaceToClipboard || morisonModelFileValidationResult.IsValid)
            {
                string morisonModelFile = projectSettings.MorisonModelFile;

                // An empty Morison file name adds no path and no message.
                if (string.IsNullOrEmpty(morisonModelFile))
                {
                    return;
                }

                string morisonModelFilePath = Path.Combine(projectFolderPath, morisonModelFile);

                requiredInputFiles.Add(morisonModelFilePath);
            }
            else
            {
                // Outside the clipboard context an invalid Morison file contributes its detailed
                // message, and no path is added.
                message += morisonModelFileValidationResult.DetailedMessage + Environment.NewLine;
            }
        }
    }

    internal static void WasimSolveTaskValidation(SesamWindExtensionSetUp model, string projectFolderPath, bool shallRunFloatingWasimSolve, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinations, List<string> requiredInputFiles, bool contextIsCopyWorkspaceToClipboard, ref string message)
    {
        if (!contextIsCopyWorkspaceToClipboard && !shallRunFloatingWasimSolve)
        {
            return;
        }

        // Response reconstruction without Morison loads needs neither the water depth check nor
        // the mass file, so nothing is validated or collected.
        if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true &&
            model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads != true)
        {
            return;
        }

        // Counts the combinations whose total water depth is not positive.
        int numberOfWaterDepthErrors = 0;

        foreach (var wwc in selectedWaveWindCombinations)
        {
            // Despite its name, this holds the total depth. For example, Depth 30 with
            // WaterDepthDifference -5 gives 25, which passes, while -30 gives 0, which fails.
            double waterDepthDifference = model.ProjectSettings.Depth + wwc.WaterDepthDifference;

            // A total within 1e-13 of zero counts as zero and is reported, as is any negative
            // total.
            if (!MELVENIX.Sesam.Results.Floating.Helpers.MathHelper.IsZero(waterDepthDifference, 1e-13) && waterDepthDifference >= 0)
            {
                continue;
            }

            // The post-increment compares the count before this error. The first ten errors are
            // written in full, and the next one appends the truncation note and returns, which
            // skips the mass file check and its path.
            if (numberOfWaterDepthErrors++ >= 10)
            {
                message += $"...{Environment.NewLine}Only reporting the first {numberOfWaterDepthErrors} water depth errors.{Environment.NewLine}";
                return;
            }

            message += $"Water depth for '{wwc.Name}' is ({model.ProjectSettings.Depth} + {wwc.WaterDepthDifference} = {waterDepthDifference}), but must be greater than zero.{Environment.NewLine}";
        }

        if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true &&
            model.ProjectSettings?.ResponseReconstruction?.IncludeMorisonLoads != true)
        {
            return; // response reconstruction without Morison loads does not need the mass input file
        }

        // An undefined mass file is reported and no path is added, because none can be formed.
        if (string.IsNullOrEmpty(model.ProjectSettings?.WasimMassInputFile))
        {
            message += "Mass input file is not defined." + Environment.NewLine;

            return;
        }

        string massInputFilePath = Path.Combine(projectFolderPath, model.ProjectSettings.WasimMassInputFile);

        // A missing mass file is reported, but its path is still added below so the collected list
        // names it.
        if (!File.Exists(massInputFilePath))
        {
            message += $"Mass input file ({model.ProjectSettings.WasimMassInputFile}) does not exist.{Environment.NewLine}";
        }

        requiredInputFiles.Add(massInputFilePath);
    }

    private static void WasimSetupTaskValidation(SesamWindExtensionSetUpProjectSettings? projectSettings, string projectFolderPath, bool shallRunFloatingWasimSetup, List<string> requiredInputFiles, bool contextIsCopyWorkspaceToClipboard, ref string message)
    {
        // The .ssg file is needed for a Wasim setup, or when the workspace is being copied.
        if (!contextIsCopyWorkspaceToClipboard && !shallRunFloatingWasimSetup)
        {
            return;
        }

        // An undefined .ssg file is reported and no path is added.
        if (string.IsNullOrEmpty ( projectSettings?.WasimSsgFile) )
        {
            message += "Wet part of panel model .ssg file is not defined." + Environment.NewLine;
            return;
        }

        string wasimSsgFilePath = Path.Combine(projectFolderPath, projectSettings.WasimSsgFile);
        string name = "Wet part of panel model .ssg file";

        if (!File.Exists(wasimSsgFilePath))
        {
            message += $"{name} ({projectSettings.WasimSsgFile}) does not exist.{Environment.NewLine}";
        }

        requiredInputFiles.Add(wasimSsgFilePath); //exists or not.
    }

    private static void CommonStructureFileValidation(SesamWindExtensionSetUpProjectSettings? projectSettings, string projectFolderPath, ValidationResult structureModelFileValidationResult, List<string> requiredInputFiles, bool contextIsCopyWorkspaceToClipboard, out string wasimStructureFilePath, ref string message)
    {
        // The out parameter is assigned first, so every return leaves it set, and set to empty
        // unless the final step is reached.
        wasimStructureFilePath = string.Empty;
        // Null settings give no message and no path, which also makes the later Stru check skip.
        if (projectSettings is null)
        {
            return;
        }

        // Outside the clipboard context an invalid structure file is reported instead of
        // collected. In the clipboard context the validation result is ignored.
        if (!contextIsCopyWorkspaceToClipboard && !structureModelFileValidationResult.IsValid)
        {
            message += structureModelFileValidationResult.DetailedMessage + Environment.NewLine;
            return;
        }

        string structureModelFile = projectSettings.StructureFile;
        wasimStructureFilePath = Path.Combine(projectFolderPath, structureModelFile);

        requiredInputFiles.Add(wasimStructureFilePath);
    }

    private static void WadamModelFileValidation(SesamWindExtensionSetUp model, string projectPath, List<string> requiredInputFiles, bool contextIsCopyWorkspaceToClipboard)
    {
        // Precompute input is only collected for response reconstruction analyses.
        if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction != true)
        {
            return;
        }

        // The folder's files are gathered only when copying the workspace and are never validated
        // for a run.
        if (!contextIsCopyWorkspaceToClipboard)
        {
            return;
        }

        if (string.IsNullOrEmpty(model.ProjectSettings?.ResponseReconstruction?.PrecomputeInputFolderPath))
        {
            return;
        }

        string precomputeInputFolderPath = Path.Combine(projectPath, model.ProjectSettings.ResponseReconstruction.PrecomputeInputFolderPath);

        // A missing precompute folder is skipped silently and adds no error.
        if (!Directory.Exists(precomputeInputFolderPath))
        {
            return;
        }

        // Directory.GetFiles without a search option lists only the folder's top level, so
        // subfolders are not copied.
        string[] precomputeInputFiles = Directory.GetFiles(precomputeInputFolderPath);
        requiredInputFiles.AddRange(precomputeInputFiles);
    }

    private static bool CheckWasimFiles(string projectFolderPath, bool shallRunFloatingWasimSetup, bool shallRunFloatingWasimSolve,
        bool shallRunFloatingWasimSnapshots, bool shallRunFloatingWasimStru, List<string> requiredInputFiles, bool contextIsCopyWorkspaceToClipboard, bool showErrorMessageBox = true)
    {
        // The caller's name is looked up from the stack only when info logging is on, so the cost
        // of the stack frame is avoided otherwise.
        if (Log.IsInfoEnabled)
        {
            Log.Info($"{nameof(CheckWasimFiles)}{Environment.NewLine}>> coming from {new StackFrame(1).GetMethod()?.Name}{Environment.NewLine}   {nameof(showErrorMessageBox)}:       {showErrorMessageBox}{Environment.NewLine}                    {projectFolderPath}");
        }

        // CheckFiles receives requiredInputFiles and the clipboard flag, so any path collection
        // for the Wasim inputs happens inside that call.
        if (MELVENIX.Sesam.Wind.InputCreator.WasimInputFile.CheckFiles(projectFolderPath, shallRunFloatingWasimSetup, shallRunFloatingWasimSolve,
                                                                  shallRunFloatingWasimSnapshots, shallRunFloatingWasimStru, requiredInputFiles, out List<string> missingWasimInputsForProcessName, contextIsCopyWorkspaceToClipboard))
        {
            return true;
        }

        string warningMessage = MessageBuilder.MissingWasimFilesMsg(missingWasimInputsForProcessName);
        Log.Error(warningMessage);
        // The message is passed with the negated dialog flag as its third argument. The method
        // returns false either way, and the caller decides whether that blocks.
        MessagePresenter.ShowMessage(warningMessage, "Error(s) related to Wasim file(s)", !showErrorMessageBox);

        return false;
    }

    private static bool CheckSestraFiles(bool quasiStaticAnalysisEnable, bool dynamicAnalysisEnable, string structureFile, string projectFolderPath, bool showErrorMessageBox = true)
    {
        // The third argument passed to the validator is fixed to false.
        if (MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile.SestraInputFileValidator.IsInputFileOk(quasiStaticAnalysisEnable, dynamicAnalysisEnable, false, structureFile, projectFolderPath, out var validationResultMessage))
        {
            return true;
        }

        // The Sestra input file name is derived from the analysis switches with no superelement
        // format.
        string fileName = MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile.SestraInputFile.GetSestraInputFileName(SuperelementFormatType.None, quasiStaticAnalysisEnable, dynamicAnalysisEnable);
        InputFileCheckData inputFileCheckData = new() { SestraFileIsOk = false, Msg = validationResultMessage };
        string dontUpdateMessage = string.Empty;

        // The negated dialog flag selects the message variant, and dontUpdateMessage is passed by
        // ref and not used afterwards.
        string errorWarningMessage = MessageBuilder.PrepareMessage(!showErrorMessageBox, ref dontUpdateMessage, fileName, string.Empty, inputFileCheckData);

        // Return here as user has sent a ClipBoardRequest or ScheduledTask, and we don't want to update files.
        if (!showErrorMessageBox)
        {
            Log.Error(errorWarningMessage);
            return false;
        }

        // The explanation appended to the message tells the user what Cancel does.
        string message = MessageBuilder.UpdateMessageWithExplanation(false, "Selecting 'Cancel' will abort the run without updating the file(s).", errorWarningMessage, inputFileCheckData);

        // The files are updated and true is returned only when the user accepts and the check data
        // reports that all files exist with valid names. Any other combination returns false.
        if (MessagePresenter.AskQuestion(message, "File errors") && inputFileCheckData.AllFilesExistWithValidNames)
        {
            InputFilesUpdater.UpdateInputFiles(wajacFilesOnly: false, projectFolderPath, fileName, combinations: null, inputFileCheckData);
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// If one needs to run response reconstruction and postprocessing as :
    /// <list type="dash">
    /// <item />
    /// Response Reconstruction -> Sesam Global Settings file .json -> ((HotSpot |Screen) File + JNL files).
    /// <item />
    /// PostProcessing -> SifSpreadSheet.
    /// </list>
    /// This function validates the input files presence for global settings files. This function validation is done :
    /// <list type="number">
    /// <item />
    /// if Copy workspace to clipboard is invoked.
    /// <item />
    /// Or, when Response Reconstruction and/or cloud based analysis of PostProcessing is requested.
    /// </list>
    /// </summary>
    /// <param name="inputFilesDirectory">    Absolute path to check for input file references for these global settings files.</param>
    /// <param name="projectSettings">        Project setup information.</param>
    /// <param name="requiredInputFiles">     Outputs validated files path to this list.</param>
    /// <param name="showErrorMessageDialog"></param>
    /// <param name="contextIsCopyWorkspaceToClipboard"></param>
    /// <returns>True if all these files exists In the input File Directory. Otherwise false.</returns>
    public static bool CheckSesamCoreGlobalFilesReferences(string inputFilesDirectory, SesamWindExtensionSetUpProjectSettings projectSettings, List<string> requiredInputFiles, bool showErrorMessageDialog = true, bool contextIsCopyWorkspaceToClipboard = false)
    {
        // With neither SesamCore check selected, the method always returns false. The dialog flag
        // is only passed negated to the message call.
        if (!projectSettings.SesamCoreRunScreeningCheck && !projectSettings.SesamCoreRunHotSpotCheck)
        {
            MessagePresenter.ShowMessage("Select the SesamCore Screening Check or Hot Spot Check option from the Global Settings tab.", "Selection errors", !showErrorMessageDialog);
            Log.Error("Select the SesamCore Screening Check or Hot Spot Check option from the Global Settings tab.");

            return false;
        }

        //Output for errors/missing files
        string notDefinedErrorMessage = string.Empty;
        string missingFilesErrorMessage = string.Empty;
        StringBuilder otherValidationBuilder = new();

        StringBuilder errorWarningBuilder = new();

        // Response reconstruction forces both the screening and the hot spot files to be
        // collected, but only in the clipboard context.
        bool responseReconstruction = contextIsCopyWorkspaceToClipboard && projectSettings.AnalysisMethod?.ResponseReconstruction == true;

        if (projectSettings.SesamCoreRunScreeningCheck || responseReconstruction)
        {
            // The helpers return the extended not-defined text, extend the missing-files text by
            // ref, and append invalid-content errors to the shared builder.
            notDefinedErrorMessage = CheckSesamCoreGlobalFilesReferencesForScreening(inputFilesDirectory, projectSettings, requiredInputFiles, notDefinedErrorMessage, otherValidationBuilder, ref missingFilesErrorMessage);
        }

        if (projectSettings.SesamCoreRunHotSpotCheck || responseReconstruction)
        {
            notDefinedErrorMessage = CheckSesamCoreGlobalFilesReferencesForHotspot(inputFilesDirectory, projectSettings, requiredInputFiles, notDefinedErrorMessage, otherValidationBuilder, ref missingFilesErrorMessage);
        }

        string otherValidSesamCoreFilesMsg = otherValidationBuilder.ToString();

        // The sections are added in a fixed order: missing, then not defined, then invalid.
        if (!string.IsNullOrEmpty(missingFilesErrorMessage))
        {
            errorWarningBuilder.AppendLine(PrepareInfoMessage(missingFilesErrorMessage, "missing"));
        }

        if (!string.IsNullOrEmpty(notDefinedErrorMessage))
        {
            errorWarningBuilder.AppendLine(PrepareInfoMessage(notDefinedErrorMessage, "not defined"));
        }

        if (!string.IsNullOrEmpty(otherValidSesamCoreFilesMsg))
        {
            errorWarningBuilder.AppendLine(PrepareInfoMessage(otherValidSesamCoreFilesMsg, "invalid"));
        }

        string errorWarning = errorWarningBuilder.ToString();

        if (!string.IsNullOrEmpty(errorWarning))
        {
            Log.Error(errorWarning);
            if (showErrorMessageDialog)
            {
                MessagePresenter.ShowMessage(errorWarning, "File errors", false);
            }
        }

        // True exactly when none of the three sections produced text.
        return string.IsNullOrEmpty(errorWarning);

        string PrepareInfoMessage(string message, string fileState)
        {
            // The plural wording is used when the text contains at least one '\n'. For example,
            // "a\nb" has one newline, 1 + 1 = 2 > 1, so the header says "files are".
            bool isPlural = message.Count(c => c.Equals('\n')) + 1 > 1;
            // Determine if the message is plural based on the count of new lines
            return $"The following Sesam Core {(isPlural ? "files are" : "file is")} {fileState}: {Environment.NewLine}{message}{Environment.NewLine}";
        }
    }

    private static string CheckSesamCoreGlobalFilesReferencesForHotspot(string inputFilesDirectory, SesamWindExtensionSetUpProjectSettings projectSettings,
        List<string> requiredInputFiles, string notDefinedErrorMessage, StringBuilder otherValidationBuilder, ref string missingFilesErrorMessage)
    {
        // The model file is checked only when a name is set. An empty name is reported as not
        // defined, and its combined path is the folder itself, which File.Exists rejects, so the
        // JSON check lets it pass.
        if (projectSettings.SesamCoreHotSpotModelFile != null)
        {
            string hotspotModelFile = projectSettings.SesamCoreHotSpotModelFile;
            string hotspotModelFilePath = System.IO.Path.Combine(inputFilesDirectory, hotspotModelFile);
            requiredInputFiles.Add(hotspotModelFilePath);

            notDefinedErrorMessage += ValidateForNoDefined(hotspotModelFile, "- Hot Spot Model");
            missingFilesErrorMessage += ValidateForMissingFile(hotspotModelFile, hotspotModelFilePath, "- Hot Spot Model");

            (bool isHotspotSesamCoreJsonValidationValid, string hotspotSesamCoreJsonValidationErrorMessage) = ValidateSesamCoreJsonFiles(hotspotModelFilePath);
            // FormatInvalidInputFile returns empty for valid content, and AppendError drops empty
            // text, so only invalid files add a line.
            AppendError(otherValidationBuilder, FormatInvalidInputFile(hotspotModelFile, (isHotspotSesamCoreJsonValidationValid, hotspotSesamCoreJsonValidationErrorMessage)));
        }
        else
        {
            AppendError(otherValidationBuilder, "The hot spot model files is not defined.");
        }

        // Add Hotspot Jnl file path and name to the list
        string hotspotFilePath = System.IO.Path.Combine(inputFilesDirectory, "SesamCore_hotspot.jnl");
        requiredInputFiles.Add(hotspotFilePath);
        notDefinedErrorMessage += ValidateForNoDefined("SesamCore_hotspot.jnl", "- Hot Spot JNL");
        missingFilesErrorMessage += ValidateForMissingFile("SesamCore_hotspot.jnl", hotspotFilePath, "- Hot Spot JNL");
        return notDefinedErrorMessage;
    }

    /// <summary>
    /// Mirrors the hot spot helper for the screening model file and the fixed screening JNL.
    /// </summary>
    private static string CheckSesamCoreGlobalFilesReferencesForScreening(string inputFilesDirectory, SesamWindExtensionSetUpProjectSettings projectSettings,
        List<string> requiredInputFiles, string notDefinedErrorMessage, StringBuilder otherValidationBuilder, ref string missingFilesErrorMessage)
    {
        if (projectSettings.SesamCoreScreeningModelFile != null)
        {
            string screeningModelFile = projectSettings.SesamCoreScreeningModelFile;
            string screeningModelFilePath = System.IO.Path.Combine(inputFilesDirectory, screeningModelFile);
            requiredInputFiles.Add(screeningModelFilePath);

            notDefinedErrorMessage += ValidateForNoDefined(screeningModelFile, "- Screening Model");
            missingFilesErrorMessage += ValidateForMissingFile(screeningModelFile, screeningModelFilePath, "- Screening Model");

            (bool isScreenSesamCoreJsonValidationValid, string screenSesamCoreJsonValidationErrorMessage) = ValidateSesamCoreJsonFiles(screeningModelFilePath);
            AppendError(otherValidationBuilder, FormatInvalidInputFile(screeningModelFile, (isScreenSesamCoreJsonValidationValid, screenSesamCoreJsonValidationErrorMessage)));
        }
        else
        {
            AppendError(otherValidationBuilder, "The screening model files is not defined.");
        }

        //Add screening jnl file path and name
        string screeningFilePath = System.IO.Path.Combine(inputFilesDirectory, "SesamCore_screening.jnl");
        requiredInputFiles.Add(screeningFilePath);
        notDefinedErrorMessage += ValidateForNoDefined("SesamCore_screening.jnl", "- Screening JNL");
        missingFilesErrorMessage += ValidateForMissingFile("SesamCore_screening.jnl", screeningFilePath, "- Screening JNL");
        return notDefinedErrorMessage;
    }

    /// <summary>
    /// Turns a failed validation into "file: reason" and a passed one into an empty string.
    /// </summary>
    private static string FormatInvalidInputFile(string fileName, (bool result, string message) validationResult)
    {
        if (validationResult.result)
        {
            return string.Empty;
        }

        return fileName + ": " + validationResult.message;
    }

    private static void AppendError(StringBuilder builder, string errorMessage)
    {
        // Skips whitespace-only text so the builder holds one line per real error.
        if (!string.IsNullOrWhiteSpace(errorMessage))
        {
            builder.AppendLine(errorMessage);
        }
    }

    private static string ValidateForMissingFile(string? fileName, string filePath, string headerName)
    {
        // An undefined name is left to ValidateForNoDefined, so a file is never reported as both
        // missing and not defined.
        if (string.IsNullOrEmpty(fileName) || File.Exists(filePath))
        {
            return string.Empty;
        }

        return $"{Environment.NewLine}  {headerName}:  {fileName}"; // starts with a new line as other messages are concatenated
    }

    private static string ValidateForNoDefined(string? fileName, string headerName)
    {
        // Yields an indented header line only for a null or empty name.
        if (!string.IsNullOrEmpty(fileName))
        {
            return string.Empty;
        }

        return Environment.NewLine + "  " + headerName; // starts with a new line as other messages are concatenated
    }

    /// <summary>
    /// It checks for the availability of "Results Interface Files" in case of PostProcessing only.
    /// Response Reconstruction has Loads files validation and also,
    /// file validation for post processing as per requirement. Separately checking functions are maintained.
    /// </summary>
    /// <param name="projectFolderPath">Present project folder path.</param>
    /// <param name="structureFile">Structure file path present in the Project setting.</param>
    /// <param name="requiredInputFiles">Stores all the required input files path.</param>
    /// <param name="selectedWaveWindCombinations">All the steps where post processing is required to run.</param>
    /// <param name="contextIsCopyWorkspaceToClipboard">Whether the validation is called from copy workspace to clipboard.</param>
    /// <returns>If results are interface are missing, error Message will return.</returns>
    internal static (bool result, string errorMessage) CheckResultsInterfaceFiles(string projectFolderPath, string structureFile, List<string> requiredInputFiles,
        IEnumerable<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinations, bool contextIsCopyWorkspaceToClipboard = false)
    {
        // One interface file name is derived from the structure file and looked for in each
        // combination's default folder.
        string resultsInterfaceFile = MELVENIX.Sesam.Wind.Helpers.File.FileNames.GetResultsInterfaceFile(structureFile);

        var resultsInterfaceFilesInfo = selectedWaveWindCombinations.Select(wwc =>
        {
            string resultsInterfaceWaveWindFolderPath = Path.Combine(MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GenerateDefaultPathForWaveWindCombination(projectFolderPath, wwc), resultsInterfaceFile);
            bool resultsInterfaceFileExist = File.Exists(resultsInterfaceWaveWindFolderPath);
            return (resultsInterfaceWaveWindFolderPath, resultsInterfaceFileExist, wwc);
        }).ToList();

        // Only the interface files that exist are added to the required list.
        requiredInputFiles.AddRange(resultsInterfaceFilesInfo.Where(x => x.resultsInterfaceFileExist).Select(x => x.resultsInterfaceWaveWindFolderPath));

        // In the clipboard context the result is always success. Missing files only matter for a
        // run.
        if (resultsInterfaceFilesInfo.All(x => x.resultsInterfaceFileExist) || contextIsCopyWorkspaceToClipboard)
        {
            return (true, string.Empty);
        }

        // Lists at most MaxShownErrors combination names, and passes the value 5 as a further
        // argument to the message builder.
        string message = MessageBuilder.MissingResultsInterfaceFilesMsg(resultsInterfaceFilesInfo.Where(x => !x.resultsInterfaceFileExist).Take(MaxShownErrors).ToList().ConvertAll(x => x.wwc.Name), 5);

        return (false, message);
    }

    /// <summary>
    /// This function checks for the presence of SimaLoadFiles:
    /// <list type="dash">
    /// <item />
    /// If Response Reconstruction is requested, at least one load file needed. If multiple Load files are present in the Sima
    /// folder, then the Include Mooring Lines should be set to true.
    /// <item />
    /// Otherwise, only TimeDomainsimFile will be checked forSesamCore Analysis.
    /// </list>
    /// </summary>
    /// <param name="showErrorMessageDialog"></param>
    /// Checks list for these load files in case of response reconstruction and old file reference otherwise.
    /// <param name="projectFolderPath">Present project folder path.</param>
    /// <param name="structureFile">Structure file path present in the Project setting.</param>
    /// <param name="requiredInputFiles">Stores all the required input files path.</param>
    /// <param name="selectedWaveWindCombinations">All the steps where post processing is required to run.</param>
    /// <param name="contextIsCopyWorkspaceToClipboard">Whether the validation is called from copy workspace to clipboard.</param>
    /// <returns>It returns true, if required files are present.</returns>
    internal static bool CheckSesamCoreLoadFilesReferences(string projectFolderPath, string? structureFile, List<string> requiredInputFiles, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinations, bool contextIsCopyWorkspaceToClipboard = false, bool showErrorMessageDialog = true)
    {
        // structureFile must not be null here, because Path.Combine throws on a null argument.
        int femSuperElementNumber = MELVENIX.Sesam.Wind.Helpers.File.FileNames.GetSuperelementNumberFromStructureFileName(structureFile);
        string structureFilePath = Path.Combine(projectFolderPath, structureFile);

        var loadFileAndWwcInfo = selectedWaveWindCombinations.Select(wwc =>
        {
            string timeDomainFolderPath = MELVENIX.Sesam.Wind.Helpers.File.FileUtils.GenerateDefaultPathForWaveWindCombination(projectFolderPath, wwc);

            // FindWaveLoadsFile returns the found load file name, or an empty string, in the
            // combination's folder.
            string simaLoadFileName = MELVENIX.Sesam.Wind.Helpers.File.FileNames.FindWaveLoadsFile(structureFilePath, femSuperElementNumber, timeDomainFolderPath, false);

            // When no file was found the name is empty, so this path is just the combination
            // folder. The clipboard branch relies on that when it forms candidate paths.
            string loadFilePath = Path.Combine(timeDomainFolderPath, simaLoadFileName);

            return (hasFile: !string.IsNullOrEmpty(simaLoadFileName), loadFilePath, wwc);
        }).ToList();

        List<(bool hasFile, string loadFilePath, SesamWindExtensionSetUpWaveWindCombination wwc)>? missingLoadFileAndWwcInfo = loadFileAndWwcInfo.Where(loadFileAndWwc => !loadFileAndWwc.hasFile ).ToList();

        List<string> requiredFilesList = new();
        string errorMessage;

        // When every combination has a load file, all the found paths are required.
        if (!missingLoadFileAndWwcInfo.Any())
        {
            //No missing file
            requiredFilesList.AddRange(loadFileAndWwcInfo.Select(rif => rif.loadFilePath));
        }
        else if (contextIsCopyWorkspaceToClipboard)
        {
            // Context is called from copy workspace to clipboard
            List<string> possibleLoadFilesNames = MELVENIX.Sesam.Wind.Helpers.File.FileNames.ListOfPossibleWaveLoadsFiles(structureFilePath, femSuperElementNumber).ToList();
            foreach (var loadFileAndWwc in missingLoadFileAndWwcInfo)
            {
                List<string> loadFilesList = possibleLoadFilesNames.Select(possibleLoadFile => Path.Combine(loadFileAndWwc.loadFilePath, possibleLoadFile)).ToArray().ToList();

                requiredFilesList.AddRange(loadFilesList);
            }
        }

        // Any collected path counts as success. Outside the clipboard context, a single
        // combination without a load file leaves the list empty and fails the whole check. With no
        // combinations selected, the list also stays empty and failure is reported with no names.
        if (requiredFilesList.Any())
        {
            requiredInputFiles.AddRange(requiredFilesList.ToArray());
            return true;
        }

        errorMessage = MessageBuilder.MissingSestraInputFilesMsg(missingLoadFileAndWwcInfo.ConvertAll(x => x.wwc.Name), 5);
        string missingMessage = errorMessage.Replace(Environment.NewLine, " "); // New lines are not easily shown in a text box
        Log.Error(missingMessage);
        // The dialog flag is passed negated, and false is returned regardless of it.
        MessagePresenter.ShowMessage(errorMessage, "Files missing", !showErrorMessageDialog);

        return false;
    }

    /// <summary>
    /// It validates sesamCore hotspot json file content.
    /// </summary>
    /// <param name="sesamCoreHotspotModelFilePath"> .json file path from the Sesam Core Hot Spot Model file</param>
    /// <returns>If the valid it returns (true, string.Empty)</returns>
    internal static (bool result, string errorMessage) ValidateSesamCoreJsonFiles(string sesamCoreHotspotModelFilePath)
    {
        // A missing file counts as valid here, because the missing-files check reports it
        // separately.
        if (!File.Exists(sesamCoreHotspotModelFilePath))
        {
            return (true, string.Empty);
        }

        string[] lines = File.ReadAllLines(sesamCoreHotspotModelFilePath);

        // Every line containing "CheckPointId" contributes the first run of digits in it. For
        // example, "\"CheckPointId\": 3," yields 3.
        List<int> pointIdValues = lines.Where(x => x.Contains("CheckPointId")).ToList().Select(l =>
        {
            string pointId = Regex.Match(l, @"\d+").Value;
            return int.Parse(pointId);
        }).ToList();

        // Check if pointsId is in a continuous strict monotone sequence
        if (!SequenceValidator.IsValidSequence(pointIdValues))
        {
            return (false, "Check point IDs must be numbered from 1 to n in a continuous strict monotone sequence.");
        }

        return (true, string.Empty);
    }

    /// <summary>
    /// check if the input folder and its files exist
    /// </summary>
    /// <param name="model">User input</param>
    /// <param name="relativeInputFilePath">the input folder that need to be verified</param>
    /// <param name="projectFolderPath">the project folder</param>
    /// <param name="requiredInputFiles"></param>
    /// <param name="selectedWaveWindCombinations"></param>
    /// <param name="showErrorMessageDialog"></param>
    /// <param name="contextIsCopyWorkspaceToClipboard"></param>
    /// <returns>true if valid, false with a error report</returns>
    internal static bool CheckSimaOrBladedFoldersAndFilesReferences(SesamWindExtensionSetUp model, string projectFolderPath, string relativeInputFilePath,
                                                                    List<string> requiredInputFiles, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> selectedWaveWindCombinations,
                                                                    bool contextIsCopyWorkspaceToClipboard = false, bool showErrorMessageDialog = true)
    {
        List<(string loadCaseName, string filesFolder, string filesFirstPart)> waveWindFilesFoldersInfo;
        IEnumerable<string> fileExtensions = new List<string>();

        // ProjectSettings is dereferenced without a null check. The only caller in this class
        // returns early unless the type is Sima or Bladed, which requires non-null settings.
        if (model.ProjectSettings.CoupledAnalysisType == CoupledAnalysisType.Sima)
        {
            waveWindFilesFoldersInfo = selectedWaveWindCombinations
                                      .Select(wwc => (wwc.Name, wwc.SimaOutputFilesFolder, wwc.SimaOutputFilesName)).ToList();

            // For Sima, file extensions are expected only when a Wasim solve runs. Without one or
            // response reconstruction, the list stays empty and no files are expected per folder.
            if (model.General.ShallRunFloatingWasimSolve)
            {
                fileExtensions = ExtensionsForWasim(model.ProjectSettings.WasimSolveSimaUseWaveComponentsElevationFile);
            }

            if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true)
            {
                IEnumerable<string> wasimReconstructionFileExtensions = ExtensionsForWasim(model.ProjectSettings?.ResponseReconstruction?.WasimSolveSimaUseWaveComponentsElevationFile ?? false);
                // Distinct keeps an extension once when the solve set and the reconstruction set
                // overlap.
                fileExtensions = fileExtensions.Concat(wasimReconstructionFileExtensions).Distinct();
                // The reconstruction JSON is collected whenever it exists. It is not a checked
                // requirement.
                AddReconstructionInputJsonFromSimaOrBladedFoldersToRequiredFiles(waveWindFilesFoldersInfo, projectFolderPath, requiredInputFiles);
            }
        }
        else
        {
            waveWindFilesFoldersInfo = selectedWaveWindCombinations
                                      .Select(wwc => (wwc.Name, wwc.BladedOutputFilesFolder, wwc.BladedOutputFilesName)).ToList();

            if (model.ProjectSettings?.AnalysisMethod?.ResponseReconstruction == true)
            {
                // Bladed uses a fixed extension set chosen by whether response reconstruction is
                // on.
                fileExtensions = CommonConstants.CoupledAnalysisResponseReconstructionBladedFileExtensions;
                AddReconstructionInputJsonFromSimaOrBladedFoldersToRequiredFiles(waveWindFilesFoldersInfo, projectFolderPath, requiredInputFiles);
            }
            else
            {
                fileExtensions = CommonConstants.CoupledAnalysisBladedFileExtensions;
            }
        }

        // default(CoupledAnalysisType) is used only when ProjectSettings became null, and here it
        // affects only the folder error text.
        return CheckCoupledAnalysisFoldersAndFilesReferences(model.ProjectSettings?.CoupledAnalysisType ?? default(CoupledAnalysisType), projectFolderPath, relativeInputFilePath,
            requiredInputFiles, waveWindFilesFoldersInfo, fileExtensions, contextIsCopyWorkspaceToClipboard, showErrorMessageDialog);
    }

    internal static void AddReconstructionInputJsonFromSimaOrBladedFoldersToRequiredFiles(List<(string loadCaseName, string filesFolder, string filesFirstPart)> waveWindFilesFoldersInfo, string projectFolderPath, List<string> requiredInputFiles)
    {
        // A null project folder adds nothing, because no full path can be built.
        if (projectFolderPath is null)
        {
            return;
        }

        foreach ((string _, string? filesFolderRelativePath, string _) in waveWindFilesFoldersInfo)
        {
            if (filesFolderRelativePath is null)
            {
                continue;
            }

            string reconstructionInputJsonPath = Path.Combine(projectFolderPath, filesFolderRelativePath, "ReconstructionInput.json");
            // The JSON is added only if it exists and is not already listed, so repeated folders
            // across combinations do not duplicate it.
            if (File.Exists(reconstructionInputJsonPath) && !requiredInputFiles.Contains(reconstructionInputJsonPath))
            {
                requiredInputFiles.Add(reconstructionInputJsonPath);
            }
        }
    }

    private static IEnumerable<string> ExtensionsForWasim(bool useWaveComponentsElevationFile)
    {
        // Exactly one of the two wave variants is dropped. With the components-elevation option
        // ".wave" is excluded, and otherwise ".wavecomponents" is excluded.
        return CommonConstants.CoupledAnalysisSimaFileExtensions.Where(e => useWaveComponentsElevationFile ? e != ".wave" : e != ".wavecomponents");
    }

    internal static string ValidateCoupledAnalysisInputFoldersAndGetErrorMessage(CoupledAnalysisType coupledAnalysisType, string projectFolderPath,
                                                                                 string relativeInputFilePath, IEnumerable<(string loadCaseName, string filesFolder, string filesFirstPart)> waveWindInfo,
                                                                                 bool contextIsCopyWorkspaceToClipboard = false)
    {
        // Folders are not checked when copying the workspace.
        if (contextIsCopyWorkspaceToClipboard)
        {
            return string.Empty;
        }

        // Keeps the combinations whose referenced folder fails the existence rules in
        // DoesReferencedFolderNotExist.
        var folderNamesAndPaths = waveWindInfo
                                 .Where(folderInfo => DoesReferencedFolderNotExist(projectFolderPath, relativeInputFilePath, folderInfo.filesFolder))
                                 .ToList();

        if (!folderNamesAndPaths.Any())
        {
            return string.Empty;
        }

        return MessageBuilder.InvalidCoupledAnalysisFoldersMsg(folderNamesAndPaths.Select(x => x.loadCaseName).ToList(), coupledAnalysisType.ToString(), MaxShownErrors);
    }

    internal static string ValidateCoupledAnalysisInputFilesAndGetErrorMessage(string projectFolderPath, List<string> requiredInputFiles,
                                                                               IEnumerable<(string loadCaseName, string filesFolder, string filesFirstPart)> dlcInfo, IEnumerable<string> fullMatchFileExtensions,
                                                                               bool contextIsCopyWorkspaceToClipboard)
    {
        // The extensions are materialized once, because they are used both for the lookup and for
        // the message.
        string[] fileExtensions = fullMatchFileExtensions as string[] ?? fullMatchFileExtensions.ToArray();
        // The expected paths are added to requiredInputFiles inside this call, before the
        // clipboard return below, so a copy still collects them.
        List<(string loadCaseName, string referencedFolder, string missingFile)> missingFilesInfo = GetListOfMissingInputFile(projectFolderPath, requiredInputFiles, dlcInfo,
            fullMatchFileExtensions, contextIsCopyWorkspaceToClipboard, fileExtensions);

        if (contextIsCopyWorkspaceToClipboard || !missingFilesInfo.Any())
        {
            return string.Empty;
        }

        // The regex takes the trailing text after the last '.', '%' or '$'. For example, ".wave"
        // becomes "wave". Distinct merges extensions that end the same way.
        var extensionsWithoutSpecialChars = fileExtensions.Select(e =>
        {
            Match match = Regex.Match(e, @"[^\.%$]*$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return string.Empty;
            }

            return match.Value;
        }).Distinct().ToList();

        string finalMissingFilesMessage = FinalMissingFilesMessage(missingFilesInfo, extensionsWithoutSpecialChars, @"[^\.%$]*$", out int numOfMissingFiles);

        // A zero count means no missing file matched any stripped extension, so nothing is
        // reported.
        if (numOfMissingFiles <= 0)
        {
            return string.Empty;
        }

        return MessageBuilder.MissingCoupledAnalysisInputFilesMsg(finalMissingFilesMessage, numOfMissingFiles);
    }

    internal static bool DoesReferencedFolderNotExist(string projectFolderPath, string relativeInputFilePath, string? filepath)
    {
        string referencedFolderPath = filepath;
        // An empty folder reference, an empty project path or a missing project folder all count
        // as a missing folder.
        if (string.IsNullOrEmpty(referencedFolderPath) ||
            string.IsNullOrEmpty(projectFolderPath) ||
            !Directory.Exists(projectFolderPath))
        {
            return true;
        }

        // A reference that starts with the relative prefix is resolved under the project folder,
        // for example "_Input/DLC1" becomes the project path plus "_Input/DLC1". A reference
        // holding the prefix later is checked as given, and one without the prefix at all is
        // reported as missing.
        int indexOfSuperFolder = referencedFolderPath.IndexOf(relativeInputFilePath, StringComparison.Ordinal);
        referencedFolderPath = indexOfSuperFolder == 0 ? Path.Combine(projectFolderPath, filepath) : filepath;

        return string.IsNullOrEmpty(referencedFolderPath) || indexOfSuperFolder == -1 || !Directory.Exists(referencedFolderPath);
    }

    private static string FinalMissingFilesMessage(List<(string loadCaseName, string referencedFolder, string missingFile)> missingFilesInfo,
        List<string> extensionsWithoutSpecialChars, string extensionWithoutSpecialCharsRegEx, out int numOfMissingFiles)
    {
        string finalMissingFilesMessage = string.Empty;
        int numOfMissingFilesInternal = 0;
        int numOfLoadCasesProcessed = 0;

        // Missing files are grouped by load case and referenced folder, so each group prints under
        // its own header.
        missingFilesInfo.GroupBy(f => (load: f.loadCaseName, fol: f.referencedFolder)).ToList().ForEach(g =>
        {
            // Duplicate file names are removed first, and each remaining name is split into a base
            // name and an extension.
            List<(string fileNameWithoutExt, string fileExt)> groupedFiles =
                g.Select(mf => mf.missingFile)
                 .Distinct().ToList()
                 .Select(mf => (fileNameWithoutExt: Path.GetFileNameWithoutExtension(mf), fileExt: Path.GetExtension(mf))).ToList();

            // Files sharing a base name form one entry, and each entry gets its own header line
            // below.
            foreach (var fileWithItsExtensions
                     in groupedFiles.GroupBy(gf => gf.fileNameWithoutExt).Distinct().ToList())
            {
                string missingFilesMessage = string.Empty;
                List<string> allExtensions = fileWithItsExtensions.Select(ff => ff.fileExt).ToList();

                // numOfLoadCasesProcessed counts base-name entries across all load cases. Once
                // five have been listed, each later load-case group adds the extension count of
                // its next entry to the total and stops, so its other entries are neither listed
                // nor counted.
                if (numOfLoadCasesProcessed >= 5)
                {
                    numOfMissingFilesInternal += allExtensions.Count;
                    break;
                }

                numOfLoadCasesProcessed++;

                // Each stripped extension becomes one bullet line. Files of the entry whose
                // extension strips to the same text are joined with " and ", and each listed file
                // adds one to the total.
                extensionsWithoutSpecialChars.ForEach(e =>
                {
                    List<string> matchingFiles = fileWithItsExtensions.Where(fe => allExtensions.Contains(fe.fileExt))
                                                                      .Where(f =>
                                                                      {
                                                                          Match match = Regex.Match(f.Item2,
                                                                              extensionWithoutSpecialCharsRegEx,
                                                                              RegexOptions.IgnoreCase);
                                                                          return match.Success && e == match.Value;
                                                                      }).Select(f => f.fileNameWithoutExt + f.fileExt)
                                                                      .ToList();

                    if (!matchingFiles.Any())
                    {
                        return;
                    }

                    numOfMissingFilesInternal += matchingFiles.Count;
                    missingFilesMessage += Environment.NewLine + "    - " + String.Join(" and ", matchingFiles);
                });

                if (!string.IsNullOrEmpty(missingFilesMessage))
                {
                    // The header repeats for every base-name entry of a load case, not once per
                    // load case.
                    finalMissingFilesMessage += LoadCaseFolderHeader(g.Key.load, g.Key.fol) + missingFilesMessage;
                }
            }
        });

        numOfMissingFiles = numOfMissingFilesInternal;

        return finalMissingFilesMessage;
    }

    internal static List<(string loadCaseName, string referencedFolder, string missingFile)>
        GetListOfMissingInputFile(string projectFolderPath, List<string> requiredInputFiles, IEnumerable<(string loadCaseName, string filesFolder, string filesFirstPart)> dlcInfo, IEnumerable<string> fullMatchFileExtensions,
                                  bool contextIsCopyWorkspaceToClipboard, string[] fileExtensions)
    {
        // Uses the first argument directly when it is already an array, and otherwise converts the
        // second one.
        string[] extensions = fullMatchFileExtensions as string[] ?? fileExtensions.ToArray();

        List<(string loadCaseName, string referencedFolder, string missingFile)> missingFilesInfo = new();

        // Each load case contributes its missing files, and its expected paths are added to
        // requiredInputFiles as a side effect.
        foreach ((string loadCaseName, string filesFolderRelativePath, string filesFirstPart) in dlcInfo)
        {
            IEnumerable<(string loadCaseName, string referencedFolder, string missingFile)> dlcMissingFile = GetMissingInputFiles(loadCaseName, projectFolderPath, requiredInputFiles,
                filesFolderRelativePath, filesFirstPart, extensions, contextIsCopyWorkspaceToClipboard);
            missingFilesInfo.AddRange(dlcMissingFile);
        }

        return missingFilesInfo;
    }

    internal static IEnumerable<(string loadCaseName, string referencedFolder, string missingFile)> GetMissingInputFiles(string loadcase, string projectFolderPath, List<string> requiredInputFiles,
                                                                                                                          string relativeInputFilesFolder, string filename, IEnumerable<string> fileExtensions,
                                                                                                                          bool contextIsCopyWorkspaceToClipboard)
    {
        // In the clipboard context an undefined folder yields nothing and adds no paths.
        if (contextIsCopyWorkspaceToClipboard && string.IsNullOrEmpty(relativeInputFilesFolder))
        {
            return Enumerable.Empty<(string, string, string)>();
        }

        string inputFileFolder = Path.Combine(projectFolderPath, relativeInputFilesFolder);

        // The expected names are the file name prefix plus each extension. For example, "run" with
        // ".a" and ".b" gives run.a and run.b inside the combined folder.
        var expectedFilesNameAndPaths = fileExtensions.Select(ext => filename + ext).Select(file => (file, path: Path.Combine(inputFileFolder, file))).ToList();
        // Every expected path is added whether it exists or not, so a copy lists the complete
        // input set.
        requiredInputFiles.AddRange(expectedFilesNameAndPaths.Select(fileNameAndPath => fileNameAndPath.path).ToArray());
        // The missing-file filter is lazy. The caller's AddRange enumerates it right away, while
        // the files are checked.
        return expectedFilesNameAndPaths.Where(fileNameAndPath => !File.Exists(fileNameAndPath.path))
                                        .Select(fileNameAndPath => (loadcase, relativeInputFilesFolder, fileNameAndPath.file));
    }

    internal static string LoadCaseFolderHeader(string loadcase, string relativeInputsFolderPath)
    {
        // Starts with a newline so headers concatenate into separate lines.
        return Environment.NewLine + loadcase + ": " + relativeInputsFolderPath;
    }

    private static bool CheckCoupledAnalysisFoldersAndFilesReferences(CoupledAnalysisType coupledAnalysisType, string projectFolderPath, string relativeInputFilePath,
                                                                      List<string> requiredInputFiles, IEnumerable<(string loadCaseName, string filesFolder, string filesFirstPart)> waveWindFilesFoldersInfo, IEnumerable<string> fileExtensions, bool contextIsCopyWorkspaceToClipboard,
                                                                      bool showErrorMessageDialog = true)
    {
        string coupledTitle;
        (string loadCaseName, string filesFolder, string filesFirstPart)[] waveWindFilesFolderInfoArray = 
            waveWindFilesFoldersInfo as (string, string, string)[] ?? waveWindFilesFoldersInfo.ToArray();

        // Missing folders take precedence. The file check, and with it the adding of file paths,
        // only runs when every folder exists or when copying.
        string errorMessage = ValidateCoupledAnalysisInputFoldersAndGetErrorMessage(coupledAnalysisType,
            projectFolderPath, relativeInputFilePath, waveWindFilesFolderInfoArray, contextIsCopyWorkspaceToClipboard);

        if (!string.IsNullOrEmpty(errorMessage))
        {
            coupledTitle = "Folder errors";
        }
        else
        {
            coupledTitle = "File errors";
            errorMessage = ValidateCoupledAnalysisInputFilesAndGetErrorMessage(projectFolderPath,
                requiredInputFiles, waveWindFilesFolderInfoArray, fileExtensions, contextIsCopyWorkspaceToClipboard);
        }

        // No text from whichever check ran means success.
        if (string.IsNullOrEmpty(errorMessage))
        {
            return true;
        }

        Log.Error(errorMessage);
        // The dialog flag is passed negated to the message call, and false is returned in either
        // case.
        MessagePresenter.ShowMessage(errorMessage, coupledTitle, !showErrorMessageDialog);
        return false;
    }
}
