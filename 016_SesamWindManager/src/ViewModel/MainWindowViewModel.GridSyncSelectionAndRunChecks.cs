/*
 * Keeps the wave/wind load-case grid and the project model in step, and runs the checks made
 * before an analysis starts. Grid rows (WaveWindCombinations) are normalised on a background
 * thread under modelUpdateLock and copied into Model.WaveWindCombination. Change notifications for
 * the derived header and validation texts are raised afterwards. The opposite direction appends
 * model rows and pushes them back into the grid. Bulk-selection helpers decide a row's Selected
 * flag from whether it has input files or results, and then resync the model. The pre-run checks
 * show dialogs only when IsDosMode is false, and otherwise decide on their own.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using MELVENIX.Sesam.Results.Floating;
using Microsoft.ApplicationInsights;
using System.Drawing;
using System.Linq;
using System.Windows.Threading;
using MELVENIX.Sesam.Wind.Converters.BHawCToWind;
using OBBEBEX.Belvara.ValviVex;
using SesamWindManager.Properties;
using MELVENIX.Sesam.SifApi.Core;
using System.Globalization;
using System.Net.Http;
using System.Windows.Controls;
using Newtonsoft.Json;
using SesamWindModel;
using MELVENIX.Sesam.Wind.Bladed.BladedToSesamBackgroundWorkers;
using MELVENIX.Sesam.Wind.Bladed.LoadFileConverter;
using MELVENIX.Sesam.Wind.Helpers;
using MELVENIX.Sesam.Wind.Helpers.AVM;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.String;
using MELVENIX.Sesam.Wind.Helpers.Windows.Xaml;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Button = System.Windows.Controls.Button;
using Clipboard = System.Windows.Clipboard;
using ContextMenu = System.Windows.Controls.ContextMenu;
using Line = System.Windows.Shapes.Line;
using Path = System.IO.Path;
using Brush = System.Windows.Media.Brush;
using Font = System.Drawing.Font;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using Brushes = System.Windows.Media.Brushes;
using MELVENIX.Sesam.Wind.DamageResults;
using VessFile = System.IO.File;
using MenuItem = System.Windows.Controls.MenuItem;
using SesamWindManager.Helpers;
using GALDALOR.Sesam.Wind.ExecutionModel.Helpers;
using System.Xml.Serialization;
using System.Windows.Media;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using VessPath = System.IO.Path;
using VessDirectory = System.IO.Directory;
using Force.DeepCloner;
using static SesamWindManager.ViewModel.MainWindowViewModel;
using ButtonBase = System.Windows.Controls.Primitives.ButtonBase;
using Exception = System.Exception;
using Visibility = System.Windows.Visibility;
using VessString = System.String;

namespace SesamWindManager.ViewModel;

public partial class MainWindowViewModel : ScalableBaseViewModel
{
    /// <summary>
    /// Looks for a file matching "*_F?.SIN" in the folder. On success it returns the file's last
    /// write time, a corruption flag, and a one-element list holding the file name when corrupt or
    /// an empty string when not. When no file is found, or anything throws, it returns (null,
    /// false, null), so callers must accept a null list.
    /// </summary>
    internal static (DateTime? DateTime, bool FileIsCorrupt, List<string> CorruptFileNames) GetLastWaveWindCompletionDateTimeForSinFile(string folder)
    {
        try
        {
            string f1SumFile = ExecutionFileHelper.GetFileWithThisPatternWithCompletePath(folder, "*_F?.SIN");

            if (string.IsNullOrEmpty(f1SumFile))
            {
                return (null, false, null);
            }
        
            // A true result from FileDoesNotHaveIdentInLastTwoLines is reported as corrupt, and the
            // file name is added to the list.
            var fileIsCorrupt = CorruptFiles.FileDoesNotHaveIdentInLastTwoLines(f1SumFile);

            // The list always has exactly one entry, so callers must skip empty names rather than
            // count entries.
            return (File.GetLastWriteTime(f1SumFile), fileIsCorrupt, new() { fileIsCorrupt ? Path.GetFileName(f1SumFile) : "" });
        }
        catch (Exception)
        {
            // Any failure, including one inside the corruption check, gives the same result as "no
            // file found", so the two cases cannot be told apart.
            return (null, false, null);
        }
    }

    /// <summary>
    /// Same result shape as the SIN variant, but for ULS result listings. An MCHK1 listing is
    /// preferred and a PCHK1 listing is used only when no MCHK1 file is found.
    /// </summary>
    private static (DateTime? DateTime, bool FileIsCorrupt, List<string> CorruptFileNames) LastWaveWindCompletionDateTimeForUlsResultFile(string folder)
    {
        try
        {
            string windOutputFile = ExecutionFileHelper.GetFileWithThisPatternWithCompletePath(folder, "*MCHK1*.LIS");
            if (windOutputFile == string.Empty)
            {
                windOutputFile = ExecutionFileHelper.GetFileWithThisPatternWithCompletePath(folder, "*PCHK1*.LIS");
            }

            if (windOutputFile == string.Empty)
            {
                return (null, false, null);
            }

            // Corruption here means the file ends in null characters, not a missing identifier as
            // in the SIN check, so the two result types flag corruption by different rules.
            var fileIsCorrupt = CorruptFiles.FileEndsWithNullCharacters(windOutputFile, 5);

            // The collection expression builds a one-element List with the same empty-string
            // convention as the SIN variant.
            return (File.GetLastWriteTime(windOutputFile), fileIsCorrupt, [fileIsCorrupt ? Path.GetFileName(windOutputFile) : ""]);
        }
        catch (Exception)
        {
            return (null, false, null);
        }
    }

    /// <summary>
    /// The task returned by the async version is discarded and cell visibility is not refreshed.
    /// Callers therefore continue before the model update and the property notifications have
    /// finished.
    /// </summary>
    internal void UpdateModelWithWaveWindCombinationPartFromGrid(bool isClosing = false)
    {
        UpdateModelWithWaveWindCombinationPartFromGridAsync(isClosing,false);
        
    }

    /// <summary>
    /// Does nothing while several rows are being deleted or the window is closing. Otherwise it
    /// updates the model off the UI thread, optionally refreshes cell visibility, then notifies the
    /// bindings that depend on the combinations. Code after each await resumes on the caller's
    /// synchronisation context, so notifications raised from a UI-thread call happen on the UI
    /// thread.
    /// </summary>
    internal async Task UpdateModelWithWaveWindCombinationPartFromGridAsync(bool isClosing = false,bool updateCellVisibility=true)
    {
        if (IsDeletingMultipleRows)
        {
            return;
        }

        if (isClosing)
        {
            return;
        }

        await Task.Run(() =>
        {
            // The lock serialises overlapping calls so two runs never normalise rows and replace
            // Model.WaveWindCombination at the same time.
            lock (modelUpdateLock)
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug("UpdateModelWithWaveWindCombinationPartFromGridAsync");
                }

                UpdateModelWithWaveWindCombinationPartFromGridTask();
            }
        });

        if(updateCellVisibility)
            await UpdateCellVisibilityInfoInLoadCasesAsync();

        // These values are derived from the combinations, so they are raised only after the model
        // array has been replaced.
        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);
        OnPropertyChanged(() => DepthModifierMinMaxText);
        OnPropertyChanged(() => ResponseReconstructionFilesValidationResult);
        OnPropertyChanged(() => WadamFileValidationResult);

        FilterAnalysisState.UpdateFilterDisplayInformation(false);
        

    }

    /// <summary>
    /// A null Model leaves everything unchanged. An empty grid stores null, not an empty array, in
    /// the model. Otherwise every row is normalised and the model gets a fresh array snapshot.
    /// Exceptions are logged and swallowed, so a failing row leaves the previous model array in
    /// place.
    /// </summary>
    private void UpdateModelWithWaveWindCombinationPartFromGridTask()
    {
        try
        {
            if (Model == null)
                return;

            if (WaveWindCombinations.Count == 0)
            {
                Model.WaveWindCombination = null;
                return;
            }
        
            // The callback runs concurrently for different rows and edits the row it is given.
            Parallel.ForEach(WaveWindCombinations, CheckAndUpdateSomeDlcVariables);

            Model.WaveWindCombination = WaveWindCombinations.ToArray();
        }
        catch (Exception ex)
        {
            Log.Error("Exception in UpdateModelWithWaveWindCombinationPartFromGridTask => ",ex);
        }
    }

    /// <summary>
    /// Called once per row from the parallel loop. It gives a row an id if it has none, normalises
    /// its angles through InputCheck, and then passes the row to ModelFileAccess for the remaining
    /// DLC checks.
    /// </summary>
    private void CheckAndUpdateSomeDlcVariables(SesamWindExtensionSetUpWaveWindCombination combination)
    {
        // Checked per row as well, so a multi-row delete starting during the parallel loop stops
        // further edits.
        if(IsDeletingMultipleRows) return;

        // Rows need an id before the snapshot, because lookups such as waveWindCombinationLookup
        // are keyed by UniqueId.
        if (string.IsNullOrEmpty(combination.UniqueId))
            combination.UniqueId = UniqueIdForNewWaveWindCombination();

        // Update and check direction angles, they should be between 0 and 360 degrees
        combination.MainWaveDirection = InputCheck.GetDirectionBetween0And359(combination.MainWaveDirection, 1);
        combination.MainWaveDirection2 = InputCheck.GetDirectionBetween0And359(combination.MainWaveDirection2, 1);
        combination.WindDirection = InputCheck.GetDirectionBetween0And359(combination.WindDirection, 1);
        combination.WindDataRotation = InputCheck.GetDirectionBetween0And359(combination.WindDataRotation, 1);
        combination.InterfaceDisplacementRotation = InputCheck.GetDirectionBetween0And359(combination.InterfaceDisplacementRotation, 1);
        // Yaw error is passed 3 where the other angles pass 1.
        combination.YawError = InputCheck.GetDirectionBetween0And359(combination.YawError, 3);

        ModelFileAccess.CheckAndUpdateSomeDlcVariables(combination);
    }

    /// <summary>
    /// Writes pasted text into the property named by propertyName, found through reflection. An
    /// unknown name or empty text changes nothing. A double that fails to parse keeps its old
    /// value, while a bool that fails to parse becomes false. Any other type goes through
    /// Convert.ChangeType with the current culture, which throws on text it cannot convert, and the
    /// exception propagates to the caller.
    /// </summary>
    private static void SetPropertyValue(string propertyName, SesamWindExtensionSetUpWaveWindCombination combination, string valueToPaste)
    {
        var propertyInfo = combination.GetType().GetProperty(propertyName);
        
        if (propertyInfo == null || string.IsNullOrEmpty(valueToPaste))
        {
            return;
        }
        if (propertyInfo.PropertyType == typeof(double)) // handle target type double
        {
            // Comma becomes the decimal point, so "12,5" parses as 12.5. Text with both
            // separators, such as "1,234.5", becomes "1.234.5" and fails to parse, leaving the
            // value unchanged.
            valueToPaste = valueToPaste.Replace(',', '.');
            
            // NumberStyles.Any also accepts signs, exponents and currency symbols, for example
            // "1e3" gives 1000.
            var style = NumberStyles.Any;
            if (!string.IsNullOrEmpty(valueToPaste) && double.TryParse(valueToPaste,style,CultureInfo.InvariantCulture, out double dValue))
            {
                propertyInfo.SetValue(combination, dValue);
            }
        }
        else if (propertyInfo.PropertyType == typeof(bool)) // handle target type bool
        {
            // bool.TryParse accepts only "true" or "false" in any letter case, so text such as "1"
            // or "yes" takes the false branch.
            if (bool.TryParse(valueToPaste, out bool bValue))
            {
                propertyInfo.SetValue(combination, Convert.ChangeType(bValue, propertyInfo.PropertyType)); // uses internal bool conversion to construct the bool value 
            }
            else
            {
                propertyInfo.SetValue(combination, Convert.ChangeType(false, propertyInfo.PropertyType)); // fall back on false if not convertible.
            }
        }
        else
        {
            propertyInfo.SetValue(combination, Convert.ChangeType(valueToPaste, propertyInfo.PropertyType));
        }
    }
   
    /// <summary>
    /// Stores the grid's property-name list for use elsewhere in the class.
    /// </summary>
    internal void WaveWindDataGridProperties(List<string> properties)
    {
        waveWindCombinationDatagridProperties = properties;
    }

    /// <summary>
    /// Appends new rows after the model's existing ones, pushes the model into the grid, and for
    /// floating structures validates each new row's output folder. The caller's list is changed in
    /// place. Example: the model has 5 rows and the grid shows 5, 2 are added, so the progress bar
    /// counts 7 − 5 = 2.
    /// </summary>
    private async Task AddWaveWindToTheEndOfList(List<SesamWindExtensionSetUpWaveWindCombination> combinations, bool withStatusUpdate)
    {
        // The snapshot is taken first because InsertRange below prepends the existing rows to this
        // same list, and validation must cover only the new rows.
        var copyOfCombinations = combinations.ToImmutableList();

        if (Model.WaveWindCombination is { Length: > 0 })
            combinations.InsertRange(0, Model.WaveWindCombination);

        Model.WaveWindCombination = combinations.ToArray();

        var numberOfCombinationToAdd = Model.WaveWindCombination.Length - WaveWindCombinations.Count;

        // Only show progress bar in UI for applicable enabled features
        ProgressViewModel progressViewModel = null;
        if (!IsDosMode)
        {
            progressViewModel = CreateProgressWindow(numberOfCombinationToAdd, true);
        }

        await UpdateModelWithWaveWindCombinationPartToGrid(progressViewModel, withStatusUpdate);

        if (!IsDosMode)
        {
            FilterAnalysisState.UpdateFilterDisplayInformation(false);
            
            if (Model.ProjectSettings.StructureType == StructureType.Floating)
            {
                copyOfCombinations.ForEach(c =>
                {
                    // Validation uses the grid instance found by UniqueId. Rows missing from the
                    // lookup are skipped without a message.
                    if (!waveWindCombinationLookup.TryGetValue(c.UniqueId, out var waveWindCombination)) return;
                    
                    // Only the Bladed and Sima coupled types have an output folder to validate.
                    // Any other type skips validation.
                    switch (Model.ProjectSettings.CoupledAnalysisType)
                    {
                        case CoupledAnalysisType.Bladed:
                            ValidateInputFolder(c.BladedOutputFilesFolder, waveWindCombination);
                            break;
                        case CoupledAnalysisType.Sima:
                            ValidateInputFolder(c.SimaOutputFilesFolder, waveWindCombination);
                            break;
                    }

                });
            }
        }

        // The null-conditional is needed because no progress window exists in DOS mode.
        progressViewModel?.CloseProgressWindow();
        if (withStatusUpdate)
        {
            await UpdateStatusMessageOfAllWaveWindCombinationsAsync();
        }
    }

    /// <summary>
    /// The new row is selected before being appended, and no status refresh is run for a single
    /// added row.
    /// </summary>
    internal async Task AddNewRowToDataGrid(SesamWindExtensionSetUpWaveWindCombination newCombination)
    {
        newCombination.Selected = true;
        await AddWaveWindToTheEndOfList(new List<SesamWindExtensionSetUpWaveWindCombination>{newCombination},false);
    }
  
    /// <summary>
    /// Rows that have a wind input file get the requested value and all other rows get the
    /// opposite. Passing true therefore selects exactly the rows with a wind file.
    /// </summary>
    private void SelectAllWaveWindCombinationsWithWindFile(bool selected)
    {
        foreach (SesamWindExtensionSetUpWaveWindCombination combination in WaveWindCombinations)
        {
            SelectCombinationIfFileDefined(selected, combination.WindInputFile, combination);
        }

        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);

        // This resync is fire-and-forget, so the model may still hold the old selection when this
        // method returns.
        UpdateModelWithWaveWindCombinationPartFromGrid();
    }
    
    private void SelectAllWaveWindCombinationsWithInterfaceDisplacementFile(bool selected)
    {
        foreach (SesamWindExtensionSetUpWaveWindCombination combination in WaveWindCombinations)
        {
            SelectCombinationIfFileDefined(selected, combination.InterfaceDisplacementFile, combination);
        }
        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);

        UpdateModelWithWaveWindCombinationPartFromGrid();
    }

    /// <summary>
    /// Example: selected = true and an empty file gives Selected = false. The same call with a file
    /// path gives Selected = true.
    /// </summary>
    private static void SelectCombinationIfFileDefined(bool selected, string file,SesamWindExtensionSetUpWaveWindCombination combination)
    {
        if (string.IsNullOrEmpty(file))
        {
            combination.Selected = !selected;
            return;
        }

        combination.Selected = selected;
    }

    /// <summary>
    /// Sets every row to the same value, then resyncs the model and the filter display.
    /// </summary>
    internal void SelectAllWaveWindCombinations(bool selected)
    {
        foreach (SesamWindExtensionSetUpWaveWindCombination combination in WaveWindCombinations)
        {
            
            combination.Selected = selected;
        }
        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);

        UpdateModelWithWaveWindCombinationPartFromGrid();
        FilterAnalysisState.UpdateFilterDisplayInformation(false);
    }
    
    /// <summary>
    /// Fixed and floating structures look for results in different ways. Any other structure type
    /// leaves the selection unchanged but still raises the notifications and resyncs.
    /// </summary>
    public void SelectAllWaveWindCombinationsWithResults(bool selected)
    {
      
        switch (Model.ProjectSettings.StructureType)
        {
            case StructureType.Fixed:
                foreach (SesamWindExtensionSetUpWaveWindCombination combination in WaveWindCombinations)
                {
                    SelectWaveWindCombinationWithResultsForFixed(selected, combination);
                }
                break;
            case StructureType.Floating:
                // The project folder's directories are listed once and reused for every row
                // instead of being read per row.
                var foldersInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);
                foreach (SesamWindExtensionSetUpWaveWindCombination combination in WaveWindCombinations)
                {
                    SelectWaveWindCombinationWithResultsForFloating(selected, combination, foldersInProjectFolder);
                }
                break;
        }
        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);

        UpdateModelWithWaveWindCombinationPartFromGrid();
        FilterAnalysisState.UpdateFilterDisplayInformation(false);
    }

    /// <summary>
    /// Rows whose folders all contain result files get the requested value and the others get the
    /// opposite. Example: selected = false deselects rows with results and selects rows without
    /// them.
    /// </summary>
    private void SelectWaveWindCombinationWithResultsForFixed(bool selected, SesamWindExtensionSetUpWaveWindCombination combination)
    {
        combination.Selected = AllWaveWindCombinationFoldersContainResultFilesForFixed(combination, FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, combination)) ? selected : !selected;
    }

    /// <summary>
    /// Walks the currently unselected rows and selects those without results, because false is
    /// passed. Rows with results stay unselected. The walk stops after 10 new selections. Example:
    /// 25 unselected rows without results, and only the first 10 become selected. Rows already
    /// selected are never touched.
    /// </summary>
    public void SelectNextBatchOfUnselectedWaveWindCombinationsWithoutResults()
    {
        var foldersInProjectFolder = FindFolder.GetDirectoriesInFolder(ProjectFolderPath);

        // The query is lazy and is evaluated as the loop advances, so each row is tested when it
        // is reached.
        var unselectedCombinations =
            WaveWindCombinations
                .Where(c => !c.Selected);

        var selectedInThisRun = 0;

        foreach (var combination in unselectedCombinations)
        {
            switch (Model.ProjectSettings.StructureType)
            {
                case StructureType.Fixed:
                    SelectWaveWindCombinationWithResultsForFixed(false, combination);
                    break;
                case StructureType.Floating:
                    SelectWaveWindCombinationWithResultsForFloating(false, combination, foldersInProjectFolder);
                    break;
            }

            if (combination.Selected) selectedInThisRun++;

            if (selectedInThisRun >= 10) break;
        }

        OnPropertyChanged(() => NumberOfSelectedWindWaveCombinations);
        OnPropertyChanged(() => RunInCloudHeaderText);

        UpdateModelWithWaveWindCombinationPartFromGrid();
    }
    
    /// <summary>
    /// Clears the loaded project from the window. Editing is disabled both first and last, so it
    /// ends disabled whatever the property setters in between do.
    /// </summary>
    internal void DisableAndEmptyMainWindow()
    {
        MainWindowFieldsEnabled = false;
        ResetToDefaultWorkspaceValues();

        if (!string.IsNullOrEmpty(StructureFile))
        {
            StructureFile = string.Empty;
        }

        // The node fields are reset only for fixed structures in the superelement sequential
        // workflow.
        if (Model?.ProjectSettings?.StructureType == StructureType.Fixed && Model?.ProjectSettings?.WorkflowType == WorkflowType.SuperelementSequential)
        {
            WindForceNode = 0;
            WindForceNodeCoordinates = string.Empty;
            InternalNodeNr = 0;
            ExternalNodeNr = 0;
        }

        ShallDoStressStiffening = false;
        
        SetSimulationLengthAndTimeSteps(0, 0, 0, 0, false);
        SetRampUp(false, false, 0, (int)RampUpTypes.Linear);

        Depth = 0;
        BelowMud = 0;

        ShallRunSplice = false;
        // Null-conditional clears allow for tables that were never created.
        WaveWindCombinations?.Clear();
        UlsMemberResultsTable?.Clear();
        UlsPunchResultsTable?.Clear();
        ResultsTable?.Clear();

        ProjectFile = string.Empty;

        MainWindowFieldsEnabled = false;
    }

    /// <summary>
    /// Appends warnings to the top bar for applications not listed in AVM and, outside the floating
    /// workflow, for a framework too old for pile-soil. Names are joined with ", " and the last
    /// separator becomes " and ", so A, B and C gives "A, B and C". Existing bar text is kept, and
    /// exceptions are only logged.
    /// </summary>
    internal void VerifySesamApplicationsInAvm(IEnumerable<string> applicationsToCheck)
    {
        try
        {
            string applications = string.Empty;
            string separator = string.Empty;
            
            //Check for missing applications in AVM
            foreach (var application in applicationsToCheck.Where(application => !InstalledVersions.ApplicationIsListedInAvm(application)))
            {
                ShowTopWarningBarText = Visibility.Visible;
                applications = applications + separator + application;
                separator = ", ";
            }
            if (applications != string.Empty)
            {
                applications = Change.ReplaceLastOccurrence(applications, separator, " and ");
                TopWarningBarText = TopWarningBarText + " Warning: " + applications + " not installed. ";
                ShowTopWarningBarText = Visibility.Visible;
            }
            
            if (FloatingWorkflowOn)
                return;

            //Check framework version is installed
            Version frameworkVersionNumber = new Version(InstalledVersions.FrameworkVersionNumber());
            // The Contains check stops the framework warning from being appended twice when this
            // runs again.
            if (!FrameworkVersionOkForPileSoil() && !TopWarningBarText.Contains("Framework"))
            {
                Version requiredFramework = new Version(FrameworkVersionRequiredForPileSoil);
                TopWarningBarText += $" Warning: Framework version too old. Must be {requiredFramework} or newer. Found {frameworkVersionNumber}";
                ShowTopWarningBarText = Visibility.Visible;
            }
        }

        catch (Exception ex)
        {
            Log.Error("Exception in: VerifySesamApplicationsInAvm => ", ex);
        }
    }

    /// <summary>
    /// Only raises the notification. The value is recomputed by the getter, which also updates the
    /// BHawC tooltip.
    /// </summary>
    public void UpdateButtonsOnWaveWindCombinationTab()
    {
        OnPropertyChanged(() => ReadyToStartNewBHawCProcessEnabled);
    }
    
    /// <summary>
    /// Re-enumerates the grid on every call, because SelectedWaveWindCombinations is a lazy query.
    /// </summary>
    internal int GetNumberOfWaveWindCombinationsToRun()
    {
        return SelectedWaveWindCombinations.Count();
    }
    
    /// <summary>
    /// Returns the default folder path when that exact path is in the supplied set. Otherwise it
    /// falls back to a directory matching the tag or the row's UniqueId. The set must contain full
    /// paths built the same way as Path.Combine for the fast match to succeed.
    /// </summary>
    internal static string GetWaveWindCombinationDirectory(SesamWindExtensionSetUpWaveWindCombination combination, string projectFolderPath, HashSet<string> directoriesInProjectFolder)
    {
        var directoryWithTag =
            FileUtils.GenerateDirectoryNameForWaveWindCombination(combination);

        var directoryPath = Path.Combine(projectFolderPath, directoryWithTag);

        if (directoriesInProjectFolder.Contains(directoryPath))
            return directoryPath;

        return FindFolder.ThatContainsOneOfTheseTexts(directoriesInProjectFolder, directoryWithTag,
            combination.UniqueId);

    }
    
    /// <summary>
    /// DOS mode always replaces without asking, and this check comes before the path check, so even
    /// an empty path returns true there. Outside DOS mode an empty path returns false, a missing
    /// file returns true, and an existing file asks the user with OK meaning replace.
    /// </summary>
    private bool ShallExistingFileBeReplaced(string filePath)
    {
        if (IsDosMode)
        {
            return true;
        }

        if (string.IsNullOrEmpty(filePath)) return false;
        
        if (!File.Exists(filePath))
        {
            return true;
        }
        
        string fileName = Path.GetFileName(filePath);

        MessageWindow mbr = new MessageWindow("The file '" + fileName + "' exists. Reset to Default?", "Reset to Default",MessageBoxButton.OKCancel,Settings.Default.WindowScaleFactor);
        mbr.ShowDialog();

        return mbr.Result == MessageBoxResult.OK;
    }

    /// <summary>
    /// The getter sets the BHawC tooltip as a side effect on every read.
    /// </summary>
    private bool ReadyToStartNewBHawCProcessEnabled
    {
        get
        {
            return CanRunSelectedWindWaveCombinations();
        }
    }

    /// <summary>
    /// The setter notifies even when the value is unchanged.
    /// </summary>
    public string StartProcessingButtonToolTipText
    {
        get => startProcessingButtonToolTipText;
        set
        {
            startProcessingButtonToolTipText = value;
            OnPropertyChanged(() => StartProcessingButtonToolTipText);
        }
    }
    
    private string StartProcessingForBHawCButtonToolTipText
    {
        get => startProcessingForBHawCButtonTool;
        set
        {
            startProcessingForBHawCButtonTool = value;
            OnPropertyChanged(() => StartProcessingForBHawCButtonToolTipText);
        }
    }

    /// <summary>
    /// A deferred query, so each enumeration reflects the rows' current Selected flags.
    /// </summary>
    internal IEnumerable<SesamWindExtensionSetUpWaveWindCombination> SelectedWaveWindCombinations => WaveWindCombinations.Where(wwc => wwc.Selected);

    /// <summary>
    /// Returns true unless quasi-static analysis is on, DOS mode is off, seismic input is allowed,
    /// the workflow is superelement sequential, and a selected model row has a seismic file. In
    /// that case the user's OK or Cancel decides. Selection is read from the model array, so it
    /// reflects the last grid-to-model sync.
    /// </summary>
    private bool CheckQuasiStaticAnalysisAndSeismicAccelerations()
    {
        if (DoQuasiStaticAnalysis && !IsDosMode && !DoNotUseSeismic)
        {
            if (Model is { ProjectSettings.WorkflowType: WorkflowType.SuperelementSequential })
            {
                var condition = Model.WaveWindCombination
                    .Any(c => c.Selected
                              && !string.IsNullOrEmpty(c.SeismicAccelerationInputFile));
                
                if (condition)
                {
                    MessageWindow reply = new MessageWindow(
                        "Seismic Acceleration files cannot be used when performing a Quasi-Static analysis, " +
                                                            $"these files will therefore be ignored.{Environment.NewLine}" +
                                                            $"This may cause prescribed nodes to not have any assigned seismic input which " +
                                                            $"will stop the analysis.{Environment.NewLine}{Environment.NewLine}Do you want to continue?",
                        "Quasi-Static analysis and Seismic accelerations",
                        MessageBoxButton.OKCancel,Settings.Default.WindowScaleFactor);
                    reply.ShowDialog();
                
                    return reply.Result == MessageBoxResult.OK;
                }
            }
        }

        return true;
    }
    
    /// <summary>
    /// On invalid spectrum input it shows a dialog outside DOS mode, logs the error in every mode,
    /// and returns false so the run is not started.
    /// </summary>
    private bool CheckWaveSpectrum()
    {
        if (AnyDlcWithInvalidWaveSpectrum())
        {
            if (!IsDosMode)
                new MessageWindow("There are errors in the wave spectrum input for at least one of the selected design load cases.\n\nThe analysis will not be started.",
                    "Wave Spectrum Error", MessageBoxButton.OK, Settings.Default.WindowScaleFactor).ShowWindow();

            Log.Error("There are errors in the wave spectrum input for at least one of the selected design load cases.\n\nThe analysis will not be started.");
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Only fixed structures in the superelement sequential workflow are checked. Other setups
    /// report no invalid spectrum. A spectrum is validated only when its enabled flag is set, so an
    /// invalid WaveSpectrum2 with Spectrum2Enabled off does not count.
    /// </summary>
    internal bool AnyDlcWithInvalidWaveSpectrum()
    {
        if (Model.ProjectSettings.StructureType != StructureType.Fixed)
            return false;
        if (Model.ProjectSettings.WorkflowType != WorkflowType.SuperelementSequential)
            return false;
        
        return WaveWindCombinations.Any(w => w.Selected && ( (w.SpectrumEnabled && !ValidateWaveSpectrum.Validate(w.WaveSpectrum)) || ( w.Spectrum2Enabled && !ValidateWaveSpectrum.Validate(w.WaveSpectrum2))));
    }

    /// <summary>
    /// Queued on the UI dispatcher at background priority, so it runs after pending higher-priority
    /// work and the caller returns at once. Without an application dispatcher nothing runs. The
    /// dialog is only a warning and does not undo the analysis type change.
    /// </summary>
    private void CheckAnalysisTypeChange()
    {
        Application.Current?.Dispatcher.BeginInvoke(DispatcherPriority.Background,
            new Action(() =>
            {
                if (Model?.WaveWindCombination == null || !Model.WaveWindCombination.Any() || IsDosMode || IsDosAndCloudMode)  
                    return;

                if (!Model.WaveWindCombination.Any(LoadCaseHasDirectoryWithFiles))
                    return;
                
                MessageWindow message = new MessageWindow($"Files generated for one Analysis Type should not be re-used in an analysis with another Analysis Type due to conflicting data.{Environment.NewLine}Running a partial analysis may produce incorrect results.{Environment.NewLine}{Environment.NewLine}"+
                                   "It is recommended to delete all files in all load case folders before starting any analysis.","Change of Analysis Type",
                    MessageBoxButton.OK,Settings.Default.WindowScaleFactor);
                message.ShowDialog();
            }));
    }

    /// <summary>
    /// Checks files directly in the row's default folder, then files one level down. Deeper nesting
    /// is not examined, so a file only in folder\a\b gives false.
    /// </summary>
    private bool LoadCaseHasDirectoryWithFiles(SesamWindExtensionSetUpWaveWindCombination combination)
    {
        //Folders
        var directoryPath = FileUtils.GenerateDefaultPathForWaveWindCombination(ProjectFolderPath, combination);

        if (!Directory.Exists(directoryPath))
            return false;
        
        //There is one file
        if (Directory.GetFiles(directoryPath).Length != 0)
            return true;
        
        //There are folders that are not empty
        return Directory.GetDirectories(directoryPath).Any(directory => Directory.GetFiles(directory).Length != 0);
    }

    /// <summary>
    /// Returns false when NumberOfWindWaveCombinations is zero or less, when tasks are executing,
    /// or when the superelement sequential workflow has no structure file. The tooltip is updated
    /// only in the first case and on success, so the other refusals keep the previous tooltip.
    /// </summary>
    private bool CanRunSelectedWindWaveCombinations()
    {
        if (NumberOfWindWaveCombinations <= 0)
        {
            StartProcessingForBHawCButtonToolTipText = "Please select one or more combinations.";
            return false;
        }

        if (TasksInExecution.Any())
        {
            return false;
        }

        if (Model.ProjectSettings.WorkflowType == WorkflowType.SuperelementSequential)
        {
            if (string.IsNullOrEmpty(Model.ProjectSettings?.StructureFile))
            {
                return false;
            }
        }

        StartProcessingForBHawCButtonToolTipText = "Converts selected combinations to SuperElement.";
        return true;
    }
}
