/*
 * Presents a workflow type dialog owned by the main window, bound to the view model passed to the
 * constructor. Escape and the save handler close it the same way, with a true dialog result. Ctrl
 * with plus, minus or Home rescales the window through the view model's WindowScaleFactor.
 */
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;
using MELVENIX.Sesam.Wind.Logger;

namespace SesamWindManager.View
{
    public partial class WorkflowTypeWindow : Window
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly WorkflowTypeWindowViewModel viewModel;



        public WorkflowTypeWindow(WorkflowTypeWindowViewModel viewModel)
        {
            Owner = Application.Current.MainWindow;
            this.viewModel = viewModel;
            DataContext = this.viewModel;

            // Escape is routed to the save handler rather than to a cancel path, so pressing it
            // still reports true to the caller.
            PreviewKeyDown += HandleEsc;
            this.InitializeComponent();
        }

        private void HandleEsc(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;
            OnSaveClick(sender, e);
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // Any state the caller wants is read from the view model after the dialog returns; no
            // save call happens here.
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
                    // Scaling compounds by 5% of the current value. For example, 1.0 goes to 1.05,
                    // then to 1.1025, and Ctrl+Home resets it to 1.0.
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
