/*
 * Code-behind for a WPF window that creates its view model, binds to it and handles closing, zoom
 * and focus. Zoom lives in the view model's WindowScaleFactor and changes in 5% steps with Ctrl
 * plus keys or the mouse wheel. Any close runs Window_Closing, which saves ConverterSettings and
 * calls CancelConversions.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace SesamWindManager;

/// <summary>
///     Demonstration of common convert options for all conversions from Hawc classes to Wind Model.
/// </summary>
public partial class ConvertBHawCToWindWindow : Window
{
    private readonly ViewModel.ConvertBHawCToWindWindowViewModel viewModel;

    public ConvertBHawCToWindWindow(string projectFolderPath, Telemetry.TelemetryProxy proxy)
    {
        viewModel = new ViewModel.ConvertBHawCToWindWindowViewModel(projectFolderPath, proxy);

        viewModel.View = this;

        // DataContext is set before InitializeComponent so the markup bindings find the view model
        // at once; DefaultFocusElement exists only after InitializeComponent has run.
        DataContext = viewModel;
        InitializeComponent();
        DefaultFocusElement.Focus();
    }

    public void CloseWindow(object sender, EventArgs e)
    {
        // Runs synchronously on the UI thread; Close raises Closing, so Window_Closing also runs
        // on this path.
        Application.Current.Dispatcher?.Invoke(() =>
        {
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
        // The match is exact, so Ctrl+Shift or Ctrl+Alt does nothing.
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        switch (e.Key)
        {
            case Key.OemPlus:
            case Key.Add:
                // Each step scales by the current value: 1.0 becomes 1.05, and zooming out from
                // 1.05 gives 0.9975, not 1.0, while Ctrl+0 resets to exactly 1.
                viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
                break;

            case Key.OemMinus:
            case Key.Subtract:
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

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        Properties.ConverterSettings.Default.Save();
        viewModel.CancelConversions();
    }
}
