/*
 * Shows a detailed floating fatigue damage report in a window backed by
 * DetailedFloatingDamageReportWindowViewModel, built from the given results, the project folder
 * and an optional report type. The constructor sets the view model as DataContext before
 * InitializeComponent, registers the window with DataGridClipboardHelper, and logs and rethrows
 * any failure. Ctrl with the wheel or plus/minus scales WindowScaleFactor by five percent,
 * Ctrl+Home resets it to 1, and Ctrl+S saves when the view model allows it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using MELVENIX.Sesam.Results.Floating.Core;
using MELVENIX.Sesam.Wind.DamageResults.Floating;
using MELVENIX.Sesam.Wind.Helpers.Windows.Xaml;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.ViewModel;

namespace SesamWindManager.View
{
    public partial class DetailedFloatingDamageReportWindow : Window
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        public DetailedFloatingDamageReportWindow(IEnumerable<FatigueDamageResultModel> detailedDamageReport,
            string projectFolderPath,
            FloatingFlsReportType? floatingFlsReportType,
            Action<string, string, string, string>? onReportSaved = null)
        {
            try
            {
                // The optional save callback goes straight to the view model; null is allowed and
                // is the default.
                ViewModel = new DetailedFloatingDamageReportWindowViewModel(detailedDamageReport, projectFolderPath, floatingFlsReportType)
                {
                    OnReportSaved = onReportSaved
                };
                DataContext = ViewModel;
                InitializeComponent();

                DataGridClipboardHelper.Register(this);
            }
            catch (Exception e)
            {
                Log.Error("Exception in:" + MethodBase.GetCurrentMethod()?.Name + " => ", e);
                throw;
            }
        }

        /// <summary>
        /// Get-only and assigned only in the constructor, so every handler below works on the same
        /// view model.
        /// </summary>
        private DetailedFloatingDamageReportWindowViewModel ViewModel { get; }

        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            // Only the wheel's direction counts; a zero Delta leaves the scale unchanged.
            if (e.Delta > 0)
            {
                ViewModel.WindowScaleFactor += ViewModel.WindowScaleFactor * 0.05;
            }
            else if (e.Delta < 0)
            {
                ViewModel.WindowScaleFactor -= ViewModel.WindowScaleFactor * 0.05;
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Requires exactly the Control modifier; Ctrl+Shift combinations do nothing.
            if (Keyboard.Modifiers != ModifierKeys.Control)
                return;

            switch (e.Key)
            {
                case Key.S:
                    // Saves only when CanSaveToFileCommand returns true.
                    if (ViewModel.CanSaveToFileCommand())
                    {
                        ViewModel.SaveToFile();
                    }
                    break;
                case Key.Add:
                case Key.OemPlus:
                    ViewModel.WindowScaleFactor += ViewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Subtract:
                case Key.OemMinus:
                    ViewModel.WindowScaleFactor -= ViewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Home:
                    ViewModel.WindowScaleFactor = 1;
                    break;
            }
        }

    }
}
