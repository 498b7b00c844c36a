using System;
using System.Globalization;
using System.Windows.Data;

namespace MELVENIX.Sesam.Wind.Helpers.Windows.Xaml
{
    /// <summary>
    /// Shows a damage value in scientific notation with three decimals (for example 1.234E-005),
    /// the form damage is read in across many orders of magnitude. Values that are not numbers are
    /// shown as they are; a missing value is shown empty.
    /// </summary>
    public class DamageFormatter : IValueConverter
    {
        public const string DamageFormat = "0.000E+000";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case double damage when double.IsNaN(damage):
                    return string.Empty;
                case double damage:
                    return damage.ToString(DamageFormat, culture);
                case float damage:
                    return ((double)damage).ToString(DamageFormat, culture);
                default:
                    return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return double.TryParse(value as string, NumberStyles.Float, culture, out var damage) ? damage : double.NaN;
        }
    }
}
