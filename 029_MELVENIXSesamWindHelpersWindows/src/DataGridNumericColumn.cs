using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELVENIX.Sesam.Wind.Helpers.Windows
{
    /// <summary>
    /// A text column whose editing box accepts only the characters of a number (digits, sign,
    /// decimal separator and exponent), so typing letters into a numeric cell is not possible.
    /// Text pasted into the box is refused when it is not a number.
    /// </summary>
    public class DataGridNumericColumn : DataGridTextColumn
    {
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            if (editingElement is TextBox textBox)
            {
                textBox.PreviewTextInput -= OnPreviewTextInput;
                textBox.PreviewTextInput += OnPreviewTextInput;
                DataObject.RemovePastingHandler(textBox, OnPasting);
                DataObject.AddPastingHandler(textBox, OnPasting);
            }

            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            foreach (var character in e.Text)
            {
                if (!IsNumberCharacter(character))
                {
                    e.Handled = true;
                    return;
                }
            }
        }

        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (e.DataObject.GetData(typeof(string)) is string text &&
                double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out _))
            {
                return;
            }

            e.CancelCommand();
        }

        private static bool IsNumberCharacter(char character)
        {
            var format = NumberFormatInfo.CurrentInfo;
            return char.IsDigit(character) ||
                   character == 'e' || character == 'E' ||
                   format.NegativeSign.IndexOf(character) >= 0 ||
                   format.PositiveSign.IndexOf(character) >= 0 ||
                   format.NumberDecimalSeparator.IndexOf(character) >= 0;
        }
    }
}
