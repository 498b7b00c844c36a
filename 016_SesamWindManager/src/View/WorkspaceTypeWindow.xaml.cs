/*
 * Edits a workspace type in a dialog owned by the main window, with the supplied view model as
 * data context. Cancel closes with a false result. Save sets a true result, asks the view model to
 * save, then closes. A structure-type selector drives which workflow and coupled-analysis choices
 * are shown. Its floating state also resets the related selections to fixed defaults. Ctrl with
 * plus, minus or Home rescales the window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using SesamWindManager.ViewModel;
using MELVENIX.Sesam.Wind.Logger;
using SesamWindManager.Controls;
using SesamWindModel;


namespace SesamWindManager.View
{
    public partial class WorkspaceTypeWindow : Window
    {
        private static readonly ISWiMLog Log = LoggerFactory.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        private readonly WorkspaceTypeViewModel viewModel;



        public WorkspaceTypeWindow(WorkspaceTypeViewModel viewModel)
        {
            Owner = Application.Current.MainWindow;
            this.viewModel = viewModel;
            DataContext = this.viewModel;
            // No Escape handler is attached here, unlike the other dialogs, so closing goes
            // through the two buttons or the window frame.
            this.InitializeComponent();
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close(); 
        }

        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            // The true result is set before Save runs; Save is the only place here where the view
            // model's choices are persisted.
            this.DialogResult = true;
            this.viewModel.Save();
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
                    // Steps compound at 5% of the current value, e.g. 1.0, then 1.05, then 1.1025;
                    // Ctrl+Home sets exactly 1.0.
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

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void StructureTypeSelector_OnPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // The sender is cast directly, so this handler only works when attached to a
            // StructureTypeSelector. It reacts to every property change, so each change overwrites
            // the user's current workflow, analysis and workspace selections with the defaults
            // below.
            if (((StructureTypeSelector)(sender)).IsFloatingOwtChecked)
            {
                // Floating case: the workflow type is fixed to IntegratedDirectResults and hidden,
                // the coupled analysis is shown with Sima, and only the FLS workspace selectors
                // remain.
                viewModel.WorkflowTypeVisibility = Visibility.Collapsed;
                viewModel.CoupledAnalysisTypeVisibility = Visibility.Visible;
                viewModel.SelectedWorkflowType = WorkflowType.IntegratedDirectResults;
                viewModel.SelectedCoupledAnalysisType = CoupledAnalysisType.Sima;
                viewModel.SelectedWorkspaceType = WorkspaceType.Default;
                viewModel.VisibleWorkspaceTypeSelectors = WorkspaceTypeSelector.WorkspaceTypeVisibleSelectors.FLS;
            }
            else
            {
                // Non-floating case: the workflow type is shown with SuperelementSequential, the
                // coupled analysis is hidden but set to Bladed, and all workspace selectors are
                // offered.
                viewModel.WorkflowTypeVisibility = Visibility.Visible;
                viewModel.CoupledAnalysisTypeVisibility = Visibility.Collapsed;
                viewModel.SelectedWorkflowType = WorkflowType.SuperelementSequential;
                viewModel.SelectedCoupledAnalysisType = CoupledAnalysisType.Bladed;
                viewModel.SelectedWorkspaceType = WorkspaceType.Default;
                viewModel.VisibleWorkspaceTypeSelectors = WorkspaceTypeSelector.WorkspaceTypeVisibleSelectors.AllSelectors;
            }
        }
    }
}
