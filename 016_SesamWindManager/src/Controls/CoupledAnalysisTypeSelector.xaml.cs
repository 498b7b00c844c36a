/*
 * Keeps a two-way bindable coupled analysis type in step with two mutually exclusive boolean
 * flags, Bladed and Sima, which raise change notifications. Changes flow both ways. Setting a flag
 * to true writes the dependency property. Any change to that property, including one from a
 * binding that bypasses the wrapper, runs the callback that sets the matching flag. The equality
 * guard in each setter ends the resulting chain of re-entrant calls.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SesamWindModel;

namespace SesamWindManager.Controls
{
    public partial class CoupledAnalysisTypeSelector : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to Bladed and binds two-way. The callback routes every new value, from code or
        /// a binding, into SelectCoupledAnalysisType.
        /// </summary>
        public static readonly DependencyProperty SelectedCoupledAnalysisTypeProperty = DependencyProperty.Register("SelectedCoupledAnalysisType", typeof(CoupledAnalysisType), typeof(CoupledAnalysisTypeSelector), new FrameworkPropertyMetadata(CoupledAnalysisType.Bladed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback((o, args) => (o as CoupledAnalysisTypeSelector)?.SelectCoupledAnalysisType((CoupledAnalysisType)args.NewValue))));

        private bool isSima;
        /// <summary>
        /// Starts true to match the Bladed default of the dependency property.
        /// </summary>
        private bool isBladed = true;

        public CoupledAnalysisTypeSelector() =>
            InitializeComponent();

        /// <summary>
        /// Any value other than Bladed is shown as Sima. A flag that is already true returns early,
        /// so this does nothing when the flags already match.
        /// </summary>
        public void SelectCoupledAnalysisType(CoupledAnalysisType value)
        {
            if (value == CoupledAnalysisType.Bladed)
            {
                IsBladed = true;
            }
            else
            {
                IsSima = true;
            }
        }

        public CoupledAnalysisType SelectedCoupledAnalysisType
        {
            get => (CoupledAnalysisType)GetValue(SelectedCoupledAnalysisTypeProperty);
            set
            {
                if ((CoupledAnalysisType)GetValue(SelectedCoupledAnalysisTypeProperty) == value)
                {
                    return;
                }

                SetValue(SelectedCoupledAnalysisTypeProperty, value);
                SelectCoupledAnalysisType(value);
            }
        }

        public bool IsBladed
        {
            get => isBladed;
            set
            {
                if (isBladed == value)
                {
                    return;
                }

                isBladed = value;
                // Only a true value selects a type and clears the other flag; assigning false just
                // clears this flag. Example: IsBladed = true sets the property to Bladed, the
                // callback finds IsBladed already true and returns, and then IsSima is cleared.
                if (value)
                {
                    SelectedCoupledAnalysisType = CoupledAnalysisType.Bladed;
                    IsSima = false;
                }
                OnPropertyChanged(nameof(IsBladed));
            }
        }

        public bool IsSima
        {
            get => isSima;
            set
            {
                if (isSima == value)
                {
                    return;
                }

                isSima = value;
                if (value)
                {
                    SelectedCoupledAnalysisType = CoupledAnalysisType.Sima;
                    IsBladed = false;
                }
                OnPropertyChanged(nameof(IsSima));
            }
        }

        protected void OnPropertyChanged(string propertyName) =>
           PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
