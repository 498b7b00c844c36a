/*
 * Checks the project folder's input files before a fixed-structure wind analysis is run, and
 * offers to update files that are out of date. CheckAndUpdateAllInputFiles is the entry point. It
 * first runs the Wajac variable time-step check and records impact loads on the view model. It
 * then chains CheckUpdateAll, CheckFrameworkFiles and CheckWajacFilesExistence with short-circuit
 * ands. CheckUpdateAll picks a path by structure type, workflow and superelement format, and ends
 * in CheckUpdateInternal. That method collects results in one InputFileCheckData, which
 * CheckAllFilesExceptWajac, MessageBuilder and InputFilesUpdater all read or fill. In DOS mode
 * most problems are logged and the checks return false, while the GUI asks the user before any
 * file is rewritten.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Helpers.DesignLoadCase;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Math;
using MELVENIX.Sesam.Wind.Helpers.SestraWajacInpFile;
using MELVENIX.Sesam.Wind.Helpers.Windows.Collection;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.InputCreator.Sestra.InputFile;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Validation.Workspace;
using SesamWindManager.ViewModel;
using SesamWindModel;

namespace SesamWindManager.Validation.Workspace;

public static class FixedCheckAndUpdateInputFiles
{
    /// <summary>
    /// Logger named after the declaring type, found by reflection from the static initializer. All
    /// the methods of this class share it.
    /// </summary>
    private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

    /// <summary>
    /// Returns true only when every chained check passes. The variable time-step check runs first,
    /// so the impact-loads flag is stored on the view model whatever the later checks return.
    /// </summary>
    public static bool CheckAndUpdateAllInputFiles(
        MainWindowViewModel mainVM,
        bool isSuperelementAnalysis,
        SuperelementFormatType superelementFormatType,
        bool? noNeedToCheckThatFrspScorrIsOne = null,
        bool shallUpdateSeismicFiles = false)
    {
        // The FRSP/SCORR decision is worked out only when the caller passed null. An explicit true
        // or false from the caller wins.
        noNeedToCheckThatFrspScorrIsOne ??= MELVENIX.Sesam.Wind.Helpers.DesignLoadCase.Utils.CheckIfTheSestraInpDoesNotHaveToBeCheckedForFrspScorr(mainVM.Model, true, superelementFormatType);

        (bool continueChecking, bool anyImpactLoadsCombinations) = CheckWajacVariableTimeSteps(
            mainVM.IsDosMode, mainVM.ShallRunWajac, mainVM.ShallRunSplice,
            mainVM.WaveWindCombinations, superelementFormatType, mainVM.Model.ProjectSettings.WorkflowType);
        // This is written before any file check runs, so the view model holds the flag even when a
        // later check fails.
        mainVM.hasAnyImpactLoadsCombinations = anyImpactLoadsCombinations;

        // The && operators stop at the first false, so a later check and its dialogs are skipped
        // once an earlier one fails. The continueChecking result comes last. Because of that, a
        // failed time-step check still lets the three file checks run and report before the
        // overall result becomes false.
        return CheckUpdateAll(
                   mainVM.IsDosMode,
                   mainVM.DoQuasiStaticAnalysis, mainVM.DoDynamicAnalysis, mainVM.ProjectFolderPath,
                   mainVM.NumberOfAdditionalSeaStateFiles,
                   shallUpdateSeismicFiles, isSuperelementAnalysis,
                   superelementFormatType, noNeedToCheckThatFrspScorrIsOne.Value,
                   mainVM.Model, mainVM.Model.ProjectSettings.WorkspaceType, mainVM.Model.ProjectSettings.StructureType,
                   mainVM.Model.ProjectSettings.WorkflowType)
               &&
               CheckFrameworkFiles(mainVM.IsDosMode, mainVM.Model.General.ShallRunPostProcessing, mainVM.ProjectFolderPath,
                   mainVM.Model.ProjectSettings.GetNumberOfAdditionalPostProcessingFiles(),
                   mainVM.Model.ProjectSettings.CodeCheckWithSesamCore,
                   mainVM.WaveWindCombinations, mainVM.Model.ProjectSettings.WorkspaceType, mainVM.Model.ProjectSettings.WorkflowType,
                   superelementFormatType)
               && CheckWajacFilesExistence(mainVM.IsDosMode, mainVM.ShallRunWajac, mainVM.Model.ProjectSettings.StructureType == StructureType.Fixed, mainVM.ShallRunSestra,
                   mainVM.Model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults,
                   superelementFormatType,
                   mainVM.ProjectFolderPath, mainVM.Model.ProjectSettings.StructureFile, mainVM.WaveWindCombinations)
               && continueChecking;
    }

    /// <summary>
    ///     Checks if all needed input files exist and asks for update/action if needed
    /// </summary>
    internal static bool CheckUpdateAll(
        bool isDosMode,
        bool doQuasiStaticAnalysis, bool doDynamicAnalysis, string projectFolderPath, int noOfAdditionalWajacFiles,
        bool updateSeismicFiles, bool isSuperelementAnalysis, SuperelementFormatType formatType, bool noNeedToCheckThatFrspScorrIsOne, SesamWindExtensionSetUp model = null,
        WorkspaceType workspaceType = WorkspaceType.Default, StructureType structureType = StructureType.Fixed, WorkflowType workflowType = WorkflowType.IntegratedDirectResults)
    {
        // The log records the calling method, taken from the stack frame one level up, along with
        // every routing input. This helps show which path a given run took.
        Log.Info(
            $"{nameof(CheckUpdateAll)}{Environment.NewLine}>> coming from {new StackFrame(1).GetMethod()?.Name}{Environment.NewLine}                            {projectFolderPath}{Environment.NewLine}" +
            $"   isDosMode:               {isDosMode}{Environment.NewLine}" +
            $"   workspaceType:           {workspaceType}{Environment.NewLine}" +
            $"   structureType:           {structureType}{Environment.NewLine}" +
            $"   workflowType:            {workflowType}{Environment.NewLine}" +
            $"   formatType:              {formatType}{Environment.NewLine}" +
            $"   doQuasiStaticAnalysis:   {doQuasiStaticAnalysis}{Environment.NewLine}" +
            $"   doDynamicAnalysis:       {doDynamicAnalysis}{Environment.NewLine}" +
            $"   #WajacFiles:             {noOfAdditionalWajacFiles}{Environment.NewLine}" +
            $"   updateSeismicFiles:      {updateSeismicFiles}{Environment.NewLine}" +
            $"   isSuperelementAnalysis:  {isSuperelementAnalysis}{Environment.NewLine}" +
            $"   model:                   {(model == null ? "null" : "not null")}");

        // Only fixed structures are checked here. Any other structure type passes at once.
        if (structureType != StructureType.Fixed)
        {
            return true;
        }

        // Integrated direct-results runs skip the superelement and Wajac-reference checks below.
        if (workflowType == WorkflowType.IntegratedDirectResults)
        {
            // The consequence text is passed down and shown in the update dialog when files are
            // faulty.
            return CheckUpdateInternal(isDosMode, false, doQuasiStaticAnalysis, doDynamicAnalysis, projectFolderPath,
                noOfAdditionalWajacFiles, "Selecting \'Cancel\' will abort the run without updating the file(s).", updateSeismicFiles, isSuperelementAnalysis, formatType, model, noNeedToCheckThatFrspScorrIsOne,
                workspaceType, workflowType);
        }

        // Every format other than None (a plain analysis) counts as a superelement format.
        bool isSuperelementFormat = formatType is not SuperelementFormatType.None;

        // If model is null, ShallAddWaveLoads != true is true. So a null model with format None
        // also takes this path, straight to CheckUpdateInternal.
        bool outsideSuperelementAndNoAddLoads = !isSuperelementFormat && model?.General?.ShallAddWaveLoads != true;
        if (outsideSuperelementAndNoAddLoads)
        {
            return CheckUpdateInternal(isDosMode, false, doQuasiStaticAnalysis, doDynamicAnalysis, projectFolderPath,
                                       noOfAdditionalWajacFiles, "Selecting \'Cancel\' will abort the run without updating the file(s).", updateSeismicFiles, isSuperelementAnalysis, formatType, model, noNeedToCheckThatFrspScorrIsOne,
                                       workspaceType, workflowType);
        }

        // For SpatialConvergence and VTS_FLEX5 with no selected combination, there is nothing to
        // check, so the method returns true. A null model gives a null list, which counts as "none
        // selected".
        if (IsSpatialOrVTSFlex5AndNoSelectedLoadCases(formatType, CombinationsAsList(model)))
        {
            return true;
        }

        // BHawC and Bladed ask CheckWajacFilesAndReferences to always test the default Wajac file.
        bool fromBladed = formatType is SuperelementFormatType.BHawC or SuperelementFormatType.Bladed;

        // SpectralConvergence is passed as testDefaultWajacFileOnly.
        bool variableDensity = formatType == SuperelementFormatType.SpectralConvergence;

        // The calm-sea file is tested only for a plain format with the CalmSea buoyancy and
        // marine-growth setting. Example: Bladed makes isSuperelementFormat true, so this is
        // false, while fromBladed is true.
        bool noUncertainBuoyancyOrMarineGrowth =
            model?.ProjectSettings?.BuoyancyAndMarineGrowth == BuoyancyAndMarineGrowthType.CalmSea && !isSuperelementFormat;

        // The three flags go in by position, as testCalmSeaFile, testDefaultWajacFileOnly and
        // testDefaultWajacFileAlways. Only when the Wajac files and their references are present
        // does the full input check run.
        if (CheckWajacFilesAndReferences(isDosMode, projectFolderPath, CombinationsAsList(model), noOfAdditionalWajacFiles, noUncertainBuoyancyOrMarineGrowth, variableDensity, fromBladed))
        {
            return CheckUpdateInternal(isDosMode, false, doQuasiStaticAnalysis, doDynamicAnalysis, projectFolderPath, noOfAdditionalWajacFiles,
                                       "Selecting \'Cancel\' will abort the run without updating the file(s).", updateSeismicFiles, isSuperelementAnalysis, formatType, model,
                                       noNeedToCheckThatFrspScorrIsOne,
                                       workspaceType, workflowType);
        }

        // Reached only when Wajac files are missing. CheckWajacFilesAndReferences has already
        // logged or shown the reason.
        Log.Info($"CheckUpdateAll return{Environment.NewLine}   false");
        return false;
    }

    /// <summary>
    /// True only for SpatialConvergence or VTS_FLEX5 when no combination is selected. Every other
    /// format returns false, whatever the selection.
    /// </summary>
    private static bool IsSpatialOrVTSFlex5AndNoSelectedLoadCases(SuperelementFormatType formatType, List<SesamWindExtensionSetUpWaveWindCombination> combinations)
    {
        bool isSpatialOrVTSFlex5 = formatType is SuperelementFormatType.SpatialConvergence or SuperelementFormatType.VTS_FLEX5;
        if (!isSpatialOrVTSFlex5)
        {
            return false;
        }

        bool anyLoadCasesSelected = (combinations ?? []).Any(c => c.Selected);

        return !anyLoadCasesSelected;
    }

    /// <summary>
    /// Runs only the Wajac part of the checks, for fixed structures in a superelement-sequential
    /// workflow. Any other setup, or a null model or null settings, returns without doing anything.
    /// </summary>
    public static void CheckUpdateWajacForFixedOwt(
        bool isDosMode,
        string projectFolderPath, int noOfAdditionalWajacFiles, SesamWindExtensionSetUp model)
    {
        SesamWindExtensionSetUpProjectSettings projectSettings = model?.ProjectSettings;
        // If this pattern matches, projectSettings is non-null and so model is non-null. That is
        // why model.ProjectSettings can be read below without a null check.
        if (projectSettings is not { StructureType: StructureType.Fixed, WorkflowType: WorkflowType.SuperelementSequential })
        {
            return;
        }

        // The FRSP/SCORR check is suppressed (true), and the plain format with no seismic update is
        // used because only Wajac files are checked on this path.
        CheckUpdateInternal(isDosMode, true, false, false, projectFolderPath, noOfAdditionalWajacFiles,
                            "Selecting 'Cancel' will open the workspace without updating the Wajac files.", false, false, SuperelementFormatType.None, model, true, model.ProjectSettings.WorkspaceType, model.ProjectSettings.WorkflowType);
    }

    /// <summary>
    /// The tuple order is (impact loads, continue), which is the reverse of what
    /// CheckWajacVariableTimeSteps returns. The caller deconstructs it in this order. Any
    /// exception, including one thrown while the lazy file-name query is enumerated, is shown to
    /// the user and gives (false, false).
    /// </summary>
    private static (bool AnyImpactLoadsCombinations, bool continueChecking) CheckWaveSlamAndSlap(
        bool isDosMode, bool shallRunWajac, bool shallRunPileSoil, IEnumerable<string> selectedWajacInputFiles)
    {
        try
        {
            if (!shallRunWajac)
            {
                return (false, true); // nothing to do => OK to continue
            }

            // The caller's deferred query is first enumerated here, inside the try. ToList makes
            // the Any call below reuse the list instead of running the query again.
            IEnumerable<string> wajacFileNamesSelected = selectedWajacInputFiles
                                                         .Where(WajacUtils.IsImpactLoadsRequested)
                                                         .Select(Path.GetFileName)
                                                         .ToList();

            if (!wajacFileNamesSelected.Any())
            {
                return (false, true); // No wave slam => OK to continue
            }

            // This flag gets mainVM.ShallRunSplice from the caller. When impact loads are
            // requested together with it, the run is stopped but the impact loads are still
            // reported.
            if (shallRunPileSoil)
            {
                MessagePresenter.ShowMessage("Variable time step together with non-linear pile-soil analysis is currently not supported.",
                                             "Variable Wave Time Step", isDosMode);
                Log.Warn("Variable time step together with non-linear pile-soil analysis is currently not supported.");
                return (true, false);
            }

            // Impact loads were requested and nothing conflicts, so checking continues with the
            // flag set.
            return (true, true);
        }
        catch (Exception e)
        {
            MessagePresenter.ShowMessage(e.Message, "Error(s) in Wajac file(s)", isDosMode);
        }

        return (false, false);
    }

    /// <summary>
    /// Returns true when Framework will not run or when its files pass. On failure it returns false
    /// after logging or showing the message.
    /// </summary>
    private static bool CheckFrameworkFiles(bool isDosMode, bool shallRunPostProcessing, string projectFolderPath, int noOfAdditionalJnlFiles,
                                            bool codeCheckWithSesamCore, ObservableCollectionExtended<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations,
                                            WorkspaceType workspaceType, WorkflowType workflowType, SuperelementFormatType formatType)
    {
        Log.Info($"{nameof(CheckFrameworkFiles)}{Environment.NewLine}>> coming from {new StackFrame(1).GetMethod()?.Name}{Environment.NewLine}                            {projectFolderPath}{Environment.NewLine}" +
                 $"   isDosMode:               {isDosMode}{Environment.NewLine}" +
                 $"   workspaceType:           {workspaceType}{Environment.NewLine}" +
                 $"   formatType:              {formatType}{Environment.NewLine}" +
                 $"   codeCheckWithSesamCore:  {codeCheckWithSesamCore}{Environment.NewLine}" +
                 $"   shallRunPostProcessing:  {shallRunPostProcessing}{Environment.NewLine}" +
                 $"   #AdditionalJnlFiles:     {noOfAdditionalJnlFiles}{Environment.NewLine}" +
                 $"   waveWindCombinations:    {waveWindCombinations.Count}");

        // Superelement and convergence formats that never run Framework pass here without any file
        // check.
        if (!IsFrameworkToBeRun(shallRunPostProcessing, formatType))
        {
            return true;
        }

        // Gravity, buoyancy or environment factors other than 1 on selected combinations make the
        // Framework check test only the default Wajac file.
        bool testDefaultWajacFileOnly = ShallFrameworkFileContentsBeChecked(waveWindCombinations, workspaceType, workflowType);
        // Only a plain analysis (None) requires upper-case file names.
        bool upperCaseNameNeeded = formatType is SuperelementFormatType.None;

        // The Sesam Core or the Framework validator is chosen by the code-check setting. Both fill
        // the same message through out.
        bool frameworkFilesOk = codeCheckWithSesamCore
                                    ? FrameworkInputFile.AreSesamCoreFilesOk(
                                        projectFolderPath, noOfAdditionalJnlFiles, testDefaultWajacFileOnly, upperCaseNameNeeded, out string message)
                                    : FrameworkInputFile.AreFrameworkFilesOk(
                                        projectFolderPath, noOfAdditionalJnlFiles, testDefaultWajacFileOnly, upperCaseNameNeeded, out message);
        if (frameworkFilesOk)
        {
            return true;
        }

        // If DOS mode has no message text, the else branch runs and MessagePresenter gets
        // isDosMode to decide how to report.
        if (isDosMode && !string.IsNullOrEmpty(message))
        {
            Log.Error(message);
        }
        else
        {
            MessagePresenter.ShowMessage(message + Environment.NewLine + Environment.NewLine + "The analysis cannot be run until the issues related to the Framework files have been corrected.",
                                         "Error(s) in Framework file(s)", isDosMode);
        }

        return false;
    }

    /// <summary>
    /// Example: format None with post-processing off gives false. A superelement format outside the
    /// listed five, with post-processing off, gives true.
    /// </summary>
    internal static bool IsFrameworkToBeRun(bool shallRunFramework, SuperelementFormatType formatType)
    {
        // The superelement and convergence formats never run Framework, whatever the
        // post-processing setting.
        bool flexResultsOrSpatial = formatType is SuperelementFormatType.VTS_FLEX5 or SuperelementFormatType.SpatialConvergence or SuperelementFormatType.BHawC or SuperelementFormatType.SpectralConvergence or SuperelementFormatType.Bladed;
        if (flexResultsOrSpatial)
        {
            return false;
        }

        // Any other superelement format always runs Framework; a plain analysis (None) runs it
        // only when requested.
        bool superelementButNotFlex = formatType != SuperelementFormatType.None;
        return superelementButNotFlex || shallRunFramework;
    }

    /// <summary>
    /// Returns true only when the structure file, the Opt15 messages and the collected file results
    /// pass, or when the user agrees to update. Any exception is logged and becomes false.
    /// </summary>
    private static bool CheckUpdateInternal(
        bool isDosMode,
        bool wajacFilesOnly, bool doQuasiStaticAnalysis, bool doDynamicAnalysis, string projectFolderPath,
        int noOfAdditionalWajacFiles, string consequenceMsg, bool updateSeismicFiles,
        bool isSuperelementAnalysis, SuperelementFormatType formatType, SesamWindExtensionSetUp model, bool noNeedToCheckThatFrspScorrIsOne,
        WorkspaceType workspaceType = WorkspaceType.Default, WorkflowType workflowType = WorkflowType.IntegratedDirectResults)
    {
        try
        {
            // The guard avoids building this long string when info logging is off.
            if (Log.IsInfoEnabled)
            {
                Log.Info($"{nameof(CheckUpdateInternal)}{Environment.NewLine}>> coming from {new StackFrame(1).GetMethod()?.Name}{Environment.NewLine}                            {projectFolderPath}{Environment.NewLine}" +
                         $"   isDosMode:               {isDosMode}{Environment.NewLine}" +
                         $"   workspaceType:           {workspaceType}{Environment.NewLine}" +
                         $"   formatType:              {formatType}{Environment.NewLine}" +
                         $"   wajacFilesOnly:          {wajacFilesOnly}{Environment.NewLine}" +
                         $"   doQuasiStaticAnalysis:   {doQuasiStaticAnalysis}{Environment.NewLine}" +
                         $"   doDynamicAnalysis:       {doDynamicAnalysis}{Environment.NewLine}" +
                         $"   #WajacFiles:             {noOfAdditionalWajacFiles}{Environment.NewLine}" +
                         $"   consequenceMsg:          {consequenceMsg}{Environment.NewLine}" +
                         $"   updateSeismicFiles:      {updateSeismicFiles}{Environment.NewLine}" +
                         $"   isSuperelementAnalysis:  {isSuperelementAnalysis}{Environment.NewLine}"                +
                         $"   model:                   {(model == null ? "null" : "not null")}");
            }

            // The structure file is validated first, so a bad structure model stops the run before
            // any Wajac or Sestra file is looked at.
            if (!CheckStructureFile(isDosMode, wajacFilesOnly, projectFolderPath, model))
            {
                return false;
            }

            // One InputFileCheckData gathers every result. The validators, MessageBuilder and
            // InputFilesUpdater all read or fill this same instance.
            InputFileCheckData inputFileChecks = new InputFileCheckData();
            if (workflowType != WorkflowType.IntegratedDirectResults)
            {
                // Asking for both analysis kinds at once throws. The catch below turns that into a
                // logged false.
                if (!wajacFilesOnly && doQuasiStaticAnalysis && doDynamicAnalysis)
                {
                    throw new ApplicationException("Invalid input parameters. Cannot check input files for a static analysis and a dynamic analysis at the same time.");
                }

                // The Opt15 check runs for every workflow except integrated direct-results,
                // including the Wajac-only path.
                inputFileChecks.Opt15Messages = WajacInputFileChecks.CheckOpt15(projectFolderPath, isSuperelementAnalysis, CombinationsAsList(model), workspaceType);
            }

            if (!wajacFilesOnly)
            {
                CheckAllFilesExceptWajac(doQuasiStaticAnalysis, doDynamicAnalysis, projectFolderPath, updateSeismicFiles,
                                         isSuperelementAnalysis, formatType, noNeedToCheckThatFrspScorrIsOne,
                                         model, CombinationsAsList(model), inputFileChecks);
            }

            // AnyFilesNotOk is worked out from the results collected above. When no file is
            // faulty, the method goes straight to the DOS or GUI tail.
            if (inputFileChecks.AnyFilesNotOk)
            {
                // The Sestra file name depends on the format and the analysis kind. It is used
                // both in the message and by the updater.
                string sestraFileName = SestraInputFile.GetSestraInputFileName(formatType, doQuasiStaticAnalysis, doDynamicAnalysis);
                // consequenceMsg is passed by ref, so PrepareMessage can change the text before
                // the dialog shows it.
                string msg = MessageBuilder.PrepareMessage(isDosMode, ref consequenceMsg, sestraFileName,
                                                           model?.ProjectSettings?.StructureFile, inputFileChecks);
                // In DOS mode there is no dialog. A non-empty message is logged and the run fails.
                if (isDosMode && !string.IsNullOrEmpty(msg))
                {
                    Log.Error(msg);
                    return false;
                }

                // Files are rewritten only when the user agrees and all the files exist with valid
                // names. A refusal, or invalid names, returns false.
                if (MessagePresenter.AskQuestion(
                        MessageBuilder.UpdateMessageWithExplanation(wajacFilesOnly, consequenceMsg, msg, inputFileChecks),
                        "File errors") && inputFileChecks.AllFilesExistWithValidNames)
                {
                    InputFilesUpdater.UpdateInputFiles(
                        wajacFilesOnly, projectFolderPath, sestraFileName, CombinationsAsList(model), inputFileChecks);
                }
                else
                {
                    return false;
                }
            }

            // DOS mode stops here. It skips the spatial-convergence Sestra prompt and the
            // constrained-wave Wajac update, which both need dialogs.
            if (isDosMode)
            {
                return true;
            }

            // It reuses the SestraFileNoUpdateNeeded and SestraFileIsOk results that
            // CheckAllFilesExceptWajac set.
            UpdateSpatialConvergenceSestraFileIfNeeded(formatType, inputFileChecks, projectFolderPath);

            // Constrained-wave and current-profile Wajac files are checked only on the Wajac-only
            // path. A full check returns true here.
            return !wajacFilesOnly || CheckAndUpdateWajacFiles(model, projectFolderPath, noOfAdditionalWajacFiles);
        }
        catch (Exception e)
        {
            Log.Error("CheckUpdateInternal failed. Exception: ", e);
            return false;
        }
    }

    /// <summary>
    /// Returns true when no file needs an update, or when the user agrees and both updates run. A
    /// refusal returns false.
    /// </summary>
    private static bool CheckAndUpdateWajacFiles(SesamWindExtensionSetUp model, string projectFolderPath, int noOfAdditionalWajacFiles)
    {
        // The file count is the additional files plus one. For example, two additional files means
        // three are examined. The same count goes to both updates below.
        List<string> wajacFilesOfMissingSessForCurrentThatNeedUpdate = WajacInputFileChecks.ConstrainedWaveFilesThatNeedUpdate(projectFolderPath, noOfAdditionalWajacFiles + 1);
        List<string> currentProfileIdFilesForConstrainedWaveFilesThatNeedUpdate = WajacInputFileChecks.CurrentIdFilesNeedsUpdate(projectFolderPath, noOfAdditionalWajacFiles + 1);

        // The message is built from the two counts before the empty test, even when it is not
        // shown.
        var wajacFilesNeedsUpdate = MessageBuilder.WajacFilesToUpdateMsg(wajacFilesOfMissingSessForCurrentThatNeedUpdate.Count, currentProfileIdFilesForConstrainedWaveFilesThatNeedUpdate.Count);
        if (!wajacFilesOfMissingSessForCurrentThatNeedUpdate.Any() && !currentProfileIdFilesForConstrainedWaveFilesThatNeedUpdate.Any())
        {
            return true;
        }

        // Both update calls run, one after the other, after a single confirmation.
        if (MessagePresenter.AskQuestion(wajacFilesNeedsUpdate, "Update Wajac files"))
        {
            WajacInputFile.UpdateConstrainedWaveFilesAndDlcs(projectFolderPath, noOfAdditionalWajacFiles + 1, CombinationsAsList(model));
            WajacInputFile.UpdateCurrentProfileIdFilesAndDlcs(projectFolderPath, noOfAdditionalWajacFiles + 1, CombinationsAsList(model));
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The question is asked only for SpatialConvergence, when the file needs an update but was
    /// validated as OK. Because &amp;&amp; short-circuits, no dialog appears when an earlier
    /// condition fails.
    /// </summary>
    private static void UpdateSpatialConvergenceSestraFileIfNeeded(SuperelementFormatType formatType, InputFileCheckData checks, string projectFolderPath)
    {
        if (formatType == SuperelementFormatType.SpatialConvergence && 
            !checks.SestraFileNoUpdateNeeded && 
            checks.SestraFileIsOk && MessagePresenter.AskQuestion(
                MessageBuilder.InputFileRequireUpdateMsg("SESTRA_SPATIALCONVERGENCE.INP"), "File errors"))
        {
            SestraInputFile.SetInputFileToDefault(projectFolderPath, "SESTRA_SPATIALCONVERGENCE.INP");
        }
    }

    /// <summary>
    /// Returns null when model is null. Callers pass that null on to the checks below.
    /// </summary>
    private static List<SesamWindExtensionSetUpWaveWindCombination> CombinationsAsList(SesamWindExtensionSetUp model)
    {
        return model?.WaveWindCombination.ToList();
    }

    /// <summary>
    /// Returns true without validating when only Wajac files are checked, when there is no model,
    /// or for an integrated direct-results workflow. A validation failure is both logged and shown,
    /// and any exception becomes false.
    /// </summary>
    private static bool CheckStructureFile(bool isDosMode, bool wajacFilesOnly, string projectFolderPath, SesamWindExtensionSetUp model)
    {
        try
        {
            if (wajacFilesOnly)
            {
                return true;
            }

            if (model == null)
            {
                return true;
            }

            if (model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
            {
                return true; // Not relevant for an integrated direct-results analysis
            }

            ValidationResult validationResult = ModelFileValidator.ValidateStructureModelFile(projectFolderPath, model.ProjectSettings.StructureFile,
                                                                                              model.ProjectSettings.StructureType, model.ProjectSettings.WorkflowType);

            if (validationResult.IsValid)
            {
                return true;
            }

            Log.Error(validationResult.DetailedMessage);
            MessagePresenter.ShowMessage(validationResult.DetailedMessage + Environment.NewLine + Environment.NewLine + "Analysis will not be started.", "File errors", isDosMode);
            return false;
        }
        catch (Exception e)
        {
            Log.Error("CheckStructureFile failed. Exception: ", e);
            return false;
        }
    }

    /// <summary>
    /// Does not return a result. It fills inputFileChecks, which CheckUpdateInternal reads
    /// afterwards through AnyFilesNotOk. A null model leaves inputFileChecks untouched.
    /// </summary>
    private static void CheckAllFilesExceptWajac(
        bool doQuasiStaticAnalysis, bool doDynamicAnalysis, string projectFolderPath, bool updateSeismicFiles,
        bool isSuperelementAnalysis, SuperelementFormatType formatType, bool noNeedToCheckThatFrspScorrIsOne,
        SesamWindExtensionSetUp model, List<SesamWindExtensionSetUpWaveWindCombination> combinations,
        InputFileCheckData inputFileChecks)
    {
        if (Log.IsInfoEnabled)
        {
            Log.Info($@"{nameof(CheckAllFilesExceptWajac)}{
                Environment.NewLine}>> coming from {new StackFrame(1).GetMethod()?.Name}{
                Environment.NewLine}                            {projectFolderPath}{
                Environment.NewLine}   doQuasiStaticAnalysis:   {doQuasiStaticAnalysis}{
                Environment.NewLine}   doDynamicAnalysis:       {doDynamicAnalysis}{
                Environment.NewLine}   updateSeismicFiles:      {updateSeismicFiles}{
                Environment.NewLine}   formatType:              {formatType}{
                Environment.NewLine}   isSuperelementAnalysis:  {isSuperelementAnalysis}{
                Environment.NewLine}   model:                   {(model == null ? "null" : "not null")}{
                Environment.NewLine}   #combinations:           {(combinations == null ? "null" : combinations.Count.ToString())}");
        }

        if (model == null)
        {
            Log.Error($"CheckAllFilesExceptWajac model is null");
            return;
        }

        if (model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential)
        {
            // Superelement-sequential runs only. The validators write their message into
            // inputFileChecks.Msg through out or ref.
            inputFileChecks.SestraFileIsOk = formatType is SuperelementFormatType.None
                ? SestraInputFileValidator.IsInputFileOk(
                    doQuasiStaticAnalysis, doDynamicAnalysis, true, model.ProjectSettings.StructureFile, projectFolderPath, out inputFileChecks.Msg)
                : SestraInputFileValidator.IsSuperelementInputFileOk(projectFolderPath, formatType, ref inputFileChecks.Msg);
        }

        // This defaults to "no update needed", so the spatial-convergence prompt can only fire for
        // that format.
        inputFileChecks.SestraFileNoUpdateNeeded = true;
        if (formatType == SuperelementFormatType.SpatialConvergence)
        {
            inputFileChecks.SestraFileNoUpdateNeeded =
                SestraInputFile.SestraSpatialConvergenceInputFileNoUpdateNeeded(projectFolderPath);
        }

        // The seismic check is decided from the model's seismic options before the integrated
        // workflow override below.
        bool shallCheckSeismicFiles = ShallCheckSeismicFiles(model, isSuperelementAnalysis);
        // Integrated direct-results runs neither check nor copy seismic files, even when the
        // caller asked for an update.
        if (shallCheckSeismicFiles && model.ProjectSettings.WorkflowType == WorkflowType.IntegratedDirectResults)
        {
            shallCheckSeismicFiles = false;
            updateSeismicFiles = false;
        }

        // When this runs, its message overwrites inputFileChecks.Msg, including any text the
        // Sestra validation above wrote.
        if (ShallCheckThatFrpsIsOne(noNeedToCheckThatFrspScorrIsOne, model, formatType, shallCheckSeismicFiles))
        {
            CheckThatFrspIsOne(projectFolderPath, formatType, inputFileChecks);
        }

        bool isDefaultFormat = formatType is SuperelementFormatType.None;

        // Seismic file names are checked for superelement formats other than SpectralConvergence,
        // and for default formats in superelement-sequential runs with structural analysis.
        bool checkSeismicFiles = formatType != SuperelementFormatType.SpectralConvergence && !isDefaultFormat;
        // Example: a superelement-sequential run with structural analysis and format None sets
        // this, so seismic names are checked even though checkSeismicFiles is false.
        bool multipleTowersNoSeismicFiles = model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential &&
                                            model.General.ShallRunStructuralAnalysis && isDefaultFormat;
        if (checkSeismicFiles || multipleTowersNoSeismicFiles)
        {
            // shallCheckSeismicFiles is passed for both the acceleration and the displacement
            // flag. If neither condition holds, SeismicFilesAreOk keeps the value it already had.
            inputFileChecks.SeismicFilesAreOk = QuakeInputFile.AreFileNamesOk(projectFolderPath, combinations,
                                                                              shallCheckSeismicFiles, shallCheckSeismicFiles,
                                                                              inputFileChecks.SeismicAccFiles, inputFileChecks.SeismicDispFiles);
        }

        // When seismic files fail and an update was requested, both copy variants run, for the
        // true and false flag. The names are then checked again, so the stored result reflects the
        // copied files.
        if (!inputFileChecks.SeismicFilesAreOk && updateSeismicFiles)
        {
            QuakeInputFile.CopyAndRenameFiles(projectFolderPath, combinations, true);
            QuakeInputFile.CopyAndRenameFiles(projectFolderPath, combinations, false);
            inputFileChecks.SeismicFilesAreOk = QuakeInputFile.AreFileNamesOk(projectFolderPath, combinations,
                                                                              shallCheckSeismicFiles, shallCheckSeismicFiles,
                                                                              inputFileChecks.SeismicAccFiles, inputFileChecks.SeismicDispFiles);
        }

        // Interface displacements or loads
        if (!isSuperelementAnalysis)
        {
            // Interface files are checked only outside integrated direct-results runs, when
            // interface loads are added and the format is not SpectralConvergence.
            if (model.ProjectSettings.WorkflowType != WorkflowType.IntegratedDirectResults &&
                model.General.ShallAddInterfaceLoads && formatType != SuperelementFormatType.SpectralConvergence)
            {
                // Displacement-controlled analyses check interface displacement files. Otherwise
                // the interface load files are checked. Only one of these two results is ever set
                // in a call.
                if (model.ProjectSettings.DisplacementControlledAnalysis)
                {
                    inputFileChecks.InterfaceDisplacementFilesAreOk = InterfaceLoadFile.AreFileNamesOk(
                        projectFolderPath, combinations, true, inputFileChecks.InterfaceDisplacementFiles);
                }
                else
                {
                    inputFileChecks.InterfaceLoadFilesAreOk = InterfaceLoadFile.AreFileNamesOk(
                        projectFolderPath, combinations, false, inputFileChecks.InterfaceLoadFiles);
                }
            }

            // Direct result files matter only for integrated runs with post-processing.
            if (model.General.ShallRunPostProcessing && 
                model.ProjectSettings.WorkflowType is WorkflowType.IntegratedDirectResults)
            {
                // The found file names are collected in DirectResultFiles for the message and the
                // updater.
                inputFileChecks.DirectResultsFilesAreOk = ResultsInputFile.AreFileNamesOk(
                    projectFolderPath, combinations, inputFileChecks.DirectResultFiles);
            }
        }

        if (Log.IsInfoEnabled)
        {
            // The log records the combined check results held in inputFileChecks.
            Log.Info($@"{nameof(CheckAllFilesExceptWajac)} return{Environment.NewLine}{inputFileChecks.Info}");
        }
    }

    /// <summary>
    /// Example: same seismic type for all prescribed nodes, a superelement analysis, and
    /// IncludeSeismicAccDispInSuperelement off gives false. The same settings without a
    /// superelement analysis give true.
    /// </summary>
    private static bool ShallCheckSeismicFiles(SesamWindExtensionSetUp model, bool isSuperelementAnalysis)
    {
        return (model.ProjectSettings.UseSameSeismicTypeForAllPrescribedNodes
                || model.ProjectSettings.UseDifferentSeismicTypePerPrescribedNode
                || model.ProjectSettings.UseSeismicApplicationPerZLevel)
               && (!isSuperelementAnalysis || model.General.IncludeSeismicAccDispInSuperelement);
    }

    /// <summary>
    /// Only the modal-superposition Sestra file is checked, except for SpatialConvergence, which
    /// checks its own file.
    /// </summary>
    private static void CheckThatFrspIsOne(string projectFolderPath, SuperelementFormatType formatType, InputFileCheckData inputFileChecks)
    {
        string fileName = "SESTRA_DYNAMICMODALSUPERPOSITION.INP";
        if (formatType == SuperelementFormatType.SpatialConvergence)
        {
            fileName = "SESTRA_SPATIALCONVERGENCE.INP";
        }

        (bool isOk, string msg) = SestraInputFile.CheckThatFrpsScorrIsOne(projectFolderPath, fileName);
        // This stores both the OK flag and the message, so the message builder can explain why the
        // check failed.
        inputFileChecks.ModalSestraInpOk = isOk;
        inputFileChecks.Msg = msg;
    }

    /// <summary>
    /// All parts must hold. The check must not be suppressed, and structural analysis or
    /// SpatialConvergence is needed, as is modal superposition or SpatialConvergence. BHawC,
    /// Bladed, SpectralConvergence and VTS_FLEX5 are excluded. Last, seismic checking or a
    /// displacement-controlled analysis is needed, and the latter also needs interface loads or
    /// SpatialConvergence. Example: SpatialConvergence with neither seismic checking nor
    /// displacement control gives false.
    /// </summary>
    private static bool ShallCheckThatFrpsIsOne(bool noNeedToCheckThatFrspScorrIsOne, SesamWindExtensionSetUp model, SuperelementFormatType formatType, bool checkSeismicFiles)
    {
        return !noNeedToCheckThatFrspScorrIsOne &&
               (model.General.ShallRunStructuralAnalysis || formatType == SuperelementFormatType.SpatialConvergence) &&
               (model.ProjectSettings.DoDynamicAnalysisModalSuperposition || formatType == SuperelementFormatType.SpatialConvergence) &&
               !(formatType is SuperelementFormatType.BHawC
                                  or SuperelementFormatType.Bladed
                                  or SuperelementFormatType.SpectralConvergence
                                  or SuperelementFormatType.VTS_FLEX5) &&
               (checkSeismicFiles || model.ProjectSettings.DisplacementControlledAnalysis && 
               (model.General.ShallAddInterfaceLoads || formatType == SuperelementFormatType.SpatialConvergence));
    }

    /// <summary>
    /// Returns true at the first selected combination that has a load factor other than 1. It
    /// returns false for the Default workspace, for a null collection, or when every factor equals
    /// 1.
    /// </summary>
    internal static bool ShallFrameworkFileContentsBeChecked(
        ObservableCollectionExtended<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations, WorkspaceType workspaceType, WorkflowType workflowType)
    {
        if (workspaceType == WorkspaceType.Default || waveWindCombinations == null)
        {
            return false;
        }

        // Only selected combinations are looked at. The filtered list is copied with ToList before
        // the loop.
        foreach (SesamWindExtensionSetUpWaveWindCombination lc in waveWindCombinations.Where(lc => lc.Selected).ToList())
        {
            // The environment factor counts for every selected combination, whatever the result
            // file or workflow.
            if (lc.LoadFactorEnvironment.NotEqual(1))
            {
                return true;
            }

            // Gravity and buoyancy factors count only when there is no result input file, or in
            // superelement-sequential runs.
            if (string.IsNullOrEmpty(lc.ResultInputFile) || workflowType == WorkflowType.SuperelementSequential)
            {
                // Every entry in the gravity factor list is tested. Any single entry other than 1
                // is enough.
                if (lc.LoadFactorGravity.GetListOfEntriesAsDouble().Any(
                        fGrav => fGrav.NotEqual(1)
                        ))
                {
                    return true;
                }

                if (lc.LoadFactorBuoyancy.GetListOfEntriesAsDouble().Any(
                        fBuo => fBuo.NotEqual(1)
                        ))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns false and reports when CheckFiles finds Wajac files missing. The three test flags go
    /// to CheckFiles unchanged.
    /// </summary>
    private static bool CheckWajacFilesAndReferences(bool isDosMode,
                                                     string projectFolderPath, List<SesamWindExtensionSetUpWaveWindCombination> combinations,
                                                     int noOfAdditionalWajacFiles, bool testCalmSeaFile, bool testDefaultWajacFileOnly, bool testDefaultWajacFileAlways)
    {
        if (Log.IsInfoEnabled)
        {
            Log.Info(
                $"{nameof(CheckWajacFilesAndReferences)}{Environment.NewLine}>> coming from {new StackFrame(1).GetMethod()?.Name}" +
                $"{Environment.NewLine}   isDosMode:       {isDosMode}" +
                $"{Environment.NewLine}                    {projectFolderPath}" +
                $"{Environment.NewLine}   #combinations:   {(combinations == null ? "null" : combinations.Count.ToString())}" +
                $"{Environment.NewLine}   #WajacFiles:     {noOfAdditionalWajacFiles}");
        }

        bool hasWajacFiles =
            WajacInputFileChecks.CheckFiles(projectFolderPath, combinations, noOfAdditionalWajacFiles, testCalmSeaFile,
                                            testDefaultWajacFileOnly, testDefaultWajacFileAlways,
                                            out List<string> calmSeaFilesNames, out List<int> wajacInpFilesMissing);
        if (!hasWajacFiles)
        {
            // The message lists the missing calm-sea file names and notes whether any numbered
            // Wajac input is missing. It uses the file count of additional files plus one.
            string msg = MessageBuilder.MissingWajacFilesMsg(calmSeaFilesNames, wajacInpFilesMissing.Any(), noOfAdditionalWajacFiles + 1);
            if (isDosMode && !string.IsNullOrEmpty(msg))
            {
                Log.Error(msg);
            }
            else
            {
                // In DOS mode this branch runs only when the message is empty.
                MessagePresenter.ShowMessage(msg, "Error(s) related to Wajac file(s)", false);
            }

            return false;
        }

        return true;
    }


    /// <summary>
    /// Builds the Wajac input file names for the selected combinations and passes them to
    /// CheckWaveSlamAndSlap. It then swaps that method's tuple into (continue, impact loads) order.
    /// </summary>
    private static (bool continueChecking, bool anyImpactLoadsCombinations) CheckWajacVariableTimeSteps(bool isDosMode, bool shallRunWajac, bool shallRunSplice,
        IEnumerable<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations, SuperelementFormatType superelementFormatType,
        WorkflowType workflowType)
    {
        // Spectral convergence and integrated direct-results runs have no variable time-step check
        // and never report impact loads.
        if (superelementFormatType == SuperelementFormatType.SpectralConvergence || workflowType == WorkflowType.IntegratedDirectResults)
        {
            return (continueChecking: true, anyImpactLoadsCombinations: false);
        }

        // The query is lazy and runs only inside CheckWaveSlamAndSlap, after its shallRunWajac
        // test. Distinct gives one name per sea-state number. For example, selected numbers 1, 1
        // and 2 give two file names.
        IEnumerable<string> selectedWajacInputFiles = waveWindCombinations.Where(
                                                                              c => c.Selected)
                                                                          .Select(
                                                                              x => x.SeaStateFileNumber)
                                                                          .Distinct()
                                                                          .Select(
                                                                              i => InputFileNameUtil.GenerateInputFileNameWithNumber(
                                                                                  "WAJAC.INP", i, false));

        var (anyImpactLoadsCombinations, continueChecking) = CheckWaveSlamAndSlap(isDosMode, shallRunWajac, shallRunSplice, selectedWajacInputFiles);
        return (continueChecking, anyImpactLoadsCombinations);
    }

    /// <summary>
    /// Looks for wave-load files only when the run will not make them. That means a fixed structure
    /// with format None, Sestra needed, no Wajac run and no integrated direct-results workflow.
    /// Every other case returns true.
    /// </summary>
    internal static bool CheckWajacFilesExistence(bool isDosMode, bool waveLoadsWillBeGenerated, bool isFixedOwt, bool isSestraNeeded, bool isIntegratedResultsType,
                                                  SuperelementFormatType superelementFormatType, string projectFolderPath,
                                                  string structureFilePath, IEnumerable<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations)
    {
        bool isSuperelementFormat = superelementFormatType is not SuperelementFormatType.None;

        if (waveLoadsWillBeGenerated || isSuperelementFormat || !isFixedOwt || !isSestraNeeded ||
            isIntegratedResultsType)
        {
            return true;
        }

        // A HashSet keeps each combination name once, even if names repeat.
        var missingWaveLoadFileNames = new HashSet<string>();
        foreach (SesamWindExtensionSetUpWaveWindCombination lc in waveWindCombinations.Where(l => l.Selected))
        {
            // Each selected combination's folder path is worked out first. The wave-load file is
            // then searched for in that folder.
            string combinationFolderPath = FileUtils.GeneratePathForWaveWindCombinationOrTakeExistingIfExists(projectFolderPath, lc);
            if (string.IsNullOrWhiteSpace(FileNames.FindWaveLoadsFile(structureFilePath, 1, combinationFolderPath, false)))
            {
                missingWaveLoadFileNames.Add(lc.Name);
            }
        }

        if (missingWaveLoadFileNames.Count == 0)
        {
            return true;
        }

        // In DOS mode nothing is shown or logged here. The caller only sees false.
        if (!isDosMode)
        {
            MessagePresenter.ShowMessage(MessageBuilder.MissingWaveLoadFilesMsg(missingWaveLoadFileNames.ToList(), 10), "File errors", false);
        }

        return false;
    }
}
