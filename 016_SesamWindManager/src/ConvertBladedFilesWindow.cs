using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace SesamWindManager;

/// <summary>
///     Interaction logic for ConvertBladedFilesWindow.xaml
/// </summary>
public partial class ConvertBladedFilesWindow : Window
{
    /// <summary>
    /// The view model keeps a back-reference to this window through View, so it can close the
    /// window or restore focus.
    /// </summary>
    private readonly ViewModel.ConvertBladedFileWindowViewModel ViewModel;

    public ConvertBladedFilesWindow(string ProjectFolderPath, Telemetry.TelemetryProxy proxy)
    {
        ViewModel = new ViewModel.ConvertBladedFileWindowViewModel(ProjectFolderPath, proxy);

        ViewModel.View = this;

        // DataContext is assigned before InitializeComponent, so bindings resolve against the view
        // model when they are first evaluated.
        DataContext = ViewModel;
        InitializeComponent();
        // DefaultFocusElement exists only after InitializeComponent has run.
        DefaultFocusElement.Focus();
    }

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        // Settings are saved on every close path, including the title bar button, not only through
        // CloseWindow.
        Properties.ConverterSettings.Default.Save();
    }

    /// <summary>
    ///     Handles preview mouse wheel events for the window.
    /// </summary>
    /// <remarks>Enables zooming in or out when the mouse wheel is scrolled with the Ctrl key held. The zoom level
    ///     is adjusted proportionally to the scroll direction, providing an alternative to keyboard zoom
    ///     shortcuts.</remarks>
    /// <param name="sender">The source of the event, typically the window where the mouse wheel was scrolled.</param>
    /// <param name="e">The event data containing information about the mouse wheel event, including the scroll direction and any
    ///     modifier keys.</param>
    private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        // only use if control is pressed
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        // Wheel deltas are not scaled: each event is a 5% step of the current factor, and a Delta
        // of zero changes nothing.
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
    ///     Closes the current window and performs related UI cleanup on the UI thread.
    /// </summary>
    /// <remarks>If the window has an owner, the owner window is re-enabled and receives focus after the
    ///     current window is closed. This method should be used when a UI action requires closing this window and
    ///     returning control to the parent window.</remarks>
    /// <param name="sender">The source of the event that triggered the close operation, typically the control that initiated the
    ///     close request.</param>
    /// <param name="e">An <see cref="EventArgs" /> instance containing the event data for the close operation.</param>
    public void CloseWindow(object? sender, EventArgs e)
    {
        // Invoke runs the close on the UI thread, so callers on other threads can use this method.
        Application.Current.Dispatcher?.Invoke(() =>
        {
            // Unlike the Hawc and VTS dialogs, no conversion is cancelled here before closing.
            Close();
            if (Owner != null)
            {
                // The owner must be enabled again before Focus can give it keyboard focus.
                Owner.IsEnabled = true;
                Owner.Focus();
            }
        });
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
                // The step compounds: 1.0 becomes 1.05, then 1.1025. Stepping down from 1.05 lands
                // on 0.9975.
                ViewModel.WindowScaleFactor += ViewModel.WindowScaleFactor * 0.05;
                break;

            case Key.OemMinus:
            case Key.Subtract:
                ViewModel.WindowScaleFactor -= ViewModel.WindowScaleFactor * 0.05;
                break;

            case Key.D0:
                // Resetting is the only way back to exactly 1, because up and down steps do not
                // cancel out.
                ViewModel.WindowScaleFactor = 1;
                break;
        }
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
