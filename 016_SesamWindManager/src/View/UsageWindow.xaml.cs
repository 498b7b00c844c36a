using System.Windows;

namespace SesamWindManager.View
{
    /// <summary>
    /// Tells how the program is started from the command line. Shown when the arguments cannot be
    /// used or help is asked for.
    /// </summary>
    public partial class UsageWindow : Window
    {
        public UsageWindow()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
