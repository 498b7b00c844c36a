using System;
using System.Windows;
using SesamWindManager.ViewModel;

namespace SesamWindManager.View
{
    /// <summary>
    /// Shows the progress of a long operation, such as loading a workspace. The window closes
    /// itself when the view model asks for it.
    /// </summary>
    public partial class ProgressWindow : Window
    {
        public ProgressWindow(ProgressViewModel viewModel)
        {
            var mainWindow = Application.Current?.MainWindow;
            if (mainWindow != null && mainWindow.IsLoaded)
            {
                Owner = mainWindow;
            }

            DataContext = viewModel;
            viewModel.OnCloseProgressRequired += OnCloseProgressRequired;
            InitializeComponent();
        }

        private void OnCloseProgressRequired(object sender, EventArgs e)
        {
            ((ProgressViewModel)sender).OnCloseProgressRequired -= OnCloseProgressRequired;
            Dispatcher.Invoke(Close);
        }
    }
}
