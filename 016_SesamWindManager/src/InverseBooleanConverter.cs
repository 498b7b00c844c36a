/*
 * Binding converter that negates a bool in both directions, so true becomes false; a null or
 * non-bool value throws when it is unboxed.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SesamWindManager;

[ValueConversion(typeof(bool), typeof(bool))]
public class InverseBooleanConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(bool)value!;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return !(bool)value!;
    }
}
