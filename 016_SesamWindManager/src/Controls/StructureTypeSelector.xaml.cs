/*
 * Mirrors a two-way bindable structure type with two mutually exclusive flags, Fixed and Floating,
 * which raise change notifications. Setting a flag to true writes the dependency property. Every
 * change to that property, from code or a binding, runs the callback that sets the matching flag.
 * The equality guard in each setter keeps the re-entrant calls from looping.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using SesamWindModel;

namespace SesamWindManager.Controls
{
    public partial class StructureTypeSelector : INotifyPropertyChanged
    {
        /// <summary>
        /// Defaults to Fixed, which matches the initial flag values below.
        /// </summary>
        public static readonly DependencyProperty SelectedStructureTypeProperty = DependencyProperty.Register("SelectedStructureType", typeof(StructureType), typeof(StructureTypeSelector), new FrameworkPropertyMetadata(StructureType.Fixed, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, new PropertyChangedCallback((o, args) => (o as StructureTypeSelector)?.SelectStructureType((StructureType)args.NewValue))));

        private bool isFixedOwtChecked = true;
        private bool isFloatingOwtChecked;

        public StructureTypeSelector() =>
            InitializeComponent();

        /// <summary>
        /// Fixed sets the Fixed flag; any other structure type is treated as Floating.
        /// </summary>
        public void SelectStructureType(StructureType value)
        {
            if (value == StructureType.Fixed)
            {
                IsFixedOwtChecked = true;
            }
            else
            {
                IsFloatingOwtChecked = true;
            }
        }

        /// <summary>
        /// The wrapper calls SelectStructureType after SetValue, and the property callback does the
        /// same. Because of the callback, the flags also update when a binding sets the value
        /// directly.
        /// </summary>
        public StructureType SelectedStructureType
        {
            get => (StructureType)GetValue(SelectedStructureTypeProperty);
            set
            {
                if ((StructureType)GetValue(SelectedStructureTypeProperty) == value)
                {
                    return;
                }

                SetValue(SelectedStructureTypeProperty, value);
                SelectStructureType(value);
            }
        }

        public bool IsFixedOwtChecked
        {
            get => isFixedOwtChecked;
            set
            {
                if (isFixedOwtChecked == value)
                {
                    return;
                }

                isFixedOwtChecked = value;
                if (value)
                {
                    SelectedStructureType = StructureType.Fixed;
                    IsFloatingOwtChecked = false;
                }
                OnPropertyChanged(nameof(IsFixedOwtChecked));
            }
        }

        /// <summary>
        /// Setting true writes Floating and clears the Fixed flag. Setting false only clears this
        /// flag and leaves SelectedStructureType unchanged. Example: IsFloatingOwtChecked = true
        /// gives Floating, the callback's attempt to set this flag returns early, and
        /// IsFixedOwtChecked becomes false.
        /// </summary>
        public bool IsFloatingOwtChecked
        {
            get => isFloatingOwtChecked;
            set
            {
                if (isFloatingOwtChecked == value)
                {
                    return;
                }

                isFloatingOwtChecked = value;
                if (value)
                {
                    SelectedStructureType = StructureType.Floating;
                    IsFixedOwtChecked = false;
                }
                OnPropertyChanged(nameof(IsFloatingOwtChecked));
            }
        }

        protected void OnPropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
