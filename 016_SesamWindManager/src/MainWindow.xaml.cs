/*
 * Code-behind for the main window. It builds the view model from the launch arguments, restores
 * the saved window bounds and leaves project loading to the Loaded event, which reads the
 * load-option fields the constructors set. Grid events on the wave/wind combination tables become
 * view-model calls. Several flags coordinate selection, editing, deletion and refresh so that a
 * new row, a row commit or a collection-view refresh does not collide with an operation already in
 * progress. Keyboard shortcuts, zoom and menu clicks forward to view-model methods. Closing saves
 * the setup, stores the window bounds, logs telemetry and releases licenses before the application
 * shuts down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using MELVENIX.Sesam.Wind.Common;
using MELVENIX.Sesam.Wind.Entitlement;
using MELVENIX.Sesam.Wind.Helpers.AppStarter;
using MELVENIX.Sesam.Wind.Helpers.File;
using MELVENIX.Sesam.Wind.Helpers.Windows;
using MELVENIX.Sesam.Wind.Helpers.Windows.MessageWindow;
using MELVENIX.Sesam.Wind.Helpers.Windows.Xaml;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Controls;
using SesamWindManager.Properties;
using SesamWindManager.ViewModel;
using SesamWindModel;

namespace SesamWindManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection. The level
        /// checks below avoid building log messages when those levels are off.
        /// </summary>
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// Shared value converter attached to every damage column that UpdateFlsResultColumns
        /// builds.
        /// </summary>
        private static readonly DamageFormatter DamageFormatter = new DamageFormatter();

        /// <summary>
        /// Set at the end of each successful constructor. WindowClosing sends the session duration
        /// only when this is not the default value, so a constructor that fails before that point
        /// reports no duration.
        /// </summary>
        private readonly DateTime applicationStartTime;
        private readonly MainWindowViewModel viewModel;
        /// <summary>
        /// Rows selected in the fixed-structure grid while its selection unit is FullRow, kept in
        /// step by DataGrid_SelectionChanged. The select and unselect buttons act on this list, not
        /// on the grid's SelectedItems.
        /// </summary>
        private readonly List<SesamWindExtensionSetUpWaveWindCombination> selectedRows = new List<SesamWindExtensionSetUpWaveWindCombination>();
        /// <summary>
        /// Binding paths of the columns whose edited text is also checked as an input folder when a
        /// cell edit ends.
        /// </summary>
        private readonly string[] requireInputFolderValidation = { nameof(SesamWindExtensionSetUpWaveWindCombination.BladedOutputFilesFolder), nameof(SesamWindExtensionSetUpWaveWindCombination.SimaOutputFilesFolder) };
        /// <summary>
        /// Cleared by the grid's PreviewKeyDown for PageDown, Home, End and Delete, and read by
        /// DataGrid_SelectionChanged. When false, landing on a non-combination item clears the
        /// selection instead of adding a new row.
        /// </summary>
        private bool addLoadCaseWhenSelectionIsChanged = true;
        /// <summary>
        /// Re-entrancy guard. Committing the row from inside CellEditEnding can raise
        /// CellEditEnding again, and this flag stops that nested call from committing once more.
        /// </summary>
        private bool isManualEditCommit;
        /// <summary>
        /// Load options read by MainWindow_OnLoaded. ResetLoadOptions clears all four, and each
        /// constructor then sets the ones for its launch mode.
        /// </summary>
        private bool tryLaunchPreviouslyLoadedProject;
        private string projectFolder;
        private string projectFile;
        private bool createNewProject;

        /// <summary>
        /// Launch without a path. The view model is created before InitializeComponent, and the
        /// last used project is reopened later, once license validation completes.
        /// </summary>
        public MainWindow()
        {
            viewModel = new MainWindowViewModel { MainWindow = this };
            viewModel.FilterAnalysisState.OnRefreshRequired += RefreshView;
            viewModel.OnRefreshGridRequired += RefreshSizeAndVisibleProperties;
            DataContext = viewModel;
            InitializeComponent();

            DataGridClipboardHelper.Register(this);

            // Must run before tryLaunchPreviouslyLoadedProject is set below, because it clears
            // that flag.
            ResetLoadOptions();
            
            // The screen list is enumerated and serialized to JSON only when debug logging is on.
            if (Log.IsDebugEnabled)
            {
                var screens = System.Windows.Forms.Screen.AllScreens.ToList();
                Log.Debug("User's display setup: " + Newtonsoft.Json.JsonConvert.SerializeObject(screens));
            }

            GetWindowSizeAndPosition();
            this.tryLaunchPreviouslyLoadedProject = true;

            //Set default order SesamWind columns
            viewModel.WaveWindDataGridProperties(GetWaveWindCombinationProperties());

            // Telemetry is optional, so the null-conditional call skips logging when no proxy
            // exists.
            viewModel.TelemetryProxy?.LogApplicationStart();
            this.applicationStartTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Launch with a single path. A path ending in XML is split into folder and file, and
        /// anything else is taken as the project folder. For example, proj\Model.xml gives folder
        /// proj and file Model.xml. A plain proj gives folder proj and a null file, and
        /// MainWindow_OnLoaded then loads the default model file name.
        /// </summary>
        public MainWindow(string projectPath)
        {
            try
            {
                if (Log.IsInfoEnabled)
                {
                    Log.Info($"{MethodBase.GetCurrentMethod()?.Name} - {nameof(projectPath)}: {projectPath}");
                }

                InitializeComponent();

                DataGridClipboardHelper.Register(this);

                ResetLoadOptions();

                // ToUpper makes the check ignore case, so .xml and .XML both match. Because the
                // check has no dot, a name such as projxml also matches.
                if (projectPath.ToUpper().EndsWith("XML"))
                {
                    this.projectFolder = Path.GetDirectoryName(projectPath);
                    this.projectFile = Path.GetFileName(projectPath);
                    viewModel = new MainWindowViewModel(this.projectFolder, this.projectFile, AppStyle.GUI) { MainWindow = this };
                    if (Log.IsInfoEnabled)
                    {
                        Log.Info($"{MethodBase.GetCurrentMethod()?.Name} - Launched SesamWind with with folder {Path.GetDirectoryName(projectPath)} and filename {Path.GetFileName(projectPath)}");
                    }
                }
                else
                {
                    this.projectFolder = projectPath;
                    viewModel = new MainWindowViewModel(projectPath, AppStyle.GUI);
                    if (Log.IsInfoEnabled)
                    {
                        Log.Info($"{MethodBase.GetCurrentMethod()?.Name} - Launched SesamWind with with folder {projectPath} and default filename SesamWindModel.xml");
                    }
                }
                
                // The refresh events are wired only here because either branch above may be the
                // one that creates the view model.
                viewModel.FilterAnalysisState.OnRefreshRequired += RefreshView;
                viewModel.OnRefreshGridRequired += RefreshSizeAndVisibleProperties;
                DataContext = viewModel;

                GetWindowSizeAndPosition();

                viewModel.WaveWindDataGridProperties(GetWaveWindCombinationProperties());

                viewModel.TelemetryProxy?.LogApplicationStart();
                this.applicationStartTime = DateTime.UtcNow;
            }
            catch (Exception e)
            {
                // Any failure above falls back to a default view model so the window can still
                // open. On this path only the filter refresh is subscribed, and the start time
                // stays default, so closing reports no duration.
                Log.Error("Exception in:" + MethodBase.GetCurrentMethod()?.Name + " => ", e);
                viewModel = new MainWindowViewModel();
                viewModel.FilterAnalysisState.OnRefreshRequired += RefreshView;
                DataContext = viewModel;

                GetWindowSizeAndPosition();
            }
        }

        /// <summary>
        /// Launch with an explicit folder and file, optionally as a new workspace. The flag goes
        /// both to the view model and to createNewProject, so MainWindow_OnLoaded passes it on to
        /// LoadProject.
        /// </summary>
        public MainWindow(string projectFolder, string projectFile, bool newWorkspace = false)
        {
            Log.Info("MainWindow");

            InitializeComponent();

            DataGridClipboardHelper.Register(this);

            ResetLoadOptions();

            this.projectFolder = projectFolder;
            this.projectFile = projectFile;
            this.createNewProject = newWorkspace;

            viewModel = new MainWindowViewModel(projectFolder, projectFile, AppStyle.SesamWindExtensions, newWorkspace);
            viewModel.FilterAnalysisState.OnRefreshRequired += RefreshView;
            viewModel.OnRefreshGridRequired += RefreshSizeAndVisibleProperties;
            Log.Info("Launched SesamWind with with folder " + projectFolder + " and filename " + projectFile);
            DataContext = viewModel;

            //Set default value for DeveloperModeEnabled
            viewModel.DeveloperModeEnabled = Visibility.Collapsed;

            GetWindowSizeAndPosition();

            viewModel.WaveWindDataGridProperties(GetWaveWindCombinationProperties());

            viewModel.TelemetryProxy?.LogApplicationStart();
            this.applicationStartTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Restores the saved bounds through the WindowPosition helpers. Top and left are snapped
        /// inside the primary screen, and height and width are derived from the saved values and
        /// the primary screen size. Maximized state is applied last, so the bounds set just before
        /// it become the restore bounds.
        /// </summary>
        private void GetWindowSizeAndPosition()
        {
            Top = WindowPosition.TopLeftHeightWidth.SnapMainWindowTopValueInsideWindow(Settings.Default.MainWindowPositionTop,
                Settings.Default.MainWindowSizeHeight, SystemParameters.PrimaryScreenHeight);
            Left = WindowPosition.TopLeftHeightWidth.SnapMainWindowLeftValueInsideWindow(Settings.Default.MainWindowPositionLeft, SystemParameters.PrimaryScreenWidth, Settings.Default.MainWindowSizeWidth); 
            Height = WindowPosition.TopLeftHeightWidth.GetMainWindowHeightValue(Settings.Default.MainWindowSizeHeight, SystemParameters.PrimaryScreenHeight);
            Width = WindowPosition.TopLeftHeightWidth.GetMainWindowWidthValue(Settings.Default.MainWindowSizeWidth, SystemParameters.PrimaryScreenWidth);
            if (Settings.Default.MainWindowSizeMaximized)
            {
                WindowState = WindowState.Maximized;
            }
        }

        /// <summary>
        /// Runs the closing sequence in order: optional confirmation, automatic save of the setup,
        /// storing the window bounds, telemetry, license release and application shutdown. A close
        /// can be cancelled only at the confirmation step; every step after it runs for each close
        /// that goes ahead.
        /// </summary>
        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("WindowClosing");
            }

            // Confirmation is skipped in DOS mode or when the view model does not require it. A
            // refusal cancels the close before anything is saved.
            if (!viewModel.IsDosMode && viewModel.UserShallConfirmShutdown)
                if (!viewModel.CheckIfApplicationShallClose())
                {
                    e.Cancel = true;
                    return;
                }

            //Make an automatically save in case the user forgets to save the SesamWind_Setup.xml file.
            if (viewModel.CanSaveSetUpFile())
                viewModel.SaveSetUpFile(true);

            // While maximized, Top, Left, Width and Height describe the maximized window, so
            // RestoreBounds is stored instead. On the next start the normal size is restored and
            // the flag maximizes the window again.
            if (this.WindowState == WindowState.Maximized)
            {
                Settings.Default.MainWindowPositionTop = this.RestoreBounds.Top;
                Settings.Default.MainWindowPositionLeft = this.RestoreBounds.Left;
                Settings.Default.MainWindowSizeHeight = this.RestoreBounds.Height;
                Settings.Default.MainWindowSizeWidth = this.RestoreBounds.Width;
                Settings.Default.MainWindowSizeMaximized = true;
            }
            else
            {
                Settings.Default.MainWindowPositionTop = this.Top;
                Settings.Default.MainWindowPositionLeft = this.Left;
                Settings.Default.MainWindowSizeHeight = this.Height;
                Settings.Default.MainWindowSizeWidth = this.Width;
                Settings.Default.MainWindowSizeMaximized = false;
            }

            // Writes the user settings; without this call the values assigned above are lost at
            // shutdown.
            Settings.Default.Save();

            // Session length is sent in whole minutes, rounded half away from zero. For example,
            // 2.5 minutes gives 3 and 0.4 minutes gives 0.
            if (this.applicationStartTime != default)
            {
                int minutes = (int)Math.Round((DateTime.UtcNow - applicationStartTime).TotalMinutes, MidpointRounding.AwayFromZero);
                viewModel.TelemetryProxy?.LogEvent("GUI Closed", null, new Dictionary<string, double>() { { "Duration", minutes } });
            }

            // Releases the entitlement licenses and logs the message part of the returned tuple.
            // It then ends the application so that no other open window keeps the process running.
            Log.Info(EntitlementCheck.ReleaseAllThalesLicenses().Item2);
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Hides the warning bar at the top when it is clicked.
        /// </summary>
        private void Remove_StatusLine(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            viewModel.ShowTopWarningBarText = Visibility.Collapsed;
        }

        /// <summary>
        /// Each of these error handlers runs when WPF validation reports an error on one input and
        /// sets the matching error flag on the view model. They only ever set their flag to true.
        /// </summary>
        private void WindForceNode_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.WindForceNodeError = true;
        }

        private void TimeIncrement_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.TimeIncrementError = true;
        }

        private void LifetimeFramework_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.LifetimeFrameworkError = true;
        }

        private void Depth_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.DepthError = true;
        }

        private void SeastateSimlength_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.SeastateSimlengthError = true;
        }

        private void SmallestWavePeriod_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.SmallestWavePeriodError = true;
        }

        private void TimeStep_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.TimeStepError = true;
        }

        private void RampUpTime_Error(object sender, System.Windows.Controls.ValidationErrorEventArgs e)
        {
            viewModel.RampUpTimeError = true;
        }

        /// <summary>
        /// SelectionChanged is a routed event, so grids and combo boxes inside the tabs bubble up
        /// to this handler too. The single-item and TabItem checks keep only real tab switches.
        /// Leaving the combinations tab first awaits writing its grid rows to the model. Entering
        /// that tab refreshes its buttons and then its per-cell visibility data.
        /// </summary>
        private async void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems is { Count: 1 } && e.RemovedItems[0] is TabItem tabItemHidden)
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug($"TabControl_SelectionChanged - hiding tab: {tabItemHidden?.Name}");
                }
                // hide tab
                if (tabItemHidden.Equals(this.WaveWindCombinations))
                {
                    // make sure grid changes are written to model before switching to another tab
                    await viewModel.UpdateModelWithWaveWindCombinationPartFromGridAsync(isClosing:false, updateCellVisibility:true);
                }
            }

            if (e.AddedItems is { Count: 1 } && e.AddedItems[0] is TabItem tabItemShown)
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug($"TabControl_SelectionChanged - showing tab: {tabItemShown?.Name}");
                }
                //Suppress: visible dotted keyboard rectangle surrounding the contents of tab item after select tab item with mouse click. 
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(tabItemShown), null); //Keyboard Rectangle
                if (tabItemShown.Equals(this.WaveWindCombinations))
                {
                    viewModel.UpdateButtonsOnWaveWindCombinationTab();
                    await viewModel.UpdateCellVisibilityInfoInLoadCasesAsync();
                }
            }
        }

        /// <summary>
        /// Handles Ctrl+V in a grid. With whole rows selected, rows are pasted through the view
        /// model. With only cells selected, values are pasted cell by cell, and a non-empty result
        /// string means the paste was refused, which is shown in a dialog. Exceptions are logged
        /// here because an async void handler has no caller that could catch them.
        /// </summary>
        private async void DataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (Log.IsDebugEnabled)
                {
                    Log.Debug("DataGrid_KeyDown");
                }
                if (e.Key == Key.V && Keyboard.Modifiers == ModifierKeys.Control)
                {
                    DataGrid dgSender = (DataGrid)sender;
                    if (dgSender.SelectedItems.Count > 0)
                    {
                        viewModel.PasteFromClipboardToWaveWindCombinationGrid();
                    }
                    else if (dgSender.SelectedCells.Count > 0)
                    {
                        // Handled is set before the await. Once the handler yields, WPF has
                        // already finished routing the key, and a later assignment could no longer
                        // stop the grid's own paste.
                        e.Handled = true;
                        string pasteFileResult = await viewModel.PasteFromClipboardToSingleCells(dgSender.SelectedCells);
                        if (!string.IsNullOrEmpty(pasteFileResult))
                        {
                            var messageWindow = new MessageWindow("Cannot paste cells", "File exists", MessageBoxButton.OK, scaleFactor: viewModel.WindowScaleFactor);
                            messageWindow.ShowDialog();
                        }
                    }

                    // Marks the key as handled in the row-paste and no-selection cases too, so
                    // Ctrl+V never reaches the grid's default handling.
                    e.Handled = true;
                }
            }
            catch (Exception exception)
            {
                Log.Error("Exception in DataGrid_KeyDown: ", exception);
            }
        }

        /// <summary>
        /// Returns the binding paths of the visible columns in the grid for the current structure
        /// type, always led by Selected; the constructors pass this list to
        /// WaveWindDataGridProperties. Any structure type other than fixed or floating gives an
        /// empty list.
        /// </summary>
        public List<string> GetWaveWindCombinationProperties()
        {
            List<string> GetVisibleDataGridTextColumns(IEnumerable<DataGridColumn> columns)
            {
                var propertyNames = new List<string> {nameof(SesamWindExtensionSetUpWaveWindCombination.Selected)};
                var dataGridTextColumnType = typeof(DataGridTextColumn);
                var dataGridNumericColumnType = typeof(DataGridNumericColumn);
                // Only columns whose exact type is the text or numeric column are listed, in
                // Columns collection order. Only Collapsed columns are dropped, so a Hidden column
                // is still listed. Example: visible columns bound to A and B plus a collapsed C
                // give Selected, A, B.
                propertyNames.AddRange(columns.Where(column => 
                            (column.GetType() == dataGridTextColumnType || column.GetType() == dataGridNumericColumnType) && 
                            column.Visibility != Visibility.Collapsed)
                        .Select(column => (DataGridTextColumn)column)
                        .Select(textColumn => (Binding)textColumn.Binding)
                        .Select(binding => binding.Path.Path)
                        .Select(propertyName => propertyName));
                return propertyNames;
            }

            return viewModel.Model.ProjectSettings.StructureType switch
            {
                StructureType.Fixed => GetVisibleDataGridTextColumns(dgWaveWindCombinations.Columns),
                StructureType.Floating => GetVisibleDataGridTextColumns(dgWaveWindCombinationsFloat.Columns),
                _ => new List<string>()
            };
        }

        /// <summary>
        /// Window-wide shortcuts. Ctrl+1 to Ctrl+4, on the main row or the keypad, pick tabs
        /// through ShowTabWithThisIndex. Ctrl with N, O, S, W or Z runs the matching view-model
        /// action only when its Can check passes, and Ctrl with plus, minus or 0 zooms.
        /// Ctrl+Alt+Shift+R with the left mouse button held toggles developer mode and reports the
        /// change in the status line.
        /// </summary>
        private void MainWindow_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case Key.D1:
                    case Key.NumPad1:
                        ShowTabWithThisIndex(0);
                        break;
                    case Key.D2:
                    case Key.NumPad2:
                        ShowTabWithThisIndex(1);
                        break;
                    case Key.D3:
                    case Key.NumPad3:
                        ShowTabWithThisIndex(2);
                        break;
                    case Key.D4:
                    case Key.NumPad4:
                        ShowTabWithThisIndex(3);
                        break;
                    case Key.N:
                        if (viewModel.CanCreateNewProject())
                        {
                            viewModel.CreateNewProject();
                        }

                        break;
                    case Key.O:
                        if (viewModel.CanOpenProjectFile())
                        {
                            viewModel.OpenProjectFile();
                        }

                        break;
                    case Key.S:
                        // Ctrl+S passes false to both the check and the save, while the automatic
                        // save on closing passes true.
                        if (viewModel.CanSaveSetUpFile(false))
                        {
                            viewModel.SaveSetUpFile(false);
                        }

                        break;
                    case Key.W:
                        if (viewModel.CanExploreCurrentWorkspace())
                        {
                            viewModel.ExploreCurrentWorkspace();
                        }

                        break;
                    case Key.Z:
                        if (viewModel.CanUndoDeleteWaveWindCombinations())
                        {
                            viewModel.UndoDeleteWaveWindCombinations();
                        }

                        break;
                    case Key.OemPlus:
                    case Key.Add:
                        // The zoom handlers do not use their arguments, so null is passed.
                        ZoomIn(null, null);
                        break;
                    case Key.OemMinus:
                    case Key.Subtract:
                        ZoomOut(null, null);
                        break;
                    case Key.D0:
                    case Key.NumPad0:
                        ZoomToDefault(null, null);
                        break;
                }
            }
            if (Keyboard.Modifiers == (ModifierKeys.Control | ModifierKeys.Alt | ModifierKeys.Shift))
            {
                if (e.Key == Key.R && Mouse.LeftButton == MouseButtonState.Pressed)
                {
                    if (viewModel.DeveloperModeEnabled == Visibility.Collapsed)
                    {
                        viewModel.DeveloperModeEnabled = Visibility.Visible;
                        viewModel.ActualStatus = "Developer mode enabled.";
                    }
                    else
                    {
                        viewModel.DeveloperModeEnabled = Visibility.Collapsed;
                        viewModel.ActualStatus = "Developer mode disabled.";
                    }
                }
            }
        }

        /// <summary>
        /// Sets the scale factor to exactly 1. Steps of 5 percent in and out do not cancel each
        /// other, so this reset is the way back to 100 percent.
        /// </summary>
        private void ZoomToDefault(object sender, RoutedEventArgs routedEventArgs)
        {
            viewModel.WindowScaleFactor = 1;
            RefreshStructureLoadsWidth();
        }

        /// <summary>
        /// Shrinks by 5 percent of the current factor. Each step is relative, so starting from 1.05
        /// this gives 0.9975, not 1.
        /// </summary>
        private void ZoomOut(object sender, RoutedEventArgs routedEventArgs)
        {
            viewModel.WindowScaleFactor -= (viewModel.WindowScaleFactor * 0.05);
            RefreshStructureLoadsWidth();
        }

        /// <summary>
        /// Grows by 5 percent of the current factor, so steps compound: 1, then 1.05, then 1.1025.
        /// The file-grid widths are synced again after the layout adapts to the new scale.
        /// </summary>
        private void ZoomIn(object sender, RoutedEventArgs routedEventArgs)
        {
            viewModel.WindowScaleFactor += (viewModel.WindowScaleFactor * 0.05);
            RefreshStructureLoadsWidth();
        }

        /// <summary>
        /// Ctrl plus the mouse wheel zooms by the same relative 5 percent as the keyboard; without
        /// Ctrl the method returns at once. A Delta of 0 leaves the factor unchanged but still
        /// syncs the widths again.
        /// </summary>
        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            if (e.Delta > 0)
                viewModel.WindowScaleFactor += (viewModel.WindowScaleFactor * 0.05);
            else if (e.Delta < 0)
                viewModel.WindowScaleFactor -= (viewModel.WindowScaleFactor * 0.05);
            RefreshStructureLoadsWidth();
        }

        /// <summary>
        /// The Paste command on the grid pastes whole rows, the same way as Ctrl+V with rows
        /// selected.
        /// </summary>
        private void DataGrid_Paste(object sender, System.Windows.RoutedEventArgs args)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("DataGrid_Paste");
            }
            viewModel.PasteFromClipboardToWaveWindCombinationGrid();
        }

        /// <summary>
        /// RowEditEnding fires before the row edit is committed. The model update is therefore
        /// queued at Background priority, so it runs after the commit and the layout work that
        /// follows, not while the grid is still mid-edit.
        /// </summary>
        private async void DataGrid_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("DataGrid_RowEditEnding");
            }
            Dispatcher.BeginInvoke(new Action(async () => await viewModel.UpdateModelWithWaveWindCombinationPartFromGridAsync(isClosing: false, updateCellVisibility: true)), DispatcherPriority.Background);
        }

        /// <summary>
        /// For text columns, the edited text is stripped of the characters that are illegal for
        /// that column's binding path before the commit, and folder columns are also checked as
        /// input folders. The handler then commits the whole row, so a single cell edit reaches the
        /// data item at once.
        /// </summary>
        private void DgWaveWindCombinations_OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            if (e.Column.GetType() == typeof(DataGridTextColumn))
            {
                string source = ((Binding)((DataGridTextColumn)e.Column).Binding).Path.Path;
                if (e.EditingElement.GetType() == typeof(TextBox))
                {
                    //check for forbidden characters
                    TextBox inputTextBox = (TextBox)e.EditingElement;
                    inputTextBox.Text = MainWindowViewModel.RemoveIllegalCharacters(source, inputTextBox.Text);
                    if (requireInputFolderValidation.Contains(source))
                    {
                        viewModel.ValidateInputFolder(inputTextBox.Text, viewModel.SelectedWaveWindCombination);
                    }
                }

                // The cell edit is over, so the Delete key can remove rows again. This reset
                // happens only for text columns.
                deleteOperatesOnContentsInSelectedCell = false;
            }
            if (!isManualEditCommit)
            {
                isManualEditCommit = true;
                ((DataGrid)sender).CommitEdit(DataGridEditingUnit.Row, true);
                isManualEditCommit = false;
            }
        }

        /// <summary>
        /// Keeps selectedRows in step with the fixed-structure grid while whole rows are selected,
        /// then decides what the selection change means for the selected combination.
        /// </summary>
        private void DataGrid_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("DataGrid_SelectionChanged");
            }

            if (dgWaveWindCombinations.SelectionUnit == DataGridSelectionUnit.FullRow)
            {
                IList addedItems = e.AddedItems;
                IList removedItems = e.RemovedItems;

                foreach (var item in addedItems)
                {
                    SesamWindExtensionSetUpWaveWindCombination wWC = item as SesamWindExtensionSetUpWaveWindCombination;
                    // Contains stops an item from being added twice. Remove drops only the first
                    // match, so the list must stay free of duplicates for removal to work.
                    if (wWC != null && !selectedRows.Contains(item))
                    {
                        selectedRows.Add(wWC);
                    }
                }

                foreach (var item in removedItems)
                {
                    SesamWindExtensionSetUpWaveWindCombination wWC = item as SesamWindExtensionSetUpWaveWindCombination;
                    if (wWC != null)
                    {
                        selectedRows.Remove(wWC);
                    }
                }
            }

            // A single added item that is not a combination has two outcomes. When a navigation
            // key led here, the selection is cleared. Otherwise a new combination is created and
            // added, and it is selected once the add task completes. When zero or several items
            // are added and the flag allows it, the selected combination is replaced by a new one.
            if (e.AddedItems.Count == 1)
            {
                //If the user selects a row in the DataGrid and then something in the wave/wind combination tab, the DataGrid selection will be removed so we will have to check
                //whether the selected item is a wave/wind combination and then just return
                if (e.AddedItems[0] is SesamWindExtensionSetUpWaveWindCombination)
                {
                    return;
                }

                if (!addLoadCaseWhenSelectionIsChanged)
                {
                    //If no changes are allowed, we have to push the original value i.e 0 number of selected variables
                    viewModel.SelectedWaveWindCombination = null;
                    dgWaveWindCombinations.SelectedItems.Clear();
                    addLoadCaseWhenSelectionIsChanged = true;
                }
                else
                {
                    // SelectedWaveWindCombination is set in the continuation, so it refers to a
                    // row that has already been added to the grid.
                    var newComb = viewModel.GetNewWaveWindCombination();
                    viewModel.AddNewRowToDataGrid(newComb).ContinueWith(t =>
                    {
                        viewModel.SelectedWaveWindCombination = newComb;
                        viewModel.UpdateCellVisibilityInfoInLoadCases(viewModel.SelectedWaveWindCombination);
                    });
                }
                
            }
            else
            {
                if (addLoadCaseWhenSelectionIsChanged)
                {
                    viewModel.SelectedWaveWindCombination = viewModel.GetNewWaveWindCombination();
                    addLoadCaseWhenSelectionIsChanged = true;
                }
            }
        }

        /// <summary>
        /// Copies the selected items of the grid that matches the structure type into an immutable
        /// list, because deleting rows changes SelectedItems while they are being iterated. For any
        /// other or missing structure type nothing is deleted.
        /// </summary>
        private void DeleteSelectedWaveWindRows(object sender, RoutedEventArgs eventArgs)
        {
            ImmutableList<SesamWindExtensionSetUpWaveWindCombination> selectedItems = null;
            switch (viewModel.Model?.ProjectSettings.StructureType)
            {
                case StructureType.Fixed:
                    selectedItems = dgWaveWindCombinations.SelectedItems.OfType<SesamWindExtensionSetUpWaveWindCombination>().ToImmutableList();
                    break;
                case StructureType.Floating:
                    selectedItems = dgWaveWindCombinationsFloat.SelectedItems.OfType<SesamWindExtensionSetUpWaveWindCombination>().ToImmutableList();
                    break;
            }

            if (selectedItems != null)
            {
                DeleteSelectedWaveWindRows(selectedItems);
            }
        }

        /// <summary>
        /// True from the moment a cell enters edit mode until a text-column edit ends. While it is
        /// true, Delete edits the cell's text instead of removing rows.
        /// </summary>
        private bool deleteOperatesOnContentsInSelectedCell = false;
        /// <summary>
        /// Removes each given row from the bound collection, deletes its folder by unique id and
        /// keeps it in DeletedWaveWindCombinations so Ctrl+Z can restore it. IsDeletingMultipleRows
        /// suppresses RefreshView during the loop. The finally block clears that flag, copies the
        /// remaining rows back to the model array and, if no rows remain, adds a fresh one so the
        /// grid is never empty.
        /// </summary>
        private void DeleteSelectedWaveWindRows(ImmutableList<SesamWindExtensionSetUpWaveWindCombination> selectedItems)
        {
            try
            {
                if (deleteOperatesOnContentsInSelectedCell)
                {
                    return;
                }
                
                viewModel.IsDeletingMultipleRows = true;
                int numberOfRows = 0;

                foreach (SesamWindExtensionSetUpWaveWindCombination waveWindCombination in selectedItems)
                {
                    numberOfRows++;
                    viewModel.WaveWindCombinations.Remove(waveWindCombination);
                    viewModel.DeleteWaveWindCombinationFolder(waveWindCombination.UniqueId);
                    viewModel.DeletedWaveWindCombinations.Add(waveWindCombination);
                }
                // Example: three deleted rows give a status that reports 3 wave/wind combinations
                // deleted, with PluralS supplying the plural ending, followed by the undo hint.
                viewModel.ActualStatus = $"Deleted {numberOfRows} wave/wind combination" + MELVENIX.Sesam.Wind.Helpers.String.Formatting.PluralS(numberOfRows) + ". Use Ctrl-Z to undo delete.";
                viewModel.UpdateNumberOfLoadCasesFields(GridOperation.Unknown, null);
            }
            catch (Exception e)
            {
                Log.Error("Problem while deleting rows: ", e);
            }
            finally
            {
                viewModel.IsDeletingMultipleRows = false;

                // Update model with deleted entries
                viewModel.Model.WaveWindCombination = viewModel.WaveWindCombinations.ToArray();

                if (viewModel.WaveWindCombinations.Count == 0)
                {
                    viewModel.AddNewRowToDataGrid(viewModel.GetNewWaveWindCombination());
                }
            }
        }

        /// <summary>
        /// Sets Selected on every row tracked in selectedRows, not on the grid's current selection.
        /// Exactly those rows are passed on so the load-case counts are updated for them.
        /// </summary>
        private void btnSelectSelected_Click(object sender, RoutedEventArgs e)
        {
            List<SesamWindExtensionSetUpWaveWindCombination> changedWaveWindCombinationStates = new();
            foreach (var waveWindCombination in selectedRows)
            {
                waveWindCombination.Selected = true;
                changedWaveWindCombinationStates.Add(waveWindCombination);
            }

            viewModel.UpdateNumberOfLoadCasesFields(GridOperation.Selected, changedWaveWindCombinationStates);
        }

        /// <summary>
        /// Works the same way as the select button: it clears Selected on the tracked rows and
        /// reports them as Unselected.
        /// </summary>
        private void btnUnselectSelected_Click(object sender, RoutedEventArgs e)
        {
            List<SesamWindExtensionSetUpWaveWindCombination> changedWaveWindCombinationStates = new();
            foreach (var waveWindCombination in selectedRows)
            {
                waveWindCombination.Selected = false;
                changedWaveWindCombinationStates.Add(waveWindCombination);
            }

            viewModel.UpdateNumberOfLoadCasesFields(GridOperation.Unselected,
                changedWaveWindCombinationStates);
        }

        /// <summary>
        /// The select-all and clear-all buttons pass the target state, true or false, to the same
        /// view-model method.
        /// </summary>
        private void btnSelectAll_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectAllWaveWindCombinations(true);
        }

        private void btnSelectAllWithResults_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectAllWaveWindCombinationsWithResults(true);
        }

        private void btnSelectNext10UnselectedWithoutResults_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectNextBatchOfUnselectedWaveWindCombinationsWithoutResults();
        }
        
        private void btnSelectAllWithoutResults_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectAllWaveWindCombinationsWithResults(false);
        }

        private void btnClearAll_Click(object sender, RoutedEventArgs e)
        {
            viewModel.SelectAllWaveWindCombinations(false);
        }

        /// <summary>
        /// Saves the current workspace before switching. A menu header without a directory
        /// separator is a bare file name and is resolved against the current project folder, so
        /// Model.xml with folder proj becomes proj\Model.xml. Nothing is opened if the resulting
        /// file does not exist.
        /// </summary>
        private void RecentWorkspace_Click(object sender, RoutedEventArgs e)
        {
            if (Log.IsDebugEnabled)
            {
                Log.Debug("RecentWorkspace_Click");
            }
            MenuItem menuItem = e.OriginalSource as MenuItem;
            if (menuItem == null)
                return;
            //Try to save all changes in current workspace
            viewModel.SaveSetUpFile();

            // now try to load last used project
            string projectPathOfSelectedWorkspace = menuItem.Header as string;
            if (!string.IsNullOrEmpty(projectPathOfSelectedWorkspace) && !projectPathOfSelectedWorkspace.Contains(Path.DirectorySeparatorChar))
            {
                projectPathOfSelectedWorkspace = Path.Combine(viewModel.ProjectFolderPath, projectPathOfSelectedWorkspace);
            }

            if (File.Exists(projectPathOfSelectedWorkspace))
            {
                viewModel.OpenProject(projectPathOfSelectedWorkspace);
            }
        }

        /// <summary>
        /// The clicked menu item's header text is the key into the view model's file map, and the
        /// path found is split into folder and file name for the launcher. A header that is not in
        /// the map does nothing, and launch errors are only logged.
        /// </summary>
        private void XtractMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Log.Debug("XtractMenu_Click");
                MenuItem menuItem = e.OriginalSource as MenuItem;
                string queryString = menuItem?.Header as string;

                if (queryString != null)
                {
                    if (viewModel.AvailableXtractFiles.TryGetValue(queryString, out var filePath))
                    {
                        StartApplication.StartXtract(Path.GetDirectoryName(filePath), Path.GetFileName(filePath));
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in XtractMenu_Click: ", ex);
            }
        }

        /// <summary>
        /// Uses the same header-to-path lookup in a different map, but this launcher takes the full
        /// path.
        /// </summary>
        private void FrameworkMod_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Log.Debug("FrameworkMod_Click");
                MenuItem menuItem = e.OriginalSource as MenuItem;
                string queryString = menuItem?.Header as string;

                if (queryString != null)
                {
                    var foundModFile = viewModel.AvailableFrameworkModFiles.TryGetValue(queryString, out var filePath);
                    if (foundModFile)
                    {
                        StartApplication.StartFramework(filePath);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in FrameworkMod_Click: ", ex);
            }
        }

        /// <summary>
        /// Opens the file mapped to the header in the text viewer named by the TextEditor user
        /// setting.
        /// </summary>
        private void ViewMlg_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = e.OriginalSource as MenuItem;
                string queryString = menuItem?.Header as string;

                if (queryString != null)
                {
                    if (viewModel.AvailableMlgAndLisFiles.TryGetValue(queryString, out var filePath))
                    {
                        StartApplication.OpenTextFileViewer(Path.GetDirectoryName(filePath), Path.GetFileName(filePath), Settings.Default.TextEditor);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ViewMlg_Click: ", ex);
            }
        }

        /// <summary>
        /// Works like ViewMlg_Click but looks the header up in a different file map.
        /// </summary>
        private void ViewInp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem menuItem = e.OriginalSource as MenuItem;
                string queryString = menuItem?.Header as string;

                if (queryString != null)
                {
                    if (viewModel.AvailableInpAndJnlAndJsonFiles.TryGetValue(queryString, out var filePath))
                    {
                        StartApplication.OpenTextFileViewer(Path.GetDirectoryName(filePath), Path.GetFileName(filePath), Settings.Default.TextEditor);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Exception in ViewInp_Click: ", ex);
            }
        }

        /// <summary>
        /// Copies the text form of the list box's selected item; with nothing selected the
        /// clipboard is left unchanged. The command is always enabled by CtrlCCopyCmdCanExecute.
        /// </summary>
        private void CtrlCCopyCmdExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            object something = ((ListBox)sender).SelectedItem;
            if (something != null)
            {
                Clipboard.SetText(something.ToString());
            }
        }

        private void CtrlCCopyCmdCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// When the window object is finalized, the project folder is released through FileUtils.
        /// </summary>
        ~MainWindow()
        {
            FileUtils.ReleaseProject(viewModel.ProjectFolderPath);
        }

        /// <summary>
        /// Maps a shortcut index to a tab. Indices 0 and 1 are used directly, while 2 and above all
        /// go to one tab chosen by project type: 2 for fixed default, 3 for fixed FLS and 4 for
        /// floating. For example, Ctrl+3 and Ctrl+4 on a floating project both select tab 4.
        /// Choosing the tab that is already shown returns early without logging.
        /// </summary>
        private void ShowTabWithThisIndex(int index)
        {
            if (this.MainTabControl.SelectedIndex == index)
            {
                return;
            }

            if ((viewModel.Model.ProjectSettings.StructureType == StructureType.Fixed) && (viewModel.Model.ProjectSettings.WorkspaceType == WorkspaceType.Default) && index >= 2)
                this.MainTabControl.SelectedIndex = 2;
            else if ((viewModel.Model.ProjectSettings.StructureType == StructureType.Fixed) && (viewModel.Model.ProjectSettings.WorkspaceType == WorkspaceType.FLS) && index >= 2)
                this.MainTabControl.SelectedIndex = 3;
            else if (viewModel.Model.ProjectSettings.StructureType == StructureType.Floating && index >= 2)
                this.MainTabControl.SelectedIndex = 4;
            else
                this.MainTabControl.SelectedIndex = index;

            Log.Info($"Selected Tab: {this.MainTabControl.SelectedIndex}");
        }

        /// <summary>
        /// Loaded can fire again, and CreateFilter installs the filter only once. The filter
        /// display information is rebuilt without the cache on every load, and the combinations tab
        /// then gets focus.
        /// </summary>
        private void DgWaveWindCombinations_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (dgWaveWindCombinations.ItemsSource == null)
            {
                //Although this is linked to an loaded event, this event is called before even an empty WaveWindCombination is added to the model.
                return;
            }
         
            var sw = System.Diagnostics.Stopwatch.StartNew();
            CreateFilter();
            viewModel.FilterAnalysisState.UpdateFilterDisplayInformation(useCachedStateInformation: false);
            this.WaveWindCombinations.Focus();
         
            if (Log.IsDebugEnabled)
            {
                Log.Debug($"{nameof(DgWaveWindCombinations_OnLoaded)} (elapsed {sw.ElapsedMilliseconds}ms)");
            }
        }

        /// <summary>
        /// Applies the filter again to the combinations grid when the filter state asks for it. The
        /// refresh is skipped during bulk deletes, where every single removal would otherwise
        /// trigger it. It is also skipped during an add or edit transaction, where
        /// ListCollectionView.Refresh throws.
        /// </summary>
        public void RefreshView(object sender, EventArgs e)
        {
            if (viewModel.IsDeletingMultipleRows)
            {
                // Skip the refresh view mechanism when multiple rows are deleted
                return;
            }

            ListCollectionView collectionView = (ListCollectionView)dgWaveWindCombinations.ItemsSource;
            if (collectionView.IsAddingNew || collectionView.IsEditingItem)
            {
                // Skip the refresh view mechanism if a row is in the process of being added or edited
                return;
            }
            
            var sw = System.Diagnostics.Stopwatch.StartNew();
            collectionView.Refresh();
            if (Log.IsDebugEnabled)
            {
                Log.Debug(FormattableString.Invariant($"{nameof(RefreshView)} completed in: {sw.ElapsedMilliseconds}ms."));
            }
        }

        /// <summary>
        /// Installs IsLoadCaseVisible as the filter of the grid's view only once. Live filtering
        /// then filters rows again when a listed property changes, without a full refresh.
        /// </summary>
        private void CreateFilter()
        {
            if (dgWaveWindCombinations?.ItemsSource == null || viewModel?.FilterAnalysisState == null)
            {
                return;
            }

            ListCollectionView defaultView = (ListCollectionView)dgWaveWindCombinations.ItemsSource;

            // Never apply the filter twice
            if (defaultView.Filter != null)
            {
                return;
            }

            defaultView.Filter = viewModel.FilterAnalysisState.IsLoadCaseVisible;
            defaultView.IsLiveFiltering = true;

            //Add live filtering on all properties that exist on object, needed when user add an extra column.
            foreach (var propertyName in viewModel.FilterAnalysisState.PropertyStringsToFilterOn)
            {
                if (!defaultView.LiveFilteringProperties.Contains(propertyName))
                {
                    defaultView.LiveFilteringProperties.Add(propertyName);
                }
            }
        }

        /// <summary>
        /// On a row checkbox click, tells the filter cache that this one row became Selected or
        /// Unselected. A null IsChecked counts as Unselected.
        /// </summary>
        private void Selected_OnClick(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }

            SesamWindExtensionSetUpWaveWindCombination dataContext = checkBox.DataContext as SesamWindExtensionSetUpWaveWindCombination;
            if (dataContext == null)
            {
                return;
            }

            List<SesamWindExtensionSetUpWaveWindCombination> waveWindCombinations = new List<SesamWindExtensionSetUpWaveWindCombination>() { dataContext };
            GridOperation gridOperation = (checkBox.IsChecked == true) ? GridOperation.Selected : GridOperation.Unselected;

            viewModel.FilterAnalysisState.UpdateFilterDisplayInformationCache(gridOperation, waveWindCombinations);
        }

        /// <summary>
        /// Project loading waits for Loaded, when both window and view model exist. Without a
        /// launch path, the license check is awaited and the last used project is reopened. With a
        /// folder only, the default model file is loaded. With a folder and file, that file is
        /// loaded, and a new project is created if that was asked for.
        /// </summary>
        private async void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            if (tryLaunchPreviouslyLoadedProject)
            {
                await viewModel.LicenseValidationTask;
                viewModel.LoadLastUsedProject(false);
            }
            else if (!string.IsNullOrEmpty(projectFolder))
            {
                if (string.IsNullOrEmpty(projectFile))
                {
                    viewModel.LoadProject(projectFolder, "SesamWindModel.xml");
                }
                else
                {
                    viewModel.LoadProject(projectFolder, projectFile, createNew: createNewProject);
                }
            }
        }

        /// <summary>
        /// Clears every load option, so only the values a constructor sets afterwards decide what
        /// MainWindow_OnLoaded loads.
        /// </summary>
        private void ResetLoadOptions()
        {
            tryLaunchPreviouslyLoadedProject = false;
            projectFolder = null;
            projectFile = null;
            createNewProject = false;
        }

        /// <summary>
        /// A right-click first notifies the view model, and in full-row mode nothing more happens.
        /// In cell mode, the row of the current cell is looked up by UniqueId in the bound
        /// collection and made the selected combination. Any exception shows a no-row status
        /// instead.
        /// </summary>
        private void DgWaveWindCombinations_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                viewModel.WaveWindContextMenuWasCalled();
                if (viewModel.WaveWindDataGridSelectionUnit == DataGridSelectionUnit.FullRow)
                    return;
                DataGrid dataGrid = sender as DataGrid;
                if (dataGrid == null)
                {
                    return;
                }
                var value = dataGrid.CurrentCell.Item;
                var att = value as SesamWindExtensionSetUpWaveWindCombination;
                if (att == null)
                {
                    return;
                }
                viewModel.ActualStatus = "Selected this row " + att.UniqueId;
                viewModel.SelectedWaveWindCombination = viewModel.WaveWindCombinations.FirstOrDefault(x => x.UniqueId == att.UniqueId);
            }
            catch (Exception)
            {
                viewModel.ActualStatus = "No row selected.";
            }
        }

        public void UpdateFlsResultColumns()
        {
            // The first nine columns are fixed; only the per-framework damage columns after them
            // are removed and rebuilt.
            while (dataGridHandle.Columns.Count >= 10)
            {
                dataGridHandle.Columns.RemoveAt(dataGridHandle.Columns.Count - 1); //Columns.Clear(); doesn't work ...
            }

            // Right-aligned, vertically centred text style shared by all the damage columns added
            // below.
            var style = new System.Windows.Style { TargetType = typeof(TextBlock) };
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Right));
            style.Setters.Add(new Setter(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center));
            
            // Adds one column for each framework file index from 0 up to
            // NumberOfAdditionalFrameworkFiles inclusive, but never past the number of framework
            // files. For example, 2 additional files with 3 framework files give columns for
            // indices 0, 1 and 2, and 0 additional files add no column.
            if (viewModel.NumberOfAdditionalFrameworkFiles >= 1)
            {
                for (int i = 0; i <= viewModel.NumberOfAdditionalFrameworkFiles && i < viewModel.Model.ProjectSettings.FrameworkFiles.Length; i++)
                {
                    // Each column binds to the matching element of DamageLifetime through the
                    // shared converter. Its header joins the generated input file name, with
                    // underscores doubled, and that file's relative lifetime, separated by
                    // carriage returns.
                    var binding = new Binding($"DamageLifetime[{i}]") { Converter = DamageFormatter };
                    dataGridHandle.Columns.Add(
                    new DataGridTextColumn
                    {
                        Header = $"Partial Damage from\r{InputFileNameUtil.GenerateInputFileNameWithNumber("Framework_const.jnl", i, false).Replace("_", "__")}\r(Rel. lifetime {viewModel.Model.ProjectSettings.FrameworkFiles[i].Lifetime})",
                        Binding = binding,
                        ElementStyle = style
                    });
                }
            }
        }

        /// <summary>
        /// Forces a synchronous layout pass of the fixed-structure grid, and does nothing if that
        /// grid does not exist yet.
        /// </summary>
        public void WaveWindUpdateLayout()
        {
            dgWaveWindCombinations?.UpdateLayout();
        }

        /// <summary>
        /// Stores the name of the first selected cell's file item in the view model. An empty
        /// selection or a failed cast leaves the name unchanged, because errors are swallowed.
        /// </summary>
        private void DgWajacFiles_OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                var dg = (DataGrid)sender;
                var cells = dg?.SelectedCells;
                if (cells?.Any() == true)
                {
                    var firstCell = (WajacFileInfo)cells.First().Item;
                    viewModel.SelectedWajacInpFile = firstCell.Name;
                }
            }
            catch {}
        }

        /// <summary>
        /// ActualWidth is 0 before the slider field has been laid out, so its width is copied only
        /// once it is known.
        /// </summary>
        private void DgWajacFiles_OnLoaded(object sender, RoutedEventArgs e)
        {
            //Keep datagrid the same width as the slider field if the width of the slider field is valid.
            if (SimulationTimingLengthField.ActualWidth > 0)
            {
                dgWajacFiles.Width = SimulationTimingLengthField.ActualWidth;
            }
        }

        private void DgFrameworkFiles_OnLoaded(object sender, RoutedEventArgs e)
        {
            //Keep datagrid the same width as the slider field if the width of the slider field is valid.
            if (SimulationTimingLengthField.ActualWidth > 0)
            {
                dgFrameworkFiles.Width = SimulationTimingLengthField.ActualWidth;
            }
        }

        private void DgSesamCoreFiles_OnLoaded(object sender, RoutedEventArgs e)
        {
            //Keep datagrid the same width as the slider field if the width of the slider field is valid.
            if (SimulationTimingLengthField.ActualWidth > 0)
            {
                dgSesamCoreFiles.Width = SimulationTimingLengthField.ActualWidth;
            }
        }

        /// <summary>
        /// Syncs the file-grid widths again after a zoom or resize. Both calls are queued at
        /// Background priority, which is below layout and render, so the first runs after the
        /// pending layout and the nested second one runs after the layout the first one causes.
        /// Nothing is queued before the view model exists.
        /// </summary>
        private void RefreshStructureLoadsWidth()
        {
            if (this.viewModel != null)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                {
                    this.MainWindow_OnSizeChanged(this, null);

                    //Is required to do it twice.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        this.MainWindow_OnSizeChanged(this, null);
                    }));
                }));
            }
        }

        /// <summary>
        /// Also called directly, with null event arguments, by RefreshStructureLoadsWidth; the
        /// arguments are not used.
        /// </summary>
        private void MainWindow_OnSizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            //Keep datagrid the same width as the slider field if the width of the slider field is valid.
            if (SimulationTimingLengthField.ActualWidth > 0)
            {
                dgFrameworkFiles.Width = SimulationTimingLengthField.ActualWidth;
                dgWajacFiles.Width = SimulationTimingLengthField.ActualWidth;
                dgSesamCoreFiles.Width = SimulationTimingLengthField.ActualWidth;
            }
        }

        /// <summary>
        /// The three row double-click handlers open a detail window only when the view model exists
        /// and its Can check allows it.
        /// </summary>
        private void Row_DoubleClickDetailedFLS(object sender, MouseButtonEventArgs e)
        {
            if (viewModel == null)
            {
                return;
            }

            if (viewModel.CanShowDetailedDamageWindow())
            {
                viewModel.ShowDetailedDamageWindow();
            }
        }

        private void Row_DoubleClickDetailedUlsMember(object sender, MouseButtonEventArgs e)
        {
            if (viewModel == null)
            {
                return;
            }

            if (viewModel.CanShowDetailedUlsMemberWindow())
            {
                viewModel.ShowDetailedUlsMemberWindow();
            }
        }

        private void Row_DoubleClickDetailedUlsPunchWindow(object sender, MouseButtonEventArgs e)
        {
            if (viewModel == null)
            {
                return;
            }

            if (viewModel.CanShowDetailedUlsPunchWindow())
            {
                viewModel.ShowDetailedUlsPunchWindow();
            }
        }

        /// <summary>
        /// Sets addLoadCaseWhenSelectionIsChanged before the grid moves its selection. PageDown,
        /// End, Home and Delete clear it, so the selection change that follows does not add a row,
        /// and Delete also removes the selected rows. Any other key, with or without Ctrl, sets it
        /// back to true.
        /// </summary>
        private void DgWaveWindCombinations_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                //These keys are used to move around in the datagrid
                case Key.PageDown:
                case Key.End:
                case Key.Home:
                    addLoadCaseWhenSelectionIsChanged = false;
                    break;
                case Key.Delete:
                    DeleteSelectedWaveWindRows(sender, e);
                    addLoadCaseWhenSelectionIsChanged = false;
                    break;
                default:
                    if (Keyboard.Modifiers == ModifierKeys.Control)
                    {
                        switch (e.Key)
                        {
                            case Key.End:
                            case Key.Home:
                                addLoadCaseWhenSelectionIsChanged = false;
                                break;
                            default:
                                addLoadCaseWhenSelectionIsChanged = true;
                                break;
                        }
                    }
                    else
                    {
                        addLoadCaseWhenSelectionIsChanged = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the view model's grid-refresh request. It resets the twelve named columns to
        /// SizeToCells so they fit their current contents, syncs the file-grid widths again,
        /// resends the visible column list and checks the input folders of floating projects again.
        /// </summary>
        public void RefreshSizeAndVisibleProperties(object sender, EventArgs e)
        {
            this.RotateLoad.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.RotateDisp.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.FBuo.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.FEnv.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.FGrav.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.OccProb.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.SimLength.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.SimLengthFloat.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.InterfaceDisp.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.InterfaceLoad.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.SeismicAcc.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.SeismicDisp.Width = System.Windows.Controls.DataGridLength.SizeToCells;

            RefreshStructureLoadsWidth();
            viewModel.WaveWindDataGridProperties(GetWaveWindCombinationProperties());
            RefreshWaveWindFloatingOwtGridProperties();
        }

        /// <summary>
        /// Entering cell edit sets the flag that makes Delete act on the cell text; the text-column
        /// branch of CellEditEnding clears it.
        /// </summary>
        private void DgWaveWindCombinations_OnPreparingCellForEdit(object sender, DataGridPreparingCellForEditEventArgs e)
        {
            deleteOperatesOnContentsInSelectedCell = true;
        }

        /// <summary>
        /// Fits the interface, seismic and rotate columns to their cells again after the interface
        /// control type is clicked.
        /// </summary>
        private void InterfaceControlType_OnClick(object sender, RoutedEventArgs e)
        {
            this.InterfaceDisp.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.InterfaceLoad.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.SeismicAcc.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.SeismicDisp.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.RotateDisp.Width = System.Windows.Controls.DataGridLength.SizeToCells;
            this.RotateLoad.Width = System.Windows.Controls.DataGridLength.SizeToCells;
        }

        /// <summary>
        /// A click on the label runs the workspace-type command, checking CanExecute first as a
        /// bound button would.
        /// </summary>
        private void WorkspaceTypeLabel_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (viewModel.SelectWorkspaceTypeCommand.CanExecute(null))
            { 
                viewModel.SelectWorkspaceTypeCommand.Execute(null);
            }
        }

        /// <summary>
        /// For floating projects only, every row's invalid-path flag is cleared. The folder that
        /// matches the coupled analysis type is then checked again, and for any other analysis type
        /// the flag simply stays cleared. ToList copies the grid items before the loop runs.
        /// </summary>
        private void RefreshWaveWindFloatingOwtGridProperties()
        {
            if (viewModel.Model.ProjectSettings.StructureType != StructureType.Floating)
            {
                return;
            }
            
            dgWaveWindCombinationsFloat.Items.OfType<SesamWindExtensionSetUpWaveWindCombination>().ToList().ForEach(waveWindCombination =>
            {
                waveWindCombination.InvalidInputPath = false;

                switch (viewModel.Model.ProjectSettings.CoupledAnalysisType)
                {
                    case CoupledAnalysisType.Bladed:
                        viewModel.ValidateInputFolder(waveWindCombination.BladedOutputFilesFolder, waveWindCombination);
                        break;
                    case CoupledAnalysisType.Sima:
                        viewModel.ValidateInputFolder(waveWindCombination.SimaOutputFilesFolder, waveWindCombination);
                        break;
                }
            });
        }

        private void FloatingOwtDamageReportDataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            viewModel?.ShowDetailedFloatingFlsDamageResults();
        }

        /// <summary>
        /// Enter in the damage filter box drops keyboard focus, so a text binding that updates on
        /// lost focus pushes the filter text. The floating damage results view is then refreshed,
        /// or skipped when it does not exist.
        /// </summary>
        private void DamageFilterTextBox_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(DamageFilterTextBox), null);
                Keyboard.ClearFocus();

                viewModel.FloatingFlsResultsView?.Refresh();
            }
        }
    }
}
