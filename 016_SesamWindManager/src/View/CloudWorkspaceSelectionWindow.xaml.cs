/*
 * A workspace selection dialog that closes itself with a false result if nobody answers. A
 * one-second DispatcherTimer counts down from 300 seconds and writes the remaining time into the
 * view model's cancel button text. Both buttons stop the timer first, so a tick cannot act after
 * the user has answered. OK clears SelectedWorkspace when a new run with direct results is chosen.
 * Ctrl with plus, minus or the mouse wheel scales the view model's WindowScaleFactor, and
 * Ctrl+Home resets it to 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SesamWindManager.ViewModel;

namespace SesamWindManager.View;

public partial class CloudWorkspaceSelectionWindow {
  public CloudWorkspaceSelectionWindow(CloudWorkspaceSelectionViewModel vm) {
    DataContext = vm;
    InitializeComponent();
    // Simulate focus to update GUI
    DefaultFocusElement!.Focus();
    StartCloseTimer(300);
  }

  /// <summary>
  /// Seconds left before auto-close. It is decremented before it is displayed, so the first tick
  /// shows 299, and the close happens on the tick after the text reads 0 sec.
  /// </summary>
  private int remainingTimeUntilAutoClose;
  private DispatcherTimer infoTextTimer;

  private void btnCancel_Click(object sender, RoutedEventArgs e) {
    infoTextTimer?.Stop();
    DialogResult = false;
    Close();
  }

  private void btnOK_Click(object sender, RoutedEventArgs e) {
    infoTextTimer?.Stop();

    DialogResult = true;

    var viewModel = (CloudWorkspaceSelectionViewModel)DataContext;
    // If "start new run with new input files" is selected, set as null
    // to not update current workspace with new file structure.
    if (viewModel is { HasDirectResults: true, DirectResultsNewRun: true }) {
      viewModel.SelectedWorkspace = null;
    }

    Close();
  }

  private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
    if (Keyboard.Modifiers != ModifierKeys.Control) {
      return;
    }

    if (e.Delta > 0) {
      var viewModel = (CloudWorkspaceSelectionViewModel)DataContext;
      // Each step is 5% of the current value, so steps compound: 1.0 becomes 1.05 and then 1.1025.
      // One step up followed by one step down gives 0.9975, not 1.
      viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
    } else if (e.Delta < 0) {
      var viewModel = (CloudWorkspaceSelectionViewModel)DataContext;
      viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
    }
  }

  private void Window_KeyDown(object sender, KeyEventArgs e) {
    if (Keyboard.Modifiers != ModifierKeys.Control) {
      return;
    }

    switch (e.Key) {
      case Key.Add:
      case Key.OemPlus:
        var viewModelIncrease = (CloudWorkspaceSelectionViewModel)DataContext;
        viewModelIncrease.WindowScaleFactor += viewModelIncrease.WindowScaleFactor * 0.05;
        break;

      case Key.Subtract:
      case Key.OemMinus:
        var viewModelDecrease = (CloudWorkspaceSelectionViewModel)DataContext;
        viewModelDecrease.WindowScaleFactor -= viewModelDecrease.WindowScaleFactor * 0.05;
        break;

      case Key.Home:
        var viewModelReset = (CloudWorkspaceSelectionViewModel)DataContext;
        viewModelReset.WindowScaleFactor = 1;
        break;
    }
  }

  private void StartCloseTimer(int closeTimeInSeconds) {
    remainingTimeUntilAutoClose = closeTimeInSeconds;

    infoTextTimer = new DispatcherTimer {
      Interval = TimeSpan.FromSeconds(1)
    };
    infoTextTimer.Tick += InfoTimerTick;
    infoTextTimer.Start();
  }

  private void InfoTimerTick(object sender, EventArgs e) {
    // Reaching zero stops and unsubscribes the timer so that InfoTimerTick does not run again
    // after the window closes.
    if (remainingTimeUntilAutoClose <= 0) {
      infoTextTimer?.Stop();

      if (infoTextTimer != null) {
        infoTextTimer.Tick -= InfoTimerTick;
      }

      // DialogResult can be set only on a window opened with ShowDialog. Otherwise the setter
      // throws InvalidOperationException, which is caught here.
      try {
        DialogResult = false;
      } catch (InvalidOperationException) {
        // Continue without a DialogResult. This is only relevant for debug purposes.
      }

      Close();
    } else {
      var viewModel = (CloudWorkspaceSelectionViewModel)DataContext;
      // The pre-decrement shows the new count: with 300 seconds left, the text reads the prefix
      // followed by "in 299 sec".
      viewModel.CancelButtonText = $"{viewModel.CancelButtonPrefixText} in {--remainingTimeUntilAutoClose} sec";
    }
  }

  /// <summary>
  /// Focus returns to the default element whenever its selection or visibility changes, keeping the
  /// focus the constructor gave it.
  /// </summary>
  private void DefaultFocusElement_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
    DefaultFocusElement.Focus();
  }

  private void DefaultFocusElement_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
    DefaultFocusElement.Focus();
  }
}
