using System.Windows;
using SesamWindManager.ViewModel;

namespace SesamWindManager.View
{
    /// <summary>
    /// Uploads the results of a workspace to Sesam Insight: log in, upload, follow the progress
    /// and open the uploaded model on the web page. Shown as a dialog.
    /// </summary>
    public partial class SesamInsightUploader : Window
    {
        public SesamInsightUploader(SesamInsightUploaderViewModel viewModel)
        {
            Owner = Application.Current?.MainWindow;
            DataContext = viewModel;
            InitializeComponent();
        }
    }
}
