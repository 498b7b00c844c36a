/*
 * A dialog for clean-up options, owned by the main window and bound to the view model it is given.
 * It is positioned when constructed. CloseWindow closes it through the dispatcher and gives focus
 * back to the owner. Every close, by any path, saves the options through the view model.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using SesamWindManager.ViewModel;
using Action = System.Action;
using Application = System.Windows.Application;

namespace SesamWindManager.View;

public partial class CleanUpConfigurationWindow {
  private readonly CleanUpConfigurationViewModel viewModel;

  public CleanUpConfigurationWindow(CleanUpConfigurationViewModel viewModel) {
    this.viewModel = viewModel;
    this.DataContext = this.viewModel;

    InitializeComponent();
    SetWindowPosition();
  }

  private void SetWindowPosition() {
    var window = Application.Current.MainWindow;
    Owner = window;

    // The dialog is centred on the main window only when that window is loaded and not maximized.
    // For example, an owner at Left 100 with Width 800 and a dialog of Width 400 gives Left 300.
    if (window != null && window.IsLoaded && window.WindowState != WindowState.Maximized) {
      Left = window.Left + (window.Width - Width) / 2;
      Top = window.Top + (window.Height - Height) / 2;
    } else {
      var width = Screen.PrimaryScreen.Bounds.Width;
      var height = Screen.PrimaryScreen.Bounds.Height;
      Left = (width - Width) / 2;
      Top = (height - Height) / 2;
    }
  }

  public void CloseWindow(object sender, EventArgs e) {
    Application.Current.Dispatcher?.Invoke(new Action(() => {
      Close();

      if (Owner != null) {
        Owner.IsEnabled = true;
        Owner.Focus();
      }
    }));
  }

  private void CleanUpConfigurationWindow_OnClosed(object sender, EventArgs e) {
    viewModel.SaveAllCleanUpOptions();
  }
}
