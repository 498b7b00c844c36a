/*
 * Lets the keyboard and mouse wheel zoom a dialog by changing its view model's WindowScaleFactor,
 * and closes the dialog with DialogResult true on Escape or save. The constructor sets the owner,
 * the data context and the Escape hook before InitializeComponent builds the markup. Each zoom
 * step scales the current factor by five percent, so repeated steps compound rather than add.
 */
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;

namespace SesamWindManager.View
{
    /// <summary>
    /// Interaction logic for CoupledAnalysisTypeWindow.xaml
    /// </summary>
    public partial class CoupledAnalysisTypeWindow : Window
    {
        private readonly CoupledAnalysisTypeWindowViewModel viewModel;

        public CoupledAnalysisTypeWindow(CoupledAnalysisTypeWindowViewModel viewModel)
        {
            Owner = Application.Current.MainWindow;
            this.viewModel = viewModel;
            // DataContext is assigned before InitializeComponent so markup bindings resolve
            // against the view model from the start.
            DataContext = this.viewModel;
            // PreviewKeyDown tunnels down from the window, so Escape is caught here even while a
            // child control has focus.
            PreviewKeyDown += HandleEsc;
            InitializeComponent();
        }
        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape takes the same path as save, so the caller sees DialogResult true either
                // way.
                OnSaveClick(sender, e);
            }
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // WPF allows DialogResult only on a window opened with ShowDialog; on a modeless
            // window it throws InvalidOperationException.
            DialogResult = true;
            Close();
        }

        private void Window_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Exactly Control must be held; with Ctrl+Shift the modifiers differ and the key is
            // ignored.
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Add:
                case Key.OemPlus:
                    // Multiplies the factor by 1.05: 1.0 becomes 1.05, then 1.1025.
                    viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Subtract:
                case Key.OemMinus:
                    // Multiplies by 0.95, so zooming out from 1.05 gives 0.9975 rather than 1;
                    // Ctrl+Home is the exact reset.
                    viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Home:
                    viewModel.WindowScaleFactor = 1;
                    break;
            }
        }

        private void Window_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
            {
                return;
            }

            // Only the wheel's direction matters, not its distance; a zero Delta changes nothing.
            if (e.Delta > 0)
            {
                viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
            }
            else if (e.Delta < 0)
            {
                viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
            }
        }

        /// <summary>
        /// Uses the same Ctrl zoom mapping as Window_OnKeyDown, so the two must change together to
        /// stay consistent.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
                return;

            switch (e.Key)
            {
                case Key.Add:
                case Key.OemPlus:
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
    }
}
