/*
 * Keeps a two-way bindable workflow type in step with two mutually exclusive flags,
 * SuperelementSequential and IntegratedDirectResults, which raise change notifications. A flag set
 * to true writes the dependency property. Every change to that property, whether from the wrapper
 * or straight from a binding, runs the callback that sets the matching flag. The early returns on
 * unchanged values stop the mutual calls between setters, the wrapper and the callback from
 * recursing.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SesamWindModel;

namespace SesamWindManager.Controls
{
    public partial class WorkflowTypeSelector : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to SuperelementSequential and binds two-way. The callback forwards each new
        /// value to SelectWorkflowType.
        /// </summary>
        public static readonly DependencyProperty SelectedWorkflowTypeProperty = DependencyProperty.Register("SelectedWorkflowType", typeof(WorkflowType), typeof(WorkflowTypeSelector), new FrameworkPropertyMetadata(WorkflowType.SuperelementSequential, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback((o, args) => (o as WorkflowTypeSelector)?.SelectWorkflowType((WorkflowType)args.NewValue))));

        /// <summary>
        /// Starts true to agree with the SuperelementSequential default.
        /// </summary>
        private bool isSuperelementSequentialChecked = true;
        private bool isIntegratedDirectResultsChecked;

        public WorkflowTypeSelector() =>
            InitializeComponent();

        /// <summary>
        /// Only SuperelementSequential selects the first flag; any other workflow type selects
        /// IntegratedDirectResults.
        /// </summary>
        public void SelectWorkflowType(WorkflowType value)
        {
            if (value == WorkflowType.SuperelementSequential)
            {
                IsSuperelementSequentialChecked = true;
            }
            else
            {
                IsIntegratedDirectResultsChecked = true;
            }
        }

        /// <summary>
        /// Returns early on an unchanged value, so reassigning the current type raises nothing. A
        /// change updates the flags both here and through the property callback.
        /// </summary>
        public WorkflowType SelectedWorkflowType
        {
            get => (WorkflowType)GetValue(SelectedWorkflowTypeProperty);
            set
            {
                if ((WorkflowType)GetValue(SelectedWorkflowTypeProperty) == value)
                {
                    return;
                }

                SetValue(SelectedWorkflowTypeProperty, value);
                SelectWorkflowType(value);
            }
        }

        public bool IsSuperelementSequentialChecked
        {
            get => isSuperelementSequentialChecked;
            set
            {
                if (isSuperelementSequentialChecked == value)
                {
                    return;
                }

                isSuperelementSequentialChecked = value;
                if (value)
                {
                    SelectedWorkflowType = WorkflowType.SuperelementSequential;
                    IsIntegratedDirectResultsChecked = false;
                }
                OnPropertyChanged(nameof(IsSuperelementSequentialChecked));
            }
        }

        /// <summary>
        /// True sets the type to IntegratedDirectResults and clears the other flag. False only
        /// clears this flag, so both flags can be false while the type stays unchanged. Example:
        /// setting this true gives IntegratedDirectResults, and the other flag becomes false.
        /// </summary>
        public bool IsIntegratedDirectResultsChecked
        {
            get => isIntegratedDirectResultsChecked;
            set
            {
                if (isIntegratedDirectResultsChecked == value)
                {
                    return;
                }

                isIntegratedDirectResultsChecked = value;
                if (value)
                {
                    SelectedWorkflowType = WorkflowType.IntegratedDirectResults;
                    IsSuperelementSequentialChecked = false;
                }
                OnPropertyChanged(nameof(IsIntegratedDirectResultsChecked));
            }
        }

        protected void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
