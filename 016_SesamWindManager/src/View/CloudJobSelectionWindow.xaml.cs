/*
 * Binds the given view model and, once the window has loaded, asks it to load its data. If
 * DataContext holds another type, loading is skipped.
 */
using SesamWindManager.ViewModel;
using System.Windows;

namespace SesamWindManager.View;

public partial class CloudJobSelectionWindow {
  public CloudJobSelectionWindow(CloudJobSelectionViewModel vm) {
    DataContext = vm;
    InitializeComponent();
  }

  private void CloudJobSelectionWindow_OnLoaded(object sender, RoutedEventArgs e) {
    if (DataContext is not CloudJobSelectionViewModel vm) {
      return;
    }

    vm.LoadData();
  }
}
