/*
 * Converts between booleans and WPF Visibility for bindings, in both directions. An optional
 * boolean parameter of true inverts the mapping.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace EvviTia
{
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public static BooleanToVisibilityConverter Instance = new BooleanToVisibilityConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-bool value counts as false, so it yields Collapsed, or Visible when
            // inverted.
            var b = (value as bool?).GetValueOrDefault();
            if (parameter is bool invert && invert)
                b = !b;

            return b ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var v = (Visibility)value;
            // Hidden is treated like Collapsed, so both map back to false, or to true when
            // inverted.
            if (v == Visibility.Hidden)
                v = Visibility.Collapsed;

            if (parameter is bool invert && invert)
            {
                if (v == Visibility.Visible)
                    v = Visibility.Collapsed;
                else
                    v = Visibility.Visible;
            }
            return v == Visibility.Visible;
        }
    }
}
