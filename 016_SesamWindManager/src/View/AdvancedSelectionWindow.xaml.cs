using SesamWindManager.Models;
using SesamWindManager.ViewModel;
using System.Collections.Generic;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Action = System.Action;

namespace SesamWindManager.View;

public partial class AdvancedSelectionWindow {
  private AdvancedSelectionViewModel viewModel;
  private enum FilterIndex {
    Filter1,
    Filter2,
    Filter3
  }

  public AdvancedSelectionWindow() {
    Initialize(null);
  }

  public AdvancedSelectionWindow(AdvancedSelectionViewModel viewModel) {
    Initialize(viewModel);
  }

  /// <summary>
  /// With no view model a fresh one is created, so viewModel is never null after construction.
  /// DataContext is set before InitializeComponent so the XAML bindings resolve against it.
  /// </summary>
  private void Initialize(AdvancedSelectionViewModel advancedSelectionViewModel) {
    this.viewModel = advancedSelectionViewModel ?? new AdvancedSelectionViewModel();
    this.DataContext = this.viewModel;
    InitializeComponent();
  }

  /// <summary>
  /// Getting a sorted dictionary with field name and binding
  /// </summary>
  private SortedDictionary<string, string> GetBindings() {
    // Keys are the cleaned header texts. Two visible text columns whose cleaned headers are equal
    // make Add throw.
    var sortedDictionary = new SortedDictionary<string, string>();

    foreach (DataGridColumn col in dgSelection.Columns) {
      // Only plain text columns are collected; template and other column types are skipped.
      if (col.GetType() != typeof(DataGridTextColumn)) {
        continue;
      }

      var textColumn = (DataGridTextColumn)col;

      // Filter 1 filters out hidden columns
      if (textColumn.Visibility != Visibility.Visible || textColumn.MaxWidth <= .1) {
        continue;
      }

      string header;
      switch (textColumn.Header) {
        case string headerAsString:
          header = headerAsString;
          break;
        case TextBlock headerAsTextBlock:
          header = headerAsTextBlock.Text;
          break;
        default:
          header = string.Empty;
          break;
      }

      // Assumes every collected column has a Binding with a path; a column without one throws
      // here.
      string binding = ((Binding)textColumn.Binding).Path.Path;

      // Line breaks become spaces and brackets are dropped, so "Max\r(kN)" is stored as "Max kN".
      sortedDictionary.Add(
        header.Replace("\r", " ").Replace("(", string.Empty).Replace(")", string.Empty), 
        binding
        );
    }

    return sortedDictionary;
  }

  /// <summary>
  /// Before you view the window, Set the Owner, and resize the window (if it's to big for the screen)
  /// </summary>
  private void AdvancedSelectionWindow_OnInitialized(object sender, EventArgs e) {
    var mainWindow = Application.Current.MainWindow;
    Owner = mainWindow;

    var screenWidth = SystemParameters.PrimaryScreenWidth;
    // Only 90% of the screen height is used, leaving room for the taskbar.
    var screenHeight = SystemParameters.PrimaryScreenHeight * 0.9;


    // Set the width and height to fit the screen
    if (Width > screenWidth) {
      Width = screenWidth;
    }

    if (Height > screenHeight) {
      Height = screenHeight;
    }

    // Center the window
    Left = (screenWidth - Width) / 2;
    // Centering uses the primary screen only. If the result is above 1 pixel from the top, the
    // window is pushed down to 10.
    Top = (screenHeight - Height) / 2;

    if (Top < 1) {
      Top = 10;
    }

    if (Owner != null) {
      // The owner stays disabled until CloseWindow re-enables it.
      Owner.IsEnabled = false;
    }
  }

  public void CloseWindow(object sender, EventArgs e) {
    // Marshalled to the UI thread so it can be called from non-UI events.
    Application.Current.Dispatcher?.Invoke(new Action(() => {
      Close();
      if (Owner != null) {
        Owner.IsEnabled = true;
        Owner.Focus();
      }
    }));
  }

  private void Filter1_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
    if (DataContext == null) {
      return;
    }

    InitializeFilter(sender, e, FilterIndex.Filter1);
  }

  private void Filter3_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
    if (DataContext == null) {
      return;
    }

    InitializeFilter(sender, e, FilterIndex.Filter3);
  }

  /// <summary>
  /// The filter row is the data context of the combo box that changed. A new choice in a filter
  /// starts from an empty value, since the old value was written for the previous choice. A first
  /// choice, or the selection the combo box takes when its row is shown, keeps the value.
  /// </summary>
  private void InitializeFilter(object sender, SelectionChangedEventArgs e, FilterIndex filterIndex) {
    if (sender is not FrameworkElement { DataContext: AdvancedSelectionFilterDefinition filter } || e.AddedItems.Count == 0 || e.RemovedItems.Count == 0) {
      return;
    }

    switch (filterIndex) {
      case FilterIndex.Filter1:
        filter.Filter1Value = string.Empty;
        break;
      case FilterIndex.Filter2:
        filter.Filter2Value = string.Empty;
        break;
      case FilterIndex.Filter3:
        filter.Filter3Value = string.Empty;
        break;
    }
  }

  private void Window_OnKeyDown(object sender, KeyEventArgs e) {
    if (Keyboard.Modifiers != ModifierKeys.Control) {
      return;
    }

    switch (e.Key) {
      case Key.Add:
      case Key.OemPlus:
        // Each step scales by 5% of the current factor, so 1 becomes 1.05, then 1.1025. Zooming in
        // and then out does not return exactly to 1; Ctrl+Home does.
        viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
        break;

      case Key.Subtract:
      case Key.OemMinus:
        viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
        break;

      case Key.Home:
        viewModel.WindowScaleFactor = 1;
        break;
    }
  }

  /// <summary>
  /// Bindings are read on Loaded, after the columns exist and their visibility is known.
  /// </summary>
  private void AdvancedSelectionWindow_OnLoaded(object sender, RoutedEventArgs e) {
    SortedDictionary<string, string> bindings = GetBindings();
    viewModel.AddViewBindingInformation(bindings);
  }
}
