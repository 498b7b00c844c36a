/*
 * Shows the detail of one DamageResultsTableRow or UlsResultsTableRow in a window backed by
 * DetailedDamageInfoWindowViewModel; the row type picks the constructor. Both constructors keep
 * the setup model, build the view model using the project's number of additional framework files,
 * register the window with DataGridClipboardHelper, and log and rethrow any failure.
 * AddResultColumns later adds one grid column per framework file, bound by index into each row's
 * DamageDataRuns. Ctrl shortcuts zoom through WindowScaleFactor, or save the report or open the
 * wave-wind combination folder when the view model allows it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MELVENIX.Sesam.Wind.DamageResults;
using MELVENIX.Sesam.Wind.Helpers.Windows.Xaml;
using MELVENIX.Sesam.Wind.InputCreator;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.ViewModel;
using SesamWindModel;
using TextBlock = System.Windows.Controls.TextBlock;
using MELVENIX.Sesam.Wind.Helpers.File;

namespace SesamWindManager.View
{
    public partial class DetailedDamageInfoWindow : Window
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
        /// <summary>
        /// One converter instance serves every generated column binding in every window, so any
        /// state it kept would be shared across them.
        /// </summary>
        private static readonly DamageFormatter DamageFormatter = new DamageFormatter();

        private readonly DetailedDamageInfoWindowViewModel viewModel;
        /// <summary>
        /// Kept so AddResultColumns can read the framework file settings after construction.
        /// </summary>
        private readonly SesamWindExtensionSetUp model;

        public DetailedDamageInfoWindow(
            SesamWindExtensionSetUp model,
            DamageResultsTableRow row,
            List<SesamWindExtensionSetUpWaveWindCombination> modelWaveWindCombinations,
            string projectFolderPath,
            bool shallShowGuidInReports,
            Action<string, string, string, string>? onReportSaved = null)
        {
            Log.Info("DetailedDamageInfoWindow");
            try
            {
                this.model = model;
                // The view model is created and set as DataContext before InitializeComponent, so
                // markup bindings resolve against it at once.
                viewModel = new DetailedDamageInfoWindowViewModel(row, model, modelWaveWindCombinations, projectFolderPath, shallShowGuidInReports, this.model.ProjectSettings.NumberOfAdditionalFrameworkFiles)
                {
                    OnReportSaved = onReportSaved
                };
                DataContext = viewModel;
                InitializeComponent();

                DataGridClipboardHelper.Register(this);
            }
            catch (Exception e)
            {
                Log.Error("Exception in:" + MethodBase.GetCurrentMethod()?.Name + " => ", e);
                // A bare throw rethrows the original exception with its stack trace, so the caller
                // still sees the failure after it is logged.
                throw;
            }
        }

        public DetailedDamageInfoWindow(SesamWindExtensionSetUp model,
            UlsResultsTableRow row,
            List<SesamWindExtensionSetUpWaveWindCombination> modelWaveWindCombinations,
            string projectFolderPath,
            bool shallShowGuidInReports,
            Action<string, string, string, string>? onReportSaved = null)
        {
            Log.Info("DetailedDamageInfoWindow");
            try
            {
                // Here the markup is built first and DataContext is set later; WPF re-evaluates
                // bindings when DataContext changes, so they still reach the view model.
                InitializeComponent();

                DataGridClipboardHelper.Register(this);

                this.model = model;
                // Takes the row, then the combinations, then the model, unlike the other
                // constructor's order, to match a different view-model constructor.
                viewModel = new DetailedDamageInfoWindowViewModel(row, modelWaveWindCombinations, model, projectFolderPath, shallShowGuidInReports, this.model.ProjectSettings.NumberOfAdditionalFrameworkFiles)
                {
                    OnReportSaved = onReportSaved
                };
                DataContext = viewModel;
            }
            catch (Exception e)
            {
                Log.Error("Exception in:" + MethodBase.GetCurrentMethod()?.Name + " => ", e);
                throw;
            }
        }

        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            if (e.Delta > 0)
            {
                viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
            }
            else if (e.Delta < 0)
            {
                viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Only plain Ctrl counts; Ctrl+Shift+S and similar combinations are ignored.
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.W:
                    // Each action first asks the view model's can-run method, so the shortcut does
                    // nothing when that returns false.
                    if (viewModel.CanRunOpenWaveWindCombinationFolderCommand())
                    {
                        viewModel.OpenWaveWindCombinationFolder();
                    }

                    break;
                case Key.S:
                    if (viewModel.CanSaveToFileCommand())
                    {
                        viewModel.SaveToFile();
                    }

                    break;
                case Key.Add:
                case Key.OemPlus:
                    // Five percent of the current factor, the same step as the mouse wheel: 1.0
                    // becomes 1.05.
                    viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Subtract:
                case Key.OemMinus:
                    viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Home:
                    viewModel.WindowScaleFactor = 1;
                    break;
            }
        }

        /// <summary>
        /// Adds the partial-damage columns to damageListView; does nothing when the model or its
        /// ProjectSettings is null.
        /// </summary>
        public void AddFlsResultColumns()
        {
            AddResultColumns(isFls: true, damageListView);
        }

        private void AddResultColumns(bool isFls, DataGrid dataGrid)
        {
            if (model?.ProjectSettings == null)
                return;

            // A single style, shared by every generated column, right-aligns the cell text and
            // centers it vertically.
            var style = new Style { TargetType = typeof(TextBlock) };
            style.Setters.Add(new Setter(System.Windows.Controls.TextBlock.TextAlignmentProperty, TextAlignment.Right));
            style.Setters.Add(new Setter(VerticalAlignmentProperty, VerticalAlignment.Center));

            var dataGridTextElementStyle = style;
            // With zero additional framework files, no columns are added.
            if (model.ProjectSettings.NumberOfAdditionalFrameworkFiles >= 1)
            {
                // i runs from 0 up to and including NumberOfAdditionalFrameworkFiles and is capped
                // by FrameworkFiles.Length: with 2 additional files and 5 framework files it adds
                // columns 0, 1 and 2; with only 2 framework files it stops after column 1.
                for (var i = 0; i <= model.ProjectSettings.NumberOfAdditionalFrameworkFiles && i < model.ProjectSettings.FrameworkFiles.Length; i++)
                {

                    // Each column binds to the i-th entry of the row's DamageDataRuns and displays
                    // it through DamageFormatter.
                    var binding = new System.Windows.Data.Binding($"DamageDataRuns[{i}]") { Converter = DamageFormatter };

                    var windLibraryFilename = InputFileNameUtil
                        .GenerateInputFileNameWithNumber(@"Framework_const.jnl", i, false)
                        .Replace("_", "__");

                    var relativeLifetime = model.ProjectSettings.FrameworkFiles[i].Lifetime;

                    dataGrid.Columns.Add(new DataGridTextColumn
                    {
                        Header = isFls
                                 ? $"Partial Damage from\r{windLibraryFilename}\r(Rel. lifetime {relativeLifetime})"
                                 : $"Utilization({i})",
                        Binding = binding,
                        ElementStyle = dataGridTextElementStyle
                    });
                }
            }
        }
    }
}
