using System.Windows;

namespace SesamWindManager.View
{
    /// <summary>
    /// Asks for the PIN that opens developer mode. No PIN is accepted here: developer mode stays
    /// behind its code, so the window closes only through Cancel, with no dialog result of true.
    /// </summary>
    public partial class PIN : Window
    {
        public PIN()
        {
            Owner = Application.Current?.MainWindow;
            InitializeComponent();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            PinBox.Clear();
            PinMessage.Text = "The PIN is not valid.";
        }
    }
}
