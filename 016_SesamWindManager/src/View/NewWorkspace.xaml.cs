using System.IO;
using System.Windows;
using Microsoft.Win32;
using SesamWindManager.ViewModel;

namespace SesamWindManager.View
{
    /// <summary>
    /// Asks for the folder and file of a new workspace and its type. OK stores the type choices in
    /// the project settings (through the view model) and closes with a dialog result of true.
    /// </summary>
    public partial class NewWorkspace : Window
    {
        private const string DefaultFileName = "SesamWindModel.xml";

        private readonly NewWorkspaceViewModel viewModel;

        public NewWorkspace(NewWorkspaceViewModel viewModel)
        {
            Owner = Application.Current?.MainWindow;
            this.viewModel = viewModel;
            DataContext = viewModel;
            InitializeComponent();
            FileNameTextBox.Text = DefaultFileName;
        }

        /// <summary>
        /// The folder of the new workspace.
        /// </summary>
        public string WorkspaceName
        {
            get => WorkspaceNameTextBox.Text;
            set => WorkspaceNameTextBox.Text = value;
        }

        /// <summary>
        /// The name of the workspace file in the folder.
        /// </summary>
        public string FileName
        {
            get => FileNameTextBox.Text;
            set => FileNameTextBox.Text = value;
        }

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFolderDialog();
            if (Directory.Exists(WorkspaceName))
            {
                dialog.InitialDirectory = WorkspaceName;
            }

            if (dialog.ShowDialog(this) == true)
            {
                WorkspaceName = dialog.FolderName;
            }
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(WorkspaceName) || string.IsNullOrWhiteSpace(FileName))
            {
                return;
            }

            viewModel.Save();
            DialogResult = true;
        }
    }
}
