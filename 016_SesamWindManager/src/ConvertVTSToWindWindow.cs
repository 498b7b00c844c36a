/*
 * Code-behind for a WPF window that owns its view model, binds to it and handles closing, zoom and
 * focus. The view model holds this window in View. WindowScaleFactor changes by 5% of its current
 * value per Ctrl key press or wheel step, and Ctrl+0 sets it to 1. Window_Closing saves
 * ConverterSettings and calls CancelConversions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;

namespace SesamWindManager;

/// <summary>
///     Demonstration of common convert options for all conversions from VTSToWind classes to Wind Model.
/// </summary>
public partial class ConvertVTSToWindWindow : Window
{
    private readonly ConvertVTSToWindWindowViewModel viewModel;

    public ConvertVTSToWindWindow(string projectFolderPath, Telemetry.TelemetryProxy proxy)
    {
        viewModel = new ConvertVTSToWindWindowViewModel(projectFolderPath, proxy)
        {
            View = this
        };

        DataContext = viewModel;
        InitializeComponent();
        DefaultFocusElement.Focus();
    }

    public void CloseWindow(object sender, EventArgs e)
    {
        Application.Current.Dispatcher?.Invoke(() =>
        {
            // Close raises Closing, so Window_Closing runs as well and calls CancelConversions
            // again on this path.
            viewModel.CancelConversions();
            Close();
            if (Owner != null)
            {
                Owner.IsEnabled = true;
                Owner.Focus();
            }
        });
    }

    private void Window_OnKeyDown(object sender, KeyEventArgs e)
    {
        // Requires Ctrl alone; with Shift or Alt also held, the key is ignored.
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        switch (e.Key)
        {
            case Key.OemPlus:
            case Key.Add:
                viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
                break;

            case Key.OemMinus:
            case Key.Subtract:
                // Each down step shrinks the value by 5% of itself: 2.0 goes to 1.9, and five
                // steps from 1.0 give about 0.774.
                viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
                break;

            case Key.D0:
                viewModel.WindowScaleFactor = 1;
                break;
        }
    }

    private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        switch (e.Delta)
        {
            case > 0:
                viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
                break;
            case < 0:
                viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
                break;
        }
    }

    public void RefreshFocus()
    {
        BtnClose.Focus();
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        // Settings are saved whether the window closes through CloseWindow or from the title bar.
        Properties.ConverterSettings.Default.Save();
        viewModel.CancelConversions();
    }
}
