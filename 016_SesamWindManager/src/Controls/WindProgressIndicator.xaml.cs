/*
 * A user control that exposes one bindable Visibility value, ProgressVisibility, with no logic
 * beyond loading its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace SesamWindManager.Controls
{
    /// <summary>
    /// Interaction logic for WindProgressIndicator.xaml
    /// </summary>
    public partial class WindProgressIndicator : UserControl
    {
        /// <summary>
        /// Defaults to Collapsed. No callback or coercion is attached, so any value is stored as
        /// given.
        /// </summary>
        public static readonly DependencyProperty ProgressVisibilityProperty =
            DependencyProperty.Register(nameof(ProgressVisibility), typeof(Visibility), typeof(WindProgressIndicator), new PropertyMetadata(Visibility.Collapsed));

        public WindProgressIndicator()
        {
            InitializeComponent();
        }

        public Visibility ProgressVisibility
        {
            get => (Visibility)GetValue(ProgressVisibilityProperty);
            set => SetValue(ProgressVisibilityProperty, value);
        }
    }
}
