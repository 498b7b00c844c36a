/*
 * A loading indicator that binds to itself. The constructor sets DataContext to this before
 * InitializeComponent, and every set of Message raises PropertyChanged, so the shown text (by
 * default "Loading...") follows it.
 */
using System.Windows.Controls;
using System.ComponentModel;

namespace SesamWindManager.View;

public partial class CircularProgressBar : INotifyPropertyChanged {
  private string message = "Loading...";

  public CircularProgressBar() {
    DataContext = this;
    InitializeComponent();
  }

  public string Message {
    get => message;
    set {
      message = value;
      OnPropertyChanged(nameof(Message));
    }
  }

  public event PropertyChangedEventHandler PropertyChanged;

  private void OnPropertyChanged(string propertyName) {
    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
  }
}
