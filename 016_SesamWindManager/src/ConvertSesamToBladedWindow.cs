using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;

namespace SesamWindManager;

/// <summary>
///     Interaction logic for ConvertSesamToBladedWindow.xaml
/// </summary>
public partial class ConvertSesamToBladedWindow
{
    private readonly ConvertSesamToBladedWindowViewModel ViewModel;

    public ConvertSesamToBladedWindow(string ProjectFolderPath, Telemetry.TelemetryProxy proxy)
    {
        ViewModel = new ConvertSesamToBladedWindowViewModel(ProjectFolderPath, proxy);

        // The view model uses this reference to call CloseWindow and RefreshFocus.
        ViewModel.View = this;

        // Assigned before InitializeComponent, so bindings resolve against it at once.
        DataContext = ViewModel;
        InitializeComponent();
        // DefaultFocusElement is available only after InitializeComponent.
        DefaultFocusElement.Focus();
    }

    private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // only use if control is pressed
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        // One 5% step per wheel event whatever the Delta size. A zero Delta leaves the scale
        // unchanged.
        switch (e.Delta)
        {
            // Zoom in
            case > 0:
                ViewModel.WindowScaleFactor += ViewModel.WindowScaleFactor * 0.05;
                break;
            case < 0:
                // Zoom out
                ViewModel.WindowScaleFactor -= ViewModel.WindowScaleFactor * 0.05;
                break;
        }
    }

    /// <summary>
    ///     Handles key down events to adjust the window scale factor when Ctrl key combinations are pressed.
    /// </summary>
    /// <remarks>Supports zooming in with Ctrl+Plus or Ctrl+NumPad Add, zooming out with Ctrl+Minus or Ctrl+NumPad
    ///     Subtract, and resetting zoom to default with Ctrl+0. All other keys are ignored unless the Ctrl key is also
    ///     held.</remarks>
    /// <param name="sender">The source of the key event, typically the window that received the key input.</param>
    /// <param name="e">The event data containing information about the key input and any modifier keys.</param>
    private void Window_KeyDown(object sender, KeyEventArgs e)
    {
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        switch (e.Key)
        {
            case Key.OemPlus:
            case Key.Add:
                // Steps compound: 1.0 becomes 1.05, then 1.1025. Going down from 1.05 gives
                // 0.9975, so only Ctrl+0 restores exactly 1.
                ViewModel.WindowScaleFactor += ViewModel.WindowScaleFactor * 0.05;
                break;

            case Key.OemMinus:
            case Key.Subtract:
                ViewModel.WindowScaleFactor -= ViewModel.WindowScaleFactor * 0.05;
                break;

            case Key.D0:
                ViewModel.WindowScaleFactor = 1;
                break;
        }
    }

    /// <summary>
    ///     Closes the current window and performs related UI cleanup on the UI thread.
    /// </summary>
    /// <remarks>If the window has an owner, the owner window is re-enabled and receives focus after the
    ///     current window is closed. This method should be used when a UI action requires closing this window and
    ///     returning control to the parent window.</remarks>
    /// <param name="sender">The source of the event that triggered the close operation, typically the control that initiated the
    ///     close request.</param>
    /// <param name="e">An <see cref="EventArgs" /> instance containing the event data for the close operation.</param>
    public void CloseWindow(object sender, EventArgs e)
    {
        // Runs on the UI thread, so background work can request the close.
        Application.Current.Dispatcher?.Invoke(() =>
        {
            Close();
            if (Owner != null)
            {
                // The owner is enabled first, since Focus has no effect on a disabled window.
                Owner.IsEnabled = true;
                Owner.Focus();
            }
        });
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        // Persists converter settings even when the window is closed through the title bar.
        Properties.ConverterSettings.Default.Save();
    }

    /// <summary>
    ///     Moves keyboard focus to the window's Close button.
    /// </summary>
    /// <remarks>Call this method to ensure that the Close button is focused, for example after a dialog or
    ///     message box closes.</remarks>
    public void RefreshFocus()
    {
        BtnClose.Focus();
    }
}
