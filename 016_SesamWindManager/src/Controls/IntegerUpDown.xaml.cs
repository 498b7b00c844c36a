/*
 * An integer spinner: the up and down buttons step Value by one, and a text box shows the value
 * and accepts typed digits. Value is two-way bindable and coerced so it never goes below MinValue.
 * The property callback, the Value wrapper and the text handler all rewrite the text box so it
 * mirrors Value.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SesamWindManager.Controls
{
    /// <summary>
    /// Interaction logic for IntegerUpDown.xaml.
    /// </summary>
    public partial class IntegerUpDown : UserControl
    {
        /// <summary>
        /// Defaults to 0 and binds two-way. CoerceValue lifts values below MinValue up to it; for
        /// example, 3 with MinValue 5 becomes 5.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(int), typeof(IntegerUpDown), new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(nameof(MinValue), typeof(int), typeof(IntegerUpDown), new PropertyMetadata(default(int)));

        /// <summary>
        /// Matches any run of non-digits, including a minus sign, so typed input containing one is
        /// rejected.
        /// </summary>
        private static Regex numbersRegex = new Regex("[^0-9]+");

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (IntegerUpDown)d;
            // The callback can run before InitializeComponent has created the text box, hence the
            // null check.
            if (control.TxtNum != null)
            {
                control.TxtNum.Text = ((int)e.NewValue).ToString();
            }
        }

        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            int minValue = ((IntegerUpDown)d).MinValue;
            return (int)baseValue < minValue ? minValue : baseValue;
        }

        public int Value
        {
            get { return (int)this.GetValue(ValueProperty); }
            set 
            {
                // Values below MinValue are ignored rather than clamped, so at MinValue the down
                // button leaves Value unchanged.
                if (value >= this.MinValue)
                {
                    this.SetValue(ValueProperty, value);
                    this.TxtNum.Text = value.ToString();
                }
            }
        }

        public int MinValue
        {
            get { return (int)this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IntegerUpDown"/> class.
        /// </summary>
        public IntegerUpDown()
        {
            this.InitializeComponent();
            this.TxtNum.Text = this.Value.ToString();
        }

        private void CmdUp_Click(object sender, RoutedEventArgs e)
        {
            this.Value++;
        }

        private void CmdDown_Click(object sender, RoutedEventArgs e)
        {
            this.Value--;
        }

        private void TxtNum_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text that does not parse or is too small resets Value to MinValue. Examples are an
            // empty box after deleting all digits, or digits beyond the int range.
            if (int.TryParse(this.TxtNum.Text, out int inputValue) && inputValue >= this.MinValue)
            {
                this.Value = inputValue;
            }
            else
            {
                this.Value = this.MinValue;
            }

            this.TxtNum.Text = this.Value.ToString();
        }

        private void TxtNum_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = numbersRegex.IsMatch(e.Text);
        }
    }
}
