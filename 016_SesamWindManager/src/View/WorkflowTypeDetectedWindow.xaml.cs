/*
 * Shows a dialog over the main window that reports a detected workflow type and has only an OK
 * exit. The view model becomes the data context before the XAML loads, so bindings resolve on
 * first layout. Escape and OK both set a true dialog result. Ctrl with plus, minus or Home
 * rescales the window through the view model.
 */
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;
using MELVENIX.Sesam.Wind.Logger;

namespace SesamWindManager.View
{
    public partial class WorkflowTypeDetectedWindow : Window
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

         private readonly WorkflowTypeDetectedWindowViewModel viewModel;

        public WorkflowTypeDetectedWindow(WorkflowTypeDetectedWindowViewModel viewModel)
        {
            Owner = Application.Current.MainWindow;
            this.viewModel = viewModel;
            DataContext = this.viewModel;
            // PreviewKeyDown tunnels from the window down, so Escape is caught even when a focused
            // child control would otherwise consume it.
            PreviewKeyDown += HandleEsc;
            this.InitializeComponent();
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;
            OnOkClick(sender, e);
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (Keyboard.Modifiers != ModifierKeys.Control)
                return;
            switch (e.Key)
            {
                case Key.Add:
                case Key.OemPlus:
                    // Each step changes the scale by 5% of its current value, so steps compound:
                    // 1.0 becomes 1.05, and one minus step then gives 0.9975, not 1.0. Ctrl+Home
                    // restores exactly 1.0.
                    viewModel.WindowScaleFactor += viewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Subtract:
                case Key.OemMinus:
                    viewModel.WindowScaleFactor -= viewModel.WindowScaleFactor * 0.05;
                    break;
                case Key.Home:
                    viewModel.WindowScaleFactor = 1.0;
                    break;
            }
        }
    }
}
