/*
 * A dialog for cloud download-file options, bound to the given view model and owned by the main
 * window. It is centred on that window when the window is loaded and not maximized, and otherwise
 * on the primary screen. CloseWindow closes it on the dispatcher and re-enables and focuses the
 * owner.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using SesamWindManager.ViewModel;
using Action = System.Action;
using Application = System.Windows.Application;

namespace SesamWindManager.View;

public partial class CloudDownloadFilesConfigurationWindow {
  private readonly CloudDownloadFilesConfigurationViewModel viewModel;

  /// <summary>
  /// This constructor leaves viewModel and DataContext unset and skips positioning.
  /// </summary>
  public CloudDownloadFilesConfigurationWindow() {
    InitializeComponent();
  }

  public CloudDownloadFilesConfigurationWindow(CloudDownloadFilesConfigurationViewModel viewModel) {
    this.viewModel = viewModel;
    this.DataContext = this.viewModel;

    InitializeComponent();
    SetWindowPosition();
  }
  private void SetWindowPosition() {
    var window = Application.Current.MainWindow;
    Owner = window;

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

  /// <summary>
  /// The Closed event fires however the window closes, so the download options are saved after
  /// CloseWindow and after any other close.
  /// </summary>
  private void CloudDownloadFilesConfigurationWindow_OnClosed(object sender, EventArgs e) {
    viewModel.SaveAllDownloadOptionsToModel();
  }
}
