/*
 * Code-behind for a WPF window that creates its view model with a back reference in View, binds to
 * it and handles closing, zoom and focus. Zoom is the view model's WindowScaleFactor, changed by
 * 5% of its value with Ctrl and the plus/minus keys or the mouse wheel. Closing saves
 * ConverterSettings.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;

namespace SesamWindManager;

/// <summary>
///     Demonstration of common convert options for all conversions from Hawc classes to Wind Model.
/// </summary>
public partial class ConvertHawCToInterfaceFileWindow : Window
{
    private readonly ConvertHawCToInterfaceFileWindowViewModel viewModel;

    public ConvertHawCToInterfaceFileWindow(string projectFolderPath, Telemetry.TelemetryProxy proxy)
    {
        viewModel = new ConvertHawCToInterfaceFileWindowViewModel(projectFolderPath, proxy)
        {
            View = this
        };
        // Set before InitializeComponent so the markup bindings resolve against the view model;
        // the focus call needs the elements that InitializeComponent creates.
        DataContext = viewModel;

        InitializeComponent();
        DefaultFocusElement.Focus();
    }

    public void CloseWindow(object sender, EventArgs e)
    {
        // Invoke blocks until the UI thread has run the delegate; Close raises Closing, which
        // saves settings through Window_Closing.
        Application.Current.Dispatcher?.Invoke(() =>
        {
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

        // A Delta of 0 matches neither case and leaves the scale as it is; the event is not marked
        // handled, so inner controls still receive the wheel.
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

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        Properties.ConverterSettings.Default.Save();
    }

    public void RefreshFocus()
    {
        BtnClose.Focus();
    }
}
